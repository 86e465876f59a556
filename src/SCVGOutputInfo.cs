/*
 * Parses a four-integer record (store, category, product, quantity) and builds an
 * underscore-joined id from the positive ids.
 */
using System;

public class SCVGOutputInfo : ELObject
{
    private int store_id_;
    private int category_id_;
    private int product_id_;
    private int quantity_;

    public SCVGOutputInfo(string aCommaSepRow)
    {
        // Needs four fields after empty ones are dropped, or the indexing throws.
        var rowData = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

        store_id_ = VGUtil.getIntField(rowData[0]);
        category_id_ = VGUtil.getIntField(rowData[1]);
        product_id_ = VGUtil.getIntField(rowData[2]);
        quantity_ = VGUtil.getIntField(rowData[3]);
    }

    public int getStoreId()
    {
        return this.store_id_;
    }

    public int getCatId()
    {
        return this.category_id_;
    }

    public int getProdId()
    {
        return this.product_id_;
    }

    public int getQuantity()
    {
        return this.quantity_;
    }

    /// <summary>
    /// An underscore is added only when something precedes the id, so 0,5,9 gives "5_9". When all
    /// three ids are zero or negative, the result is empty.
    /// </summary>
    public string getId()
    {
        string id_ = string.Empty;
        if (store_id_ > 0)
        {
            id_ = store_id_.ToString();
        }

        if (category_id_ > 0)
        {
            id_ = (id_.Length > 0 ? id_ + "_" : id_) + category_id_.ToString();
        }

        if (product_id_ > 0)
        {
            id_ = (id_.Length > 0 ? id_ + "_" : id_) + product_id_.ToString();
        }

        return id_;
    }
}
