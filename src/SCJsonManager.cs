/*
 * Manages the game updates JSON and the game-state recovery files. loadDataFromJson parses the
 * saved updates file once, passing rewards to the news panel manager and offers to the custom
 * offer manager; performLanguageChangeTasks clears the populated flag to force a reparse.
 * downloadJsonFile asks SCDownloadHelper for the updates file at most about once a day, timed by
 * the server time that fileDownloadSuccess stores, or fetches a named recovery file for another
 * delegate. The gameState methods turn a recovery result into either a failure toast or a restored
 * state file.
 */
using System;
 
 
 
 
 
 
 
 
using UnityEngine;


 
 
public class SCJsonManager : SCDownloadHelperDelegate
 
{
	private float _versionNumber;
	
	private bool _isDataPopulated;
	
	private bool _isUpdateAvailable;
 
	
	
	private static SCJsonManager _instance;
 
	public SCJsonManager()
	{
		_versionNumber = 1;
		_isDataPopulated = false;
		_isUpdateAvailable = false;
	}
	
	/// <summary>
	/// Lazily creates and returns the single shared instance.
	/// </summary>
	public static SCJsonManager sharedSCJsonManager()
	{
		if(_instance == null)
		{
			_instance = new SCJsonManager();
		}
		return _instance;
	}
	
	public void loadDataFromJson()
	{
		string filePath = ELFileUtil.getDocumentDirectoryPath() + "gameUpdates.json";
		if(ELFileUtil.doFileExist(filePath))
		{
			// Once populated, later calls do nothing until performLanguageChangeTasks clears the
			// flag.
			if(!_isDataPopulated)
			{
				SC.Log("SCDownloadHelper. gameUpdates.json Populating!");

				ELMap jsonMap = null;
				jsonMap = ELJsonUtil.createELMapFromString(ELFileUtil.getStringFromFile(filePath));

				// A file that does not parse leaves the flag false, so the next call tries again.
				if(jsonMap != null)
				{
					_isDataPopulated = true;

					// The version defaults to 1.0 when the key is absent.
					_versionNumber = jsonMap.getFloatValueForKey(VGConstants.VG_KEY_VERSION, 1.0f);

					int newsVer = jsonMap.getIntValueForKey("news_ver", 0);
					int offerVer = jsonMap.getIntValueForKey("offer_ver", 0);
					ELMap newsMap = (ELMap)jsonMap.getValueForKey("news");
					ELArray offerArr = (ELArray)jsonMap.getValueForKey("offers");
					ELArray rewardsArr = (ELArray)jsonMap.getValueForKey("rewards");
					SCGameState.sharedGameState(true).getNewsPanelmanager().populateUserRewardsData(rewardsArr);
					SCGameState.sharedGameState(true).getCustomOfferManager().populateOffersData(offerArr, offerVer);
				}
				else
				{
					SC.Log("SCDownloadHelper. gameUpdates.json not Downloaded Yet");
				}
			}
		}
		else
		{
			SC.Log("SCDownloadHelper. gameUpdates.json data not found");
		}
	}
	
	private bool getIsNeedDownloading()
	{
		// fileDownloadSuccess stores server time here in seconds, so it is turned into ticks.
		long savedTime = long.Parse(ELUserDefaults.sharedInstance ().getStringVale (Constants.G_KEY_FIRSTLAUNCH_TIME, "0"));
		// A missing key gives "0", which becomes DateTime.MinValue, so the elapsed time is huge
		// and a download is due. A non-numeric stored value makes long.Parse throw.
		DateTime savedTimeSpan = new DateTime (savedTime * TimeSpan.TicksPerSecond);
		DateTime currentTime = DateTime.Now;

		int hours = currentTime.Subtract (savedTimeSpan).Hours;
		int days = currentTime.Subtract (savedTimeSpan).Days;
		
		// TimeSpan.Hours is only the 0 to 23 hour part, so the Days test decides. The result is
		// true once at least one full day separates now from the saved time; 23 hours gives false,
		// and so does a saved time later than now.
		if ((currentTime.Subtract (savedTimeSpan).Hours >= 24)|| (currentTime.Subtract (savedTimeSpan).Days >= 1))
		{
			return true;
		}
		
		return false;
	}
	
	public float getJsonVersion()
	{
		return _versionNumber;
	}
	
	public string getJsonVersonInString()
	{
		return _versionNumber.ToString();
	}
	
	public bool isDataPopulated()
	{
		return _isDataPopulated;
	}
	
	private bool isUpdateAvailable()
	{
		return _isUpdateAvailable;
	}

