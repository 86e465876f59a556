/*
 * Plays a water ripple where a touch lands on any sprite in contentNode_ and tells the caller
 * whether the touch was taken.
 */
using System;
using UnityEngine;

public class SCUISea : MonoBehaviour  {

    public Animator ripples;
    public SpriteRenderer[] contentNode_;
    private UnityEngine.Vector3 inputPos;
    public static SCUISea instance;

    void Awake()
    {
        // The last instance to wake becomes the static instance.
        instance = this;
    }

    public bool handleTouch(Vector3 touchLocation)
    {
        // The screen point is converted at depth 10, and only its x and y are tested against each
        // sprite's bounds; the first hit ends the search.
        Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(touchLocation.x, touchLocation.y, 10));
        Vector2 v = new Vector2( p.x ,  p.y ); 
        bool containsResult = false;
        
        for( int i = 0; i < contentNode_.Length; i ++)
            
        {
            if (contentNode_[i].bounds.Contains(v))
            {
                containsResult = true;
                break;
            }
        }

        if(containsResult)
        {
            ripples.transform.position = p;
            // Layer -1 with time 0 restarts the ripple clip from its beginning on every hit.
            ripples.Play("RippleAnimation", -1, 0f);
            return true;
        }
        return false;
    }

    
}
