/*
 * Wraps bools, numbers, strings and paths in ELObject subclasses, each reporting a numeric type id
 * through getCID, and stores them in sorted maps keyed by string (ELMap) or by int (ELMapI). The
 * typed getters look up a key and return the caller's default when it is missing. Otherwise they
 * switch on the stored value's id to unbox getDynValue into the requested type. The compare
 * overrides give an ordering test between two values of the same type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Entries live in a SortedDictionary, so getDictionary, getAllKeysN and getAllValuesN see them in
/// sorted key order.
/// </summary>
public class ELMap : ELCollection
{
	private SortedDictionary<string, ELObject> map_;
	
	public ELMap():base()
	{
		map_ = new SortedDictionary<string, ELObject>();
	}
	
	public override int count()
	{
		return map_.Count;
	}
	
	/// <summary>
	/// Returns the live dictionary rather than a copy, so changes made through it are seen by every
	/// method here.
	/// </summary>
	public SortedDictionary<string, ELObject> getDictionary()
	{
		return map_;
	}
	
	/// <summary>
	/// A missing key yields null; a null key makes SortedDictionary throw ArgumentNullException.
	/// </summary>
	public ELObject getValueForKey(string key)
	{
		ELObject value = null;
		map_.TryGetValue(key, out value);
		return value;
	}
	
	/// <summary>
	/// Adds a new key or replaces an existing key's value; a stored null value is indistinguishable
	/// from a missing key in getValueForKey.
	/// </summary>
	public void setKeyValue(string key, ELObject value)
	{
		ELObject  retValue = null;
		bool isExsist = map_.TryGetValue(key, out retValue);
		
		if (!isExsist)
			map_.Add(key, value);
		else
			map_[key] = value;
	}
	
	public void deleteValueForKey(string key)
	{
		map_.Remove(key);
	}
	
	/// <summary>
	/// Returns null, not an empty array, for an empty map; otherwise each key is wrapped in a new
	/// ELString, in sorted order.
	/// </summary>
	public ELArray getAllKeysN()
	{
		int size = count();
		if(size == 0)
			return null;
		
		ELArray retArray = new ELArray(size);
		foreach(string key in map_.Keys)
		{
			ELString str = new ELString(key);
			retArray.addValue(str);
		}
		return retArray;
	}
	
	public override int getCID()
	{
		return 51;
	}
	
	/// <summary>
	/// Same null-on-empty rule as getAllKeysN; the stored ELObject references themselves are added,
	/// in the order of their keys.
	/// </summary>
	public ELArray getAllValuesN()
	{
		int size = count();
		if(size == 0)
			return null;
		ELArray retArray = new ELArray(size);
		foreach(ELObject value in map_.Values)
		{
			retArray.addValue(value);
		}
		return retArray;
	}
	
	
	public string debugVal()
	{
		string retString = "size of Map is = "+count();
		return retString;
	}
	
	public void emptyMap()
	{
		map_.Clear();
	}
	
	/// <summary>
	/// The finalizer clears the dictionary when the garbage collector finalizes the map.
	/// </summary>
	~ELMap()
	{
		emptyMap();
	}
	
	/// <summary>
	/// A missing key returns aDefVal unchanged; a found value is unboxed according to its type id
	/// and widened to double.
	/// </summary>
	public double getRealValue(string aKey, double aDefVal)
	{
		ELObject _value = getValueForKey(aKey);
		if (_value == null) return aDefVal;
		
		switch(_value.getCID())
		{	
			// The boxed float is unboxed as float and then widened, so ELFloat(0.1f) comes back as
			// about 0.100000001490116, not 0.1.
			case 15:		return (float)_value.getDynValue();
			case 16:		return (double)_value.getDynValue();
			//undefined will handle here
			case 13:		return (int)_value.getDynValue();
			// This unboxing succeeds only when getDynValue boxes a long, as ELLong does; a bool,
			// short, string or null value makes the cast throw.
			default:				return (long)_value.getDynValue();
		}
	}
	
	/// <summary>
	/// Works like getRealValue, but fractional values are truncated toward zero: ELDouble(2.9)
	/// gives 2 and ELDouble(-2.9) gives -2.
	/// </summary>
	public long getDiscreteValue(string aKey, long aDefVal)
	{
		ELObject _value = getValueForKey(aKey);
		if (_value == null) return aDefVal;
		
		switch(_value.getCID())
		{	
			case 15:		return (long)(float)_value.getDynValue();
			case 16:		return (long)(double)_value.getDynValue();
			case 17:		return (long)_value.getDynValue();
			//undefined will handle here
			case 13:		return (int)_value.getDynValue();
			// True maps to 1 and false to 0, which getBoolValueForKey relies on.
			case 11:		return (bool)_value.getDynValue()?1:0;
			default:				return (long)_value.getDynValue();
		}
	}
	
	/// <summary>
	/// Only values with id 19 are returned; an ELPath (id 20) or a number under the key gives
	/// aDefVal, with no conversion.
	/// </summary>
	public string getStringValueForKey(string aKey, string aDefVal = "")
	{
		ELObject _value = getValueForKey(aKey);
		if (_value != null && _value.getCID()== 19)
		{
			ELString elStr = (ELString)_value;
			return elStr.getValue ();
		}
		
		return aDefVal;
	}
	
	/// <summary>
	/// Any nonzero discrete value is true, so ELDouble(0.5) truncates to 0 and reads as false,
	/// while ELInt(-1) reads as true.
	/// </summary>
	public bool getBoolValueForKey(string aKey, long aDefVal = 0)
	{

		if(getDiscreteValue(aKey, aDefVal) == 0)
		{
			return false;

		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// Narrowing a long to int keeps only the low 32 bits in an unchecked context, so
	/// ELLong(4294967297) reads as 1.
	/// </summary>
	public int getIntValueForKey(string aKey, int aDefVal = 0)
	{
		return (int)getDiscreteValue(aKey, aDefVal);
	}
	
	/// <summary>
	/// Returns the same signed int as getIntValueForKey.
	/// </summary>
	public int getUIntValueForKey(string aKey, int aDefVal)
	{
		return (int)getDiscreteValue(aKey, aDefVal);
	}
	
	public float getFloatValueForKey(string aKey, float aDefVal)
	{
		return (float)getRealValue(aKey, aDefVal);
	}
	
	public double getDoubleValueForKey(string aKey, double aDefVal)
	{
		return getRealValue(aKey, aDefVal);
	}
	
	public long getLongValueForKey(string aKey, long aDefVal = 0)
	{
		return getDiscreteValue(aKey, aDefVal);
	}
	
	public long getLongLongValueForKey(string aKey, long aDefVal)
	{
		return getDiscreteValue(aKey, aDefVal);
	}
}

/// <summary>
/// Int-keyed counterpart of ELMap with the same lookup, default and conversion rules.
/// </summary>
public class ELMapI : ELCollection
{
	private SortedDictionary<int, ELObject> map_;

	public ELMapI():base()
	{
		map_ = new SortedDictionary<int, ELObject>();
	}
	
	public SortedDictionary<int, ELObject> getDictionary()
	{
		return map_;
	}
	
	public override int count() 
	{ 
		return map_.Count;
	}
	
	public ELObject getValueForKey(int key)
	{
		ELObject retValue = null;
		map_.TryGetValue(key, out retValue);
		return retValue;
	}
	
	
	public double getRealValue(int aKey, double aDefVal)
	{
		ELObject _value = getValueForKey(aKey);
		if (_value == null) return aDefVal;
		
		switch(_value.getCID())
		{	
			case 15:		return (float)_value.getDynValue();
			case 16:		return (double)_value.getDynValue();
			case 13:		return (int)_value.getDynValue();
			//undefined will handle here
			default:				return (long)_value.getDynValue();
		}
	}
	
	public long getDiscreteValue(int aKey, long aDefVal)
	{
		ELObject _value = getValueForKey(aKey);
		if (_value == null) return aDefVal;
		
		// Unlike ELMap, id 17 has no case of its own; an ELLong is read by the default
		// branch.
		switch(_value.getCID())
		{	
			case 15:		return (long)(float)_value.getDynValue();
			case 16:		return (long)(double)_value.getDynValue();
			case 13:		return (int)_value.getDynValue();
			case 11:		return (bool)_value.getDynValue()?1:0;
			//undefined will handle here
			default:				return (long)_value.getDynValue();
		}
	}

	public void setKeyValue(int key, ELObject value)
	{
		ELObject retValue = null;
		bool isExsist = map_.TryGetValue(key, out retValue);
		
		if (!isExsist)
			map_.Add(key, value);
		else
			map_[key] = value;
	}
	
	public void deleteValueForKey(int key)
	{
		map_.Remove(key);
	}
	
	/// <summary>
	/// Returns null for an empty map; otherwise keys become ELInt values in ascending order, so
	/// keys 5, -2, 9 come out as -2, 5, 9.
	/// </summary>
	public ELArray getAllKeysN()
	{
		int size = count();
		if(size == 0)
			return null;
		
		ELArray retArray = new ELArray(size);
		foreach(int key in map_.Keys)
		{
			ELInt integerValue = new ELInt(key);
			retArray.addValue(integerValue);

		}
		return retArray;
	}
	
	public ELArray getAllValuesN()
	{
		int size = count();
		if(size == 0)
			return null;
		ELArray retArray = new ELArray(size);
		foreach(ELObject value in map_.Values)
		{
			retArray.addValue(value);
		}
		return retArray;
	}
	
	public void emptyMap()
	{
		map_.Clear();
	}
	
	~ELMapI()
	{
		emptyMap();
	}
	
	private string debugVal()
	{
		string retString = "size of Map is = "+count();
		return retString;
	}
	
	public string getStringValueForKey(int aKey, string aDefVal)
	{
		ELObject _value = getValueForKey(aKey);
		if (_value != null && _value.getCID()== 19)
		{	
			ELString elStr = (ELString)_value;
			return elStr.getValue ();
		}
		
		return aDefVal;
	}
	
	/// <summary>
	/// When the key is missing, aDefVal passes through getDiscreteValue, so any nonzero default
	/// reads as true.
	/// </summary>
	public bool getBoolValueForKey(int aKey, long aDefVal)
	{
		if(getDiscreteValue(aKey, aDefVal) == 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public int getIntValueForKey(int aKey, int aDefVal)
	{
		return (int)getDiscreteValue(aKey, aDefVal);
	}
	
	public int getUIntValueForKey(int aKey, int aDefVal)
	{
		return (int)getDiscreteValue(aKey, aDefVal);
	}
	
	public float getFloatValueForKey(int aKey, float aDefVal)
	{
		return (float)getRealValue(aKey, aDefVal);
	}
	
	public double getDoubleValueForKey(int aKey, double aDefVal)
	{
		return getRealValue(aKey, aDefVal);
	}
	
	public long getLongValueForKey(int aKey, long aDefVal)
	{
		return getDiscreteValue(aKey, aDefVal);
	}
	
	public long getLongLongValueForKey(int aKey, long aDefVal)
	{
		return getDiscreteValue(aKey, aDefVal);
	}
}


/// <summary>
/// Base of every stored value: compare returns false, getCID returns -1, and subclasses override
/// getDynValue to box their own field.
/// </summary>
public class ELObject
{
	public ELObject()
	{
	}
	
	/// <summary>
	/// Overrides return true when this object should come before anObj: smaller when ascending,
	/// larger when descending.
	/// </summary>
	public virtual bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		return false;
	}
	
	public virtual int getCID()
	{
		return -1;
	}
		
	public virtual object getDynValue()
	{
		return dynVal_;
	}

	private object dynVal_;
}



/// <summary>
/// Marks an explicit null value with id 10; getValue always returns null.
/// </summary>
class ELNull : ELObject
{
	public ELNull():base()
	{}
	
	public ELObject getValue()
	{
		return null;
	}
	
	public override int getCID()
	{
		return 10;
	}
}

class ELBool : ELObject 
{
	public ELBool(bool pBool): base()
	{
		this.bool_ = pBool; 
	}
	
	public bool getValue()
	{ 
		return bool_; 
	}
	
	public override int getCID()
	{ 
		return 11; 
	}
	
	public override object getDynValue()
	{
		return bool_;
	}
	
	public bool bool_;
}

class ELShort : ELObject
{
	private ELShort(short pShort):base()
	{
		short_ = pShort;
	}

	public short getValue()
	{
		return short_;
	}

	public override int getCID()
	{
		return 12;
	}

	/// <summary>
	/// anObj is cast to ELShort, so comparing against another type throws InvalidCastException;
	/// isCaseSensitive has no effect here.
	/// </summary>
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return short_ > ((ELShort)anObj).short_;
		else
			return short_ < ((ELShort)anObj).short_;
	}
	
	public override object getDynValue()
	{
		return short_;
	}
	
	public short short_;

}

class ELInt : ELObject
{
	public ELInt(int pInt):base()
	{
		int_ = pInt;  
	}
	
	public int getValue() 
	{
		return int_; 
	}
	
	public override int getCID()
	{	
		return 13; 
	}
	
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return int_ > ((ELInt)anObj).int_;
		else
			return int_ < ((ELInt)anObj).int_;
	}

	public override object getDynValue()
	{
		return int_;
	}
	
	public int int_;
}

class ELIntU : ELObject
{
	private ELIntU(int pInt):base()
	{
		int_ = pInt;
	}
	
	public int getValue()
	{
		return int_;
	}
	
	public override int getCID()
	{
		return 14;
	}
	
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return int_ > ((ELIntU)anObj).int_;
		else
			return int_ < ((ELIntU)anObj).int_;
	}

	public override object getDynValue()
	{
		return int_;
	}
	
	public int int_;
}

class ELFloat : ELObject
{
	public ELFloat(float pFloat):base()
	{
		float_ = pFloat;  
	}
	
	public float getValue() 
	{
		return float_; 
	}
	
	public override int getCID()
	{	
		return 15; 
	}
	
	/// <summary>
	/// If either side is NaN, both &lt; and &gt; are false, so compare returns false in either
	/// direction.
	/// </summary>
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return float_ > ((ELFloat)anObj).float_;
		else
			return float_ < ((ELFloat)anObj).float_;
	}

	public override object getDynValue()
	{
		return float_;
	}
	
	public float float_;
}

class ELDouble : ELObject
{
	public ELDouble(double pDouble):base()
	{
		double_ = pDouble;  
	}
	
	public double getValue() 
	{
		return double_; 
	}
	
	public override int getCID()
	{	
		return 16; 
	}
	
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return double_ > ((ELDouble)anObj).double_;
		else
			return double_ < ((ELDouble)anObj).double_;
	}

	public override object getDynValue()
	{
		return double_;
	}
	
	public double double_;
}

class ELLong : ELObject
{
	public ELLong(long pLong):base()
	{
		long_ = pLong;
	}
	
	public long getValue()
	{
		return long_;
	}
	
	public override int getCID()
	{
		return 17;
	}
	
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		if(isDescending)
			return long_ > ((ELLong)anObj).long_;
		else
			return long_ < ((ELLong)anObj).long_;
	}

	public override object getDynValue()
	{
		return long_;
	}
	
	public long long_;
}

class ELString : ELObject
{
	public ELString(string pStr):base()
	{
		string_ = pStr; 
	}
	
	public virtual string getValue() 
	{
		return string_; 
	}
	
	public override int getCID()
	{
		return 19; 
	}
	/// <summary>
	/// Both isCaseSensitive branches call String.CompareTo, a culture-sensitive comparison;
	/// ascending, "apple" against "banana" returns true.
	/// </summary>
	public override bool compare(ELObject anObj, bool isCaseSensitive, bool isDescending)
	{
		ELString str = (ELString)anObj;
		if(isDescending)
		{
			if(isCaseSensitive)
			{
				return string_.CompareTo(str.string_) > 0;
			}
			else
			{
				return string_.CompareTo(str.string_) > 0;
			}
			
		}
		else
		{
			if(isCaseSensitive)
			{
				return string_.CompareTo(str.string_) < 0;
			}
			else
			{
				return string_.CompareTo(str.string_) < 0;
			}
		}
	}

	public override object getDynValue()
	{
		return string_;
	}
	
	public string string_;
}

/// <summary>
/// A path string with id 20; fileName_ stays null unless the two-argument private constructor is
/// used.
/// </summary>
class ELPath : ELString
{
	private ELPath(string aPath):base(aPath)
	{
	}
	
	private ELPath(string aPath, string aFileName):base(aPath)
	{
		fileName_ = aFileName;
	}
	
	public override string getValue()
	{
		return string_;
	}
	
	public override int getCID()
	{
		return 20;
	}
	
	public virtual string getFileName() 
	{ 
		return fileName_; 
	}
	
	public virtual string toStr()
	{
		return string_;
	}
	
	
	 public string fileName_;
}
