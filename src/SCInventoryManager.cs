/*
 * Keeps the player's inventory as a map from item key to item model, created on first use. It
 * loads entries from a server array, answers count and existence queries, and adds or consumes
 * items. Each add or consume passes the changed model to the delta manager. Additions are checked
 * against a limit on the total count of all items combined.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class SCInventoryManager : ELObject
{
	private ELMap inventoryMap_;

	/// <summary>
	/// Stops at the first entry that fails to populate and returns false; entries before it stay in
	/// the map. A repeated client id replaces the earlier model.
	/// </summary>
	public bool loadFromServer(ELArray inventoryArray)
	{
		bool isPopulated = true;
		for (int i = 0; i < inventoryArray.count(); i++)
		{
			isPopulated = true;
			ELMap aMap = (ELMap)inventoryArray.getValueAtIndex(i);
			SCInventoryItemModel item = new SCInventoryItemModel();
			isPopulated = item.populate(aMap);
			if (!isPopulated)
			{
				return false;
			}
			this.addObject(item);
		}
		return true;
	}

	private void addObject(SCInventoryItemModel opModel)
	{
		if (this.inventoryMap_ == null)
		{
			this.inventoryMap_ = new ELMap();
		}
		this.inventoryMap_.setKeyValue(opModel.getClientId(), opModel);
	}

	/// <summary>
	/// A missing map or key reads as 0.
	/// </summary>
	public int getInventoryCountForItem(string metaKey)
	{
		if (this.inventoryMap_ == null)
		{
			return 0;
		}
		SCInventoryItemModel sCInventoryItemModel = (SCInventoryItemModel)this.inventoryMap_.getValueForKey(metaKey);
		if (sCInventoryItemModel == null)
		{
			return 0;
		}
		return sCInventoryItemModel.getCount();
	}

	public bool isItemExistInInventory(string metaKey)
	{
		if (this.inventoryMap_ == null)
		{
			return false;
		}
		SCInventoryItemModel sCInventoryItemModel = (SCInventoryItemModel)this.inventoryMap_.getValueForKey(metaKey);
		if (sCInventoryItemModel == null)
		{
			return false;
		}
		int count = sCInventoryItemModel.getCount();
		// An entry consumed down to zero stays in the map but counts as absent here.
		return count > 0;
	}

	public bool addItemForKey(string metaKey, int count, Vector2 pos, bool forceAddition = false)
	{
		if (this.inventoryMap_ == null)
		{
			this.inventoryMap_ = new ELMap();
		}
		int inventoryLimit = SCGameConstants.sharedGameConstants(true).getInventoryLimit();
		// The limit applies to the sum over all items: with 48 held, adding 5 against a limit of
		// 50 shows the bubble and adds nothing; forceAddition skips the check.
		if (!forceAddition && this.getTotalInventoryCount() + count > inventoryLimit)
		{
			SCMainController.sharedMainController(true).addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("INVENTORY_MAX_LIMIT"), pos, 0f, 350f, false, default(Color), false);
			return false;
		}
		SCInventoryItemModel sCInventoryItemModel = (SCInventoryItemModel)this.inventoryMap_.getValueForKey(metaKey);
		if (sCInventoryItemModel == null)
		{
			sCInventoryItemModel = new SCInventoryItemModel(metaKey, 0);
			this.inventoryMap_.setKeyValue(metaKey, sCInventoryItemModel);
		}
		int count2 = sCInventoryItemModel.getCount();
		sCInventoryItemModel.setCount(count2 + count);
		this.persistModelItem(sCInventoryItemModel);
		return true;
	}

	public int getTotalInventoryCount()
	{
		if (this.inventoryMap_ == null)
		{
			return 0;
		}
		// Sums counts by walking the map's keys; empty or unreadable keys are skipped.
		ELArray itemKeys = this.inventoryMap_.getAllKeysN();
		if (itemKeys == null || itemKeys.count() < 1)
		{
			return 0;
		}
		int total = 0;
		for (int i = 0; i < itemKeys.count(); i++)
		{
			string itemKey = itemKeys.getStringValueAtIndex(i, string.Empty);
			if (itemKey != string.Empty)
			{
				SCInventoryItemModel item = (SCInventoryItemModel)this.inventoryMap_.getValueForKey(itemKey);
				if (item != null)
				{
					total += item.getCount();
				}
			}
		}
		return total;
	}

	public bool consumeItemForKey(string metaKey, int consumptionCount)
	{
		if (this.inventoryMap_ == null)
		{
			return false;
		}
		SCInventoryItemModel sCInventoryItemModel = (SCInventoryItemModel)this.inventoryMap_.getValueForKey(metaKey);
		if (sCInventoryItemModel == null)
		{
			return false;
		}
		int count = sCInventoryItemModel.getCount();
		// Consumption is all or nothing: holding 3, a request for 5 changes nothing and returns
		// false, while 3 leaves a zero count.
		if (count >= consumptionCount)
		{
			sCInventoryItemModel.setCount(count - consumptionCount);
			this.persistModelItem(sCInventoryItemModel);
			return true;
		}
		return false;
	}

	private void persistModelItem(SCInventoryItemModel model)
	{
		SCDeltaManager.sharedDeltaManager(true).addObject(model, sc_kObjectType.sc_kObjectTypeInventory);
	}
}
