/*
 * Loads the products of one operations category. The category's numeric id selects which product
 * class reads the rows. The rows come from a table named after the owning store's id and this
 * category's id. Each loaded product gets this category as its parent reference.
 */
using System.Data;


public class SCVGOperationsCategory : VGCategory
{
	public SCVGOperationsCategory()
	{
	}

	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
	}

	/// <summary>
	/// The table name is "store" + store id + "cat" + category id + "prods", so store 2 and
	/// category 5 read "store2cat5prods". The matching class's getQueryCols supplies the column
	/// list.
	/// </summary>
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		switch ((kGOperationsCategoryType)id_)
		{
			case kGOperationsCategoryType.kGOperationsCategoryBarn:
				{
                    string query = "select " + SCVGBarnProduct.getQueryCols() + 
						" from store" + this.storeRef_.getID() + 
						"cat" + this.id_ + "prods";
					aDbManager.execSelectQuery<SCVGBarnProduct>(query, pSqliteStatus, this, null);
				}
				break;
			case kGOperationsCategoryType.kGOperationsCategoryCrops:
				{
                    string query = "select " + SCVGCropProduct.getQueryCols() +
                        " from store" + this.storeRef_.getID() +
                        "cat" + this.id_ + "prods";
                    aDbManager.execSelectQuery<SCVGCropProduct>(query, pSqliteStatus, this, null);
				}
				break;

			// Trees outputs and animals outputs share one product class and one query shape.
			case kGOperationsCategoryType.kGOperationsCategoryTreesOutputs:
			case kGOperationsCategoryType.kGOperationsCategoryAnimalsOutputs:
			{
					string query = "select " + SCVGOutputProducts.getQueryCols() + 
						" from store" + this.storeRef_.getID() + 
						"cat" + this.id_ + "prods";
					aDbManager.execSelectQuery<SCVGOutputProducts>(query, pSqliteStatus, this, null);
			}
				break;
            case kGOperationsCategoryType.kGOperationsCategoryObstacle:
                {
                    string query = "select " + SCVGObstacleProduct.getQueryCols() +
                        " from store" + this.storeRef_.getID() +
                        "cat" + this.id_ + "prods";
                    aDbManager.execSelectQuery<SCVGObstacleProduct>(query, pSqliteStatus, this, null);
                }
                break;
            // Any other category id runs no query and loads no products.
            default:
				break;
		}
	}
}
