/*
 * Category for configuration data, where the id selects which item class fills it. processQuery
 * casts id_ to kSCVGConfigurationType and selects from the table "store{storeId}cat{catId}items"
 * using the column list of the matching class. This category is passed as the parent of every row.
 * Unlike SCVGCategory, the table suffix is "items", and unmatched ids are ignored without logging.
 */
using UnityEngine;
using System;
using System.Data;

public class SCVGConfigurationCategory : VGCategory
{
	public SCVGConfigurationCategory ()
	{
	}
	
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		switch ((kSCVGConfigurationType)id_)
		{
		// Both in-app currency kinds share SCVGInAppItem. The category id still forms the table
		// name, so bucks and coins read separate tables.
		case kSCVGConfigurationType.kSCVGConfigurationTypeInAppBucks:
		case kSCVGConfigurationType.kSCVGConfigurationTypeInAppCoins:
			String qInApp = "select " + SCVGInAppItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGInAppItem>(qInApp, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeQuest:
			String qQuest = "select " + SCVGQuestItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGQuestItem>(qQuest, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeMetaJson:
			String qMetaJson = "select " + SCVGMetaJson.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGMetaJson>(qMetaJson, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeGameConstants:
			String qGameConstants = "select " + SCVGGameConstants.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGGameConstants>(qGameConstants, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeOrderClient:
			String qOrderClient = "select " + SCVGOrderClient.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGOrderClient>(qOrderClient, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeNpcVisitor:
			String qNpcVisitor = "select " + SCVGNpcVisitor.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGNpcVisitor>(qNpcVisitor, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeGiftCatalog:
			String qGiftCatalog = "select " + SCVGGiftCatalogItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGGiftCatalogItem>(qGiftCatalog, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeDailyLogin:
			String qDailyLoginBonus = "select " + SCVGDailyLoginBonus.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGDailyLoginBonus>(qDailyLoginBonus, pSqliteStatus, this);
			break;
		case kSCVGConfigurationType.kSCVGConfigurationTypeTickets:
			String qTicket = "select " + SCVGTicketItem.getQueryCols() + " from store" + storeRef_.getID() + "cat" + id_ + "items";
			aDbManager.execSelectQuery<SCVGTicketItem>(qTicket, pSqliteStatus, this);
			break;
		default:
			// Unmatched ids run no query and log nothing, so the category's item map stays empty.
			break;
		}
	}
	
	/// <summary>
	/// Forwards to VGCategory.populate, which sets storeRef_ and items_ and then dispatches back to
	/// processQuery here.
	/// </summary>
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
	}

}
