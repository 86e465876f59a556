/*
 * Ends the loading screen by deactivating the loading camera, the clouds and the canvas together
 * when LoadingCloudAnimationComplete is called.
 */
using UnityEngine;

public class LoadingCloud_Manager : MonoBehaviour {

	public GameObject loadingClouds;

	public Camera loadingCamera;

	public GameObject loadingCanvas;

    void Start () {}

	public void LoadingCloudAnimationComplete(){
		
		loadingCamera.gameObject.SetActive(false);

		loadingClouds.SetActive (false);

		loadingCanvas.SetActive (false);


	}


}
