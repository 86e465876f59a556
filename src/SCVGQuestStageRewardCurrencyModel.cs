/*
 * Parses one quest reward record into stage number, currency type and currency value, in that
 * field order. SCVGQuestItem stores the result under its stage number.
 */
using System;

public class SCVGQuestStageRewardCurrencyModel : ELObject
{
    private int stageNum;

    private int currencyType;

    private int currencyValue;

    public  SCVGQuestStageRewardCurrencyModel(string aCommaSepRow)
    {
        // Blank fields are dropped, so the record needs three non-empty fields.
        string[] infoFields = aCommaSepRow.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

        stageNum = VGUtil.getIntField(infoFields[0]);
        currencyType = VGUtil.getIntField(infoFields[1]);
        currencyValue = VGUtil.getIntField(infoFields[2]);
    }

    public int getStageNumber()
    {
        return stageNum;
    }

    public int getcurrencyValue()
    {
        return currencyValue;
    }

    public int getCurrencyType()
    {
        return currencyType;
    }
}
