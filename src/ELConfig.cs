using System;
using System.Linq;

public class ELConfig
{	
	// empty image place holder
	// this is an empty base.png file path
	public static String VG_EMPTY_IMAGE_NAME = "base.png";
	
	// Help data URL
	public static String VG_HELP_URL = "http://203.0.113.10/scarecrow_pages/help.html";
	
	/// <summary>
	/// The service layer seed. We need to make sure that same seed string is in place for PHP as well as Game.
	/// Once we have read the PHP side seed values will be updated.
	/// </summary>
	public static String EL_SRV_SLT = "YOUR_SERVICE_SALT";
	
	
	/// <summary>
	/// FaceBook Application album ID.
	/// </summary>
	public static String FB_App_ID = "YOUR_FACEBOOK_APP_ID";
	public static String FB_Page_ID = "YOUR_FACEBOOK_PAGE_ID";
	
	/// <summary>
	/// facebook Friend Invite Notification
	/// </summary>
	public static String FB_Friend_Invite_Notification = "FBFriendInviteNotification";
	
	
	/*--------- These variables are in use for sending invite and Message do not change any value--------*/
	public static String SL_FB_APP_TITLE = "HAYRIDE";
	public static String SL_FB_REDIRECT_URL = "http://www.studio.example";
	
	
	/*------------ take care about this field---------*/
	public static String SL_FB_LINK = "http://www.studio.example";
	public static String SL_FB_PICTURE = "http://fbrell.com/f8.jpg";
	public static String SL_FB_CAPTION = "HAYRIDE";
	public static String SL_FB_NAME = "HAYRIDE";
	public static String SL_FB_DESCRIPTION = "Play ScareCrow with your friends to make alliances and attack with more strength.";
	/*------------ take care about this field---------*/
	
	public static String SL_FB_INVITE_TITLE = "Join me in HAYRIDE";
	public static String SL_FB_INVITE_DESCRIPTION = "Lets Make an allience in world's best stretegy";
	public static String SL_FB_MESSAGE = "Welcome from HAYRIDE";
	
	/*--------- These variables are in use for sending invite and Message do not change any value--------*/
}
