/*
 * Plain holder for one resource-needed prompt: each value sits in a private field that a get/set
 * pair reads or replaces without checks, so a setter stores null, negative or zero values exactly
 * as given.
 */
using UnityEngine;

/// <summary>
/// One missing resource for the resource-needed popups: the texts to show, the item and how many
/// are missing, and the price in currency to buy them.
/// </summary>
public class SCResourceNeededInfo : ELObject
{
	/// <summary>
	/// The texts and item key start empty rather than null, so a getter called before its setter
	/// returns an empty string.
	/// </summary>
	private string titleText_ = string.Empty;
	private string messageText_ = string.Empty;
	private string buttonText_ = string.Empty;
	private string requireItemKey_ = string.Empty;
	/// <summary>
	/// The count and currency stay 0 until they are set.
	/// </summary>
	private int requireItemCount_;
	private int currency_;
	/// <summary>
	/// Stays kItemNone until setBuyType is called.
	/// </summary>
	private kGPremiumItemType buyType_ = kGPremiumItemType.kItemNone;
	/// <summary>
	/// Vector3 is a struct, so getObjectPosition returns a copy; changing that copy leaves this
	/// field unchanged.
	/// </summary>
	private Vector3 objectPosition_ = Vector3.zero;

	public SCResourceNeededInfo()
	{
	}

	public string getTitleText()
	{
		return titleText_;
	}

	public void setTitleText(string text)
	{
		titleText_ = text;
	}

	public string getMessageText()
	{
		return messageText_;
	}

	public void setMessageText(string text)
	{
		messageText_ = text;
	}

	public string getButtonText()
	{
		return buttonText_;
	}

	public void setButtonText(string text)
	{
		buttonText_ = text;
	}

	public string getRequireItemKey()
	{
		return requireItemKey_;
	}

	public void setRequireItemKey(string key)
	{
		requireItemKey_ = key;
	}

	public int getRequireItemCount()
	{
		return requireItemCount_;
	}

	public void setRequireItemCount(int count)
	{
		requireItemCount_ = count;
	}

	public int getCurrency()
	{
		return currency_;
	}

	public void setCurrency(int currency)
	{
		currency_ = currency;
	}

	public kGPremiumItemType getBuyType()
	{
		return buyType_;
	}

	public void setBuyType(kGPremiumItemType type)
	{
		buyType_ = type;
	}

	public Vector3 getObjectPosition()
	{
		return objectPosition_;
	}

	public void setObjectPosition(Vector3 position)
	{
		objectPosition_ = position;
	}
}
