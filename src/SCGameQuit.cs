/*
 * Whenever Escape or Menu is held and the popup manager accepts a new popup, this quit prompt is
 * shown; its buttons either quit the application or close it.
 */
using UnityEngine;

public class SCGameQuit : SCBasePopUp
{
	private SCGameQuit sharedInstance;
    
	void Start()
	{
		sharedInstance = this;
	}

	void Update()
	{
		// GetKey stays true on every frame the key is held, so canAdd decides whether the popup is
		// added again.
		if (Input.GetKey (KeyCode.Escape) || Input.GetKey (KeyCode.Menu))
		{
			if (SCGameState.sharedGameState (true).getPopUpManager ().canAdd ())
			{
				SCGameState.sharedGameState (true).getPopUpManager ().addAndShowPopUp (sharedInstance);
			}
		}
	}
	
	public void OnClickButtonAction(bool shouldQuit)
	{
		if (shouldQuit)
		{
			Application.Quit ();
		}
		else
		{
			SCGameState.sharedGameState (true).getPopUpManager ().removeCurrentPopUp (true);
		}
	}
}
