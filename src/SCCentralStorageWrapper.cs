/*
 * Routes storage operations for catalogue items to the barn manager or the silo manager, according
 * to each item's storage type looked up by meta key through VGObject. Counting, consuming and
 * adding all share this dispatch. Adding can first check free capacity and, when there is too
 * little, show a full-storage bubble or an upgrade popup. The animated variants put an
 * SCBezierEffectControlLayer on a new game object so the items fly to their storage icon. Apart
 * from the lazily created shared instance, the wrapper keeps no state of its own.
 */
using System;
using UnityEngine;

public class SCCentralStorageWrapper : ELObject	{
	
	private static SCCentralStorageWrapper shared_instance = null;
	
	public static SCCentralStorageWrapper sharedStorageWrapper(bool createInstanceIfNull=true){
		if( createInstanceIfNull && shared_instance == null ){
			shared_instance = new SCCentralStorageWrapper();
		}
		return shared_instance;
	}
	
	/// <summary>
	/// A key whose object is not an SCVGStorageOperationProduct makes the cast throw. Items that
	/// are neither barn nor silo report failure without touching any storage.
	/// </summary>
	public bool consumeItemForKey(string metaKey,int consumptionCount=1,Vector2 position=new Vector2()){
		SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(metaKey);
		kGStorageType type =  storageProduct.getStorageType();
		bool success = false;
		switch(type){
		case kGStorageType.kStorageBarn:
		{
			success = SCBarnManager.sharedBarnManager().consumeItemForKey(metaKey,consumptionCount);
			break;
		}
		case kGStorageType.kStorageSilo:
		{
			success = SCStorageManager.sharedStorageManager().consumeItemForKey(metaKey, consumptionCount);
			break;
		}
		default:
			break;
		}
		if(success){
			// The default position (0, 0) suppresses the drop animation. Any other position plays
			// it with the item's thumbnail and the consumed count.
			if(position.x==0 && position.y==0){
				return success;
			}
			string filePath = SCUtil.getThumnailImagePath(metaKey);
			SCMainController.sharedMainController().UIDropAnimation(filePath,consumptionCount,position);
		}
		
		
		return success;
	}
	
	/// <summary>
	/// apart from barn, silo to maintain the bw compatibility we have added decorations too
	/// </summary>
	/// <returns>The unlocked storage item models till levelR.</returns>
	/// <param name="level">Level.</param>
	/// <param name="storageType">Storage type.</param>
	public ELArray getUnlockedStorageItemModelsTillLevelR(int level, string storageType, bool getSpecialItems = true){
		ELArray retVal = new ELArray();
		ELArray products = null;
		// Storage type "3" selects categories 1, 4, 5 and 6 of store 3, and drops category 5 when
		// getSpecialItems is false. Any other storage type selects categories 2 and 3 of store 3.
		if(string.Equals(storageType,"3")){
			string filterString = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":5},{\"store_key\":3,\"category_key\":6}]";
			if (!getSpecialItems){
				filterString = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":6}]";
			}
			products = SCUtil.getUnlockedProductsTillLevelR(level,filterString);
		}else{
			products =SCUtil.getUnlockedProductsTillLevelR(level,"[{\"store_key\":3,\"category_key\":2},{\"store_key\":3,\"category_key\":3}]");
		}
		int numProducts = products.count();
		for(int index=0;index<numProducts;index++){
			SCVGStorageOperationProduct product = (SCVGStorageOperationProduct)products.getValueAtIndex(index);
			string key = product.getKey();

			float curVersion = ELUtil.getBundledVersion();
			// A product is kept only when the bundled app version falls within its min/max version
			// range. Each kept product is wrapped in a model that carries its current stored
			// count.
			if(SCUtil.doVersionExistsBetween(curVersion, product.getMinVersion(), product.getMaxVersion()))
			{
				int count = getCountForKey(key);
				SCStorageItemModel storageItemModel = new SCStorageItemModel(key,count,"3",string.Empty);
				retVal.addValue(storageItemModel);
			}
		}
		return retVal;
	}
	
