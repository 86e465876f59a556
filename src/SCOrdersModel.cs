/*
 * Models an order: a client id, publish time, coin and XP rewards, speed-up cost, position, name,
 * client meta id and a list of SCOrderItemModel entries. populate builds it from a server map and
 * calls SCOrderItemModel.populate for each item. getMapR, getLogMapR, getOrderDeleteMapR and
 * getAsJSON produce the outgoing forms. The template number is the position as text and is
 * recomputed whenever getTemplateNumber is called. Remaining time is measured against the server
 * time from VGGameLoader.
 */
using System;
using UnityEngine;

public class SCOrdersModel : ELObject
{
    private int xps_;
    private long time_;
    private int coins_;
    private int position_;
    private string clientId_;
    private int speedUpCost_;
    private bool isNewOrder_;
    private string orderName_;
    private string clientMetaId_;
    private string templateNumber;
    private ELArray orderItems_;
    /// <summary>
    /// Marks a missing integer in populate, so a real speed-up cost or position of -1 is treated as
    /// missing.
    /// </summary>
    private int DEFAULT_VALUE;

    public SCOrdersModel()
    {
        this.DEFAULT_VALUE = -1;
        this.position_ = 0;
        this.templateNumber = string.Empty;
        this.clientId_ = string.Empty;
        this.time_ = 0L;
        this.coins_ = 0;
        this.xps_ = 0;
        this.orderName_ = string.Empty;
        this.speedUpCost_ = 0;
        this.orderItems_ = new ELArray();
        this.isNewOrder_ = false;
        this.clientMetaId_ = string.Empty;
    }

    /// <summary>
    /// Fields are checked in order, and a failure returns at once, leaving earlier fields assigned.
    /// Required are a non-empty cid, a time other than -1, non-zero coins and XP, speedup_cost and
    /// position other than -1, a non-empty order_name and an order_items array. meta_id is
    /// optional.
    /// </summary>
    public bool populate(ELMap aMap)
    {
        this.clientId_ = aMap.getStringValueForKey("cid", string.Empty);
        if (this.clientId_.Equals(string.Empty))
        {
            return false;
        }
        this.clientMetaId_ = aMap.getStringValueForKey("meta_id", string.Empty);
        this.time_ = aMap.getLongLongValueForKey("time", (long) -1L);
        if (this.time_.Equals((long) -1L))
        {
            return false;
        }
        this.coins_ = aMap.getIntValueForKey("coins", 0);
        if (this.coins_ == 0)
        {
            return false;
        }
        this.xps_ = aMap.getIntValueForKey("xp", 0);
        if (this.xps_ == 0)
        {
            return false;
        }
        this.speedUpCost_ = aMap.getIntValueForKey("speedup_cost", this.DEFAULT_VALUE);
        if (this.speedUpCost_ == this.DEFAULT_VALUE)
        {
            return false;
        }
        this.position_ = aMap.getIntValueForKey("position", this.DEFAULT_VALUE);
        if (this.position_ == this.DEFAULT_VALUE)
        {
            return false;
        }
        this.templateNumber = this.position_.ToString();
        this.orderName_ = aMap.getStringValueForKey("order_name", string.Empty);
        if (this.orderName_.Equals(string.Empty))
        {
            return false;
        }
        ELArray value = (ELArray) aMap.getValueForKey("order_items");
        if (value == null)
        {
            return false;
        }
        // Items are appended to the existing list, which is not cleared first, so a second
        // populate adds to the items of the first. An item that fails stops the loop after the
        // items before it were added.
        int num = value.count();
        for (int i = 0; i < num; i++)
        {
            ELMap map = (ELMap) value.getValueAtIndex(i);
            SCOrderItemModel oItem = new SCOrderItemModel();
            bool itemPopStatus = oItem.populate(map);
            if (!itemPopStatus)
            {
                return false;
            }
            this.orderItems_.addValue(oItem);
        }
        return true;
    }

