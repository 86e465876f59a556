 
 
 
 
 
 
 
 
/*
 * Creates one farm stats model at construction and returns that same instance from every
 * getFarmStatsModel call.
 */
using UnityEngine;

 
public class SCFarmStatsManager
 
{
	SCFarmStatsModel farmStatsModel_;
	
	public SCFarmStatsManager ()
	{
		farmStatsModel_ = new SCFarmStatsModel();
	}
	
	public SCFarmStatsModel getFarmStatsModel ()
	{
		return farmStatsModel_;
	}
	
	public void fetchFarmStatsFromServer ()
	{
	}
	
	public void postTruckDeliveryToServer ()
	{  
	}
}
