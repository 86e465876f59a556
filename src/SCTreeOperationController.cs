/*
 * Builds the option map shown for the currently selected tree, chosen by the tree model's growth
 * state. getOperationItems reads the selection from the shared main controller and calls one
 * populate method. Each populate method re-reads what it needs and writes one entry into the
 * shared returnable_ map, which is created on first use and kept across calls.
 */
using UnityEngine;

public class SCTreeOperationController : MonoBehaviour
{
    ELMap returnable_;
    public SCTreeOperationController() 
	{
		returnable_ = null;
	}

	public ELMap getOperationItems()
	{
		SCUIObject selectedObject = SCMainController.sharedMainController(true).selectedObject_;
		SCUITree selectedTree = (SCUITree)selectedObject;
		if(selectedTree == null)
		{
			return null;
		}
		SCTrees treeObject =  (SCTrees)selectedTree.modelObject_;
		// Any other state, such as collecting fruits, adds nothing; the map comes back as earlier
		// calls left it, or null if none has run yet.
		if(treeObject.getState() == sc_kTreeState.sc_kTreeStateFullyGrown)
		{
			populateFullyGrownItems();
		}
		else if(treeObject.getState() == sc_kTreeState.sc_kTreeStateGrowing)
		{
			populateTimer();
		}
		else if (treeObject.getState() == sc_kTreeState.sc_kTreeStateWithered)
		{
			populateWitheredItems();
		}
		// Keys written by earlier calls stay in the map: after a fully grown pass, a later growing
		// pass leaves "Inputs" beside the new "Timer" entry.
		return returnable_;
	}
	
	void populateFullyGrownItems()
	{
		if(returnable_ == null)
		{
			returnable_ = new ELMap();
		}
		ELMap itemMap = new ELMap();
		// The collect action key maps to the image path shown for that option.
		itemMap.setKeyValue(Constants.KEY_COLLECT_ACTION, new ELString("Common/basket"));
		returnable_.setKeyValue("Inputs",itemMap);
	}
	
	void populateTimer()
	{
		if(returnable_ == null)
		{
			returnable_ = new ELMap();
		}
		ELMap itemMap = new ELMap();
		SCUIObject selectedObject = SCMainController.sharedMainController(true).selectedObject_;
		SCTrees treeObject =  (SCTrees)selectedObject.modelObject_;
		SCVGTreeProduct metaObject = treeObject.getMetaModel();
		
		// Both times are narrowed to int for ELInt. The panel gets the harvest start and the full
		// growing time rather than a remaining time.
		long startTime = treeObject.getHarvestTime();
		long totalTime = metaObject.getGrowingTime();
		
		itemMap.setKeyValue("Id",new ELString(metaObject.getKey()));
		itemMap.setKeyValue("Start_Time",new ELInt((int)startTime));
		itemMap.setKeyValue("Total_Time",new ELInt((int)totalTime));
		itemMap.setKeyValue("Status_Text",new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_GROW_INSTANTLY)));
		itemMap.setKeyValue("SpeedUp_Cost",new ELInt(metaObject.getSpeedupCost()));
		itemMap.setKeyValue("SpeedUp_Currency_Type", new ELInt((int)metaObject.getSpeedupCurrencyType()));
		returnable_.setKeyValue("Timer",itemMap);
	}
	
	void populateWitheredItems()
	{
		if(returnable_ == null)
		{
			returnable_ = new ELMap();
		}
		ELMap itemMap = new ELMap();
		SCUIObject selectedObject = SCMainController.sharedMainController(true).selectedObject_;
		SCTrees treeObject =  (SCTrees)selectedObject.modelObject_;
		SCVGTreeProduct metaObject = treeObject.getMetaModel();
		// The withered operation's key is both the map key and the source of its thumbnail path,
		// so this map holds a single entry.
		string key = metaObject.getWitheredOperation().getKey();
		
		string imagePath = SCUtil.getThumnailImagePath(key);
		itemMap.setKeyValue(key,new ELString(imagePath));
		returnable_.setKeyValue("Inputs",itemMap);
	}
}
