/*
 * Exposes red, blue, green and yellow ticket counts through getters. The constructor sets no
 * field, so each count keeps the int default of 0.
 */
using UnityEngine;


public class SCVGTicketCost : ELObject
{
    private int redTicketCount_;
    private int blueTicketCount_;
    private int greenTicketCount_;
    private int yellowTicketCount_;
    
    public SCVGTicketCost(string aCommaSepRow)
	{
	}

    public int getRedTicketCount()
    {
        return redTicketCount_;
    }

    public int getGreenTicketCount()
    {
        return greenTicketCount_;
    }

    public int getBlueTicketCount()
    {
        return blueTicketCount_;
    }

    public int getYellowTicketCount()
    {
        return yellowTicketCount_;
    }
}
