/*
 * Drives a maker's Animator through its integer "State" parameter and adds a snooze effect for
 * state 3. On the first state 3, a snooze prefab is instantiated as a child, and its "snooze" flag
 * is set after a random delay of 2 to 10 seconds. Any other state cancels pending invokes and
 * clears the flag. The instance is set in Start, so getInstance returns null before then and
 * ignores its path.
 */
using UnityEngine;

public class SCMakerCCB : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    Animator snoozeAnimation;
    
    private static SCMakerCCB instance;

    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        instance = this;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="path">Path.</param>
    public static SCMakerCCB getInstance(string path)
    {
        return instance;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public virtual bool init()
    {
        return true;
    }

    /// <summary>
    /// Completeds the animation sequence named.
    /// </summary>
    /// <param name="name">Name.</param>
    public void completedAnimationSequenceNamed(int name)
    {
    }

    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void changeState(int state)
    {
        // Looked up lazily because changeState can be called before Start has assigned the
        // animator.
        if(animator == null)
        {
            animator = GetComponentInChildren<Animator>();
        }
        
        animator.SetInteger("State", state);

        if (state == 3)
        {
            if (snoozeAnimation == null)
            {
                var Obj = Instantiate(SCMainController.sharedMainController(true).snoozePrefab, transform);
                snoozeAnimation = Obj.GetComponent<Animator>();
                // Places the snooze effect 256 units above the maker's origin in local space.
                snoozeAnimation.transform.localPosition = new Vector3(0, 256, 0);
            }

            // Each call with state 3 schedules another invoke; CancelInvoke below clears them all
            // when the state leaves 3.
            Invoke("playSnoozeEffect", Random.Range(2f, 10f));
        }
        else if (snoozeAnimation != null)
        {
            CancelInvoke();
            snoozeAnimation.SetBool("snooze", false);
        }
    }
    
    public void PlayAnimation(string animName)
    {
        animator.Play(animName, 0, 0f);
    }

    public bool IsAnimationPlaying(string animName)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(animName);
    }

    private void playSnoozeEffect()
    {
        snoozeAnimation.SetBool("snooze", true);
    }

    public Transform getMakerAnimator()
    {
        return animator.transform;
    }
}
