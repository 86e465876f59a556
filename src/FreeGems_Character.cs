/*
 * Moves the free-gems character between fixed grid standing points. On start it stands at the
 * first point, plays its board clip and schedules a move 8 to 10 seconds later. moveToDestination
 * picks a point, sets the walk clip and facing from the grid step, and tweens there while
 * re-sorting each frame. On arrival the cycle repeats. handleTouch lets a tap on the character's
 * sprite start the rewarded-video flow.
 */
using UnityEngine;
using System;

public class FreeGems_Character : MonoBehaviour {

    /// <summary>
    /// Grid cells the character may stand on. Index 0 is the starting cell.
    /// </summary>
    GridPoint[] STANDINING_POINTS = {

        new GridPoint(63, 22),
        new GridPoint(64, 22),
        new GridPoint(65, 22),
        new GridPoint(65, 21),
        new GridPoint(65, 20),
        new GridPoint(65, 19),

        };

    public GameObject freeGemsCharacter;

    public static FreeGems_Character instance;

    GridPoint currentPosition;

    UnityEngine.Rendering.SortingGroup sortingGroup;

    public Animator anim;

    float walkingSpeed_ = 125f;

    GridSize objectSize = new GridSize(1, 1);

    string WalkBack = "WalkBack";

    string WalkFront = "WalkFront";

    string TakingOutBoard = "TakingOutBoard";

    void Start () {

        // instance is assigned in Start, so any script that reads it before this Start has run
        // gets null.
        instance = this;

        sortingGroup = GetComponent<UnityEngine.Rendering.SortingGroup>();

        SetStartingPosition();

        // This call begins the idle-then-move loop that reachedAtdestination keeps going.
        reachedAtdestination();
    }

    void SetStartingPosition(){

        currentPosition = STANDINING_POINTS[0];

        Vector2 worldPos = SCSettings.GetPositionAtGridPoint(currentPosition);

        transform.position = worldPos;

        Reorder();

    }

    /// <summary>
    /// Decreasing y plays WalkBack and increasing y plays WalkFront. Along x alone, decreasing x
    /// plays WalkBack and increasing x plays WalkFront. An x scale of -1 mirrors the sprite. For
    /// example, (65,22) to (65,20) keeps x and lowers y, giving WalkBack unmirrored. Equal points
    /// match no branch.
    /// </summary>
    void setDirection(GridPoint current, GridPoint destination){

        if(current.x > destination.x && current.y > destination.y){

            anim.Play(WalkBack);

            freeGemsCharacter.transform.localScale = new Vector3(-1, 1, 1);

        }
        else if (current.x < destination.x && current.y < destination.y){

            anim.Play(WalkFront);

            freeGemsCharacter.transform.localScale = new Vector3(1, 1, 1);

        }
        else if (current.x > destination.x && current.y < destination.y){

            anim.Play(WalkFront);

            freeGemsCharacter.transform.localScale = new Vector3(1, 1, 1);

        }
        else if (current.x < destination.x && current.y > destination.y){

            anim.Play(WalkBack);

            freeGemsCharacter.transform.localScale = new Vector3(1, 1, 1);

        }
        else if (current.x > destination.x && current.y == destination.y){

            anim.Play(WalkBack);

            freeGemsCharacter.transform.localScale = new Vector3(-1, 1, 1);

        }
        else if (current.x < destination.x && current.y == destination.y){

            anim.Play(WalkFront);

            freeGemsCharacter.transform.localScale = new Vector3(-1, 1, 1);

        }
        else if (current.y < destination.y && current.x == destination.x){

            anim.Play(WalkFront);

            freeGemsCharacter.transform.localScale = new Vector3(1, 1, 1);

        }
        else if (current.y > destination.y && current.x == destination.x){

            anim.Play(WalkBack);

            freeGemsCharacter.transform.localScale = new Vector3(1, 1, 1);

        }

    }

