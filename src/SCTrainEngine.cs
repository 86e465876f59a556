/*
 * Drives the train engine sprite. It switches the smoke on and off, keeps a one-shot flag for a
 * pending stop animation, and picks the next animation name when one finishes. Touches that land
 * inside its sprite are forwarded to the train orders manager. The first engine to wake is kept as
 * the instance, and later ones destroy their GameObject.
 */
using UnityEngine;

public class SCTrainEngine : MonoBehaviour
{
	private SpriteRenderer engineSp_;
	public GameObject smoke;

	private SCUITrain delegate_;

	private bool playEngineStoppingAnim_;

	private static SCTrainEngine trainEngine_;

	void Awake()
	{
		if (trainEngine_ == null) {
			trainEngine_ = this;
			// Only the kept instance gets its sprite renderer, which isMyTouch and getEngineImage
			// depend on.
			engineSp_ = GetComponent<SpriteRenderer> ();
		} else if (trainEngine_ != this) {
			Destroy(gameObject);
		}
	}

	public static SCTrainEngine getInstance() {
		return trainEngine_;
	}

	public void setDelegate(SCUITrain pdelegate) {
		delegate_ = pdelegate;
	}

	public void playAnimation(string animName) {

	}

	/// <summary>
	/// While the train moves, the end of "Default Timeline" with a stop pending clears the flag and
	/// picks "Slow_End". Any other finish loops "Default Timeline", and a train that is not moving
	/// gets "Stop".
	/// </summary>
	public void completedAnimationSequenceNamed(string name) {
		Debug.Log ("train anim name " + name);
		bool isTrainMoving = SCGameState.sharedGameState (true).getTrainOrdersManager ().isTrainMoving ();
		if (isTrainMoving) {
			string defaultTimeline = "Default Timeline";
			if (name == defaultTimeline && playEngineStoppingAnim_) {
				playEngineStoppingAnim_ = false;
				playAnimation ("Slow_End");
			} else {
				playAnimation (defaultTimeline);
			}
		} else {
			playAnimation ("Stop");
		}
		if (delegate_) {
		}
	}

	/// <summary>
	/// Only sets the flag read when the next animation finishes; dt is just logged.
	/// </summary>
	public void playEngineStopAnim(float dt) {
		Debug.Log ("play engine stop anim " + dt);
		playEngineStoppingAnim_ = true;
	}

	public void applyStopEngineSmokeSettings() {
		smoke.SetActive(false);
	}

	public void applyMoveEngineSmokeSettings() {
		smoke.SetActive(true);
	}

	public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation) {
		bool touchStatus = false;

		if (isMyTouch (touchLocation)) {
			SCGameState.sharedGameState(true).getTrainOrdersManager().showTrainOrders (modelPoint);
			touchStatus = true;
		}

		return touchStatus;
	}

	/// <summary>
	/// Tests the touch against the sprite's world bounds using only x and y, as the car does.
	/// </summary>
	public bool isMyTouch(Vector2 pixelPoint) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pixelPoint);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		bool touchStatus = engineSp_.bounds.Contains(touchPos);

		return touchStatus;
	}

	public SpriteRenderer getEngineImage() {
		return engineSp_;
	}

}
