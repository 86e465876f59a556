/*
 * Generates random order contents from three level-dependent probability tables: product
 * probabilities, product-type probabilities and item-type-count probabilities. Each table is read
 * as JSON from a bundled text asset whose path is a meta object's zip resource folder plus a table
 * name and a level suffix, and is cached as a map keyed by level. The public methods pick an
 * item-type count, build flat weighted maps of eligible products or product types, and draw a
 * product with a quantity. Most weighted draws go through getRandomKeyFromMap, optionally after
 * dropping makers the current farm does not own.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class SCOrderTemplateManager : ELObject
{
	/// <summary>
	/// Keyed by level, then type, then product key; each product entry holds prob and count_range.
	/// </summary>
	private ELMap productProbMap_;
	/// <summary>
	/// Keyed by level; entries are plain weights, or nested maps for mine and maker keys.
	/// </summary>
	private ELMap prodTypeProbMap_;
	/// <summary>
	/// Keyed by level, mapping an item-type count to its weight.
	/// </summary>
	private ELMap prodTypeCountMap_;

	/// <summary>
	/// Loads all three tables for the user's current level up front, so the getters reload one only
	/// if its map is still null.
	/// </summary>
	public SCOrderTemplateManager()
	{
		productProbMap_ = null;
		prodTypeProbMap_ = null;
		prodTypeCountMap_ = null;

		int curLvl = SCGameState.sharedGameState().getUser().getLevel();
		updateProductProbData(curLvl);
		updateProductTypeProbData(curLvl);
		updateProductTypeCountData(curLvl);
	}

	/// <summary>
	/// Builds the path as the 2_4_4 meta object's zip folder plus productProb and the level suffix,
	/// then loads it as a bundled text asset; the two methods below follow the same steps with
	/// itemTypeProb and itemCountProb.
	/// </summary>
	private void updateProductProbData(int level)
	{
		string jsonSuffix = SCUtil.getJsonSuffixByLevel(level);

		SCVGMetaJson objMeta = (SCVGMetaJson)VGObject.getObjectForKey("2_4_4");
		string resFolderPath = SCUtil.getResourceFolderPath(objMeta, kGResourceType.kGResourceTypeZip);

		string subPathOnServer = resFolderPath + "productProb" + jsonSuffix;

		string localPath = ELFileUtil.getBundledPathWithFile(subPathOnServer);

		string jsonStr = SCUtil.LoadTextAsset(localPath).text;
		populateProdProbInfo(jsonStr);
	}

	private void updateProductTypeProbData(int level)
	{
		string jsonSuffix = SCUtil.getJsonSuffixByLevel(level);

		SCVGMetaJson objMeta = (SCVGMetaJson)VGObject.getObjectForKey("2_4_3");
		string resFolderPath = SCUtil.getResourceFolderPath(objMeta, kGResourceType.kGResourceTypeZip);
		
		string subPathOnServer = resFolderPath + "itemTypeProb" + jsonSuffix;

		string localPath = ELFileUtil.getBundledPathWithFile(subPathOnServer);

		string jsonStr = SCUtil.LoadTextAsset(localPath).text;
		populateProdTypeProbInfo(jsonStr);
	}

	private void updateProductTypeCountData(int level)
	{
		string jsonSuffix = SCUtil.getJsonSuffixByLevel(level);

		SCVGMetaJson objMeta = (SCVGMetaJson)VGObject.getObjectForKey("2_4_2");
		string resFolderPath = SCUtil.getResourceFolderPath(objMeta, kGResourceType.kGResourceTypeZip);
		
		string subPathOnServer = resFolderPath + "itemCountProb" + jsonSuffix;		
		
		string localPath = ELFileUtil.getBundledPathWithFile(subPathOnServer);
		
		string jsonStr = SCUtil.LoadTextAsset(localPath).text;
		populateProdTypeCountInfo(jsonStr);
	}

	private void updatePresetOrdersData(int level)
	{
	}
	
	private void populateProdProbInfo(string json)
	{
		// The parsed map is stored as returned; a null result makes the matching getter retry the
		// load on its next call.
		productProbMap_ = ELJsonUtil.createELMapFromString(json);
	}
	
	private void populateProdTypeProbInfo(string json)
	{
		prodTypeProbMap_ = ELJsonUtil.createELMapFromString(json);
	}
	
	private void populateProdTypeCountInfo(string json)
	{
		prodTypeCountMap_ = ELJsonUtil.createELMapFromString(json);
	}
	
	private ELMap getProdProbInfoForLevel(int level)
	{
		// Caching it for a level - Very important
		string levelKey = level.ToString();
		// Only a null map triggers a reload, using this level's suffix; once loaded, the map is
		// reused for any later level, and the level only selects the entry inside it.
		if(productProbMap_ == null)
		{
			updateProductProbData(level);
		}
		
		if(productProbMap_ == null)
		{
			return null;
		}
		
		ELMap levelMap = (ELMap)(productProbMap_.getValueForKey(levelKey));
		return levelMap;
	}
	
	private ELMap getProdTypeProbInfoForLevel(int level)
	{
		// Caching it for a level - Very important
		string levelKey = level.ToString();
		if(prodTypeProbMap_ == null)
		{
			updateProductTypeProbData(level);
		}
		
		if(prodTypeProbMap_ == null)
		{
			return null;
		}
		
		ELMap levelMap = (ELMap)(prodTypeProbMap_.getValueForKey(levelKey));
		return levelMap;
	}
	
	private ELMap getProdTypeCountInfoForLevel(int level)
	{	
		// Caching it for a level - Very important
		string levelKey = level.ToString();
		if(prodTypeCountMap_ == null)
		{
			updateProductTypeCountData(level);
		}
		
		if(prodTypeCountMap_ == null)
		{
			return null;
		}
		
		ELMap typeCountMap = (ELMap)(prodTypeCountMap_.getValueForKey(levelKey));
		return typeCountMap;
	}
	
	/// <summary>
	/// Draws how many item types an order gets from the level's count table, e.g. {1:0.5, 2:0.3,
	/// 3:0.2} yields 1, 2 or 3. An empty draw returns 0, and int.Parse throws if the drawn key is
	/// not an integer.
	/// </summary>
	public int getRandomProdTypeCountForLevel(int level)
	{
		// Get the different probabilities of item counts for the current level
		ELMap typeCountMap = getProdTypeCountInfoForLevel(level);
		// Using these probabilities, get a random product type count
		string randomProdTypeCount = getRandomKeyFromMap(typeCountMap, false);
		if(randomProdTypeCount.CompareTo(string.Empty) != 0)
		{
			return int.Parse(randomProdTypeCount);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Builds a flat product-to-weight map for one type of the level's table, or null when the
	/// level, the type or its keys are missing.
	/// </summary>
	public ELMap getProdConstructedProbMapForLevelR(int level, string type)
	{
		// Get the product probs for the current level
		ELMap prodProbMap = getProdProbInfoForLevel(level);
		if(prodProbMap == null)
		{		
			return null;
		}
	
		// From the given input "type" - For GOOD, BETTER and BEST form the types array
		ELMap prodProbForType = (ELMap)(prodProbMap.getValueForKey(type));
		
		if(prodProbForType == null)
		{
			return null;
		}

		ELArray productKeys = prodProbForType.getAllKeysN();
		if(productKeys == null)
		{
			return null;
		}	

		ELMap prodProbMapForType = new ELMap();

		float bundledVersion = ELUtil.getBundledVersion();

		for(int index=0; index < productKeys.count(); index++)
		{
			string key = productKeys.getStringValueAtIndex(index, string.Empty);
			
			if(key.CompareTo(string.Empty) != 0)
			{
				VGProduct prod = (VGProduct)VGObject.getObjectForKey(key);
				
				// Products whose min/max version range excludes the bundled app version are left
				// out, so they cannot be drawn.
				bool exists = SCUtil.doVersionExistsBetween(bundledVersion, prod.getMinVersion(), prod.getMaxVersion());
				if(!exists)
				{
					continue;
				}
				
				ELMap tempProdMap = (ELMap)(prodProbForType.getValueForKey(key));
				// Keeps only each product's prob, e.g. {p1:{prob:0.4, count_range:{...}}} becomes
				// {p1:0.4}; a missing prob reads as 0.
				double prob = tempProdMap.getDoubleValueForKey("prob", 0);				
				ELDouble probVal = new ELDouble(prob);
				
				prodProbMapForType.setKeyValue(key, probVal);
			}
		}
		
		productKeys = null;
	
		return prodProbMapForType;
	}
	
	
	/// <summary>
	/// Flattens the level's type table into one weighted map: MINE and maker entries contribute
	/// their nested keys, and all other entries contribute their own weight.
	/// </summary>
	public ELMap getProdTypeConstructedProbMapForLevelR(int level, bool filterRequired)
	{
		// Get the product type probabilities for the current level
		ELMap prodTypeProbMap = getProdTypeProbInfoForLevel(level);
		if(prodTypeProbMap == null)
		{		
			return null;
		}
	
		ELArray typeKeys = prodTypeProbMap.getAllKeysN();
		if(typeKeys == null)
		{
			return null;
		}	
		
		ELMap prodTypeProbMapForType = new ELMap();

		for(int index=0; index < typeKeys.count(); index++)
		{
			string key = typeKeys.getStringValueAtIndex(index, string.Empty);
			
			if(key.CompareTo(string.Empty) != 0)
			{
				// The mine check must come first, because isMakerKey is also true for MINE and for
				// any other key except ANIMALS, CROPS and TREES.
				if(isMineKey(key))
				{
					ELMap technologyProbMap = (ELMap)(prodTypeProbMap.getValueForKey(key));
					
					ELArray technologyKeys = technologyProbMap.getAllKeysN();
					
					if(technologyKeys == null)
					{
						continue;
					}
					
					for(int indexz=0; indexz < technologyKeys.count(); indexz++)
					{
						string technologyKey = technologyKeys.getStringValueAtIndex(indexz, string.Empty);
						
						if(technologyKey.CompareTo(string.Empty) != 0)
						{
							double prob = technologyProbMap.getDoubleValueForKey(technologyKey, 0);						
							ELDouble probVal = new ELDouble(prob);								
							prodTypeProbMapForType.setKeyValue(technologyKey, probVal);																						
						}
					}				
				}
				else if(isMakerKey(key))
				{
					ELMap makeProdTypeMap = (ELMap)(prodTypeProbMap.getValueForKey(key));
					ELArray itemMakeProdKeys = makeProdTypeMap.getAllKeysN();
					
					if(itemMakeProdKeys == null)
					{
						continue;
					}
					
					ELArray availableItemMakeProdKeys = null;
					
					// With filterRequired, a nested maker key is kept only if the current farm
					// owns at least one of that maker.
					if(filterRequired)
					{
						availableItemMakeProdKeys = filterUnavailableObjectsR(itemMakeProdKeys);
					}
					else
					{
						availableItemMakeProdKeys = itemMakeProdKeys;
					}
					
					if(availableItemMakeProdKeys == null)
					{
						continue;
					}
					
					for(int indexz=0; indexz < availableItemMakeProdKeys.count(); indexz++)
					{
						string itemMakeProdKey = availableItemMakeProdKeys.getStringValueAtIndex(indexz, string.Empty);
						
						if(itemMakeProdKey.CompareTo(string.Empty) != 0)
						{
							double prob = makeProdTypeMap.getDoubleValueForKey(itemMakeProdKey, 0);						
							ELDouble probVal = new ELDouble(prob);							
							prodTypeProbMapForType.setKeyValue(itemMakeProdKey, probVal);																						
						}
					}
				}
				else
				{
					// Only keys whose chopped form is ANIMALS, CROPS or TREES reach here, each
					// keeping its own weight.
					double prob = prodTypeProbMap.getDoubleValueForKey(key, 0);						
					ELDouble probVal = new ELDouble(prob);							
					prodTypeProbMapForType.setKeyValue(key, probVal);							
				}			
			}
		}
		
		return prodTypeProbMapForType;
	}
	
	
	/// <summary>
	/// Draws a product key from probabilityMap, then reads that product's count_range entry for
	/// count from the level's type table and picks a quantity between its min and max. Example:
	/// count 2 with count_range {2:{min:3, max:5}} returns {key: getRandomNumberInRange(3, 5)}. Any
	/// missing step returns null.
	/// </summary>
	public ELMap getRandomProdForLevelAndTypeR(int level, string type, int count, ELMap probabilityMap)
	{
		// From the level probabilities --- Generate a random product key for type
		ELMap prodProbMap = getProdProbInfoForLevel(level);
		if(prodProbMap == null)
		{		
			return null;
		}
		
		ELMap prodProbForType = (ELMap)(prodProbMap.getValueForKey(type));
		
		if(prodProbForType == null)
		{
			return null;
		}

		// Get a key with prob from the probMap we generated.
		string key = getRandomKeyFromMap(probabilityMap, false);
		if(key.Equals(string.Empty))
		{
			return null;
		}
		  
		// key is the prodKey
		// Get the count range object for the count and type
	    string countRangeKey = count.ToString();
 
		ELMap tempMap = ((ELMap)(prodProbForType.getValueForKey(key)));
		if (tempMap== null)
		return null;
		
		ELMap countRangeForProd = (ELMap)(tempMap.getValueForKey("count_range"));
		
		// With the count range key - generate a value between this range using min and max keys
		// Return this value map -- {key, int(value)}
		if(countRangeForProd == null)
		{
			return null;
		}
		
		ELMap countMap = (ELMap)(countRangeForProd.getValueForKey(countRangeKey));
		
		if(countMap == null)
		{
			return null;
		}
		// A missing min or max reads as 0.
		int countMin = countMap.getIntValueForKey("min", 0);
		int countMax = countMap.getIntValueForKey("max", 0);
		
		int countItemsInRange = SCUtil.getRandomNumberInRange(countMin, countMax);
		
		ELMap finalReturn = new ELMap();
		
		finalReturn.setKeyValue(key, new ELInt(countItemsInRange));
		
		return finalReturn;
	}	
	
	/// <summary>
	/// Compares the key after getChoppedStringByString; anything other than ANIMALS, CROPS and
	/// TREES counts as a maker.
	/// </summary>
	public bool isMakerKey(string key)
	{
		string chopppedKey = SCUtil.getChoppedStringByString(key);
		
		if(chopppedKey.Equals("ANIMALS") || chopppedKey.Equals("CROPS") || chopppedKey.Equals("TREES"))
		{
			return false;
		}
		
		return true;
	}
	
	public bool isMineKey(string key)
	{
		string chopppedKey = SCUtil.getChoppedStringByString(key);
		
		return chopppedKey.Equals("MINE");
	}

	/// <summary>
	/// Draws a uniform index from 0 to count-1 by giving every index weight 1: count 3 builds {0:1,
	/// 1:1, 2:1} with total 3.
	/// </summary>
	public int getRandomKeyForArrayCount(int count)
	{
		ELMap probMap = new ELMap();

		int j = 0;
		int totalProb = 0;
		for(int index=0; index < count; index++)
		{
			ELInt probVal = new ELInt(1);
			totalProb = totalProb + probVal.getValue();

			probMap.setKeyValue(j.ToString(), probVal);
			j = j + 1;
		}

		string key = SCUtil.getByProbability(probMap, totalProb);		

		probMap = null;

		return int.Parse(key);
	}

	/// <summary>
	/// Returns an empty string for a null or empty map. Otherwise the keys are optionally filtered,
	/// shuffled and re-weighted into queryMap with totalWeight as the sum of their weights, so the
	/// weights need not add up to 1. For example, {a:2, b:1} passes a total of 3 to
	/// getByProbability.
	/// </summary>
	public string getRandomKeyFromMap(ELMap probMap, bool filterRequired)
	{
		if((probMap == null) || (probMap.count() <= 0))
		{
			return string.Empty;
		}
		
		ELArray keys = probMap.getAllKeysN();
		
		if(keys == null)
		{
			return string.Empty;
		}
		
		ELArray availableProductKeys = null;
		
		if(filterRequired)
		{
			availableProductKeys = filterUnavailableObjectsR(keys);
			keys = null;
		}
		else
		{
			availableProductKeys = keys;
		}

		if(availableProductKeys == null)
		{
			return string.Empty;
		}

		// Shuffling logic
		SCUtil.shuffleArray(availableProductKeys);
		
		ELMap queryMap = new ELMap();
		double totalWeight = 0;
		string queryString = string.Empty;
		for(int index=0; index < availableProductKeys.count(); index++)
		{
			string key = availableProductKeys.getStringValueAtIndex(index, string.Empty);
			
			if(key.CompareTo(string.Empty) != 0)
			{ 
				double prob = (double)(probMap.getDoubleValueForKey(key, 0));
				// queryString is built only for the log line below.
				queryString = queryString + key + prob.ToString();
				
				ELDouble probVal = new ELDouble(prob);				
				totalWeight = totalWeight + probVal.getValue();
				queryMap.setKeyValue(key, probVal);
			}
		}              

		SC.Log("Q-A Log --- Input Map : " + queryString);
		string mKey = SCUtil.getByProbability(queryMap, totalWeight);
		
		SC.Log("Q-A Log --- Result Key : " + mKey);
		
		availableProductKeys = null;
		queryMap = null;
		
		return mKey;
	}
	
	/// <summary>
	/// Non-maker keys, including empty ones, are kept unchanged; a maker key is kept only when the
	/// current farm's maker count for its chopped key is above 0.
	/// </summary>
	public ELArray filterUnavailableObjectsR(ELArray keys)
	{
		SCFarm currentFarm = SCGameState.sharedGameState().getFarmManager().getCurrentFarm();
		
		ELArray filteredArray = new ELArray();
		
		for(int index=0; index < keys.count(); index++)
		{
			string key = keys.getStringValueAtIndex(index, string.Empty);
				
			if((key != string.Empty)&&(isMakerKey(key)))
			{
				// Check if the maker is available on the farm. If so, add it else skip it
				string chopppedStoreKey = SCUtil.getChoppedStringByString(key);
				int count = currentFarm.getStoreItemCount(chopppedStoreKey, sc_kObjectType.sc_kObjectTypeMaker);
				
				if(count > 0)
				{
					filteredArray.addValue(new ELString(key));
				}
			}
			else
			{
				filteredArray.addValue(new ELString(key));
			}
		}
		
		return filteredArray;
	}
}
