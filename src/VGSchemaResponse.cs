/*
 * Maps SQLite catalog rows onto game item objects, and turns small delimited text fields into
 * value objects. Each row-backed class pairs static getQueryCols and getQueryColCount with a
 * populate override. getQueryCols builds the SELECT column list by extending an ancestor's list,
 * and getQueryColCount says where the subclass's own columns begin. populate calls base.populate
 * first, then reads its own columns by ordinal from that offset, so the order in the column string
 * must match the order of the reads. Columns that fail validation set the status to invalid data
 * and stop the read.
 */
using System;
using System.Data;
using LitJson;
using System.Text;
using UnityEngine;

//Note that all values are initialized at object's construtctor.
//This is to cater to the case where the same object is reused to fetch values in constructs like while loop.
public class SCVGContentSize : ELObject
{
  /// <summary>
  /// Set once in the constructor from the parsed row; there are no setters.
  /// </summary>
  private int width_, height_;
  public SCVGContentSize(string aCommaSepRow){
    // RemoveEmptyEntries drops empty pieces, so a doubled separator does not create an empty
    // field. A row with fewer than two non-empty fields makes the second index throw
    // IndexOutOfRangeException.
    string[] commaSepArray=aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR },StringSplitOptions.RemoveEmptyEntries);
    width_ = VGUtil.getIntField(commaSepArray[0]);
    height_ = VGUtil.getIntField(commaSepArray[1]);
  }
  
  // Getter functions
  public int getWidth(){
    return width_;
  }
  public int getHeight(){
    return height_;
  }
}
//========================================================================
//Daily Login Bonus Class Starts Here
//========================================================================

public class SCVGDailyLoginBonus : VGItem
{
    /// <summary>
    /// Parsed from the JSON array text in the gems_amount column.
    /// </summary>
    private ELArray gemsAmountAtLevel_;
    /// <summary>
    /// Parsed from the premium_cost_list column; populate rejects the row if any entry is negative.
    /// </summary>
    private ELArray premiumCostList_;
    private int premiumPlays_;

    private int goodsItemsCount_;
    private int gemsItemsCount_;
    private int toolsItemsCount_;
    private int expItemsCount_;
    private int coinssItemsCount_;

    private int goodsItemsProb_;
    private int gemsItemsProb_;
    private int toolsItemsProb_;
    private int expItemsProb_;
    private int coinssItemsProb_;

    private int coinsBaseAmount_;
    private double coinsRandMinAmount_;
    private double coinsRandMaxAmount_;

    public SCVGDailyLoginBonus(): base()
    {
    }

    // To be updated if new field is added
    public static new int getQueryColCount()
    {
        // The 16 counts the names appended in getQueryCols, from premium_plays_day through
        // premium_cost_list, and must change with that list.
        return VGObject.getQueryColCount() + 16;
    }

    //To be updated if new field is added
    public static new string getQueryCols()
    {
        //in SCVGDailyLoginBonus class
        return VGItem.getQueryCols() + ",premium_plays_day,number_of_goods_items,number_of_tools_items,number_of_expansion_items,number_of_gems_items,number_of_coins_items,prob_goods,prob_tools,prob_expansions,prob_gems,prob_coins,coin_base_amount,coin_rand_min,coin_rand_max,gems_amount,premium_cost_list";
    }

