/*
 * Keeps a board of customer orders in a map keyed by template number, plus a separate truck model
 * that carries the reward for a delivered order. Orders come either from server data through
 * loadArrayFromServer or from SCOrderTemplateController, and each one is placed in a numbered
 * board slot. New or replaced orders are queued with SCDeltaManager. shipOrder checks central
 * storage against an order's items, consumes them, posts the coins and XP through the truck model
 * and refreshes the board. setSCOrdersBoard must be called before deletePrevAndGenerateNew or a
 * successful shipOrder, because both call updateOrdersBoard, which uses the board without a null
 * check.
 */
using System;
using UnityEngine;

public class SCTruckOrderManager : ELObject
{
	public SCTruckOrderManager()
	{
		// Once an order has been generated or replaced here, its template number is set to its
		// slot position as text, so these keys also serve as slot keys.
		this.ordersMap_ = new ELMap();
		this.truckModel_ = null;
		this.selectedOrder_ = 0;
		this.ordersPopupRefrence = null;
	}

	public void addOrder(SCOrdersModel order)
	{
		this.ordersMap_.setKeyValue(order.getTemplateNumber(), order);
	}

	public ELMap getOrdersMap()
	{
		return this.ordersMap_;
	}

	public void setOrdersPopupRefrence(SCOrdersPopup ordersPopup)
	{
		this.ordersPopupRefrence = ordersPopup;
	}

	public SCOrdersPopup getOrdersPopupRefrence()
	{
		return this.ordersPopupRefrence;
	}

	public void makeLog(SCOrdersModel order, string eventId)
	{
		string templateNumber = order.getTemplateNumber();
		int coins = order.getCoins();
		string clientId = order.getClientId();
		int xPs = order.getXPs();
		ELArray orderItems = order.getOrderItems();
		if (orderItems != null)
		{
			ELArray loggedItems = new ELArray();
			int itemCount = orderItems.count();
			for (int i = 0; i < itemCount; i++)
			{
				ELMap itemLog = new ELMap();
				SCOrderItemModel orderItem = (SCOrderItemModel)orderItems.getValueAtIndex(i);
				string metaId = orderItem.getMetaId();
				itemLog.setKeyValue("product_id", new ELString(metaId));
				int count = orderItem.getCount();
				itemLog.setKeyValue("product_num", new ELInt(count));
				loggedItems.addValue(itemLog);
			}
			if (loggedItems != null && loggedItems.count() > 0)
			{
				loggedItems = null;
			}
		}
	}

	/// <summary>
	/// Keys read back as the empty string are skipped, and a null key array gives 0.
	/// </summary>
	public int getCountOfImpossibleOrders()
	{
		int impossibleCount = 0;
		ELArray orderKeys = this.ordersMap_.getAllKeysN();
		if (orderKeys == null)
		{
			return impossibleCount;
		}
		int keyCount = orderKeys.count();
		for (int i = 0; i < keyCount; i++)
		{
			string orderKey = orderKeys.getStringValueAtIndex(i, string.Empty);
			if (orderKey.CompareTo(string.Empty) != 0)
			{
				SCOrdersModel order = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
				if (order.isOrderImpossible())
				{
					impossibleCount++;
				}
			}
		}
		return impossibleCount;
	}

