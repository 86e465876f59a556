/*
 * Parses one storage upgrade record of nine separator-split fields, in the order listed in the
 * comment below. The fields are level, capacity, three item key and count pairs, and an
 * image-update flag. SCVGStorageProduct builds one of these per upgrade level and rejects it if
 * any item count is negative.
 */
using System;
using UnityEngine;

public class SCVGUpgradeInfo : ELObject
{
    //upgrade_level,capacity,itemType1,Count,itemType2,Count,itemType3,Count,image_update_required

    protected int upgradeLevel_;
    protected int upgradeCapacity_;
    protected int imageUpdateRequired_;
    protected int item1Count_;
    protected int item2Count_;
    protected int item3Count_;
    protected string item1Key_;
    protected string item2Key_;
    protected string item3Key_;
    

    public SCVGUpgradeInfo(string aCommaSepRow)
    {
        // Blank fields are dropped, so one empty field shifts all later values, and fewer than
        // nine non-empty fields leaves infoFields[8] out of range.
        string[] infoFields = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

        upgradeLevel_ = VGUtil.getIntField(infoFields[0]);
        upgradeCapacity_ =  VGUtil.getIntField(infoFields[1]);
        item1Key_ = VGUtil.getStrField(infoFields[2]);
        item1Count_ = VGUtil.getIntField(infoFields[3]);
        item2Key_ = VGUtil.getStrField(infoFields[4]);
        item2Count_ = VGUtil.getIntField(infoFields[5]);
        item3Key_ = VGUtil.getStrField(infoFields[6]);
        item3Count_ = VGUtil.getIntField(infoFields[7]);
        imageUpdateRequired_ = VGUtil.getIntField(infoFields[8]);
    }

    public int getItem1Count()
    {
        return item1Count_;
    }

    public int getItem2Count()
    {
        return item2Count_;
    }

    public int getItem3Count()
    { 
        return item3Count_;
    }

    public string getItem1Key()
    {
        return item1Key_;
    }

    public string getItem2Key()
    {
        return item2Key_;
    }

    public string getItem3Key()
    {
        return item3Key_;
    }

    public int getUpgradeLevel()
    {
        return upgradeLevel_;
    }

    /// <summary>
    /// Any positive flag counts as true; 0 and negative values are false.
    /// </summary>
    public bool isImageUpdateRequired()
    {
        if (imageUpdateRequired_ > 0)
        {
            return true;
        }
        return false;
    }	
    
    public int getUpgradeCapacity()
    {
        return upgradeCapacity_;
    }
}
