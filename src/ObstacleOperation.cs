/*
 * Parses one delimited text row into three integer ids and builds a lookup key from them. The
 * constructor reads fields by position, so the row must hold at least three non-empty fields.
 */
using System;

public class ObstacleOperation : ELObject
{
    private int _storeId;
    private int _catId;
    private int _prodId;

    public ObstacleOperation(String aCommaSepRow)
    {
        string[] rowArr = new string[] {};
        // Empty entries are dropped before indexing, so a doubled separator shifts the later
        // fields left.
        rowArr = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
        _storeId = VGUtil.getIntField(rowArr[0]);
        _catId = VGUtil.getIntField(rowArr[1]);
        _prodId = VGUtil.getIntField(rowArr[2]);
    }

    public int getStoreId()
    {
        return _storeId;
    }
    public int getCategoryId()
    {
        return _catId;
    }
    public int getProductId()
    {
        return _prodId;
    }

    /// <summary>
    /// Only positive ids join the key, separated by underscores. Store 3, category 0, product 7
    /// gives "3_7". Store 0, category 2 gives "_2".
    /// </summary>
    public String getKey()
    {
        string key = string.Empty;
        if (this._storeId > 0)
        {
            key = _storeId.ToString();
        }

        if (_catId > 0)
        {
            key = key + "_" + _catId.ToString();
        }

        if (_prodId > 0)
        {
            key = key + "_" + _prodId.ToString();
        }

        return key;
    }
}