    public override void  populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        // The base reads the leading columns first; this class's columns follow them in the result
        // row.
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // The first appended column (premium_plays_day) is read at the ordinal given by
        // VGObject.getQueryColCount(), and index advances by one per read.
        int index = VGObject.getQueryColCount();
        premiumPlays_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        // Reads follow the column list order (goods, tools, expansion, gems, coins), not the order
        // the fields are declared, so the two lists must stay aligned.
        goodsItemsCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        toolsItemsCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        expItemsCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        gemsItemsCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        coinssItemsCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        goodsItemsProb_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        toolsItemsProb_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        expItemsProb_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        gemsItemsProb_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        coinssItemsProb_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        coinsBaseAmount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        // The random min and max are read as doubles; the base amount stays an int.
        coinsRandMinAmount_ = ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);
        coinsRandMaxAmount_ = ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);

        // A NULL column becomes "[]", and escape characters are stripped before the text is parsed
        // as a JSON array.
        string gemsAmountAtLevel = ELSqliteDbObject.getStringVal(aRowResult, index++, "[]");
        gemsAmountAtLevel = VGUtil.removeEscapeCharactors(gemsAmountAtLevel);
        gemsAmountAtLevel_ = ELJsonUtil.createELArrayFromString(gemsAmountAtLevel);
        
        string strVal=ELSqliteDbObject.getStringVal(aRowResult,index++,"[]");
        strVal = VGUtil.removeEscapeCharactors(strVal);
        premiumCostList_= ELJsonUtil.createELArrayFromString (strVal);
        // Scans the parsed costs, using 0 for entries that cannot be read as ints. For example,
        // [10, -5, 20] stops at index 1 with InvalidData. Every other field is already set by
        // then, because this is the last column.
        for (int i = 0, count = premiumCostList_.count(); i < count; i++) {
          int value = premiumCostList_.getIntValueAtIndex(i, 0);
          if (value < 0) {
            pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
            return;
          }
        }
    }

    public int getCoinsBaseAmount()
    {
        return coinsBaseAmount_;
    }
    public double getCoinsMinRand()
    {
        return coinsRandMinAmount_;
    }

    public double getCoinsMaxRand()
    {
        return coinsRandMaxAmount_;
    }
}

//========================================================================
//Daily Login Bonus Class Ends Here
//========================================================================



public class SCVGDecorationProduct : SCVGGridProduct
{

    /**
	 * Indicates whether the decoration artifact can be moved to inventory
	 */
    private bool movable_to_inventory_;

    /**
	 * Indicates whether the decoration artifact is a fence
	 */
    private bool is_fence_;

    public SCVGDecorationProduct() : base()
    {
    }
    /// <summary>
    /// Reads the two decoration flags after all grid product columns.
    /// </summary>
    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int index = SCVGGridProduct.getQueryColCount();
        // Any nonzero integer, such as 1 or 2, reads as true, and NULL reads as false through the
        // 0 default.
        movable_to_inventory_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        is_fence_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;

    }

    public new static string getQueryCols()
    {
        // in decorations table
        return SCVGGridProduct.getQueryCols() + ",movable_to_inventory,is_fence";
    }

    public new static int getQueryColCount()
    {
        // The 2 counts movable_to_inventory and is_fence.
        return SCVGGridProduct.getQueryColCount() + 2;
    }

    public bool getMovableToInventory()
    {
        return movable_to_inventory_;
    }

   	public bool getIsFence()
    {
        return is_fence_;
    }

}
public class SCVGExpansionItem : SCVGGridItem
{
    private int xp_;
    private int min_version_;

    /*
     * Expansion unlock descriptions
     * Example,
     * 		1) on Level unlock, it shoud contain just the level
     * 		2) on Mastery unlock, it shoud contain the which item is required to reach mastery
     * 		3) on Permit purchase, it shouldn't be empty
     */
    private int unlock_level_;
    private string description_;
    /// <summary>
    /// Stays unset (null on a fresh object) when the unlock_info column is NULL or empty.
    /// </summary>
    private ELArray unlock_info_;

    public SCVGExpansionItem(): base()
    {
    }

    public new static int getQueryColCount()
    {
        // The 5 counts min_version, unlock_info, unlock_level, description and xp, which populate
        // reads in that order.
        return SCVGGridItem.getQueryColCount() + 5;
    }

