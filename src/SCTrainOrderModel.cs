/*
 * Models one train order: the requested item and count, the coin, XP and train point rewards, a
 * state, a session number and details of a helping user. populateModel fills it from a server map,
 * getMapR writes the same keys back, and getLogMapR gives a smaller analytics map. The count and
 * the three reward fields go through setters that call VerifyHack, store the value, then refresh a
 * unique code from getHashCode through setUniqueCode. The other setters store their value
 * directly.
 */
using UnityEngine;

public class SCTrainOrderModel : SCHackDetector
{
    private string userId_;
    private string metaId_;
    private int itemCount_;
    private int rewardXps_;
    private string orderId_;
    private int rewardCoins_;
    private string helperFbUid_;
    private int trainSessionNum_;
    private int rewardTrainPoints_;
    private string helpingUserId_;
    private string helpingUserName_;
    private sc_kTrainOrderState state_;

    public SCTrainOrderModel()
    {
        this.metaId_ = string.Empty;
        this.userId_ = string.Empty;
        this.orderId_ = string.Empty;
        this.itemCount_ = 0;
        this.rewardXps_ = 0;
        this.rewardCoins_ = 0;
        this.helperFbUid_ = string.Empty;
        this.trainSessionNum_ = 0;
        this.helpingUserId_ = string.Empty;
        this.helpingUserName_ = string.Empty;
        this.rewardTrainPoints_ = 0;
        this.state_ = sc_kTrainOrderState.sc_kTrainOrderStateNormal;
    }