	///<summary>
	///<para>meta key would give us the type: so no need for provide the type</para>
	///<para>only for produce and seeds, count will give us produce,seeds count numbers</para>
	///<para>1. for animals it will 1 always in stock.</para>
	///<para>2. for crops for each entry it will return a count more than 0</para>
	///<para>3. for decoration if it is there in barn it will return 1, otherwise it will return 0</para>
	///</summary>
	public int getCountForKey(string metaKey){
		VGObject product = VGObject.getObjectForKey(metaKey);

        // Keys with no catalogue object return the flag constant, which is kept apart from the 0
        // returned for storage types other than barn and silo.
        if (product == null)
        {
            return Constants.FLAG_COUNT_NON_PRODUCT_ITEM;
        }

		SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)product;
		
		kGStorageType type =  storageProduct.getStorageType();
		switch(type){
		case kGStorageType.kStorageBarn:
			return SCBarnManager.sharedBarnManager().getCountForKey(metaKey);
		case kGStorageType.kStorageSilo:
			return SCStorageManager.sharedStorageManager().getCountForKey(metaKey);
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// No capacity check happens here. A positive count of a known key returns true even when its
	/// type is neither barn nor silo and nothing is stored. Barn items are added with "3" and silo
	/// items with "2".
	/// </summary>
	public bool addItem(string key,int count){
		if(count<=0){
			return false;
		}
		SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);
		if(storageProduct==null){
			return false;
		}
		kGStorageType storageType =  storageProduct.getStorageType();
		switch(storageType){
		case kGStorageType.kStorageBarn:
			{
				SCBarnManager.sharedBarnManager().addItem(key, count,"3");
			}
			break;
		case kGStorageType.kStorageSilo:
			{
				SCStorageManager.sharedStorageManager().addItem(key, count,"2");
			}
			break;
		default:
			break;
		}
		return true;
	}

    /// <summary>
    /// Storage routing matches the two-argument overload. Types other than barn and silo keep the
    /// default barn effect, still animate when asked, and return true.
    /// </summary>
    public bool addItem(string key, int count, Vector2 position, bool showAnimation, float animationInterval)
    {
        Debug.Log(count);

        if (count <= 0)
        {
            return false;
        }
        SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);

        kGStorageType storageType = storageProduct.getStorageType();
        kBezierEffectType effectType = kBezierEffectType.kBezierEffectTypeBarn;
        switch (storageType)
        {
            case kGStorageType.kStorageBarn:
                {
                    SCBarnManager.sharedBarnManager().addItem(key, count, "3");
                    effectType = kBezierEffectType.kBezierEffectTypeBarn;
                }
                break;
            case kGStorageType.kStorageSilo:
                {
                    SCStorageManager.sharedStorageManager().addItem(key, count, "2");
                    effectType = kBezierEffectType.kBezierEffectTypeSilo;
                }
                break;
            default:
                break;
        }

