/*
 * Models a placed tree that grows, can be harvested a limited number of times, and then withers.
 * populate restores the harvest and revive counts from a saved map, and getMapR writes them back
 * under the same keys, so the two must stay in step. collectFruits adds the tree's output to
 * storage. Only if there was room does it stamp the harvest time, advance quests and experience,
 * increment the harvest count and queue the tree as changed. getState compares that count with the
 * product's harvest frequency plus revive count, and then checks the growth percentage.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class SCTrees : SCHarvestable
{
    private int reviveCount_;

    private string thumbPath_;

    public int current_harvest_count_ = 0;

    public SCTrees()
        : base()
    {
    }

    public SCTrees(string clientId, GridPoint loc, string key, sc_kObjectType type)
        : base(clientId, loc, key, type)
    {
        current_harvest_count_ = 0;
        reviveCount_ = 0;
        thumbPath_ = string.Empty;
    }

    public override bool populate(ELMap aMap)
    {
        bool status = base.populate(aMap);
        if (!status)
        {
            return false;
        }

        // A missing harvest_count makes the whole populate fail, while a missing revive_count just
        // defaults to 0.
        current_harvest_count_ = aMap.getIntValueForKey("harvest_count", -1);
        if (current_harvest_count_ == -1)
        {
            return false;
        }

        int reviveCount = aMap.getIntValueForKey("revive_count", -1);
        if (reviveCount == -1)
        {
            reviveCount_ = 0;
        }
        else
        {
            reviveCount_ = reviveCount;
        }

        return true;
    }

    public sc_kTreeState getState()
    {
        // Withering is checked first, so a withered tree never reports growing. With frequency 3
        // and one revive, the tree withers once its harvest count reaches 4.
        if (current_harvest_count_ >= getMetaModel().getHarvestFrequency() + reviveCount_)
        {
            return sc_kTreeState.sc_kTreeStateWithered;
        }

        if (getPercentComplete() < 100)
        {
            return sc_kTreeState.sc_kTreeStateGrowing;
        }

        return sc_kTreeState.sc_kTreeStateFullyGrown;
    }

    public float getPercentComplete()
    {
        return getPercentComplete(getMetaModel().getGrowingTime());
    }

    public SCVGTreeProduct getMetaModel()
    {
        return (SCVGTreeProduct)getVGObject();
    }

    public bool collectFruits(Vector2 position)
    {
        int quantity = getMetaModel().getOutputCount();
        string item = getMetaModel().getOutputString();
        // stopPosting and resumePosting bracket all the updates below, on both the success and the
        // no-space branch.
        SCGameState.sharedGameState().stopPosting();

        bool isSpace = SCCentralStorageWrapper.sharedStorageWrapper().checkAndAddItem(item, quantity, position, true, 0);
        if (isSpace)
        {
            SCMainController.sharedMainController().checkAndGenerateTool(position);
            long time = VGGameLoader.sharedInstance().getServerTime();
            // getRemainingTime counts from this harvest time, so stamping it with server time
            // restarts the countdown.
            setHarvestTime(time);

            SCQuestManager qManager = SCGameState.sharedGameState().getQuestManager();
            qManager.performQuestAction(sc_kQuestAction.sc_kQuestActionTreeHarvest, item, quantity);

            SCLevelController.sharedSCLevelController().updateExperienceLevel(getMetaModel().getGrowingXP(), position);

            current_harvest_count_++;
            Debug.Log("Current harvest count: " + current_harvest_count_ + "  and harvest frequency : " + getMetaModel().getHarvestFrequency());
            SCDeltaManager.sharedDeltaManager().addObject(this, this.getObjectType());
            if (current_harvest_count_ >= getMetaModel().getHarvestFrequency())
            {
                Debug.Log("show withered image here");
            }
        }
        else
        {
            SCAnalyticsManager.sharedSCAnalyticsManager().Log(Constants.ANALYTICS_LOG_EVID_TREEHARVEST + 
                "tree_idtree_num");
        }
        SCGameState.sharedGameState().resumePosting();
        return isSpace;
    }

    public int getCurrentHarvestCount()
    {
        return current_harvest_count_;
    }

    public override string getImagesPath(sc_kObjectOrientation pOrientation)
    {
        // The thumbnail path is computed on first use and cached; the orientation argument is not
        // used.
        if (string.IsNullOrEmpty(thumbPath_))
        {
            SCVGGridProduct gprod = (SCVGGridProduct)this.getVGObject();
            thumbPath_ = SCUtil.getThumnailImagePath(gprod.getKey());
        }

        return thumbPath_;
    }

    public ELMap getMapR()
    {
        ELMap returnable = base.getMapR();
        returnable.setKeyValue("harvest_count", new ELInt(current_harvest_count_));
        returnable.setKeyValue("revive_count", new ELInt(reviveCount_));
        return returnable;
    }


    public string getAsJSON()
    {
        return string.Empty;
    }

   public long getRemainingTime()
    {
        long serverCurrentTime = VGGameLoader.sharedInstance().getServerTime();

        // The result goes negative once growing time has passed since the last harvest: harvest at
        // 1000, growing time 300 and now 1500 give -200.
        return getHarvestTime() + getMetaModel().getGrowingTime() - serverCurrentTime;
    }

    public int getReviveCount()
    {
        return reviveCount_;
    }

    public void setReviveCount(int count)
    {
        reviveCount_ = count;
    }

    public bool removeWitheredTree(Vector2 position)
    {
        // Clearing a withered tree grants the completion XP of the obstacle linked as its withered
        // operation, then removes the tree through the delta manager.
        string obsString = getMetaModel().getWitheredOperation().getKey();
        SCVGObstacleProduct productInfo = (SCVGObstacleProduct)VGObject.getObjectForKey(obsString);
        SCLevelController.sharedSCLevelController().updateExperienceLevel(productInfo.getCompletionXp(), position);

        SCDeltaManager.sharedDeltaManager().removeObject(this, this.getObjectType());

        return true;
    }
}
