/*
 * Loads the game configuration from a JSON copy kept in the documents directory, seeding or
 * refreshing it from the bundled gameConfig text asset, then populates configObj_ and reports to
 * the delegate. start either reports success at once for an already loaded config or runs
 * vgRequestSucess directly, with no network request. The bundled copy replaces the device copy
 * only when its global-config version is higher. That replacement sets PlayerPrefs flags for the
 * update and, when the config asks for it, for a database update.
 */
using UnityEngine;


/// <summary>
/// Vg config handler. It is used to Get config file
/// </summary>
public class VGConfigHandler 
{
    private VGRequestHandler requestHandler_;
    private VGConfigHandlerDelegate delegate_;
    /// <summary>
    /// Must be assigned from outside before loading, since the constructor leaves it null and
    /// vgRequestSucess populates it.
    /// </summary>
    public VGConfigObject configObj_;
    private float processStartTime_;

    /// <summary>
    /// Initializes a new instance of the <see cref="VGConfigHandler"/> class.
    /// </summary>
    /// <param name="aDelegate">A delegate.</param>
    public VGConfigHandler(VGConfigHandlerDelegate aDelegate)
    {
        delegate_ = aDelegate;
        requestHandler_ = null;
        configObj_ = null;
        processStartTime_ = 0;
    }

    /// <summary>
    /// Gets the config object.
    /// </summary>
    /// <returns>The config object.</returns>
    public VGConfigObject GetConfigObject()
    {
        return configObj_;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    public void start()
    {
        SC.Log("VGConfigHandler.start");
        // Without a delegate nothing loads, because every result is reported through it.
        if (delegate_ == null)
            return;

        // A config that is already loaded is reported as success without rereading any file.
        if (configObj_ != null && configObj_.isLoaded())
        {
            SC.Log("already loaded but due to update available Failure was sent to delegate");
            delegate_.configHandlerSuccess(this);
            return;
        }

        vgRequestSucess(null);
    }

    
    /// <summary>
    /// Vgs the request sucess.
    /// </summary>
    /// <param name="aRequestHandler">A request handler.</param>
    public virtual void vgRequestSucess(VGRequestHandler aRequestHandler)
    {
        float oldProgress = SCGameLoader.sharedSCGameLoader().getCurrentProgress();
        SC.Log("VGConfigHandler.vgRequestSuccess");

        #region download_GameConfig       
        SC.Log("gameconfig. game configjson");
        string filename = ELFileUtil.getDocumentDirectoryPath() + "gameConfig.json";
        ELMap newConfig ;
        double deviceVersion = 1.0f;
        double newVersion = 1.0f;
        // On first run the bundled JSON is copied to the device file and parsed.
        if (!ELFileUtil.doFileExist(filename))
        {
            SC.Log("gameconfig.file not exist");
            // Closing the stream at once leaves an empty file whose handle is released before the
            // write.
            System.IO.File.Create(filename).Close();
            string gameConfigJson = SCUtil.LoadTextAsset("gameConfig").text;
            ELFileUtil.writeStringToFile(gameConfigJson, filename);
            newConfig = ELJsonUtil.createELMapFromString(gameConfigJson);
            ELMap response = (ELMap)newConfig.getValueForKey("Response");
            ELMap gConfig = (ELMap)response.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG);
            if (gConfig == null)
            {
                Debug.LogError("Global Config Null");
            }
            else
            {
                newVersion = gConfig.getDoubleValueForKey(VGConstants.VG_KEY_VERSION, 1.0d);
            }
        }
        else
        {
            SC.Log("gameconfig.file exist");
            // Both copies are parsed to compare versions: the bundled version comes from the
            // asset, the device version from the stored file.
            string gameConfigJson = SCUtil.LoadTextAsset("gameConfig").text;
            ELMap nconfig  = ELJsonUtil.createELMapFromString( gameConfigJson);
            SC.Log("EL MAP Loaded");
            ELMap response = (ELMap)nconfig.getValueForKey(VGConstants.VG_KEY_RESPONSE);
            
            ELMap gConfig = (ELMap)response.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG);           
            
            newVersion = gConfig.getFloatValueForKey(VGConstants.VG_KEY_VERSION, 1.0f);            
            newConfig   = ELJsonUtil.createELMapFromString(System.IO.File.ReadAllText(filename));           
            ELMap newresponse = (ELMap)newConfig.getValueForKey(VGConstants.VG_KEY_RESPONSE);
            ELMap newgConfig = (ELMap)newresponse.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG);
            deviceVersion = newgConfig.getFloatValueForKey(VGConstants.VG_KEY_VERSION, 1.0f);
            Debug.Log("gameconfig.bundle version " +newVersion +" and version of device "+deviceVersion);
            // Only a strictly higher bundled version overwrites the device file: bundled 1.2 over
            // device 1.1 updates, while equal versions keep the device copy.
            if (newVersion > deviceVersion)
            {
                Debug.Log("Updating Config file");
                gameConfigJson = SCUtil.LoadTextAsset("gameConfig").text;
                ELFileUtil.writeStringToFile(gameConfigJson, filename);
                newConfig = ELJsonUtil.createELMapFromString(gameConfigJson);
                ELMap newresponse1 = (ELMap)newConfig.getValueForKey("Response");
                newgConfig = (ELMap)newresponse1.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG);
                 if (newgConfig == null)
                 {
                     Debug.LogError("Global Config Null");
                 }
                 else
                 {
                     newVersion = newgConfig.getDoubleValueForKey(VGConstants.VG_KEY_VERSION, 1.0d);
                 }
                //update DB 
                 ELMap gameConfigTemp = (ELMap)newresponse1.getValueForKey(VGConstants.VG_KEY_GAME_CONFIG);
                 // The update-DB flag in the bundled game config sets a PlayerPrefs flag, and the
                 // has-updated flag is set on every overwrite.
                 bool updateDatabase = gameConfigTemp.getBoolValueForKey(VGConstants.VG_KEY_UPDATE_DB);
                 if (updateDatabase)
                 {
                     Debug.Log("Should update DB");
                     PlayerPrefs.SetInt(VGConstants.VG_KEY_UPDATE_DB, 1);
                 }
                 PlayerPrefs.SetInt(VGConstants.HAS_UPDATED_GAME, 1);
            }
        }
        
        ELMap map = (ELMap)newConfig.getValueForKey(VGConstants.VG_KEY_RESPONSE);

        // Whichever copy was kept, a response without a global config is reported as failure code
        // 100, keyed by the response-code prefix followed by "100".
        if (map.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG) == null)
        {
            //request to server successfully made but response to config API failed
            string keyStr = VGConstants.k_L_RESPONSE_CODE_PREFIX + 100;
            delegate_.configHandlerFailed(this, keyStr, 100);
            return;
        }

        configObj_.populate(map);
        // Success is reported before the user's JSON version is updated, and that version is 0
        // when the key is absent.
        delegate_.configHandlerSuccess(this);
        //update json version to game user object
        float jsonVersion = map.getFloatValueForKey(VGConstants.kG_KEY_JSON_VERSION, 0.0f);
        SCGameState.sharedGameState(true).getUser().updateJsonVersion(jsonVersion);
        #endregion
    }

    
}
