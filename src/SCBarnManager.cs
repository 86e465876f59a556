/*
 * Supplies barn-backed storage through a lazily created shared instance. Its storage objects are
 * the barns of the current farm, fetched fresh through the game state on every call.
 */
using UnityEngine;

public class SCBarnManager : SCStorageBaseManager {
	private static SCBarnManager shared_instance;
	
	public SCBarnManager():base(){
		
	}
	
	/// <returns>The storage objects.</returns>
	public override ELArray getStorageObjects() {
		SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
		return farmManager.getCurrentFarm().getBarns();
	}
	
	public static SCBarnManager sharedBarnManager(bool createInstanceIfNull=true){
		if( createInstanceIfNull && shared_instance == null ){
			shared_instance = new SCBarnManager();
		}
		return shared_instance;
	}
}
