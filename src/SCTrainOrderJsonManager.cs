/*
 * Loads a per-level table of train-order coin settings from a JSON file in the resources folder
 * and returns entries for single levels. The constructor runs Init, which clears the map and loads
 * it at once. getCoinsInfoForLevel loads it again whenever the map is null, so
 * setCoinsInfoMap(null) causes a fresh read on the next lookup. When the file read gives an empty
 * string, a built-in JSON string is parsed instead, and getExcludedItemsForLevel reads its array
 * from the same per-level entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTrainOrderJsonManager
{
	/// <summary>
	/// Map keyed by level, parsed from the JSON. Null means nothing is loaded and makes
	/// getCoinsInfoForLevel try to load it again.
	/// </summary>
	private ELMap coinsInfoMap_ = null;

	public SCTrainOrderJsonManager() 
	{
		Init();
	}

	/// <summary>
	/// Clears the cached map and loads it again through updateCoinsInfoData, the same path the
	/// constructor takes.
	/// </summary>
	public void Init()
	{
		coinsInfoMap_ = null;
		updateCoinsInfoData();
	}

	/// <summary>
	/// Replaces the whole map with the parse result; earlier entries are not merged in.
	/// </summary>
	public void populateCoinsInfoMap(string json)
	{
		coinsInfoMap_ = ELJsonUtil.createELMapFromString(json);
	}

	public ELMap getCoinsInfoMap()
	{
		return coinsInfoMap_;
	}

	/// <summary>
	/// Puts in a ready-made map without touching the file. Passing null makes the next
	/// getCoinsInfoForLevel load from disk again.
	/// </summary>
	public void setCoinsInfoMap(ELMap map)
	{
		coinsInfoMap_ = map;
	}

	public void updateCoinsInfoData()
	{
		// The meta content object stored under this key decides which resource folder holds the
		// coins file. The cast assumes the stored object is an SCVGMetaJson.
		SCVGMetaJson contentJson = (SCVGMetaJson)VGObject.getObjectForKey("2_4_7");
		string resFolderPath = SCUtil.getResourceFolderPath(contentJson, kGResourceType.kGResourceTypeZip);
		string jsonPath = resFolderPath + Constants.STRING_LEVEL_TRAIN_ORDERS_COINS_JSON;
		// The full path is Application.dataPath, then "/Resources/", then the resource folder path
		// and the coins JSON file name.
		string trainOrdersString = ELFileUtil.getStringFromFile(UnityEngine.Application.dataPath + "/Resources/" + jsonPath);

		// Only an exact empty string selects the built-in table.
		if (trainOrdersString == string.Empty)
		{
			// Built-in table used when the file gives no text: keys "1" through "66", each with
			// base_coins 10, min_coins 7 and max_coins 12, and no excluded_items entry.
			trainOrdersString = "{\"1\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"2\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"3\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"4\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"5\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"6\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"7\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"8\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"9\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"10\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"11\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"12\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"13\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"14\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"15\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"16\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"17\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"18\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"19\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"20\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"21\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"22\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"23\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"24\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"25\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"26\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"27\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"28\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"29\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"30\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"31\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"32\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"33\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"34\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"35\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"36\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"37\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"38\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"39\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"40\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"41\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"42\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"43\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"44\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"45\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"46\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"47\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"48\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"49\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"50\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"51\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"52\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"53\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"54\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"55\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"56\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"57\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"58\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"59\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"60\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"61\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"62\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"63\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"64\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"65\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12},\"66\":{\"base_coins\":10,\"min_coins\":7,\"max_coins\":12}}";
		} 

		populateCoinsInfoMap(trainOrdersString);
	}

	public ELMap getCoinsInfoForLevel(int level)
	{
		// Map keys are level numbers written as decimal strings, so level 5 looks up "5".
		string levelKey = string.Format("{0}",level);

		// Loads again if the map was cleared by setCoinsInfoMap(null) or the parse result was
		// null.
		if (coinsInfoMap_ == null)
		{
			updateCoinsInfoData();
		}

		// If loading again still leaves the map null, callers get null rather than an exception.
		if (coinsInfoMap_ == null)
		{
			return null;
		}

		// The cast assumes each level entry is an ELMap.
		ELMap returnValue = (ELMap)coinsInfoMap_.getValueForKey(levelKey);
		return returnValue;
	}

	public ELArray getExcludedItemsForLevel(int level)
	{
		// Uses the same loading on demand and the same level-key format as getCoinsInfoForLevel.
		ELMap coinsDataMap = getCoinsInfoForLevel(level);

		if (coinsDataMap == null)
		{
			return null;
		}

		// Reads the excluded_items array; the built-in table has no such key for any level.
		ELArray returnValue = (ELArray)coinsDataMap.getValueForKey("excluded_items");
		return returnValue;
	}

}