	/// <summary>
	/// Swaps the order under orderKey for one freshly generated order in the same slot and returns
	/// the new key, which is the slot number as text: an order at position 3 comes back keyed "3".
	/// If no order exists under orderKey, the board is refreshed and the key is returned unchanged.
	/// </summary>
	public string deletePrevAndGenerateNew(string orderKey, SCOrderItemMenuCell orderCell, bool isInstant = false)
	{
		SCOrdersModel oldOrder = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
		if (oldOrder != null)
		{
			int position = oldOrder.getPosition();
			string clientId = oldOrder.getClientId();
			// The old entry is removed before generation, so if generateNewOrdersR returns null
			// the slot is left empty and the method returns without refreshing the board.
			this.ordersMap_.deleteValueForKey(orderKey);
			SCOrderTemplateController templateController = new SCOrderTemplateController();
			ELArray newOrders = templateController.generateNewOrdersR(1);
			if (newOrders == null)
			{
				return orderKey;
			}
			SCOrdersModel newOrder = (SCOrdersModel)newOrders.getValueAtIndex(0);
			if (newOrder != null)
			{
				// An instant replacement is flagged as new and skips the publish time and speed-up
				// cost below.
				if (isInstant)
				{
					newOrder.setIsNewOrder(true);
				}
				newOrder.setPosition(position);
				newOrder.setClientId(clientId);
				orderKey = position.ToString();
				newOrder.setClientId(orderKey);
				newOrder.setTemplateNumber(orderKey);
				this.ordersMap_.setKeyValue(orderKey, newOrder);
				orderCell.setCoinsCount(newOrder.getCoins());
				orderCell.setXPsCount(newOrder.getXPs());
				if (!isInstant)
				{
					long serverTime = VGGameLoader.sharedInstance().getServerTime();
					int level = SCGameState.sharedGameState(true).getUser().getLevel();
					int orderDeleteTimeForLevel = SCLevelManager.sharedSCLevelManager(true).getOrderDeleteTimeForLevel(level);
					// Publish time is the server time plus the level's delete delay, so a server
					// time of 1000 and a delay of 300 give 1300.
					newOrder.setPublishTime(serverTime + orderDeleteTimeForLevel);
					int orderSpeedupCostForLevel = SCLevelManager.sharedSCLevelManager(true).getOrderSpeedupCostForLevel(level);
					newOrder.setSpeedUpCost(orderSpeedupCostForLevel);
				}
				SCDeltaManager.sharedDeltaManager(true).addObject(newOrder, sc_kObjectType.sc_kObjectTypeOrdersBoard);
			}
		}
		this.updateOrdersBoard();
		return orderKey;
	}

	/// <summary>
	/// Returns false at the first item whose stored count is below the required count. An order
	/// with no items counts as completed.
	/// </summary>
	public bool getIsOrderCompleted(SCOrdersModel order)
	{
		ELArray orderItems = order.getOrderItems();
		int itemCount = orderItems.count();
		bool result = true;
		for (int i = 0; i < itemCount; i++)
		{
			SCOrderItemModel orderItem = (SCOrderItemModel)orderItems.getValueAtIndex(i);
			int countForKey = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(orderItem.getMetaId());
			if (countForKey < orderItem.getCount())
			{
				result = false;
				break;
			}
		}
		return result;
	}

	public void speedupOrder(SCOrdersModel order)
	{
		SCDeltaManager.sharedDeltaManager(true).addObject(order, sc_kObjectType.sc_kObjectTypeOrdersBoard);
	}

