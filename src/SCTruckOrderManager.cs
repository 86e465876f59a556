using System;
using UnityEngine;

/// <summary>
/// Keeps the open delivery orders keyed by template number, which equals the board position as a
/// string for orders placed here, and queues each change to the delta manager for the server.
/// </summary>
public class SCTruckOrderManager : ELObject
{
	public SCTruckOrderManager()
	{
		this.ordersMap_ = new ELMap();
		this.truckModel_ = null;
		this.selectedOrder_ = 0;
		this.ordersPopupRefrence = null;
	}

	public void addOrder(SCOrdersModel outputModel)
	{
		this.ordersMap_.setKeyValue(outputModel.getTemplateNumber(), outputModel);
		outputModel = null;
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
			ELArray elarray = new ELArray();
			int num = orderItems.count();
			for (int i = 0; i < num; i++)
			{
				ELMap elmap = new ELMap();
				SCOrderItemModel scorderItemModel = (SCOrderItemModel)orderItems.getValueAtIndex(i);
				string metaId = scorderItemModel.getMetaId();
				elmap.setKeyValue("product_id", new ELString(metaId));
				int count = scorderItemModel.getCount();
				elmap.setKeyValue("product_num", new ELInt(count));
				elarray.addValue(elmap);
			}
			if (elarray != null && elarray.count() > 0)
			{
				elarray = null;
			}
		}
	}

	public int getCountOfImpossibleOrders()
	{
		int num = 0;
		ELArray elarray = this.ordersMap_.getAllKeysN();
		if (elarray == null)
		{
			return num;
		}
		int num2 = elarray.count();
		for (int i = 0; i < num2; i++)
		{
			string stringValueAtIndex = elarray.getStringValueAtIndex(i, string.Empty);
			if (stringValueAtIndex.CompareTo(string.Empty) != 0)
			{
				SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(stringValueAtIndex);
				if (scordersModel.isOrderImpossible())
				{
					num++;
				}
			}
		}
		elarray = null;
		return num;
	}

	/// <summary>
	/// Swaps the order at orderKey for one freshly generated order in the same board position. If
	/// the key is missing or generation returns null, the key comes back unchanged and the slot
	/// stays empty. When the key is missing, the board is still refreshed.
	/// </summary>
	public string deletePrevAndGenerateNew(string orderKey, SCOrderItemMenuCell orderCell, bool isInstant = false)
	{
		SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(orderKey);
		if (scordersModel != null)
		{
			int position = scordersModel.getPosition();
			string clientId = scordersModel.getClientId();
			// The old entry is removed before the template controller runs, so a null result
			// leaves the slot empty rather than keeping the old order.
			this.ordersMap_.deleteValueForKey(orderKey);
			SCOrderTemplateController scorderTemplateController = new SCOrderTemplateController();
			ELArray elarray = scorderTemplateController.generateNewOrdersR(1);
			if (elarray == null)
			{
				scorderTemplateController = null;
				return orderKey;
			}
			SCOrdersModel scordersModel2 = (SCOrdersModel)elarray.getValueAtIndex(0);
			if (scordersModel2 != null)
			{
				if (isInstant)
				{
					scordersModel2.setIsNewOrder(true);
				}
				scordersModel2.setPosition(position);
				scordersModel2.setClientId(clientId);
				// The key becomes the position string, so client id and template number both match
				// the slot. A position of 3 gives key "3". The earlier setClientId call is
				// overwritten here.
				orderKey = position.ToString();
				scordersModel2.setClientId(orderKey);
				scordersModel2.setTemplateNumber(orderKey);
				this.ordersMap_.setKeyValue(orderKey, scordersModel2);
				orderCell.setCoinsCount(scordersModel2.getCoins());
				orderCell.setXPsCount(scordersModel2.getXPs());
				// Only a non-instant replacement gets a publish time of server time plus the
				// level's delete delay, along with the level's speedup cost. Instant replacements
				// are flagged as new instead.
				if (!isInstant)
				{
					long serverTime = VGGameLoader.sharedInstance().getServerTime();
					int level = SCGameState.sharedGameState(true).getUser().getLevel();
					int orderDeleteTimeForLevel = SCLevelManager.sharedSCLevelManager(true).getOrderDeleteTimeForLevel(level);
					scordersModel2.setPublishTime(serverTime + orderDeleteTimeForLevel);
					int orderSpeedupCostForLevel = SCLevelManager.sharedSCLevelManager(true).getOrderSpeedupCostForLevel(level);
					scordersModel2.setSpeedUpCost(orderSpeedupCostForLevel);
				}
				SCDeltaManager.sharedDeltaManager(true).addObject(scordersModel2, sc_kObjectType.sc_kObjectTypeOrdersBoard);
			}
			elarray = null;
			scorderTemplateController = null;
		}
		this.updateOrdersBoard();
		return orderKey;
	}

	public bool getIsOrderCompleted(SCOrdersModel order)
	{
		ELArray orderItems = order.getOrderItems();
		int num = orderItems.count();
		bool result = true;
		for (int i = 0; i < num; i++)
		{
			SCOrderItemModel scorderItemModel = (SCOrderItemModel)orderItems.getValueAtIndex(i);
			int countForKey = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(scorderItemModel.getMetaId());
			if (countForKey < scorderItemModel.getCount())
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
	/// Ships the popup's selected order if storage covers every item. Posting is paused across the
	/// check and consume steps and resumed on both paths, so any new early return after stopPosting
	/// must also resume.
	/// </summary>
	public void shipOrder(SCOrdersPopup popup, SCOrderItemMenuCell orderCell, bool result)
	{
		SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(popup.selectedOrder);
		if (scordersModel == null)
		{
			return;
		}
		ELArray orderItems = scordersModel.getOrderItems();
		int num = orderItems.count();
		SCGameState.sharedGameState(true).stopPosting();
		// Builds a map from meta id to required count for the resource checker. Duplicate meta ids
		// overwrite each other, so only the last count for an id is checked.
		ELMap elmap = new ELMap();
		for (int i = 0; i < num; i++)
		{
			SCOrderItemModel scorderItemModel = (SCOrderItemModel)orderItems.getValueAtIndex(i);
			ELInt elint = new ELInt(scorderItemModel.getCount());
			elmap.setKeyValue(scorderItemModel.getMetaId(), elint);
			elint = null;
		}
		SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
		SCResourceChecker scresourceChecker = new SCResourceChecker(popup);
		bool flag = scresourceChecker.checkResourcesAvailablity(elmap, "default_msg", result);
		scresourceChecker = null;
		elmap = null;
		// Delivery delay grows by 0.5 per item from a 0.3 base, then 0.2 is added and the total
		// scaled by 0.75. Two items give (0.3 + 1.0 + 0.2) * 0.75 = 1.125.
		float num2 = 0.3f;
		if (flag)
		{
			for (int j = 0; j < num; j++)
			{
				SCOrderItemModel scorderItemModel2 = (SCOrderItemModel)orderItems.getValueAtIndex(j);
				Vector2 uidropPositionForShop = SCOrderTruck.sharedInstance().getUIDropPositionForShop();
				// Each consumed item's drop point is offset 50 units higher than the previous one,
				// so the icons stack.
				uidropPositionForShop = new Vector2(uidropPositionForShop.x, uidropPositionForShop.y + j * 50);
				SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(scorderItemModel2.getMetaId(), scorderItemModel2.getCount(), uidropPositionForShop);
				num2 += 0.5f;
			}
			num2 += 0.2f;
			num2 *= 0.75f;
			// The order is fetched again after consumption, and the base coins are multiplied by
			// the event multiplier before posting. The log line shows the unmultiplied coins.
			SCOrdersModel scordersModel2 = (SCOrdersModel)this.ordersMap_.getValueForKey(popup.selectedOrder);
			int num3 = scordersModel2.getCoins();
			int num4 = this.getCoinsMultiplierAndUpdateEventPointsForEvent();
			num3 *= num4;
			this.postDeliveredOrderToServer(num3, scordersModel2.getXPs(), "1");
			SC.Log(string.Concat(new object[]
			{
				"SCOrderTruck SCTruckOrderManager::shipOrder: coins : ",
				scordersModel2.getCoins(),
				" xps : ",
				scordersModel2.getXPs(),
				" popupselected order: ",
				popup.selectedOrder
			}));
			SCOrderTruck.sharedInstance().deliverOrder(num2);
			this.updateOrdersBoard();
			SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
			bool flag2 = tutorialManager.isDone(kTutorialStep.kTutorialOrderBoardTapAction);
			if (!flag2)
			{
				tutorialManager.setDone(kTutorialStep.kTutorialOrderBoardTapAction, 1.5f);
			}
			// The popup advances to a new order before it is closed.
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
	/// Values of zero or below are clamped to 1 and stored, so the selection is always at least 1.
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
	/// Rebuilds orders from server maps, skipping any entry whose populate fails. Returns false
	/// only for a null array. The filled-position map collected here is passed on so new orders
	/// fill free slots.
	/// </summary>
	public bool loadArrayFromServer(ELArray orders, bool addNewOrders)
	{
		if (orders == null)
		{
			return false;
		}
		int num = orders.count();
		ELMap elmap = new ELMap();
		for (int i = 0; i < num; i++)
		{
			ELMap emap = (ELMap)orders.getValueAtIndex(i);
			SCOrdersModel scordersModel = new SCOrdersModel();
			bool flag = scordersModel.populate(emap);
			if (flag)
			{
				this.ordersMap_.setKeyValue(scordersModel.getTemplateNumber(), scordersModel);
				string key = scordersModel.getPosition().ToString();
				ELInt elint = new ELInt(scordersModel.getPosition());
				elmap.setKeyValue(key, elint);
			}
			else
			{
				scordersModel = null;
			}
		}
		if (addNewOrders)
		{
			this.addOrderToMapIfAvailable(elmap);
		}
		elmap = null;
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
	/// Tops the board up to the level's order count. With no filled positions, exactly 2 orders are
	/// generated, or 1 while the tutorial runs. During the tutorial with existing positions,
	/// nothing is added.
	/// </summary>
	public void addOrderToMapIfAvailable(ELMap fillPosMap)
	{
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		int ordersCountForLevel = SCLevelManager.sharedSCLevelManager(true).getOrdersCountForLevel(level);
		// This can be zero or negative when the map already holds enough orders. In that case
		// nothing is generated.
		int num = ordersCountForLevel - this.ordersMap_.count();
		if (fillPosMap == null || fillPosMap.count() < 1)
		{
			num = 2;
		}
		bool flag = SCGameState.sharedGameState(true).getTutorialManager().isTutorialActive();
		if (flag)
		{
			if (fillPosMap == null || fillPosMap.count() < 1)
			{
				num = 1;
			}
			else
			{
				return;
			}
		}
		if (num > 0)
		{
			SCOrderTemplateController scorderTemplateController = new SCOrderTemplateController();
			ELArray elarray = scorderTemplateController.generateNewOrdersR(num);
			if (elarray == null)
			{
				scorderTemplateController = null;
				return;
			}
			for (int i = 0; i < num; i++)
			{
				SCOrdersModel scordersModel = (SCOrdersModel)elarray.getValueAtIndex(i);
				if (scordersModel != null)
				{
					// Generated orders with no XP are skipped, so fewer than num orders may be
					// added.
					if (scordersModel.getXPs() > 0)
					{
						// Falls back to sequential slots 1..num only when the map is empty or
						// there is no filled-position map. Otherwise the first free slot is taken.
						int num2 = i + 1;
						if (this.ordersMap_.count() != 0 && fillPosMap != null)
						{
							num2 = this.getAvailablePosition(fillPosMap, ordersCountForLevel);
						}
						string text = num2.ToString();
						if (fillPosMap != null)
						{
							fillPosMap.setKeyValue(text, new ELInt(num2));
						}
						scordersModel.setClientId(text);
						scordersModel.setPosition(num2);
						scordersModel.setTemplateNumber(text);
						this.makeLog(scordersModel, "ORDERADDNEW");
						SCDeltaManager.sharedDeltaManager(true).addObject(scordersModel, sc_kObjectType.sc_kObjectTypeOrdersBoard);
						this.ordersMap_.setKeyValue(scordersModel.getTemplateNumber(), scordersModel);
					}
				}
			}
			elarray = null;
			scorderTemplateController = null;
		}
	}

	/// <summary>
	/// Collects the distinct non-empty client meta ids across current orders, keyed by themselves.
	/// Returns null when the map has no key array.
	/// </summary>
	public ELMap getFilledPosClientsMapR()
	{
		ELMap elmap = new ELMap();
		ELArray elarray = this.ordersMap_.getAllKeysN();
		if (elarray == null)
		{
			elmap = null;
			return null;
		}
		for (int i = 0; i < elarray.count(); i++)
		{
			string stringValueAtIndex = elarray.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(stringValueAtIndex);
			string clientMetaId = scordersModel.getClientMetaId();
			if (clientMetaId.CompareTo(string.Empty) != 0)
			{
				ELString elstring = new ELString(clientMetaId);
				elmap.setKeyValue(clientMetaId, elstring);
			}
		}
		elarray = null;
		return elmap;
	}

	/// <summary>
	/// Maps each order's position string to its position, for use with getAvailablePosition.
	/// </summary>
	public ELMap getFilledPosMapR()
	{
		ELMap elmap = new ELMap();
		ELArray elarray = this.ordersMap_.getAllKeysN();
		if (elarray == null)
		{
			elmap = null;
			return null;
		}
		int num = elarray.count();
		for (int i = 0; i < num; i++)
		{
			string stringValueAtIndex = elarray.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(stringValueAtIndex);
			ELInt elint = new ELInt(scordersModel.getPosition());
			string key = scordersModel.getPosition().ToString();
			elmap.setKeyValue(key, elint);
		}
		elarray = null;
		return elmap;
	}

	/// <summary>
	/// Returns the lowest position from 1 to totalPos not yet marked in fillPosMap and marks it
	/// taken, so repeated calls hand out distinct slots. Returns 0 when every slot is filled or the
	/// map is null. Callers use that 0 as a real position.
	/// </summary>
	public int getAvailablePosition(ELMap fillPosMap, int totalPos)
	{
		for (int i = 1; i <= totalPos; i++)
		{
			string text = i.ToString();
			if (fillPosMap != null && !fillPosMap.getBoolValueForKey(text, 0L))
			{
				ELInt elint = new ELInt(i);
				fillPosMap.setKeyValue(text, elint);
				return i;
			}
		}
		return 0;
	}

	public void saveOrders(ELArray newOrders)
	{
		if (newOrders == null || newOrders.count() < 1)
		{
			return;
		}
		for (int i = 0; i < newOrders.count(); i++)
		{
			SCOrdersModel scordersModel = (SCOrdersModel)newOrders.getValueAtIndex(i);
			if (scordersModel != null)
			{
				SCDeltaManager.sharedDeltaManager(true).addObject(scordersModel, sc_kObjectType.sc_kObjectTypeOrdersBoard);
			}
		}
	}

	/// <summary>
	/// Returns an empty array when there are no keys, and null only when the map itself is null.
	/// </summary>
	public ELArray getOrdersJsonR()
	{
		if (this.ordersMap_ == null)
		{
			return null;
		}
		ELArray elarray = new ELArray();
		ELArray elarray2 = this.ordersMap_.getAllKeysN();
		if (elarray2 == null || elarray2.count() <= 0)
		{
			return elarray;
		}
		for (int i = 0; i < elarray2.count(); i++)
		{
			string text = elarray2.getStringValueAtIndex(i, string.Empty);
			SCOrdersModel scordersModel = (SCOrdersModel)this.ordersMap_.getValueForKey(text);
			if (scordersModel != null)
			{
				ELMap logMapR = scordersModel.getLogMapR();
				elarray.addValue(logMapR);
				logMapR = null;
			}
		}
		elarray2 = null;
		return elarray;
	}

	/// <summary>
	/// The multiplier is always 1, so shipped coins equal the order's coins.
	/// </summary>
	public int getCoinsMultiplierAndUpdateEventPointsForEvent()
	{
		int num = 1;
		return num;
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

	private GridPoint truckPosition = new GridPoint(19, 14);
}
