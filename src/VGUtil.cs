/*
 * Static converters between kVGLangugaeCode values and their string forms, plus parsers for text
 * fields and cached document-folder paths. getLanguageCodeFromString accepts each code with or
 * without a leading underscore, so it reads both the plain strings from getLanguageStringFromCode
 * and the prefixed form from getLanguageCode. The path getters are instance methods that build
 * their path once and reuse it.
 */
using System;

using UnityEngine;

/// <summary>
/// This class containts all the static helper function used in this framework     
/// </summary>
public class VGUtil : ELObject
{	
	private string sStorePath_ = string.Empty;
	private string sResourcePath_ = string.Empty;
	
	public string getStoresPath() 
	{
		// Built on the first call by appending "_meta/" to the documents path, then reused; the
		// resources path below is built the same way with "server_resources/".
		if (sStorePath_.Equals (string.Empty)) 
		{
			sStorePath_ = ELFileUtil.getDocumentDirectoryPath ();
			sStorePath_ += "_meta/";
		}
		return sStorePath_;
	}

	private string getResourcesPath() 
	{
		if (sResourcePath_.Equals (string.Empty)) 
		{
			sResourcePath_ = ELFileUtil.getDocumentDirectoryPath ();
			sResourcePath_ += "server_resources/";
		}
		return sResourcePath_;
	}
	
	public static kVGLangugaeCode getLanguageCodeFromString (string langCode)
	{
		if (langCode == "zh_smpl" || langCode == "_zh_smpl")
			return kVGLangugaeCode.kVGLangugaeCode_zh_simplified;
		
		if (langCode == "fr" || langCode == "_fr")
			return kVGLangugaeCode.kVGLangugaeCode_fr;
		
		if (langCode == "it" || langCode == "_it")
			return kVGLangugaeCode.kVGLangugaeCode_it;
		
		if (langCode == "de" || langCode == "_de")
			return kVGLangugaeCode.kVGLangugaeCode_de;
		
		if (langCode == "es" || langCode == "_es")
			return kVGLangugaeCode.kVGLangugaeCode_es;
		
		if (langCode == "ru" || langCode == "_ru")
			return kVGLangugaeCode.kVGLangugaeCode_ru;
		
		if (langCode == "ko" || langCode == "_ko")
			return kVGLangugaeCode.kVGLangugaeCode_ko;
		
		if (langCode == "hu" || langCode == "_hu")
			return kVGLangugaeCode.kVGLangugaeCode_hu;
		
		if (langCode == "pt" || langCode == "_pt")
			return kVGLangugaeCode.kVGLangugaeCode_pt;
		
		if (langCode == "ar" || langCode == "_ar")
			return kVGLangugaeCode.kVGLangugaeCode_ar;
		
		if (langCode == "th" || langCode == "_th")
			return kVGLangugaeCode.kVGLangugaeCode_th;
		
		// Both "ja" and "jp" map to kVGLangugaeCode_jp, while the reverse conversion gives "jp".
		if(langCode == "jp" || langCode == "ja" || langCode =="_ja" || langCode == "_jp")
			return kVGLangugaeCode.kVGLangugaeCode_jp;
		
		if(langCode == "zh" || langCode == "_zh")
			return kVGLangugaeCode.kVGLangugaeCode_zh_traditional;
		
		if (langCode == "_zh_hant" || langCode == "zh_hant")
			return kVGLangugaeCode.kVGLangugaeCode_zh_hant;
		
		// Any unmatched string, including null or empty, gives English.
		return kVGLangugaeCode.kVGLangugaeCode_en;
	}
	
	public static string getLanguageStringFromCode (kVGLangugaeCode langCode)
	{
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_zh_simplified) 
		{
			return "zh_smpl";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_fr) 
		{
			return "fr";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_it) 
		{
			return "it";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_de) 
		{
			return "de";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_es) 
		{
			return "es";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_ru) 
		{
			return "ru";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_ko) 
		{
			return "ko";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_hu) 
		{
			return "hu";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_pt) 
		{
			return "pt";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_ar) 
		{
			return "ar";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_th) 
		{
			return "th";
		}
		if(langCode == kVGLangugaeCode.kVGLangugaeCode_jp) 
		{
			return "jp";
		}
		if (langCode == kVGLangugaeCode.kVGLangugaeCode_zh_hant) 
		{
			return "zh_hant";
		}
		if(langCode == kVGLangugaeCode.kVGLangugaeCode_zh_traditional)
		{
			return "zh";
		}
		// Any code not tested above falls back to "en".
		return "en";
	}
	public static string getLanguageCode (kVGLangugaeCode aCode)
	{
		// For example kVGLangugaeCode_fr gives "_fr" and kVGLangugaeCode_zh_simplified gives
		// "_zh_smpl"; only English gives an empty string instead of "_en".
		string ret = "_" + getLanguageStringFromCode (aCode);
		if (ret.Equals ("_en")) 
		{
			ret = string.Empty;
		}
		return ret;
	}
	
	/// <summary>
	///  Function is used to remove backslash escape characters
	/// </summary>
	public static string removeEscapeCharactors (string input)
	{
		// Removes every backslash, so a\"b becomes a"b; a null input throws.
		input = input.Replace ("\\", System.String.Empty);
		return input;
	}
	
	
	public static string getStrField (string curRecord)
	{
		// Returns the field text unchanged, with no trimming or parsing.
		return curRecord;			
	}
	
	public static int getIntField (string curRecord)
	{
		// int.Parse throws FormatException for non-numeric text and OverflowException outside the
		// Int32 range; the long and float parsers behave the same way, and float.Parse uses the
		// current culture's decimal separator.
		return int.Parse (curRecord);			
	}
	
	public static long getLongField (string curRecord)
	{
		return long.Parse (curRecord);			
	}
	
	public static float getFloatField (string curRecord)
	{
		return float.Parse (curRecord);			
	}
}