	/// <summary>
	/// Ships the order that popup.selectedOrder names. When its items are in storage, they are
	/// consumed, the reward is posted and the truck animation runs; otherwise only the
	/// missing-items sound plays.
	/// </summary>
	public void shipOrder(SCOrdersPopup popup, SCOrderItemMenuCell orderCell, bool result)
	{
		SCOrdersModel order = (SCOrdersModel)this.ordersMap_.getValueForKey(popup.selectedOrder);
		if (order == null)
		{
			return;
		}
		ELArray orderItems = order.getOrderItems();
		int itemCount = orderItems.count();
		// Posting is stopped here and resumed at the end on both branches. The early return above
		// happens before posting is stopped, so it needs no resume.
		SCGameState.sharedGameState(true).stopPosting();
		ELMap requiredItems = new ELMap();
		for (int i = 0; i < itemCount; i++)
		{
			SCOrderItemModel orderItem = (SCOrderItemModel)orderItems.getValueAtIndex(i);
			ELInt requiredCount = new ELInt(orderItem.getCount());
			// If two items share a meta id, the later count overwrites the earlier one in this
			// map.
			requiredItems.setKeyValue(orderItem.getMetaId(), requiredCount);
		}
		SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
		SCResourceChecker resourceChecker = new SCResourceChecker(popup);
		bool hasItems = resourceChecker.checkResourcesAvailablity(requiredItems, "default_msg", result);
		// The truck delay is 0.3 seconds plus 0.5 per item, plus 0.2, then scaled by 0.75: two
		// items give (0.3 + 1.0 + 0.2) × 0.75 = 1.125 seconds.
		float deliveryDelay = 0.3f;
		if (hasItems)
		{
			for (int j = 0; j < itemCount; j++)
			{
				SCOrderItemModel shippedItem = (SCOrderItemModel)orderItems.getValueAtIndex(j);
				Vector2 dropPosition = SCOrderTruck.sharedInstance().getUIDropPositionForShop();
				// Each item's drop point is moved 50 units further up in y than the one before it,
				// so consumed items do not overlap on screen.
				dropPosition = new Vector2(dropPosition.x, dropPosition.y + j * 50);
				SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(shippedItem.getMetaId(), shippedItem.getCount(), dropPosition);
				deliveryDelay += 0.5f;
			}
			deliveryDelay += 0.2f;
			deliveryDelay *= 0.75f;
			SCOrdersModel shippedOrder = (SCOrdersModel)this.ordersMap_.getValueForKey(popup.selectedOrder);
			int coins = shippedOrder.getCoins();
			// The multiplier method returns 1, so the coins posted equal the order's coins.
			int coinsMultiplier = this.getCoinsMultiplierAndUpdateEventPointsForEvent();
			coins *= coinsMultiplier;
			this.postDeliveredOrderToServer(coins, shippedOrder.getXPs(), "1");
			SC.Log(string.Concat(new object[]
			{
				"SCOrderTruck SCTruckOrderManager::shipOrder: coins : ",
				shippedOrder.getCoins(),
				" xps : ",
				shippedOrder.getXPs(),
				" popupselected order: ",
				popup.selectedOrder
			}));
			SCOrderTruck.sharedInstance().deliverOrder(deliveryDelay);
			this.updateOrdersBoard();
			SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
			bool orderBoardTapDone = tutorialManager.isDone(kTutorialStep.kTutorialOrderBoardTapAction);
			if (!orderBoardTapDone)
			{
				tutorialManager.setDone(kTutorialStep.kTutorialOrderBoardTapAction, 1.5f);
			}
			// The popup is told to show a new order before it is removed as the current popup.
			popup.newOrder();
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
			SoundManager.sharedSoundManager(true).playOrderFilledEffect();
		}
		else
		{
			SoundManager.sharedSoundManager(true).playOrderItemsMissingEffect();
		}
		SCGameState.sharedGameState(true).resumePosting();
	}

	/// <summary>
	/// Always builds a new truck model and returns whatever its populate call reports.
	/// </summary>
	public bool populateTruckOrder(ELMap aMap)
	{
		if (this.truckModel_ != null)
		{
			this.truckModel_ = null;
		}
		this.truckModel_ = new SCOrdersTruckModel();
		SC.Log("SCOrderTruck SCTruckOrderManager::populateTruckOrder()");
		return this.truckModel_.populate(aMap);
	}

	public SCOrdersTruckModel getTruckOrder()
	{
		return this.truckModel_;
	}

	/// <summary>
	/// Reuses the current truck model, or creates one if none exists, overwrites its coins, XP and
	/// client id, and queues it as a truck object. shipOrder passes "1" as the client id.
	/// </summary>
	public void postDeliveredOrderToServer(int coins, int xps, string cid)
	{
		if (this.truckModel_ == null)
		{
			this.truckModel_ = new SCOrdersTruckModel();
		}
		this.truckModel_.setCoins(coins);
		this.truckModel_.setXPs(xps);
		this.truckModel_.setClientId(cid);
		SCDeltaManager.sharedDeltaManager(true).addObject(this.truckModel_, sc_kObjectType.sc_kObjectTypeTruck);
	}

	public void setSelectedOrder(int order)
	{
		this.selectedOrder_ = order;
	}

	/// <summary>
	/// Stored values of zero or less are clamped to 1 and saved back, so later reads also return 1.
	/// </summary>
	public int getSelectedOrder()
	{
		if (this.selectedOrder_ <= 0)
		{
			this.selectedOrder_ = 1;
		}
		return this.selectedOrder_;
	}

	public void handleResponse(VGRequestHandler aRequestHandler, int astatusCode, sc_kOrderOperationType opsType)
	{
	}

