/*
 * Static helpers for finding game data: copying a bundled SQLite file into persistent storage and
 * building localized names and resource paths.
 */
using UnityEngine;
using System.IO;

public class VGLoadUtil : ELObject {

	private int fileNo;

	public VGLoadUtil () {

	}

	public static VGConfigObject getConfigObj () {
		return VGGameLoader.sharedInstance().getConfigObj();
	}

	/// <summary>
	/// Copies the bundled file p to persistentDataPath when it is missing there or the PlayerPrefs
	/// update flag is 1, then returns the persistent path. GetInt gives 0 when the flag is unset. A
	/// failed read is only logged, so the returned path may not exist.
	/// </summary>
	public static string OpenDB(string p)
	{
		//Fetching previous Update DB Flag
		int updateDB=PlayerPrefs.GetInt (VGConstants.VG_KEY_UPDATE_DB);
		Debug.Log ("UPDATE DB " + updateDB);
		SC.Log ("Call to OpenDB:" + p);
		string filepath = Application.persistentDataPath + "/" + p;

		//UPDATE DB CONDITION
		if (!File.Exists (filepath) || updateDB == 1)
		{
			SC.Log ("File \"" + filepath + "\" does not exist. Attempting to create from \"" + Application.dataPath + "!/assets/" + p);
			
		      string databasePath;
		      // On Android the bundled file sits inside the package and is read through a jar:file
		      // URL; other platforms read from streamingAssetsPath.
		      if (Application.platform == RuntimePlatform.Android)
		      {
				databasePath = "jar:file://" + Application.dataPath+"!/assets/"+p;
		      }
		      else
			{
				databasePath = Application.streamingAssetsPath+"/"+p;
		      }
		      
		      
		      
			WWW loadDb = new WWW(databasePath);
			// you NEED to wait for the download to finish here!
			while (!loadDb.isDone)
			{
			}
			if (string.IsNullOrEmpty(loadDb.error) && loadDb.bytes != null && loadDb.bytes.Length > 0)
			{
				File.WriteAllBytes(filepath, loadDb.bytes);
			}
			else
			{
				SC.Log ("Could not load \"" + databasePath + "\": " + loadDb.error);
			}
		}
		return filepath;
	}

	public static string getStorePathForId(int storeId) {
		// For example, storeId 3 opens "3.sqlite".
		return VGLoadUtil.OpenDB (storeId+".sqlite");
	}

	public static string getLocalName (string aString) {
		return (aString + getCurrLanguageCode ());
	}

	private static string getCurrLanguageCode () {

        return(VGGameLoader.sharedInstance().getCurrentLanguageCode()); 
	}

	public static string getResourcePath(VGObject obj, string aSubFilePath) {
        
		// A null object yields the configured empty-image name instead of a path.
		if (obj != null) {
			string path = obj.getPath () + "/" +  aSubFilePath;
			return path;
		} else {

            string path = ELConfig.VG_EMPTY_IMAGE_NAME;
            return path;
		}

	}
}
