using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

/// <summary>
/// Static helpers of the farm game: resource paths and loading, time and random helpers, store
/// lookups and language changes.
/// </summary>
public class SCUtil
{
	/// <summary>
	/// Name of the folder under an object's path that holds its own files (resource id 2, the one
	/// getResourceCheckPath(2) gives as "/2/").
	/// </summary>
	private const string RESOURCE_FOLDER_NAME = "2";

	/// <summary>
	/// File name of an object's thumbnail inside its resource folder, beside "Collect".
	/// </summary>
	private const string THUMBNAIL_FILE_NAME = "Thumb";

	/// <summary>
	/// Level-based json files each hold this many levels, e.g. levels 1 to 10 in one file.
	/// </summary>
	private const int JSON_LEVELS_PER_FILE = 10;
	private const int NPC_JSON_LEVELS_PER_FILE = 10;

	/// <summary>
	/// Saved game language, the same key SCGameLoader reads at start.
	/// </summary>
	private const string KEY_CURRENT_LANGUAGE_CODE = "currentLangCode";

	#region Resources

	public static Sprite LoadSprite(string aPath)
	{
		return Resources.Load<Sprite>(aPath);
	}

	public static TextAsset LoadTextAsset(string aPath)
	{
		return Resources.Load<TextAsset>(aPath);
	}

	public static GameObject LoadGameObject(string aPath)
	{
		return Resources.Load<GameObject>(aPath);
	}

	public static AudioClip LoadAudioClip(string aPath)
	{
		return Resources.Load<AudioClip>(aPath);
	}

	public static RuntimeAnimatorController LoadRuntimeAnimatorController(string aPath)
	{
		return Resources.Load<RuntimeAnimatorController>(aPath);
	}

	/// <summary>
	/// Zip: the object's resource folder with a trailing slash, so names are appended directly,
	/// e.g. "2/4/1" gives "2/4/1/2/" and the level file is "2/4/1/2/level".
	/// Thumb: the object's own path, e.g. "3/2/1", to which callers add "/2/name".
	/// For Zip a null object gives the empty image name, as VGLoadUtil.getResourcePath does.
	/// </summary>
	public static string getResourceFolderPath(VGObject aVGObject, kGResourceType aResourceType)
	{
		if (aResourceType == kGResourceType.kGResourceTypeThumb)
		{
			return aVGObject.getPath();
		}

		return VGLoadUtil.getResourcePath(aVGObject, RESOURCE_FOLDER_NAME + "/");
	}

	/// <summary>
	/// A file of the object's resource folder, e.g. (3_4_1, "2/Collect") gives "3/4/1/2/Collect".
	/// </summary>
	public static string getResource(VGObject aVGObject, string aSubFilePath)
	{
		return VGLoadUtil.getResourcePath(aVGObject, aSubFilePath);
	}

	/// <summary>
	/// Thumbnail of the item with this store key, e.g. "3_2_1" gives "3/2/1/2/Thumb". An unknown
	/// key gives an empty string.
	/// </summary>
	public static string getThumnailImagePath(string aKey)
	{
		VGObject vgObject = VGObject.getObjectForKey(aKey);
		if (vgObject == null)
		{
			return string.Empty;
		}

		return getResourceFolderPath(vgObject, kGResourceType.kGResourceTypeThumb) + "/" + RESOURCE_FOLDER_NAME + "/" + THUMBNAIL_FILE_NAME;
	}

	/// <summary>
	/// Chooses between a file of a resource folder and its bundled copy. With aIsInResourceFolder
	/// the folder path and file name are joined, e.g. "2/4/9/2" + "/el_local_en"; otherwise the
	/// bundled path is returned, e.g. "Localizable/el_local_en".
	/// </summary>
	public static string getResourcePath(string aResourceFolderPath, string aFileName, string aBundledPath, bool aIsInResourceFolder, string aBundledFolder)
	{
		if (aIsInResourceFolder)
		{
			return aResourceFolderPath + aFileName;
		}

		return aBundledPath;
	}

	/// <summary>
	/// Suffix of the level json files (orders): levels are grouped by ten, e.g. level 7 gives
	/// "_1_10" and level 12 gives "_11_20".
	/// </summary>
	public static string getJsonSuffixByLevel(int aLevel)
	{
		return getLevelRangeSuffix(aLevel, JSON_LEVELS_PER_FILE);
	}