	/// <summary>
	/// Returns false only when the array is null. Entries that fail to populate are dropped. Each
	/// accepted order's slot is recorded in filledPositions so that the optional top-up does not
	/// place new orders in those slots.
	/// </summary>
	public bool loadArrayFromServer(ELArray orders, bool addNewOrders)
	{
		if (orders == null)
		{
			return false;
		}
		int orderCount = orders.count();
		ELMap filledPositions = new ELMap();
		for (int i = 0; i < orderCount; i++)
		{
			ELMap orderData = (ELMap)orders.getValueAtIndex(i);
			SCOrdersModel order = new SCOrdersModel();
			bool isPopulated = order.populate(orderData);
			if (isPopulated)
			{
				this.ordersMap_.setKeyValue(order.getTemplateNumber(), order);
				string positionKey = order.getPosition().ToString();
				ELInt position = new ELInt(order.getPosition());
				filledPositions.setKeyValue(positionKey, position);
			}
			else
			{
				order = null;
			}
		}
		if (addNewOrders)
		{
			this.addOrderToMapIfAvailable(filledPositions);
		}
		return true;
	}

	public void setSCOrdersBoard(SCOrdersBoard board)
	{
		this.scordersBoard_ = board;
	}

	public SCOrdersBoard getSCOrdersBoard()
	{
		return this.scordersBoard_;
	}

	public void updateOrdersBoard()
	{
		this.scordersBoard_.scheduleRefresh(0.5f);
	}

