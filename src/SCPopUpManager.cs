/*
 * Tracks on-screen popups in a stack and pending ones in a priority queue, and keeps the camera
 * touch mode in step with whether any popup is shown. Every add or removal calls
 * setShowingStatusFlag, which derives showingPopUp from the stack. Removing the top popup shows
 * the next queued one. Start-up popups are drawn from the same queue and counted separately.
 */
using UnityEngine;



public class SCPopUpManager
{
	private bool showingPopUp;
	private bool isShowingStartUpPopUp;
	
	private SCPopUpContainer popUpStack;
	private SCPopUpContainer popUpQueue;
	
	private int startUpPopUpCount;
	
	private SCBasePopUp currentStartUpPopUp;
	
	public SCPopUpManager()
	{
		showingPopUp = false;
		
		startUpPopUpCount = 0;
		currentStartUpPopUp = null;
		
		isShowingStartUpPopUp = false;
		
		popUpStack = new SCPopUpContainer();
		
		popUpQueue = new SCPopUpContainer();
	}
	
	void setShowingStatusFlag()
	{
		if(popUpStack.getCount() == 0 || popUpStack.getHead() == null)
		{
			showingPopUp = false;
			// Touch is restored half a second after the last popup closes. setTouchStatus reads
			// the flag when it runs, so if a popup opens in between, true is passed instead.
			LeanTween.delayedCall(0.5f, setTouchStatus);
		}
		else
		{
			showingPopUp = true;
			setTouchStatus();
		}
	}

	void setTouchStatus()
	{
		BitBenderGames.MobileTouchCamera.Instance.setDragMode(showingPopUp);
		CCLayerPanZoom.getSharedPanZoom().resetTouchState(showingPopUp);
	}

    public bool canAdd()
	{
		return (!showingPopUp);
	}
	
	public bool canRemoveCurrentPopUp()
	{
		// Assumes a popup is on the stack, since the head is read without a count check.
		return popUpStack.getHead().canBeRemoved();
	}
	
	public void removeCurrentPopUp(bool isAnimate = true)
	{
		if(popUpStack.getCount() == 0 || popUpStack.getHead() == null)
		{
			setShowingStatusFlag();
			return;
		}
		
		SCBasePopUp currentPopUp = popUpStack.pop();
		if(currentPopUp.BG != null)
			currentPopUp.BG.CrossFadeAlpha(0,0.2f,false);
		if (isAnimate)
		{
			// The flag update and the next queued popup below run right away, not after this 0.2
			// second animation ends.
			LeanTween.scale(currentPopUp.PopupGUI, Vector3.zero, 0.2f).setEaseInBack().setOnComplete(() =>
			{
				currentPopUp.PopupGUI.SetActive(false);
				if(currentPopUp.BG != null)
					currentPopUp.BG.enabled = false;
				currentPopUp.removePopUp();
			});
		}
		else
		{
			currentPopUp.removePopUp();
		}
		
		setShowingStatusFlag();
		if(popUpQueue != null && popUpQueue.getCount() > 0)
		{
			showNextPopupInQueue();
		}
	}
	
	bool canRemoveCurrentStartUpPopUp()
	{
		return currentStartUpPopUp.canBeRemoved();
	}
	
	public bool shouldRemovePopUp()
	{
		return popUpStack.getCount() > 0;
	}
	
	public void removeAllPopUps()
	{
		if(popUpStack.getCount() == 0 || popUpStack.getHead() == null)
		{
			setShowingStatusFlag();
			return;
		}
		
		// Popups removed here skip the closing animation.
		while (popUpStack.getCount() > 0)
		{
			SCBasePopUp currentPopUp = popUpStack.pop();
			currentPopUp.removePopUp();
		}
		
		setShowingStatusFlag();
	}
	
	public void removeNextPopUp()
	{
		// Needs at least two popups; otherwise only the flag is refreshed.
		if(popUpStack.getCount() < 2)
		{
			setShowingStatusFlag();
			return;
		}
		
		SCBasePopUp currentPopUp = popUpStack.popNextNode();
		currentPopUp.removePopUp();
		
		setShowingStatusFlag();
	}
	
	public void addAndShowPopUp(SCBasePopUp object1)
	{
		if(object1)
		{
			popUpStack.push(object1);
			// The flag is set before the animation starts, so canAdd already returns false.
			setShowingStatusFlag();
			object1.PopupAnimation();
		}
	}

	public void addPopupInQueueToShowLater(SCBasePopUp popupObject)
	{
		if(popupObject)
		{
			popUpQueue.enQueueObject(popupObject,0);
		}
	}

	public void showNextPopupInQueue ()
	{
		SCBasePopUp popupObject = popUpQueue.deQueueObjectR();
		if(popupObject)
		{
			addAndShowPopUp(popupObject);
		}
	}

    private void showAdsPopUp()
    {
      
        return;

    }
    
	void removeStartUpPopUp()
	{
		if(currentStartUpPopUp)
		{
			currentStartUpPopUp.removePopUp();
			// The next queued start-up popup is shown before the flag is refreshed.
			startUpPopUpCount -= 1;
			isShowingStartUpPopUp = false;
			showStartUpPopUpIfAvailable();
			
			setShowingStatusFlag();
		}
	}
	
	bool shouldRemoveStartUpPopUp()
	{
		return ((startUpPopUpCount > 0) && isShowingStartUpPopUp);
	}
	
	public void showStartUpPopUpIfAvailable()
	{
		if(popUpQueue.getCount() > 0)
		{
			isShowingStartUpPopUp = true;
			// Dequeues from the same queue used by addPopupInQueueToShowLater, so regular queued
			// popups can also appear here as start-up popups.
			currentStartUpPopUp = popUpQueue.deQueueObjectR();
			
			addAndShowPopUp(currentStartUpPopUp);
			
			SCMainController.sharedMainController(true).hideAttributeWindow();
		}
	}
	
	void addStartUpPopUp(SCBasePopUp object1,float popUpPriority)
	{
		if(object1)
		{
			startUpPopUpCount += 1;
			popUpQueue.enQueueObject(object1,popUpPriority);
			
			setShowingStatusFlag();
		}
	}
	
	int getshowingPopUpCount()
	{
		return startUpPopUpCount;
	}
	
	public bool isShowingStartupPopUp()
	{
		return isShowingStartUpPopUp;
	}
	
	public bool isShowingPopup()
	{
		return showingPopUp;
	}
}
