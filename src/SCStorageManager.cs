/*
 * Shared storage manager whose storages are the silos of the current farm, or none when no farm is
 * loaded.
 */
using UnityEngine;

public class SCStorageManager : SCStorageBaseManager {
	
	private static SCStorageManager shared_instance = null;
	
	public SCStorageManager()
	{
	}
	
	//-------------------single ton handler--------------//
	
	public static SCStorageManager sharedStorageManager(bool createInstanceIfNull = true)
	{
		// Passing false never creates the instance and may return null.
		if(createInstanceIfNull && shared_instance == null)
		{
			shared_instance = new SCStorageManager();
		}
		return shared_instance;
	}
	
	public override ELArray getStorageObjects()
	{
		SCFarm farm = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm();
		if(farm != null)
		{
			return farm.getSilos();
		}
		return null;
	}
}
