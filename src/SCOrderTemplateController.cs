/*
 * Builds truck orders for the player's level. generateNewOrdersR returns nothing when the orders
 * map is missing or already full for the level; otherwise, for each requested order, it uses a
 * preset order when the preset manager gives a key and falls back to generateRandomOrder.
 * generateRandomOrder reads the level and impossible-order state from the shared game state. It
 * passes a product-type probability map, the client list and an item count to generateNewOrderR,
 * which picks a client, draws products and sums the rewards. getOrderMapR indexes a list of
 * finished orders by template number.
 */
using System;

public class SCOrderTemplateController
{
	private SCOrdersModel generateRandomOrder()
	{
		SCOrderTemplateManager sCOrderTemplateManager = new SCOrderTemplateManager();
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		int countOfImpossibleOrders = SCGameState.sharedGameState(true).getTruckOrderManager().getCountOfImpossibleOrders();
		int maxImpossibleOrdersCountForLevel = SCLevelManager.sharedSCLevelManager(true).getMaxImpossibleOrdersCountForLevel(level);
		// True once the count of impossible orders has reached the level's maximum: a maximum of 2
		// with 2 current impossible orders gives true, and 1 gives false. The flag is passed to
		// the template manager when it builds the product-type map.
		bool considerImposibleProducts = maxImpossibleOrdersCountForLevel <= countOfImpossibleOrders;
		ELMap prodTypeConstructedProbMapForLevelR = sCOrderTemplateManager.getProdTypeConstructedProbMapForLevelR(level, considerImposibleProducts);
		VGCategory category = VGObject.getCategory(2, 7);
		ELArray allValuesN = category.getItems().getAllValuesN();
		int randomProdTypeCountForLevel = sCOrderTemplateManager.getRandomProdTypeCountForLevel(level);
		return generateNewOrderR(sCOrderTemplateManager, allValuesN, randomProdTypeCountForLevel, prodTypeConstructedProbMapForLevelR, level);
	}

	/// <summary>
	/// Returns null, not an empty array, when there is no orders map or the map already holds at
	/// least the level's order limit. Only the current count is compared with the limit, and the
	/// loop then produces up to orderCount orders.
	/// </summary>
	public ELArray generateNewOrdersR(int orderCount)
	{
		ELMap ordersMap = SCGameState.sharedGameState(true).getTruckOrderManager().getOrdersMap();
		int currentOrderCount = ordersMap?.count() ?? 0;
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		int ordersCountForLevel = SCLevelManager.sharedSCLevelManager(true).getOrdersCountForLevel(level);
		if (ordersMap == null || ordersCountForLevel <= currentOrderCount)
		{
			return null;
		}
		SCPresetTruckOrdersManager sCPresetTruckOrdersManager = new SCPresetTruckOrdersManager();
		ELArray eLArray = new ELArray();
		for (int i = 0; i < orderCount; i++)
		{
			SCOrdersModel sCOrdersModel = null;
			bool isTutorial = false;
			bool tutorialDone = true;
			// A preset key is read on every pass. A non-empty key selects a preset order, and when
			// that lookup yields null the random generator is used instead.
			string presetOrderNumberKey = sCPresetTruckOrdersManager.getPresetOrderNumberKey();
			if (isTutorial && i == 0 && !tutorialDone)
			{
				sCOrdersModel = getDefaultOrderForTutorial();
			}
			else if (presetOrderNumberKey.CompareTo(string.Empty) != 0)
			{
				sCOrdersModel = sCPresetTruckOrdersManager.getPresetOrderForOrderNumber(presetOrderNumberKey);
			}
			if (sCOrdersModel == null)
			{
				sCOrdersModel = generateRandomOrder();
			}
			// A null random order is left out, so the array can hold fewer than orderCount orders.
			if (sCOrdersModel != null)
			{
				eLArray.addValue(sCOrdersModel);
			}
		}
		return eLArray;
	}

