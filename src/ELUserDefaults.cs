/*
 * Keeps typed settings for the game in one in-memory ELMap behind a lazily created shared
 * instance. Each setKeyValue overload wraps a primitive in its EL type, for example an int in
 * ELInt and a string in ELString, or stores a map or array as given. A new value replaces any
 * value already under the same key. The typed getters read back through the map and take a default
 * from the caller. The two PlayerPrefs methods skip the map and go straight to Unity's saved
 * preferences.
 */
using UnityEngine;


public class ELUserDefaults : ELObject
{


	private static ELUserDefaults instance_ = null;

	private const string EL_DEF_FILE_NAME = "udefault";
	private const int EL_DEFAULT_THREAD_TIME = 2;

	private bool alreadyWorking_ = false;

	private ELMap keyMap_ = new ELMap();


	public ELUserDefaults ()
	{
	}

	public static ELUserDefaults sharedInstance() {
		if (instance_ == null) {
			
			instance_ = new ELUserDefaults();
		}
		return instance_;
	}


	/// <summary>
	/// Joins the two parts with no separator, so the document directory path must already end in
	/// one for the file to land inside it.
	/// </summary>
	public string getPersistedPath()
	{
		return ELFileUtil.getDocumentDirectoryPath()+EL_DEF_FILE_NAME;
	}


	public void setKeyValue (string aKey, int aValue)
	{
		keyMap_.setKeyValue (aKey, new ELInt(aValue));
	}

	public void setKeyValue (string aKey, string aValue)
	{
		keyMap_.setKeyValue (aKey, new ELString(aValue));
	}


	public void setKeyValue (string aKey, float aValue)
	{
		keyMap_.setKeyValue (aKey, new ELFloat(aValue));
	}

	public void setKeyValue (string aKey, double aValue)
	{
		keyMap_.setKeyValue (aKey, new ELDouble(aValue));
	}

	public void setKeyValue (string aKey, long aValue)
	{
		keyMap_.setKeyValue (aKey, new ELLong(aValue));
	}

	public void setKeyValue (string aKey, ELMap aValue)
	{
		keyMap_.setKeyValue (aKey, aValue);
	}

	public void setKeyValue (string aKey, ELArray aValue)
	{
		keyMap_.setKeyValue (aKey, aValue);
	}

	public string getStringForKey(string aKey, string aDefValue)
	{
		return keyMap_.getStringValueForKey (aKey, aDefValue);
	}

	public int getIntForKey (string aKey, int aDefValue)
	{
		return keyMap_.getIntValueForKey (aKey, aDefValue);
	}

	public int getUIntForKey (string aKey, int aDefValue)
	{
		return keyMap_.getUIntValueForKey (aKey, aDefValue);
	}
	
	public float getFloatForKey(string aKey, float aDefValue)
	{
		return keyMap_.getFloatValueForKey (aKey, aDefValue);
	}
	
	
	public double getDoubleForKey (string aKey, double aDefValue)
	{
		return keyMap_.getDoubleValueForKey (aKey, aDefValue);
	}
	
	
	public long getLongForKey (string aKey, long aDefValue)
	{
		return keyMap_.getLongValueForKey (aKey, aDefValue);
	}
	
	public ELMap getMapForKey (string aKey)
	{
		// This is an explicit cast. A value stored under the key with another type throws
		// InvalidCastException here rather than returning null.
		return (ELMap) keyMap_.getValueForKey (aKey);
	}

	public ELArray getArrayForKey (string aKey)
	{
		return  (ELArray) keyMap_.getValueForKey (aKey);
	}

	public void  setStringVale(string key, string value){
		PlayerPrefs.SetString (key, value);
	}

	public string  getStringVale(string key, string defaultVal){
		return PlayerPrefs.GetString (key, defaultVal);
	}



}