	/// <summary>
	/// Suffix of the NPC visitor json files, grouped the same way, e.g. level 3 gives "_1_10".
	/// </summary>
	public static string getNPCJsonSuffixByLevel(int aLevel)
	{
		return getLevelRangeSuffix(aLevel, NPC_JSON_LEVELS_PER_FILE);
	}

	private static string getLevelRangeSuffix(int aLevel, int aLevelsPerFile)
	{
		// Levels below 1 fall into the first file.
		int level = (aLevel < 1) ? 1 : aLevel;
		int firstLevel = ((level - 1) / aLevelsPerFile) * aLevelsPerFile + 1;
		int lastLevel = firstLevel + aLevelsPerFile - 1;
		return "_" + firstLevel + "_" + lastLevel;
	}

	#endregion

	#region Store objects

	/// <summary>
	/// The single game constants row of the configuration store, key "2_[GameConstants]_1".
	/// </summary>
	public static SCVGGameConstants getGameConstants()
	{
		string key = (int)kGStoreId.kGStoreIdConfigs + "_" + (int)kSCVGConfigurationType.kSCVGConfigurationTypeGameConstants + "_1";
		return VGObject.getObjectForKey(key) as SCVGGameConstants;
	}

	/// <summary>
	/// The currency of the product's first buy bucket (buckets are keyed by currency id).
	/// </summary>
	public static kGPremiumItemType getBuyCurrencyType(VGObject aVGObject)
	{
		VGProduct product = (VGProduct)aVGObject;
		ELMapI buyBuckets = product.getBuyBuckets();
		if (buyBuckets != null)
		{
			foreach (KeyValuePair<int, ELObject> entry in buyBuckets.getDictionary())
			{
				return (kGPremiumItemType)entry.Key;
			}
		}

		return kGPremiumItemType.kItemNone;
	}

	public static int getIncrementalCostForItem(string aKey, int aCount, kGPremiumItemType aCurrencyType)
	{
		return SCIncrementalCostManager.sharedIncrementalCostManager().getIncrementalCostForItemAndId(aCurrencyType, aKey, aCount);
	}

	/// <summary>
	/// The amount with a bonus of aBonusRate percent added, e.g. 100 at 20 gives 120.
	/// </summary>
	public static int getInAppBonusAmount(int anAmount, int aBonusRate)
	{
		return anAmount + (anAmount * aBonusRate) / 100;
	}

	/// <summary>
	/// Products of the listed categories unlocked at aLevel whose version range holds the bundled
	/// version. aCategoriesJson is an array like [{"store_key":3,"category_key":1}, ...].
	/// </summary>
	public static ELArray getUnlockedProductsTillLevelR(int aLevel, string aCategoriesJson)
	{
		ELArray categories = ELJsonUtil.createELArrayFromString(aCategoriesJson);
		if (categories == null)
		{
			return null;
		}

		float bundledVersion = ELUtil.getBundledVersion();
		ELArray vgProducts = new ELArray();
		for (int i = 0; i < categories.count(); i++)
		{
			ELMap categoryObject = (ELMap)categories.getValueAtIndex(i);
			if (categoryObject == null)
			{
				continue;
			}

			int storeKey = categoryObject.getIntValueForKey("store_key", -1);
			int categoryKey = categoryObject.getIntValueForKey("category_key", -1);
			if (storeKey > 0 && categoryKey > 0)
			{
				VGCategory category = VGObject.getCategory(storeKey, categoryKey);
				ELMapI products = category.getProductsTillLevelN(aLevel);
				ELArray listOfProducts = products.getAllValuesN();
				if (listOfProducts == null)
				{
					continue;
				}

				for (int k = 0; k < listOfProducts.count(); k++)
				{
					VGProduct vgProduct = (VGProduct)listOfProducts.getValueAtIndex(k);
					if (doVersionExistsBetween(bundledVersion, vgProduct.getMinVersion(), vgProduct.getMaxVersion()))
					{
						vgProducts.addValue(vgProduct);
					}
				}
			}
		}

		return vgProducts;
	}

	/// <summary>
	/// A new array of the products ordered by the level they unlock at; equal levels keep their
	/// order.
	/// </summary>
	public static ELArray getSortedVgProductsByLevelR(ELArray aProducts)
	{
		List<VGProduct> products = new List<VGProduct>();
		for (int i = 0; i < aProducts.count(); i++)
		{
			products.Add((VGProduct)aProducts.getValueAtIndex(i));
		}

		ELArray sortedProducts = new ELArray();
		foreach (VGProduct product in products.OrderBy(p => p.getVisibleFromLevel()))
		{
			sortedProducts.addValue(product);
		}

		return sortedProducts;
	}

