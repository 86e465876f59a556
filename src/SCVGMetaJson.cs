/*
 * Meta item that reuses the VGItem query columns and adds no fields of its own. It only overrides
 * the resource check path.
 */
using System.Data;

public class SCVGMetaJson : VGItem
{
    public SCVGMetaJson()
    {

    }


    public static new string getQueryCols()
    {
        return VGItem.getQueryCols();
    }


    public static new int getQueryColCount()
    {
        return VGObject.getQueryColCount();
    }


    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
    }


    /// <summary>
    /// The RTL resource id maps to the fixed path "/2/". Every other id maps to the grid product
    /// resource name followed by the medium resource version.
    /// </summary>
    public override string getResourceCheckPath(int aResourceId)
    {
        switch ((kGResourcesVersionType)aResourceId)
        {
            case kGResourcesVersionType.kGResourcesVersionTypeRTL:
            {
                return "/2/";
            }
            default:
            {
                return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + this.getResourceVersion((int)kGResourcesVersionType.kGResourcesVersionTypeMedium);
            }
        }
    }
}
