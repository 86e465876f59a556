/*
 * Keeps the objects placed on one farm and answers queries about them. addObject routes each
 * object by its type either into a flat ELArray or into an ELMap that groups objects under their
 * store key. removeObject undoes this for decorations, trees and obstacles. Grouped objects come
 * back flattened through getObjectsFromMap, and counts per store key come from
 * getStoreItemCountFromMap. Planted crops are tracked as a seed count per crop, and
 * getNearestGrowingCropModelPoint builds a distance-sorted list of growing patches from the patch
 * array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCFarm : ELObject {

	/// <summary>
	/// Maps a crop key to an ELInt seed count. It is created on the first updateseedCountForCrop
	/// call and read with a default of 0.
	/// </summary>
	private ELMap cropsSeedCountMap_;

	/// <summary>
	/// In this map and the other maps, each key is an object's store key and each value is an
	/// ELArray of the objects sharing that key.
	/// </summary>
	private ELMap treesMap_;

	private ELMap makersMap_;

	private ELMap habitatsMap_;

	private ELMap petHousesMap_;
	
	private ELMap expansionMap_;

	private ELMap obstaclesMap_;

	/// <summary>
	/// The barn and silo arrays are emptied on every add, so each holds at most one object. The
	/// neighbor arrays take the object instead while visiting a neighbor.
	/// </summary>
	private ELArray   barnsArray_;

	private ELArray   silosArray_;

	private ELArray   pathesArray_;


	private ELArray   obstaclesArray_;

	private ELArray   decorationsArray_;

	private ELArray   featuredItemsArray_;

	private ELArray   roadsideShopsArray_;

	private ELArray   neighborBarnsArray_;

	private ELArray   neighborSilosArray_;

    /// <summary>
    /// Scratch list of patches that are filled but not yet grown, nearest first, rebuilt by
    /// updateAndSortCropsArray.
    /// </summary>
    private List<SCPllowPatch> growingCrops_;

	public SCFarm () {

	}

	public void resetGrowingCropsArray() {
        growingCrops_ = null;
    }

	public GridPoint getNearestGrowingCropModelPoint (GridPoint currentPoint) {

		// (-1,-1) is returned when no growing patch exists apart from the one at currentPoint.
		GridPoint returnPoint = new GridPoint(-1,-1);
	
		// Clearing the list first makes every call rebuild and re-sort it from the current
		// patches, so the entry removed below does not carry over to the next call.
		growingCrops_ = null;
		if (growingCrops_ == null) {
			this.updateAndSortCropsArray(currentPoint);
		}

		// updateAndSortCropsArray always leaves a list, empty when there are no patches, so
		// reading Count here cannot hit null.
		if (growingCrops_.Count <= 0) {
			return returnPoint;
		}

		SCPllowPatch nearestCrop = growingCrops_ [0];
		if (nearestCrop != null) {
			returnPoint = nearestCrop.getLocation ();

			growingCrops_.RemoveAt(0);
		}

		return returnPoint;

	}

	/// <summary>
	/// Collects every patch that is filled but not fully grown, skipping the patch at currPoint. It
	/// records each patch's distance to currPoint on the patch and then sorts the list by that
	/// distance, nearest first.
	/// </summary>
	void updateAndSortCropsArray(GridPoint currPoint) {

		if (growingCrops_ == null) {
			growingCrops_ = new List<SCPllowPatch>();
		}

		if (pathesArray_ == null || pathesArray_.count() < 1) {
			return;
		}

		for(int i=0;i<pathesArray_.count();i++){
			SCPllowPatch plowPatch = (SCPllowPatch)pathesArray_.getValueAtIndex(i);
			
			//should not fertilize same model
			if (plowPatch != null) {
			
				if (currPoint.x == plowPatch.getLocation().x) {
					if (currPoint.y == plowPatch.getLocation().y) {
						continue ;
					}
				}
			
				if (plowPatch.getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled && !plowPatch.isFullyGrown()) {

					// The distance is stored on the patch itself; sortGrowingCropArray reads it
					// back through getDistance.
					plowPatch.updateDistance (currPoint);
					growingCrops_.Add (plowPatch);
				}
			}
		}

		sortGrowingCropArray ();
	}

	/// <summary>
	/// Exchange sort into ascending distance: for each position i, any later entry whose distance
	/// is not greater is swapped in. Example distances [5,3,4]: i=0 swaps 5 and 3, giving [3,5,4];
	/// i=1 swaps 5 and 4, giving [3,4,5]. Because &gt;= also swaps equal distances, ties do not
	/// keep their order.
	/// </summary>
	void sortGrowingCropArray () {



		if (growingCrops_ == null) {
			return;
		}
		if (growingCrops_.Count < 2) {
			return;
		}
		for (int i =0;i<growingCrops_.Count;i++) {
			for( int j= i+ 1; j<growingCrops_.Count;j++) {
				// Both entries are re-read on each pass, so after a swap sc1 is the entry newly
				// placed at i.
				SCPllowPatch sc1 = (SCPllowPatch)growingCrops_[i];
				SCPllowPatch sc2 = (SCPllowPatch)growingCrops_[j];
				if (sc1 != null && sc2 != null) {
					int d1 = sc1.getDistance();
					int d2 = sc2.getDistance();
					if (d1 >= d2) {
						// IndexOf finds the first occurrence; with distinct entries this gives i
						// and j.
						int index1 = growingCrops_.IndexOf(sc1);
						int index2 = growingCrops_.IndexOf(sc2);
						growingCrops_[index1] = sc2;
						growingCrops_[index2] = sc1;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Types not listed fall through to default and are dropped. Each collection is created the
	/// first time an object of its type arrives.
	/// </summary>
	public void addObject (SCObject obj, sc_kObjectType type) {
		switch (type) {
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
			if (decorationsArray_ == null) {
				decorationsArray_ = new ELArray();
			}
			decorationsArray_.addValue( obj);
			break;
		case sc_kObjectType.sc_kObjectTypeFeaturedItem:
			if (featuredItemsArray_ == null) {
				featuredItemsArray_ = new ELArray();
			}
			featuredItemsArray_.addValue( obj);
			break;
		case sc_kObjectType.sc_kObjectTypeRoadSideShop:
			if (roadsideShopsArray_ == null) {
				roadsideShopsArray_ = new ELArray();
			}
			roadsideShopsArray_.addValue( obj);
			break;
		
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:

			// While visiting a neighbor, the barn goes to neighborBarnsArray_, so the farm's own
			// barn in barnsArray_ is kept apart.
			if (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) {

				if (neighborBarnsArray_ == null) {
					neighborBarnsArray_ = new ELArray();
				}
				else {
					// Emptying before adding keeps a single barn: a later barn replaces the
					// earlier one.
					neighborBarnsArray_.emptyVector();
				}
				neighborBarnsArray_.addValue(obj);
			}
			else {
				if (barnsArray_ == null) {
					barnsArray_ = new ELArray();
				}
				else {
					barnsArray_.emptyVector();
				}
				barnsArray_.addValue(obj);
			}

			
			break;
		
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
			
			if (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) {
				
				if (neighborSilosArray_ == null) {
					neighborSilosArray_ = new ELArray();
				}
				else {
					neighborSilosArray_.emptyVector();
				}
				neighborSilosArray_.addValue(obj);
			}
			else {
				if (silosArray_ == null) {
					silosArray_ = new ELArray();
				}
				else {
					silosArray_.emptyVector();
				}
				silosArray_.addValue(obj);
			}
			
			
			break;
		
		case sc_kObjectType.sc_kObjectTypeMaker:
			if (makersMap_ == null) {
				makersMap_ = new ELMap();
			}
			addObjectInMap(makersMap_,obj);
			break;
		case sc_kObjectType.sc_kObjectTypePatch:
			if (pathesArray_ == null) {
				pathesArray_ = new ELArray();
			}
			pathesArray_.addValue(obj);
			break;
		case sc_kObjectType.sc_kObjectTypeTree:
			if (treesMap_ == null) {
				treesMap_ = new ELMap();
			}
			addObjectInMap(treesMap_,obj);
			break;
		case sc_kObjectType.sc_kObjectTypePetHouse:
			if (petHousesMap_ == null) {
				petHousesMap_ = new ELMap();
			}
			addObjectInMap(petHousesMap_,obj);
			break;
		case sc_kObjectType.sc_kObjectTypeHabitant:
			if (habitatsMap_ == null) {
				habitatsMap_ = new ELMap();
			}
            addObjectInMap(habitatsMap_, obj);
			break;
		case sc_kObjectType.sc_kObjectTypeObstacle:
			if (obstaclesMap_ == null) {
				obstaclesMap_ = new ELMap();
			}
			addObjectInMap(obstaclesMap_,obj);
			break;
		case sc_kObjectType.sc_kObjectTypeExpansion:
			if (expansionMap_ == null) {
				expansionMap_ = new ELMap();
			}
			addObjectInMap(expansionMap_,obj);
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Groups obj under its store key and creates that key's list the first time the key is seen.
	/// Two objects with the same key end up in one list.
	/// </summary>
	private void addObjectInMap (ELMap map, SCObject obj) {
		string key = obj.getStoreKey();
		ELArray valArray= (ELArray)map.getValueForKey(key);
		if (valArray == null) {
			valArray = new ELArray();
			map.setKeyValue(key,valArray);
		}
		valArray.addValue(obj);
	}

	public ELArray getPatches () {
		return pathesArray_;
	}

	/// <summary>
	/// Only pet houses, habitats, makers and trees are counted. Any other type returns 100 rather
	/// than a count.
	/// </summary>
	public int getStoreItemCount (string key,sc_kObjectType type) {
		switch (type) {
		
		case sc_kObjectType.sc_kObjectTypePetHouse:
			return this.getStoreItemCountFromMap(petHousesMap_,key);
		case sc_kObjectType.sc_kObjectTypeHabitant:
			return this.getStoreItemCountFromMap(habitatsMap_,key);
		case sc_kObjectType.sc_kObjectTypeMaker:
			return this.getStoreItemCountFromMap(makersMap_,key);
		case sc_kObjectType.sc_kObjectTypeTree:
			return this.getStoreItemCountFromMap(treesMap_,key);
		default:
			break;
		}
		return 100;
	}

	public int getPatchesCount() {
		if (pathesArray_ == null) {
			return 0;
		}
	
		return pathesArray_.count();
	}

	/// <summary>
	/// Returns 0 when the map was never created or the key has no list. Otherwise it returns the
	/// number of objects stored under the key.
	/// </summary>
	public int getStoreItemCountFromMap (ELMap map,string key) {
		if (map == null) {
			return 0;
		}
		ELArray valArray = (ELArray)map.getValueForKey(key);
		if (valArray == null) {
			return 0;
		}
		return valArray.count();
	}
	
	public ELArray getSilos () {
		return silosArray_;
	}

	/// <summary>
	/// Adds count to the stored value, which defaults to 0, so a negative count lowers it. Example:
	/// two plantings and one removal give 0+1+1-1 = 1, and isCropInSeeding still reports true.
	/// </summary>
	public void updateseedCountForCrop (string cropKey,int count) {

		if (cropsSeedCountMap_ == null) {
			cropsSeedCountMap_ = new ELMap();
		}
		int seedCount = cropsSeedCountMap_.getIntValueForKey(cropKey,0);
		seedCount += count;
		cropsSeedCountMap_.setKeyValue(cropKey,new ELInt(seedCount));
	}

	/// <summary>
	/// True only while the crop's accumulated seed count is above zero.
	/// </summary>
	public bool isCropInSeeding (string cropKey) {
	
		if (cropsSeedCountMap_ == null) {
			return false;
		}
	
		int seedCount = cropsSeedCountMap_.getIntValueForKey(cropKey,0);
		if (seedCount > 0) {
			return true;
		}
	
		return false;
	}

	public ELArray  getBarns () {
		return barnsArray_;
	}

	public ELArray getMakersR () {
		return getObjectsFromMap(makersMap_);
	}

	/// <summary>
	/// Flattens every per-key list into one new array. It returns null if the map was never created
	/// and an empty array when the map has no keys, so callers must handle both.
	/// </summary>
	ELArray getObjectsFromMap (ELMap map) {
		if (map == null) {
			return null;
		}
		ELArray allItems = new ELArray();

		ELArray keyArray = map.getAllKeysN();
		if (keyArray == null || keyArray.count() <= 0) {
			return allItems;
		}

		int count = keyArray.count();
		for (int i = 0; i < count; i++) {
			string key = keyArray.getStringValueAtIndex(i,string.Empty);
			ELArray itemArray = (ELArray)map.getValueForKey(key);
			if (itemArray != null) {
				for (int j = 0; j < itemArray.count(); j++) {
					allItems.addValue(itemArray.getValueAtIndex(j));
				}
			}
		}

		return allItems;
	}

	/// <summary>
	/// Trees and obstacles are removed from the list held in their map under the object's store key.
	/// </summary>
	public void removeObject (SCObject obj, sc_kObjectType type) {
		// Types other than decorations, trees and obstacles leave the farm unchanged.
		switch (type) {
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
			int index =getIndexForValue(this.decorationsArray_,obj);
			if (index > -1) {
				this.decorationsArray_.deleteValueAtIndex(index);
			}
			break;
		
		case sc_kObjectType.sc_kObjectTypeTree:

			// getListFromMap returns a fresh empty array when the key is missing, so the index is
			// -1 and nothing is deleted.
			ELArray items = getListFromMap(treesMap_,obj);
			int itemIndex = getIndexForValue(items,obj);
			if (itemIndex > -1) {
				items.deleteValueAtIndex(itemIndex);
			}
			break;
		
		case sc_kObjectType.sc_kObjectTypeObstacle:
			ELArray oItems = getListFromMap(obstaclesMap_,obj);
			int oItemIndex = getIndexForValue(oItems,obj);
			if (oItemIndex > -1) {
                 Debug.Log("removing " + oItems.getCID());
               Debug.Log("count before " + oItems.count());
				oItems.deleteValueAtIndex(oItemIndex);
                Debug.Log("count after " + oItems.count());
			}
			break;
		default:
			break;
		}
	}

	public ELArray getDecorations () {
		return decorationsArray_;
	}

	/// <summary>
	/// Never returns null: a missing map or key yields a new empty array, which is not stored in
	/// the map.
	/// </summary>
	private ELArray getListFromMap (ELMap map, SCObject obj) {
		ELArray valArray = (map == null) ? null : (ELArray)map.getValueForKey(obj.getStoreKey());
		return valArray != null ? valArray : new ELArray();
	}

	/// <summary>
	/// Linear scan that matches by client id rather than by reference. It returns the first match
	/// or -1.
	/// </summary>
	int getIndexForValue (ELArray array,SCObject object1) {
		int index = -1;
		for (int i = 0; i < array.count (); i++) {
			SCObject obj = (SCObject)array.getValueAtIndex(i);
			if (obj.getClientId() == object1.getClientId()) {
				index = i;
				break;
			}
		}
		return index;
	}





	public ELArray getTreesR () {

		return getObjectsFromMap(treesMap_);
	}

	public ELArray getHabitatsR () {
		return getObjectsFromMap(habitatsMap_);
	}

	public ELArray getFeaturedItems () {
		return featuredItemsArray_;
	}

	public ELArray getObstacles () {

		return getObjectsFromMap(obstaclesMap_);
	}

    /// <summary>
    /// Counts the obstacles now in obstaclesMap_.
    /// </summary>
    public int getCactiCount()
    {
		// Rebuilds the flattened obstacle list on each call and keeps it in obstaclesArray_. The
		// list is null when no obstacle was ever added.
		obstaclesArray_ = getObstacles();
		if(obstaclesArray_!=null)
		{
			int count=obstaclesArray_.count();
			int cactiCount=0;
			for(int i=0;i<count;++i)
			{
				// Each obstacle entry is cast to SCObstacle and classified by the obstacle type of
				// its meta model.
				SCVGObstacleItem item = ((SCObstacle)obstaclesArray_.getValueAtIndex(i)).getMetaModel();
				if(item.getObstacleType()==sc_kObstacleType.sc_kObstacleTypeCacti)
				++cactiCount;
			}
			return cactiCount;
		}


		return 0;
    }
    
    public int getRocksCount()
    {
		obstaclesArray_ = getObstacles();
		if(obstaclesArray_!=null)
        {
			int count=obstaclesArray_.count();
            int rocksCount=0;
            for(int i=0;i<count;++i)
            {
				SCVGObstacleItem item = ((SCObstacle)obstaclesArray_.getValueAtIndex(i)).getMetaModel();
				if(item.getObstacleType()==sc_kObstacleType.sc_kObstacleTypeRocks)
                ++rocksCount;
            }
            return rocksCount;
        }
        
        
        return 0;
    }

	/// <summary>
	/// Returns zero without looking at the trees.
	/// </summary>
	public int getDeadTreesCount()
	{
		return 0;
	}

	public ELArray getExpanionR () {
		return getObjectsFromMap(expansionMap_);
	}

	public ELArray getPetHousesR () {

		return getObjectsFromMap(petHousesMap_);
	}


}
