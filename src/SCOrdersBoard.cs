/*
 * Drives the in-world orders board: scheduleRefresh starts a coroutine that waits one second,
 * reads the truck order manager's orders map and sets each page to hidden, blank or completed.
 * Pages are picked by an order's 1-based position. When any order is deleted, the coroutine calls
 * scheduleRefresh again with the shortest remaining time among the deleted orders, so the board
 * keeps rescheduling itself while deleted orders exist.
 */
using UnityEngine;
using System.Collections;


public class SCOrdersBoard : MonoBehaviour {
    [SerializeField]
    private  SpriteRenderer[] orderPages ;
    [SerializeField]
    private  Sprite orderPageCompleted ;
	[SerializeField]
	private  Sprite orderPageBlank ;

    void OnDisable(){
		StopCoroutine("updateOrdersBoard");
	}

	System.Collections.IEnumerator updateOrdersBoard( float dt )
	{
        yield return new WaitForSeconds(1.0f);
		ELMap ordersMap_  = SCGameState.sharedGameState().getTruckOrderManager().getOrdersMap();
		
		if(ordersMap_ == null)
		{
			yield break ;	
		}
		// A null key array counts as zero orders, so no page is touched.
		ELArray keys = ordersMap_.getAllKeysN();
		int totalKeys = (keys != null) ? keys.count() : 0 ;
		if(totalKeys != 0)
		for( int i = 0 ; i < totalKeys ;i++)
		{
				orderPages[i].transform.gameObject.SetActive(true);
		}
		
		bool isAnyOrderDeleted = false;
		float minTimeToSchedule =  0;
		
		for( int i = 0 ;i < totalKeys ;i++)
		{
			orderPages[i].transform.gameObject.SetActive(true);
			string key = keys.getStringValueAtIndex(i,string.Empty);
			
			SCOrdersModel order = (SCOrdersModel) ordersMap_.getValueForKey(key);
			bool  isOrderDeleted = order.getIsOrderDeleted();
			bool  isOrderCompleted = SCGameState.sharedGameState().getTruckOrderManager().getIsOrderCompleted(order);
			// Positions are 1-based, so position 1 uses orderPages[0]. A deleted order hides its
			// page. A completed order that is not deleted is shown again with the completed
			// sprite. Any other order shows the blank sprite.
			SpriteRenderer page = orderPages[order.getPosition() - 1];
			page.gameObject.SetActive(!isOrderDeleted && !isOrderCompleted);
			if(!isOrderDeleted && isOrderCompleted)
			{
				page.sprite = orderPageCompleted;
				page.transform.gameObject.SetActive( !isOrderDeleted && isOrderCompleted );
			}
			else
			{
				page.sprite = orderPageBlank ;
			}

		   // The first deleted order seeds the minimum, and later deleted ones can only lower it.
		   // Example: remaining times 30 and 12 give 12, so scheduleRefresh(13) follows.
		   if(!isAnyOrderDeleted && isOrderDeleted)
		   {
				isAnyOrderDeleted 	 = isOrderDeleted;
				minTimeToSchedule  =  order.getOrderRemainingTime() ;
		   }
		   if(isOrderDeleted)
		   {
				float timeToSchedule = order.getOrderRemainingTime() ;
				minTimeToSchedule = (minTimeToSchedule > timeToSchedule) ? timeToSchedule : minTimeToSchedule ;
		   }
		}
		if(isAnyOrderDeleted)
		{		
				scheduleRefresh(minTimeToSchedule+1.0f);
		}
		keys = null ;
	}

	/// <summary>
	/// Returns the same fixed vector (2, 3) on every call.
	/// </summary>
	public Vector2 getOrderBoardPosition()
	{
        Vector2 returnValue = new Vector2(2f, 3f);

        return returnValue;
    }
	
	public void scheduleRefresh( float refreshTime = 10.0f )
	{
		SCGameState gameState = SCGameState.sharedGameState() ;
		// No refresh is started while the player is visiting a neighbor.
		if (gameState.getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		return ;
		StartCoroutine( updateOrdersBoard( refreshTime ) );
		bool tutorialSpeedUpBreadStepDone = gameState.getTutorialManager().isDone(kTutorialStep.kTutorialSpeedUpBreadAction);
		
		if (!tutorialSpeedUpBreadStepDone) 
		{
			return ;
		}
	}
}
