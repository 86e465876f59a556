/*
 * Runs the order-delivery truck on the farm map. It is a lazily created singleton, built from a
 * prefab, that moves between the shop, turn and end grid points through chained LeanTween moves.
 * Each step pushes a state into an Animator integer and updates the sprite sorting order from the
 * truck's grid position. deliverOrder sends the truck out, and arrival at the end point starts the
 * return trip; after a reload, resetTruckPosition rebuilds the trip from a PlayerPrefs flag. Taps
 * go through handleSingleTouchEvent, which either pays out the reward held in the truck model or
 * opens the orders popup. The fields isTruckAvailable_, truckState_ and truckModel_ are shared by
 * all these paths.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System.Collections.Generic;


using System;

public class SCOrderTruck : SCLayer
{
		[SerializeField]private
		GameObject[] boxes_;

		[SerializeField]private
		GameObject mainNode_;

		[SerializeField]
		private GameObject[] coinsSacks;

		/// <summary>
		/// Sprites used as the tap hit area: a touch counts when it falls inside the bounds of any
		/// one of them.
		/// </summary>
		[SerializeField]private
		SpriteRenderer[] contentNode_;

		[SerializeField]private
		ParticleSystem dustTrail_Back;

		[SerializeField]private
		ParticleSystem dustTrail_Front;

		[SerializeField]private
		ParticleSystem coinParticle_1;

		[SerializeField]private
		ParticleSystem coinParticle_2;

		/// <summary>
		/// Durations in seconds. The "turn" leg tweens to the point the truck is already at, so
		/// timeToTakeTurn is only a hold while the Animator shows the turn. A departure after its
		/// delay takes 4 + 0.3 + 6.5 = 10.8s, and the paid return takes 6.5 + 0.3 + 4 = 14.8s plus
		/// its 4s wait.
		/// </summary>
		private float timeToTakeTurn = 0.3f;
		private float timeTurnToEndPoint = 6.5f;
		private float timeHomeToTurnPoint = 4f;

		/// <summary>
		/// Assigned a Vector2, so z is 0; getUIDropPositionForShop converts it back to Vector2.
		/// </summary>
		private Vector3 UIDropPositionForTruck = new Vector2 (800f, -2015f);

		/// <summary>
		/// setAnimatorState sends the numeric value as the Animator "status": 0 to 9 in the order
		/// listed, 12 for the idle-with-reward state and 25 for not present.
		/// </summary>
		public enum kTruckStates
		{
				kSCTruckDefault,
				kSCTruckDeliverB4Turn,
				kSCTruckDeliverTurn,
				kSCTruckDeliverAfterTurn,
				kSCTruckReturnB4Turn,
				kSCTruckReturnTurn,
				kSCTruckReturnAfterTurn,
				kSCTruckTutorialB4Turn,
				kSCTruckTutorialTurn,
				kSCTruckTutorialAfterTurn,
				kSCTruckNotPresent = 25,
				kSCTruckReturnWithRewardIdle = 12,
		}

		private GameObject orderTruck;

		/// <summary>
		/// Set by initTruck, through sharedInstance(), to the component on the prefab copy.
		/// </summary>
		private static SCOrderTruck sharedInstance_;

		private Vector2 shopPosition;
		private Vector2 endPointPosition;
		private Vector2 turnPositionGoing;

		private GridPoint gridEndPoint;
		private GridPoint gridTurnPoint;
		private GridPoint gridDefaultPoint;

		private GridSize objectSize;

		/// <summary>
		/// Camera focus targets for the tutorial arrival only; the truck's own path uses
		/// gridEndPoint, gridTurnPoint and gridDefaultPoint.
		/// </summary>
		private GridPoint gridEndPointforTruckFocus_Tutorial;
		private GridPoint gridTurnPointforTruckFocus_Tutorial;
		private GridPoint gridDefaultPointforTruckFocus_Tutorial;

		private bool isTutorialOn_;

		/// <summary>
		/// False while the truck is travelling or holds an unpaid reward. collectOrderReward does
		/// nothing while it is false.
		/// </summary>
		private bool isTruckAvailable_;
		/// <summary>
		/// Read by handleSingleTouchEvent: taps only act in the Default and ReturnWithRewardIdle
		/// states.
		/// </summary>
		private kTruckStates truckState_;
		private Image parentNode_;

		private SCOrdersModel order_;

		private SCOrdersTruckModel truckModel_;

		private SCFarmStatsManager farmStatsManager_;

		/// <summary>
		/// Converts the path grid points to world positions, which the movement and positioning
		/// code needs before anything else runs. If the stored truck order still holds coins or XP,
		/// the truck starts out unavailable.
		/// </summary>
		void initilise ()
		{
				gridEndPointforTruckFocus_Tutorial = new GridPoint (69, 65);
				gridTurnPointforTruckFocus_Tutorial = new GridPoint (68, 24);
				gridDefaultPointforTruckFocus_Tutorial = new GridPoint (42, 31);

				gridEndPoint = new GridPoint (68, 117);
				gridTurnPoint = new GridPoint (68, 24);
				gridDefaultPoint = new GridPoint (39, 24);

				objectSize = new GridSize (4, 2);

				endPointPosition = SCSettings.GetPositionAtGridPoint (gridEndPoint);
				shopPosition = SCSettings.GetPositionAtGridPoint (gridDefaultPoint);
				turnPositionGoing = SCSettings.GetPositionAtGridPoint (gridTurnPoint);

				truckModel_ = SCGameState.sharedGameState (true).getTruckOrderManager ().getTruckOrder ();

				if (truckModel_ != null && (truckModel_.getCoins () > 0 || truckModel_.getXPs () > 0)) {
						isTruckAvailable_ = false;
						SC.Log ("SCOrderTruck::SCOrderTruck() : coins: " + truckModel_.getCoins () + " xps: " + truckModel_.getXPs ());
				} else {
						isTruckAvailable_ = true;
				}

				isTutorialOn_ = false;
				Reorder ();
		}

		/// <summary>
		/// initilise must run before the localPosition line, because shopPosition is zero until it
		/// has computed it. The truck is parked at the shop with the rear dust trail stopped.
		/// </summary>
		static SCOrderTruck initTruck ()
		{
				var truck = UnityEngine.Object.Instantiate (SCMainController.sharedMainController (true).orderTruckPrefab);
				sharedInstance_ = truck.GetComponent<SCOrderTruck> ();
				if (sharedInstance_.orderTruck != null) {
						sharedInstance_.orderTruck = null;
				}

				sharedInstance_.orderTruck = truck;
				sharedInstance_.initilise ();

				sharedInstance_.orderTruck.transform.localPosition = new Vector3 (sharedInstance_.shopPosition.x, sharedInstance_.shopPosition.y, 0);
				sharedInstance_.Reorder ();

				sharedInstance_.dustTrail_Back.Stop ();

				return sharedInstance_;
		}

		// This function will be called when user taps on truck.

		private void truckPressed ()
		{
				// A truck holding a reward pays out on tap and plays both coin bursts. Otherwise
				// the order map is refilled and the orders popup is shown, if the popup manager
				// accepts it.
				if (truckModel_ != null) {
						var xps = truckModel_.getXPs ();
						var coins = truckModel_.getCoins ();
						if (coins > 0 || xps > 0) {
								collectOrderReward ();
								coinParticle_1.Play ();

								coinParticle_2.Play ();
								return;
						}
				}

				ELMap tempMap = SCGameState.sharedGameState (true).getTruckOrderManager ().getFilledPosMapR ();
				SCGameState.sharedGameState (true).getTruckOrderManager ().addOrderToMapIfAvailable (tempMap);

				SCPopUpManager popUpManager = SCGameState.sharedGameState (true).getPopUpManager ();
				// canAdd is checked before and again after getting the shared popup, and only then
				// is the popup shown, the board refreshed and the attribute window closed.
				if (popUpManager.canAdd ()) {
						SCOrdersPopup orderPopUp = SCOrdersPopup.sharedOrderPopup (true);
						if (popUpManager.canAdd ()) {
								popUpManager.addAndShowPopUp (orderPopUp);
								SCGameState.sharedGameState (true).getTruckOrderManager ().updateOrdersBoard ();
								SCMainController.sharedMainController (true).removeAttributeWindow (false);
						}
				}
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
		}

		private void setArrayVisibleTo (GameObject[] pArray, bool visibleTo)
		{
		}

		/// <summary>
		/// Only Default and TutorialAfterTurn set isTruckAvailable_ to true. Every other state
		/// leaves it as it was, so the callers that end a trip set it themselves.
		/// </summary>
		private void setTruckStateTo (kTruckStates state)
		{
				truckState_ = state;
				setAnimatorState ((int)state);

				switch (state) {
				case kTruckStates.kSCTruckDefault:
						isTruckAvailable_ = true;
						setArrayVisibleTo (coinsSacks, false);
						setArrayVisibleTo (boxes_, false);
						break;

				case kTruckStates.kSCTruckTutorialB4Turn:
				case kTruckStates.kSCTruckTutorialTurn:
						setArrayVisibleTo (coinsSacks, false);
						setArrayVisibleTo (boxes_, false);
						break;

				case kTruckStates.kSCTruckTutorialAfterTurn:
						isTruckAvailable_ = true;
						setArrayVisibleTo (coinsSacks, false);
						setArrayVisibleTo (boxes_, false);
						break;

				case kTruckStates.kSCTruckDeliverB4Turn:
				case kTruckStates.kSCTruckDeliverAfterTurn:
						setArrayVisibleTo (coinsSacks, false);
						setArrayVisibleTo (boxes_, true);
						break;

				case kTruckStates.kSCTruckReturnB4Turn:
				case kTruckStates.kSCTruckReturnAfterTurn:
						setArrayVisibleTo (coinsSacks, true);
						setArrayVisibleTo (boxes_, false);
						break;

				default:
						break;
				}
		}

		private void setAnimatorState (int state)
		{
				GetComponent<Animator> ().SetInteger ("status", state);
		}

		/// <summary>
		/// The first call instantiates the prefab through initTruck; later calls reuse that
		/// instance.
		/// </summary>
		public static SCOrderTruck sharedInstance ()
		{
				if (sharedInstance_ == null) {
						sharedInstance_ = initTruck ();
				}

				return sharedInstance_;
		}

		/// <summary>
		/// Re-reads the truck order and, if it holds coins or XP, adds the currency and experience,
		/// finishes the collect tutorial step, launches a bezier coin effect from the truck, and
		/// zeroes and posts the order. The state then returns to Default whether or not anything
		/// was paid.
		/// </summary>
		public void collectOrderReward ()
		{
				if (isTruckAvailable_) {
						truckModel_ = SCGameState.sharedGameState (true).getTruckOrderManager ().getTruckOrder ();

						if (truckModel_ != null) {
								var xps = truckModel_.getXPs ();
								var coins = truckModel_.getCoins ();
								SC.Log ("SCOrderTruck::collectOrderReward() coins: " + coins + " xps :" + xps);

								if ((coins > 0 || xps > 0)) {
										SoundManager.sharedSoundManager (true).playTruckCollectEffect ();

										// The currency, XP, tutorial, reset and server-post calls
										// all run between stopPosting and resumePosting.
										SCGameState.sharedGameState (true).stopPosting ();
			                  SCMainController.sharedMainController (true).updateAndLogCurrency(coins, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "TRUCKORDER", "");
			                  SCLevelController.sharedSCLevelController(true).updateExperienceLevel(xps, shopPosition);

										SCTutorialManager tutorialManager = SCGameState.sharedGameState (true).getTutorialManager ();
										bool tutorialBitDone1 = tutorialManager.isDone (kTutorialStep.kTutorialTruckCollectAction);
										if (!tutorialBitDone1) {
												tutorialManager.setDone (kTutorialStep.kTutorialTruckCollectAction, 1f);
										}

										GameObject floatCurrency = new GameObject ();
										SCBezierEffectControlLayer bezierCoins = floatCurrency.AddComponent (typeof(SCBezierEffectControlLayer)) as SCBezierEffectControlLayer;
										bezierCoins.createBezierStars (getTruckPosition(), coins, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 0);

										// Zeroing the model here means a second tap finds no
										// reward and opens the orders popup instead.
										truckModel_.setXPs (0);
										truckModel_.setCoins (0);
										SCGameState.sharedGameState (true).getTruckOrderManager ().postDeliveredOrderToServer (0, 0, "1");

										SCQuestManager questManager = SCGameState.sharedGameState (true).getQuestManager ();
										questManager.performQuestAction (sc_kQuestAction.sc_kQuestActionTruckOrders, string.Empty, 1);

										SCGameState.sharedGameState (true).resumePosting ();
								}
						}

						setTruckStateTo (kTruckStates.kSCTruckDefault);
				}
		}

		/// <summary>
		/// Tutorial arrival: the camera holds on the end point for 4s while the HUD is hidden, then
		/// follows the truck from the end point to the turn and on to the shop. At the shop the
		/// flag is written, the arrival tutorial step is finished and touch control returns to
		/// normal.
		/// </summary>
		private IEnumerator startTruckArrvialTutorial ()
		{
				BitBenderGames.MobileTouchCamera.Instance.setTruckTutorialMode (true);
				CCLayerPanZoom.getSharedPanZoom ().resetTouchState (true);

				BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = 2f;
				if (SCMainController.sharedMainController (true).isAttWindowOpenInPreviousFrame) {
						SCAttributeWindow.Instance.RemoveAttributeWindow ();
				}

				SCControlLayer.sharedControlLayer (true).showMainHud (false);
				BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget (SCSettings.GetPositionAtGridPoint (gridEndPointforTruckFocus_Tutorial),
						800);

				yield return new WaitForSeconds (4f);

				setTruckStateTo (kTruckStates.kSCTruckTutorialB4Turn);

				// 6.5 + 1 = 7.5s, so the camera pan runs a second longer than the truck's 6.5s
				// leg.
				BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = timeTurnToEndPoint + 1;
				BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget (SCSettings.GetPositionAtGridPoint (gridTurnPointforTruckFocus_Tutorial),
						800);

				LeanTween.move (this.gameObject, turnPositionGoing, timeTurnToEndPoint).setOnComplete (() => {
						setTruckStateTo (kTruckStates.kSCTruckTutorialTurn);

						BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = timeTurnToEndPoint;
						BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget (SCSettings.GetPositionAtGridPoint (gridDefaultPointforTruckFocus_Tutorial),
								800);

						// A tween to the same point: a 0.3s pause while the Animator is in the
						// tutorial turn state.
						LeanTween.move (this.gameObject, turnPositionGoing, timeToTakeTurn).setOnComplete (() => {
								SoundManager.sharedSoundManager (true).playTruckEngineEffect ();
								setTruckStateTo (kTruckStates.kSCTruckTutorialAfterTurn);

								LeanTween.move (this.gameObject, shopPosition, timeHomeToTurnPoint).setOnComplete (() => {
										dustTrail_Back.Stop ();
										setTruckStateTo (kTruckStates.kSCTruckDefault);
										isTruckAvailable_ = true;
										PlayerPrefs.SetInt ("truck_reached_orders_board", 11);
										PlayerPrefs.Save ();

										SCTutorialManager tutorialManager = SCGameState.sharedGameState (true).getTutorialManager ();
										bool tutorialBitDone1 = tutorialManager.isDone (kTutorialStep.kTutorialTruckArrivalStart);
										if (!tutorialBitDone1) {
												tutorialManager.setDone (kTutorialStep.kTutorialTruckArrivalStart, 3f);
										}

										SoundManager.sharedSoundManager (true).playTruckSingleHornEffect ();
										SoundManager.sharedSoundManager (true).playTruckEngineEffect ();

										BitBenderGames.MobileTouchCamera.Instance.setTruckTutorialMode (false);
										CCLayerPanZoom.getSharedPanZoom ().resetTouchState (false);
								});
						});
				});
		}

		/// <summary>
		/// Return trip from the end point after a 4s wait. Each leg calls Reorder on every update
		/// so that draw order follows the truck. At the shop it idles in the reward state, becomes
		/// available and writes the flag that resetTruckPosition reads.
		/// </summary>
		private IEnumerator startTruckArrvialWithReward ()
		{
				yield return new WaitForSeconds (4f);
				setTruckStateTo (kTruckStates.kSCTruckReturnB4Turn);
				dustTrail_Back.Play ();

				LeanTween.move (this.gameObject, turnPositionGoing, timeTurnToEndPoint).setOnComplete (() => {
						setTruckStateTo (kTruckStates.kSCTruckReturnTurn);
						LeanTween.move (this.gameObject, turnPositionGoing, timeToTakeTurn).setOnComplete (() => {
								SoundManager.sharedSoundManager (true).playTruckEngineEffect ();
								setTruckStateTo (kTruckStates.kSCTruckReturnAfterTurn);

								LeanTween.move (this.gameObject, shopPosition, timeHomeToTurnPoint).setOnComplete (() => {
										dustTrail_Back.Stop ();
										setTruckStateTo (kTruckStates.kSCTruckReturnWithRewardIdle);

										// Only when the arrival tutorial is done but the collect
										// step isn't: embed the ship note once, and mark the
										// return-wait step done.
										SCTutorialManager tutorialManager = SCGameState.sharedGameState (true).getTutorialManager ();
										bool tutorialBitDone1 = tutorialManager.isDone (kTutorialStep.kTutorialTruckArrivalStart);
										bool tutorialBitDone2 = tutorialManager.isDone (kTutorialStep.kTutorialTruckCollectAction);
										if (tutorialBitDone1 && !tutorialBitDone2) {
												bool tutorialBitDone3 = tutorialManager.isDone (kTutorialStep.kTutorialOrderShipNote);
												if (!tutorialBitDone3) {
														tutorialManager.embedTutorialBit (kTutorialStep.kTutorialOrderShipNote);
												}
												bool tutorialBitDone4 = tutorialManager.isDone (kTutorialStep.kTutorialTruckReturnWaitAction);
												if (!tutorialBitDone4) {
														tutorialManager.setDone (kTutorialStep.kTutorialTruckReturnWaitAction, 2f);
												}
										}
										isTruckAvailable_ = true;

										PlayerPrefs.SetInt ("truck_reached_orders_board", 11);
										PlayerPrefs.Save ();
										SoundManager.sharedSoundManager (true).playTruckSingleHornEffect ();
										SoundManager.sharedSoundManager (true).playTruckEngineEffect ();
										Reorder ();
								}).setOnUpdate ((float f) => {
										Reorder ();
								});
						}).setOnUpdate ((float f) => {
								Reorder ();
						});
				}).setOnUpdate ((float f) => {
						Reorder ();
				});
		}

		/// <summary>
		/// Gives the world position with z dropped; the coin effect in collectOrderReward starts
		/// from here.
		/// </summary>
		public Vector2 getTruckPosition ()
		{
				var localPosition = (Vector2)transform.position;
				return localPosition;
		}

		public GridPoint getTruckStopPoint ()
		{
				return gridDefaultPoint;
		}

		public void setParentNode (Image node)
		{
		}

		public void setTouchable (bool touchable)
		{

		}

		/// <summary>
		/// Sends the truck out. The flag is written before the truck leaves, the truck becomes
		/// unavailable, delivery stats are posted through a fresh SCFarmStatsManager, and startTime
		/// is passed on as the delay before the truck moves.
		/// </summary>
		public void deliverOrder (float startTime)
		{
				SC.Log ("SCOrderTruck::deliverOrder() called");
				PlayerPrefs.SetInt ("truck_reached_orders_board", 11);
				PlayerPrefs.Save ();
				truckModel_ = SCGameState.sharedGameState (true).getTruckOrderManager ().getTruckOrder ();
				isTruckAvailable_ = false;
				SoundManager.sharedSoundManager (true).playTruckDoubleHornEffect ();
				SoundManager.sharedSoundManager (true).playTruckDepartureEffect ();

				if (farmStatsManager_ != null) {
						farmStatsManager_ = null;
				}

				farmStatsManager_ = new SCFarmStatsManager ();
				farmStatsManager_.postTruckDeliveryToServer ();

				StartCoroutine (startTruckDeparture (startTime));
		}

		/// <summary>
		/// The state switches to DeliverB4Turn at once, but the truck only moves after the delay.
		/// Reaching the end point stops the engine sound and starts the return trip through
		/// truckOrderDeliveredCB.
		/// </summary>
		private IEnumerator startTruckDeparture (float time)
		{
				setTruckStateTo (kTruckStates.kSCTruckDeliverB4Turn);

				yield return new WaitForSeconds (time);

				LeanTween.move (this.gameObject, turnPositionGoing, timeHomeToTurnPoint).setOnComplete (() => {
						setTruckStateTo (kTruckStates.kSCTruckDeliverTurn);
						LeanTween.move (this.gameObject, turnPositionGoing, timeToTakeTurn).setOnComplete (() => {
								setTruckStateTo (kTruckStates.kSCTruckDeliverAfterTurn);

								LeanTween.move (this.gameObject, endPointPosition, timeTurnToEndPoint).setOnComplete (() => {
										stopEngineSoundCB ();
										truckOrderDeliveredCB ();
								}).setOnUpdate ((float f) => {
										Reorder ();
								});
						});
				}).setOnUpdate ((float f) => {
						Reorder ();
				});
		}

		public void setIsTruckAvailable (bool available)
		{
				isTruckAvailable_ = available;
		}

		public void stopEngineSoundCB ()
		{
				SoundManager.sharedSoundManager (true).stopTruckEngineEffect ();
		}

		public void collectOrderRewardCB ()
		{

		}

		public void truckTutorialArrival ()
		{
				StartCoroutine (startTruckArrvialTutorial ());
		}

		public void truckOrderDeliveredCB ()
		{
				StartCoroutine (startTruckArrvialWithReward ());
		}

		/// <summary>
		/// Puts a truck that is already home into the idle-with-reward state without moving it. It
		/// refreshes the orders popup if one exists, updates the tutorial bits, and, during a
		/// tutorial run, finishes the arrival step if it is still open.
		/// </summary>
		public void truckReturnedToShopCB ()
		{
				setIsTruckAvailable (true);

				SCOrdersPopup oPopup = SCGameState.sharedGameState (true).getTruckOrderManager ().getOrdersPopupRefrence ();
				if (oPopup != null) {
						oPopup.refreshViews (oPopup.selectedOrderIndex);
				}

				setTruckStateTo (kTruckStates.kSCTruckReturnWithRewardIdle);
		
				stopEngineSoundCB ();

				SCTutorialManager tutorialManager = SCGameState.sharedGameState (true).getTutorialManager ();
				bool tutorialBitDone1 = tutorialManager.isDone (kTutorialStep.kTutorialTruckArrivalStart);
				bool tutorialBitDone2 = tutorialManager.isDone (kTutorialStep.kTutorialTruckCollectAction);
				if (tutorialBitDone1 && !tutorialBitDone2) {
						bool tutorialBitDone3 = tutorialManager.isDone (kTutorialStep.kTutorialOrderShipNote);
						if (!tutorialBitDone3) {
								tutorialManager.embedTutorialBit (kTutorialStep.kTutorialOrderShipNote);
						}
						tutorialManager.setDone (kTutorialStep.kTutorialTruckReturnWaitAction, 2f);
				}

				// isTutorialOn_ is cleared here so that a later reset doesn't treat the truck as
				// being in the tutorial again.
				if (isTutorialOn_) {
						if (!tutorialBitDone1) {
								tutorialManager.setDone (kTutorialStep.kTutorialTruckArrivalStart, 2f);
						}
						isTutorialOn_ = false;
				}

				SoundManager.sharedSoundManager (true).playTruckDoubleHornEffect ();
		}

		/// <summary>
		/// Restores the truck after load or on request. NotPresent parks it at the end point as
		/// unavailable and returns early. An available truck outside the tutorial idles at the
		/// shop, in the reward state if coins or XP are pending. Any other case resumes a trip.
		/// </summary>
		public void resetTruckPosition (kTruckStates truckState = kTruckStates.kSCTruckDefault)
		{
				SC.Log ("SCOrderTruck::resetTruckPosition() called");
				Vector2 destination;
				switch (truckState) {
				case kTruckStates.kSCTruckTutorialB4Turn:
						isTutorialOn_ = true;
						orderTruck.transform.localPosition = new Vector3 (endPointPosition.x, endPointPosition.y, 0f);
						break;
				case kTruckStates.kSCTruckNotPresent:
						isTruckAvailable_ = false;
						orderTruck.transform.localPosition = new Vector3 (endPointPosition.x, endPointPosition.y, 0f);
						return;
				default:
						isTutorialOn_ = false;
						break;
				}
				truckModel_ = SCGameState.sharedGameState (true).getTruckOrderManager ().getTruckOrder ();
				if (truckModel_ != null) {
						SC.Log ("SCOrderTruck::SCOrderTruck() : coins: " + truckModel_.getCoins () + " xps: " + truckModel_.getXPs ());
				}
				if (isTruckAvailable_ && !isTutorialOn_) {
					
						if (truckModel_ != null && (truckModel_.getCoins () > 0 || truckModel_.getXPs () > 0)) {
								setTruckStateTo (kTruckStates.kSCTruckReturnWithRewardIdle);
						} else {
								setTruckStateTo (kTruckStates.kSCTruckDefault);
						}

						destination = shopPosition;
				} else {
						// This local hides the field. PlayerPrefs returns 10 when the flag was
						// never written; the code in this class only writes 11. So 10 resumes the
						// return trip from the end point, and any other value treats the truck as
						// back at the shop.
						int truckState_ = isTutorialOn_ == false ? PlayerPrefs.GetInt ("truck_reached_orders_board", 10) : 10;

						if (isTutorialOn_) {
							
								destination = endPointPosition;
								// StartCoroutine runs the coroutine up to its first 4s wait right
								// away, so the position set below is in place before any tween
								// starts.
								truckTutorialArrival ();
						} else if (truckState_ == 10) {
								setArrayVisibleTo (coinsSacks, true);
								destination = endPointPosition;
								truckOrderDeliveredCB ();
						} else {
								setArrayVisibleTo (coinsSacks, true);
								destination = shopPosition;
								truckReturnedToShopCB ();
						}
				}
				// Applied after the callbacks above; the tweens they start only begin after the 4s
				// wait.
				orderTruck.transform.localPosition = new Vector3 (destination.x, destination.y, 0f);
		}

		public bool getIsTruckAvailable ()
		{
				return isTruckAvailable_;
		}

		public Vector2 getShopPosition ()
		{
				return shopPosition;
		}

		public Vector2 getUIDropPositionForShop ()
		{
				return UIDropPositionForTruck;
		}

		#region SCStats methods

		public virtual void scStatsHandleRequestSucess ()
		{
		}

		public virtual void scStatsHandleRequestFailure ()
		{
		}

		#endregion

		#region SCTouchHandler methods

		/// <summary>
		/// Accepts every point; the real hit test is in handleSingleTouchEvent.
		/// </summary>
		public bool isMyTouch (Vector2 pixelPoint)
		{
				return true;
		}

		/// <summary>
		/// Projects the screen touch into world space and tests it against each content sprite. It
		/// returns true for any hit, even when the state ignores the tap, so taps on a moving truck
		/// are consumed without doing anything.
		/// </summary>
		public bool handleSingleTouchEvent (GridPoint modelPoint, Vector2 touchLocation)
		{
				Vector3 touchedLocation3D = Camera.main.ScreenToWorldPoint (touchLocation);
				Vector2 touchedLocation2d = new Vector2 (touchedLocation3D.x, touchedLocation3D.y);
				bool shouldProceed = false;

				for (int i = 0; i < contentNode_.Length; i++) {
						if (contentNode_ [i].bounds.Contains (touchedLocation2d)) {
								shouldProceed = true;
						}
				}

				if (shouldProceed) {
						if (truckState_ == kTruckStates.kSCTruckDefault || truckState_ == kTruckStates.kSCTruckReturnWithRewardIdle) {
								truckPressed ();
						}
						return true;
				}
				return false;
		}

		#endregion

		/// <summary>
		/// Derives the sorting order from the truck's grid cell, with y shifted by 1 - height
		/// (height is 2, so y - 1). For example, cell (40, 25) becomes (40, 24), and z = 71·40 +
		/// 71·24 + 10082 = 14626. A larger x + y gives a higher order, so the truck is drawn in
		/// front.
		/// </summary>
		void Reorder ()
		{
				var position = SCSettings.getPointAt (transform.position);
				position = new GridPoint (position.x,
						position.y - objectSize.height + 1);
				int z = 71 * position.x + 71 * position.y + 10082;
				GetComponent<UnityEngine.Rendering.SortingGroup> ().sortingOrder = z;
		}
}
