/*
 * Supplies fixed orders from a preset orders JSON file keyed by level and then order number. The
 * file is read lazily on first lookup. getPresetOrderNumberKey advances the user's stored order
 * index and wraps back to order 1 when the next number has no entry. getPresetOrderForOrderNumber
 * turns that order's map into an SCOrdersModel with its items, coins and XP.
 */
using System;

public class SCPresetTruckOrdersManager : ELObject
{
	/// <summary>
	/// Loaded on first lookup by getPresetOrdersInfoForLevel; null until then, or if parsing fails.
	/// </summary>
	private ELMap presetOrdersMap_;

	public SCPresetTruckOrdersManager()
	{
	}

	/////////////////////////    Preset Orders Methods Start    //////////////////////

	private void updatePresetOrdersData()
	{
		SCVGMetaJson objMeta = (SCVGMetaJson)VGObject.getObjectForKey("2_4_11");
		string resFolderPath = SCUtil.getResourceFolderPath(objMeta, kGResourceType.kGResourceTypeZip);

		string subPathOnServer = resFolderPath + "presetOrders.json";
		string localPath = ELFileUtil.getBundledPathWithFile(subPathOnServer);

		// Read from a file under the application's Resources folder using the bundled sub-path,
		// rather than through a text-asset load.
		string jsonStr = ELFileUtil.getStringFromFile(UnityEngine.Application.dataPath + "/Resources/" + localPath);
		populatePresetOrdersInfo(jsonStr);
	}

	private void populatePresetOrdersInfo(string json)
	{
		presetOrdersMap_ = ELJsonUtil.createELMapFromString(json);
	}

	private ELMap getPresetOrdersInfoForLevel(int level)
	{
		if(presetOrdersMap_ == null)
		{
			updatePresetOrdersData();
		}
		
		if(presetOrdersMap_ == null)
		{
			return null;
		}
		
		ELMap levelMap = (ELMap)(presetOrdersMap_.getValueForKey(level.ToString()));
		return levelMap;
	}

	private ELMap getPresetOrderMapForOrderNumber(string numberKey)
	{	
		// Always reads the user's current level, so order numbers refer to that level's presets.
		int curLvl = SCGameState.sharedGameState().getUser().getLevel();
		ELMap levelMap = getPresetOrdersInfoForLevel(curLvl);
		
		if(levelMap == null)
		{
			return null;
		}
		 
		ELMap orderMap = (ELMap)(levelMap.getValueForKey(numberKey));
		return orderMap;
	}

	/// <summary>
	/// Returns null when xp or coins is 0 or missing, when order_items is absent or empty, or when
	/// no item has a nonzero count; items with a zero count are skipped.
	/// </summary>
	private SCOrdersModel generateOrderModelFromPresetOrderMap(ELMap orderMap)
	{
		if(orderMap == null)
		{
			return null;
		}

		string client = orderMap.getStringValueForKey("client", string.Empty);

		int xps = orderMap.getIntValueForKey("xp", 0);
		if(xps == 0)
		{
			return null;
		}
		
		int coins = orderMap.getIntValueForKey("coins", 0);
		if(coins == 0)
		{
			return null;
		}
		
		ELMap prodMap = (ELMap)(orderMap.getValueForKey("order_items"));
		
		if((prodMap == null) || (prodMap.count() <= 0))
		{
			return null;
		}
		
		ELArray keys = prodMap.getAllKeysN();
		
		int count = keys.count();
		ELArray orderItems = new ELArray();		
		
		for(int i=0; i< count; i++)
		{
			string prodKey = keys.getStringValueAtIndex(i, string.Empty);
			
			if(prodKey.CompareTo(string.Empty) == 0)
			{
				continue;
			}
			
			string prodId = prodKey;
			int prodTotalCount = prodMap.getIntValueForKey(prodKey, 0);
			
			if(prodTotalCount == 0)
			{
				continue;
			}
			
			SCOrderItemModel orderItemModel = new SCOrderItemModel(prodId, prodTotalCount);
			orderItems.addValue(orderItemModel);
			orderItemModel = null;
		}
		
		keys = null;
		
		if(orderItems.count() <= 0)
		{
			orderItems = null;
			return null;
		}
			
		SCOrdersModel orderModel = new SCOrdersModel();
		orderModel.setClientMetaId(string.Empty);
		orderModel.setOrderName(" "); // Don't remove any data for the name
		orderModel.setCoins(coins);
		orderModel.setXPs(xps);
		orderModel.setOrderItems(orderItems);
		
		// A non-empty client replaces both the empty client id and the placeholder name.
		if(client.CompareTo(string.Empty) != 0)
		{
			orderModel.setClientMetaId(client);
			orderModel.setOrderName(client);
		}
		orderItems = null;
		
		return orderModel;
	}

	public SCOrdersModel getPresetOrderForOrderNumber(string numberKey)
	{
		ELMap order = getPresetOrderMapForOrderNumber(numberKey);
		
		if(order == null)
		{
			return null;
		}
		
		return generateOrderModelFromPresetOrderMap(order);
	}

	public bool shouldGeneratePresetOrders()
	{
		int presetOrdersMaxLevel = SCGameConstants.sharedGameConstants().getPresetOrdersMaxLevel();
		int curLvl = SCGameState.sharedGameState().getUser().getLevel();
		// Preset orders apply from level 2 through the configured maximum, both inclusive.
		if(curLvl >= 2)
		{
			if(curLvl <= presetOrdersMaxLevel)
			{			
				return true;
			}
		}
		
		return false;
	}

	public string getPresetOrderNumberKey()
	{
		if(!shouldGeneratePresetOrders())
		{
			return string.Empty;
		}

		int curOrderIndex = SCGameState.sharedGameState().getUserStats().getOrderIndex();
		
		// Post-increment: the stored value is tested, then the next number is used. A stored 4 is
		// tested as 4 and order 5 is looked up; a stored -1 returns an empty key.
		if(curOrderIndex++ < 0)
		{
			return string.Empty;
		}

		ELMap order = getPresetOrderMapForOrderNumber(curOrderIndex.ToString());
		
		// Past the last preset for the level, numbering wraps to 1, and whichever number is found
		// is saved as the new order index.
		if(order == null)
		{
			curOrderIndex = 1;
			order = getPresetOrderMapForOrderNumber(curOrderIndex.ToString());
			if(order == null)
			{
				return string.Empty;
			}
		}

		SCGameState.sharedGameState().getUserStats().setOrderIndex(curOrderIndex);
		
		return curOrderIndex.ToString();
	}

	/////////////////////////    Preset Orders Methods End    //////////////////////
}
