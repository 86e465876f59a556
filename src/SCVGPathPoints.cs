/*
 * Integer x/y point, built either directly or from an "x,y" record whose two fields are parsed as
 * ints.
 */
using System;
using UnityEngine;

public class SCVGPathPoints : ELObject
{
    private int x_;
    private int y_;

    public SCVGPathPoints(int x, int y)
    {
        this.x_ = x;
        this.y_ = y;
    }

    public SCVGPathPoints(string aCommaSepRow)
    {
        // Needs two fields after empty ones are dropped, or the indexing throws.
        var pointData = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
        x_ = VGUtil.getIntField(pointData[0]);
        y_ = VGUtil.getIntField(pointData[1]);
    }

    public int getX()
    {
        return x_;
    }

    public int getY()
    {
        return y_;
    }
}