	/// <summary>
	/// True when aVersion lies in [aMinVersion, aMaxVersion]; a negative maximum (-1) has no upper
	/// limit.
	/// </summary>
	public static bool doVersionExistsBetween(float aVersion, float aMinVersion, float aMaxVersion)
	{
		if (aVersion < aMinVersion)
		{
			return false;
		}

		return (aMaxVersion < 0) || (aVersion <= aMaxVersion);
	}

	#endregion

	#region Time

	/// <summary>
	/// Seconds left of a span of aTotalTime seconds begun at aStartTime (server time in seconds);
	/// negative once it has passed.
	/// </summary>
	public static int getRemainingTime(long aStartTime, int aTotalTime)
	{
		long now = VGGameLoader.sharedInstance().getServerTime();
		return (int)(aStartTime + aTotalTime - now);
	}

	/// <summary>
	/// Elapsed share of the span in percent, 0 to 100, e.g. 30 s of 120 s gives 25.
	/// </summary>
	public static float getPercentComplete(long aStartTime, int aTotalTime)
	{
		long now = VGGameLoader.sharedInstance().getServerTime();
		return (float)(now - aStartTime) * 100.0f / (float)aTotalTime;
	}

	/// <summary>
	/// Parses a date text such as "2024-01-31 18:00:00"; an empty or unreadable text gives
	/// DateTime.MinValue.
	/// </summary>
	public static DateTime getTimestampFromTimeString(string aTimeString)
	{
		DateTime timestamp;
		if (DateTime.TryParse(aTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp))
		{
			return timestamp;
		}

		return DateTime.MinValue;
	}

	/// <summary>
	/// Non-zero units in words, e.g. 3725 gives "1 Hr 2 Min 5 Sec"; 0 or less gives an empty
	/// string.
	/// </summary>
	public static string getFormattedTime(int aSeconds)
	{
		if (aSeconds <= 0)
		{
			return string.Empty;
		}

		int days = aSeconds / 86400;
		int hours = (aSeconds % 86400) / 3600;
		int minutes = (aSeconds % 3600) / 60;
		int seconds = aSeconds % 60;

		List<string> parts = new List<string>();
		if (days > 0)
		{
			parts.Add(days + " Day");
		}
		if (hours > 0)
		{
			parts.Add(hours + " Hr");
		}
		if (minutes > 0)
		{
			parts.Add(minutes + " Min");
		}
		if (seconds > 0)
		{
			parts.Add(seconds + " Sec");
		}

		return string.Join(" ", parts.ToArray());
	}

