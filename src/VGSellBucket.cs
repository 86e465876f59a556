/*
 * Parses one delimited row into a sell bucket id and value, taken from the first two non-empty
 * fields. getKey prefixes the id, so id 4 gives "SB_4".
 */
using System;
using LitJson;

public class VGSellBucket : ELObject
{
	private int id_;
    	
	private int value_;
	
	public VGSellBucket(string aCommaSepRow)
	{
		string[] rowArr = new string[] {};
		rowArr = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
		this.id_ = VGUtil.getIntField(rowArr[0]);
		this.value_ = VGUtil.getIntField(rowArr[1]);
	}
	
	public int getID()
	{
		return this.id_;
	}
	
	public String getKey()
	{
		return "SB_" + getID();
	}
	
	public int getValue()
	{
		return this.value_;
	}
}
