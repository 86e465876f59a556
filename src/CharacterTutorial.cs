/*
 * Cycles an Animator through random states. On enable it plays one name from animationTriggers,
 * waits a random time between minWait and maxWait seconds, then starts itself again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterTutorial : MonoBehaviour 
{
    #region Public Variables
    public Animator anim;

    public float minWait;
    public float maxWait;

    public List<string> animationTriggers;
    #endregion

    #region Tutorial Methods
    private void OnEnable()
    {
        StartCoroutine(playCharacterAnimation());
    }
    /// <summary>
    /// The list must not be empty. The integer Random.Range excludes Count, so any index from 0 to
    /// Count-1 can be picked.
    /// </summary>
    private IEnumerator playCharacterAnimation()
    {
        //get a random clip from given triggers
        string randomClip = animationTriggers[UnityEngine.Random.Range(0, animationTriggers.Count)];
        
        anim.Play(randomClip);

        yield return new WaitForSeconds(UnityEngine.Random.Range(minWait, maxWait));

        StartCoroutine(playCharacterAnimation());
    }
    #endregion
}
