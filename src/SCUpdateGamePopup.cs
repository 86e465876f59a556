/*
 * Shows a required-update popup with localized text. Its button opens the store page for the
 * device's platform.
 */
using UnityEngine;
using UnityEngine.UI;


public class SCUpdateGamePopup : SCBasePopUp 
{
    public Text titleLabel;

    public Text messageLabel;


	
	public Text updateLabel;


    public static SCUpdateGamePopup instance_ = null;

    void Awake()
    {
        // Only the first popup to wake is kept as instance_.
        if (SCUpdateGamePopup.instance_ == null)
        {
            SCUpdateGamePopup.instance_ = this;
        }
    }

    public static SCUpdateGamePopup getInstance()
    {
        // The labels are refreshed from the locale manager on every call before the popup is
        // returned.
        instance_.initView();
        return instance_;
    }

    private void initView()
    {
        titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_UPDATE_REQUIRED);
        messageLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_UPDATE_TO_CONINUE);
		updateLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_UPDATE");
    }


    public void UpdateGame()
	{
        string url = string.Empty;
        // iOS and Android each get their own store address. On any other device the address stays
        // empty when it is opened.
        if(Constants.IsIOSDevice())
        {
            url = "https://itunes.apple.com/app/idAPP_STORE_ID";
        }
        else if(Constants.IsAndroidDevice())
        {
            url = "https://play.google.com/store/apps/details?id=com.example.farmgame";
        }

        Application.OpenURL( url );

	}
}
