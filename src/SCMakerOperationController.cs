/*
 * Builds the map a UI reads for the currently selected maker, taking the selection from the main
 * controller each time rather than holding it. getOperationItems picks one of two paths. A
 * finished maker gets a "Timer" for its first running operation and an "Inputs" map of operation
 * thumbnails. An unfinished maker gets a construction "Timer". All populate methods write into the
 * shared returnable_ map, creating it on first use, and when a timer has already run out they call
 * back into the maker's scheduling or construction method instead of writing a timer.
 */
using UnityEngine;


public class SCMakerOperationController : ELObject
{
	/// <summary>
	/// Result map reused across calls; it is created lazily and never cleared, so a key such as
	/// "Timer" written earlier stays in it when a later call skips that key.
	/// </summary>
	private ELMap returnable_;
	public 	SCMakerOperationController()
	{
		returnable_ = null;
	}

	public ELMap getOperationItems(bool isSelfCall){
		// A null selection yields null; the explicit cast expects the selection to be a maker.
		SCUIMaker pMakerObj = (SCUIMaker) SCMainController.sharedMainController(true).selectedObject_;
		if (pMakerObj == null){
			return null;
		}

		ELArray uncollectedTaskArr = pMakerObj.getMakerOutPuts();
	
		bool clickedWhileExecutingRunningOperations = false;
		if (pMakerObj.isConstructionComplete()){

			// The select effect plays only when isSelfCall is false, so calls passing true rebuild
			// the map without sound.
			if (!clickedWhileExecutingRunningOperations && !isSelfCall)
			{
				SoundManager.sharedSoundManager(true).playMakerEffect(pMakerObj.modelObject_.getStoreKey(), "Select");
			}
			populateTimer();
			populateIdleInputItems();
		}else{
			// An unfinished maker whose getState returns 2 yields null instead of a map.
			if (pMakerObj.getState() == 2)
			{
				return null;
			}
			populateConstructionTimer();
		}
			// May be null if neither populate method created the map.
			return returnable_;
		
	}

	private void populateConstructionTimer(){
		SCUIMaker pMakerObj = (SCUIMaker) SCMainController.sharedMainController(true).selectedObject_;
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}
		ELMap timerMap = new ELMap();