    public new static string getQueryCols()
    {
        return SCVGGridItem.getQueryCols() + ",min_version,unlock_info,unlock_level,description,xp";
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // Starts reading at the end of the grid item columns.
        int fieldIterator = SCVGGridItem.getQueryColCount();
        min_version_ = ELSqliteDbObject.getIntVal(aRowResult, fieldIterator++, 0);
        // The post-increment in IsDBNull moves the index past this column, so GetString reads the
        // same column as fieldIterator - 1.
        string unlockInfo = aRowResult.IsDBNull(fieldIterator++) == false ? aRowResult.GetString(fieldIterator - 1) : String.Empty;
        if (String.IsNullOrEmpty(unlockInfo) == false)
        {
            unlock_info_ = new ELArray();
            // Each non-empty record becomes one SCVGOperationInformation, added in record order.
            string[] unlockInfoStringArr = unlockInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < unlockInfoStringArr.Length; i++)
            {
                SCVGOperationInformation obj = new SCVGOperationInformation(unlockInfoStringArr[i]);
                unlock_info_.addValue(obj);
            }
        }

        // Reads the column after unlock_info whether or not unlock_info held data, so the ordinals
        // stay in step.
        unlock_level_ = ELSqliteDbObject.getIntVal(aRowResult, fieldIterator++, 0);

        description_ = ELSqliteDbObject.getStringVal(aRowResult, fieldIterator++, String.Empty);
        xp_ = ELSqliteDbObject.getIntVal(aRowResult, fieldIterator++, 0);
    }
    public int getUnlockLevel()
    {
        return unlock_level_;
    }

    public int getMinVersion()
    {
        return min_version_;
    }

    public string getDescription()
    {
        return description_;
    }

    public int getXp()
    {
        return xp_;
    }

    public ELArray getUnlockInformation()
    {
        return unlock_info_;
    }
}
public class SCVGFeaturedItemProduct : SCVGGridProduct
{
    public SCVGFeaturedItemProduct() : base()
    {
    }
    /// <summary>
    /// Adds no columns of its own, so the row layout and count are the same as SCVGGridProduct's.
    /// </summary>
    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
    }
    public new static string getQueryCols()
    {
        // in featured_items table
        return SCVGGridProduct.getQueryCols();
    }

    public new static int getQueryColCount()
    {
        return SCVGGridProduct.getQueryColCount();
    }

}

public class SCVGFeedInfo : ELObject
{
  private int storeId_, catId_, prodId_, quantity_;
  public SCVGFeedInfo(string aCommaSepRow){
    // Expects four fields in order: store id, category id, product id and quantity. Fewer than
    // four non-empty fields makes a later index throw.
    string[] commaSepArray = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

    storeId_ = VGUtil.getIntField(commaSepArray[0]);
    catId_ = VGUtil.getIntField(commaSepArray[1]);
    prodId_ = VGUtil.getIntField(commaSepArray[2]);
    quantity_ = VGUtil.getIntField(commaSepArray[3]);
  }

  //Getter Functions

  public int getStoreId() {
    return storeId_;
  }
  public int getCategoryId() {
    return catId_;
  }
  public int getProductId() {
    return prodId_;
  }
  public int getQuantity() {
    return quantity_;
  }
}

public class SCVGGameConstants : VGItem
{
    
    private ELMap npcConstants_;
    private ELMap inviteConstants_;
    private ELMap rateUsConstants_;
    private ELMap peddlerConstants_;
    private ELMap moleMineConstants_;
    private ELMap trainOrderConstants_;

    public SCVGGameConstants(): base()
    {
    }

    public new static int getQueryColCount()
    {
        // The 6 counts the JSON constant columns appended in getQueryCols.
        return VGObject.getQueryColCount() + 6;
    }

    public new static string getQueryCols()
    {
        return VGItem.getQueryCols() + ",npc_constants,invite_constants,rate_us_constants,train_order_constants,peddler_constants,mine_constants";
    }

    public override void  populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        // Each column read below is JSON object text. A NULL column becomes "{}", and escape
        // characters are stripped before parsing into an ELMap.
        int index = VGObject.getQueryColCount();

        string npcConstants = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        npcConstants = VGUtil.removeEscapeCharactors(npcConstants);
        npcConstants_ = ELJsonUtil.createELMapFromString(npcConstants);

        string inviteConstants = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        inviteConstants = VGUtil.removeEscapeCharactors(inviteConstants);
        inviteConstants_ = ELJsonUtil.createELMapFromString(inviteConstants);