	/// <summary>
	/// Clock form "HH:MM:SS", e.g. 3725 gives "01:02:05"; 0 or less gives an empty string.
	/// </summary>
	public static string getDigitalFormattedTime(long aSeconds)
	{
		if (aSeconds <= 0)
		{
			return string.Empty;
		}

		long hours = aSeconds / 3600;
		long minutes = (aSeconds % 3600) / 60;
		long seconds = aSeconds % 60;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

	/// <summary>
	/// Single-letter units joined by colons from the largest non-zero one, e.g. 3725 gives
	/// "1h:02m:05s" and 65 gives "1m:05s"; 0 or less gives an empty string.
	/// </summary>
	public static string getSingleLetterColonFormattedTime(int aSeconds)
	{
		if (aSeconds <= 0)
		{
			return string.Empty;
		}

		int hours = aSeconds / 3600;
		int minutes = (aSeconds % 3600) / 60;
		int seconds = aSeconds % 60;

		if (hours > 0)
		{
			return string.Format("{0}h:{1:D2}m:{2:D2}s", hours, minutes, seconds);
		}
		if (minutes > 0)
		{
			return string.Format("{0}m:{1:D2}s", minutes, seconds);
		}
		return string.Format("{0}s", seconds);
	}

	#endregion

	#region Random

	/// <summary>
	/// Whole number from aMin to aMax, both included. Callers pass 123 as the last argument; it
	/// does not change the draw.
	/// </summary>
	public static int getRandomNumberInRange(int aMin, int aMax, int aRandomTag = 0)
	{
		return UnityEngine.Random.Range(aMin, aMax + 1);
	}

	/// <summary>
	/// Number from aMin to aMax.
	/// </summary>
	public static float getRandomNumberInRange(float aMin, float aMax)
	{
		return UnityEngine.Random.Range(aMin, aMax);
	}

	/// <summary>
	/// Picks a key with chance value / sum of all values.
	/// </summary>
	public static string getByProbability(ELMap aProbabilityMap)
	{
		double totalProbability = 0;
		foreach (KeyValuePair<string, ELObject> entry in aProbabilityMap.getDictionary())
		{
			totalProbability += aProbabilityMap.getDoubleValueForKey(entry.Key, 0);
		}

		return getByProbability(aProbabilityMap, totalProbability);
	}

	/// <summary>
	/// Draws a number below the sum of the values and returns the key whose value range (values
	/// added up in key order) holds it, e.g. {a:20, b:80} gives a for draws below 20. An empty map
	/// gives an empty string. aTotalProbability, the total as the caller counts it (the key count,
	/// 100 or the sum), is only printed; aShouldLog prints the draw.
	/// </summary>
	public static string getByProbability(ELMap aProbabilityMap, double aTotalProbability, bool aShouldLog = true)
	{
		double draw = UnityEngine.Random.value * aProbabilityMap.getDictionary().Keys.Sum(key => aProbabilityMap.getDoubleValueForKey(key, 0));
		double cumulative = 0;
		string selectedKey = string.Empty;

		foreach (KeyValuePair<string, ELObject> entry in aProbabilityMap.getDictionary())
		{
			cumulative += aProbabilityMap.getDoubleValueForKey(entry.Key, 0);
			if (draw < cumulative)
			{
				selectedKey = entry.Key;
				break;
			}
		}

		if (aShouldLog)
		{
			SC.Log("getByProbability draw " + draw + " of " + aTotalProbability + " : " + selectedKey);
		}

		return selectedKey;
	}

	/// <summary>
	/// Shuffles the array in place.
	/// </summary>
	public static void shuffleArray(ELArray anArray)
	{
		for (int i = anArray.count() - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			ELObject value = anArray.getValueAtIndex(i);
			anArray.replaceValueAtIndex(i, anArray.getValueAtIndex(j));
			anArray.replaceValueAtIndex(j, value);
		}
	}

	#endregion

	#region Collections and strings

	/// <summary>
	/// A new map holding the same keys and values.
	/// </summary>
	public static ELMap cloneMap(ELMap aMap)
	{
		ELMap clone = new ELMap();
		foreach (KeyValuePair<string, ELObject> entry in aMap.getDictionary())
		{
			clone.setKeyValue(entry.Key, entry.Value);
		}

		return clone;
	}

	/// <summary>
	/// Sorts an array of strings in place in character order, so "10" comes before "9".
	/// </summary>
	public static void sortArrayOfStringValues(ELArray anArray)
	{
		List<ELObject> values = new List<ELObject>();
		for (int i = 0; i < anArray.count(); i++)
		{
			values.Add(anArray.getValueAtIndex(i));
		}

		List<ELObject> sorted = values.OrderBy(v => ((ELString)v).getValue(), StringComparer.Ordinal).ToList();
		for (int i = 0; i < sorted.Count; i++)
		{
			anArray.replaceValueAtIndex(i, sorted[i]);
		}
	}

	/// <summary>
	/// The text before the last separator, e.g. "1_6_2" gives "1_6"; text without the separator
	/// is returned whole.
	/// </summary>
	public static string getChoppedStringByString(string aString, string aSeparator = "_")
	{
		int index = aString.LastIndexOf(aSeparator, StringComparison.Ordinal);
		if (index < 0)
		{
			return aString;
		}

		return aString.Substring(0, index);
	}

	/// <summary>
	/// Object type name used in action ids, e.g. sc_kObjectTypeMaker gives "MAKER".
	/// </summary>
	public static string getSCUIObjectType(sc_kObjectType anObjectType)
	{
		string typeName = anObjectType.ToString();
		const string prefix = "sc_kObjectType";
		if (typeName.StartsWith(prefix, StringComparison.Ordinal))
		{
			typeName = typeName.Substring(prefix.Length);
		}

		return typeName.ToUpperInvariant();
	}

	/// <summary>
	/// Event id of a finished tutorial step, e.g. kTutorialDailyLoginNote gives
	/// "TUTORIAL-DAILYLOGINNOTE".
	/// </summary>
	public static string getEventIdForTutorial(kTutorialStep aTutorialStep)
	{
		string stepName = aTutorialStep.ToString();
		const string prefix = "kTutorial";
		if (stepName.StartsWith(prefix, StringComparison.Ordinal))
		{
			stepName = stepName.Substring(prefix.Length);
		}

		return "TUTORIAL-" + stepName.ToUpperInvariant();
	}

	#endregion

	#region Language

	/// <summary>
	/// Game language for a device language; languages the game has no code for give English.
	/// </summary>
	public static kVGLangugaeCode getLanguageCode(SystemLanguage aSystemLanguage)
	{
		switch (aSystemLanguage)
		{
			case SystemLanguage.French:
				return kVGLangugaeCode.kVGLangugaeCode_fr;
			case SystemLanguage.Italian:
				return kVGLangugaeCode.kVGLangugaeCode_it;
			case SystemLanguage.German:
				return kVGLangugaeCode.kVGLangugaeCode_de;
			case SystemLanguage.Spanish:
				return kVGLangugaeCode.kVGLangugaeCode_es;
			case SystemLanguage.Russian:
				return kVGLangugaeCode.kVGLangugaeCode_ru;
			case SystemLanguage.Korean:
				return kVGLangugaeCode.kVGLangugaeCode_ko;
			case SystemLanguage.Hungarian:
				return kVGLangugaeCode.kVGLangugaeCode_hu;
			case SystemLanguage.Portuguese:
				return kVGLangugaeCode.kVGLangugaeCode_pt;
			case SystemLanguage.Arabic:
				return kVGLangugaeCode.kVGLangugaeCode_ar;
			case SystemLanguage.Thai:
				return kVGLangugaeCode.kVGLangugaeCode_th;
			case SystemLanguage.Japanese:
				return kVGLangugaeCode.kVGLangugaeCode_jp;
			case SystemLanguage.Chinese:
				return kVGLangugaeCode.kVGLangugaeCode_zh_traditional;
			case SystemLanguage.ChineseSimplified:
				return kVGLangugaeCode.kVGLangugaeCode_zh_simplified;
			case SystemLanguage.ChineseTraditional:
				return kVGLangugaeCode.kVGLangugaeCode_zh_hant;
			default:
				return kVGLangugaeCode.kVGLangugaeCode_en;
		}
	}

	/// <summary>
	/// Makes aLanguageCode the game language: saves it, loads its localization file and, when it
	/// differs from the current one, parses the stores again for the localized names. Returns
	/// false only when that parsing fails.
	/// </summary>
	public static bool changeCurrentLanguageWith(kVGLangugaeCode aLanguageCode)
	{
		VGGameLoader loader = VGGameLoader.sharedInstance();
		bool isLanguageChanged = (loader.getLangugeCodeNum() != aLanguageCode);

		loader.changeLanguage(aLanguageCode);
		PlayerPrefs.SetInt(KEY_CURRENT_LANGUAGE_CODE, (int)aLanguageCode);
		ELUserDefaults.sharedInstance().setKeyValue(KEY_CURRENT_LANGUAGE_CODE, (int)aLanguageCode);

		// Same file naming as the loaders: "el_local_" + code, or "el_local" when the code starts
		// with "_".
		string languageCode = VGUtil.getLanguageStringFromCode(aLanguageCode);
		string fileName = ((languageCode.IndexOf("_") == 0) ? "el_local" : "el_local_") + languageCode;
		string localizationFile = getResourcePath("2/4/9/2", "/" + fileName, "Localizable/" + fileName, false, "Localizable");
		ELLocaleManager.sharedInstance().configure(localizationFile);

		if (isLanguageChanged)
		{
			return loader.startStoresParsingForLanguage();
		}

		return true;
	}

	/// <summary>
	/// The text of aKey + "_" + the config's game_reskin_code when the localization has it, else
	/// the text of aKey.
	/// </summary>
	public static string getLocalizedStringForReskin(string aKey)
	{
		string reskinCode = VGGameConfig.sharedInstance().getGameReskinCode();
		if (!string.IsNullOrEmpty(reskinCode))
		{
			string reskinKey = aKey + "_" + reskinCode;
			string reskinValue = ELLocaleManager.EL_LOCAL_VALUE(reskinKey);
			if (reskinValue != reskinKey)
			{
				return reskinValue;
			}
		}

		return ELLocaleManager.EL_LOCAL_VALUE(aKey);
	}

	#endregion

	#region Device and grid

	public static bool GetIsInternetConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Grid cell under a point of the farm layer.
	/// </summary>
	public static GridPoint convertLayerPointToGridPoint(Vector2 aLayerPoint)
	{
		return GridManager.instance.GetGridPosition(aLayerPoint);
	}

	#endregion
}
