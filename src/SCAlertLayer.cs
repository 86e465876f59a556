/// <summary>
/// Fills an alert popup's title, message and OK-button labels and then shows one of two layouts: a
/// plain message, or a credit layout with a gem reward message, an icon and up to three credit
/// rows. Each getInstance overload runs in the same order: it sets the texts, stores the delegate,
/// sets isCreditPopup_ and then runs the visibility pass. That order matters because the visibility
/// pass reads the credit flag and the per-row availability flags that the earlier steps set. Awake
/// records the first alert that wakes as the shared instance_, and getInstance returns that shared
/// reference.
/// </summary>
public class SCAlertLayer : SCBasePopUp {

	private UnityEngine.GameObject formNode;
	private UnityEngine.GameObject buttonsMenu_;
	private UnityEngine.UI.Text titleLabel;
	private UnityEngine.UI.Image BackgroundSp_;
	private UnityEngine.UI.Button closeButton_;
	private UnityEngine.UI.Button tickButton;
	private UnityEngine.UI.Text emailLabel;
	private UnityEngine.UI.Text okButtonLabel;
	private UnityEngine.UI.Text userNameLabel;
	private UnityEngine.UI.Text messageLabel_;
	private UnityEngine.UI.Text emailTextLabel;
	private UnityEngine.UI.Text userNameTextLabel;
	private SCAlertLayerDelegate delegate_;
	private UnityEngine.UI.Image gemRewardRacon_;
	private UnityEngine.UI.Text gemRewardMsg_;
	private UnityEngine.UI.Image creditItemImg1_;
	private UnityEngine.UI.Image creditItemImg2_;
	private UnityEngine.UI.Image creditItemImg3_;
	private UnityEngine.UI.Text creditItemLabel1_;
	private UnityEngine.UI.Text creditItemLabel2_;
	private UnityEngine.UI.Text creditItemLabel3_;
	private bool isCreditPopup_;
	private bool isCreditItem1Available_;
	private bool isCreditItem2Available_;
	private bool isCreditItem3Available_;

	/// <summary>
	/// Set only by the first Awake, so later alert objects never replace it.
	/// </summary>
	public static SCAlertLayer instance_;
	//Constructor
	public SCAlertLayer(){}

	// Use this for initialization
	void Start () {
	UnityEngine.Debug.Log("ALERT POPUP");
	}

	//Awake method called even if destroyed object which is static is being called by main thread 
	void Awake()
	{
		if (instance_== null)
		{
			// Save a reference to the singleton components as we are accessing it a lot
			instance_ = this;
		}
	}
	
	//This will get called by the PopUpManager
	//Based on what message user has to show
	//overloaded methods for different purpose
	public SCAlertLayer getInstance(string titleText, string messageText, SCAlertLayerDelegate __delegate)
	{
		setLabelTexts(titleText, messageText);
		delegate_ = __delegate;
		// Set before checkAndVisibleValidViewFields, which chooses the plain layout when this is
		// false.
		isCreditPopup_ = false;
		//Check all the fields are visible
		checkAndVisibleValidViewFields();
		
		// Returns the shared first-awakened alert, which need not be the object whose labels were
		// just filled.
		return instance_;
	}

	public SCAlertLayer getInstance(string titleText, string messageText, string creditString1, string creditString2, string creditString3, SCAlertLayerDelegate delegate__)
	{
		setLabelTexts(titleText, messageText, creditString1, creditString2, creditString3);
		delegate_ = delegate__;
		isCreditPopup_ = true;
		//Check all the fields are visible
		checkAndVisibleValidViewFields();
		
		return instance_;
	}