        if (showAnimation)
        {
            playAnimation(storageProduct, count, position, effectType, animationInterval);
        }
        return true;
    }

    /// <summary>
    /// Capacity is checked before anything is added. With 3 free slots, a count of 5 adds nothing,
    /// shows full-storage feedback and returns false, while a count of 3 is stored and animated.
    /// Unlike addItem, storage types other than barn and silo return false.
    /// </summary>
    public bool checkAndAddItem(string key, int count, Vector2 position, bool showAnimation = true, float delay_ = 0)
    {
        if (count <= 0)
        {
            return false;
        }

        SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);

        kGStorageType storageType = storageProduct.getStorageType();
        int availablePlots = 0;
        kBezierEffectType effectType = kBezierEffectType.kBezierEffectTypeBarn;
        switch (storageType)
        {
            case kGStorageType.kStorageBarn:
                {
                    availablePlots = SCBarnManager.sharedBarnManager().getAvailableStorageCount();
                    if (availablePlots < count)
                    {
                        showAddItemErrorDialogue(storageType, position, key);
                        return false;
                    }
                    effectType = kBezierEffectType.kBezierEffectTypeBarn;
                    SCBarnManager.sharedBarnManager().addItem(key, count, "3");
                }
                break;
            case kGStorageType.kStorageSilo:
                {
                    availablePlots = SCStorageManager.sharedStorageManager().getAvailableStorageCount();
                    if (availablePlots < count)
                    {
                        showAddItemErrorDialogue(storageType, position, key);
                        return false;
                    }
                    effectType = kBezierEffectType.kBezierEffectTypeSilo;
                    SCStorageManager.sharedStorageManager().addItem(key, count, "2");
                }
                break;
            default:
                return false;
        }

        if (showAnimation)
        {
            playAnimation(storageProduct, count, position, effectType);
        }
        return true;
    }
	
	private void showAddItemErrorDialogue(kGStorageType storageType, Vector2 position, string itemKey)
	{
		SCUIObject uiObject =SCMainController.sharedMainController().selectedObject_;
		
		// When the selected object is a maker, a localized full-storage bubble appears at the
		// given position. For any other selection, or none, the upgrade popup for that storage
		// type opens instead.
		if( uiObject && uiObject.getObjectType() == sc_kObjectType.sc_kObjectTypeMaker)
		{
			string message=string.Empty;
			switch(storageType)
			{
			case kGStorageType.kStorageBarn:
				message = ELLocaleManager.EL_LOCAL_VALUE("BARN_FULL_BUBBLE_MESSAGE");
				break;
			case kGStorageType.kStorageSilo:
				message = ELLocaleManager.EL_LOCAL_VALUE("SILO_FULL_BUBBLE_MESSAGE");
				break;
			default:
				break;
			}
			SCMainController.sharedMainController().addBubbleLabel(message, position, 0, 220, true);
			
		}
		else
		{
			SCControlLayer.sharedControlLayer().openUpgradeStoragePopup(storageType);
		}
	}

	/// <summary>
	/// When count is positive, this always spawns the effect, after first adding the items to their
	/// storage unless addItem is false. With addItem false, storage is left untouched and only the
	/// flight plays.
	/// </summary>
	public void playAnimation(string key, int count, Vector2 position,bool showAnimation,float animationInterval, bool addItem=true)
	{
		if(count <= 0)
		{
			return;
		}
		
		SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);
		
		kGStorageType storageType =  storageProduct.getStorageType();
		kBezierEffectType effectType = kBezierEffectType.kBezierEffectTypeBarn;
		switch(storageType)
		{
		case kGStorageType.kStorageBarn:
		{
			if(addItem){
				SCBarnManager.sharedBarnManager().addItem(key, count, "3");
			}
			effectType = kBezierEffectType.kBezierEffectTypeBarn;
			break;
		}
		case kGStorageType.kStorageSilo:
		{
			if(addItem){
				SCStorageManager.sharedStorageManager().addItem(key, count, "2");
			}
			effectType = kBezierEffectType.kBezierEffectTypeSilo;
			break;
		}
		default:
			break;
		}
		
		// Each call creates its own game object. The component's Start destroys it after 5
		// seconds, so the caller keeps no reference to clean up.
		GameObject bezierControlObject_ = new GameObject();
		SCBezierEffectControlLayer sprite = (SCBezierEffectControlLayer)bezierControlObject_.AddComponent(typeof(SCBezierEffectControlLayer));
		
		string imagePath = VGLoadUtil.getResourcePath(storageProduct, storageProduct.getResourceCheckPath());
		sprite.createBezierStars(position,
		                         count,
		                         effectType,
		                         imagePath,animationInterval);
	}

	/// <summary>
	/// The position arrives as a Vector3, and Unity's implicit conversion to the Vector2 taken by
	/// createBezierStars drops its z component.
	/// </summary>
	public void playAnimation(SCVGStorageOperationProduct storageProduct, int count, Vector3 position, kBezierEffectType effectType, float animationInterval =0)
	{
		if(count <= 0)
		{
			return; 
		}
		
		GameObject bezierControlObject_ = new GameObject();
		SCBezierEffectControlLayer sprite = (SCBezierEffectControlLayer)bezierControlObject_.AddComponent(typeof(SCBezierEffectControlLayer));
		string imagePath = VGLoadUtil.getResourcePath(storageProduct, storageProduct.getResourceCheckPath());
		sprite.createBezierStars(position, 
		                         count,
		                         effectType,
		                         imagePath,
		                         animationInterval);
	}
	
}