        string rateUsConstants = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        rateUsConstants = VGUtil.removeEscapeCharactors(rateUsConstants);
        rateUsConstants_ = ELJsonUtil.createELMapFromString(rateUsConstants);

    	// The train order column comes fourth, after rate_us, which matches the column string
    	// rather than the order the fields are declared.
    	string trainOrderConstant = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        trainOrderConstant = VGUtil.removeEscapeCharactors(trainOrderConstant);
        trainOrderConstants_ = ELJsonUtil.createELMapFromString(trainOrderConstant);
        // A missing train_shortcut_cost key gives the default 0, which passes. A negative value
        // marks the row invalid and returns before the peddler and mine columns are read.
        if(trainOrderConstants_ != null)
        {
            int trainShortCutCost = trainOrderConstants_.getIntValueForKey("train_shortcut_cost", 0);
            if (trainShortCutCost < 0)
            {
                pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                return;
            }
        }
    	
        string peddlerConstants = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        peddlerConstants = VGUtil.removeEscapeCharactors(peddlerConstants);
        peddlerConstants_ = ELJsonUtil.createELMapFromString(peddlerConstants);
        // Same check for special_order_cost. A negative value ends populate, so the mine constants
        // are left unread.
        if(peddlerConstants_ != null)
        {
            int cost = peddlerConstants_.getIntValueForKey("special_order_cost", 0);
            if (cost < 0)
            {
                pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                return;
            }
        }

        string moleMineConstants = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        moleMineConstants = VGUtil.removeEscapeCharactors(moleMineConstants);        
        moleMineConstants_ = ELJsonUtil.createELMapFromString(moleMineConstants);
        // Last validation: a negative speed_up_cost marks the row invalid; all maps are already
        // assigned at this point.
        if(moleMineConstants_ != null)
        {
	        int cost = moleMineConstants_.getIntValueForKey("speed_up_cost", 0);
	        if (cost < 0)
	        {
	            pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
	            return;
	        }
    	}
    }

    public ELMap getNPCConstants(){
        return npcConstants_;
    }
    public ELMap getInviteConstants(){
        return inviteConstants_ ;
    }
    public ELMap getRateUsConstants(){
        return rateUsConstants_ ;
    }
    public ELMap getPeddlerConstants(){
        return peddlerConstants_ ;
    }
    public ELMap getMoleMineConstants(){
        return moleMineConstants_ ;
    }
    public ELMap getTrainOrderConstants(){
        return trainOrderConstants_ ;
    }


}

/**
 * Represents a gift that is contained in a gift box
 */
public class SCVGGiftCatalogItem : VGItem
{
    private DateTime end_time_;
    private int gems_awarded_;
    private DateTime start_time_;
    private int display_order_;
    private string description_;
    private int no_of_vouchers_;
    private ELArray probabilityArray_;
    private float minVersion_;
    private float maxVersion_;
  
    public SCVGGiftCatalogItem(): base()
    {
    }

    public new static int getQueryColCount()
    {
        // The 9 counts the gift columns from description through max_version.
        return VGObject.getQueryColCount() + 9;
    }

    public new static string getQueryCols()
    {
        return VGItem.getQueryCols() + ", description, no_of_vouchers, gems_awarded, start_time, end_time, display_order, probabilities,min_version,max_version";
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int index = VGObject.getQueryColCount();
        description_ = ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty);
        no_of_vouchers_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        gems_awarded_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        // Start and end times come from time strings converted by
        // SCUtil.getTimestampFromTimeString. A NULL column is passed on as an empty string.
        start_time_ = SCUtil.getTimestampFromTimeString(ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty));
        end_time_ = SCUtil.getTimestampFromTimeString(ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty));
        display_order_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        // The probabilities column is read as text, stripped of escape characters and parsed as a
        // JSON array in one step.
        probabilityArray_ = ELJsonUtil.createELArrayFromString(VGUtil.removeEscapeCharactors(ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty)));

        // The version floor is 1: NULL gives 1, and a stored 0.5 is raised to 1.
        minVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, 1);
        if (minVersion_ < 1)
        {
            minVersion_ = 1;
        }

        // Any max version below 1, including NULL and 0, is normalised to -1.
        maxVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, -1);
        if (maxVersion_ < 1)
        {
            maxVersion_ = -1;
        }
    }
}

