/*
 * Lazily created singleton holding game settings parsed from the bundled config JSON: version,
 * download links, reskin code, game version and a supported-language table. The constructor loads
 * the text through ELUtil, turns it into an ELMap and calls populate. populate reads the scalar
 * keys and passes the supported_languages map to populateSupportedLanguages, which decides whether
 * the build is multilingual and which language to force. getLocalizedGameName later looks up
 * entries in that table by numeric language code.
 */
using System;
using UnityEngine;

/// <summary>
/// VGGameConfig : Handy class Provides all the 
/// neccessary configuraions used in gameloading.
/// </summary>
public class VGGameConfig : ELObject
{
	/// <summary>
	/// Created on the first sharedInstance call and reused after that.
	/// </summary>
	private static VGGameConfig instance_ = null;
	
	private double  jsonVersion_;
	private string  jsonLink_;
    private string recoveryURL;
	private bool isMultiLingualBuild_ = false;
	/// <summary>
	/// Keys are numeric language codes as strings; each value is a map with name, langOrder,
	/// langCode, flagImage and an optional game_name.
	/// </summary>
	private ELMap supportedLanguages_ = null;
	private string forcedGameLanguageCode_ = null;
	private string gameName_ = null;
    string gameVersion;
    private bool   isValidConfig_ = false;

	//Munerius Code
	private string gameReskinCode_;
	private bool isMunerisIntegrated_ = false;
	private bool authenticateInApp_ = false;
	
	//Green Acres Reskin
	private bool isGreenAcresReskin_ = true;

    /// <summary>
    /// Reading and parsing happen here, so the first sharedInstance call pays for the file load.
    /// </summary>
    public VGGameConfig()
    {
        string aFileName = ELUtil.getGameConfigurations();
        ELMap tempJsonMap = ELJsonUtil.createELMapFromString(aFileName);
        this.populate(tempJsonMap);
    }
    public string getGameReskinCode()
    {
        return gameReskinCode_;
    }

    public string GetGameVersion()
    {
        return gameVersion;
    }
    /// <summary>
    /// Singleton pattern instance method. 
    /// </summary>
    /// <returns>
    /// The instance.
    /// </returns>
    public new static VGGameConfig sharedInstance()
    {
        if (instance_ == null)
            instance_ = new VGGameConfig();
        return instance_;
    }

    /// <summary>
    /// Does a Sanity Validation on the configuration and sets the flag of 
    /// configuration Validity flag.
    /// </summary>
    private void validateConfiguration()
    {
        // The flag is set to true without inspecting any parsed value, so isConfigurationValid
        // returns true once populate has run.
        bool IsValid = true;
        isValidConfig_ = IsValid;
    }

	public string getForcedGameLanguageCode()
	{
		return forcedGameLanguageCode_;
	}

	public bool isConfigurationValid()
	{
		return isValidConfig_;
	}

    public double getJsonVersionCode()
    {
        return jsonVersion_;
    }

    public string getJsonVersionCodeInString()
    {
        return jsonVersion_.ToString();
    }

    /// <summary>
    /// Parses the game attributes from configuration json and stores in local variables.
    /// </summary>
    /// <param name="configJsonMap">
    /// Pointer to a ELMapI instance which holds all the configuration
    /// <see cref="ELMapI"/>
    /// </param>
    public void populate(ELMap configJsonMap)
    {
        // A null or empty map leaves every field at its default, but validation below still runs.
        if (configJsonMap != null && configJsonMap.count() > 0)
        {
            // Defaults to version 1 when jsonV is absent.
            jsonVersion_ = configJsonMap.getDoubleValueForKey("jsonV", 1);
			jsonLink_ = configJsonMap.getStringValueForKey("json_link", string.Empty);
            recoveryURL = configJsonMap.getStringValueForKey("recovery_json_url", string.Empty);
            
            gameReskinCode_ = configJsonMap.getStringValueForKey("game_reskin_code", string.Empty);

			// Set game version from config json, rather than from the project instance
            gameVersion = configJsonMap.getStringValueForKey("game_version", string.Empty);

            //Check the supported languages map and set the configuration.
            ELMap allLanguageMap = (ELMap)configJsonMap.getValueForKey("supported_languages");
            // A null map here makes populateSupportedLanguages fall back to a single-language
            // English setup.
            populateSupportedLanguages(allLanguageMap);
        }
        validateConfiguration();
    }

	public bool isGreenAcresReskin()
	{
		return isGreenAcresReskin_;
	}

	public bool isAmazonBuild()
	{
		return false;
	}

	public bool isMunerisIntegrated()
	{
		return isMunerisIntegrated_;
	}

	public bool shouldAuthenticateInApp()
	{
		return authenticateInApp_;
	}
	
