/*
 * Drives a mine worker character that wanders between fixed local points, idles with a random
 * animation trigger, and walks into and back out of the mine. moveToDestination and
 * reachedAtdestination form a loop: each arrival plays idle and starts a coroutine that waits 5 to
 * 8 seconds, then picks a new point. On arrival a bubble shows a dynamite icon when the mine is
 * free, or a random collected reward when it is completed. playWalkInsideMine stops the loop by
 * cancelling coroutines and tweens. playWalkOutsideMine walks back through the first mine point to
 * the first standing point and restarts the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SC_MineWorker : MonoBehaviour
{


    private string IDLE = "Idle";
    private string WALKBACK = "WalkBack";
    private string WALKFRONT = "WalkFront";
    /// <summary>
    /// Trigger names that playIdleStanding_E picks from at random; Start caches the array length in
    /// idleTriggerCount.
    /// </summary>
    private string[] randomIdleTriggers = { "1", "2", "3" };
    private int idleTriggerCount;





    /// <summary>
    /// Local positions the worker wanders among; index 0 is also where it returns after leaving the
    /// mine.
    /// </summary>
    Vector2[] STANDINING_POINTS =
    {
        new Vector2(0f,0f),
        new Vector2(-100f,-50f),
        new Vector2(-50f,250f),
        new Vector2(50f,200f),
        new Vector2(250f,150f),
    };
    /// <summary>
    /// Entering the mine walks to point 1 and then point 2; leaving walks back through point 1.
    /// </summary>
    Vector2 INSIDE_MINE_POINT_1 = new Vector2(-460f, 400f);
    Vector2 INSIDE_MINE_POINT_2 = new Vector2(-600f, 300f);

    /// <summary>
    /// Passed through calculateRequiredTime into LeanTween's setSpeed, so every walk moves at this
    /// many units per second instead of lasting a fixed time.
    /// </summary>
    float walkingSpeed_ = 130f;
    Vector2 currentPosition = Vector2.zero;
    /// <summary>
    /// Set on each arrival and not set back to false in this class; it stops the playIdleAnimation
    /// methods from restarting the idle cycle and tells playWalkInsideMine to cancel running tweens
    /// and coroutines.
    /// </summary>
    bool isPlayingIdleAnim = false;
    /// <summary>
    /// Reward icon paths only accumulate; a path added twice is twice as likely to be shown.
    /// </summary>
    List<string> moleMineReward = new List<string>();
    /// <summary>
    /// Lets playWalkOutsideMine skip the return walk when the worker never went inside.
    /// </summary>
    bool hasGoneInsideMine = false;

    public Transform mineWorker;
    public Animator mineWorkerAnim;
    public BubbleStateNotification _bubbleNotification;
    public static SC_MineWorker instance;

    #region Unity Methods

    void Awake()
    {
        // Each Awake overwrites the static reference, so with several workers the last one to wake
        // is the one reachable through it.
        instance = this;
    }

    void Start()
    {
        idleTriggerCount = randomIdleTriggers.Length;
        dynamiteKeyPath = SCUtil.getThumnailImagePath("3_5_1");
        _mine = SCGameState.sharedGameState(true).getMoleMineManager().getMineModelObject();
        // Keeps the worker hidden until the mine intro tutorial step is done; showMineWorker
        // activates it later.
        checkIfMineWokerShouldBeEnabled();
    }

    void checkIfMineWokerShouldBeEnabled()
    {
        SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
        bool istutorialDone = tutorialManager.isDone(kTutorialStep.kTutorialMoleMineIntro);
        if (!istutorialDone)
        {
            mineWorker.gameObject.SetActive(false);
        }
    }

    #endregion

    public void showMineWorker()
    {
        mineWorker.gameObject.SetActive(true);
    }

    public void reachedAtdestination()
    {
        isPlayingIdleAnim = true;

        mineWorkerAnim.Play(IDLE);
        // Mirrors the sprite on x so it faces the same way whenever it idles.
        mineWorker.localScale = new Vector3(-1f, 1f, 1f);
        StartCoroutine(playIdleStanding_E());
    }

    string dynamiteKeyPath;
    SCMoleMineModel _mine;

    void showBubbleNotification()
    {
        // Only the free and completed states change the icon; in any other state the bubble keeps
        // its previous one.
        if (_mine.getMineState() == kMoleMineState.kMoleMineStateFree)
        {
            _bubbleNotification.setItemIcon(dynamiteKeyPath);
        }
        else if (_mine.getMineState() == kMoleMineState.kMoleMineStateCompleted)
        {
            if (moleMineReward != null && moleMineReward.Count > 0)
            {
                // Integer Random.Range excludes its maximum, so the index is always within 0 to
                // Count - 1.
                _bubbleNotification.setItemIcon(moleMineReward[UnityEngine.Random.Range(0, moleMineReward.Count)]);
            }
        }
    }

    public void moveToDestination()
    {
        // Integer Random.Range excludes its maximum, so with Length - 1 = 4 the pick comes from
        // indices 0 to 3.
        Vector2 destination = STANDINING_POINTS[UnityEngine.Random.Range(0, STANDINING_POINTS.Length - 1)];
        // When the pick matches the current point, the method calls itself to pick again.
        if (currentPosition.x != destination.x || currentPosition.y != destination.y)
        {
            setDirection(currentPosition, destination);
            // Updated before the tween starts, so it holds the target rather than the live
            // position.
            currentPosition = destination;
            float time = calculateRequiredTime(destination);
            LeanTween.moveLocal(mineWorker.gameObject, destination, time).setSpeed(time).setOnComplete(() =>
            {
                showBubbleNotification();
                reachedAtdestination();
            }
            );
        }
        else
        {
            moveToDestination();
        }

    }

    /// <summary>
    /// The vertical direction picks the walk clip and the horizontal direction picks the mirror.
    /// For example, from (0,0) to (-100,-50) both coordinates drop, so WalkFront plays at scale 1.
    /// Identical points match no branch.
    /// </summary>
    void setDirection(Vector2 current, Vector2 destination)
    {
        if (current.x > destination.x && current.y > destination.y)
        {
            mineWorkerAnim.Play(WALKFRONT);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (current.x < destination.x && current.y < destination.y)
        {
            mineWorkerAnim.Play(WALKBACK);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (current.x > destination.x && current.y < destination.y)
        {
            mineWorkerAnim.Play(WALKBACK);
            mineWorker.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (current.x < destination.x && current.y > destination.y)
        {
            mineWorkerAnim.Play(WALKBACK);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (current.x > destination.x && current.y == destination.y)
        {
            mineWorkerAnim.Play(WALKFRONT);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (current.x < destination.x && current.y == destination.y)
        {
            mineWorkerAnim.Play(WALKFRONT);
            mineWorker.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (current.y < destination.y && current.x == destination.x)
        {
            mineWorkerAnim.Play(WALKBACK);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (current.y > destination.y && current.x == destination.x)
        {
            mineWorkerAnim.Play(WALKFRONT);
            mineWorker.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Both methods restart the idle cycle only when the worker is not already idling.
    /// </summary>
    public void playIdleAnimationWithReward()
    {
        if (!isPlayingIdleAnim)
        {
            reachedAtdestination();
        }
    }


    public void playIdleAnimationWithoutReward()
    {
        if (!isPlayingIdleAnim)
        {
            reachedAtdestination();
        }
    }

    IEnumerator playIdleStanding_E()
    {
        string randomTrigger = randomIdleTriggers[UnityEngine.Random.Range(0, idleTriggerCount)];
        mineWorkerAnim.SetTrigger(randomTrigger);
        yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 8f));
        moveToDestination();
    }

    public void playWalkInsideMine()
    {
        if (isPlayingIdleAnim)
        {
            _bubbleNotification.disableNotification();
            // Stops the pending idle wait so it cannot call moveToDestination and pull the worker
            // away mid-walk.
            StopAllCoroutines();
            LeanTween.cancel(mineWorker.gameObject);
        }
        hasGoneInsideMine = true;
        mineWorker.transform.localScale = new Vector3(-1f, 1f, 1f);
        mineWorkerAnim.Play(WALKBACK);
        float time = calculateRequiredTime(INSIDE_MINE_POINT_1);
        LeanTween.moveLocal(mineWorker.gameObject, INSIDE_MINE_POINT_1, time).setSpeed(time).setOnComplete(() =>
        {

            mineWorkerAnim.Play(WALKFRONT);
            mineWorker.localScale = Vector3.one;
            time = calculateRequiredTime(INSIDE_MINE_POINT_2);
            LeanTween.moveLocal(mineWorker.gameObject, INSIDE_MINE_POINT_2, time).setSpeed(time).setOnComplete(() =>
            {
                mineWorkerAnim.StopPlayback();
            }
            );

        }
        );
    }

    public void playWalkOutsideMine()
    {
        if (hasGoneInsideMine)
        {
            mineWorker.transform.localScale = Vector3.one;
            mineWorkerAnim.Play(WALKBACK);
            float time = calculateRequiredTime(INSIDE_MINE_POINT_1);
            LeanTween.moveLocal(mineWorker.gameObject, INSIDE_MINE_POINT_1, time).setSpeed(time).setOnComplete(() =>
            {

                // Mirrors the sprite to face the standing area on the second leg.
                mineWorker.transform.localScale = new Vector3(-1f, 1f, 1f);
                mineWorkerAnim.Play(WALKFRONT);
                time = calculateRequiredTime(STANDINING_POINTS[0]);
                LeanTween.moveLocal(mineWorker.gameObject, STANDINING_POINTS[0], time).setSpeed(time).setOnComplete(() =>
                {
                    showBubbleNotification();
                    reachedAtdestination();
                }
                );

            }
            );
        }
        else
        {
            reachedAtdestination();
        }
    }

    /// <summary>
    /// Always returns walkingSpeed_ (130), whatever the target, because the distance-based value is
    /// overwritten; callers pass it to setSpeed.
    /// </summary>
    public float calculateRequiredTime(Vector3 targetPoint)
    {
        Vector3 currentPoint = mineWorker.position;
        float time = calculateTime(currentPoint, targetPoint);
        time = walkingSpeed_;
        return time;
    }

    /// <summary>
    /// Divides by a third of the walking speed, so a distance of 130 gives 130 / (130 / 3) = 3
    /// seconds.
    /// </summary>
    public float calculateTime(Vector3 curretPoint, Vector3 targetPoint)
    {
        float distance = Vector3.Distance(curretPoint, targetPoint);
        float skipRate = (walkingSpeed_ / 3f);
        float calculatedTime = distance / skipRate;
        return calculatedTime;
    }


    /// <summary>
    /// Called once per reward; nothing in this class clears the list.
    /// </summary>
    public void addMoleMineReward(string rewardImagePath)
    {
        moleMineReward.Add(rewardImagePath);
    }


    public Vector3 getMineWorkerPosition()
    {
        return mineWorker.position;
    }
}
