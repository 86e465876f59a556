/*
 * Represents one line of an order, a meta id and a count. It reads and writes them in maps under
 * meta_id and count, and getLogMapR uses product_id and product_num instead. isOrderItemImpossible
 * checks meta data and the current farm's maker count.
 */
using System;
using UnityEngine;

public class SCOrderItemModel : ELObject
{
    private string metaID_;
    private int count_;

    public SCOrderItemModel()
    {
        this.metaID_ = string.Empty;
        this.count_ = 0;
    }

    public SCOrderItemModel(string metaId, int count)
    {
        this.metaID_ = metaId;
        this.count_ = count;
    }

    public bool populate(ELMap aMap)
    {
        this.metaID_ = aMap.getStringValueForKey("meta_id", string.Empty);
        SC.Log("orders items metaID : " + this.metaID_);
        if (this.metaID_.Equals(string.Empty))
        {
            return false;
        }
        // A missing count defaults to 1, and only an explicit -1 fails population.
        this.count_ = aMap.getIntValueForKey("count", 1);
        SC.Log("orders items count_ : " + this.count_);
        return (this.count_ != -1);
    }

    /// <summary>
    /// Returns true only when all of these hold: the chopped meta id equals "3_1", the meta
    /// product's parent key is non-empty, the chopped parent key equals "1_6", and the current farm
    /// holds no maker with that parent key. Any earlier mismatch returns false before the farm is
    /// consulted.
    /// </summary>
    public bool isOrderItemImpossible()
    {
        string parentKey = SCUtil.getChoppedStringByString(this.metaID_, "_");
        if (parentKey.CompareTo("3_1") != 0)
        {
            return false;
        }
        SCVGBarnProduct foodMetaModel = (SCVGBarnProduct) VGObject.getObjectForKey(this.metaID_);
        parentKey = foodMetaModel.getParentKey();
        if (parentKey.CompareTo(string.Empty) == 0)
        {
            return false;
        }
        parentKey = SCUtil.getChoppedStringByString(parentKey, "_");
        if (parentKey.CompareTo("1_6") != 0)
        {
            return false;
        }
        SCFarm farm = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm();
        int makerCount = farm.getStoreItemCount(foodMetaModel.getParentKey(), sc_kObjectType.sc_kObjectTypeMaker);
        return (makerCount <= 0);
    }

    public ELMap getMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("count", new ELInt(this.count_));
        element.setKeyValue("meta_id", new ELString(this.metaID_));
        return element;
    }

    public ELMap getLogMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("product_num", new ELInt(this.count_));
        element.setKeyValue("product_id", new ELString(this.metaID_));
        return element;
    }

    public string getMetaId()
    {
        return this.metaID_;
    }

    public int getCount()
    {
        return this.count_;
    }

    public string getAsJSON()
    {
        // The meta id is inserted as is between quotes, and the count is written as a bare number.
        string json = "{\"meta_id\":\"" + this.metaID_ + "\",\"count\":" + this.count_ + "}";
        return json;
    }
}
