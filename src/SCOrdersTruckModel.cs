/*
 * Holds a truck order's XP, coin reward and client id, and converts them to and from an ELMap
 * under the keys xp, coins and cid, so populate can read back the map that getMapR builds.
 */
using UnityEngine;


public class SCOrdersTruckModel : ELObject
{
	
	private  int xps_ ;
	private  int coins_ ;
	private  string clientId_;

	public SCOrdersTruckModel()
	{
		xps_ = 0;
		coins_ = 0;
		// The default client id is the string 1.
		clientId_ = "1";
	}

	public SCOrdersTruckModel( string clientId, int xps, int coins)
	{
		xps_ = xps;
		coins_ = coins;
		clientId_ = clientId;
	}


	public bool populate(ELMap aMap)
	{
		
 		clientId_ = aMap.getStringValueForKey("cid",string.Empty);
 		// A missing or empty cid rejects the map and returns false, leaving XP and coins
 		// unchanged.
 		if(clientId_.Equals(string.Empty))
 		{
             return false;
 		}

		xps_ =  (aMap.getIntValueForKey("xp",-1));
		// -1 marks a missing value, so a stored -1 is also read as 0.
		if(xps_ == -1)
		{
            SC.Log("SCOrderTruck SCOrdersTruckModel::populate() XPS default val");
			xps_ = 0;
		}
		
		coins_ =(aMap.getIntValueForKey("coins",-1));
		if(coins_ == -1)
		{
            SC.Log("SCOrderTruck SCOrdersTruckModel::populate() COINS default val");
			 coins_ = 0 ;
		}

        SC.Log("SCOrderTruck SCOrdersTruckModel::populate() : coins: " + coins_ + "  xps: " + xps_);

        return true;

	}

	public int getCoins()
	{
		return	coins_ ;
	}
	public void setCoins(int coins)
	{
		 coins_ = coins;
	}

	public int getXPs()
	{
		return	xps_ ;
	}
	public void setXPs(int xps)
	{
		xps_ = xps;
	}

	public void setClientId(string cid)
	{
         clientId_ = cid ;
	}
	
	public string getClientId()
	{

		return	clientId_ ;
	}
	


    public ELMap getMapR()
    {
        SC.Log("SCOrderTruck SCOrdersTruckModel::getMapR() : coins: " + coins_ + "  xps: " + xps_);
        ELMap returnMap = new ELMap();

        returnMap.setKeyValue("xp", new ELInt(xps_));
        returnMap.setKeyValue("coins", new ELInt(coins_));
        returnMap.setKeyValue("cid", new ELString(clientId_));

        return returnMap ;
    }
}
