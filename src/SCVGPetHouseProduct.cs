/*
 * Holds a pet house product with seven columns after the grid product's. These cover animal count
 * and type, a fence flag, resting and playing areas, a feed list and a feeding bowl map. populate
 * reads them in query order. Feed records become SCVGFeedInfo objects, and the bowl column is
 * parsed as JSON into an ELMap.
 */
using System;
using System.Data;

public class SCVGPetHouseProduct : SCVGGridProduct
{
    #region

    private int animalCount_;
    private int animalType_;
    private bool isFenced_;
    private ELArray feedInfo_;
    private ELMap feedingBowlInfo_;
    private int playingArea_;

    private int restingArea_;
    #endregion

    #region init

    public SCVGPetHouseProduct()
    {

    }


    public static new string getQueryCols()
    {
        // The order here must match populate: resting_area comes before playing_area in both.
        return SCVGGridProduct.getQueryCols() + ",animal_count,animal_type,is_fenced,resting_area,playing_area,feed_info,feeding_bowl_info";
    }


    public static new int getQueryColCount()
    {
        return SCVGGridProduct.getQueryColCount() + 7;
    }


    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int queryColCount = SCVGGridProduct.getQueryColCount();

        // A null animal count becomes -1, unlike the other numeric columns, which default to 0.
        this.animalCount_ = getIntVal(aRowResult, queryColCount++, -1);
        this.animalType_ = getIntVal(aRowResult, queryColCount++, 0);
        // Any nonzero value means fenced.
        this.isFenced_ = (getIntVal(aRowResult, queryColCount++, 0) == 0 ? false : true);
        this.restingArea_ = getIntVal(aRowResult, queryColCount++, 0);
        this.playingArea_ = getIntVal(aRowResult, queryColCount++, 0);

        // Each record becomes one SCVGFeedInfo. feedInfo_ stays null when the column is null or
        // empty.
        string feedInfo = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if(!string.IsNullOrEmpty(feedInfo))
        {
            feedInfo_ = new ELArray();
            string[] feedInfoList = feedInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            for(int feedIndx = 0; feedIndx < feedInfoList.Length; feedIndx++)
            {
                SCVGFeedInfo curFeed = new SCVGFeedInfo(feedInfoList[feedIndx]);
                feedInfo_.addValue(curFeed);
            }
        }

        // A null column becomes "{}". Escape characters are stripped before the text is parsed
        // into a map.
        string feedingBowlInfo = getStringVal(aRowResult, queryColCount++, "{}");
        feedingBowlInfo = VGUtil.removeEscapeCharactors(feedingBowlInfo);
        feedingBowlInfo_ = ELJsonUtil.createELMapFromString(feedingBowlInfo);
    }
    #endregion

    #region accessors

    /// <summary>
    /// Returns the animal count read in populate, -1 when the column was null.
    /// </summary>
    public int getLimitCount()
    {
        return this.animalCount_;
    }

    public int getAnimalType()
    {
        return this.animalType_;
    }

    public bool getIsFenced()
    {
        return isFenced_;
    }

    public ELArray getFeedInfo()
    {
        return feedInfo_;
    }

    public ELMap getFeedingBowlInfo()
    {
        return this.feedingBowlInfo_;
    }

    public int getPlayingArea()
    {
        return this.playingArea_;
    }

    public int getRestingArea()
    {
        return this.restingArea_;
    }
    #endregion
}
