/*
 * Awake stores this component in the static field me, so other code can reach the splash screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SplashScreen : MonoBehaviour
{
    public string loadLevelName;
    private bool isLoading = false;
    public UnityEngine.UI.Image LoadingBar;
	public static SplashScreen me;
    private void Awake()
    {
		me = this;
	}

   	private void Start(){
	}
}
