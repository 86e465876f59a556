/*
 * Holds one quest row read from a SQLite query. getQueryCols builds the column list,
 * getQueryColCount gives the column total, and populate reads the columns in that same order after
 * the base columns. Several columns pack per-stage values as records split by a record separator,
 * with each record split into fields, and populate turns them into maps keyed by stage number. The
 * per-stage getters read those maps with 0 or an empty string as the default. getDescription and
 * getHintDescription fill placeholders in the text with a stage's task count and timer.
 */
using System;
using System.Data;
using UnityEngine;

public class SCVGQuestItem: VGItem
{
	private int type_;

	private int subType_;

	private string item_id_;

	private int unlockLevel_;

	private int sortingOrder_;

	/// <summary>
	/// Stage number to ELInt XP, filled from the reward_xp column.
	/// </summary>
	private ELMapI questXPs_;

	/// <summary>
	/// Stage number to ELInt timer value from the stage_timer column, read back by getTimerMinutes.
	/// </summary>
	private ELMapI stageTimer_;

	private string description_;

	/// <summary>
	/// Stage number to ELString item key from the reward_items column.
	/// </summary>
	private ELMapI rewardItems_;

	private string	preReqQuestId_;

    /// <summary>
    /// Set to true only when populate finds a non-empty stage_timer column; otherwise it keeps the
    /// false set in the constructor.
    /// </summary>
    private bool    isTimeBasedQuest;

    private string hintDescription_;

    /// <summary>
    /// Stage number to SCVGQuestStageRewardCurrencyModel, holding the currency type and value for
    /// that stage.
    /// </summary>
    private ELMapI rewardCurrency_;

	/// <summary>
	/// Stage number to ELInt task count from the count column, used for the '_' placeholder in the
	/// description texts.
	/// </summary>
	private ELMapI questTasksCount_;
	
	/// <summary>
	/// At least 1.0 after populate, because smaller values are clamped up.
	/// </summary>
	private float minVersion_;
	
	/// <summary>
	/// Either at least 1.0 or exactly -1.0 after populate.
	/// </summary>
	private float maxVersion_;

	private string google_play_id_;

	/// <summary>
	/// The maps are created here, so every per-stage getter works before populate and returns 0 or
	/// an empty string; populate adds entries to these same map instances.
	/// </summary>
	public SCVGQuestItem()
	{
		type_	 		= 0;
		subType_		= 0;
		item_id_		= string.Empty;
		unlockLevel_	= 0;
        description_    = string.Empty;
		preReqQuestId_  = string.Empty;
        hintDescription_ = string.Empty;
        isTimeBasedQuest = false;

		questXPs_ 	    = new ELMapI();
		stageTimer_	    = new ELMapI();
		rewardItems_    = new ELMapI();
        rewardCurrency_ = new ELMapI();

		questTasksCount_	= new ELMapI();
	}
	/// <summary>
	///  override to provide the columns required by child class
	/// </summary>
	/// <returns></returns>
	new public static string getQueryCols()
	{
		// The column order here must match the read order in populate, and the column count must
		// match getQueryColCount. Each fragment carries its own leading comma, including the two
		// passed through VGLoadUtil.getLocalName.
		return VGItem.getQueryCols() +
        VGLoadUtil.getLocalName (",description") + 
        VGLoadUtil.getLocalName (",hint_description") + 
        ",type" + 
        ",sub_type" + 
        ",count" + 
        ",item_key" + 
        ",reward_xp" + 
        ",reward_currency" + 
        ",reward_items" + 
		       ",unlock_level" +
        ",pre_req_quest_id" +
		",sorting_order" +
        ",stage_timer" +
        ",min_version" + 
        ",max_version"+
		",google_play_id";
	}
	