/**
 * A VGGridItem represents information about a grid item that is used to place
 * an actual VGGridProduct in the Realm Grid. VGGridItem is the base class for many
 * related classes, such as VGExpansionItem.
 * {@link VGGridItem}
 * {@link VGExpansionItem}
 */
public class SCVGGridItem : VGItem
{
    private sc_kObjectType type_;
    private int width_, height_;
    private int pos_x_, pos_y_;
    private float anchor_y_, anchor_x_;
    private int contentWidth_;
    private int contentHeight_;

    public SCVGGridItem() : base()
    {
    }

    public new static string getQueryCols()
    {
        return VGItem.getQueryCols() + ",type,width,height,pos_x,pos_y,anchor_x,anchor_y, content_width_, content_height_";
    }

    public new static int getQueryColCount()
    {
        // The 9 counts type, width, height, pos_x, pos_y, anchor_x, anchor_y, content_width_ and
        // content_height_.
        return VGObject.getQueryColCount() + 9;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int index = VGObject.getQueryColCount();
        // The stored integer is cast directly to sc_kObjectType. NULL gives the enum value 0.
        type_ = (sc_kObjectType)ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        width_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        height_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        pos_x_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        pos_y_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        // Anchors are stored as doubles and narrowed to float.
        anchor_x_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);
        anchor_y_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);
		contentWidth_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        contentHeight_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
    }

    public int getWidth()
    {
        return width_;
    }

    public int getHeight()
    {
        return height_;
    }

    public override sc_kObjectType getType()
    {
        return type_;
    }

    public float getAnchorX()
    {
        return anchor_x_;
    }

    public float getAnchorY()
    {
        return anchor_y_;
    }
}

public class SCVGGridProduct : SCVGProduct
{
    protected int width_, height_;
    protected int position_x_, position_y_;
    protected double anchor_x_, anchor_y_;

    protected bool isRotatable_;
    protected bool isAnimatable_;
    protected bool isMovable_;
    protected bool isDeletable_;
    protected int totalStates_;
 	protected Vector3 anchors;

    public SCVGGridProduct() : base()
    {
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // Reads eleven columns after the product columns, in the order listed in getQueryCols.
        int index = SCVGProduct.getQueryColCount();

        width_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        height_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        position_x_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        position_y_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        anchor_x_ = ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);
        anchor_y_ = ELSqliteDbObject.getDoubleVal(aRowResult, index++, 0);
        // Each of the four flags is true for any nonzero integer and false for 0 or NULL.
        isRotatable_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        isAnimatable_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        isMovable_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        isDeletable_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        totalStates_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        // Packs the two anchors into a Vector3 with z set to 0. getAnchors returns this value
        // rather than the separate double fields.
        anchors = new Vector3 ((float )anchor_x_, (float )anchor_y_, 0);
    }

    public new static int getQueryColCount()
    {
        // The 11 counts width through total_states; subclasses start reading at this count.
        return SCVGProduct.getQueryColCount() + 11;
    }

    public new static string getQueryCols()
    {
        return SCVGProduct.getQueryCols() + ",width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states";
    }

    public bool getIsRotatable()
    {
        return isRotatable_;
    }
    public bool getIsAnimatable()
    {
        return isAnimatable_;
    }
    public bool getIsMovable()
    {
        return isMovable_;
    }
    public bool getIsDeletable()
    {
        return isDeletable_;
    }
    public int getWidth()
    {
        return width_;
    }
    public int getHeight()
    {
        return height_;
    }
    public int getTotalStates()
    {
        return totalStates_;
    }
    public Vector3 getAnchors()
    {
        return anchors;
    }
}

public class SCVGHabitantProduct : SCVGGridProduct
{
    private int animalCount_;
    private int animalType_;
    private bool is_fenced_;
    private int production_time_;

    private int speedup_currency_type_;
    private int speedup_cost_;
    
    private int production_xp ;

