/*
 * Shows a warning popup with up to three resource thumbnails and a message, and passes the
 * player's answer back to the calling layer. getInstance stores the caller, the items map and the
 * message, then draws the images. confirmButtonPressed re-checks the resources and calls the
 * caller's resourceNeededCallback with true only if they are available, while cancelButtonPressed
 * calls it with false.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCUseLastCrop : SCBasePopUp 
{
	#region VARIABLES

    public static SCUseLastCrop Instance = null;

	SCLayer refObj_;

	ELMap itemsMap_;
	
	string msgString_;

    [SerializeField]
	Image useItemImg1;
    [SerializeField]
	Image useItemImg2;
    [SerializeField]
	Image useItemImg3;

    [SerializeField]
	Image backgroundSprite_;

    [SerializeField]
	Text titleLabel;
    [SerializeField]
	Text descLabel;
	#endregion
	
	//--------------------- INITIAL METHODS-----------------------------------------
	#region INITIAL METHODS

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
	
	public SCUseLastCrop getInstance(ELArray resources, SCLayer obj, ELMap itemsMap, string msg)
	{
        // The caller is stored on the static instance while the other fields go to this object;
        // the static instance is what gets returned.
        SCUseLastCrop.Instance.refObj_ = obj;
		itemsMap_ = itemsMap;

        // Slots 2 and 3 start hidden, and renderImages turns on only the ones it fills.
        useItemImg2.enabled = false;
        useItemImg3.enabled = false;

		renderImages(resources);
		
		// The literal "default_msg" selects the localized default text; any other string is shown
		// as given and kept for the confirm check.
		if (msg.Equals("default_msg"))
		{
			msgString_ = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_USE_LAST_CROP");
			descLabel.text =  ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_USE_LAST_CROP");
		}
		else
		{
			msgString_ = msg;
			descLabel.text =  msg;
		}

        titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("WARNING_LABEL");

        return SCUseLastCrop.Instance;
	}
	
	#endregion
	
	//--------------------- VARIABLE METHODS---------------------------------------------------
	#region VARIABLE METHODS
	
	void renderImages(ELArray resources)
	{
		SCResourceNeededInfo item1, item2, item3;
		
		int resCount = resources.count();
		
		// Only the count modulo 3 decides how many images show: 1 resource gives blankSpaces 2 and
		// one image, 2 gives 1 and two images, 3 gives 0 and three; 4 resources behave like 1.
		int lastItems = resCount % 3;
		
		int blankSpaces = 0;
		
		if (lastItems != 0)
		{
			blankSpaces = 3 - lastItems;
		}
		
		item1 = (SCResourceNeededInfo)resources.getValueAtIndex(0);
		
		string img1Name =  SCUtil.getThumnailImagePath(item1.getRequireItemKey());
		useItemImg1.sprite =  SCUtil.LoadSprite(img1Name);
		
		if (blankSpaces == 1)
		{
			useItemImg2.enabled =  true;
			item2 = (SCResourceNeededInfo)resources.getValueAtIndex(1);
			string img2Name =  SCUtil.getThumnailImagePath(item2.getRequireItemKey());
			useItemImg2.sprite =  SCUtil.LoadSprite(img2Name);
			item3 = null;
		}
		else if (blankSpaces == 2)
		{
			item2 = null;
			item3 = null;
		}
		else
		{
			useItemImg2.enabled 	= 	true;
            		useItemImg3.enabled 	= 	true;
			item2 = (SCResourceNeededInfo)resources.getValueAtIndex(1);
			string img2Name =  SCUtil.getThumnailImagePath(item2.getRequireItemKey());
			useItemImg2.sprite =  SCUtil.LoadSprite(img2Name);
			
			item3 = (SCResourceNeededInfo )resources.getValueAtIndex(2);
			string img3Name =  SCUtil.getThumnailImagePath(item3.getRequireItemKey());
			useItemImg3.sprite =  SCUtil.LoadSprite(img3Name);
			
		}
	}
	
	#endregion
	
	//------------------------BUTTON HANDLERS-------------------------------------
	#region BUTTON HANDLERS
	
	public void confirmButtonPressed()
	{
		// The popup is removed before the check, so any callback runs after it has closed.
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		if(refObj_)
		{
			SCResourceChecker checkres = new SCResourceChecker(refObj_);
			
			bool confirmed = checkres.checkResourcesAvailablity(itemsMap_, msgString_, true);
			
			if(confirmed)
			{
				// The caller gets true only when the recheck succeeds; otherwise no callback is
				// made from here.
				refObj_.resourceNeededCallback(true, 0);
			}
		}
	}

	public void cancelButtonPressed()
	{	
		// Unity's object test skips a caller that is null or destroyed.
		if(refObj_)
		{
			refObj_.resourceNeededCallback(false, 0);
		}
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}
	#endregion
}
