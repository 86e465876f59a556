/*
 * Assigns crab destination points so that crabs avoid sharing a point, and routes screen taps to
 * crabs. Start marks every point free in an ELMap keyed by index string, then tells each crab in
 * allCrabs to start. Each crab then calls getRandomCrabPoint to claim a point and release its old
 * one. handleTouch converts a screen tap to world space and plays the touch animation on the first
 * crab whose sprite bounds contain it.
 */
using System;
using UnityEngine;

public class Env_CrabManager : MonoBehaviour {

    public SpriteRenderer[] allCrabs;

    int totalCrabPoints;

    /// <summary>
    /// These are local positions a crab can stand at. The array index is the key used in
    /// availableCrabPoints.
    /// </summary>
    Vector2[] crabPoints = new Vector2[]{

        new Vector2(150,-50),

        new Vector2(500, -100),

        new Vector2(700, 0),

        new Vector2(1000, 50),

        new Vector2(-150, -300),

        new Vector2(550, 30),

        new Vector2(-35, -145),

        new Vector2(125, -210),

        new Vector2(-200, -400)

    };

    ELMap availableCrabPoints;

    public static Env_CrabManager instance;

    /// <summary>
    /// Set in Awake so that crabs can reach the manager through instance.
    /// </summary>
    void Awake(){instance = this;}

    void Start () {

        totalCrabPoints = crabPoints.Length;

        availableCrabPoints = new ELMap();

        for (int i = 0; i < totalCrabPoints; i++)
        {
            availableCrabPoints.setKeyValue((i).ToString(), new ELBool(false));
        }

        for (int i = 0; i < allCrabs.Length;i++){
            allCrabs[i].gameObject.SendMessage("startCrabAnimation");
        }

    }


    /// <summary>
    /// Draws a random index, and if that point is taken, scans upward for the first free one, then
    /// downward from the drawn index. For example, with 9 points, if 7 and 8 are taken the downward
    /// scan starts at 6. If every point is taken, the drawn index is returned anyway. The old point
    /// is freed only after the choice, so a moving crab never redraws its own point while another
    /// is free.
    /// </summary>
    public Vector2 getRandomCrabPoint(Env_CrabAnimation crab, bool isInit = false){

        int randPointIndex = UnityEngine.Random.Range(0, crabPoints.Length);

        bool isSelected = availableCrabPoints.getBoolValueForKey(randPointIndex.ToString(), 0);

        if (isSelected)
        {

            for (int i = randPointIndex + 1; i < totalCrabPoints; i++)
            {

                isSelected = availableCrabPoints.getBoolValueForKey(i.ToString(), 0);

                if(!isSelected){

                    randPointIndex = i;

                    break;
                }

            }

            if(isSelected){

                for (int j = randPointIndex - 1; j >= 0; j--)
                {

                    isSelected = availableCrabPoints.getBoolValueForKey(j.ToString(), 0);

                    if (!isSelected)
                    {

                        randPointIndex = j;

                        break;
                    }

                }

            }

        }

        int currentIndex = crab.getCurrentPathPointIndex();

        // On first placement the crab's index is still its default of 0, which may belong to
        // another crab, so isInit skips freeing it.
        if(currentIndex < totalCrabPoints && !isInit)
            availableCrabPoints.setKeyValue((currentIndex).ToString(), new ELBool(false));

        crab.setCurrentPathPointIndex(randPointIndex);

        availableCrabPoints.setKeyValue((randPointIndex).ToString(), new ELBool(true));

        return crabPoints[randPointIndex];

    }


    public bool handleTouch(Vector3 touchLocation){

        // The tap is converted at z 10 in front of the camera. The Vector2 then becomes z 0 in
        // Contains, so a crab's bounds must span z 0 to be hit.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(touchLocation.x,touchLocation.y , 10.0f));

        Vector2 touchPos = new Vector2(pos.x, pos.y);

        bool didTouchCrab = false;

        GameObject touchedCrab = null;

        for (int i = 0; i < allCrabs.Length;i++){

            if (allCrabs[i].bounds.Contains(touchPos)){

                didTouchCrab = true;

                touchedCrab = allCrabs[i].gameObject;

                break;

            }

        }

        // Only the first matching crab in allCrabs reacts, and true tells the caller that a crab
        // was hit.
        if(didTouchCrab){

            touchedCrab.SendMessage("touchCrabAnimation");

            return true;

        }

        return false;

    }

}