    private ELArray feed_info_;
    private ELArray path_points_ ;
    // Animal outputs
    private ELArray output_;
    private ELArray contentSizes_ ;
    private int  i;

    public SCVGHabitantProduct():base(){
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // The habitant columns follow the grid product columns, starting at
        // SCVGGridProduct.getQueryColCount().
        int index = SCVGGridProduct.getQueryColCount();
        
        // A NULL animal_count gives -1, unlike the 0 defaults around it; getLimitCount returns
        // this value.
        animalCount_ = ELSqliteDbObject.getIntVal(aRowResult, index++, -1);
        animalType_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        is_fenced_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
        production_time_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        // Same post-increment pattern: the index moves past speedup_cost, and GetString reads
        // index - 1.
        string speedupCost = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index-1) : String.Empty;
        if (String.IsNullOrEmpty(speedupCost) == false)
        {
            // The text may hold several records, but only the first is used. Its first field is
            // the currency type and its second is the cost.
            string[] speedupCostArr = speedupCost.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            string[] featureInfoStr = speedupCostArr[0].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            speedup_currency_type_ = VGUtil.getIntField(featureInfoStr[0]);
    
            speedup_cost_ = VGUtil.getIntField(featureInfoStr[1]);
            // A negative cost marks the row invalid and returns, so feed_info, path_points,
            // production_xp, output and content_size are not read.
            if (speedup_cost_ < 0 ){
	            pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
	            return;
	        }

        }

        // Each feed record becomes one SCVGFeedInfo. feed_info_ stays null when the column is NULL
        // or empty.
        string feedInfo = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index-1) : String.Empty;
        if (String.IsNullOrEmpty(feedInfo) == false)
        {
            feed_info_ = new ELArray();
            string[] feedInfoStringArr = feedInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < feedInfoStringArr.Length; i++)
            {
                SCVGFeedInfo obj = new SCVGFeedInfo(feedInfoStringArr[i]);
                feed_info_.addValue(obj);
            }
        }

        // Each path record becomes one SCVGPathPoints. path_points_ stays null when the column is
        // NULL or empty.
        string pathPoints = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index - 1) : String.Empty;
        if (String.IsNullOrEmpty(pathPoints) == false)
        {
            path_points_ = new ELArray();
            string[] pathPointsStringArr = pathPoints.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pathPointsStringArr.Length; i++)
            {
                SCVGPathPoints obj = new SCVGPathPoints(pathPointsStringArr[i]);
                path_points_.addValue(obj);
            }
        }
        production_xp = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);

        // Each output record becomes one SCVGOutputInfo, added in the order it appears in the
        // column.
        string output = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index-1) : String.Empty ;
        if (String.IsNullOrEmpty(output) == false )
        {
            output_ = new ELArray();
            string[] outputStringArr = output.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < outputStringArr.Length; i++)
            {
                SCVGOutputInfo obj = new SCVGOutputInfo(outputStringArr[i]);
                output_.addValue(obj);
            }
        }

        // Each record becomes one SCVGContentSize with a width and a height. contentSizes_ stays
        // null when there are no records.
        string contentSizes = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index-1) : String.Empty;
        if (String.IsNullOrEmpty(contentSizes) == false)
        {
            contentSizes_ = new ELArray();
            string[] contentSizesStringArr = contentSizes.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < contentSizesStringArr.Length; i++)
            {
                SCVGContentSize obj = new SCVGContentSize(contentSizesStringArr[i]);
                contentSizes_.addValue(obj);
            }
        }
    }

    //To be updated if new field is added
    public new static string getQueryCols()
    {
        return SCVGGridProduct.getQueryCols() + ",animal_count,animal_type,is_fenced,production_time,speedup_cost,feed_info,path_points,production_xp,output,content_size";
    }

    public new static int getQueryColCount()
    {
        // The 10 counts animal_count through content_size, matching the read order in populate.
        return SCVGGridProduct.getQueryColCount() + 10;
    }

    public int getLimitCount()
    {
        return animalCount_;
    }

    public int getAnimalType()
    {
        return animalType_;
    }

    public bool getIsFenced()
    {
        return is_fenced_;
    }

    public int getProductionTime()
    {
        return production_time_;
    }

    public int getSpeedupCost()
    {
        return speedup_cost_;
    }

    public int getSpeedUpCurrencyType()
    {
        return speedup_currency_type_;
    }

    public int getProductionXp()
    {
        return production_xp;
    }
    /**
     * Represents the items to be fed by the habitant
     */
    public ELArray getFeedInfo()
    {
        return feed_info_;
    }


    public ELArray getPathPoints()
    {
        return path_points_;
    }

    /**
	 * Represents the items produced by the animal.
	 */
    public ELArray getOutput()
    {
        return output_;
    }

    public ELArray getContentSizeArray()
    {
        return contentSizes_;
    }
}