	/// <summary>
	/// An empty fileUrl means the updates download. It is skipped unless a day has passed, and the
	/// caller's delegate is replaced by this object so that fileDownloadSuccess records the time.
	/// Any other fileUrl keeps the caller's delegate. SCDownloadHelper must already exist.
	/// </summary>
	public void downloadJsonFile( SCDownloadHelperDelegate delegate1, string fileUrl = "")
	{
		
		if (fileUrl.Equals (string.Empty))
		{
			if (!getIsNeedDownloading())
			{	
				return;
			}
			delegate1 = this;
	
		}
	
		SCDownloadHelper.sharedSCDownloadHelper().downloadFileFromURL (delegate1,fileUrl);
	}

	/// <summary>
	/// Clearing the flag first is what lets loadDataFromJson reparse the file.
	/// </summary>
	private void performLanguageChangeTasks ()
	{
		_isDataPopulated = false;
		loadDataFromJson();
	}

    /// <summary>
    /// Shows a download-failed toast. While the game status is false, the current popup is removed
    /// first so the toast replaces it.
    /// </summary>
    public void gameStateJsonDownloadFail()
    {
        string popupName = "default";
        kUserMessageActionEvent actionEvent = kUserMessageActionEvent.kActionClosePopUp;
        
        if (!VGGameLoader.sharedInstance().getGameStatus())
        {
            actionEvent =  kUserMessageActionEvent.kActionShowLoadingPopUp;
        }
        
        string titleText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ALERT_TEXT");
        string buttonText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
        string msgText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_DOWNLOAD_FAIL"); 
        
        MessageBox msg = MessageBox.MakeToast(titleText, msgText, popupName);
        
        if (!VGGameLoader.sharedInstance().getGameStatus())
        {
            SCGameLoader gameloader = SCGameLoader.sharedSCGameLoader();
            SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
            SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
        }
        else
        {
            SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
        }
    }
    
    public void gameStateJsonDownloadSuccess()
    {     
        SC.Log("SCRecoverGamePopUp. gameStateJsonDownloadSuccess");
        string docDirPath = ELFileUtil.getDocumentDirectoryPath();
        string destFile = docDirPath+ "/gameRecovery.json";
        // Reads the recovery file and base64-decodes it; an empty file or an empty decode result
        // leads to the failure toast.
        string writedText = ELFileUtil.getStringFromFile (destFile);

        string decodeText = string.Empty;
        
        if (!writedText.Equals (string.Empty)) 
        {
            decodeText = ELUtil.Base64Decode(writedText);
        }
        
        if (decodeText.Equals (string.Empty)) 
        {
            kUserMessageActionEvent actionEvent = kUserMessageActionEvent.kActionClosePopUp;
            
            if (!VGGameLoader.sharedInstance().getGameStatus())
            {
                actionEvent =  kUserMessageActionEvent.kActionShowLoadingPopUp;
            }
            
            string popupName = "default";
            string titleText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ALERT_TEXT");
            string buttonText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
            string msgText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_DOWNLOAD_FAIL"); 
            
            MessageBox msg = MessageBox.MakeToast(titleText, msgText, popupName);
            
            if (!VGGameLoader.sharedInstance().getGameStatus())
            {
                SCGameLoader gameloader = SCGameLoader.sharedSCGameLoader();
                SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
                SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
            }
            else
            {
                SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
            }

        } 
        
        else 
        {
            // Posting is stopped before the decoded state is written to SampleGameState.json,
            // after which the player is told to restart.
            SCGameState.sharedGameState(true).stopPosting();
            string filePath = docDirPath + "SampleGameState.json";          
            ELFileUtil.writeStringToFile (decodeText, filePath);                                                    
            string filetext = ELFileUtil.getStringFromFile(filePath);

            string popupName = "default";
            kUserMessageActionEvent actionEvent = kUserMessageActionEvent.kActionForceClose;
            string titleText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ALERT_TEXT");
            string buttonText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
            string msgText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_RESTART_GAME");
            
            MessageBox msg = MessageBox.MakeToast(titleText, msgText, popupName);
            
            if (!VGGameLoader.sharedInstance().getGameStatus())
            {
                SCGameLoader gameloader = SCGameLoader.sharedSCGameLoader();
                SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
                SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
            }
            else
            {
                SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(msg);
            }
        }
    }

	//this method is called when jason json downloaded failed.
    public void fileDownloadFail()
    {
    }
    
    //this method is called when jason json downloaded successfully.
    public void fileDownloadSuccess()
    {
		// getIsNeedDownloading compares against this saved server time. A failed download saves
		// nothing, so the next request is tried again.
		ELUserDefaults.sharedInstance ().setStringVale (Constants.G_KEY_FIRSTLAUNCH_TIME, VGGameLoader.sharedInstance ().getServerTime ().ToString());

    }


}//End of SCJsonManager class
