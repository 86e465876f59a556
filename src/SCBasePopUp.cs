using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the popups that SCPopUpManager stacks and queues. PopupGUI is the panel that scales in
/// and out, BG the dimming background behind it. canRemove is cleared while a popup must stay open
/// (a spin or a purchase in progress).
/// </summary>
public class SCBasePopUp : MonoBehaviour
{
	public GameObject PopupGUI;
	public Image BG;
	public bool canRemove = true;

	public bool canBeRemoved()
	{
		return canRemove;
	}

	/// <summary>
	/// Shows the panel and scales it in from nothing over 0.2 seconds while the background fades
	/// in; SCPopUpManager.removeCurrentPopUp plays the reverse.
	/// </summary>
	public void PopupAnimation()
	{
		if (BG != null)
		{
			BG.enabled = true;
			BG.CrossFadeAlpha(1, 0.2f, false);
		}
		PopupGUI.SetActive(true);
		PopupGUI.transform.localScale = Vector3.zero;
		LeanTween.scale(PopupGUI, Vector3.one, 0.2f).setEaseOutBack();
	}

	/// <summary>
	/// Hides the panel and its background. SCPopUpManager has already taken the popup off its
	/// stack when it calls this; the object stays so its shared instance can be shown again.
	/// </summary>
	public virtual void removePopUp()
	{
		PopupGUI.SetActive(false);
		if (BG != null)
		{
			BG.enabled = false;
		}
	}
}
