using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The event offer pop-up. startDownloading fetches the event bundle feed (the same feed as
/// EventBundleDownloader) and reads whether the pack is to be shown; the control layer then asks
/// getShouldShowOffer before it opens the pop-up.
/// </summary>
public class SC_EventInAppPopup : SCBasePopUp
{
	public static SC_EventInAppPopup instance;

	public Text titleLabel;

	// The event feed's address: a scene value.
	public string jsonUrl;

	bool shouldShowOffer_ = false;

	string world = "World";
	string kitchen = "Kitchen";
	int worldNo = 1;
	int kitchenNo = 2;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public static SC_EventInAppPopup getInstance()
	{
		instance.titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NEWS_PANEL_POPUP_TITLE);
		return instance;
	}

	public bool getShouldShowOffer()
	{
		return shouldShowOffer_;
	}

	public void startDownloading()
	{
		StartCoroutine(downloadOfferFeed());
	}

	/// <summary>
	/// A failed download or a feed without the flag leaves the offer hidden. The offers button is
	/// shown once the feed has been asked, as it is when the device is offline.
	/// </summary>
	IEnumerator downloadOfferFeed()
	{
		using (WWW www = new WWW(jsonUrl))
		{
			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
				JSONNode jsonNode = JSON.Parse(www.text);
				if (jsonNode != null)
				{
					bool showPack = false;
					bool.TryParse(jsonNode[world + worldNo][kitchen + kitchenNo.ToString()]["ShowPack"].Value, out showPack);
					shouldShowOffer_ = showPack;
				}
			}
			else
			{
				Debug.Log("Event offer feed failed: " + www.error);
			}
		}
		SCControlLayer.sharedControlLayer().toggleOfferButton(true);
	}

	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager().playCancelEffect();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}
}
