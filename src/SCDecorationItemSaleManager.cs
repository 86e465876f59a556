/*
 * Prices decoration items on sale. The constructor reads the sale configuration from game
 * constants once. If sales are enabled, each enabled group's discount rate and time window are
 * copied into a sale meta object for every item meta key the group lists.
 * getValidDecoSaleModelForKeyR then builds a discounted price model for a key only while server
 * time lies inside that key's window.
 */
using UnityEngine;


public class SCDecorationItemSaleManager : ELObject
{
    private bool isDecoSale_;

    private ELMap decoSaleItemsMap_;
    
    private SCDecorationItemSaleModel pendingDecoSaleItem_;
    
    public SCDecorationItemSaleManager()
    {
        isDecoSale_ = false;
        decoSaleItemsMap_ = null;
        pendingDecoSaleItem_ = null;
        loadFromServer(SCGameConstants.sharedGameConstants(true).getDecorationSaleMap());
    }
    
    private void loadFromServer(ELMap decoSaleItemsMap)
    {
        if (decoSaleItemsMap != null && decoSaleItemsMap.count() > 0)
        {
            // With the master switch off nothing is read and decoSaleItemsMap_ stays null, so
            // every later lookup finds no sale.
            isDecoSale_ = decoSaleItemsMap.getBoolValueForKey("enable_all_sales", 0);
            
            if (isDecoSale_)
            {
                if (decoSaleItemsMap_ == null)
                {
                    decoSaleItemsMap_ = new ELMap();
                }
                
                ELMap decoSaleGroupsMap = (ELMap)(decoSaleItemsMap.getValueForKey("sale_groups"));
                if (decoSaleGroupsMap != null && decoSaleGroupsMap.count() > 0)
                {
                    ELArray decoGroupKeysArr = decoSaleGroupsMap.getAllKeysN();
                    for (int i = 0, ikeycount = decoGroupKeysArr.count(); i < ikeycount; i++)
                    {
                        ELMap decoSaleGrpMap = (ELMap)(decoSaleGroupsMap.getValueForKey(decoGroupKeysArr.getStringValueAtIndex(i, string.Empty)));
                        if (decoSaleGrpMap != null && decoSaleGrpMap.count() > 0)
                        {   
                            // Disabled groups contribute no items.
                            bool isSaleEnabled = decoSaleGrpMap.getBoolValueForKey("is_sale_enable", 0);
                            if (!isSaleEnabled)
                            {
                                continue;
                            }
                            
                            // Missing start or end times default to -99 and a missing discount to
                            // -1. With end_time missing, the check currentTime < -99 fails for any
                            // non-negative server time, so those items are never on sale.
                            long startTime  = decoSaleGrpMap.getLongValueForKey("start_time", (long)-99);
                            long endTime    = decoSaleGrpMap.getLongValueForKey("end_time", (long)-99);
                            int  discRate   = decoSaleGrpMap.getIntValueForKey("discount_rate", -1);
                            
                            ELArray decoMetaKeysArr = (ELArray)(decoSaleGrpMap.getValueForKey("items_meta_key"));
                            if (decoMetaKeysArr != null && decoMetaKeysArr.count() > 0)
                            {
                                for (int j = 0; j < decoMetaKeysArr.count(); j++)
                                {
                                    string decoMetaKey = decoMetaKeysArr.getStringValueAtIndex(j, string.Empty);
                                    SCDecorationItemSaleMeta decoSaleMeta = new SCDecorationItemSaleMeta();
                                    decoSaleMeta.populate(decoMetaKey, discRate, startTime, endTime);
                                    // Each listed meta key gets its own meta object carrying the
                                    // group's discount and window.
                                    decoSaleItemsMap_.setKeyValue(decoMetaKey, decoSaleMeta);
                                }
                            }
                        }
                    }
                }
            }            
        }
    }
    
    private SCDecorationItemSaleModel getValidDecoSaleModelForKeyR(string metaKey, int actualPrice)
    {
        SCDecorationItemSaleModel decoSaleItemModel = null;
        
        if (decoSaleItemsMap_ != null)
        {
            SCDecorationItemSaleMeta decoSaleMeta = (SCDecorationItemSaleMeta)(decoSaleItemsMap_.getValueForKey(metaKey));
            
            long currentTime = VGGameLoader.sharedInstance().getServerTime();
            // Both bounds are exclusive, so at exactly the start or end second the item is not on
            // sale. A key with no meta returns null.
            if (decoSaleMeta != null && (currentTime > decoSaleMeta.getStartTime()) && (currentTime < decoSaleMeta.getEndTime()))
            {
                decoSaleItemModel = new SCDecorationItemSaleModel();
                
                int discRate = decoSaleMeta.getDiscountRate();
                // Integer arithmetic rounds the discount down and so the price up: 250 at 15%
                // gives 250 - 3750/100 = 250 - 37 = 213.
                decoSaleItemModel.populate(metaKey, (actualPrice - (actualPrice * discRate) / 100), discRate);
            }
        }
        
        return decoSaleItemModel;
    }
    
    private SCDecorationItemSaleModel getPendingDecoSaleItem()
    {
        return pendingDecoSaleItem_;
    }
    
    private void setPendingDecoSaleItem(SCDecorationItemSaleModel pendingDecoSaleItem)
    {
        pendingDecoSaleItem_ = pendingDecoSaleItem;
    }
    
    bool isDecoSaleAvailable()
    {
        return isDecoSale_;
    }
    
    void invalidatePendingDecoSaleItem()
    {
    }   
}//End of class SCDecorationItemSaleManager
