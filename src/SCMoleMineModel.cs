/*
 * Holds the state of one mine object: a client id, a state value, a start time, a dynamite count
 * and a map of reward entries with string keys and integer quantities. populateMineModel fills the
 * fields from a server map, and getMapR writes them back under the same keys. addRewardMeta and
 * deleteRewardForKey edit the reward map in place. updateMineItemsOnServer queues the object with
 * the delta manager. Its placement is fixed: a constant layer position converted to a grid point,
 * with a 3 by 3 footprint.
 */
using UnityEngine;

public class SCMoleMineModel : SCObject
{
    private string cid_;
    private ELMap rewardMeta_;
    private int dynamiteCount_;
    private long startTime_;
    private kMoleMineState mineState_;

    public SCMoleMineModel()
    {
        this.cid_ = "1";
        this.startTime_ = 0L;
        this.rewardMeta_ = null;
        this.dynamiteCount_ = 0;
        this.mineState_ = kMoleMineState.kMoleMineStateNone;
    }

    /// <summary>
    /// Checks run in order, and fields assigned before a failing check keep their new values, so a
    /// false result can leave the model partly overwritten. It fails on an empty cid, on a dynamite
    /// count below 1 (a missing key gives -1), on a state of None (a missing key gives 0 cast to
    /// the enum), or on a reward entry that is absent or whose getCID() is not 0x33. The start time
    /// is stored unchecked and is -1 when absent.
    /// </summary>
    public bool populateMineModel(ELMap aMap)
    {
        int keyCount;
        int keyIndex;
        string rewardKey = "";
        ELArray rewardKeys = null;
        this.cid_ = aMap.getStringValueForKey("cid", string.Empty);
        if (this.cid_ == string.Empty)
        {
            return false;
        }
        this.startTime_ = aMap.getLongLongValueForKey(GConstants.kG_KEY_MINE_START_TIME, (long) -1L);
        this.dynamiteCount_ = aMap.getIntValueForKey(GConstants.kG_KEY_MINE_DYNAMITE_COUNT, -1);
        if (this.dynamiteCount_ < 1)
        {
            return false;
        }
        this.mineState_ = (kMoleMineState) aMap.getIntValueForKey(GConstants.kG_KEY_MINE_STATE, 0);
        if (this.mineState_ == kMoleMineState.kMoleMineStateNone)
        {
            return false;
        }
        ELMap map2 = (ELMap) aMap.getValueForKey(GConstants.kG_KEY_MINE_REWARD_META);
        if ((map2 == null) || (map2.getCID() != 0x33))
        {
            return false;
        }
        // Entries are merged into any existing reward map rather than replacing it, so keys from
        // an earlier populate or addRewardMeta stay unless a key of the same name overwrites them.
        if (this.rewardMeta_ == null)
        {
            this.rewardMeta_ = new ELMap();
        }
        rewardKeys = map2.getAllKeysN();
        if (rewardKeys != null)
        {
            keyCount = rewardKeys.count();
            keyIndex = 0;
            while (keyIndex < keyCount)
            {
                rewardKey = rewardKeys.getStringValueAtIndex(keyIndex, string.Empty);
                // Empty key names are skipped. Each value is copied as an int and defaults to 0
                // when it cannot be read as one.
                if (rewardKey.Length > 0)
                {
                    int val = map2.getIntValueForKey(rewardKey, 0);
                    this.rewardMeta_.setKeyValue(rewardKey, new ELInt(val));
                }
                keyIndex++;
            }
            return true;
        }
        // Reached only when getAllKeysN returns null, and the state read above is then replaced
        // with Free.
        this.mineState_ = kMoleMineState.kMoleMineStateFree;
        return true;
    }

    public string getMineCID()
    {
        return this.cid_;
    }

    public ELMap getMapR()
    {
        ELMap element = new ELMap();
        element.setKeyValue("cid", new ELString(this.cid_));
        element.setKeyValue(GConstants.kG_KEY_MINE_STATE, new ELInt((int) this.mineState_));
        element.setKeyValue(GConstants.kG_KEY_MINE_START_TIME, new ELLong(this.startTime_));
        element.setKeyValue(GConstants.kG_KEY_MINE_REWARD_META, this.rewardMeta_);
        element.setKeyValue(GConstants.kG_KEY_MINE_DYNAMITE_COUNT, new ELInt(this.dynamiteCount_));
        return element;
    }

    public ELMap getRewardMeta()
    {
        return this.rewardMeta_;
    }

    public int getDynamiteCount()
    {
        return this.dynamiteCount_;
    }

    public long getStartTime()
    {
        return this.startTime_;
    }

    public void setStartTime(long time)
    {
        this.startTime_ = time;
    }

    /// <summary>
    /// Stores the quantity under the first key of the form meta-N, counting N up from 1, whose
    /// stored quantity is not positive. Example: with "gold-1"=2 and "gold-2"=1 stored,
    /// addRewardMeta("gold", 5) checks gold-1 and gold-2, finds gold-3 at 0 and writes gold-3=5. A
    /// key holding 0 or less is reused.
    /// </summary>
    public void addRewardMeta(string meta, int quantity)
    {
        if (this.rewardMeta_ == null)
        {
            this.rewardMeta_ = new ELMap();
        }
        int suffix = 1;
        string key = meta;
        bool keyTaken = true;
        while (keyTaken)
        {
            key = meta + "-" + suffix;
            int storedQuantity = this.rewardMeta_.getIntValueForKey(key, ((int) 0));
            if (storedQuantity <= 0)
            {
                keyTaken = false;
            }
            suffix++;
        }
        this.rewardMeta_.setKeyValue(key, new ELInt(quantity));
    }

    public void setDynamiteCount(int count)
    {
        this.dynamiteCount_ = count;
    }

    public kMoleMineState getMineState()
    {
        return this.mineState_;
    }

    /// <summary>
    /// The location comes from getPositionOnGrid, which returns a constant, so every mine reports
    /// the same grid point.
    /// </summary>
    public override GridPoint getLocation()
    {
        return SCUtil.convertLayerPointToGridPoint((Vector2) this.getPositionOnGrid());
    }

    public override GridSize getSize()
    {
        return new GridSize(3, 3);
    }

    public Vector3 getPositionOnGrid()
    {
        return new Vector3(1790f, 2745f, 0f);
    }

    public override VGObject getVGObject()
    {
        return null;
    }

    public override sc_kObjectType getObjectType()
    {
        return sc_kObjectType.sc_kObjectTypeMoleMine;
    }

    public override string getImagesPath(sc_kObjectOrientation pOrientation)
    {
        return "mine";
    }

    public void resourceNeededCallback(bool result, int gemUsed)
    {
    }

    public void updateMineItemsOnServer()
    {
        SCDeltaManager.sharedDeltaManager(true).addObject(this, sc_kObjectType.sc_kObjectTypeMoleMine);
    }

    public void setMineState(kMoleMineState mineState)
    {
        this.mineState_ = mineState;
    }

    /// <summary>
    /// If a deletion empties the map, a placeholder entry "0" with quantity 0 is added so the map
    /// keeps at least one key. A null map is left null.
    /// </summary>
    public void deleteRewardForKey(string key)
    {
        if (this.rewardMeta_ != null)
        {
            this.rewardMeta_.deleteValueForKey(key);
            if (this.rewardMeta_.count() == 0)
            {
                this.rewardMeta_.setKeyValue("0", new ELInt(0));
            }
        }
    }

    public void deleteRewardMap()
    {
        this.rewardMeta_ = null;
    }
}
