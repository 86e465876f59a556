/*
 * Parses one slot record into price type, price and unlock level, read in that field order.
 */
using System;
using UnityEngine;

public class SCVGSlotsInfo : ELObject{
	
	private int price_type_;
	private int price_;
	private int unlock_level_;

	
	public SCVGSlotsInfo(string aCommaSepRow)
	{
		// Empty fields are removed by the split, so one blank field shifts the later values left,
		// and fewer than three non-empty fields leaves infoFields[2] out of range.
		string[] infoFields = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
		price_type_ = VGUtil.getIntField(infoFields[0]);
		price_ = VGUtil.getIntField(infoFields[1]);
		unlock_level_ = VGUtil.getIntField(infoFields[2]);
	}
	
	public int getPrice()
	{
		return price_;
	}
	
	public int getPriceType()
	{
		return price_type_;
	}

	public int getUnlockLevel()
	{
		return unlock_level_;
	}

}
