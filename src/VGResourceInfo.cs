/*
 * Parses one delimited resource row into an id, a version, a local flag and an extension enum. An
 * empty row is only logged and leaves every field at its default of 0 or false. Otherwise at least
 * four non-empty fields are needed, read by position.
 */
using System;
using LitJson;


public class VGResourceInfo : ELObject
{
	private int					id_;
	private int					version_;
	private bool				isLocal_;
	private kVGResourceExtension extention_;
	
	public VGResourceInfo(String aCommaSepRow)
	{
		if (!aCommaSepRow.Equals(String.Empty))
		{
			string[] rowArr = new string[] {};
			rowArr = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
			this.id_ = VGUtil.getIntField(rowArr[0]);
			this.version_ = VGUtil.getIntField(rowArr[1]);
			// Only the value 1 marks the resource as local.
			this.isLocal_ = VGUtil.getIntField(rowArr[2]) == 1 ? true : false;
			this.extention_ = (kVGResourceExtension)VGUtil.getIntField(rowArr[3]); 
		}
		else
		{
			SC.Log("VGResourceInfo Constructor has null");
		}
	}
    
	
	public int getID()
	{
		return id_;
	}
	
	public int getVersion()
	{
		return version_;
	}
	
	public bool isLocal()
	{
		return isLocal_;
	}
	
	public kVGResourceExtension getExtension()
	{
		return extention_;
	}
}