		long constructionStartTime	= pMakerObj.getCreationTime();
		int totalConstructionTime	= pMakerObj.getConstructionTime();
		// The time left is derived from the creation time and the total construction time.
		int remainingTime = SCUtil.getRemainingTime(constructionStartTime, totalConstructionTime);
		// Once construction time has elapsed, preConstruction is called and no "Timer" is written,
		// though returnable_ has already been created above.
		if (remainingTime <= 0) {
			pMakerObj.preConstruction(0.0f);
			return;
		}
		// Construction speed-up cost and currency come from the maker's VG product, not from an
		// operation.
		SCVGMakerProduct makerProduct = (SCVGMakerProduct) ((SCMaker)pMakerObj.modelObject_).getVGObject();
		timerMap.setKeyValue("Id", new ELString(pMakerObj.modelObject_.getStoreKey()));
		timerMap.setKeyValue("Start_Time", new ELLong(constructionStartTime));
		timerMap.setKeyValue("Total_Time", new ELInt(totalConstructionTime));
		timerMap.setKeyValue("Status_Text", new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FINISH_NOW)));
		timerMap.setKeyValue("SpeedUp_Cost", new ELInt(makerProduct.getConstructionSpeedupCost()));
		timerMap.setKeyValue("SpeedUp_Currency_Type", new ELInt((int) makerProduct.getConstructionSpeedupCostType()));
		returnable_.setKeyValue("Timer", timerMap);
		
	}
	private void populateIdleInputItems(){
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}
		SCUIObject			object_     = SCMainController.sharedMainController(true).selectedObject_;
		SCMaker				vgMaker  = (SCMaker)object_.modelObject_;
		ELArray				operations_ = vgMaker.getOperations();	
		ELMap				idleItems_	= null;
		
		// Operations are filtered against the bundled app version below.
		float				dVersion = ELUtil.getBundledVersion();
		int	count		= operations_.count();
		if(count > 0){
			idleItems_ = new ELMap();
			int currentUnlockCount = 0;
			for(int i=0; i<count; i++){
				SCVGMakerOperations operations		= (SCVGMakerOperations)operations_.getValueAtIndex(i);
				string			mOp  				= operations.getId();
				SCVGOperationProduct vgOperation	= (SCVGOperationProduct)VGObject.getObjectForKey(mOp);
				// Operations outside their min/max version window, or inactive ones, are left out
				// entirely.
				if(!SCUtil.doVersionExistsBetween(dVersion, vgOperation.getMinVersion(), vgOperation.getMaxVersion())
				   || !vgOperation.isActive()){
					continue;
				}
				string imagePath = string.Empty;
				imagePath		 = SCUtil.getThumnailImagePath(mOp);
				int unlockValue 		= vgOperation.getVisibleFromLevel();
				int level				= SCGameState.sharedGameState(true).getUser().getLevel();
				// Operations unlocked at the user's level are always listed; locked ones are
				// listed only up to ITEM_UNLOCK_COUNT_BUFFER in list order, e.g. with a buffer of
				// 2 the first two locked operations appear and a third is dropped.
				if(level >= unlockValue){
					idleItems_.setKeyValue(mOp, new ELString(imagePath));
				}else{
					if(currentUnlockCount < Constants.ITEM_UNLOCK_COUNT_BUFFER){
						currentUnlockCount++;
						idleItems_.setKeyValue(mOp, new ELString(imagePath));
					}
				}
			}
			// "Inputs" is set whenever the maker has operations, even if every one was filtered
			// out and the map is empty.
			returnable_.setKeyValue("Inputs", idleItems_);
		}
	}
	private void populateTimer(){
		SCUIMaker pMakerObj = (SCUIMaker) SCMainController.sharedMainController(true).selectedObject_;
		ELArray makerOperations = pMakerObj.getMakerOperations();
		if (makerOperations != null && makerOperations.count() > 0) {
			if (returnable_ == null) {
				returnable_ = new ELMap();
			}
			ELMap timerMap = new ELMap();

			// Only the first entry of the maker's operations is timed.
			SCMakerOperationModel operation	= (SCMakerOperationModel)makerOperations.getValueAtIndex(0);
			SCVGOperationProduct vgOperation	= (SCVGOperationProduct)VGObject.getObjectForKey(operation.getMetaId());
			long startTime		= pMakerObj.getStartTime();
			// Integer division by the boost factor, e.g. 300 / 2 = 150 and 100 / 3 = 33.
			int totalTime		= vgOperation.getProcessingTime() / operation.getBoostUpFactor();
			int remainingTime	= SCUtil.getRemainingTime(startTime, totalTime);
			// With one second or less left the operation is handed to scheduleMakerOperation and
			// no "Timer" is written; the threshold here is 1, while the construction path uses 0.
			if (remainingTime <= 1) {
				pMakerObj.scheduleMakerOperation(0.0f);
				return;
			}
			timerMap.setKeyValue("Id", new ELString(operation.getMetaId()));
			timerMap.setKeyValue("Start_Time", new ELLong(startTime));
			timerMap.setKeyValue("Total_Time", new ELInt(totalTime));
			timerMap.setKeyValue("Status_Text", new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FINISH_NOW)));
			timerMap.setKeyValue("SpeedUp_Cost", new ELInt(vgOperation.getSpeedUpCost()));
			timerMap.setKeyValue("SpeedUp_Currency_Type", new ELInt(vgOperation.getSpeedUpCurrencyType()));
			returnable_.setKeyValue("Timer", timerMap);
		}
	}
}