	public bool init()
	{
		return true;
	}
	
//Tick or close button call this
	public void removePopUp()
	{
		if (tickButton.enabled)
		{

		}
	}

//Display form
	public void showForm(string userName, string emailId)
	{
		
	}

/////////////////////////////////////////////////////////////////////////
//Private Functions
/////////////////////////////////////////////////////////////////////////

//This will set the Title and Message texts with the passed string
	private void setLabelTexts(string titleText, string messageText)
	{
		titleLabel.text = titleText;
		messageLabel_.text = messageText;
		// The message goes to both text components, so it shows whichever one the visibility pass
		// enables.
		gemRewardMsg_.text = messageText;
		okButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
	}

	private void setLabelTexts(string titleText, string messageText, string creditString1, string creditString2, string creditString3)
	{
		titleLabel.text = titleText;
		messageLabel_.text = messageText;
		gemRewardMsg_.text = messageText;

		// A null or empty credit string leaves its row's availability flag and label untouched.
		if (!string.IsNullOrEmpty(creditString1))
		{
			string str = creditString1;
			if (str.Length > 0)
			{
				isCreditItem1Available_ = true;
				creditItemLabel1_.text = creditString1;
			}	
		}
		if (!string.IsNullOrEmpty(creditString2))
		{
			string str = creditString2;
			if (str.Length > 0)
			{
				isCreditItem2Available_ = true;
				creditItemLabel2_.text = creditString2;
			}
		}
		if (!string.IsNullOrEmpty(creditString3))
		{
			string str = creditString3;
			if (str.Length > 0)
			{
				isCreditItem3Available_ = true;
				// The third credit string is used as an item key for a thumbnail path, and its
				// sprite is assigned only when a non-empty path comes back. Its label text is not
				// set here.
				string strImagePath = SCUtil.getThumnailImagePath(creditString3);

				if(strImagePath != string.Empty)
				{
					creditItemImg3_.sprite = SCUtil.LoadSprite(strImagePath);
				}
			}
		}
		// With only row 1 available, its label and image take row 2's full position. For example,
		// with ("x", "", "") row 1 moves into row 2's slot.
		if (isCreditItem1Available_ && !isCreditItem2Available_ && !isCreditItem3Available_)
		{
			creditItemLabel1_.transform.position = creditItemLabel2_.transform.position;
			creditItemImg1_.transform.position = creditItemImg2_.transform.position;
		}
		else if (!isCreditItem1Available_ && !isCreditItem2Available_ && isCreditItem3Available_)
		{
			// With only row 3 available, it keeps its own x, takes row 2's y and gets z set to 0.
			creditItemLabel3_.transform.position = new UnityEngine.Vector3(creditItemLabel3_.transform.position.x, creditItemLabel2_.transform.position.y, 0);
			creditItemImg3_.transform.position = new UnityEngine.Vector3(creditItemImg3_.transform.position.x, creditItemImg2_.transform.position.y, 0);
		}
		okButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
	}

	private void checkAndVisibleValidViewFields()
	{
		if (isCreditPopup_)
		{
			messageLabel_.enabled = false;
			gemRewardMsg_.enabled = true;
			gemRewardRacon_.enabled = true;

			// Each credit row's image and label are shown only when that row was flagged
			// available, so unflagged rows stay hidden.
			creditItemImg1_.enabled = isCreditItem1Available_;
			creditItemImg2_.enabled = isCreditItem2Available_;
			creditItemImg3_.enabled = isCreditItem3Available_;
			creditItemLabel1_.enabled = isCreditItem1Available_;
			creditItemLabel2_.enabled = isCreditItem2Available_;
			creditItemLabel3_.enabled = isCreditItem3Available_;
		}
		else
		{
			messageLabel_.enabled = true;
			gemRewardMsg_.enabled = false;
			gemRewardRacon_.enabled = false;

			// In the plain layout all six credit components are hidden, whatever their flags hold.
			creditItemImg1_.enabled = false;
			creditItemImg2_.enabled = false;
			creditItemImg3_.enabled = false;
			creditItemLabel1_.enabled = false;
			creditItemLabel2_.enabled = false;
			creditItemLabel3_.enabled = false;
		}
	}
}