	/// <summary>
	///  override to provide the number of columns required by child class(for populating)
	/// </summary>
	/// <returns></returns>
	new public static int getQueryColCount()
	{
		// 16 is the number of columns this class appends in getQueryCols. populate starts reading
		// at VGObject.getQueryColCount(), so all three places must change together.
		return VGObject.getQueryColCount() + 16;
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
		base.populate(aDbManager, aRowResult , pSqliteStatus , aParentRef, aCustomObj);
		// This class's columns start right after the VGObject base columns, in the order of
		// getQueryCols.
		int index = VGObject.getQueryColCount();

        description_        = getStringVal( aRowResult, index++, string.Empty);
        hintDescription_    = getStringVal( aRowResult, index++, string.Empty);
		
		type_ 			= getIntVal( aRowResult, index++, 0);
		subType_		= getIntVal( aRowResult, index++, 0);

		string count;
		// index++ inside the null test moves past the column whether or not it is null, so
		// GetString has to read index - 1.
		if(!aRowResult.IsDBNull(index++))
		{
			count = aRowResult.GetString(index - 1);
		}
		else
		{
			count = string.Empty;
		}

		if( false == string.IsNullOrEmpty( count ) )
		{
			// Each record is stage number then value. For example, records for stages 1 and 2 with
			// values 5 and 10 give the map {1: 5, 2: 10}. RemoveEmptyEntries drops blank fields,
			// so each record needs at least two non-empty fields for fields[1] to exist.
			string[] records = count.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
			for( int i = 0 ; i < records.Length; i++ )
			{
				string[] fields = records[i].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
				int stageNum = VGUtil.getIntField( fields[0] );
				int val = VGUtil.getIntField( fields[1] );
				ELInt xpVal = new ELInt( val );
				questTasksCount_.setKeyValue(stageNum, xpVal);
			}
		}
        // Reads the item_key column; the count column was consumed just above.
        item_id_        = getStringVal( aRowResult, index++, string.Empty);

		// XP
		string xp;
		if(!aRowResult.IsDBNull(index++))
		{
			xp = aRowResult.GetString(index - 1);
		}
		else
		{
			xp = string.Empty;
		}
		
		if( false == string.IsNullOrEmpty( xp ) )
		{
			// Same record format as the count column: stage number, then the XP amount for that
			// stage.
			string[] levelXps = xp.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for( int i = 0 ; i < levelXps.Length; i++ )
			{
				string[] fields = levelXps[i].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
				int stageNum = VGUtil.getIntField( fields[0] );
				int val = VGUtil.getIntField( fields[1] );
				ELInt xpVal = new ELInt( val );
				questXPs_.setKeyValue(stageNum, xpVal);
			}
		}

        string rewardCurrency;
        if (!aRowResult.IsDBNull(index++))
        {
            rewardCurrency = aRowResult.GetString(index - 1);
        }
        else
        {
            rewardCurrency = string.Empty;
        }
        
        if (false == string.IsNullOrEmpty(rewardCurrency))
        {
            // Each whole record (stage, currency type, value) is parsed by
            // SCVGQuestStageRewardCurrencyModel and stored under the stage number it holds.
            string[] currencyRecords = rewardCurrency.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < currencyRecords.Length; i++)
            {
                SCVGQuestStageRewardCurrencyModel infoModel = new SCVGQuestStageRewardCurrencyModel(currencyRecords[i]);
                rewardCurrency_.setKeyValue(infoModel.getStageNumber(), infoModel);
            }
        }
		
		// reward Items
		string rewardItems;
		if(!aRowResult.IsDBNull(index++))
		{
			rewardItems = aRowResult.GetString(index - 1);
		}
		else
		{
			rewardItems = string.Empty;
		}
		
		if( false == string.IsNullOrEmpty( rewardItems ) )
		{
			string[] itemRecords = rewardItems.Split( new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries );
			for( int i = 0 ; i < itemRecords.Length; i++ )
			{
				// The second field is kept as a string key rather than a number, for
				// getRewardItemMetaKey.
				string[] fields = itemRecords[i].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
				int stageNum = VGUtil.getIntField( fields[0] );
				string strVal = VGUtil.getStrField( fields[1] );
				ELString dropVal = new ELString( strVal );
				rewardItems_.setKeyValue(stageNum, dropVal);
			}
		}

		// Passes 1 as the default when reading the unlock level.
		unlockLevel_  	= getIntVal( aRowResult, index++, 1);

        preReqQuestId_ = getStringVal(aRowResult, index++, string.Empty);
		
		sortingOrder_	= getIntVal( aRowResult, index++,   1);

        string stageTimer;
        if (!aRowResult.IsDBNull(index++))
        {
            stageTimer = aRowResult.GetString(index - 1);
        }
        else
        {
            stageTimer = string.Empty;
        }