    public string getClientMetaId()
    {
        return this.clientMetaId_;
    }

    public void setClientMetaId(string metaId)
    {
        this.clientMetaId_ = metaId;
    }

    /// <summary>
    /// Replaces any value given to setTemplateNumber with the position text. getMapR and
    /// getOrderDeleteMapR read the field directly, so they send a value from setTemplateNumber only
    /// until this getter runs.
    /// </summary>
    public string getTemplateNumber()
    {
        this.templateNumber = this.position_.ToString();
        return this.templateNumber;
    }

    public void setTemplateNumber(string oNum)
    {
        this.templateNumber = oNum;
    }

    public void setClientId(string cId)
    {
        this.clientId_ = cId;
    }

    public void setPublishTime(long time)
    {
        this.time_ = time;
    }

    public string getClientId()
    {
        return this.clientId_;
    }

    public long getPublishTime()
    {
        return this.time_;
    }

    public int getCoins()
    {
        return this.coins_;
    }

    public void setCoins(int coins)
    {
        this.coins_ = coins;
    }

    public int getXPs()
    {
        return this.xps_;
    }

    public void setXPs(int xps)
    {
        this.xps_ = xps;
    }

    /// <summary>
    /// Uses the name of the client meta object looked up by clientMetaId_. It falls back to the
    /// stored order name when the id is empty or no meta object is found.
    /// </summary>
    public string getOrderName()
    {
        if (this.clientMetaId_ != string.Empty)
        {
            SCVGOrderClient MetaData = (SCVGOrderClient) VGObject.getObjectForKey(this.clientMetaId_);
            if (MetaData != null)
            {
                return MetaData.getName();
            }
        }
        return this.orderName_;
    }

    public void setOrderName(string name)
    {
        this.orderName_ = name;
    }

    public void setIsNewOrder(bool newOrder)
    {
        this.isNewOrder_ = newOrder;
    }

    public bool getIsNewOrder()
    {
        return this.isNewOrder_;
    }

    public int getSpeedUpCost()
    {
        return this.speedUpCost_;
    }

    public void setPosition(int pos)
    {
        this.position_ = pos;
    }

    public int getPosition()
    {
        return this.position_;
    }

    public ELArray getOrderItems()
    {
        return this.orderItems_;
    }

    /// <summary>
    /// A null argument is ignored and the current list is kept.
    /// </summary>
    public void setOrderItems(ELArray oItems)
    {
        if (oItems != null)
        {
            this.orderItems_ = null;
            this.orderItems_ = oItems;
        }
    }

    /// <summary>
    /// Example: time_ 1000 and server time 900 give a difference of 100, so the result is true. It
    /// turns false once the server time reaches time_.
    /// </summary>
    public bool getIsOrderDeleted()
    {
        long serverTime = VGGameLoader.sharedInstance().getServerTime();
        return ((this.time_ - serverTime) > 0L);
    }

    /// <summary>
    /// Positive while the server time is before time_, zero or negative afterwards; for example,
    /// 1000 minus 1200 gives -200.
    /// </summary>
    public long getOrderRemainingTime()
    {
        long serverTime = VGGameLoader.sharedInstance().getServerTime();
        return (this.time_ - serverTime);
    }

    public string getAsJSON()
    {
        // coins and xp are written as quoted strings, while position, time and speedup_cost are
        // bare numbers. cid and meta_id are not included.
        string json = "{\"position\":" + this.position_.ToString() + ",\"time\":" + this.time_.ToString() + ",\"coins\":\"" + this.coins_.ToString() + "\",\"xp\":\"" + this.xps_.ToString() + "\",\"order_name\":\"" + this.orderName_ + "\",\"speedup_cost\":" + this.speedUpCost_.ToString() + ",\"order_items\":[";
        int oCount = this.orderItems_.count();
        for (int i = 0; i < oCount; i++)
        {
            SCOrderItemModel oItem = (SCOrderItemModel) this.orderItems_.getValueAtIndex(i);
            json = json + oItem.getAsJSON();
            // A comma separates items and none follows the last one: with three items, commas
            // follow indexes 0 and 1.
            if (i != (oCount - 1))
            {
                json = json + ",";
            }
        }
        json = json + "]}";
        return json;
    }

