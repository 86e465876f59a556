/*
 * Holds a pet product: type and subtype, energy duration, action loop bounds, speeds, energy
 * thresholds, minimum distance, an action table map, a ticket cost map, autonomous states and XP
 * cooling values. populate reads fifteen columns after SCVGProduct's, in the order getQueryCols
 * lists them. The two map columns are unescaped JSON. A negative ticket cost sets the status to
 * invalid data and stops reading, so the later fields keep their defaults.
 */
using System;
using System.Data;

public class SCVGPetProduct : SCVGGridProduct
{
    #region

    private int animalSubType_;
    private int animalType_;
    private int energyLastDurationTime_;
    private int minActionLoop_;
    private int maxActionLoop_;
    private float walkingSpeed_;
    private float runningSpeed_;
    private float highEnergyThreshold_;
    private float lowEnergyThreshold_;
    private int minDistance_;
    private ELMap actionTable_;
    private ELArray autonomousStates_;
    private ELMap costInTickets_;
    private int xpCoolingTime_;
    private int xpCoolingTimeRewardXps_;
    #endregion

    #region init

    public SCVGPetProduct()
    {

    }


    public static new string getQueryCols()
    {
        // The list starts from SCVGProduct's columns, and populate starts reading at SCVGProduct's
        // count. Both sides must keep that same base and this order.
        return SCVGProduct.getQueryCols() + ",animal_type,animal_sub_type,energy_last_duration,walking_speed,running_speed,min_action_loop,max_action_loop,high_energy_threshold,low_energy_threshold,min_distance,action_table,purchase_ticket_cost,autonomy_states,xp_cooling_time,xp_cooling_time_reward_xps";
    }


    public static new int getQueryColCount()
    {
        // Fifteen, matching the appended names.
        return SCVGProduct.getQueryColCount() + 15;
    }
    
  
    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int queryColCount = SCVGProduct.getQueryColCount();

        this.animalType_ = getIntVal(aRowResult, queryColCount++, 0);
        this.animalSubType_ = getIntVal(aRowResult, queryColCount++, 0);
        this.energyLastDurationTime_ = getIntVal(aRowResult, queryColCount++, 0);
        // Speeds and thresholds are read as doubles and narrowed to float. Null columns give 0.
        this.walkingSpeed_ = (float) getDoubleVal(aRowResult, queryColCount++, 0.0);
        this.runningSpeed_ = (float) getDoubleVal(aRowResult, queryColCount++, 0.0);
        this.minActionLoop_ = getIntVal(aRowResult, queryColCount++, 0);
        this.maxActionLoop_ = getIntVal(aRowResult, queryColCount++, 0);
        this.highEnergyThreshold_ = (float) getDoubleVal(aRowResult, queryColCount++, 0.0);
        this.lowEnergyThreshold_ = (float) getDoubleVal(aRowResult, queryColCount++, 0.0);
        this.minDistance_ = getIntVal(aRowResult, queryColCount++, 0);

        // A null column becomes "{}". Escape characters are removed before the JSON is parsed into
        // actionTable_.
        string actionTable = getStringVal(aRowResult, queryColCount++, "{}");
        actionTable = VGUtil.removeEscapeCharactors(actionTable);
        actionTable_ = ELJsonUtil.createELMapFromString(actionTable);

        string costInTickets = getStringVal(aRowResult, queryColCount++, "{}");
        costInTickets = VGUtil.removeEscapeCharactors(costInTickets);
        costInTickets_ = ELJsonUtil.createELMapFromString(costInTickets);
        // Each ticket cost value is read as an int with default 0. With values 5 and -1, the loop
        // accepts 5, then flags invalid data at -1 and returns. In that case autonomousStates_ and
        // both XP cooling fields are never read.
        if (costInTickets_ != null)
        {
            ELArray ticketCost = costInTickets_.getAllValuesN();
            for (int itemIdx = 0, ticketCount = ticketCost.count(); itemIdx < ticketCount; itemIdx++)
            {
                int thittesetst = ticketCost.getIntValueAtIndex(itemIdx, 0);
                if (thittesetst < 0)
                {
                    pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                    return;
                }
            }
        }

        // IsDBNull advances the index, so GetString reads queryColCount - 1. A null or empty
        // column leaves autonomousStates_ null.
        string autonomousState = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if (!string.IsNullOrEmpty(autonomousState))
        {
            autonomousStates_ = new ELArray();
            string[] stateList = autonomousState.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            for (int stateIndx = 0; stateIndx < stateList.Length; stateIndx++)
            {
                // Each nonempty state is wrapped in an ELString and kept in stored order.
                if(!stateList[stateIndx].Equals(string.Empty))
                    autonomousStates_.addValue(new ELString(stateList[stateIndx]));
            }
        }

        // The cooling time and its reward XP default to 0 when null.
        this.xpCoolingTime_ = getIntVal(aRowResult, queryColCount++, 0);
        this.xpCoolingTimeRewardXps_ = getIntVal(aRowResult, queryColCount++, 0);
    }
    #endregion

    #region accessors
    public int getAnimalType()
    {
        return this.animalType_;
    }

    public int getAnimalSubType()
    {
        return this.animalSubType_;
    }

    public int getEnergyLastDurationTime()
    {
        return this.energyLastDurationTime_;
    }

    public int getMinActionLoop()
    {
        return this.minActionLoop_;
    }

    public int getMaxActionLoop()
    {
        return this.maxActionLoop_;
    }

    public int getMinDistance()
    {
        return this.minDistance_;
    }

    public float getWalkingSpeed()
    {
        return this.walkingSpeed_;
    }

    public float getRunningSpeed()
    {
        return this.runningSpeed_;
    }

    public float getLowEnergyThreshold()
    {
        return this.lowEnergyThreshold_;
    }

    public float getHighEnergyThreshold()
    {
        return this.highEnergyThreshold_;
    }

    public ELMap getActionTable()
    {
        return this.actionTable_;
    }

    public ELArray getAutonomousStates()
    {
        return this.autonomousStates_;
    }

    public ELMap getCostInTickets()
    {
        return this.costInTickets_;
    }

    public int getXpCoolingTime()
    {
        return this.xpCoolingTime_;
    }

    public int getXpCoolingTimeRewardXps()
    {
        return this.xpCoolingTimeRewardXps_;
    }
    #endregion
}
