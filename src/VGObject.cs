using System ;
using System.Data;

public class VGObject : ELSqliteDbObject
{
	/// <summary>
	/// Shared lookups keyed by strings such as "store_cat" and "store_cat_item"; they stay filled
	/// until freeAccessMap runs.
	/// </summary>
	public static ELMap sVGAccessMap_ 		= new ELMap();
	public static ELMapI sVGStoresMap_ 		= new ELMapI();

	public static string temp 				= string.Empty;

	public Int32 id_;
	ELMapI resourceInfo_;
	protected string name_;
	public VGObject()
	{
	}

	/// <summary>
	///  get path
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	virtual public string getPath(string key)
	{
		return string.Empty;
	}

	/// <summary>
	/// Gets the path.
	/// </summary>
	/// <returns></returns>
	virtual public string getPath()
	{
		return id_.ToString();
	}

	/// <summary>
	/// Gets the query col count.
	/// </summary>
	/// <returns></returns>
	new public static int getQueryColCount()
	{
		// Counts the three columns _id, name and _resource_info; subclasses start reading their
		// own columns at this index.
		return 3;
	}
	
	/// <summary>
    /// process the query result row
    /// </summary>  
	/// <param name="aDbManager"></param> 
	/// <param name="aRowResult"></param> 
	/// <param name="pSqliteStatus"></param>
	/// <param name="aParentRef"></param>
	/// <param name="aCustomObj"></param>
	override public void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult , ELSqliteStatus pSqliteStatus 
	           	               , System.Object aParentRef, System.Object aCustomObj)
	{
        UnityEngine.Debug.Log("Attention Required ");
	}
	/// <summary>
	///  populate,custom data retrival
	/// </summary>  
	/// <param name="aDbManager"></param> 
	/// <param name="aRowResult"></param> 
	/// <param name="pSqliteStatus"></param>
	/// <param name="aParentRef"></param>
	/// <param name="aCustomObj"></param>
	override public void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult , ELSqliteStatus pSqliteStatus , System.Object aParentRef , System.Object aCustomObj)
	{
		//columns are ordered columns in the same order written in below code
		//so start position for reading rows will be after queryColCount
		short index = 0;

		resourceInfo_   = new ELMapI();
		id_ 			= aRowResult.GetInt32(index++);

		// index advances whether or not the name is null, so the resource info read stays on its
		// own column and later columns line up.
		if(!aRowResult.IsDBNull(index))
		{
			name_   = aRowResult.GetString(index);
		}
		index++;

		string resInfo;
		if (!aRowResult.IsDBNull(index)) 
		{
			resInfo = aRowResult.GetString(index++);
		}
		else
		{
			resInfo = string.Empty;
			SC.Log ("DB NULL VGObject:Populate ");
		}

		if (false == resInfo.Equals(string.Empty)) 
		{
			string[] records = resInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < records.Length; i++)
			{
			    VGResourceInfo infoModel = new VGResourceInfo(records[i]);
			    // Resource entries are keyed by their ID; a repeated ID keeps the last one.
			    resourceInfo_.setKeyValue(infoModel.getID(), infoModel);
			}
		}
        SC.Log("VGObject:populate");
	}
	
	/// <summary>
	///  return query cols
	/// </summary>
	/// <returns></returns>
	new public static string getQueryCols()
	{
		return "_id,"+ VGLoadUtil.getLocalName("_name")+",_resource_info";
	}

	
	/////////////////////////////////////////////
	/// below are all static functions to retrieve user products
	/////////////////////////////////////////////

	public static VGObject getObjectForKey( string aKey )
	{
		return sVGAccessMap_.getValueForKey( aKey ) as VGObject;
	}

	/// <summary>
	///  return name of product
	/// </summary>
	/// <returns></returns>
	virtual public string getName()
	{
		return name_;
	}

	
	/// <summary>
	///  return resource path
	/// </summary>
	/// <param name="aResourceId"></param>
	/// <returns></returns>
	virtual public string getResourceCheckPath(int aResourceId)
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the resource version.
	/// </summary>
	/// <returns>The resource version.</returns>
	/// <param name="aResourceId">A resource identifier.</param>
	public int getResourceVersion( int aResourceId )
	{
        VGResourceInfo resInfo = null;
		if ( resourceInfo_ != null )
		{
            resInfo = resourceInfo_.getValueForKey(aResourceId) as VGResourceInfo;
		}
		if ( resInfo != null )
		{
			return resInfo.getVersion();
		}
		// -1 means there is no resource info for this ID.
		return -1;
	}
	/// <summary>
	/// Gets the category.
	/// </summary>
	/// <returns>The category.</returns>
	/// <param name="aStoreId">A store identifier.</param>
	/// <param name="aCatId">A cat identifier.</param>
	new public static VGCategory getCategory( int aStoreId, int aCatId )
	{
		// Categories are looked up under "storeId_catId", for example 3 and 7 give "3_7".
		VGCategory cat = getObjectForKey(aStoreId +"_" + aCatId) as VGCategory;
		return cat;
	}

	virtual public int getID()
	{
		return id_;
	}

	virtual public string getKey()
	{
		return id_.ToString();
	}

	/// <summary>
	/// The object type of a grid product or grid item; other store objects have none.
	/// </summary>
	virtual public sc_kObjectType getType()
	{
		return sc_kObjectType.sc_kObjectTypeNone;
	}

	/// <summary>
	/// Gets the product.
	/// </summary>
	/// <returns>The product.</returns>
	/// <param name="aStoreId">A store identifier.</param>
	/// <param name="aCatId">A cat identifier.</param>
	/// <param name="anItemId">An item identifier.</param>
	new public static VGProduct getProduct( int aStoreId, int aCatId, int anItemId )
	{
		VGProduct product 	= getObjectForKey(aStoreId +"_" + aCatId + "_"+ anItemId) as VGProduct;
		return product;
	}

	/// <summary>
	/// Frees the access map.
	/// </summary>
	public static void freeAccessMap()
	{
		sVGAccessMap_.emptyMap();
		sVGStoresMap_.emptyMap();
	}
}
