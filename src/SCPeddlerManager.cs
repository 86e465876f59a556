/*
 * Keeps one peddler model and drives its life cycle: a saved peddler is loaded into model_ by
 * loadPeddlerFromServer and shown by loadPeddler, or a new visit is scheduled once the user
 * reaches the unlock level. generatePeddler creates a model with no order yet and a future arrival
 * time, hands it to the peddler_ UI and records it with the delta manager. When an order is
 * needed, updatePeddlerWithItemId draws an item from train orders or unlocked products, leaving
 * out configured and recently used items. It then prices the order and can push the next arrival
 * out. Most methods read model_ and peddler_, so model_ must be set first.
 */
using UnityEngine;

public class SCPeddlerManager : MonoBehaviour
{
	public SCPeddlerUI peddler_;
	private SCPeddlerModel model_;
	/// <summary>
	/// Set by the first Awake; getInstance returns it, so it is null until some instance has woken.
	/// </summary>
	private static SCPeddlerManager _instance;
	//===========================================================
	//BEGIN MONOBEHAVIOUR METHODS
	//===========================================================
	public SCPeddlerManager()
	{
		model_ = null;
	}
	void Awake () 
	{
		// The first instance to wake becomes the shared one; any later instance destroys its whole
		// game object and leaves the first in place.
		if (_instance == null)
			_instance = this;
		else if (_instance != this)
			Destroy (this.gameObject);
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	//===========================================================
	//END MONOBEHAVIOUR METHODS
	//===========================================================
	//getInstance
	public static SCPeddlerManager getInstance()
	{
		return _instance;
	}
	//===========================================================
	//BEGIN CUSTOM METHODS
	//===========================================================
	public bool loadPeddlerFromServer (ELMap peddlerMap)
	{
		// Replaces any current model, so loadPeddler afterwards shows this saved peddler instead
		// of scheduling a new one.
		model_ = new SCPeddlerModel();
		bool status = model_.populate(peddlerMap);
		if(!status)
		{
			return false;
		}
		return true;
	}
	public void loadPeddler()
	{
		// With a model present the peddler is shown as saved; with none, a new visit is scheduled
		// if the level allows it.
		if( model_ != null)
		{
			bool specialOrderFlag = model_.getIsSpecialOrder();
			// Special orders skip this expiry check.
			if(!specialOrderFlag)
			{
				long serverTime = VGGameLoader.sharedInstance ().getServerTime ();
				long arrivalTime = model_.getArrivalTime();
				ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
				long peddlerStayTime = peddlerConstants.getLongValueForKey(Constants.STRING_KEY_PEDDLER_STAY_TIME, 7200L);
				arrivalTime = arrivalTime + (long)peddlerStayTime;
				// Time left in a regular peddler's stay. Example: arrival 1000, stay 7200 and
				// server time 9000 give 8200 - 9000 = -200, so the stay is over and a fresh order
				// with a new arrival time is made before display.
				long goingTime = arrivalTime - serverTime;
				if(goingTime <= 0L)
				{
					updatePeddlerWithItemId(true);
				}
			}
			displayPeddler(false);
		}
		else
		{
			schedulePeddler();
		}
	}
	public void schedulePeddler()
	{
		Debug.Log("Scheduling peddler");
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		// Below the unlock level nothing is scheduled and model_ stays as it was.
		if(getPeddlerUnlockLevel() > level)
		{
			//level not got unlocked
			return;
		}
		ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
		//get peddler random time
		int peddlerDelay = 0;
		int minInterval = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MIN_TIME_INTERVAL, -1);
		int maxInterval = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MAX_TIME_INTERVAL, -1);
		// The delay before arrival is drawn between the configured min and max intervals; missing
		// keys give -1 for both.
		peddlerDelay = SCUtil.getRandomNumberInRange(minInterval, maxInterval, 123);
		//schedule peddler timer
		generatePeddler(peddlerDelay, false);
	}
	public int getMaxCoinsForLevel ()
	{
		return 0;
	}
	public string generateRegularOrderItem()
	{
		return null;
	}
	public void generatePeddler(long delay, bool levelUnlockCall = false)
	{
		// A model with a real item id means an order is already pending; an empty or "0" id counts
		// as no order, so a placeholder model is replaced.
		if(peddler_ != null && model_!=null && model_.getItemId() != string.Empty && model_.getItemId() != "0")
		{
			//peddler model already there so return
			return;
		}
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		if(getPeddlerUnlockLevel() > level)
		{
			//level not got unlocked
			return;
		}
		//get new peddler from peddler json
		model_ = new SCPeddlerModel();
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		// Example: server time 5000 and a delay of 900 put the arrival at 5900.
		long newArrivalTime = serverTime + delay;
		// The order fields are placeholders (empty item, -1 coins and quantity); the UI treats
		// these values as no order and calls updatePeddlerWithItemId when the peddler arrives or
		// is tapped.
		ELMap peddlerMap = new ELMap();
		peddlerMap.setKeyValue("cid", new ELString("1"));
		peddlerMap.setKeyValue("item_meta_id", new ELString(string.Empty));
		peddlerMap.setKeyValue("coins", new ELInt(-1));
		peddlerMap.setKeyValue("quantity", new ELInt(-1));
		peddlerMap.setKeyValue("arrival_time", new ELLong(newArrivalTime));
		model_.populate(peddlerMap);
		GridPoint location = new GridPoint(33, 18);
		model_.setLocation(location);
		// displayPeddler calls into peddler_ without a null check, so it must be assigned by this
		// point.
		displayPeddler(levelUnlockCall);
		SCDeltaManager.sharedDeltaManager(true).addObject(model_, model_.getObjectType());
	}
	public int getPriceForItem(int unitPrice, int quantity)
	{
		// Total coins for the order, e.g. unit price 25 and quantity 4 give 100.
		int totalPrice = unitPrice * quantity;
		return totalPrice;
	}
	public int getQuantityForItem(SCPeddlerJsonManager manager, int unitPrice, int level)
	{
		ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
		int maxQuantityThreshold = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MAX_QUANTITY, 10);
		int minQuantityThreshold = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MIN_QUANTITY, 1);
		int maxCoinsForLevel = manager.getMaxCoinsForLevel(level);
		// How many units the level's coin cap buys, clamped into the configured range. Example:
		// cap 500 and unit price 30 give 16, cut to the default max 10; a cap of 0 gives 0, raised
		// to the default min 1. getUnitPriceForItem never returns below 1, so this divisor is
		// positive.
		int quantity = maxCoinsForLevel/unitPrice;
		quantity = quantity > maxQuantityThreshold ? maxQuantityThreshold : quantity;
		quantity = quantity < minQuantityThreshold ? minQuantityThreshold : quantity;
		return quantity;
	}
	public void displayPeddler(bool levelUnlockCall)
	{
		peddler_.InitUI(model_);
		// Level-unlock calls move the arrival later by the walk time, which offsets
		// schedulePeddlerArrival subtracting that same walk time from the wait.
		if(levelUnlockCall)
		{
			//increse peddler arrival time by time taken
			int totalPeddlerTime = (int)peddler_.goingTotalTime();
			model_.setArrivalTime(model_.getArrivalTime() + (long)totalPeddlerTime);
		}
		peddler_.schedulePeddlerArrival();
	}
	public int getUnitPriceForItem(string itemKey, bool isSpecialOrder)
	{
		//if vg item to be decided for getting price then specify here
		SCVGStorageOperationProduct vgItem = (SCVGStorageOperationProduct)VGObject.getObjectForKey(itemKey);
		// An unknown key prices at 1 coin per unit.
		if(vgItem == null)
		{
			return 1;
		}
		int maxSellPrice = vgItem.getMaxSellPrice();
		int minSellPrice = vgItem.getDefaultSellPrice();
		if(isSpecialOrder)
		{
			ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
			int specialOrderMinPriceFactor = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_SPECIAL_ORDER_MIN_PRICE_FACTOR, 1);
			// Special orders raise the lower bound by the configured factor; with factor 3 and a
			// default price of 10 the draw starts at 30.
			minSellPrice = minSellPrice*specialOrderMinPriceFactor;
		}
		int unitPrice = SCUtil.getRandomNumberInRange(minSellPrice, maxSellPrice, 123);
		// Kept at 1 or more so getQuantityForItem can divide by it.
		unitPrice = unitPrice > 0 ? unitPrice : 1;
		return unitPrice;
	}
	public void updatePeddlerWithItemId(bool updateArrivalTime = false, string itemKey = "", bool isSpecialOrder = false)
	{
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		SCPeddlerJsonManager manager = new SCPeddlerJsonManager();
		string itemId = itemKey;
		// Regular orders ignore itemKey and draw one; special orders use the caller's key.
		if(!isSpecialOrder)
		{
			itemId = getRegularItemKey(level, manager);
		}
		// An empty draw, or a special order given no key, falls back to a fixed item.
		if(itemId == string.Empty || itemId == "0")
		{
			//if item id not set then peddler must go as generically
			itemId = "3_1_2";
		}
		int unitPrice = getUnitPriceForItem(itemId, isSpecialOrder);
		int quantity = getQuantityForItem(manager, unitPrice, level);
		int price = getPriceForItem(unitPrice, quantity);
		model_.setItemId(itemId);
		model_.setPrice(price);
		model_.setQuantity(quantity);
		// Shifts the two-item history before recording the new item, so getExcludedItemsMapR keeps
		// the next draw off the last two items.
		model_.setSecondLastItem(model_.getLastItem());
		model_.setLastItem(itemId);
		model_.setIsSpecialOrder(isSpecialOrder);
		// The arrival update reads peddler_.isPeddlerGoing_, so the UI sets that flag before
		// calling here when the peddler is leaving.
		if(updateArrivalTime)
		{
			updatePeddlerArrivalTime(isSpecialOrder);
		}
		SCDeltaManager.sharedDeltaManager(true).addObject(model_, model_.getObjectType());
	}
	public string getRegularItemKey(int level, SCPeddlerJsonManager manager)
	{
		ELMap probabilityMap = null;
		bool canTrainOrderManagerSelectOrder = canSelectTrainOrderItem();
		SCTrainOrderManager trainOrderManager = SCGameState.sharedGameState(true).getTrainOrdersManager();
		// When canSelectTrainOrderItem picks the train side and orders exist, current train order
		// items are the candidates; otherwise unlocked, non-excluded products are.
		if(canTrainOrderManagerSelectOrder && trainOrderManager.isOrdersGenerated())
		{
			//get train order probability map
			probabilityMap = getTrainOrderItemsProbabilityMapR();
		}
		else
		{
			// With no unlocked products this is an empty map, which gives an empty key.
			probabilityMap = getUnlockedItemsProbabilityMapR(level, manager);
		}
		// Every entry has weight 1, so the key count equals the sum of the weights here.
		double total = probabilityMap.count();
		string itemKey = SCUtil.getByProbability(probabilityMap, total);
		return itemKey;
	}
	public ELMap getExcludedItemsMapR(SCPeddlerJsonManager manager, int level)
	{
		// A null array for the level gives a null map, and then the last two items are not
		// excluded either.
		ELArray arr = manager.getExcludedItemsForLevel(level);
		if(arr == null)
		{
			return null;
		}
		ELMap excludedMap = new ELMap();
		for(int i = 0; i < arr.count(); i++)
		{
			string itemId = arr.getStringValueAtIndex(i);
			if(itemId != string.Empty)
			{
				// Keys map to themselves; getUnlockedItemsProbabilityMapR only checks membership.
				excludedMap.setKeyValue(itemId, new ELString(itemId));
			}
		}
		//get items to be excluded from past orders
		string lastItemKey = model_.getLastItem();
		// The second-last item is excluded only when a last item is recorded.
		if(lastItemKey != string.Empty)
		{
			excludedMap.setKeyValue(lastItemKey, new ELString(lastItemKey));
			string secondLastItemKey = model_.getSecondLastItem();
			if(secondLastItemKey != string.Empty)
			{
				excludedMap.setKeyValue(secondLastItemKey, new ELString(secondLastItemKey));
			}
		}
		return excludedMap;
	}
	public ELMap getUnlockedItemsProbabilityMapR(int level, SCPeddlerJsonManager manager)
	{
		ELArray unlockedItems = SCUtil.getUnlockedProductsTillLevelR(level, Constants.APPLICABLE_CATEGORIES);
		if(unlockedItems == null)
		{
			return null;
		}
		ELMap excludedMap = getExcludedItemsMapR(manager, level);
		ELMap probabilityMap = new ELMap();
		for(int i = 0; i < unlockedItems.count(); i++)
		{
			SCVGStorageOperationProduct vgStorageOperation = (SCVGStorageOperationProduct)unlockedItems.getValueAtIndex(i);
			if(vgStorageOperation != null)
			{
				string itemKey = vgStorageOperation.getKey();
				// A null excluded map lets every unlocked product in; each kept product weighs 1,
				// the same as every other.
				if(excludedMap == null || excludedMap.getValueForKey(itemKey) == null)
				{
					probabilityMap.setKeyValue(itemKey, new ELDouble(1));
				}
			}
		}
		return probabilityMap;
	}
	public bool canSelectTrainOrderItem()
	{
		ELMap probabilityMap = new ELMap();
		probabilityMap.setKeyValue("trainOrderItems", new ELDouble(15));
		probabilityMap.setKeyValue("unlockedItems", new ELDouble(85));
		// Total here is the key count (2) while the weights add to 100. getByProbability draws over
		// the sum of the weights, so this is a 15/85 pick.
		double total = probabilityMap.count();
		string selected = SCUtil.getByProbability(probabilityMap, total);
		// True only when the draw lands on the train order key; the two string keys just label the
		// sides.
		if(selected == "trainOrderItems")
		{
			return true;
		}
		return false;
	}
	public ELMap getTrainOrderItemsProbabilityMapR()
	{
		SCTrainOrderManager trainOrderManager = SCGameState.sharedGameState(true).getTrainOrdersManager();
		ELMap trainOrdersMap = trainOrderManager.getOrdersMap();
		ELArray keys = trainOrdersMap.getAllKeysN();
		ELMap probabilityMap = new ELMap();
		for(int i = 0, noOfKeys = keys.count(); i < noOfKeys; i++)
		{
			string itemKey = keys.getStringValueAtIndex(i);
			// Keys of the train orders map are the candidate item keys; empty keys are skipped.
			if(itemKey != string.Empty)
			{
				probabilityMap.setKeyValue(itemKey, new ELDouble(1));
			}
		}
		return probabilityMap;
	}
	public void doTradeWithPeddler(sc_kNPCVisitorsOrderTradeType tradeStatus, float goingTime)
	{
	}
	public int getPeddlerUnlockLevel()
	{
		ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
		// A missing key gives -1, which no level of zero or more is below, so the peddler is then
		// not level-gated.
		return peddlerConstants.getIntValueForKey(Constants.STRING_KEY_UNLOCK_LEVEL, -1);
	}
	public int getFreeSpecialOrderAvailable()
	{
		ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
		int freeSpecialOrder = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_FREE_SPECIAL_ORDER_COUNT, 0);
		int consumedFreeOrder = model_.getSpecialOrderConsumedCount();
		int freeSpecialOrderPickAvailableCount = freeSpecialOrder - consumedFreeOrder;
		// Floors at zero: 3 free orders with 5 consumed give 0, not -2. Needs model_ to be set.
		freeSpecialOrderPickAvailableCount = freeSpecialOrderPickAvailableCount <= 0 ? 0 : freeSpecialOrderPickAvailableCount;
		return freeSpecialOrderPickAvailableCount;
	}
	public void updatePeddlerArrivalTime(bool isSpecialOrder)
	{
		ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
		// Special orders return after a fixed 10 added to the server time; regular ones draw a
		// random interval, as schedulePeddler does.
		int randomDelay = 10;
		if(!isSpecialOrder)
		{
			int minInterval = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MIN_TIME_INTERVAL, -1);
			int maxInterval = peddlerConstants.getIntValueForKey(Constants.STRING_KEY_MAX_TIME_INTERVAL, -1);
			randomDelay = SCUtil.getRandomNumberInRange(minInterval, maxInterval, 123);
		}
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		float totalTime = peddler_.goingTotalTime();
		if(peddler_.isPeddlerGoing_)
		{
			//adding more time if peddler was going when order was completed to see the new order
			totalTime = totalTime*2;
		}
		// Example: server 1000, delay 600 and walk time 40, doubled to 80 while going, give 1680;
		// a fractional walk time is truncated by the cast.
		long newArrivalTime = serverTime + (long)randomDelay + (long)totalTime;
		model_.setArrivalTime(newArrivalTime);
	}
	public SCPeddlerModel getPeddlerModel()
	{
		return model_;
	}
	public SCPeddlerUI getPeddler()
	{
		return peddler_;
	}
}