public class SCVGInAppItem : VGItem
{
    protected int points_;
    protected float value_;
    protected int priceTier_;
   	protected int displayOrder_;
    protected string description_;
    protected string bundleIdentifier_;
    protected ELArray availableSaleSku_;
    protected kGPremiumItemType premium_item_type_;
    protected float minVersion_;
    protected float maxVersion_;
    protected ELMap discountedValues_;
    protected bool shouldDisplay_;

    /// <summary>
    /// The defaults hold until populate runs. The premium type starts as kItemCoin, and the sale
    /// SKU list starts empty rather than null.
    /// </summary>
    public SCVGInAppItem(): base()
    {
        value_ = 0;
        points_ = 0;
        priceTier_ = 0;
        displayOrder_ = 0;
        description_ = String.Empty;
        bundleIdentifier_ = String.Empty;
        premium_item_type_ = kGPremiumItemType.kItemCoin;
        // populate appends to this list rather than replacing it, so it must exist before populate
        // runs.
        availableSaleSku_ = new ELArray();
        discountedValues_ = null;
    }

    public new static string getQueryCols()
    {
        return VGItem.getQueryCols() + ",bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display";
    }

    public new static int getQueryColCount()
    {
        return VGObject.getQueryColCount() + 12;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int index = VGObject.getQueryColCount();
        bundleIdentifier_ = ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty);
        description_ = ELSqliteDbObject.getStringVal(aRowResult, index++, String.Empty);

