/*
 * Category node between a store and its items in the loaded catalog. populate reads the row,
 * registers the category in its store's categories_ map and the shared access map, and creates
 * items_. It then calls processQuery, whose selected rows each add themselves to items_ as a
 * VGItem or VGProduct child. The level queries filter items_ by each product's visible-from level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LitJson;


public class VGCategory : VGObject
{
	public ELMapI  items_;
	public VGStore storeRef_;
	
	/// <summary>
	/// Set from the _is_simple_item column. When true, the category loads plain VGItem rows, and
	/// both level filters return empty maps.
	/// </summary>
	bool			isSimpleItem_;
	
	public VGCategory()
	{
	}
	
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		
		// Like the subclasses, e.g. store 3, category 2 reads "store3cat2prods".
		string qString = "select " + VGProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";
		SC.LogQuery (qString);
		
		if (this.isSimpleItem_)			
		{
			aDbManager.execSelectQuery<VGItem>(qString, pSqliteStatus, this);
		}
		else
		{
			aDbManager.execSelectQuery<VGProduct>(qString, pSqliteStatus, this);
		}
	}
	
	public VGItem getItem(int aStoreId, int aCatId, int anItemId)
	{
		// Keys take the form "store_cat_item", e.g. store 2, category 5, item 9 gives "2_5_9".
		// This matches VGItem.getKey as built through VGCategory.getKey and VGStore.getKey.
		VGItem item = (VGItem)getObjectForKey(aStoreId + "_" + aCatId + "_" + anItemId);
		return item;
	}
	
	VGObject getObjectForKey (string aKey)
	{
		return (VGObject)sVGAccessMap_.getValueForKey(aKey);
	}
	

	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

		// if there is a is_simple_bucket flag, use it here
		if (!aRowResult.IsDBNull(getQueryColCount()))
		{
			if (aRowResult.GetFieldType(getQueryColCount()) == typeof(Int64))
			{
				this.isSimpleItem_ = aRowResult.GetInt32(getQueryColCount()) == 1 ? true : false;
			}
			else
			{
				this.isSimpleItem_ = (Int32.Parse(aRowResult.GetString(getQueryColCount())) == 1) ? true : false;
			}
		}
		// storeRef_ and items_ must be set before processQuery runs. The query string uses the
		// store id, and each loaded item inserts itself into items_.
		storeRef_ = (VGStore)aParentRef;
		storeRef_.categories_.setKeyValue(getID(), this);
		items_ = new ELMapI();
		sVGAccessMap_.setKeyValue(getKey(), this);
		
		this.processQuery(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
	}
	
	public static String getQueryCols()
	{
		return VGObject.getQueryCols() + ",_is_simple_item";
	}
	
	public override string getPath ()
	{
		return storeRef_.getID () + "/" + id_;
	}
	
	public override string getKey ()
	{
		string key = storeRef_.getKey() + "_" + this.getID();
		return key;
	}
	
	
	public ELMapI getProductsTillLevelN(int aLevel)
	{
		
		ELMapI ret = new ELMapI ();
		VGProduct product = null;
		
		// Keeps products where aLevel >= their visible-from level. With aLevel 5, a product
		// visible from 3 is returned and one from 6 is not; inactive products are included.
		if (!this.isSimpleItem_ && items_ != null)
		{
			foreach (KeyValuePair<int, ELObject> entry in items_.getDictionary())
			{
				int i = entry.Key;
				product = (VGProduct)entry.Value;
				if (product != null)
				{
					if (aLevel >= product.getVisibleFromLevel())
					{
						ret.setKeyValue(i, product);
					}
				}
			}
		}
		return ret;
	}	
	
	public ELMapI getActiveProductsBetweenLevels (int fromLevel, int toLevel)
	{
		ELMapI ret = new ELMapI ();
		VGProduct product = null;
		
		// Unlike getProductsTillLevelN, this also requires isActive(). The results keep the same
		// integer keys as items_.
		if (!this.isSimpleItem_ && items_ != null)
		{
			foreach (KeyValuePair<int, ELObject> entry in items_.getDictionary())
			{
				int i = entry.Key;
				product = (VGProduct)entry.Value;
				
				int fLvl = product.getVisibleFromLevel ();
				if (product != null)
				{
					// A product passes only when fromLevel <= its level <= toLevel.
					if (product.isActive () && (fromLevel <= fLvl) && (toLevel >= fLvl)) 
					{
						ret.setKeyValue(i, product);
					}
				}
			}
		}
		return ret;
	}
	
	public ELMapI getItems()
	{
		return this.items_;
	}
	
}
