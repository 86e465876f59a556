/*
 * Category that loads its products from a per-category SQLite table and picks the product class
 * from its own id. processQuery casts id_ to kGSCVGProductType and runs a select whose column list
 * comes from the matching class's getQueryCols. It passes this category as the parent, so each row
 * populates a product of that type. Table names follow "store{storeId}cat{catId}prods", so
 * storeRef_ must be set before the query runs.
 */
using UnityEngine;
using System.Data;
using System;

/// <summary>
/// Provide access to the product within designated category.
/// </summary>
public class SCVGCategory : VGCategory
{
	public SCVGCategory()
	{
	}
	
	
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		// The category id doubles as the product type, so a category's numeric id must equal the
		// enum value of the kind of product it holds.
		switch ((kGSCVGProductType)id_)
		{
		case kGSCVGProductType.kGSCVGProductTypeRoadsideShop:
			// Roadside shop rows use SCVGGridProduct's column list but populate
			// SCVGRoadsideShopProduct, which adds no columns of its own.
			String qString = "select " + SCVGGridProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGRoadsideShopProduct>(qString, pSqliteStatus, this);
			break;
		    
		case kGSCVGProductType.kGSCVGProductTypeDecoration:
			String qDecoration = "select " + SCVGDecorationProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGDecorationProduct>(qDecoration, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeFeaturedItems:
			String qFeaturedItem = "select " + SCVGFeaturedItemProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGFeaturedItemProduct>(qFeaturedItem, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeHabitant:
			String qHabitant = "select " + SCVGHabitantProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGHabitantProduct>(qHabitant, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypePetHouse:
			String qPetHouse = "select " + SCVGPetHouseProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGPetHouseProduct>(qPetHouse, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeAnimal:
			String qAnimalHouse = "select " + SCVGAnimalProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGAnimalProduct>(qAnimalHouse, pSqliteStatus, this);
			break;
		case kGSCVGProductType.kGSCVGProductTypePetAnimal:
			String qPetAnimalHouse = "select " + SCVGPetProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGPetProduct>(qPetAnimalHouse, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeTrees:
			String qTrees = "select " + SCVGTreeProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGTreeProduct>(qTrees, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeMakers:
			String qMaker = "select " + SCVGMakerProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGMakerProduct>(qMaker, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeStorage:
			String qStorage = "select " + SCVGStorageProduct.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGStorageProduct>(qStorage, pSqliteStatus, this);
			break;
			
		case kGSCVGProductType.kGSCVGProductTypeObstacle:
			// Obstacle and expansion categories populate item classes rather than product classes,
			// but still read from the same "prods" table pattern.
			String qObstacle = "select " + SCVGObstacleItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGObstacleItem>(qObstacle, pSqliteStatus, this);
			break;
		
		case kGSCVGProductType.kGSCVGProductTypeExpansion:
			String qExpansion = "select " + SCVGExpansionItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "prods";	
			aDbManager.execSelectQuery<SCVGExpansionItem>(qExpansion, pSqliteStatus, this);
			break;
		
		default:
			// An unknown id runs no query, so the category keeps the empty item map created in
			// VGCategory.populate.
			SC.Log ("Invalid CategoryId " + id_);
			break;
		
		}
	}
	
	/// <summary>
	/// Only forwards to VGCategory.populate. That method registers the category and then calls this
	/// class's processQuery through the override.
	/// </summary>
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
	}
}
