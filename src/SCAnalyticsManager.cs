 


 
 
/*
 * Sends analytics calls to two services. Log sends each message to GameAnalytics as an
 * Info-severity error event and to Unity Analytics as a custom event named by the message.
 * logTrainRepairStats starts from the user's log map, adds the fields that fit the repair event
 * type and hands the map to logAnalyticsEvent. One instance is created lazily and shared.
 */
using UnityEngine;
using GameAnalyticsSDK;
public class SCAnalyticsManager
{
	private static  SCAnalyticsManager shared_instance;

	public SCAnalyticsManager ()
	{
	}

	void Awake ()
	{
		shared_instance = this;
	}

	/// <summary>
	/// Creates the instance on first call and returns it from then on, so this never returns null.
	/// </summary>
	public static SCAnalyticsManager sharedSCAnalyticsManager(bool createInstanceIfNull = true) 
	{
		if ((shared_instance == null) ) 
		{
			shared_instance = new SCAnalyticsManager ();
		}
		return (shared_instance);
	}


	public void logButtonTapEvent (string btnName, string detail = "")
	{
		// The logged text is the name and detail joined by a colon: "Shop" and "open" give
		// "Shop:open", and an empty detail leaves a trailing colon, "Shop:".
		Log (btnName + ":" + detail);
	}

	public void logPopupOpen (string popupName, string detail = "")
	{

		// Only the popup name is logged; detail does not reach the message.
		Log (popupName);
	}

	public void logInApp (string message)
	{
		Log (message);
	}


	public void Log (string message)
	{
		// The whole message is the Unity Analytics event name, so each distinct string, details
		// included, counts as a separate event there.
		GameAnalytics.NewErrorEvent (GAErrorSeverity.Info, message );
		UnityEngine.Analytics.Analytics.CustomEvent(message);

	}

	
	//Npc Analytics
	public void logNpcEvents(string eventId, string npcId, string productId, int productNo, int preminumAmount, kGPremiumItemType premiumType)
	{
	}

	//Train Repair Analytics     
	public void logTrainRepairStats(string eventId, kGTrainRepairAnalyticsType repairAnalyticsType, int gemsPaid, int timeLeft, int coinsPaid) 
	{
		// Every case adds its keys to this one map from the user object, so what is sent is the
		// user's common log fields plus the per-type values.
		ELMap trainRepairMap = getCommonMapForLoggingR ();

		switch (repairAnalyticsType) 
		{
		// Fields per type: open adds coins_price; spending coins adds coins_paid; shortcut use
		// adds gems_paid and coins_shortage; shortcut window adds gems_cost and coins_shortage;
		// speed-up use adds gems_paid and time_left; speed-up window adds gems_cost and time_left.
		// Other types send nothing.
		case kGTrainRepairAnalyticsType.kgTrainRepairOpen:
	            ELInt _coinsPaid = new ELInt(coinsPaid);
            trainRepairMap.setKeyValue ("coins_price", _coinsPaid);
            
            // An empty event id suppresses the log call, though the map has already been filled.
            if (eventId != string.Empty)
            {
                logAnalyticsEvent (eventId, trainRepairMap);
            }
            break;
                case kGTrainRepairAnalyticsType.kgTrainRepairSpendCoins:
	            ELInt coin = new ELInt(coinsPaid);
            trainRepairMap.setKeyValue ("coins_paid", coin);
            
            if (eventId != string.Empty)
            {
                logAnalyticsEvent (eventId, trainRepairMap);
            }
            break;
		case kGTrainRepairAnalyticsType.kgTrainShortCutUsed:
	            ELInt gem = new ELInt(gemsPaid);
	            ELInt coinn = new ELInt(coinsPaid);
            trainRepairMap.setKeyValue ("gems_paid", gem);
			trainRepairMap.setKeyValue ("coins_shortage", coinn);

            if (eventId != string.Empty)
            {
               logAnalyticsEvent (eventId, trainRepairMap);
            }
			break;
		case kGTrainRepairAnalyticsType.kgTrainShortCutWindowOpen:
	            ELInt gemInt= new ELInt(gemsPaid);
	            ELInt coinInt = new ELInt(coinsPaid);
            trainRepairMap.setKeyValue ("gems_cost", gemInt);
			trainRepairMap.setKeyValue ("coins_shortage", coinInt);

            if (eventId != string.Empty)
            {
               logAnalyticsEvent (eventId, trainRepairMap);
            }
			break;
		case kGTrainRepairAnalyticsType.kgTrainSpeedUpUsed:
	            ELInt gem1= new ELInt(gemsPaid);
	            ELInt timeLeft1 = new ELInt(timeLeft);
            trainRepairMap.setKeyValue ("gems_paid", gem1);
			trainRepairMap.setKeyValue ("time_left", timeLeft1);

			if (eventId != string.Empty)
			{
                logAnalyticsEvent (eventId, trainRepairMap);
			}
			break;
		case kGTrainRepairAnalyticsType.kgTrainSpeedUpWindowOpen:
	            ELInt gem2= new ELInt(gemsPaid);
	            ELInt timeLeft2 = new ELInt(timeLeft);
            trainRepairMap.setKeyValue ("gems_cost", gem2);
			trainRepairMap.setKeyValue ("time_left", timeLeft2);

            if (eventId != string.Empty)
            {
               logAnalyticsEvent (eventId, trainRepairMap);
            }
			break;
		default:
			break;
		}	
	
	}//End of TrainReairFunction
    
    
    /// <summary>
    /// Returns the map the user object provides; callers add keys straight into it.
    /// </summary>
    public ELMap getCommonMapForLoggingR()
    {   
        ELMap newMap = SCGameState.sharedGameState (true).getUser().getLogMapR();
        return newMap;
    }//End of getCommonMapForLogging
    
    
	public void logAnalyticsEvent (string eventId, ELMap map)
	{
		
	}//End of eventLoggingFunction
    
    
    //Log Peddler
    public void logPeddlerBuyEvent (string eventID, string ItemId, int Quantity, int Price)
    {
        
    }
    
    public void logPeddlerAskEvent (string eventID, string ItemId, int Quantity)
    {
        
    }
    
}
