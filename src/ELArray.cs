/*
 * Holds an ordered list of ELObject values with indexed read, append, insert, replace and delete,
 * plus typed getters that cast the element at an index and return its value. Every method that
 * stores a value ignores null. Sorting rebuilds the list in ascending or descending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ELArray : ELCollection
{
    /// <summary>
    /// Backing store that every index-based method uses directly, so valid indices run from 0 to
    /// count()-1.
    /// </summary>
    private List<ELObject> vector_;


    public ELArray()
    {
        vector_ = new List<ELObject>();
    }
    public ELArray(int pReserveSize)
    {
        vector_ = new List<ELObject>();
    }
    public override int getCID()
    {
        return 50;
    }

    ~ELArray()
    {
        emptyVector();
    }



    /// <summary>
    /// An out-of-range index throws ArgumentOutOfRangeException from the list indexer rather than
    /// returning null.
    /// </summary>
    public ELObject getValueAtIndex(int pIndex)
    {
        return vector_[pIndex];
    }

    /// <summary>
    /// The cast throws InvalidCastException if the element is not an ELString; the default is
    /// returned only when the element is null.
    /// </summary>
    public String getStringValueAtIndex(int index, String aDefVal = "")
    {
        ELString aVal = (ELString)getValueAtIndex(index);
        if (aVal != null)
        {
            return aVal.getValue();
        }
        return aDefVal;
    }
    public void addValue(ELObject pValue)
    {
        if (pValue == null)
        {
            return;
        }
        vector_.Add(pValue);
    }

    public void replaceValueAtIndex(int pIndex, ELObject pValue)
    {
        if (pValue == null)
        {
            return;
        }
        ELObject anExObject = getValueAtIndex(pIndex);
        vector_[pIndex] = pValue;
    }

    /// <summary>
    /// Insert accepts pIndex equal to count(), which appends; with 3 items, index 3 adds a fourth
    /// at the end.
    /// </summary>
    public void insertValueAtIndex(int pIndex, ELObject pValue)
    {
        if (pValue == null)
        {
            return;
        }
        vector_.Insert(pIndex, pValue);
    }

    /// <summary>
    /// The lookup runs first, so an invalid index throws before anything is removed.
    /// </summary>
    public void deleteValueAtIndex(int pIndex)
    {
        ELObject anExObject = getValueAtIndex(pIndex);
        if (anExObject != null)
        {
            vector_.RemoveAt(pIndex);
        }
    }


    private bool getBoolValueAtIndex(int index, bool aDefVal)
    {
        ELBool aBool = (ELBool)getValueAtIndex(index);
        if (aBool != null)
        {
            return aBool.getValue();
        }

        return aDefVal;
    }
    public int getIntValueAtIndex(int index, int aDefVal)
    {
        ELInt aValue = (ELInt)getValueAtIndex(index);
        if (aValue != null)
        {
            return aValue.getValue();
        }

        return aDefVal;
    }
    private float getFloatValueAtIndex(int index, float aDefVal)
    {
        ELFloat aFloat = (ELFloat)getValueAtIndex(index);
        if (aFloat != null)
        {
            return aFloat.getValue();
        }

        return aDefVal;
    }
    private double getDoubleValueAtIndex(int index, double aDefVal)
    {
        ELDouble aDouble = (ELDouble)getValueAtIndex(index);
        if (aDouble != null)
        {
            return aDouble.getValue();
        }
        return aDefVal;
    }
    private long getLongValueAtIndex(int index, long aDefVal)
    {
        ELLong aLong = (ELLong)getValueAtIndex(index);
        if (aLong != null)
        {
            return aLong.getValue();
        }

        return aDefVal;
    }
    public override int count()
    {
        return vector_.Count;
    }
    public void emptyVector()
    {
        vector_.Clear();
    }

    struct ELArrayCompare
    {
        private bool isCaseSensitive_;
        private bool isDescending_;

        ELArrayCompare(bool isCaseSensitive, bool isDescending)
        {
            isCaseSensitive_ = isCaseSensitive;
            isDescending_ = isDescending;
        }

    }

    /// <summary>
    /// Orders with the default comparer for ELObject and assigns a new list, so the result depends
    /// on how ELObject compares itself; equal items keep their relative order because OrderBy is
    /// stable.
    /// </summary>
    public void sort(bool isDescending)
    {
        if (isDescending)
        {
            vector_ = vector_
                        .OrderByDescending(i => i)
                        .ToList();
        }
        else
        {
            vector_ = vector_
                        .OrderBy(i => i)
                        .ToList();
        }
    }



    private void sort(bool isCaseSensitive, bool isDescending)
    {

    }
}