	public void populateSupportedLanguages(ELMap configurationMap)
	{
		// Defaults are reset first, so every early return leaves a single-language English setup;
		// on those returns supportedLanguages_ keeps whatever it held before.
		isMultiLingualBuild_ = false;
		forcedGameLanguageCode_ = "en";
		
		ELArray allKeys = (configurationMap != null) ? 
							configurationMap.getAllKeysN () : null;

		if ((configurationMap == null) ||
			 (allKeys == null)) 
		{
			return;
		}
		
		int mapCount = allKeys.count();
		if (mapCount <= 0) 
		{
			return;
		}
		
		//clear the map
		supportedLanguages_ = (mapCount > 0) ? new ELMap() : null;
		// A key is kept only when its entry is marked available and has a non-empty name, langCode
		// and flagImage; game_name is copied only when present.
		for (int i = 0; i < mapCount; ++i) 
		{
			string currentLanguageKey = allKeys.getStringValueAtIndex(i,string.Empty);
			ELMap availableLanguageMap = (ELMap)configurationMap.getValueForKey(currentLanguageKey);
			
			if (availableLanguageMap == null) 
			{
				continue;
			}
			
			bool isAvailable = availableLanguageMap.getBoolValueForKey("available", 0);
			if (isAvailable) 
			{
				string aLanguageName = availableLanguageMap.getStringValueForKey (
										"name", string.Empty);
				int aLanguageOrder = availableLanguageMap.getIntValueForKey (
										"langOrder", -1);
				string aLanguageCode = availableLanguageMap.getStringValueForKey (
										"langCode", string.Empty);
				string gameName = availableLanguageMap.getStringValueForKey (
										"game_name", string.Empty);
				string aFlagImage = availableLanguageMap.getStringValueForKey (
										"flagImage", string.Empty);
				
				
				if ((!aLanguageName.Equals(string.Empty)) && (!aLanguageCode.Equals(string.Empty))
						 && (!aFlagImage.Equals(string.Empty)))
				{
					ELMap supportedLanguageMap = new ELMap();
					
					supportedLanguageMap.setKeyValue (
									"name", new ELString(aLanguageName));
					supportedLanguageMap.setKeyValue (
									"langOrder",	new ELInt(aLanguageOrder));
					supportedLanguageMap.setKeyValue(
									"langCode", new ELString(aLanguageCode));
					supportedLanguageMap.setKeyValue("flagImage", new ELString(aFlagImage));
					
					if (!gameName.Equals(string.Empty)) {
						supportedLanguageMap.setKeyValue(
										"game_name", new ELString(gameName));
					}
					// Entries keep their config key, which getLocalizedGameName matches against
					// the integer value of a kVGLangugaeCode.
					supportedLanguages_.setKeyValue (currentLanguageKey, supportedLanguageMap);
				}
				else 
				{
					// An available entry with missing fields is logged and left out; the load goes
					// on.
					SC.Log ("VGGameConfig:: missing entries for langCode: " + currentLanguageKey);
				}
			}
		}


		//Must do config of the language.  wrong config is sent to have only one language.
		//check if we are a multi language build
		isMultiLingualBuild_ = false;
		
		// With exactly one kept language, its key decides the forced language; with two or more
		// the build is multilingual and the forced code stays "en".
		int supportLangCount = (supportedLanguages_ != null) ? supportedLanguages_.count() : 0;
		if (supportLangCount > 0) 
		{
			if (supportLangCount == 1) 
			{
				//not a multilingual build. fetch the default forced language from the language map.
				ELArray allKeys2 = supportedLanguages_.getAllKeysN();
				string langString = allKeys2.getStringValueAtIndex(0,string.Empty);
				// The key must be an integer string: a key "3" is cast to kVGLangugaeCode value 3
				// and turned into that code's string, while a non-numeric key makes int.Parse
				// throw.
				int aLangCode3 = !langString.Equals(string.Empty) ? int.Parse(langString) : 0;
				forcedGameLanguageCode_ = VGUtil.getLanguageStringFromCode ((kVGLangugaeCode)aLangCode3);
			} 
			else 
			{
				isMultiLingualBuild_ = true;
			}
		} 
		else 
		{
			forcedGameLanguageCode_ = "en";
		}	
	}	
	
	/// <summary>
	/// Falls back to gameName_ when there is no language table, the language has no entry, or its
	/// game_name is empty.
	/// </summary>
	public string getLocalizedGameName(string currentLanguage)
	{
		string localizedGameName = gameName_;
		// Unrecognised strings map to English, so the lookup then uses English's numeric value as
		// the key.
		kVGLangugaeCode aLangCode = VGUtil.getLanguageCodeFromString (currentLanguage);
		
		if (supportedLanguages_ != null) 
		{
			ELMap supportedLangMap = (ELMap)supportedLanguages_.getValueForKey (
										((int)aLangCode).ToString ());
			if (supportedLangMap != null) 
			{
				localizedGameName = supportedLangMap.getStringValueForKey (
											"game_name", gameName_);
				if (string.IsNullOrEmpty (localizedGameName)) 
				{
					localizedGameName = gameName_;
				}
			}
		}
		return localizedGameName;
	}
	
	public ELMap getSupportedLanguages()
	{
		return supportedLanguages_;
	}
    public string getJsonDownloadLink()
    {
        return jsonLink_;
    }
    public string getRecoveryJsonURL()
    {
        return recoveryURL;
    }
}