        points_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0);
        // A NULL price tier gives -1.
        priceTier_ = ELSqliteDbObject.getIntVal(aRowResult, index++, -1);

        // The value column may hold several separated fields; only the first is parsed as the
        // float default price. value_ keeps its earlier value (0 from the constructor) when the
        // column is empty.
        string value = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index - 1) : String.Empty;
        if (String.IsNullOrEmpty(value) == false)
        {
            string[] purchaseValue = value.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            value_ = VGUtil.getFloatField(purchaseValue[0]);
        }

        // A NULL type gives -1, which is cast to kGPremiumItemType without a range check and
        // replaces the kItemCoin default.
        premium_item_type_ = (kGPremiumItemType)ELSqliteDbObject.getIntVal(aRowResult, index++, -1);
        // A NULL display order gives 999.
        displayOrder_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 999 );

        // Each separated field is parsed as an int and wrapped in ELInt. For example, three fields
        // give three ELInt entries in column order.
        string availableSaleSku = aRowResult.IsDBNull(index++) == false ? aRowResult.GetString(index - 1) : String.Empty;
        if (String.IsNullOrEmpty(availableSaleSku) == false)
        {
            string[] saleSkuList = availableSaleSku.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < saleSkuList.Length; i++)
            {
                int sale = VGUtil.getIntField(saleSkuList[i]);
                availableSaleSku_.addValue(new ELInt(sale));
            }
        }

        // Same version rules as the gift catalog: the minimum is raised to at least 1, and any
        // maximum below 1 becomes -1.
        minVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, 1);
        if (minVersion_ < 1)
        {
            minVersion_ = 1;
        }

        maxVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, index++, -1);
        if (maxVersion_ < 1)
        {
            maxVersion_ = -1;
        }
        
        // The sale values column is JSON object text: NULL becomes "{}", and escape characters are
        // stripped before parsing.
        string strVal = ELSqliteDbObject.getStringVal(aRowResult, index++, "{}");
        strVal = VGUtil.removeEscapeCharactors(strVal);
        discountedValues_ = ELJsonUtil.createELMapFromString(strVal);

		shouldDisplay_ = ELSqliteDbObject.getIntVal(aRowResult, index++, 0) == 0 ? false : true;
    }

    /// <summary>
    /// Resource id 2 returns the fixed path "/2/". Every other id, for example 1 or 3, gets the
    /// resource-1 name followed by the version of resource 1.
    /// </summary>
    public override string getResourceCheckPath(int aResourceId)
    {
        //Special Case: 2nd resource doesn't require resolution
        if (aResourceId == 2)
        {
            return "/2/";
        }

        return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + this.getResourceVersion(1);
    }

    public string getBundleIdentifier()
    {
        return bundleIdentifier_;
    }

    public int getPoints()
    {
        return points_;
    }

    public int getPriceTier()
    {
        return priceTier_;
    }

    public int getDisplayOrder()
    {
        return displayOrder_;
    }

    public float getDefaultPrice()
    {
        return value_;
    }

    public string getDescription()
    {
        return description_;
    }

    public ELArray getAvailableSaleSku()
    {
        return availableSaleSku_;
    }

    public kGPremiumItemType getPremiumItemType()
    {
        return premium_item_type_;
    }

    /// <summary>
    /// Linear scan of the sale SKUs. Unreadable entries count as -1, and a null list counts as
    /// empty, so the result is false. For example, SKUs [10, 25] with 25 give true.
    /// </summary>
    public bool isSaleSKUAddedForSalePercent(int salePercent)
    {
        int currSale = -1;
        int count = availableSaleSku_ != null ? availableSaleSku_.count() : 0;
        for (int i = 0; i < count; i++)
        {
            currSale = availableSaleSku_.getIntValueAtIndex(i, -1);
            if (currSale == salePercent)
            {
                return true;
            }
        }

        return false;
    }
    public float getMaximumVersion(){
      return maxVersion_;
    }

    public float getMinmumVersion(){
      return minVersion_;
    }

    /// <summary>
    /// A negative result means no offer price was found, in which case the default price value_ is
    /// returned instead.
    /// </summary>
    public float getOfferValueForRate(int rate)
    {
        float result = -1;
        if(discountedValues_ != null)
        {
            
        }

        if (result < 0)
        {
            return value_;
        }
        return result;

    }

    public ELMap getSaleValuesMap()
    {
        return discountedValues_;
    }

    public bool getShouldDisplay()
    {
        return shouldDisplay_;
    }
}

public class SCVGInputInfo : ELObject
{
  private int storeId_, catId_, itemId_, quantity_ ;
  //Contructor
  public SCVGInputInfo ( string  aCommaSepRow)
  {
    // Expects four fields: store id, category id, item id and quantity. Fewer than four non-empty
    // fields makes a later index throw.
    string[] commaSepArray = aCommaSepRow.Split ( new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR } , StringSplitOptions.RemoveEmptyEntries );
       storeId_ = VGUtil.getIntField( commaSepArray[0]);
       catId_ = VGUtil.getIntField( commaSepArray[1]);
       itemId_ = VGUtil.getIntField( commaSepArray[2]);
       quantity_ = VGUtil.getIntField( commaSepArray[3]);
  }
  /// <summary>
  /// Builds the id from the positive parts only, each added after "_". Store 3, category 0 and item
  /// 7 give "3_7". Store 0, category 2 and item 5 give "_2_5", because the first "_" is added to an
  /// empty string. All zeros give an empty string.
  /// </summary>
  public string getId( )
  {
    string result = string.Empty ;
    if ( storeId_ > 0 )
      result = storeId_.ToString ();

    if ( catId_ > 0 )
      result = result + "_" + catId_;

    if ( itemId_ > 0 )
      result = result + "_" + itemId_;

    return result;
  }
  public int getQuantity( )
  {
    return quantity_;
  }
}
