/*
 * Runs a tutorial pointing hand that repeats a gesture for the current tutorial step: sweeping
 * over crop patches, moving from the proposed object to the hen house, touching chickens, or
 * pointing at the bread maker. Each public play method is ignored while isPlayingAnimation is set.
 * Otherwise it sets canPlay and starts a setup method, either directly or after a delay. Setup
 * checks the user's tutorial step and then either places the hand and starts LeanTween moves, or
 * calls disableHandAnimation. Each loop goes on through tween completion callbacks that start MEC
 * coroutines or Invoke calls, until the step changes or disableHandAnimation clears the flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCHand_TutorialActions : MonoBehaviour
{
	public GameObject hand;

	public Transform item;

	private List<SCUIObject> patchObjects;

	private SCUIObject chickenCoop;

	private SCUIObject breadMaker;

	private List<SCUIAnimal> chickens;

	private bool isPlayingAnimation;

	private SCUser _user;

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static SCHand_TutorialActions instance;

	private int currentPatch;

	/// <summary>
	/// Generation counter for the harvest loop; disableHandAnimation increments it, so harvest
	/// coroutines and callbacks that captured an older value stop.
	/// </summary>
	private int harvestRun;

	/// <summary>
	/// Cleared by disableHandAnimation and checked inside the loops, so callbacks that were already
	/// scheduled return without continuing.
	/// </summary>
	private bool canPlay =true;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		this._user = SCGameState.sharedGameState(true).getUser();
	}

	public void playWheatHarvestAction()
	{
		if (!this.isPlayingAnimation)
		{
			this.isPlayingAnimation = true;
			canPlay = true;
			base.StopAllCoroutines();
			base.Invoke("setHarvestActionInitialPosition", 0.5f);
		}
	}

	private void setHarvestActionInitialPosition()
	{
		// The harvesting step targets filled patches and the seeding step targets idle ones; any
		// other step hides the hand.
		if (this._user.getTutorialStep() == (int)kTutorialStep.kTutorialCropsHarvestingAction || this._user.getTutorialStep() == (int)kTutorialStep.kTutorialCropsSeedingAction)
		{
			base.transform.position = item.position;
			this.hand.SetActive(true);
			if (this._user.getTutorialStep() == (int)kTutorialStep.kTutorialCropsHarvestingAction)
			{
				this.patchObjects = SCGameState.sharedGameState(true).getFarmManager().getPlowPatchesByStateR(sc_kPatchState.sc_kPatchStateFilled);
			}
			else
			{
				this.patchObjects = SCGameState.sharedGameState(true).getFarmManager().getPlowPatchesByStateR(sc_kPatchState.sc_kPatchStateIdle);
			}
			// Resetting here restarts the sweep from the first patch on every pass, after the hand
			// has been put back at the item.
			this.currentPatch = 0;
			MEC.Timing.RunCoroutine(this.playHarvest().CancelWith(base.gameObject));
		}
		else
		{
			this.disableHandAnimation();
		}
	}

	private System.Collections.Generic.IEnumerator<float> playHarvest()
	{
		// Captured before the wait, so this pass and its tween callback can tell whether a disable
		// happened in the meantime.
		int run = this.harvestRun;
		yield return MEC.Timing.WaitForSeconds(0.2f);
		if (!this.canPlay || run != this.harvestRun)
		{
			yield break;
		}
		// With three patches, the hand visits indices 0, 1 and 2, each visit in a new coroutine.
		// Then after 0.3 s setup runs again, re-reads the patch list and snaps the hand back to
		// item.
		LeanTween.move(gameObject, this.patchObjects[this.currentPatch].transform.position, 0.2f).setSpeed(400f).setOnComplete(delegate()
		{
			if (!this.canPlay || run != this.harvestRun)
			{
				return;
			}
			this.currentPatch++;
			if (this.currentPatch < this.patchObjects.Count)
			{
				MEC.Timing.RunCoroutine(playHarvest().CancelWith(this.gameObject));
			}
			else
			{
				base.Invoke("setHarvestActionInitialPosition", 0.3f);
			}
		});
	}

	public void playChickenPurchaseAction()
	{
		if (!this.isPlayingAnimation)
		{
			canPlay = true;
			this.isPlayingAnimation = true;
			base.StopAllCoroutines();
			this.chickenCoop = SCGameState.sharedGameState(true).getFarmManager().getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
			base.Invoke("setChickenPurchaseInitialPosition", 0.5f);
		}
	}

	private void setChickenPurchaseInitialPosition()
	{
		// This method is re-entered every second by playChickenPurchase, so checking canPlay here
		// ends the loop after a disable.
		if (this._user.getTutorialStep() == (int)kTutorialStep.kTutorialChickenPurchaseAction && canPlay)
		{
			// When no proposed object exists, nothing is scheduled and the hand is not disabled,
			// so isPlayingAnimation stays set.
			if (SCMainController.sharedMainController(true).proposedObject_ != null)
			{
				Transform transform = SCMainController.sharedMainController(true).proposedObject_.transform;
				base.transform.position = transform.position;
				this.hand.SetActive(true);
				LeanTween.move(base.gameObject, this.chickenCoop.getCentrePosition(), 0.2f).setSpeed(500f).setOnComplete(delegate()
				{
					MEC.Timing.RunCoroutine(this.playChickenPurchase().CancelWith(base.gameObject));
				});
			}
		}
		else
		{
			this.disableHandAnimation();
		}
	}

	private System.Collections.Generic.IEnumerator<float> playChickenPurchase()
	{
		yield return MEC.Timing.WaitForSeconds(1f);
		this.setChickenPurchaseInitialPosition();
	}

	public void playChickenFeedAction()
	{
		if (!this.isPlayingAnimation)
		{
			this.isPlayingAnimation = true;
			base.StopAllCoroutines();
			this.chickenCoop = SCGameState.sharedGameState(true).getFarmManager().getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
			this.chickens = ((SCUIHabitant)this.chickenCoop).getAnimalsArray();
			// isPlayingAnimation is set even when no animal array comes back, in which case setup
			// is never scheduled.
			if (this.chickens != null)
			{
				canPlay = true;
				base.Invoke("setChickenFeedIntialPosition", 0.5f);
			}
		}
	}

	private void setChickenFeedIntialPosition()
	{
		if (canPlay && (this._user.getTutorialStep() == (int)kTutorialStep.kTutorialFirstChickenFeedAction || this._user.getTutorialStep() == (int)kTutorialStep.kTutorialSecondChickenFeedAction))
		{
			base.transform.position = item.position;
			this.hand.SetActive(true);
			if (this.chickens != null)
			{
				LeanTween.move(base.gameObject, this.chickens[0].transform.position, 0.2f).setSpeed(400f).setOnComplete(delegate()
				{
					MEC.Timing.RunCoroutine(this.playChickenFeedAction_E().CancelWith(base.gameObject));
				});
			}
			
		}
		else
		{
			this.disableHandAnimation();
		}
	}

	private System.Collections.Generic.IEnumerator<float> playChickenFeedAction_E()
	{
		yield return MEC.Timing.WaitForSeconds(0.1f);
		// The hand goes from chicken 0 to chicken 1 and then, after a 0.1 s delay, to chicken 2,
		// so this path indexes three entries.
		LeanTween.move(gameObject, this.chickens[1].transform.position, 0.2f).setSpeed(400f).setOnComplete(delegate()
		{
			LeanTween.move(gameObject, this.chickens[2].transform.position, 0.2f).setSpeed(400f).setDelay(0.1f).setOnComplete(delegate()
			{
				base.Invoke("setChickenFeedIntialPosition", 1f);
			});
		});
	}

	public void playBreadMakingAction()
	{
		if (!this.isPlayingAnimation)
		{
			this.isPlayingAnimation = true;
			base.StopAllCoroutines();
			this.breadMaker = SCMainController.sharedMainController(true).selectedObject_;
			canPlay = true;
			MEC.Timing.RunCoroutine(playBreadMakingAction_E().CancelWith(base.gameObject));
		}
	}

	private System.Collections.Generic.IEnumerator<float> playBreadMakingAction_E()
	{
		// Each pass waits 1 s, snaps the hand to item, waits 0.1 s, moves to the bread maker's
		// centre, and then starts a new pass of this coroutine.
		if (this._user.getTutorialStep() == (int)kTutorialStep.kTutorialBreadMakingAction && canPlay)
		{
			yield return MEC.Timing.WaitForSeconds(1f);
			this.hand.SetActive(true);
			this.transform.position = this.item.transform.position;
			yield return MEC.Timing.WaitForSeconds(0.1f);
			LeanTween.move(gameObject, this.breadMaker.getCentrePosition(), 0.2f).setSpeed(400f).setOnComplete(delegate()
			{
				MEC.Timing.RunCoroutine(playBreadMakingAction_E().CancelWith(this.gameObject));
			});
		}
		else
		{
			this.disableHandAnimation();
		}
	}

	/// <summary>
	/// Shared stop for every loop: it hides the hand, cancels pending Invoke calls, and clears
	/// isPlayingAnimation so a later play call can start again.
	/// </summary>
	public void disableHandAnimation()
	{
		this.hand.SetActive(false);
		base.CancelInvoke();
		base.StopAllCoroutines();
		this.isPlayingAnimation = false;
		this.harvestRun++;
		canPlay = false;
	}
}
