/*
 * A popup that keeps the first instance to wake as a static singleton. MakeToast fills that
 * instance's title, message and optional reward sprite, and RemovePopup closes the current popup
 * through the popup manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : SCBasePopUp
{
	private static MessageBox instance;
	[SerializeField]
	private Text MessageText;
	[SerializeField]
	private Text TitleText;
	[SerializeField]
	private Image ItemImage;

	void Awake()
	{
		if (instance == null) instance = this;
	}

	/// <summary>
	/// Needs an instance to have woken first, since every call writes to the shared instance.
	/// </summary>
	public static MessageBox MakeToast(string title, string message, string itemKey)
	{
		instance.TitleText.text = title;
		instance.MessageText.text = message;
		// The image is hidden first so a toast without an item key never shows the previous
		// sprite.
		instance.ItemImage.enabled = false;
		if (!string.IsNullOrEmpty(itemKey))
		{
			instance.ItemImage.sprite = SCUtil.LoadSprite("RewardItems/"+itemKey);
			instance.ItemImage.enabled = true;
		}
		return instance;
	}

	public void RemovePopup()
	{
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp();
	}
}
