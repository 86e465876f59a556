/*
 * Scales a sprite uniformly so its width fills the main orthographic camera's view, on start and
 * again whenever R is pressed.
 */
using UnityEngine;

public class ScaleWidthToScreenWidth : MonoBehaviour {
	private SpriteRenderer sr;

	void Start() {
		Resize();
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.R)) {
			Resize();
		}
	}

	private void Resize() {
		sr = GetComponent<SpriteRenderer>();
		if (sr == null) { return; }
		transform.localScale = new Vector3(1,1,1); 

		float width = sr.sprite.bounds.size.x;

		float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		// The view height is twice the orthographic size, and the width follows the screen's
		// aspect ratio; size 5 at 1920x1080 gives a height of 10 and a width of about 17.8.
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		Vector3 scale = transform.localScale;
        scale.x = worldScreenWidth / width;
		transform.localScale = new Vector3(scale.x,scale.x,0);
	}
}
