/*
 * Sets up and starts the game's content loading as a single shared object that receives the
 * loader's callbacks. Construction runs initSCGameLoader, which picks the game language, loads its
 * localization file, reads the game configuration and configures the shared VGGameLoader. Only
 * when that succeeds does the object register itself and start loading. On success the JSON data
 * is loaded and the UI objects are set up. It also opens a store database by id and fills the
 * matching store object from its row.
 */
using UnityEngine;
using UnityEngine.UI;

/**
	Implements the VGGameLoaderDelegate - since SCGameLoader is a singleton only
	one instance of SCGameLoader gets created.
 */
public class SCGameLoader : VGGameLoaderDelegate
{

	/// <summary>
	/// Read by isAnimation; initSCGameLoader creates it as a new empty map.
	/// </summary>
	private ELMap animMap;
	private string message_;  // SCGameLoader Error Message
	private int loaderStatusCode_;
	public static SCGameLoader sharedSCGameLoader_;
	private float current_progress_;
	
	// Downloads happening in the background
	private float totalResourceToBeDownloaded_; 
	private float currentDownloadedResourceCount_;
	
	private bool isRestartCase_;
	private bool resourcesDownloaded_;
	private bool gameMsgsImagesDownload_;
	private bool restartInProgress_;

	/// <summary>
	/// Private, so the only instance comes from sharedSCGameLoader.
	/// </summary>
	private SCGameLoader()
	{
		// Initialize SCGameLoader (which invokes level 1 VG Game Downloads)
		if(initSCGameLoader())
		{
			// VG GameLoader should be loaded only on complete download of Level 1
			// Shared first, so that what the load builds finds this loader and does not create another.
			sharedSCGameLoader_ = this;
			VGGameLoader.sharedInstance().startLoading(this);	
		}
	}

	public static SCGameLoader sharedSCGameLoader()
	{
		// Lazy creation: if initialisation fails, the new instance is still stored here, but
		// startLoading was never called for it.
		if(sharedSCGameLoader_ == null)
		{
			sharedSCGameLoader_ = new SCGameLoader();
		}

		return sharedSCGameLoader_;
	}

	public bool isAnimation(string storeKey)
	{		
		// A stored 0 or a missing key (default 0) means false; any other integer means true.
		bool value = (animMap.getIntValueForKey(storeKey, 0) == 0) ? false : true;
		return value;
	}
	
	private bool initSCGameLoader()
	{
		bool isInited = false;

		animMap = new ELMap();

		resourcesDownloaded_ = false;
		gameMsgsImagesDownload_ = false;

		loaderStatusCode_ = VGConstants.VG_LOADER_STATUS_CODE_NONE;
		
		totalResourceToBeDownloaded_ = 0.0f;
		currentDownloadedResourceCount_ = 0.0f;
		current_progress_ = 0.0f;
		
		// Download hierarchy passed to configure below; it maps keys 1, 2 and 3 to the same
		// integer values.
		ELMapI downloadDirHierarchy = new ELMapI();
		downloadDirHierarchy.setKeyValue(1, new ELInt(1));
		downloadDirHierarchy.setKeyValue(2,  new ELInt(2));
		downloadDirHierarchy.setKeyValue(3, new ELInt(3));
		
		kVGLangugaeCode langCode = kVGLangugaeCode.kVGLangugaeCode_en; // English
		
		// -1 is returned when no language has been stored, and it selects the device-language path
		// below.
		int currentLangCode = PlayerPrefs.GetInt("currentLangCode", -1);
		
		//If no preferenced game language exists, use the device default language
		if(currentLangCode == -1)
		{
			SystemLanguage deviceLanguage = Application.systemLanguage;
			langCode = SCUtil.getLanguageCode(deviceLanguage);
			
			// English is loaded first as a fallback; the device language's own file is loaded only
			// after the configuration confirms support, further down.
			loadLocalizationFileForLanguageCode("en");
		}
		else // Else the ELLocale will be initialized after parsing the game config	
		{
			// A stored preference is cast straight back to the enum and its file is loaded now, so
			// the configuration step below leaves the language alone.
			langCode = (kVGLangugaeCode)currentLangCode;
			
			string languageCodeString = VGUtil.getLanguageStringFromCode(langCode);
			loadLocalizationFileForLanguageCode(languageCodeString);
		}

		// Everything after this depends on the configuration; if loading it fails, nothing is
		// configured and the method returns false.
		bool gameConfigSuccess = VGGameLoader.sharedInstance().loadGameConfiguraion(this);
		
		if(gameConfigSuccess)
		{
			//If no preferenced game language exists, we have already used the device default language
			if(currentLangCode == -1) 
			{
				// Supported languages are keyed by the enum's integer value as a string, e.g. code
				// 3 is looked up under the key 3.
				string langKey = ((int)langCode).ToString();

				ELMap supportedLanguages = VGGameConfig.sharedInstance().getSupportedLanguages();
				ELMap languageMap = null;
				if(supportedLanguages!=null)
				{
					languageMap = (ELMap)(supportedLanguages.getValueForKey(langKey));
				}
				
				//If the device language is not supported, the default will be language in the config file
				if(languageMap == null)
				{
					string defLanguageCode = VGGameConfig.sharedInstance().getForcedGameLanguageCode();

					// English needs no reload because its file was loaded above; an empty forced
					// code also falls back to English.
					if(defLanguageCode == "en" /* English */ 
					   || defLanguageCode.Equals(string.Empty)) // Or an invalid code
					{
						langCode = kVGLangugaeCode.kVGLangugaeCode_en;
					}
					else
					{
						langCode = VGUtil.getLanguageCodeFromString(defLanguageCode);
						loadLocalizationFileForLanguageCode(defLanguageCode);
					}
				}
				else
				{
					string langCodeStr = VGUtil.getLanguageStringFromCode(langCode);

					// English was loaded earlier, so only other supported languages load a second
					// file.
					if(langCodeStr != "en")
					{
						loadLocalizationFileForLanguageCode(langCodeStr);
					}
				}
			}

			// The chosen language code and the download hierarchy reach the loader here, before
			// the constructor calls startLoading.
			VGGameLoader.sharedInstance().configure<SCConnectObject, SCConfigObject>(
				langCode, 
				downloadDirHierarchy
			);
			
			isInited = true;
		}
		
		return isInited;
	}
	
