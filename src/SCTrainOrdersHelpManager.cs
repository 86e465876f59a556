/*
 * Tracks help requests on train orders as SCTrainOrderHelpModel items kept in the base
 * SKAskHelpManager list, matched to orders by a client ID equal to the order ID. Most public
 * actions update the matching help model, store it in currentOrderModel_, set currentTag_, pause
 * game posting and call checkAndCreateHandler. helpNeighborOrder is the exception: it neither
 * pauses posting nor dispatches. checkAndCreateHandler runs prepareDeltaAndGenrateHandler only
 * when the game's post status is not CantPost. That method acts on currentTag_ and clears
 * deltaPreperationInProgress_, the flag that makes cancelAllHelpsOnOrders and
 * removeHelpRequiredTrainOrder refuse to start while an earlier action is pending.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTrainOrdersHelpManager : SKAskHelpManager
{
	/// <summary>
	/// Selects which branch prepareDeltaAndGenrateHandler takes. Each dispatching action sets it
	/// just before calling checkAndCreateHandler.
	/// </summary>
	private helpRequestTag currentTag_;
	/// <summary>
	/// True from the moment an action pauses posting until prepareDeltaAndGenrateHandler finishes.
	/// If the post status is CantPost, it stays true and later cancel or remove calls return false.
	/// </summary>
	private bool deltaPreperationInProgress_ = false;
	/// <summary>
	/// Help model the latest action worked on. The Delete branch reads its client ID and session
	/// number, then removes it from the list.
	/// </summary>
	private SCTrainOrderHelpModel currentOrderModel_ = null;
	/// <summary>
	/// Payload for cancelling helps: session_num, the train_order_cid array of order IDs, and
	/// is_help_expired. If it is null, the CancelAllHelps branch skips releasing the help items.
	/// </summary>
	private ELMap cancelAllRequestDataToPost_ = null;
	private string currOrderId_ = null;
	/// <summary>
	/// action_data for a removal, holding is_help false and gem_used. It is attached to the Delete
	/// payload when set.
	/// </summary>
	private ELMap operDataToFillOrder_ = null;

	public SCTrainOrdersHelpManager()
	{
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// For each order whose state is HelpRequested, adds a HelpRequired help model to the same
	/// per-key array that holds the orders.
	/// </summary>
	public void populateModelsFromTrainOrders(ELMap trainOdersMap)
	{
		if (trainOdersMap != null)
		{
			ELArray allKeysArray = trainOdersMap.getAllKeysN();

			if (allKeysArray == null)
				return;

			for (int i = 0; i < allKeysArray.count(); i ++)
			{
				// Keys that don't read as strings fall back to the empty default and are skipped.
				string indexKey = allKeysArray.getStringValueAtIndex(i,string.Empty);

				if (indexKey != string.Empty)
				{
					ELArray orders = (ELArray)trainOdersMap.getValueForKey(indexKey);					
					if (orders != null)
					{
						// The bound is taken before the loop, so appended help models are not
						// visited; the cast below assumes every visited element is an order model.
						int orderCountBeforeAppend = orders.count();
						for (int t = 0; t< orderCountBeforeAppend; t++)
						{
							SCTrainOrderModel model = (SCTrainOrderModel)orders.getValueAtIndex(t);

							if (model != null && model.getOrderState () == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
							{
								// Helper ID and name are blank because nobody has helped yet; the
								// client ID links the model to its order.
								SCTrainOrderHelpModel helpModel = new SCTrainOrderHelpModel ();
								helpModel.setClientID (model.getOrderId ());
								helpModel.setHelperID (string.Empty);
								helpModel.setHelperName (string.Empty);
								helpModel.setHelpStatus (sc_kHelpType.sc_kHelpTypeHelpRequired);

								orders.addValue (helpModel);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a help model from each server map and keeps only those whose populate call reports
	/// valid. The result is true however many were kept.
	/// </summary>
	public  bool loadFromServer(ELArray helpArray)
	{
		int count = helpArray.count();

		for (int counter = 0; counter < count; counter++)
		{
			ELMap aMap = (ELMap)helpArray.getValueAtIndex(counter);
			SCTrainOrderHelpModel aModel = new SCTrainOrderHelpModel();
			bool valid = aModel.populate(aMap);

			if (valid)
			{
				base.addObject(aModel);
			}
		}

		return true;
	}

	/// <summary>
	/// Scans the help list in order, comparing client IDs by string value, and returns the first
	/// match. The cast assumes every item is an SCTrainOrderHelpModel.
	/// </summary>
	public SCTrainOrderHelpModel getTrainHelpModelByOrderId(string orderId)
	{		
		ELArray helpItems = getHelpItems();

		if (helpItems == null)
			return null;

		for (int i = 0; i < helpItems.count(); i ++)
		{
			SCTrainOrderHelpModel helpModel = (SCTrainOrderHelpModel) helpItems.getValueAtIndex(i);

			if (helpModel.getClientID() == orderId)
			{
				return helpModel;
			}
		}

		return null;
	}

	public SCTrainOrderModel getTrainOrderModelByOrderId(string orderId)
	{
		return SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainOrderForId(orderId);
	}

	/// <summary>
	/// Records the order and pauses posting. Then it reuses the order's help model or adds a new
	/// one, marks it HelpRequired and dispatches with the Ask tag. Unlike cancel and remove, it
	/// sets deltaPreperationInProgress_ without checking it first.
	/// </summary>
	public bool askForHelpForOrderModel(SCTrainOrderModel orderModel)
	{
		if (orderModel == null)
			return false;

		currOrderId_ = orderModel.getOrderId();

		deltaPreperationInProgress_ = true;
		SCGameState.sharedGameState(true).stopPostMechanism();

		SCTrainOrderHelpModel helpModel = getTrainHelpModelByOrderModel(orderModel);
		
		if (helpModel == null)
		{
			helpModel = new SCTrainOrderHelpModel();

			helpModel.setClientID(orderModel.getOrderId());
			
			base.addObject(helpModel);
			// Looks the model up again after adding it, so helpModel is the instance found in the
			// help list by client ID.
			helpModel = getTrainHelpModelByOrderModel(orderModel);
		}
		

		helpModel.setHelpStatus(sc_kHelpType.sc_kHelpTypeHelpRequired);
		currentOrderModel_ = helpModel;
		
		currentTag_ = helpRequestTag.helpRequestTagAsk;
		
		checkAndCreateHandler();
		
		return true; 
	}

	/// <summary>
	/// Acts only outside MyWorld mode and only on orders that already have a help model. It copies
	/// the helper details from the order and marks the model Helped.
	/// </summary>
	public void helpNeighborOrder(SCTrainOrderModel orderModel, int gemUsed, int level, long exps)
	{
		if (orderModel == null || SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeMyWorld)
			return;

		SCTrainOrderHelpModel helpModel = getTrainHelpModelByOrderModel(orderModel);

		if (helpModel == null)
			return;

		currOrderId_ = orderModel.getOrderId();
		helpModel.setHelpStatus(sc_kHelpType.sc_kHelpTypeHelped);
		helpModel.setHelperFbId(orderModel.gethelperFbUid());
		helpModel.setHelperID(orderModel.getHelpingUserId());
		helpModel.setHelperName(orderModel.getHelpingUserName());
		helpModel.setSessionNum(orderModel.getTrainSessionNum ());

		currentOrderModel_ = helpModel;

		ELMap actionData = new ELMap();
		actionData.setKeyValue("is_help",new ELBool (true));
		actionData.setKeyValue("user_xps",new ELLong(exps));
		actionData.setKeyValue("user_level", new ELInt(level));
		actionData.setKeyValue("gem_used", new ELInt(gemUsed));

		// An action_data map with is_help true and the player's xp, level and gems is written into
		// the map that getHelpNeighbourDataR returns.
		ELMap helpNeighbourData = helpModel.getHelpNeighbourDataR();
		helpNeighbourData.setKeyValue("action_data", actionData);

		SCTrainOrdersHelpHandler help = new SCTrainOrdersHelpHandler(helpRequestTag.helpRequestTagHelp);
		
		Vector2 dims = SCGameLoader.sharedSCGameLoader().getWindowSize();
		Vector2 rect = new Vector2 ((dims.x / 2 ) > 480 ? (dims.y / 2) : 480,(dims.y / 2 ) > 320 ? (dims.y / 2 ) : 320);
		
		SCGameState state = SCGameState.sharedGameState(true);
		SCUser neighbor = state.getNeighborUser();

		if (neighbor != null && state.getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor )
		{
			string neighborsUserId = neighbor.getUserId ();
		}
	}

	/// <summary>
	/// Despite the parameter name, orderModels holds order ID strings. IDs that are empty or have
	/// no help model are dropped. Returns false when an action is already pending or no IDs remain.
	/// </summary>
	public bool cancelAllHelpsOnOrders(ELArray orderModels, int session)
	{
		if (orderModels == null)
			return false;

		if (deltaPreperationInProgress_)
		{
			return false;
		}

		ELArray orderIds = new ELArray();

		for (int i = 0; i < orderModels.count(); i ++)
		{
			string orderId = orderModels.getStringValueAtIndex(i,string.Empty);

			if (orderId == string.Empty)
				continue;

			SCTrainOrderHelpModel helpModel = getTrainHelpModelByOrderId(orderId);

			if (helpModel == null)
				continue;

			ELString orderIdString = new ELString(orderId);
			orderIds.addValue(orderIdString);
		}

		if (orderIds == null)
			return false;

		if (orderIds.count() < 1) 
			return false;

		int orderCount = orderIds.count();

		deltaPreperationInProgress_ = true;

		SCGameState.sharedGameState(true).stopPostMechanism();


		cancelAllRequestDataToPost_ = new ELMap();

		ELInt sessionNumEL = new ELInt(session);
		cancelAllRequestDataToPost_.setKeyValue("session_num",sessionNumEL);
		cancelAllRequestDataToPost_.setKeyValue("train_order_cid",orderIds);

		// is_help_expired is 0 in MyWorld mode and 1 in any other mode, such as visiting a
		// neighbor.
		int isHelpExpired = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeMyWorld) ? 0 : 1;	
		ELInt isHelpExpiredEL = new ELInt(isHelpExpired);
		cancelAllRequestDataToPost_.setKeyValue("is_help_expired",isHelpExpiredEL);

		// The CancelAllHelps branch releases the help items only if this payload was built.
		currentTag_ = helpRequestTag.helpRequestTagCancelAllHelps;
		checkAndCreateHandler();

		SCGameState state = SCGameState.sharedGameState(true);
		SCUser neighbor = state.getNeighborUser();
		if (neighbor != null && state.getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			string neighborsUserId = neighbor.getUserId ();
		}

		return true;
	}

	/// <summary>
	/// Refused while visiting a neighbor, while an action is pending, or when the order has no help
	/// model. sendGift chooses the SendGift tag, otherwise Delete; only Delete builds a payload and
	/// removes the help model.
	/// </summary>
	public bool removeHelpRequiredTrainOrder(SCTrainOrderModel orderModel, bool sendGift, int gemUsed)
	{
		if (orderModel == null || SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
			return false;

		if (deltaPreperationInProgress_)
		{
			return false;
		}

		SCTrainOrderHelpModel helpModel = getTrainHelpModelByOrderModel(orderModel);
		
		if (helpModel == null)
			return false;
		
		currOrderId_ = orderModel.getOrderId();
		// Session and helper details are copied from the order, so the Delete branch can put
		// session_num into its payload.
		helpModel.setSessionNum(orderModel.getTrainSessionNum());
		helpModel.setHelperFbId(orderModel.gethelperFbUid());
		helpModel.setHelperID(orderModel.getHelpingUserId());
		helpModel.setHelperName(orderModel.getHelpingUserName());

		deltaPreperationInProgress_ = true;
		SCGameState.sharedGameState(true).stopPostMechanism();

		helpModel.setHelpStatus(sc_kHelpType.sc_kHelpTypeGiftSent);
		currentOrderModel_ = helpModel;
		
		operDataToFillOrder_ = new ELMap();
		operDataToFillOrder_.setKeyValue ("is_help",new ELBool(false));
		operDataToFillOrder_.setKeyValue("gem_used", new ELInt(gemUsed));
		
		if (sendGift)
		{
			currentTag_ = helpRequestTag.helpRequestTagSendGift;
		}
		else
		{
			currentTag_ = helpRequestTag.helpRequestTagDelete;
		}
		
		checkAndCreateHandler();

		return true;
	}

	private  SCTrainOrderHelpModel getTrainHelpModelByOrderModel(SCTrainOrderModel orderModel)
	{		
		ELArray helpItems = getHelpItems();		
		if (helpItems == null || helpItems.count() == 0)
			return null;

		
		int count = helpItems.count();

		for (int counter = 0; counter < count; counter++)
		{
			SCTrainOrderHelpModel helpModel = (SCTrainOrderHelpModel) helpItems.getValueAtIndex(counter);
			if (helpModel.getClientID() == orderModel.getOrderId())
			{
				return helpModel;
			}
		}

		return null;
	}

	/// <summary>
	/// Does the work for currentTag_. CancelAllHelps releases all help items, and Ask, Help and
	/// SendGift do nothing here. Delete builds a payload with the single order ID, its session,
	/// is_help_expired 0 and any action_data, then removes currentOrderModel_. The in-progress flag
	/// is cleared afterwards for every tag.
	/// </summary>
	private void prepareDeltaAndGenrateHandler()
	{


		
		SCTrainOrdersHelpHandler help = new SCTrainOrdersHelpHandler(currentTag_);
		switch(currentTag_)
		
		{
		case helpRequestTag.helpRequestTagAsk:
			break;
			
		case helpRequestTag.helpRequestTagCancelAllHelps:
		{
			if (cancelAllRequestDataToPost_ == null)
				break;

			releaseHelpItems(); 
		}
			break;
			
		case helpRequestTag.helpRequestTagDelete:
		{
			ELMap operationData = new ELMap();

			ELArray orderIds = new ELArray();

			// currentOrderModel_ must be set here; removeHelpRequiredTrainOrder sets it before
			// choosing Delete.
			ELString orderId = new ELString(currentOrderModel_.getClientID());
			orderIds.addValue(orderId);

			ELInt session = new ELInt (currentOrderModel_.getSessionNum());
			operationData.setKeyValue ("session_num",session);
			operationData.setKeyValue ("train_order_cid",orderIds);

			ELInt isHelpExpired = new ELInt(0);
			operationData.setKeyValue("is_help_expired",isHelpExpired);

			if (operDataToFillOrder_ != null)
			{
				operationData.setKeyValue("action_data",operDataToFillOrder_);
			}

			removeObject(currentOrderModel_);
		}
			break;
			
		case helpRequestTag.helpRequestTagHelp:
			break;
			
		case helpRequestTag.helpRequestTagSendGift:
			break;
		default:
			break;
		}

		deltaPreperationInProgress_ = false;
	}

	/// <summary>
	/// Same check as checkAndCreateHandler, taking a frame delta. It runs
	/// prepareDeltaAndGenrateHandler once the post status is no longer CantPost.
	/// </summary>
	private void waitAndWatchGamePostStatus( float dt )
	{
		SCGameState gameState = SCGameState.sharedGameState(true);
		sc_kPostDataStatus isCompleted = gameState.getPostDataStatus();
		SC.Log("postSatatus : " + isCompleted);

		if (isCompleted != sc_kPostDataStatus.sc_kPostDataStatusCantPost)
		{
			prepareDeltaAndGenrateHandler();
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// While the game reports CantPost, nothing is dispatched and deltaPreperationInProgress_ stays
	/// set.
	/// </summary>
	private void checkAndCreateHandler()
	{
		SCGameState gameState = SCGameState.sharedGameState(true);
		sc_kPostDataStatus isCompleted = gameState.getPostDataStatus();
		SC.Log("postSatatus :" + isCompleted);
		if (isCompleted == sc_kPostDataStatus.sc_kPostDataStatusCantPost)
		{
			return;
		}
		else
		{
			prepareDeltaAndGenrateHandler();
		}
	}

	/// <summary>
	/// Turns server status codes into an outcome. ObjectNotFound, AlreadyProcessed and
	/// TrainAlreadyProcessed set the base message_ to the localized already-filled text.
	/// TrainOrderExpired marks failure and leaves message_ unchanged.
	/// </summary>
	private void askHelpSuccessCallback( ELMap response, sc_kHelpRequestErrorCode status, int tag )
	{
		SC.Log("CallBack : "+status);

		bool isSuccess = true;

		if (status == sc_kHelpRequestErrorCode.sc_kHelpRequestErrorCodeObjectNotFound)
		{
			isSuccess = false;
			message_ = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TRAIN_ORDER_ALREADY_FILLED);
		}

		if (status == sc_kHelpRequestErrorCode.sc_kHelpRequestAlreadyProcessed || status == sc_kHelpRequestErrorCode.sc_kHelpRequestTrainAlreadyProcessed)
		{
			isSuccess = false;
			//Show [Sorry Order already fulfilled by someone else]
			message_ = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TRAIN_ORDER_ALREADY_FILLED);
		}

		if (status == sc_kHelpRequestErrorCode.sc_kHelpRequestTrainOrderExpired)
		{
			isSuccess = false;
		}
	}
}
