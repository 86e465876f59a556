using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Small interface to so that client gets notified of change in the loader state.
/// </summary>
public interface VGGameLoaderDelegate
{
	void gameLoaderFailed(VGGameLoader loader, string aMessage, int aStatusCode);
	void gameLoaderSuccess(VGGameLoader theGameLoaderInstance);
	/// <summary>
	/// Sent at every state change. On success the last one is Completed, sent just before
	/// gameLoaderSuccess.
	/// </summary>
	void gameLoaderProgress(VGGameLoader loader, kVGGameLoaderState aState);
	/// <summary>
	/// Called once per configured store id during parsing. Any status other than Ok stops the loop
	/// and no later stores are parsed.
	/// </summary>
	kELSqliteDbstatusCode startStorePopulateForStore(int aStoreId);
} 

//Jan 2013 -- Singleton class that acts as container for all gaming related data.
public class VGGameLoader : VGConfigHandlerDelegate, VGRequestHandlerDelegate, VGStoresHandlerDelegate
{
	//Instance
	private static VGGameLoader instance_ = null;
	
	// Static datamems
	private ELMap gameStateData_;
	private float processStartTime_;
	private bool isConfigured_;
	
    VGGameLoaderDelegate delegate_;
	
	private VGConfigHandler configHandler_ = null;
	
	VGRequestHandler connectHandler_;
	VGStoresHandler storesHandler_;
	VGRequestHandler gamePortHandler_;
	
	//flags to represent the status of the work so far
	private kVGGameLoaderState loaderState_ = kVGGameLoaderState.kVGGameLoaderState_None;
	private bool isFailed_ = false;
	private bool delegateAlreadySent_ = false;
	
	private string languageCode_;
	private kVGLangugaeCode languageCodeNum_;
	
	VGConnectObject connectObj_;
	ELMapI liableStores_;
	
	bool timeDiffConfigured_ = false;
	bool useLocalTime_ = false;
	
	bool isSocialActivityStarted = false;
    bool  isgameload;

	public VGGameLoader ()
	{
		isgameload = false;
	}
	
	/// <summary>
	/// Loads the saved player state from the documents folder and passes it to the delta manager
	/// and the connect object. Success is reported only when populate returns true. Any other
	/// outcome leaves the state unchanged and sends no callback. The handler argument is not read,
	/// so null is accepted.
	/// </summary>
	public void vgRequestSucess (VGRequestHandler aRequestHandler)
	{
        float progress = SCGameLoader.sharedSCGameLoader().getCurrentProgress();
        int stores = 2;
        if (stores == 2)
        {
            string aFileName = ELFileUtil.getDocumentDirectoryPath()+"/SampleGameState.txt";
            // A recovered game (SCJsonManager.gameStateJsonDownloadSuccess) replaces the save at this start.
            string recoveredFileName = ELFileUtil.getDocumentDirectoryPath() + "SampleGameState.json";
            if (ELFileUtil.doFileExist(recoveredFileName))
            {
                File.Copy(recoveredFileName, aFileName, true);
                File.Delete(recoveredFileName);
            }
            // On first run the saved state is seeded from the bundled SampleGameState asset. Later
            // starts read this copy instead, so changes written to it persist.
            if (!ELFileUtil.doFileExist(aFileName))
            {
                File.CreateText(aFileName).Close();
                TextAsset t1 = SCUtil.LoadTextAsset("SampleGameState");
                string data = t1.text.ToString();
                ELFileUtil.writeStringToFile(data, aFileName);
                gameStateData_ = ELJsonUtil.createELMapFromString(data);
            }
            else
                gameStateData_ = ELJsonUtil.createELMapFromString(File.ReadAllText(aFileName) );

            if (gameStateData_ != null)
            {
                SCDeltaManager.sharedDeltaManager(true).setgameStateData(gameStateData_);
                // The put data is the map under the data key of the saved state. The cast throws
                // if that value is present but is not an ELMap.
                SCDeltaManager.sharedDeltaManager(true).setPutData((ELMap)gameStateData_.getValueForKey(GConstants.kG_KEY_DATA));
                if (connectObj_.populate (gameStateData_))
                {
                    isgameload = true;
                    // State becomes Completed before the callbacks; a later startLoading call (a
                    // new SCGameLoader after a reload) is sent the success at once.
                    loaderState_ = kVGGameLoaderState.kVGGameLoaderState_Completed;
                    delegate_.gameLoaderProgress (this, kVGGameLoaderState.kVGGameLoaderState_Completed);
                    // Marked as sent before the success callback, so handleFailed cannot report a
                    // failure afterwards.
                    delegateAlreadySent_ = true;
                    delegate_.gameLoaderSuccess (this);
                }
            }
        }
	}

    
	