	/// <summary>
	/// Runs up to orderItemCount passes. Each pass draws a product type from prodTypeMap, then a
	/// product and its quantity within that type, and adds reward per unit times quantity to the
	/// totals. prodTypeMap is changed in place: each non-empty drawn type key is removed, so that
	/// key cannot be drawn again. A pass that finds no product map, no product or no meta object
	/// adds nothing, so the order can hold fewer items than asked.
	/// </summary>
	public SCOrdersModel generateNewOrderR(SCOrderTemplateManager tmpManager, ELArray orderClients, int orderItemCount, ELMap prodTypeMap, int userLevel)
	{
		SCVGOrderClient ramdomClientFromArray = getRamdomClientFromArray(tmpManager, orderClients);
		// Without a client, both multipliers stay at 1 and the name and meta id are empty.
		float xpMultiplier = (ramdomClientFromArray != null) ? ((float)ramdomClientFromArray.getXpMultiplier()) : 1f;
		float coinMultiplier = (ramdomClientFromArray != null) ? ((float)ramdomClientFromArray.getCoinMultiplier()) : 1f;
		string clientName = (ramdomClientFromArray != null) ? ramdomClientFromArray.getName() : string.Empty;
		string clientMetaId = (ramdomClientFromArray != null) ? ramdomClientFromArray.getKey() : string.Empty;
		SCOrdersModel sCOrdersModel = new SCOrdersModel();
		float totalXps = 0f;
		float totalCoins = 0f;
		ELArray orderItems = new ELArray();
		ELMap prodMapsByType = new ELMap();
		for (int i = 0; i < orderItemCount; i++)
		{
			string randomKeyFromMap = tmpManager.getRandomKeyFromMap(prodTypeMap, false);
			if (randomKeyFromMap.CompareTo(string.Empty) != 0)
			{
				prodTypeMap.deleteValueForKey(randomKeyFromMap);
			}
			// The drawn key is cut at "_" and the result names the type. Its product map is
			// fetched once per order and cached in prodMapsByType, so keys that cut to the same
			// type reuse it.
			string choppedStringByString = SCUtil.getChoppedStringByString(randomKeyFromMap, "_");
			ELMap prodMap = (ELMap)prodMapsByType.getValueForKey(choppedStringByString);
			if (prodMap == null)
			{
				prodMap = tmpManager.getProdConstructedProbMapForLevelR(userLevel, choppedStringByString);
				if (prodMap == null)
				{
					continue;
				}
				prodMapsByType.setKeyValue(choppedStringByString, prodMap);
			}
			ELMap randomProdForLevelAndTypeR = tmpManager.getRandomProdForLevelAndTypeR(userLevel, choppedStringByString, orderItemCount, prodMap);
			if (randomProdForLevelAndTypeR == null)
			{
				continue;
			}
			ELArray allKeysN = randomProdForLevelAndTypeR.getAllKeysN();
			if (allKeysN == null)
			{
				continue;
			}
			// Only the first key of the drawn map is used. The key is the product meta id and its
			// value is the quantity, which defaults to 0 when absent.
			string stringValueAtIndex = allKeysN.getStringValueAtIndex(0, string.Empty);
			int intValueForKey = randomProdForLevelAndTypeR.getIntValueForKey(stringValueAtIndex, 0);
			SCVGStorageOperationProduct sCVGStorageOperationProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(stringValueAtIndex);
			if (sCVGStorageOperationProduct == null)
			{
				continue;
			}
			// Removing the product from the cached type map stops a later pass of the same type
			// from drawing it again.
			prodMap.deleteValueForKey(stringValueAtIndex);
			int orderRewardXps = sCVGStorageOperationProduct.getOrderRewardXps();
			// A product paying 3 XP drawn with quantity 4 adds 12 to totalXps.
			totalXps += orderRewardXps * intValueForKey;
			totalCoins += sCVGStorageOperationProduct.getOrderRewardCoins() * intValueForKey;
			ELMap itemMap = new ELMap();
			itemMap.setKeyValue("meta_id", new ELString(stringValueAtIndex));
			itemMap.setKeyValue("count", randomProdForLevelAndTypeR.getValueForKey(stringValueAtIndex));
			SCOrderItemModel sCOrderItemModel = new SCOrderItemModel();
			sCOrderItemModel.populate(itemMap);
			orderItems.addValue(sCOrderItemModel);
		}
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		totalCoins *= coinMultiplier;
		totalXps *= xpMultiplier;
		// The multipliers apply to the sums, then adding 0.5 and truncating rounds half up for
		// non-negative totals. For example, 12 XP times 1.5 is 18.0, giving 18, and 7 coins times
		// 1.1 is 7.7, which becomes 8.2 and then 8.
		int coins = (int)(totalCoins + 0.5);
		int xps = (int)(totalXps + 0.5);
		// An order with items pays at least 1 coin and 1 XP even when rounding gives 0. An empty
		// order keeps the computed totals, and the case is only logged.
		if (orderItems != null && orderItems.count() > 0)
		{
			if (xps < 1)
			{
				xps = 1;
			}
			if (coins < 1)
			{
				coins = 1;
			}
		}
		else
		{
			SC.Log("order item is null");
		}
		sCOrdersModel.setCoins(coins);
		sCOrdersModel.setXPs(xps);
		sCOrdersModel.setOrderItems(orderItems);
		sCOrdersModel.setPublishTime(serverTime);
		sCOrdersModel.setClientId(clientName);
		sCOrdersModel.setOrderName(clientName);
		sCOrdersModel.setClientMetaId(clientMetaId);
		return sCOrdersModel;
	}

