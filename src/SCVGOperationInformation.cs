/*
 * Parses a "key,quantity" record into a meta key string and an integer quantity.
 */
using System;

public class SCVGOperationInformation : ELObject
{
    private string metaKey_;                        //if barn: ingredients - food; if crop: get from CropProduct  
    private int quantity_;

    public SCVGOperationInformation(string aCommaSepRow)
    {
        // Needs two fields after empty ones are dropped. Otherwise it throws.
        var rowData = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
        metaKey_ = VGUtil.getStrField(rowData[0]);
        quantity_ = VGUtil.getIntField(rowData[1]);
    }

    public int getQuantity()
    {
        return this.quantity_;
    }

    public string getKey()
    {
        return this.metaKey_;
    }
}
