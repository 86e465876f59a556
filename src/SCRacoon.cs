/*
 * Runs the daily-bonus character on the grid. showDailyBonusChar activates it, sets the dialogue
 * text, places it on the first standing point and calls reachedAtdestination. That method idles
 * and talks, then schedules moveToDestination after 8 to 10 s. moveToDestination tweens to another
 * standing point and, on completion, calls reachedAtdestination again, so the two keep
 * alternating. Reorder ties the sorting order to the grid cell during the walk, and a touch inside
 * the collider opens the daily login spin popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public class SCRacoon : MonoBehaviour, IPointerDownHandler
{
    private GameObject contentNode;

    public DialogueBox _dialogueBox;

    public Transform dailyBonusCharParent;

    public Transform dailyBonusChar;

    public BoxCollider2D thisCollider;

    public Animator anim;

    public SortingGroup sortingGroup;

    GridPoint currentPosition;

    GridPoint targetPosition;

    /// <summary>
    /// Grid cells the character can stand on; index 0 is where it starts.
    /// </summary>
    GridPoint[] STANDINING_POINTS = new GridPoint[] { new GridPoint(65, 30), new GridPoint(65, 27), new GridPoint(65, 33), new GridPoint(66, 32), new GridPoint(66, 31) };

    private float walkingSpeed_ = 125f;

    GridSize objectSize = new GridSize(1, 1);

    // animation names
    string WalkBack = "WalkBack";
    string WalkFront = "WalkFront";
    string Idle = "Idle";

    string[] animationTriggers = { "Talking_1", "Talking_2", };

    /// <summary>
    /// Set in Awake, so getInstance returns null until an SCRacoon has woken, and afterwards the
    /// last one woken.
    /// </summary>
    static SCRacoon instance;

    private void Awake()
    {
        instance = this;
    }

    public static SCRacoon getInstance()
    {
        return instance;
    }

    public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation)
    {
        bool handled = false;
        if (isMyTouch(touchLocation, false))
        {
            menuPressed();
            handled = true;
        }
        return (handled);
    }

    public bool isMyTouch(Vector2 pixelPoint, bool isLeaderBoard)
    {
        // A disabled collider makes the character ignore touches.
        if (!thisCollider.enabled) { return false; }

        // The screen point is converted to world space and tested against the collider's bounds.
        Vector3 wp = Camera.main.ScreenToWorldPoint(pixelPoint);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        bool touched = thisCollider.bounds.Contains(touchPos);
        return (touched);
    }

    public void showDailyBonusChar()
    {
        dailyBonusCharParent.gameObject.SetActive(true);
        SetMessageLabel();
        SetStartingPosition();
        reachedAtdestination();
    }

    void SetStartingPosition()
    {
        currentPosition = STANDINING_POINTS[0];
        Vector2 pointAt = SCSettings.GetPositionAtGridPoint(currentPosition);
        dailyBonusCharParent.position = pointAt;
        Reorder();
    }

    private void setDirection()
    {
        GridPoint fromPosition = currentPosition;
        GridPoint toPosition = targetPosition;

        // Moves in which y falls use WalkBack and moves in which y rises use WalkFront. Moves
        // along x only choose the same way by x and mirror the sprite with scale x = -1. From
        // (65,30) to (65,33), y rises, so WalkFront plays unmirrored; equal points match no
        // branch.
        if (fromPosition.x > toPosition.x && fromPosition.y > toPosition.y)
        {
            anim.Play(WalkBack);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }
        else if (fromPosition.x < toPosition.x && fromPosition.y < toPosition.y)
        {
            anim.Play(WalkFront);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }
        else if (fromPosition.x > toPosition.x && fromPosition.y < toPosition.y)
        {
            anim.Play(WalkFront);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }
        else if (fromPosition.x < toPosition.x && fromPosition.y > toPosition.y)
        {
            anim.Play(WalkBack);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }
        else if (fromPosition.x > toPosition.x && fromPosition.y == toPosition.y)
        {
            anim.Play(WalkBack);
            dailyBonusCharParent.localScale = new Vector3(-1, 1, 1);
        }
        else if (fromPosition.x < toPosition.x && fromPosition.y == toPosition.y)
        {
            anim.Play(WalkFront);
            dailyBonusCharParent.localScale = new Vector3(-1, 1, 1);
        }
        else if (fromPosition.y < toPosition.y && fromPosition.x == toPosition.x)
        {
            anim.Play(WalkFront);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }
        else if (fromPosition.y > toPosition.y && fromPosition.x == toPosition.x)
        {
            anim.Play(WalkBack);
            dailyBonusCharParent.localScale = new Vector3(1, 1, 1);
        }


    }

    public void moveToDestination()
    {
        // Random.Range(int, int) excludes its upper bound, and Length - 1 is 4, so indices 0 to 3
        // are drawn and the point at index 4 is not chosen here.
        targetPosition = STANDINING_POINTS[Random.Range(0, STANDINING_POINTS.Length - 1)];

        if (currentPosition.x != targetPosition.x || currentPosition.y != targetPosition.y)
        {
            // Fires when the tween's own 1.2 s delay ends, so the walk animation starts with the
            // movement and not during the idle talk.
            Invoke("setDirection", 1.2f);

            _dialogueBox.DisableDialogueBox();

            Vector3 vector = (Vector3)SCSettings.GetPositionAtGridPoint(targetPosition);
            vector = new Vector3(vector.x, vector.y);
            float time = calculateRequiredTime(vector);

            // time is always walkingSpeed_ (125) and is passed as the tween speed, so the duration
            // follows from the distance. Reorder runs on every tween frame so the character sorts
            // correctly while it crosses cells.
            LeanTween.move(dailyBonusCharParent.gameObject, vector, time).setSpeed(time).setDelay(1.2f).setOnComplete(() =>
            {
                currentPosition = targetPosition;
                reachedAtdestination();
            }).setOnUpdate((float f) =>
            {
                Reorder();
            });
        }
        else
        {
            // Drawing the current point again retries at once; each retry is a fresh random draw.
            moveToDestination();
        }
    }

    public void reachedAtdestination()
    {
        _dialogueBox.ShowDialogueBox();
        // Undoes any mirroring left by setDirection before idling.
        dailyBonusCharParent.localScale = Vector3.one;
        anim.Play(Idle);
        string animationTrigger = animationTriggers[Random.Range(0, animationTriggers.Length)];
        // The random pick above is replaced, so the trigger set is always "Talking_2".
        animationTrigger = "Talking_2";
        anim.SetTrigger(animationTrigger);
        // The float overload is inclusive, giving a pause of 8 to 10 s before the next walk.
        float waitingTime = Random.Range(8f, 10f);
        Invoke("moveToDestination", waitingTime);
    }

    public float calculateRequiredTime(Vector3 targetPoint)
    {
        Vector3 curretPoint = transform.position;
        float time = calculateTime(curretPoint, targetPoint);
        // The distance-based result is replaced; the value returned is walkingSpeed_ whatever the
        // target.
        time = walkingSpeed_;
        return time;
    }

    public float calculateTime(Vector3 curretPoint, Vector3 targetPoint)
    {
        float distance = Vector3.Distance(curretPoint, targetPoint);
        // Example: 100 units at 125 / 3 ≈ 41.67 per second takes 2.4 s.
        float velocity = walkingSpeed_ / 3;
        float time = distance / velocity;
        return time;
    }

    void setRotationY(float fRotationY)
    {
    }

    void setPositionByGridPoint(GridPoint coordinates)
    {
    }

    void menuPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCPopUpManager popUpManager = SCGameState.sharedGameState(true).getPopUpManager();
        // The spin popup opens only when the popup manager accepts another popup; the tap sound
        // plays either way.
        if (popUpManager.canAdd())
        {
            SCDailyLoginSpin dailyLogindlg = SCDailyLoginSpin.getInstance(this);
            popUpManager.addAndShowPopUp(dailyLogindlg);
        }
    }

    public void closeDailyLoginCB()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void SetMessageLabel()
    {
        _dialogueBox.setDialogueBoxText(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.DAILY_BONUS_MESSAGE_FREE));
    }

    void Reorder()
    {
        GridPoint pointAt = SCSettings.getPointAt(transform.position);
        // With a height of 1, the bottom row is the current cell itself.
        GridPoint bottomOfMyObject = new GridPoint(pointAt.x, pointAt.y - objectSize.height + 1);
        // Cells with a larger x + y draw in front: (65,30) gives 71 × 95 + 10082 = 16827.
        int hashValueForOrder = (71 * bottomOfMyObject.x) + (71*bottomOfMyObject.y) + 10082;
        sortingGroup.sortingOrder = hashValueForOrder;
    }
}
