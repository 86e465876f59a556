/*
 * Holds the capacity and upgrade details of one storage building as plain get and set pairs.
 * SCStorageController.populateStorageInfo fills it, and SCStoragePopUp.updatePanel reads the used
 * capacity, total capacity and next-level flag, reusing one instance across refreshes.
 */
using UnityEngine;

public class SCStoragePopUpInfo : ELObject
{
	#region VARIABLES
	string title_;
	string description_;
	int storageCap_;
	int upgradedCap_;
	int usedCap_;
	string upgradedImage_;
	/// <summary>
	/// When false, the popup shows the no-upgrade message and disables its upgrade button.
	/// </summary>
	bool nextLevelExist_;
	/// <summary>
	/// Held as the reference passed to setUpgradeItemsMap.
	/// </summary>
	ELMap itemsInfo_;
	#endregion
	//---------------------INITIAL METHODS-----------------------------------------
	#region INITIAL METHODS
	
	public SCStoragePopUpInfo()
	{
	}
	#endregion
	
	//---------------------VARIABLE METHODS-----------------------------------------
	#region VARIABLE METHODS
	public void setTitle(string text)
	{
		title_ = text;
	}
	
	public string getTitle()
	{
		return title_;
	}
	public void setDescription(string text)
	{
		description_ = text;
	}
	
	public string getDescription()
	{
		return description_;
	}

	public void setStorageCap(int cap)
	{
		storageCap_ = cap;
	}
	
	public int getStorageCap()
	{
		return storageCap_;
	}
	
	public void setUpgradedCap(int cap)
	{
		upgradedCap_ = cap;
	}
	
	public int getUpgradedCap()
	{
		return upgradedCap_;
	}
	
	public void setUsedCap(int cap)
	{
		usedCap_ = cap;
	}
	
	public int getUsedCap()
	{
		return usedCap_;
	}
	
	public void setUpgradedImg(string img)
	{
		upgradedImage_ = img;
	}
	
	public string getUpgradedImg()
	{
		return upgradedImage_;
	}
	
	
	public void setNextLevelExist(bool val)
	{
		nextLevelExist_ = val;
	}
	
	public bool isNextLevelExist()
	{
		return nextLevelExist_;
	}


	public void setUpgradeItemsMap(ELMap obj)
	{
		itemsInfo_ = obj;
	}

	public ELMap getUpgradeItemsMap()
	{
		return itemsInfo_;
	}
	
	#endregion
}
