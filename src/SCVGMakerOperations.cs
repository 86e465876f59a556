/*
 * Parses one record of four integer fields (store, category, product, quantity) and exposes them
 * through getters. It also builds a composite id from whichever of the first three ids are
 * positive.
 */
using System;

public class SCVGMakerOperations : ELObject
{
    
    private int store_id_;
    private int category_id_;
    private int product_id_;
    private int quantity_;

    
    /// <summary>
    /// Needs at least four fields after the split. RemoveEmptyEntries drops empty fields, so an
    /// empty field shifts the later ones left, and fewer than four throws IndexOutOfRangeException.
    /// </summary>
    public SCVGMakerOperations(string aCommaSepRow)
    {
        var rowData = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

        store_id_ = VGUtil.getIntField(rowData[0]);
        category_id_ = VGUtil.getIntField(rowData[1]);
        product_id_ = VGUtil.getIntField(rowData[2]);
        quantity_ = VGUtil.getIntField(rowData[3]);
    }

    
    /// <summary>
    /// Joins the positive ids in store, category, product order, adding an underscore before
    /// category and product. For example, 3,0,7 gives "3_7" and 0,5,0 gives "_5".
    /// </summary>
    public string getId()
    {
        string id_ = string.Empty;
        if (store_id_ > 0)
        {
            id_ = "" + store_id_;
        }

        if (category_id_ > 0)
        {
            id_ = id_ + "_" + category_id_;
        }

        if (product_id_ > 0)
        {
            id_ = id_ + "_" + product_id_;
        }

        return id_;
    }

    
    public int getStoreId()
    {
        return store_id_;
    }

    
    public int getCatId()
    {
        return category_id_;
    }

    
    public int getProdId()
    {
        return product_id_;
    }

    
    public int getQuantity()
    {
        return quantity_;
    }
}
