using UnityEngine;

/// <summary>
/// Pet house animation nifty sprite.
/// </summary>
public class SCPetHouseAnimUI : MonoBehaviour {

	/// <summary>
	/// Every Awake overwrites this, so it refers to the most recently created instance.
	/// </summary>
	public static SCPetHouseAnimUI scAnim = null;

	//UISprite pointer to CCBI
	SpriteRenderer houseImage_;
	[SerializeField]
	SpriteRenderer bowl1, bowl1Food, bowl2, bowl2Food, bowl3, bowl3Food;

	//Reference to SCUIPetHouse
	SCUIPetHouse parentRef_;

	void Awake()
	{
		scAnim = this;
	}

	//Get sharedInstance of the Animation Method
	public static SCPetHouseAnimUI getInstance()
	{
		// Hides every bowl each time it is called.
		scAnim.updateBowls();
		return scAnim;
	}

	public SpriteRenderer getHouseSprite()
	{
		return houseImage_;
	}

	public void changeState(string state)
	{


	}

	/// <summary>
	/// Updates all the bowls to be hidden
	/// </summary>
	public void updateBowls()
	{
		bowl1.enabled = false;
		bowl2.enabled = false;
		bowl3.enabled = false;
	}

	/// <summary>
	/// Adds the pet bowl.
	/// </summary>
	/// <returns>Current Bowl</returns>
	public sc_kPetBowl addPetBowl()
	{
		if(bowl1.enabled == false)
		{
			bowl1.enabled = true;
			bowl1Food.enabled = false;
			return sc_kPetBowl.sc_kPetBowl1;
		}
		else if (bowl2.enabled == false)
		{
			bowl2.enabled = true;
			bowl2Food.enabled = false;
			return sc_kPetBowl.sc_kPetBowl2;
		}
		else if(bowl3.enabled == false)
		{
			bowl3.enabled = true;
			bowl3Food.enabled = false;
			return sc_kPetBowl.sc_kPetBowl3;
		}
		return sc_kPetBowl.sc_kPetBowlNone;
	}

	/// <summary>
	/// Determines whether this instance has empty bowl.
	/// </summary>
	/// <returns><c>true</c> if this instance has empty bowl; otherwise, <c>false</c>.</returns>
	public bool isEmptyBowlExist()
	{
		bool emptyBowl = false;
		if(bowl1.enabled  && bowl1Food.enabled == false)
		{
			emptyBowl = true;
		}
		else if(bowl2.enabled  && bowl2Food.enabled == false)
		{
			emptyBowl = true;
		}
		else if(bowl3.enabled  && bowl3Food.enabled == false)
		{
			emptyBowl = true;
		}
		return emptyBowl;
	}

	/// <summary>
	/// Updates the bowl for bowl identifier.
	/// </summary>
	/// <param name="isVisible">If set to <c>true</c>, Bowl visiablity</param>
	/// <param name="bowl">Bowl Index .</param>
	/// <param name="isFoodAvailable">If set to <c>true</c>, is food available in bowl.</param>
	public void updateBowlForBowlId(bool isVisible, sc_kPetBowl bowl, bool isFoodAvailable)
	{
		if(bowl == sc_kPetBowl.sc_kPetBowl1)
		{
			bowl1.enabled = isVisible;
			// Food shows only on a visible bowl.
			bowl1Food.enabled = isVisible && isFoodAvailable;
		}
		else if(bowl == sc_kPetBowl.sc_kPetBowl2)
		{
			bowl2.enabled = isVisible;
			bowl2Food.enabled = isVisible && isFoodAvailable;
		}
		else if(bowl == sc_kPetBowl.sc_kPetBowl3)
		{
			bowl3.enabled = isVisible;
			bowl3Food.enabled = isVisible && isFoodAvailable;
		}
	}

	/// <summary>
	/// Adds the food to empty bowl.
	/// </summary>
	/// <returns>The food to empty bowl.</returns>
	public sc_kPetBowl addFoodToEmptyBowl()
	{
		if(bowl1.enabled  && bowl1Food.enabled == false)
		{
			bowl1Food.enabled = true;
			return sc_kPetBowl.sc_kPetBowl1;
		}
		else if(bowl2.enabled  && bowl2Food.enabled == false)
		{
			bowl2Food.enabled = true;
			return sc_kPetBowl.sc_kPetBowl2;
		}
		else if(bowl3.enabled  && bowl3Food.enabled == false)
		{
			bowl3Food.enabled = true;
			return sc_kPetBowl.sc_kPetBowl3;
		}
		return sc_kPetBowl.sc_kPetBowlNone;
	}

	public void setParentRef(SCUIPetHouse ref1)
	{
		parentRef_ = ref1;
	}
}