	public Vector2 getWindowSize()
	{
		// Returns a fixed 1536 by 2048 size, whatever the actual screen is.
		return new Vector2(1536.0f, 2048.0f);
	}
	
	/// <summary>
	/// Loader success callback: the download helper's JSON data is loaded first, then the UI is set
	/// up.
	/// </summary>
	public void gameLoaderSuccess (VGGameLoader aLoaderObj)
	{
		SCDownloadHelper.sharedSCDownloadHelper().loadDataFromJson();

		proceedToLoadUI(1.0f);
	}
	
	public void gameLoaderFailed (VGGameLoader aLoaderObj, string aFailMessage, int statusCode)
	{

	}
	
	public bool getRestartInProgress()
	{
		return restartInProgress_;
	}
	
	public void gameLoaderProgress (VGGameLoader aLoaderObj, kVGGameLoaderState aLoaderState)
	{

	}
	
	/// <summary>
	/// Opens the store database for aStoreId and, for the three known ids, fills the matching store
	/// type from its row in the stores table. Any other id returns Ok without running a query.
	/// Otherwise the first non-Ok code met is returned.
	/// </summary>
	public kELSqliteDbstatusCode startStorePopulateForStore(int aStoreId)
	{
		SC.Log("SCGameLoader:startStorePopulateForStore");
		string storeDbPath = VGLoadUtil.getStorePathForId(aStoreId);
		
		ELSqliteStatus sqliteStatus;		
		// For a struct, new with no arguments gives the zero-initialised value and does not run
		// the optional-parameter constructor; getNewInstance overwrites it through ref anyway.
		sqliteStatus = new ELSqliteStatus();
		// Read-only open flag
		ELSqliteDbManager storeDBManager = ELSqliteDbManager.getNewInstance(storeDbPath, 1, ref sqliteStatus);
		
		if(sqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			switch((kGStoreId)aStoreId)
			{
				case kGStoreId.kGStoreIdSCVGObject:           
	              // Each store id reads one fixed row: the VG object store uses _id 1, configs use
	              // 2 and operations use 3.
	              string queryStr = "select " + VGStore.getQueryCols () + " from stores where _id = " + 1;
				  SC.LogQuery(queryStr);
				  // The status is passed by value, so the result is read back from the manager.
				  storeDBManager.execSelectQuery<SCVGStore>(queryStr, sqliteStatus, null, null);
				  sqliteStatus = storeDBManager.getSqliteStatus();
			      if(sqliteStatus.statusCode != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
			      {
				    return sqliteStatus.statusCode;
			      }
          		  break;
				  
				case kGStoreId.kGStoreIdConfigs:
				  string str = "select " + VGStore.getQueryCols () + " from stores where _id = " + 2;
				  SC.LogQuery(str);
				  storeDBManager.execSelectQuery<SCVGConfigurationStore>(str, sqliteStatus, null, null);
				  sqliteStatus = storeDBManager.getSqliteStatus();
				  if(sqliteStatus.statusCode != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
			      {
				    return sqliteStatus.statusCode;
			      }
				  break;
				  
				case kGStoreId.kGStoreIdOperations:
				  string queryStr1 = "select " + VGStore.getQueryCols () + " from stores where _id = " + 3;
				  SC.LogQuery(queryStr1);
				  storeDBManager.execSelectQuery<SCVGOperationsStore>(queryStr1, sqliteStatus, null, null);
				  sqliteStatus = storeDBManager.getSqliteStatus();
				  if(sqliteStatus.statusCode != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
			      {
				    return sqliteStatus.statusCode;
			      }
				  break;
					
				default:
				break;
			}
		}
		else
		{
			return sqliteStatus.statusCode;
		}
		return kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk;
	}
	
	public float getCurrentProgress()
	{
		return current_progress_;
	}
	
	/// <summary>
	/// Runs the tutorial manager's language-changed tasks, has the main controller load its
	/// objects, then consumes pending in-app purchases.
	/// </summary>
	private void proceedToLoadUI(float dt)
	{
		SCGameState.sharedGameState().getTutorialManager().performLanguageChangedTasks();
		SCMainController.sharedMainController().loadObjects();
		
		if(!SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
		{
		}

		SCInAppOverlay.sharedInstance().consumeAllPendingPurchases();
	}
	
	private void loadLocalizationFileForLanguageCode(string languageCode)
	{
		// Avoids a doubled underscore: en gives el_local_en, and a code starting with an
		// underscore, such as _en, also gives el_local_en.
		int charIndx = languageCode.IndexOf("_");

		string localeFilePrefixStr = charIndx == 0 ? "el_local" : "el_local_";
		string localeFileBaseName = localeFilePrefixStr + languageCode;

		// Resolves the bundled path of the localization file and configures the shared locale
		// manager from it.
		string bundledPath = SCUtil.getResourcePath("2/4/9/2", 
		 											"/" + localeFileBaseName,
		                                         	"Localizable/" + localeFileBaseName,
		                                         	false,
		                                         	"Localizable"
		);
		
		ELLocaleManager.sharedInstance().configure(bundledPath);
	}
}
