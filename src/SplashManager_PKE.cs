/*
 * Loads the scene at build index 1 whenever ChangeScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager_PKE : MonoBehaviour
{
    #region Public Methods
    public void ChangeScene()
    {
        SceneManager.LoadScene(1);
    }
    #endregion
}
