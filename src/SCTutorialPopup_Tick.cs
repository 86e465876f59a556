/*
 * Pops the object in whenever it is enabled, growing it from zero to unit scale.
 */
using UnityEngine;

public class SCTutorialPopup_Tick : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		#region for animating it
		this.transform.localScale = Vector3.zero;
		Debug.Log ("enabling");
		// Back easing briefly overshoots unit scale before settling.
		LeanTween.scale (this.gameObject, Vector3.one, 0.2f).setEaseOutBack ();

		#endregion
	}

}
