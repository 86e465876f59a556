/*
 * Converts between LitJson's JsonData trees and the game's EL containers (ELMap, ELArray and
 * scalar wrappers) in both directions, recursively. Reading starts at createELMapFromString or
 * createELArrayFromString, which parse with JsonMapper.ToObject and pass the root to a populate
 * method. getELObjectForcJson wraps each child and calls back into the populate methods for nested
 * objects and arrays. Writing starts at getStringFromMap and goes through
 * populateJsonObjWithELMap. There getCJsonForELObject picks a JsonData form from each object's
 * getCID class id and recurses for nested maps and arrays.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ELJsonUtil
{

	public static void populateELMapWithJsonObj(ELMap aMap, JsonData aJsonObj)
	{
		//Loop to read all the key value pair from the dictionary
		ICollection<string> keys = aJsonObj.Keys;
		foreach(string key in  keys)
		{
			// If a child converts to null or to an object with class id 10, it is not stored, so
			// its key is absent from aMap.
			ELObject obj = getELObjectForcJson(aJsonObj[key], aMap , null);
			//Ignore the null value
			if(obj != null && obj.getCID() != 10)
			{
				aMap.setKeyValue(key, obj);
			}
		}
	}

	public static ELMap createELMapFromString(string aString)
	{
		// Null or empty text gives null, not an empty map.
		if(string.IsNullOrEmpty(aString) == true)
		{
			return null;

		}
		JsonData jsonData1  = JsonMapper.ToObject(aString);

		if(jsonData1 == null)
		{
			SC.Log("ELJsonUtil:Wrong Json Formate");
			return null;
		}

		ELMap aMap = new ELMap();
		populateELMapWithJsonObj(aMap , jsonData1);

		return aMap;
	}

	public static ELObject getELObjectForcJson(JsonData aJsonObj, ELMap aMap, ELArray anArr)
	{
		if (aJsonObj == null)
		{
			Debug.Log("NULL NULL NULL");
			ELNull nullObj = new ELNull();
			return nullObj;
		}

		// Example: {"n":3,"tags":["a",true]} becomes an ELMap where n is ELInt 3, because LitJson
		// reads 3 as Int, and tags is an ELArray holding ELString "a" and ELBool true.
		switch (aJsonObj.GetJsonType())
		{
		case JsonType.Object:
			ELMap anELMap = new ELMap();
			populateELMapWithJsonObj(anELMap, aJsonObj);
			return anELMap;
		case JsonType.Array:
			ELArray arr = new ELArray();
			populateELArrayWithJsonObj(arr, aJsonObj);
			return arr;
		case JsonType.String:
			ELString str = new ELString (aJsonObj.ToString());
			return str;
		case JsonType.Double:
			// Numeric wrappers are built by parsing the JsonData's ToString text back into the
			// matching number type.
			ELDouble dVal = new ELDouble (double.Parse(aJsonObj.ToString()));
			return dVal;	
		case JsonType.Long:
			ELLong lVal = new ELLong (long.Parse(aJsonObj.ToString()));
			return lVal;
		case JsonType.Int:
			ELInt iVal = new ELInt (int.Parse(aJsonObj.ToString()));
			return iVal;
		case JsonType.Boolean:
			ELBool bVal = new ELBool(bool.Parse(aJsonObj.ToString()));
			return bVal;
		case JsonType.None:
			ELNull nVal = new ELNull ();
			return nVal;
		// Any other JSON type yields null, which both populate methods skip.
		default:
			return null;
		}
	}

	private static void populateELArrayWithJsonObj(ELArray anArray, JsonData aJsonObj)
	{
		// Elements are read in index order, so order is kept, but any skipped element shifts the
		// later ones down by one.
		int size = aJsonObj.Count;
		//Loop to read all the Array Objects from the dictionary
		for(int i=0;i<size;++i)
		{
			JsonData tmpObj = aJsonObj[i];
			ELObject obj = getELObjectForcJson(tmpObj, null, anArray);
			//Ignore the null value
			if(obj != null && obj.getCID() != 10)
			{
				anArray.addValue(obj);
			}

		}
	}

	public static void populateJsonObjWithELMap(ELMap aMap , JsonData aJsonObj)
	{
		ELObject obj = null;
		foreach(var item in aMap.getDictionary())
		{
			obj = item.Value;
			string key = item.Key;

			if(obj != null)
			{
				JsonData cJsonObj = getCJsonForELObject(obj);
				// Assigning by key makes aJsonObj a JSON object. Null map entries are skipped, so
				// their keys are left out.
				aJsonObj[key] = cJsonObj;
			}
		}
	}

	private static void populateJsonObjWithELArray(ELArray anArray , JsonData aJsonObj)
	{
		ELObject obj = null;
		for(int i=0;i<anArray.count();++i)
		{
			obj = anArray.getValueAtIndex(i);
			JsonData cJsonObj = getCJsonForELObject(obj);
			aJsonObj.Add(cJsonObj);
		}
	}

	private static JsonData getCJsonForELObject(ELObject anElObj)
	{
		// The class id decides the cast and the JsonData form. 51 is handled as ELMap, 50 as
		// ELArray, 19 as string, 11 as bool, and the numeric ids as their wrappers. Ids not listed
		// return null.
		switch (anElObj.getCID ())
		{
		case 51:
			JsonData cJsonObj = new JsonData();
			// Set explicitly so that an empty map still serializes as {} (e.g. the train's empty cars map).
			cJsonObj.SetJsonType(JsonType.Object);
			populateJsonObjWithELMap((ELMap)anElObj , cJsonObj);
			return cJsonObj;
		case 50:
			JsonData cJsonArr = new JsonData();
			// The Array type is set explicitly so that an empty ELArray still writes as [].
			cJsonArr.SetJsonType(JsonType.Array);
			populateJsonObjWithELArray((ELArray)anElObj , cJsonArr);
			return cJsonArr;
		case 19:
			ELString el = (ELString)anElObj;
			return new JsonData(el.getValue ());			
		case 11:
			return new JsonData(((ELBool)anElObj).getValue ());
		case 13:
			return new JsonData(((ELInt)anElObj).getValue ());
		case 14:
			return new JsonData (((ELInt)anElObj).getValue ());
		case 15:
			return new JsonData (((ELFloat)anElObj).getValue ());
		case 16:
			return new JsonData (((ELDouble)anElObj).getValue ());
		case 17:
			return new JsonData (((ELLong)anElObj).getValue ());
		case 18:
			return new JsonData (((ELLong)anElObj).getValue ());
		default:
			return null;
		}
	}

	public static string getStringFromMap(ELMap aMap)
	{
		if(aMap == null)
		{
			return null;
		}

		// The root is filled through the same map path as nested maps, then serialized with
		// JsonMapper.ToJson.
		JsonData jsonData = new JsonData() ;
		populateJsonObjWithELMap(aMap , jsonData);
		string str = JsonMapper.ToJson(jsonData);

		return str;
	}

	public static ELArray createELArrayFromString(string aString)
	{
		if(string.IsNullOrEmpty(aString) == true)
		{
			return null;
		}

		// This mirrors createELMapFromString but fills an ELArray by index. A null parse result
		// returns null without logging.
		JsonData jsonData1  = JsonMapper.ToObject(aString);
		
		if(jsonData1 == null)
		{
			return null;
		}
		
		ELArray aArr = new ELArray();
		populateELArrayWithJsonObj(aArr , jsonData1);
		
		return aArr;
	}
}