	public void vgRequestFailed(VGRequestHandler aRequestHandler, int astatusCode)
	{		
	
	}

    /// <summary>
    /// True only after the saved state has loaded and populated.
    /// </summary>
    public bool getGameStatus()
    {
        return isgameload;
    }

	/// <summary>
	/// Gets the singleton instance method.
	/// If this is the first time the Game data has been accessed, 
	/// <see cref="VGGameLoader"/> oject is allocated <br></br>
	/// Singleton instance method.
	/// </summary>
	/// <returns>The instance.</returns>
	public static VGGameLoader sharedInstance()
	{
		// Created lazily without locking, so the first call must come from a single thread.
		if (instance_ == null)
		{
			instance_ = new VGGameLoader();
		}
		return instance_;
	}
	/// <summary>
	/// Step 0: API is used to define the connect/login request. \0 
	/// This should be the first API called (after configure) to start the Login proces.
	/// Usually called by the app class to login to the service.
	/// </summary>
	private void startConnectRequest()
	{
		SC.Log("VGGameLoader.startConnectRequest");
		if(delegate_ == null)
		{
			return;
		}

		// DateTime ticks of local time, in 100-nanosecond units.
		processStartTime_ = DateTime.Now.Ticks;
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_Connect;  
		delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_Connect);      
	     