	/// <summary>
	/// Orders that share a template number overwrite each other, so the later one in the array
	/// wins. Null entries are skipped, and a null or empty array gives null.
	/// </summary>
	public ELMap getOrderMapR(ELArray orders)
	{
		if (orders == null || orders.count() <= 0)
		{
			return null;
		}
		ELMap eLMap = new ELMap();
		for (int i = 0; i < orders.count(); i++)
		{
			SCOrdersModel sCOrdersModel = (SCOrdersModel)orders.getValueAtIndex(i);
			if (sCOrdersModel != null)
			{
				eLMap.setKeyValue(sCOrdersModel.getTemplateNumber(), sCOrdersModel);
			}
		}
		return eLMap;
	}

	/// <summary>
	/// Builds a fixed single-item order with a quantity of 1, 3 coins, 2 XP, client id "1" and a
	/// localized client name. Unlike generated orders, it sets no client meta id.
	/// </summary>
	public SCOrdersModel getDefaultOrderForTutorial()
	{
		SCOrdersModel sCOrdersModel = new SCOrdersModel();
		ELArray eLArray = new ELArray();
		string productKey = "3_4_2";
		int count = 1;
		ELMap eLMap = new ELMap();
		eLMap.setKeyValue("count", new ELInt(count));
		eLMap.setKeyValue("meta_id", new ELString(productKey));
		SCOrderItemModel sCOrderItemModel = new SCOrderItemModel();
		sCOrderItemModel.populate(eLMap);
		eLArray.addValue(sCOrderItemModel);
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		string clientId = "1";
		string clientName = ELLocaleManager.EL_LOCAL_VALUE_CHAR("FIRST_ORDER_CLIENT_NAME");
		sCOrdersModel.setCoins(3);
		sCOrdersModel.setXPs(2);
		sCOrdersModel.setOrderItems(eLArray);
		sCOrdersModel.setPublishTime(serverTime);
		sCOrdersModel.setClientId(clientId);
		sCOrdersModel.setOrderName(clientName);
		return sCOrdersModel;
	}

	/// <summary>
	/// Clients whose key appears in the filled-position map are left out. Each remaining client
	/// gets weight 1.0, and the weights total availableCount, so the draw by ID string is uniform:
	/// with 3 free clients, each has a one-in-three chance. When none qualify, including when the
	/// filled map is null, the first client in the array is returned.
	/// </summary>
	public SCVGOrderClient getRamdomClientFromArray(SCOrderTemplateManager tmpManager, ELArray orderClients)
	{
		ELMap clientsById = new ELMap();
		ELMap probabilities = new ELMap();
		ELMap filledPosClientsMapR = SCGameState.sharedGameState(true).getTruckOrderManager().getFilledPosClientsMapR();
		int availableCount = 0;
		for (int i = 0; i < orderClients.count(); i++)
		{
			SCVGOrderClient sCVGOrderClient = (SCVGOrderClient)orderClients.getValueAtIndex(i);
			if (filledPosClientsMapR != null)
			{
				ELObject valueForKey = filledPosClientsMapR.getValueForKey(sCVGOrderClient.getKey());
				if (valueForKey == null)
				{
					availableCount++;
					ELDouble eLDouble = new ELDouble(1.0);
					clientsById.setKeyValue(sCVGOrderClient.getID().ToString(), sCVGOrderClient);
					probabilities.setKeyValue(sCVGOrderClient.getID().ToString(), eLDouble);
				}
			}
		}
		SCVGOrderClient selectedClient = null;
		SC.Log("Q-A Log --- {ORDER CLIENT CHECKING}");
		if (probabilities.count() > 0)
		{
			string byProbability = SCUtil.getByProbability(probabilities, (double)availableCount, false);
			selectedClient = (SCVGOrderClient)clientsById.getValueForKey(byProbability);
		}
		else
		{
			selectedClient = (SCVGOrderClient)orderClients.getValueAtIndex(0);
		}
		SC.Log("Q-A Log --- RESULT CLIENT %" + selectedClient.getName());
		return selectedClient;
	}
}