    public ELMap getMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("template_id", new ELString(this.templateNumber));
        element.setKeyValue("cid", new ELString(this.clientId_));
        element.setKeyValue("time", new ELLong(this.time_));
        element.setKeyValue("coins", new ELInt(this.coins_));
        element.setKeyValue("xp", new ELInt(this.xps_));
        element.setKeyValue("position", new ELInt(this.position_));
        element.setKeyValue("speedup_cost", new ELInt(this.speedUpCost_));
        element.setKeyValue("order_name", new ELString(this.orderName_));
        element.setKeyValue("meta_id", new ELString(this.clientMetaId_));
        ELArray items = this.getOrderItems();
        int itemCount = items.count();
        ELArray orderItemsArray = null;
        orderItemsArray = new ELArray();
        // Null entries are skipped, and an empty list still yields an empty order_items array.
        if (itemCount > 0)
        {
            for (int i = 0; i < itemCount; i++)
            {
                SCOrderItemModel item = (SCOrderItemModel) items.getValueAtIndex(i);
                if (item != null)
                {
                    ELMap itemMap = item.getMapR();
                    orderItemsArray.addValue(itemMap);
                }
            }
        }
        else
        {
            SC.Log("order item are null");
        }
        element.setKeyValue("order_items", orderItemsArray);
        orderItemsArray = null;
        return element;
    }

    public ELMap getLogMapR()
    {
        ELMap element = new ELMap();
        // The log keys cross over: order_id carries the client id and client_id carries the order
        // name.
        element.setKeyValue("xp_reward", new ELInt(this.xps_));
        element.setKeyValue("coins_reward", new ELInt(this.coins_));
        element.setKeyValue("order_id", new ELString(this.clientId_));
        element.setKeyValue("client_id", new ELString(this.orderName_));
        ELArray items = this.getOrderItems();
        int itemCount = items.count();
        ELArray orderItemsArray = null;
        orderItemsArray = new ELArray();
        if (itemCount > 0)
        {
            for (int i = 0; i < itemCount; i++)
            {
                SCOrderItemModel item = (SCOrderItemModel) items.getValueAtIndex(i);
                if (item != null)
                {
                    ELMap itemMap = item.getLogMapR();
                    orderItemsArray.addValue(itemMap);
                    itemMap = null;
                }
            }
        }
        element.setKeyValue("order_items", orderItemsArray);
        orderItemsArray = null;
        return element;
    }

    public void setSpeedUpCost(int cost)
    {
        this.speedUpCost_ = cost;
    }

    public ELMap getOrderDeleteMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("cid", new ELString(this.clientId_));
        element.setKeyValue("template_id", new ELString(this.templateNumber));
        return element;
    }

    /// <summary>
    /// The built map is discarded and orderItems_ is left null. getMapR, getLogMapR, getAsJSON and
    /// isOrderImpossible all count the list, so they need setOrderItems to supply a new one after
    /// this call.
    /// </summary>
    public void deleteOrder()
    {
        ELMap oMap = this.getOrderDeleteMapR();
        oMap = null;
        this.orderItems_ = null;
    }

    /// <summary>
    /// Returns true as soon as any item reports it cannot be made; an empty list gives false.
    /// </summary>
    public bool isOrderImpossible()
    {
        int orderCount = this.orderItems_.count();
        for (int i = 0; i < orderCount; i++)
        {
            SCOrderItemModel item = (SCOrderItemModel) this.orderItems_.getValueAtIndex(i);
            if (item.isOrderItemImpossible())
            {
                return true;
            }
        }
        return false;
    }
}