    public void moveToDestination(){

        // The integer upper bound is exclusive, so indices 0 to 4 of the six are drawn and (65,19)
        // is never a target.
        int random = UnityEngine.Random.Range(0, STANDINING_POINTS.Length - 1);

        GridPoint targetPosition = STANDINING_POINTS[random];

        // If the drawn point is the current one, the method recurses at once to draw again.
        if (currentPosition.x != targetPosition.x || currentPosition.y != targetPosition.y)
        {

            setDirection(currentPosition, targetPosition);

            Vector3 targetPoint = SCSettings.GetPositionAtGridPoint(targetPosition);

            // Rebuilding the vector drops z to 0.
            targetPoint = new Vector3(targetPoint.x, targetPoint.y);

            float tweenDelayTime = calculateRequiredTime(targetPoint);

            // setSpeed makes LeanTween compute the duration from distance at 125 units per second.
            // For example, 250 units take 2 s.
            LeanTween.move(gameObject, targetPoint, tweenDelayTime).setSpeed(tweenDelayTime).setOnComplete(()=>
            {

                // currentPosition is updated after the next move is scheduled, and that move reads
                // it only after the 8 to 10 s delay.
                reachedAtdestination();

                currentPosition = targetPosition;

            }).setOnUpdate((float f) =>
            {

                // Re-sorting on every tween frame keeps draw order in step with the cell under the
                // character.
                Reorder();

            });

        }

        else
        {

            moveToDestination();

        }

    }

    /// <summary>
    /// The value from calculateTime is overwritten, so this always returns walkingSpeed_, which is
    /// 125.
    /// </summary>
    public float calculateRequiredTime(Vector3 targetPoint)
    {

        Vector3 currentPoint = this.transform.position;

        float timeRequired = calculateTime(currentPoint, targetPoint);

        timeRequired = walkingSpeed_;

        return timeRequired;

    }

    /// <summary>
    /// Time at a third of walkingSpeed_. For example, 125 units apart gives 125 / 41.67 = 3 s.
    /// </summary>
    public float calculateTime(Vector3 curretPoint, Vector3 targetPoint)
    {

        float pointDistance = Vector3.Distance(curretPoint, targetPoint);

        float referenceSpeedFactor = (walkingSpeed_ / 3.0f);

        float time = (pointDistance) / referenceSpeedFactor;

        return time;

    }
    public void reachedAtdestination(){

        // Clears any mirroring left from walking before the idle board clip plays.
        freeGemsCharacter.transform.localScale = Vector3.one;

        anim.Play(TakingOutBoard);

        float randomDestinationTime = UnityEngine.Random.Range(8f, 10f);

        Invoke("moveToDestination", randomDestinationTime);

    }

    public bool handleTouch(Vector3 touchLocation){

        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(touchLocation.x, touchLocation.y, 10.0f));

        Vector2 touchPos = new Vector2(pos.x, pos.y);

        bool didTouchCharacter = false;

        GameObject touchedCharacter = null;

        // The tap is converted to world space at z 10 and tested against the character sprite's
        // bounds. SendMessage reaches ShowRewardedVideo on the character object's components, such
        // as FreeGems.
        if (freeGemsCharacter.GetComponent<SpriteRenderer>().bounds.Contains(touchPos))
        {

            freeGemsCharacter.SendMessage("ShowRewardedVideo");

            didTouchCharacter = true;

        }

        return didTouchCharacter;

    }

    private void Reorder()
    {

        GridPoint gridPoint = SCSettings.getPointAt(transform.position);

        GridPoint rightBottomPosition = new GridPoint(gridPoint.x, gridPoint.y - objectSize.height + 1);

        // Order grows with x + y of the bottom-right cell, which equals the cell itself for a 1×1
        // size. For example, (63,22) gives 71·63 + 71·22 + 10082 = 16117.
        int order = (71) * rightBottomPosition.x + (71) * rightBottomPosition.y + 10082;

        sortingGroup.sortingOrder = order;

    }

}
