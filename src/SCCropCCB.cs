/*
 * Sets a crop's Animator "stage" integer and passes harvest completion to a component on the
 * grandparent transform.
 */
using UnityEngine;

public class SCCropCCB : MonoBehaviour
{

    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void changeState(int state)
    {
        if (animator == null)
        {
            // Covers calls that arrive before Start has run.
            animator = GetComponent<Animator>();
        }
        animator.SetInteger("stage", state);
    }

    public void harvestCropComplete(int state)
    {
        // Requires the grandparent object to carry SCUIPllowPatch.
        this.transform.parent.parent.GetComponent<SCUIPllowPatch>().OnApplicationEnd(state);
    }
}
