/*
 * Holds redeemable reward codes and grants them. populateUserRewardsData builds a map from reward
 * code to SCUserRewardModel, populated for the language saved in PlayerPrefs.
 * checkAndRewardUserWithCode rejects codes the user stats mark as already rewarded and passes the
 * rest to awardUserWithId, which credits each positive currency count, records the code and
 * refreshes the player HUD. Results reach the caller through the OperationStatusDelegate kept in
 * _delegate.
 */
using System;
using UnityEngine;

public class SCNewsPanelManager
{
    ELMap userRewardsMap = null;
    ELMap newsPanelMap = null;
    
    // Use this for initialization
    public SCNewsPanelManager()
    {

    }

    void Start() {
    }
    
    public void populateUserRewardsData(ELArray pArray)
    {
        // A null or empty array leaves the existing map, or its null state, as it was.
        if (pArray != null && pArray.count() > 0)
        {
            if (userRewardsMap == null)
            {
                userRewardsMap = new ELMap();
            }
            
            int pMaxSize = pArray.count();
            
            // The saved language code defaults to -1 when none is stored, and is cast to the enum
            // unchanged.
            kVGLangugaeCode kLanguageCode = (kVGLangugaeCode)(PlayerPrefs.GetInt("currentLangCode", -1));
            string currentLanguageString = VGUtil.getLanguageStringFromCode(kLanguageCode);
            
            for (int count = 0; count < pMaxSize; count++)
            {
                ELMap userRewardsMapFromArray = (ELMap)pArray.getValueAtIndex(count);
                
                SCUserRewardModel pModel = new SCUserRewardModel();
                bool pBool = pModel.populate(userRewardsMapFromArray, currentLanguageString);
                
                // Models that fail to populate are skipped; a later entry with the same reward
                // code replaces an earlier one.
                if (pBool)
                {
                    userRewardsMap.setKeyValue(pModel.getRewardCode(), pModel);
                }
            }
        }
    }

    /// <summary>
    /// Set on each check and read by awardUserWithId, so a direct award call reports to the last
    /// delegate passed in, or to none if none was set.
    /// </summary>
    private OperationStatusDelegate _delegate = null;
    public void checkAndRewardUserWithCode(OperationStatusDelegate del,string code) {
        _delegate = del;
        if (SCGameState.sharedGameState (true).getUserStats ().isRewardedAlready (code)) {
            _delegate.OnOperationFailed(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEYTEXT_INVALID_CODE));

        }
        else
        {
            if (userRewardsMap != null) {

                awardUserWithId(code);
            }else{
                _delegate.OnOperationSuccess(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEYTEXT_INVALID_CODE));
            }
        }
    }

    public void awardUserWithId(String pId)
    {
        // Lookup is by the exact code string; an unknown code takes the failure branch.
        SCUserRewardModel pReward = (SCUserRewardModel)userRewardsMap.getValueForKey(pId);
        if (pReward != null) {
            addModelToUserState(pReward);
            SCControlLayer.sharedControlLayer(true).updatePlayerHud(0.1f);
            if(_delegate != null)
                _delegate.OnOperationSuccess(pReward.getDescription());



        } else {

            if(_delegate != null)
                _delegate.OnOperationFailed("Wrong Code");
        }
    }

    public void addModelToUserState(SCUserRewardModel pModel)
    {
        // Posting is stopped before the currency and reward-map updates and resumed only after all
        // of them.
        SCGameState.sharedGameState(true).stopPosting();
        SCMainController mainController = SCMainController.sharedMainController(true);
        int temp = pModel.getGemCount();
        if (temp > 0) {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "CODEREWARD", string.Empty);
        }
        
        temp = pModel.getCoinCount();
        if(temp> 0)
        {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "CODEREWARD", string.Empty);
        }
        
        // All four ticket colours use the ticket item type; only the last argument tells them
        // apart.
        temp = pModel.getRedTicketCount();
        if (temp>0) {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTickets, "CODEREWARD", "2_11_1");
        }
        
        temp = pModel.getBlueTicketCount();
        if (temp>0) {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTickets, "CODEREWARD", "2_11_3");
        }
        
        temp = pModel.getGreenTicketCount();
        if (temp>0) {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTickets, "CODEREWARD", "2_11_2");
        }
        
        temp = pModel.getYellowTicketCount();
        if (temp>0) {
            mainController.updateAndLogCurrency(temp, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTickets, "CODEREWARD", "2_11_4");
        }
        
        // Records the code in the user stats, the same stats whose isRewardedAlready check runs
        // first in checkAndRewardUserWithCode.
        SCGameState.sharedGameState(true).getUserStats().updateRewardMap(pModel.getRewardCode());
        SCGameState.sharedGameState(true).resumePosting();
    }
}