        // A non-empty stage_timer column alone marks the quest as time-based. That makes the
        // description getters also fill the '-' placeholder.
        if (false == string.IsNullOrEmpty(stageTimer))
        {
            isTimeBasedQuest = true;
            string[] timerRecords = stageTimer.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < timerRecords.Length; i++)
            {
                string[] fields = timerRecords[i].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
                int stageNum = VGUtil.getIntField(fields[0]);
                int val = VGUtil.getIntField(fields[1]);
                ELInt timerVal = new ELInt(val);
                stageTimer_.setKeyValue(stageNum, timerVal);
            }
        }
		
        // Any value below 1.0, including a stored 0 or 0.5, is raised to 1.0.
        minVersion_  = (float)getDoubleVal( aRowResult, index++,   1.0);
		if(minVersion_ < 1.0f)
		{
			minVersion_ = 1.0f;
		}	
        // Values below 1.0 are set to -1.0, so a stored 0 becomes -1.0, the same value passed as
        // the default.
        maxVersion_  = (float)getDoubleVal( aRowResult, index++,   -1.0);
        if (maxVersion_ < 1.0f)
        {
            maxVersion_ = -1.0f;
        }

		// A null column gives the literal text "Not In DB" instead of an empty string.
		if(!aRowResult.IsDBNull(index++))
		{
			google_play_id_ = aRowResult.GetString(index - 1);
		}
		else
		{
			google_play_id_ = "Not In DB";
		}
	}

	public string getGooglePlayId()
	{
		return google_play_id_;
	}
	
	public int getType()
	{
		return type_;
	}

	public int getSubType()
	{
		return subType_;
	}

    public bool isTimeBased()
    {
        return isTimeBasedQuest;
    }

	public string getItemId()
	{
		return item_id_;
	}
			
	public float getMinimumVersion( )
	{
		return minVersion_;
	}
	public float getMaximumVersion( )
	{
		return maxVersion_;
	}
	
	public int getUnlockLevel()
	{
		return unlockLevel_;
	}
	
	public int getSortingOrder( )
	{
		return sortingOrder_;
	}
	
	/// <summary>
	/// Returns 0 both when no XP map entries exist and when the stage has no entry, because 0 is
	/// the default passed to getIntValueForKey.
	/// </summary>
	public int getXP( int stageNum )
	{
        if (null != questXPs_ && questXPs_.count() > 0)
        {
            return questXPs_.getIntValueForKey(stageNum, 0);
        }
        return 0;
	}
	
	public int getCount( int stageNum )
	{
		if( null != questTasksCount_ && questTasksCount_.count() > 0 )
		{
			return questTasksCount_.getIntValueForKey(stageNum, 0);
		}
		return 0;
	}

    /// <summary>
    /// Returns 0 for a stage without a timer entry.
    /// </summary>
    public int getTimerMinutes(int stageNum)
    {
        if (null != stageTimer_ && stageTimer_.count() > 0)
        {
            return stageTimer_.getIntValueForKey(stageNum, 0);
        }
        return 0;
    }

    /// <summary>
    /// The as cast yields null for a missing stage, so the method falls through to 0.
    /// </summary>
    public int getCurrencyType(int stageNum)
    {
        if (null != rewardCurrency_ && rewardCurrency_.count() > 0)
        {  
            SCVGQuestStageRewardCurrencyModel rewardInfo = rewardCurrency_.getValueForKey(stageNum) as SCVGQuestStageRewardCurrencyModel;
            if (null != rewardInfo)
            {
                return rewardInfo.getCurrencyType();
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when the stage has no reward currency record.
    /// </summary>
    public int getCurrencyValue(int stageNum)
    {
        if (null != rewardCurrency_ && rewardCurrency_.count() > 0)
        {
            SCVGQuestStageRewardCurrencyModel rewardInfo = rewardCurrency_.getValueForKey(stageNum) as SCVGQuestStageRewardCurrencyModel;
            if (null != rewardInfo)
            {
                return rewardInfo.getcurrencyValue();
            }
        }
        return 0;
    }

    /// <summary>
    /// Only the first '_' is replaced with the stage's task count. For time-based quests, the first
    /// '-' in that result is then replaced with the timer. Example: "Collect _ logs in - min" with
    /// count 5 and timer 10 gives "Collect 5 logs in 10 min". The replacement order matters,
    /// because the '-' search runs on the text after the count is inserted.
    /// </summary>
    public string getDescription(int stageNum)
    {
        int pos = -1;
        string dispStr = description_;
        int count = getCount(stageNum);
        pos = dispStr.IndexOf('_');
        if (pos >= 0 && pos < dispStr.Length)
        {
            dispStr = dispStr.replace(pos, 1, count.ToString());
        }

        if (isTimeBased())
        {
            pos = dispStr.IndexOf('-');
            if (pos >= 0 && pos < dispStr.Length)
            {
                int timer = getTimerMinutes(stageNum);
                dispStr = dispStr.replace(pos, 1, timer.ToString());
            }
        }
        return dispStr;
    }

    /// <summary>
    /// Applies the same placeholder rules as getDescription to the hint text.
    /// </summary>
    public string getHintDescription(int stageNum)
    {
        int pos = -1;
        string dispStr = hintDescription_;
        int count = getCount(stageNum);
        pos = dispStr.IndexOf('_');
        if (pos >= 0 && pos < dispStr.Length)
        {
            dispStr = dispStr.replace(pos, 1, count.ToString());
        }

        if (isTimeBased())
        {
            pos = dispStr.IndexOf('-');
            if (pos >= 0 && pos < dispStr.Length)
            {
                int timer = getTimerMinutes(stageNum);
                dispStr = dispStr.replace(pos, 1, timer.ToString());
            }
        }
        return dispStr;
    }

	/// <summary>
	/// Returns an empty string when the stage has no reward item.
	/// </summary>
	public string getRewardItemMetaKey( int stageNum )
	{
        if (null != rewardItems_ && rewardItems_.count() > 0)
        {
            return rewardItems_.getStringValueForKey(stageNum, string.Empty);
        }
        return string.Empty;
	}
    
    /// <summary>
    /// This takes a short, so it overloads rather than overrides VGObject's
    /// getResourceCheckPath(int). For an id other than 2, getResourceVersion(1) yields -1 when no
    /// resource info with id 1 was loaded.
    /// </summary>
    public string getResourceCheckPath(short aResourceId)
    {
        if (2 == aResourceId)
        {
            return "/2/";
        }
        
        //else return medium and small due to same file name
        return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + getResourceVersion(1);
    }
}
