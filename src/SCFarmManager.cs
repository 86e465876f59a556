/*
 * Loads the server's description of a farm into SCFarm models and finds the UI objects for them.
 * loadGridObjectsFromServer first selects or creates the current farm through setCurrentFarm. It
 * then parses each object group from the map, populates one model per entry and adds it to that
 * farm. Most other methods read currentFarm_, so they need a load first. The lookup methods walk
 * the farm's models and ask the main controller's grid controller for the UI object at each
 * model's location.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCFarmManager : ELObject {



	/// <summary>
	/// Farms are keyed by their id as a string. currentFarmId_ is 1, so the only key used is "1".
	/// </summary>
	private ELMap farmsDict_;
	private int currentFarmId_;
	private SCFarm currentFarm_;
	private SCRoadsideShop rsShopModelRef_;

	public SCFarmManager () {
		currentFarmId_ = 1;
		currentFarm_ = null;
		farmsDict_ = new ELMap();

		SC.Log ("SCFarmManager constructor");
	}

	/// <summary>
	/// Returns the UI maker at the location of the first maker whose store key equals makerItemId,
	/// or null if none matches. currentFarm_ must be set, or the first line throws a
	/// NullReferenceException.
	/// </summary>
	public SCUIMaker getMakerForKey (string makerItemId) {
		ELArray makers = currentFarm_.getMakersR ();
		SCMainController mainController = SCMainController.sharedMainController (true);
		int count = makers != null ? makers.count () : 0;

		SCUIMaker maker = null;
		for (int i = 0; i < count; i++) {
			SCMaker model = (SCMaker)makers.getValueAtIndex (i);

			// CompareTo returns 0 when the two keys compare equal under the current culture.
			if (model.getStoreKey ().CompareTo (makerItemId) == 0) {
				SCUIObject objRef = mainController.getGridController ().getUIObjectAtModelPoint (model.getLocation ());
				maker = (SCUIMaker)objRef;
				break;
			}
		}

		return maker;
	}

	public SCFarm getCurrentFarm () {
		return currentFarm_;
	}

	public bool isCropSeededOnPatch (string cropKey) {
	
		return getCurrentFarm().isCropInSeeding(cropKey);
	}

	public void removeObject (SCObject obj, sc_kObjectType type) {
		currentFarm_.removeObject(obj,type);
	}

	/// <summary>
	/// Stops and returns false at the first entry whose populate fails, and objects added before
	/// that stay in the farm. setCurrentFarm reuses the stored farm, so loading again appends to
	/// its lists, while the barn and silo are replaced.
	/// </summary>
	public bool loadGridObjectsFromServer (ELMap gObjectsMap) {
		
		if (gObjectsMap == null) {
			Debug.LogError("loadGridObjectsFromServer Argument Map Null");
			return false;
		}
		// Must run before any addObject call below, because every group is added through
		// currentFarm_.
		this.setCurrentFarm();
		
		// trees
		ELArray treesArray = (ELArray)gObjectsMap.getValueForKey("trees");
		if (treesArray != null) {
			int c = treesArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)treesArray.getValueAtIndex(i);
				SCTrees treeObj = new SCTrees();
				treeObj.setObjectType(sc_kObjectType.sc_kObjectTypeTree);
				bool val = treeObj.populate(ml);
				if (val == false) {
					return false;
				}
				currentFarm_.addObject(treeObj,sc_kObjectType.sc_kObjectTypeTree);
			}
		}
		
		// expansions
		ELArray expArray = (ELArray)gObjectsMap.getValueForKey("expansions");
		if (expArray != null) {
			int c = expArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)expArray.getValueAtIndex(i);
				SCExpansion exp = new SCExpansion();
				exp.setObjectType(sc_kObjectType.sc_kObjectTypeExpansion);
				bool val = exp.populate(ml);
				if (val == false) {
					return false;
				}
				currentFarm_.addObject(exp,sc_kObjectType.sc_kObjectTypeExpansion);
				
			}
		}
		
		// decorations
		ELArray decoArray = (ELArray)gObjectsMap.getValueForKey("decorations");
		if (decoArray != null) {
			int c = decoArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)decoArray.getValueAtIndex(i);
				SCDecoration deco = new SCDecoration();
				deco.setObjectType(sc_kObjectType.sc_kObjectTypeDecoration);
				bool val = deco.populate(ml);
				if (val == false) {
					return false;
				}
				currentFarm_.addObject(deco,sc_kObjectType.sc_kObjectTypeDecoration);
			}
		}
		
		// Featured Items
		ELArray fIArray = (ELArray)gObjectsMap.getValueForKey("featured_items");
		if (fIArray != null) {
			int c = fIArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)fIArray.getValueAtIndex(i);
				SCFeaturedItem fItem = new SCFeaturedItem();
				string iKey = ml.getStringValueForKey("meta_id",string.Empty);
				bool val = fItem.populate(ml);
				if (val == false) {
					return false;
				}
				// Featured items get no explicit object type before populate; they are filed under
				// the type passed here.
				currentFarm_.addObject(fItem,sc_kObjectType.sc_kObjectTypeFeaturedItem);
			}
		}
		
		// habitats
		ELArray habitatArray = (ELArray)gObjectsMap.getValueForKey("habitats");
		if (habitatArray != null) {
			int c = habitatArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)habitatArray.getValueAtIndex(i);
				SCHabitant st = new SCHabitant();
				st.setObjectType(sc_kObjectType.sc_kObjectTypeHabitant);
				bool val = st.populate(ml);
				if (val == false) {
					return false;
				}
				// Habitats are filed under the type the object reports after populate, not under a
				// fixed type.
				sc_kObjectType type = st.getObjectType();
				currentFarm_.addObject(st,type);
			}
		}
		
		// Pet Houses
		ELArray petHouseArray = (ELArray)gObjectsMap.getValueForKey("pet_houses");
		if (petHouseArray != null) {
			int c = petHouseArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)petHouseArray.getValueAtIndex(i);
				SCPetHouse ph = new SCPetHouse();
				ph.setObjectType(sc_kObjectType.sc_kObjectTypePetHouse);
				bool val = ph.populate(ml);
				if (val == false) {
					return false;
				}
				sc_kObjectType type = ph.getObjectType();
				currentFarm_.addObject(ph,type);
			}
		}
		
		// makers
		ELArray makerArray = (ELArray)gObjectsMap.getValueForKey(GConstants.kG_KEY_MAKERS);
		if (makerArray != null) {
			int c = makerArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)makerArray.getValueAtIndex(i);
				SCMaker makerObj = new SCMaker();
				makerObj.setObjectType(sc_kObjectType.sc_kObjectTypeMaker);
				bool val = makerObj.populate(ml);
				if (val == false) {
					return false;
				}
				currentFarm_.addObject(makerObj, sc_kObjectType.sc_kObjectTypeMaker);
			}
		}
		
		
		// patches
		ELArray barnsArray = (ELArray)gObjectsMap.getValueForKey(GConstants.kG_KEY_PATCHES);
		if (barnsArray != null) {
			int c = barnsArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)barnsArray.getValueAtIndex(i);
				
				SCPllowPatch patchObj = new SCPllowPatch();
				patchObj.setObjectType(sc_kObjectType.sc_kObjectTypePatch);
				
				bool val = patchObj.populate(ml);

				if (val == false) {
					Debug.LogError("patches not parsed");
					return false;
				}
		
				currentFarm_.addObject(patchObj, sc_kObjectType.sc_kObjectTypePatch);
				// A plot loaded growing counts its crop as seeded, as planting does.
				if (patchObj.getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled) {
					currentFarm_.updateseedCountForCrop(patchObj.getCropKey(), 1);
				}
			}
		}
		
		
		// barn
		
		ELMap barnMap = (ELMap)gObjectsMap.getValueForKey("barn");
		// The barn comes as a single map, not an array, and SCFarm.addObject replaces any barn
		// already stored.
		if (barnMap != null) {
			SCStorage barnObj = new SCStorage();
			barnObj.setObjectType(sc_kObjectType.sc_kObjectTypeDecorationBarn);
			bool val = barnObj.populate(barnMap);
			if (val == false) {
				Debug.LogError("barn not parsed");
				return false;
			}
			
			currentFarm_.addObject(barnObj,sc_kObjectType.sc_kObjectTypeDecorationBarn);
		}
		
		// silo
		ELMap siloMap = (ELMap)gObjectsMap.getValueForKey("silo");
		if (siloMap != null) {
			SCStorage silo = new SCStorage();
			silo.setObjectType(sc_kObjectType.sc_kObjectTypeDecorationStorage);
			bool val = silo.populate(siloMap);
			if (val == false) {
				Debug.LogError("silo not parsed");
				return false;
			}
			currentFarm_.addObject(silo,sc_kObjectType.sc_kObjectTypeDecorationStorage);
		}
		
		// obstacles
		ELArray obsArray = (ELArray)gObjectsMap.getValueForKey("obstacles");
		if (obsArray != null) {
			int c = obsArray.count();
			
			for (int i = 0; i < c; i++) {
				ELMap ml = (ELMap)obsArray.getValueAtIndex(i);
				SCObstacle om = new SCObstacle();
				
				// Each obstacle is stamped with the client id of the farm being shown before
				// populate reads the map: the neighbor's id while visiting, otherwise the player's
				// own.
				bool isVisit = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) ? true : false;
				string client = SCGameState.sharedGameState(true).getClientId(isVisit);
				// This writes into the server's map, so the caller's data carries the client id
				// afterwards.
				ml.setKeyValue(GConstants.kG_KEY_CLIENT_ID,new ELString(client));
				
				bool val = om.populate(ml);
				if (val == false) {
					om=null;
					return false;
				}
				currentFarm_.addObject(om,sc_kObjectType.sc_kObjectTypeObstacle);
			}
		}
		
		// Mole Mine
		ELMap moleMap = (ELMap)gObjectsMap.getValueForKey("mole_mine");
		if (moleMap != null) {
			// The mole mine data is handed to its manager and is skipped when there is no manager.
			SCMoleMineManager moleMineManager=SCGameState.sharedGameState(true).getMoleMineManager();
			if (moleMineManager != null) {
				moleMineManager.loadModelFromServer(moleMap);
			}
		}
		return true;
	}
	
	/// <summary>
	/// Creates and stores a farm for currentFarmId_ on first use, then reads it back, so
	/// currentFarm_ refers to the stored instance.
	/// </summary>
	void setCurrentFarm () {
		string key = currentFarmId_.ToString();
		SCFarm farm = (SCFarm)farmsDict_.getValueForKey(key);
		if (farm == null) {
			farm = new SCFarm();
			farmsDict_.setKeyValue(key,farm);
		}
		currentFarm_ = (SCFarm)farmsDict_.getValueForKey(key);
	}

	/// <summary>
	/// Null objects are ignored; for any other object, currentFarm_ must be set.
	/// </summary>
	public void addObject (SCObject obj, sc_kObjectType type) {
		
		if (obj == null) {
			return;
		}
		currentFarm_.addObject(obj,type);
	}

	/// <summary>
	/// Returns the first featured item whose UI object, found at the item's location, has the
	/// requested object type, or null.
	/// </summary>
	public SCUIFeaturedItem getFeatureItemForObjectType (sc_kObjectType  objectType) {
		ELArray items = currentFarm_.getFeaturedItems ();
		SCUIFeaturedItem fItem = null;
		SCMainController mainController = SCMainController.sharedMainController (true);
		int count = items != null ? items.count () : 0;
		
		for (int i = 0; i < count; i++) {
			SCFeaturedItem model = (SCFeaturedItem)items.getValueAtIndex (i);
			
			SCUIObject objRef = mainController.getGridController().getUIObjectAtModelPoint (model.getLocation ());

			// The implicit bool test skips locations with no UI object before the type is read.
			if (objRef && objRef.getObjectType()==objectType) {

				fItem = (SCUIFeaturedItem)objRef;
				break;
			}
		}
		
		return fItem;
	}

	/// <summary>
	/// Matches each habitat on the animal type of its VG object, comparing the enum's int value. It
	/// returns the UI habitat at the first match's location, or null.
	/// </summary>
	public SCUIHabitant getHabitantForAnimalType (sc_kAnimalType animalType) {
		ELArray habits = currentFarm_.getHabitatsR ();
		int count = habits != null ? habits.count () : 0;
		SCMainController mainController = SCMainController.sharedMainController (true);
		
		SCUIHabitant habitat = null;
		
		for (int i = 0; i < count; i++) {
			SCHabitant habitant = (SCHabitant)habits.getValueAtIndex (i);
			SCVGHabitantProduct vgItem = (SCVGHabitantProduct)habitant.getVGObject ();
			if ((int)animalType == vgItem.getAnimalType ()) {
				SCUIObject objRef = mainController.getGridController ().getUIObjectAtModelPoint (habitant.getLocation ());
				habitat = (SCUIHabitant)objRef;
				break;
			}
		}
		
		return habitat;
	}

	/// <summary>
	/// Collects the UI objects of patches in the requested state, and All accepts every patch.
	/// FullyGrown is not a stored state: it is matched as Filled and then narrowed by isFullyGrown,
	/// so a filled patch that is still growing is left out. Patches with no UI object at their
	/// location are skipped.
	/// </summary>
	public List<SCUIObject> getPlowPatchesByStateR (sc_kPatchState pState) {
		ELArray patches = getCurrentFarm ().getPatches ();
		SCMainController mainController = SCMainController.sharedMainController (true);
		List<SCUIObject> items = new List<SCUIObject>();
		int count = patches != null ? patches.count () : 0;
		sc_kPatchState ePState = (pState == sc_kPatchState.sc_kPatchStateFullyGrown) ? sc_kPatchState.sc_kPatchStateFilled: pState;
		
		for (int i = 0; i < count; i++) {
			SCPllowPatch patch = (SCPllowPatch)patches.getValueAtIndex (i);
			SCUIObject objRef = mainController.getGridController ().getUIObjectAtModelPoint (patch.getLocation ());
			bool isValid = false;
			if (pState == sc_kPatchState.sc_kPatchStateAll) {
				isValid = true;
			} else {
				sc_kPatchState state = patch.getCurrentstate ();
				if (state == ePState) {
					isValid = true;
					if (pState == sc_kPatchState.sc_kPatchStateFullyGrown) {
						isValid = patch.isFullyGrown ();
						
					}
				}
			}
			if (objRef != null && isValid) {
				items.Add(objRef);
			}
		}
		patches = null;
		return items;
	}



}