	/// <summary>
	/// Tops the board up toward the level's order count. With 6 slots and 4 orders, 2 are
	/// generated. A null or empty fill map forces 2 whatever the level allows.
	/// </summary>
	public void addOrderToMapIfAvailable(ELMap fillPosMap)
	{
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		int ordersCountForLevel = SCLevelManager.sharedSCLevelManager(true).getOrdersCountForLevel(level);
		int newOrderCount = ordersCountForLevel - this.ordersMap_.count();
		if (fillPosMap == null || fillPosMap.count() < 1)
		{
			newOrderCount = 2;
		}
		bool tutorialActive = SCGameState.sharedGameState(true).getTutorialManager().isTutorialActive();
		// While a tutorial is active, only one order is generated, and only when no slot is
		// filled. Otherwise the method adds nothing.
		if (tutorialActive)
		{
			if (fillPosMap == null || fillPosMap.count() < 1)
			{
				newOrderCount = 1;
			}
			else
			{
				return;
			}
		}
		if (newOrderCount > 0)
		{
			SCOrderTemplateController templateController = new SCOrderTemplateController();
			ELArray newOrders = templateController.generateNewOrdersR(newOrderCount);
			if (newOrders == null)
			{
				return;
			}
			for (int i = 0; i < newOrderCount; i++)
			{
				SCOrdersModel newOrder = (SCOrdersModel)newOrders.getValueAtIndex(i);
				if (newOrder != null)
				{
					// Generated orders with no XP are skipped, so fewer than newOrderCount orders may be
					// added.
					if (newOrder.getXPs() > 0)
					{
						// Falls back to sequential slots 1..newOrderCount only when the map is empty or
						// there is no filled-position map. Otherwise the first free slot is taken.
						int position = i + 1;
						if (this.ordersMap_.count() != 0 && fillPosMap != null)
						{
							position = this.getAvailablePosition(fillPosMap, ordersCountForLevel);
						}
						string positionKey = position.ToString();
						// Marking the slot as filled keeps the next getAvailablePosition call in
						// this loop from returning the same slot.
						if (fillPosMap != null)
						{
							fillPosMap.setKeyValue(positionKey, new ELInt(position));
						}
						newOrder.setClientId(positionKey);
						newOrder.setPosition(position);
						newOrder.setTemplateNumber(positionKey);
						this.makeLog(newOrder, "ORDERADDNEW");
						SCDeltaManager.sharedDeltaManager(true).addObject(newOrder, sc_kObjectType.sc_kObjectTypeOrdersBoard);
						this.ordersMap_.setKeyValue(newOrder.getTemplateNumber(), newOrder);
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects the distinct non-empty client meta ids in use, each stored under itself. Returns
	/// null rather than an empty map when the key array is null.
	/// </summary>
	public ELMap getFilledPosClientsMapR()
	{
		ELMap clients = new ELMap();
		ELArray orderKeys = this.ordersMap_.getAllKeysN();
		if (orderKeys == null)
		{
			return null;
		}
		for (int i = 0; i < orderKeys.count(); i++)
		{
			string orderKey = orderKeys.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel order = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
			string clientMetaId = order.getClientMetaId();
			if (clientMetaId.CompareTo(string.Empty) != 0)
			{
				ELString clientValue = new ELString(clientMetaId);
				clients.setKeyValue(clientMetaId, clientValue);
			}
		}
		return clients;
	}

	/// <summary>
	/// Maps each order's slot number, as text, to the same number. Returns null when the key array
	/// is null, unlike the empty map built for an empty board.
	/// </summary>
	public ELMap getFilledPosMapR()
	{
		ELMap filledPositions = new ELMap();
		ELArray orderKeys = this.ordersMap_.getAllKeysN();
		if (orderKeys == null)
		{
			return null;
		}
		int orderCount = orderKeys.count();
		for (int i = 0; i < orderCount; i++)
		{
			string orderKey = orderKeys.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel order = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
			ELInt position = new ELInt(order.getPosition());
			string positionKey = order.getPosition().ToString();
			filledPositions.setKeyValue(positionKey, position);
		}
		return filledPositions;
	}

	/// <summary>
	/// Scans slots 1 through totalPos and claims the first one whose key reads false, writing it
	/// into fillPosMap. With slots "1" and "2" filled and totalPos 4, it returns 3. It returns 0
	/// when every slot is filled or the map is null.
	/// </summary>
	public int getAvailablePosition(ELMap fillPosMap, int totalPos)
	{
		for (int i = 1; i <= totalPos; i++)
		{
			string positionKey = i.ToString();
			if (fillPosMap != null && !fillPosMap.getBoolValueForKey(positionKey, 0L))
			{
				ELInt position = new ELInt(i);
				fillPosMap.setKeyValue(positionKey, position);
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Queues each non-null order as an orders-board object. Null or empty input does nothing.
	/// </summary>
	public void saveOrders(ELArray newOrders)
	{
		if (newOrders == null || newOrders.count() < 1)
		{
			return;
		}
		for (int i = 0; i < newOrders.count(); i++)
		{
			SCOrdersModel order = (SCOrdersModel)newOrders.getValueAtIndex(i);
			if (order != null)
			{
				SCDeltaManager.sharedDeltaManager(true).addObject(order, sc_kObjectType.sc_kObjectTypeOrdersBoard);
			}
		}
	}

	/// <summary>
	/// Returns null only when the map is null. A board with no keys gives an empty array, and each
	/// order present contributes its log map.
	/// </summary>
	public ELArray getOrdersJsonR()
	{
		if (this.ordersMap_ == null)
		{
			return null;
		}
		ELArray ordersJson = new ELArray();
		ELArray orderKeys = this.ordersMap_.getAllKeysN();
		if (orderKeys == null || orderKeys.count() <= 0)
		{
			return ordersJson;
		}
		for (int i = 0; i < orderKeys.count(); i++)
		{
			string orderKey = orderKeys.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel order = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
			if (order != null)
			{
				ELMap logMapR = order.getLogMapR();
				ordersJson.addValue(logMapR);
			}
		}
		return ordersJson;
	}

	public int getCoinsMultiplierAndUpdateEventPointsForEvent()
	{
		int multiplier = 1;
		return multiplier;
	}

	public void playEventPointBrazierEffectForEventPoints(int eventPoints)
	{
		Vector2 positionAtGridPoint = SCSettings.GetPositionAtGridPoint(this.truckPosition);
	}

	private ELMap ordersMap_;

	private int selectedOrder_;

	private SCOrdersBoard scordersBoard_;

	private SCOrdersTruckModel truckModel_;

	private SCOrdersPopup ordersPopupRefrence;

	/// <summary>
	/// A fixed grid point that the event-point effect converts to a screen position.
	/// </summary>
	private GridPoint truckPosition = new GridPoint(19, 14);
}
