/*
 * Builds the data map that a plow patch's action UI shows for the currently selected object, and
 * tracks which patches are growing. getOperationItems reads the selected patch's state and fills
 * the shared returnable_ field through one of the populate methods. A filled patch that is still
 * growing gets a timer map, a grown one gets a collect-action entry, and an idle one gets the list
 * of plantable crops. Each populate call replaces returnable_ with a fresh map. The growingCrops
 * list is kept up to date by add and remove calls and lets every growing patch be sped up at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCCropOperationController : MonoBehaviour {
    public static SCCropOperationController Instance;

    private ELMap returnable_;
    public List<SCUIPllowPatch> growingCrops;
    
    // Use this for initialization
    void Awake () 
    {
        // Only the first Awake claims Instance and creates the list; any later instance leaves
        // Instance pointing to the first.
        if (Instance == null)
        {
            Instance = this;
            growingCrops = null;
            growingCrops = new List<SCUIPllowPatch>();
        }
    }

    private void Initialize()
    {
        returnable_ = null;
    }

    public ELMap getOperationItems()
    {
        SCUIObject activeObj = SCMainController.sharedMainController().selectedObject_;
        if (activeObj == null)
        {
            return null;
        }

        // The selected object is cast without a type check, so this path expects a plow patch; any
        // other type throws here.
        SCUIPllowPatch patch = (SCUIPllowPatch)activeObj;
        sc_kPatchState pState = patch.getCurrentstate();
        SCPllowPatch pPatch = (SCPllowPatch)patch.modelObject_;
		
		// This check must come before the switch. A filled patch that is not fully grown gets the
		// timer, so the switch's filled case is reached only for fully grown crops.
		if(pState == sc_kPatchState.sc_kPatchStateFilled && pPatch.isFullyGrown() == false){
			populateTimer();
            SoundManager.sharedSoundManager().playHarvestUIOpenEffect();
            return returnable_;
		}
		
        switch (pState)
        {

            case sc_kPatchState.sc_kPatchStateIdle:
                populateIdleInputItems();
                break;

            case sc_kPatchState.sc_kPatchStateFilled:
                populateFilledInputItems();
                break;

            // Any other state clears returnable_, so the caller receives null.
            default:
                Initialize();
                break;
        }

        return returnable_;
    }

    private void populateIdleInputItems()
    {
        SoundManager.sharedSoundManager().playHarvestUIOpenEffect();
        // Category 3, 2 supplies the crop products. They are sorted by level before the lock
        // check, so the locked products that still get listed are the first locked ones in that
        // order.
        VGCategory category = VGObject.getCategory(3, 2);
        ELArray allProds = category.getItems().getAllValuesN();
        ELArray sortedProducts = SCUtil.getSortedVgProductsByLevelR(allProds);
        int m = sortedProducts.count();

        ELMap inputsForTable = new ELMap();
        returnable_ = new ELMap();

        int lockCounter = 0;

        for (int i = 0; i < m; ++i)
        {
            VGObject p_product = (VGObject)sortedProducts.getValueAtIndex(i);
            string key = p_product.getKey();
            SCVGOperationProduct productInfo = (SCVGOperationProduct)VGObject.getObjectForKey(key);
            
            string productIconPath = SCUtil.getThumnailImagePath(key);

			// Without product info, the unlock level defaults to the max-unlock-level flag. The
			// product is then listed only if the player reaches that level or it fits in the
			// locked buffer.
			int thisProductAllowedLevel = Constants.FLAG_COUNT_MAX_UNLOCKLEVEL;
            if (productInfo != null)
            {
                thisProductAllowedLevel = productInfo.getVisibleFromLevel();
            }
            
            int currentPlayerLevel = SCGameState.sharedGameState().getUser().getLevel();
            
            ELString sizstr = null;
            if (currentPlayerLevel >= thisProductAllowedLevel)
            {
                sizstr = new ELString(productIconPath);
                inputsForTable.setKeyValue(key, sizstr);
            }
            else if (lockCounter < Constants.ITEM_UNLOCK_COUNT_BUFFER)
            {
                // At most ITEM_UNLOCK_COUNT_BUFFER products above the player's level are still
                // listed; further locked ones are skipped.
                lockCounter++;
                sizstr = new ELString(productIconPath);
                inputsForTable.setKeyValue(key, sizstr);
            }
        }

        
        returnable_.setKeyValue("Inputs", inputsForTable);
    }

    private void populateFilledInputItems()
    {
        returnable_ = new ELMap();

        ELMap btnForTable = new ELMap();
        ELString prodKeyStr = new ELString("cropCutter");
        btnForTable.setKeyValue(Constants.KEY_COLLECT_ACTION, prodKeyStr);
        returnable_.setKeyValue("Inputs", btnForTable);

    }

    private void populateTimer()
    {
		returnable_ = new ELMap();
        ELMap timerMap = new ELMap();

        SCUIObject currObject = SCMainController.sharedMainController().selectedObject_;
        SCPllowPatch currPatch = (SCPllowPatch)currObject.modelObject_;
        SCVGCropProduct vgProduct = currPatch.getCropProduct();

        long time_starts_at = currPatch.getHarvestTime();
        int total_time = vgProduct.getProcessingTime();
		
		double currency = vgProduct.getSpeedUpCost();
		// An event factor above 1 divides both time and cost. A processing time of 600 with factor
		// 2 gives 300, and a speed-up cost of 7 gives 3.5, rounded up to 4. Time uses integer
		// division, so 601 would also give 300.
		int tempMulFactor = currPatch.getEventProcessingTimeFactor();
		if(tempMulFactor > 1){
		  total_time = total_time / (int)tempMulFactor;
		  float _tempCurrency = (float)(currency / tempMulFactor); 
		  currency = Mathf.Ceil(_tempCurrency);
	    }

        ELLong eltime = null;
        ELString elStr = new ELString(currPatch.getCropKey());
        timerMap.setKeyValue("Id", elStr);
        eltime = new ELLong(time_starts_at);
        timerMap.setKeyValue("Start_Time", eltime);
        eltime = new ELLong(total_time);
        timerMap.setKeyValue("Total_Time", eltime);
        elStr = new ELString(ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_GROW_INSTANTLY));
        timerMap.setKeyValue("Status_Text", elStr);
        eltime = new ELLong((long)currency);
        timerMap.setKeyValue("SpeedUp_Cost", eltime);
        eltime = new ELLong(vgProduct.getSpeedUpCurrencyType());
        timerMap.setKeyValue("SpeedUp_Currency_Type", eltime);

        returnable_.setKeyValue("Timer", timerMap);
    }
    /* Pllow functions */
    public void addCropToCropsList(SCUIPllowPatch crop)
    {
        if (growingCrops != null)
        {
            growingCrops.Add(crop);
        }
    }

    public void removeCropFromCropsList(SCUIPllowPatch crop)
    {
        if (growingCrops != null)
        {
            growingCrops.Remove(crop);
        }
    }

    public int getTotalGrowingCrops()
    {
        int total = 0;
        if (growingCrops != null) {
            total = growingCrops.Count;
        }
        return total;
    }

    public void speedUpAllGorwingCrops()
    {
        Debug.Log("speeding up all crops");
        // Copying into an array first makes the loop walk a snapshot. If speeding up a patch
        // changes growingCrops, the iteration is not disturbed.
        SCUIPllowPatch[] copyArray = new SCUIPllowPatch[growingCrops.Count];
        growingCrops.CopyTo(copyArray);
        for (int i = 0; i < copyArray.Length; i++)
        {
            copyArray[i].speedUpCurrentProcess();
        }
    }
}
