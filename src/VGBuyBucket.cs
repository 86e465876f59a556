/*
 * Buy bucket parsed from one delimited row holding, in order, an id, a value, a discount
 * percentage and a discount-active flag.
 */
using System;

using UnityEngine;

public class VGBuyBucket : ELObject
{
	private int id_;
	private int value_;
	private int discountPercentage_;
	private bool isDiscountActive_;
	
	public VGBuyBucket (string aCommaSepRow)
	{
		// Empty fields are dropped, so the fields after a blank one shift left; fewer than four
		// tokens or any non-integer token makes this constructor throw.
		string[] tokens = aCommaSepRow.Split (new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, System.StringSplitOptions.RemoveEmptyEntries);
		id_ = VGUtil.getIntField (tokens[0]);
        value_ = VGUtil.getIntField(tokens[1]);
		discountPercentage_ = VGUtil.getIntField (tokens[2]);
		// Any nonzero value marks the discount as active.
		isDiscountActive_ = (VGUtil.getIntField (tokens[3]) == 0) ? false : true;
	}

	public int getID()
	{
		return id_;
	}
	
	public int getValue()
	{
		return value_;
	}
	
	public int getDiscountPercentage()
	{
		return discountPercentage_;
	}
	
	public bool isDiscountActive()
	{
		return isDiscountActive_;
	}
}
