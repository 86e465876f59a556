using UnityEngine;

	// Scale one sprite to fit the user's screen size without clipping. 
	// Attach to your GameObject.
	[ExecuteInEditMode]
	public class BgScaleToScreenSize : MonoBehaviour {



		private SpriteRenderer sr;
        public Camera mycam;

		// Use this for initialization
		void Start () {
			Resize();
		}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown(KeyCode.R))
				Resize();
		}

        void Resize()
        {
            sr = GetComponent<SpriteRenderer>();

            if (sr == null)
                return;

            // Reset our scale so that we can get the original size for our calculations.
            transform.localScale = new Vector3(1, 1, 1);

            // A null sprite would throw here; only the renderer is checked.
            float spriteWidth = sr.sprite.bounds.size.x;
            float spriteHeight = sr.sprite.bounds.size.y;

            float worldScreenHeight = mycam.orthographicSize * 2.0f;
            // World width equals height times aspect. Example: size 5 gives height 10; 1920x1080
            // gives width about 17.78.
            float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

            // Get out x scale from our calculations.
            Vector3 tempScale = transform.localScale;
            // X and y are scaled separately, so the sprite stretches to fill the screen rather
            // than keep its aspect ratio.
            tempScale.x = worldScreenWidth / spriteWidth;
            transform.localScale = tempScale;

            // Get out y scale from our calculations.
            Vector3 tempScaley = transform.localScale;
            tempScaley.y = worldScreenHeight / spriteHeight;
            transform.localScale = tempScaley;
        }

}