    public ELMap getMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("state", new ELInt((int) this.state_));
        element.setKeyValue("count", new ELInt(this.itemCount_));
        element.setKeyValue("user_id", new ELString(this.userId_));
        element.setKeyValue("meta_id", new ELString(this.metaId_));
        element.setKeyValue("cid", new ELString(this.orderId_));
        element.setKeyValue("reward_xps", new ELInt(this.rewardXps_));
        element.setKeyValue("reward_coins", new ELInt(this.rewardCoins_));
        element.setKeyValue("helper_facebook_id", new ELString(this.helperFbUid_));
        element.setKeyValue("session_num", new ELInt(this.trainSessionNum_));
        element.setKeyValue("helper_id", new ELString(this.helpingUserId_));
        element.setKeyValue("helper_name", new ELString(this.helpingUserName_));
        element.setKeyValue("reward_train_points", new ELInt(this.rewardTrainPoints_));
        return element;
    }

    public ELMap getLogMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("product_num", new ELInt(this.itemCount_));
        element.setKeyValue("product_id", new ELString(this.metaId_));
        // These two reward keys come from Constants, while the item keys are literals.
        element.setKeyValue(Constants.ANALYTICS_LOG_XP_REWARD, new ELInt(this.rewardXps_));
        element.setKeyValue(Constants.ANALYTICS_LOG_COINS_REWARD, new ELInt(this.rewardCoins_));
        return element;
    }

    /// <summary>
    /// Required keys are state, meta_id, cid, count, reward_xps, reward_coins and
    /// reward_train_points. A missing one returns false at once, and fields set earlier keep their
    /// new values.
    /// </summary>
    public bool populateModel(ELMap aMap)
    {
        int val = aMap.getIntValueForKey("state", -1);
        if (val == -1)
        {
            return false;
        }
        this.state_ = (sc_kTrainOrderState) val;
        this.metaId_ = aMap.getStringValueForKey("meta_id", string.Empty);
        if (this.metaId_ == string.Empty)
        {
            return false;
        }
        this.orderId_ = aMap.getStringValueForKey("cid", string.Empty);
        if (this.orderId_ == string.Empty)
        {
            return false;
        }
        this.userId_ = aMap.getStringValueForKey("user_id", string.Empty);
        // A missing session number becomes 0, and user_id and the helper fields default to empty
        // strings.
        this.trainSessionNum_ = aMap.getIntValueForKey("session_num", -1);
        if (this.trainSessionNum_ == -1)
        {
            this.trainSessionNum_ = 0;
        }
        this.helpingUserId_ = aMap.getStringValueForKey("helper_id", string.Empty);
        this.helperFbUid_ = aMap.getStringValueForKey("helper_facebook_id", string.Empty);
        this.helpingUserName_ = aMap.getStringValueForKey("helper_name", string.Empty);
        val = aMap.getIntValueForKey("count", -1);
        if (val == -1)
        {
            return false;
        }
        // Count and rewards are stored through the guarded setters, so the unique code is
        // recomputed after each one.
        this.setItemCount(val);
        val = aMap.getIntValueForKey("reward_xps", -1);
        if (val == -1)
        {
            return false;
        }
        this.setRewardXps(val);
        val = aMap.getIntValueForKey("reward_coins", -1);
        if (val == -1)
        {
            return false;
        }
        this.setRewardCoins(val);
        val = aMap.getIntValueForKey("reward_train_points", -1);
        if (val == -1)
        {
            return false;
        }
        this.setRewardTrainPoints(val);
        return true;
    }

    public void setMetaId(string key)
    {
        this.metaId_ = key;
    }

    /// <summary>
    /// VerifyHack runs before the new value is stored and setUniqueCode runs after it, so the code
    /// is computed from the updated fields.
    /// </summary>
    public void setRewardXps(int xps)
    {
        this.VerifyHack();
        this.rewardXps_ = xps;
        this.setUniqueCode(this.getHashCode());
    }

    public void setItemCount(int count)
    {
        this.VerifyHack();
        this.itemCount_ = count;
        this.setUniqueCode(this.getHashCode());
    }

    public void setRewardCoins(int coins)
    {
        this.VerifyHack();
        this.rewardCoins_ = coins;
        this.setUniqueCode(this.getHashCode());
    }

    public void setOrderId(string orderId)
    {
        this.orderId_ = orderId;
    }

    public void setUserId(string userId)
    {
        this.userId_ = userId;
    }

    public void setHelpingUserId(string userId)
    {
        this.helpingUserId_ = userId;
    }

    public void setHelpingUserName(string name)
    {
        this.helpingUserName_ = name;
    }

    public void setRewardTrainPoints(int points)
    {
        this.VerifyHack();
        this.rewardTrainPoints_ = points;
        this.setUniqueCode(this.getHashCode());
    }

    /// <summary>
    /// The state, id and name setters do not refresh the unique code, because getHashCode does not
    /// read those fields.
    /// </summary>
    public void setOrderState(sc_kTrainOrderState state)
    {
        this.state_ = state;
    }

    public void setTrainSessionNum(int session)
    {
        this.trainSessionNum_ = session;
    }

    public int getTrainSessionNum()
    {
        return this.trainSessionNum_;
    }

    public string getMetaId()
    {
        return this.metaId_;
    }

    public int getRewardXps()
    {
        return this.rewardXps_;
    }

    public int getItemCount()
    {
        return this.itemCount_;
    }

    public string getUserId()
    {
        return this.userId_;
    }

    public string getOrderId()
    {
        return this.orderId_;
    }

    public int getRewardCoins()
    {
        return this.rewardCoins_;
    }

    public string getHelpingUserId()
    {
        return this.helpingUserId_;
    }

    public int getRewardTrainPoints()
    {
        return this.rewardTrainPoints_;
    }

    public string getHelpingUserName()
    {
        return this.helpingUserName_;
    }

    public sc_kTrainOrderState getOrderState()
    {
        return this.state_;
    }

    public void setHelperFbUid(string fbUid)
    {
        this.helperFbUid_ = fbUid;
    }

    public string gethelperFbUid()
    {
        return this.helperFbUid_;
    }

    /// <summary>
    /// Joins count, coins, XP and train points with no separators and passes the text to
    /// getHashCodeByString. Example: count 3, coins 120, XP 15 and points 2 give "3120152".
    /// </summary>
    public int getHashCode()
    {
        string data = this.itemCount_.ToString() + this.rewardCoins_.ToString() + this.rewardXps_.ToString() + this.rewardTrainPoints_.ToString();
        return this.getHashCodeByString(data);
    }

    public int getHashCodeByString(string data)
    {
        return -1;
    }

    public void VerifyHack()
    {
    }
}
