/*
 * Configures the help badge shown over a tree. getInstance switches this component's own images,
 * helper node and name label on or off according to the help type, and returns the same instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTreeRevivalNotifier : MonoBehaviour 
{
	private Image helped_;
	private Image needHelp_;
	private GameObject helperNode_;
	private Image helpNeeded_;
	private Image helperImage_;
	private Image messageIcon_;
	private Text helperName_;
	private int profilePictureTag_;
	
	/// <summary>
	/// Help-required hides the helper node and shows the need-help image. Any other type hides
	/// need-help and the message icon and sets the helper name. For received help the message icon
	/// is then shown again and the helped image hidden, so the icon ends up visible.
	/// </summary>
	SCTreeRevivalNotifier getInstance(string helperName, string fbId, string treeId, sc_kHelpType helpType)
	{	
		// ret refers to this notifier, which every branch below configures.
		SCTreeRevivalNotifier ret = this;
		if(helpType == sc_kHelpType.sc_kHelpTypeHelpRequired)
		{
			ret.helperNode_.gameObject.SetActive(false);
			ret.needHelp_.gameObject.SetActive(true);
		}
		else
		{
			ret.messageIcon_.gameObject.SetActive(false);
			ret.needHelp_.gameObject.SetActive(false);
			ret.helperName_.text = helperName;
			if(helpType == sc_kHelpType.sc_kHelpTypeReceived)
			{
				ret.helped_.gameObject.SetActive(false);
				ret.messageIcon_.gameObject.SetActive(true);
			}
		}
		return ret;
	}
	
	void setHelperFacebookImage(string facebookId, string treeId)
	{
	}
	
	void updateImageTextureForId(string uid, string tag, Texture texture)
	{
	}
	
	void setPositionByGridPoint(GridPoint coordinates)
	{

	}

	void updateHelpNotifiaction(string helperName, string fbId, string treeId, sc_kHelpType helpStatus, sc_kGameMode gameMode)
	{
	}
}
