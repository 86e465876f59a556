/*
 * Holds global app configuration parsed from an ELMap tree. populate reads version, force-update,
 * store URLs, close-game and last-force-update values from the global config map, and the time
 * from the "GameConfig" map. It reads the storage path and store list from the game config map,
 * and loaded_ becomes true only when a store list is present. Custom settings are read only after
 * that, and subclasses can extend them through populateCustomObj.
 */
using System;
using LitJson;

public class VGConfigObject : ELObject
{
	public VGConfigObject ()
	{
	}	
		
	long 		   time_;
	
	float 		   appVersion_;
	bool 		   forceUpdate_;
	string 		   gplayUrl_;
	string 		   itunesUrl_;
	string 		   versionUpdateText_;

	//maps for stores 
	ELArray 	   storesMap_;

	// flags
	bool		   loaded_;

	bool  		   closeGame_;
	
	string 		   closeGameMsg_;
	
	string		   storagePath_;
	
	float 		   lastForceupdateVersion_;
	
	bool		   isPortingEnabled_;
	
	int			   googlePlayMinUserId_;

	public bool isLoaded ()
	{
		return this.loaded_;
	}

	public ELArray getStores()
	{
		return this.storesMap_;
	}

	public virtual void populate(ELMap aMap)
	{
		if(aMap != null)
		{
			// The global and time maps are cast and used without null checks, so both keys must be
			// present whenever aMap is non-null.
			ELMap globalConfigMap = (ELMap)aMap.getValueForKey(VGConstants.VG_KEY_GLOBAL_CONFIG);
			ELMap timeConfigMap = (ELMap)aMap.getValueForKey("GameConfig");
			
			this.time_				= timeConfigMap.getLongValueForKey (VGConstants.VG_KEY_TIME, 0);
			this.appVersion_		= globalConfigMap.getFloatValueForKey (VGConstants.VG_KEY_VERSION, 1.0F);
			
			this.forceUpdate_ 		= globalConfigMap.getBoolValueForKey (VGConstants.VG_KEY_FORCE_UPDATE, 0);
			this.itunesUrl_ 		= globalConfigMap.getStringValueForKey (VGConstants.VG_KEY_ITUNES_URL, String.Empty);
			this.gplayUrl_			= globalConfigMap.getStringValueForKey (VGConstants.VG_KEY_GOOGLE_PLAY_URL, String.Empty);
			this.versionUpdateText_	= globalConfigMap.getStringValueForKey (VGConstants.VG_KEY_VERSION_UPDATE_TEXT, String.Empty);
			
			this.closeGame_			= globalConfigMap.getBoolValueForKey (VGConstants.VG_KEY_CLOSE_GAME, 0);
			this.closeGameMsg_		= globalConfigMap.getStringValueForKey (VGConstants.VG_KEY_GAME_CLOSE_TEXT, String.Empty);
			// Falls back to -1.0 when the key is absent.
			this.lastForceupdateVersion_ = globalConfigMap.getFloatValueForKey (VGConstants.VG_KEY_LAST_FORCEUPDATE_VERSION, -1.0F);
			
			ELMap gameConfigMap = (ELMap)aMap.getValueForKey(VGConstants.VG_KEY_GAME_CONFIG);
			storagePath_ = gameConfigMap.getStringValueForKey (VGConstants.VG_KEY_URL_STORAGE, String.Empty);
			
			ELArray stMap = (ELArray)gameConfigMap.getValueForKey(VGConstants.VG_KEY_STORES);
			// parse the stores within the tree
			if (stMap != null)
			{
				this.storesMap_ = stMap;
				this.loaded_ = true;
			}
			else
			{
				this.loaded_ = false;
				return;
			}

			ELMap jsonObject = (ELMap)aMap.getValueForKey (VGConstants.VG_KEY_CUSTOM_CONFIG);
			if (jsonObject != null)
			{
				// The whole map is passed to populateCustomObj, not just the custom section;
				// populateCustomObj does nothing in this class.
				this.populateCustomObj(aMap);
				isPortingEnabled_ = jsonObject.getBoolValueForKey ("is_porting_enabled", 0);
				googlePlayMinUserId_ = jsonObject.getIntValueForKey ("google_play_min_user_id", -1);
			}
		}
	}

	public virtual void populateCustomObj(ELMap aMap)
	{
	}
	
	public bool isForceUpdate()
	{
		return forceUpdate_;
	}

	public void setTime(long time)
	{
		time_ = time;
	}

	public int getVersionForStoreId(String aStoreId)
	{
		return 0;
	}

	public String getFileNameForStoreId(String aStoreId)
	{
		return String.Empty;
	}

	public int getVersionForStoreId(int aStoreId)
	{
		return getVersionForStoreId(aStoreId.ToString());
	}
	public String getFileNameForStoreId(int aStoreId)
	{
		return getFileNameForStoreId(aStoreId.ToString());
	}

	public long getTime()
	{
		return time_;
	}
	
	public float getAppVersion()
	{
		return appVersion_;
	}
	
	/// <summary>
	/// Returns the Google Play URL regardless of platform.
	/// </summary>
	public String getGameURL()
	{
		String url = string.Empty;
		
		url = gplayUrl_;
		return url;
	}
	
	public String getResourcesUrl()
	{
		// With a storage path "S/", resources resolve to "S/assets/virtual_goods/". The path is
		// joined as-is, so it must end with a slash for the segments to join correctly.
		return storagePath_ + "assets/virtual_goods/";
	}

	public string getStoresUrl()
	{
		return storagePath_ + "stores/";
	}
	
	public String getVersionUpdateText()
	{
		return versionUpdateText_;
	}
	
	public bool shouldCloseGame()
	{
		return closeGame_;
	}
	
	public String getGameCloseText()
	{
		return closeGameMsg_;
	}

	public String getStoragePath()
	{
		return storagePath_;
	}
	
	public float getLastForceUpdateVersion()
	{
		return lastForceupdateVersion_;
	}
	
	public bool getIsPortingEnabled()
	{
		return isPortingEnabled_;
	}
	
	public int getGooglePlayMinUserId()
	{
		return googlePlayMinUserId_;
	}
}
