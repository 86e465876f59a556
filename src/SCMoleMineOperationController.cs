/*
 * Builds a single "Timer" entry for the selected mole mine, which getOperationItems fills on every
 * call. Wait time and speed-up cost both come from the mole mine manager, keyed by the mine's
 * dynamite count. Name, image path and an "is_special_object" flag are also written into that
 * timer.
 */
using UnityEngine;


public class SCMoleMineOperationController : ELObject {
    private ELMap returnable_;
	public SCMoleMineOperationController()
	{
    	returnable_ = null;
	}


	public ELMap getOperationItems()
	{
		populateTimer();
		return returnable_;
	}
	public void populateTimer(){
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}
		ELMap timerMap = new ELMap();		
		SCUIObject selectedObject_ = SCMainController.sharedMainController(true).selectedObject_;
		// The explicit cast expects the selection's model to be a mole mine.
		SCMoleMineModel pMoleMineObj =	(SCMoleMineModel) selectedObject_.modelObject_;
		SCMoleMineManager scMgr_ =	SCGameState.sharedGameState(true).getMoleMineManager();
		int dynamiteCount =	pMoleMineObj.getDynamiteCount();
		long time = pMoleMineObj.getStartTime();
		// The total wait depends on the dynamite count, as does the speed-up cost below.
		int timeToWait = scMgr_.getWaitTime(dynamiteCount);
		timerMap.setKeyValue("is_special_object", new ELBool(true));
		timerMap.setKeyValue("Start_Time", new ELLong(time));
		timerMap.setKeyValue("Total_Time", new ELInt(timeToWait));
		timerMap.setKeyValue("name", new ELString(scMgr_.getMoleMineName()));
		timerMap.setKeyValue("image_path", new ELString(scMgr_.getMoleMineImage()));
		timerMap.setKeyValue("SpeedUp_Cost", new ELInt(scMgr_.speedUpCost(dynamiteCount)));
		timerMap.setKeyValue("SpeedUp_Currency_Type", new ELInt((int) scMgr_.getCurrencyType()));
		timerMap.setKeyValue("Status_Text", new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FINISH_NOW)));		
		returnable_.setKeyValue("Timer", timerMap);
	}
}