		// The connect step finishes by calling the success handler directly, with a null handler.
		vgRequestSucess(null);
	}
	
	/// <summary>
	/// configure() should be called once, as early as possible.<br></br>
	/// Step 0:<br></br>
	/// - Your game data
	/// - All the api endpoints.<br></br>
	/// Pass in all the arguments in a JSON map.<br></br>
	/// </summary>
	public void configure<CustomConnectClass, CustomConfigClass>(kVGLangugaeCode aLanguageCode, 
						ELMapI theLiableStores)
		where CustomConnectClass: VGConnectObject, new()
		where CustomConfigClass: VGConfigObject, new()
	{
		if (isConfigured_)
		{
			// Only the first call takes effect. Later calls keep the language and objects of the
			// first.
			SC.Log("Call Ignored... GameLoad class already configured...");
			return;
		}
		
		languageCode_ = VGUtil.getLanguageCode (aLanguageCode);
		languageCodeNum_ = aLanguageCode;

		//1. Create connect object.
		CustomConnectClass acn = new CustomConnectClass();
		connectObj_ = acn;

		//2. Create a config object for this game. 
		CustomConfigClass acfg = new CustomConfigClass();
		configHandler_ = new VGConfigHandler (this);
		configHandler_.configObj_ = acfg;

		isConfigured_ = true;
		SC.Log("Configured");
	}
	
	
	public long getServerTime()
	{
		// Local device time in whole seconds since DateTime.MinValue, e.g. 10,000,000 ticks make 1
		// second.
		return DateTime.Now.Ticks / 10000000;
	}
	
	/// <summary>
	/// startLoading()<br></br>
	/// This should be called after configure() is called.<br></br>
	/// <br></br>
	/// Step 0: <br></br>
	/// 
	/// Starts the initial download. The caller app should have previously configured the 
	/// <see cref="VGGameLoader"/> object.<br></br>
	/// Download the gameData.zip from the server if not available <br></br>
	/// and start the parsing.<br></br>
	/// <br></br>
	/// Here are the sequence of actions.<br></br>
	///  1. Download game Data (Json)<br></br>
	///  2. Download the stores
	///  3. Parse all the stores and populate the object.<br></br>
	///  4. Connect to the server.<br></br>
	/// </summary>
	public void startLoading(VGGameLoaderDelegate aDelegate)
	{
		starLoadLogic(aDelegate);
	}
	
	
	private void starLoadLogic(VGGameLoaderDelegate aDelegate)
	{		
		//if we are done, just send the whole sale status 
		//and return
		if (loaderState_ == kVGGameLoaderState.kVGGameLoaderState_Completed)
		{
			delegate_ = aDelegate;
			delegate_.gameLoaderSuccess(this);
			return;
		}
		
		// While a run is in progress and has not failed, repeat calls are ignored. A failed run
		// may be started again with a new delegate.
		if ((loaderState_ != kVGGameLoaderState.kVGGameLoaderState_None) && (isFailed_ == false))
		{
			//just lock the client for a while, so that we are not interfered in middle of the work.
			return;
		}
		
		delegate_ = aDelegate;
		SC.Log("VGGameLoader. startLoadLogic 1");
		
		//call the client and set the BLOCK UI.
		if (loaderState_ == kVGGameLoaderState.kVGGameLoaderState_None)
		{			
			SC.Log("calling GMAINCLASS gameLoaderProgress");
			loaderState_ = kVGGameLoaderState.kVGGameLoaderState_GetConfig;
			delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_GetConfig);
		}
		
		SC.Log("VGGameLoader starLoadLogic");
		//Reset the flag
		delegateAlreadySent_ = false;
		// Dispatches on the current state, so a first call starts at GetConfig and a restart after
		// failure resumes the step that was active.
		switch (loaderState_)
		{
			case kVGGameLoaderState.kVGGameLoaderState_SocialConnect:
				//On iOS build no need for social connect. Moved to native code
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_SocialConnect");
				// SocialConnect and ParseStores do nothing here, so a run stopped in either state
				// does not continue.
				break;

			case kVGGameLoaderState.kVGGameLoaderState_GetConfig:
				//After the connection. 
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_GetConfig");
				startConfigRequest();
				break;
			case kVGGameLoaderState.kVGGameLoaderState_DownloadStores:
				//Configuration is done. Start downloading the stores...
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_DownloadStores");
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_DownloadStores COnfiguration done");
				startStoresUpdateRequest();
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_DownloadStores Stores updated done");
				break;
			case kVGGameLoaderState.kVGGameLoaderState_ParseStores:
				SC.Log("VGGameLoader.startLoadLogic case kVGGameLoaderState_ParseStores");
				//No client here. This is an internal function
				break;
			case kVGGameLoaderState.kVGGameLoaderState_PortGame:
				startAmazonUserPortRequest();
				break;
		  
			case kVGGameLoaderState.kVGGameLoaderState_Connect:
				//Stores parsing done.  Now start connecting to the server
				startConnectRequest();
				break;

			default:
				break;
		}
	} 
	  
    
	/// <Summary>
	/// Step 1: Start Configuration
	/// </Summary>
	void startConfigRequest()
	{
		//Check if all is going well .. 
		if(delegate_ == null)
		{
			return;
		}
		
        SC.Log("VGGameLoader.startConfigRequest");
		
		//set the block UI client and state.
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_GetConfig;      
		delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_GetConfig);
		// configHandler_ is only created by configure, so configure must run before startLoading.
		configHandler_.start();
	}
	
	/// <Summary>
	/// Step 2: Call back from VGConfigHandler succuss.
	/// </Summary>
	public void configHandlerSuccess(VGConfigHandler theCurrConfigHandler)
	{
		SC.Log("VGGameLoader:configHandlerSuccess");
		
		//Go to the next Step.
		startStoresUpdateRequest();		
	}
	
	
	public void configHandlerFailed(VGConfigHandler theCurrConfigHandler, string anErrorMessage, 
											int aStatusCode)
	{
	}
	
	/// <summary>
	/// Step 3: Start Stores Update (download) Request
	/// </summary>
	void startStoresUpdateRequest()
	{
		SC.Log("VGGameLoader:startStoresUpdateRequest");
		//check is all is well
		if(delegate_ == null)
		{			
			return;
		}		
		
		//Inform the delegate
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_DownloadStores;
		delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_DownloadStores);
		
		// The stores handler is created once and reused on restarts.
		if (storesHandler_ == null)
			storesHandler_ = new VGStoresHandler(this);
		
		storesHandler_.start();
	}
	
	
	public VGConfigObject getConfigObj()
	{
		return configHandler_.GetConfigObject ();
	}
	
	//If the download is a success. 
	public void storeHandlerSuccess (VGStoresHandler aHandler)
	{	    
		SC.Log("VGGameLoader:storeHandlerSuccess");
		
		//Parse all the stores, populate the local map and notify the app.
		string cc = VGLoadUtil.getStorePathForId(1);
		// Parsing runs synchronously. On any status other than Ok the chain stops here and the
		// delegate is told through handleFailed; a later startLoading resumes from the download step.
		kELSqliteDbstatusCode dbStatCoade = startStoresParsing ();
		if (dbStatCoade == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			//start the port request
			startAmazonUserPortRequest ();	
		}
		else
		{
			loaderState_ = kVGGameLoaderState.kVGGameLoaderState_DownloadStores;
			handleFailed(ELLocaleManager.EL_LOCAL_VALUE_CHAR(GConstants.KG_L_CRITICAL), (int)dbStatCoade);
		}
	}
	
	void startAmazonUserPortRequest ()
	{ 	  
		SC.Log("VGGameLoader::startAmazonUserPortRequest");
		if(delegate_ == null)
		{
			return;
		}
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_PortGame;      
		delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_PortGame);
		// The port step leads straight into the connect step, which finishes loading.
		startConnectRequest();
	}
	
	/// <summary>
	/// Step 4: We have failed in downloading the stores. show error.
	/// </summary>
	public void storeHandlerFailed(VGStoresHandler aHandler)
	{
	
		
	}
	
	/// <summary>
	/// Step 5: Start stores parsing.
	/// This function is synchronous. Wait for this to complete.
	/// </summary>
	kELSqliteDbstatusCode startStoresParsing()
	{	
		//Check if all is well ..
		if(delegate_ == null)
		{
			return kELSqliteDbstatusCode.kELSqliteDbstatusCodeNone;
		}
		
		//change the GAME loader state and call the delegate.
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_ParseStores;      
		delegate_.gameLoaderProgress(this, kVGGameLoaderState.kVGGameLoaderState_ParseStores);
		 
		//Start parsing all the stores. If some fails, break out and return Failed
		kELSqliteDbstatusCode dbStatCoade = kELSqliteDbstatusCode.kELSqliteDbstatusCodeNone;
		VGConfigObject aConfigObj = VGLoadUtil.getConfigObj();
	
		ELArray storesArray = aConfigObj.getStores();
		int storesCount = storesArray.count();
		// With no stores the status stays None, which storeHandlerSuccess treats as not Ok.
		if (storesCount > 0)
		{			
			// Stops at the first store that does not return Ok. The update flag below is still
			// reset to 0 once any store was tried.
			for (int i = 0; i < storesCount; ++i)
			{
				//Get the store id.
				int storeId = storesArray.getIntValueAtIndex (i, 0);
				//Notify the delegate that we are populating 
				dbStatCoade = delegate_.startStorePopulateForStore(storeId);
				
				if (dbStatCoade != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
				{
					//Something went wrong, break out
					string aStorePath = VGLoadUtil.getStorePathForId(storeId);
					break;
				}
			}

			//On successful stores parsing reset the update bundle flag
			PlayerPrefs.SetInt(VGConstants.VG_KEY_UPDATE_DB,0);
		}
		
		return dbStatCoade;
	}
	
	/// <summary>
	/// API is for changing language
	/// </summary>
	public void changeLanguage(kVGLangugaeCode aLanguageCode)
	{
		// Only the code is stored. Stores keep their old language until
		// startStoresParsingForLanguage runs.
		languageCode_ = VGUtil.getLanguageCode (aLanguageCode);
		languageCodeNum_ = aLanguageCode;
	}
	
	public kVGLangugaeCode getLangugeCodeNum()
	{
		return languageCodeNum_;
	}
	
	/// <summary>
	///		API is used when a populate for all the stores in the selected
	/// language is required. Use this function for CHANGING the language.
	/// Returns TRUE when all the stores parsing for the language is completed.
	///	FALSE if there was an error
	/// </summary>
	public bool startStoresParsingForLanguage()
	{
		// Unlike startStoresParsing, this sends no progress callback and leaves the state at
		// ParseStores.
		if(delegate_ == null)
		{
			return false;
		}
		
		//change the GAME loader state.
		loaderState_ = kVGGameLoaderState.kVGGameLoaderState_ParseStores;      
		 
		//Start parsing all the stores. If some fails, break out and return Failed
		bool isOk = true;
		VGConfigObject aConfigObj = VGLoadUtil.getConfigObj();
	
		ELArray storesArray = aConfigObj.getStores();
		int storesCount = storesArray.count();
		
		// With no stores this returns true.
		if (storesCount > 0)
		{			
			for (int i = 0; i < storesCount; ++i)
			{
				//Get the store id.
				int storeId = int.Parse (storesArray.getIntValueAtIndex (i, 0).ToString ());
				
				//Notify the delegate that we are populating 
				isOk = (delegate_.startStorePopulateForStore (storeId) == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk);		
				if (!isOk)
				{
					break;
				}
			}
		}
		
		//Something went wrong, free the access map
		if (!isOk)
		{
		    // On any store failure the shared access map is freed before false is returned.
		    VGObject.freeAccessMap();
		}
		
		return isOk;
	}
	
	public string getCurrentLanguageCode()
	{
		return languageCode_;
	}
	
	/// <summary>
	/// loadGameConfiguraion:
	/// </summary>
	/// <returns></returns>
	/// <description>
	/// Loads the json file located in assset bundle path and parses it into a legit
	/// VGGameConfig object. Which inturn carries all the game configuraions</description>
	public bool loadGameConfiguraion(VGGameLoaderDelegate aDelegate)
	{
		delegate_ = aDelegate;
		// The first access builds the shared config from the bundled config json.
		bool isConfigReady = VGGameConfig.sharedInstance().isConfigurationValid();
		
		if (!isConfigReady)
		{
			// if the config data is not ready Notify the delegate about the failure.
			handleFailed(ELLocaleManager.EL_LOCAL_VALUE_CHAR(GConstants.KG_L_CRITICAL), 
							VGConstants.VG_LOADER_STATUS_CODE_CONFIG_FAILED);
		}
		// On false the delegate has already been told through handleFailed, unless a final
		// callback was already sent.
		return isConfigReady;
	}
	
	void handleFailed(string aMessage, int aStatusCode)
	{
		// At most one final callback per run. A failure is dropped if success or another failure
		// was already sent, until starLoadLogic resets the flag.
		if ((delegate_ == null) || (delegateAlreadySent_ == true))
		{
			
			return;
		}
		
		//Raise a flag and send call back.
		isFailed_ = true;
		// isFailed_ lets a later startLoading call resume the stopped run.
		delegateAlreadySent_ = true;
		delegate_.gameLoaderFailed(this, aMessage, aStatusCode);
	}
}
