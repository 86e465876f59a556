/*
 * Wraps an obstacle placed on the grid and adds a float size to the base object's fields. Most
 * other data comes from the meta object returned by getVGObject. The meta object's operations key
 * links the obstacle to a count in central storage. It also leads to the product whose completion
 * XP removeObstacle awards before removing the object through the delta manager.
 */
using System;
using UnityEngine;

public class SCObstacle : SCObject
{
    private string thumbPath_;
    private float size_;

    public SCObstacle()
    {
        this.objectType_ = sc_kObjectType.sc_kObjectTypeObstacle;
        this.thumbPath_ = string.Empty;
    }

    public SCObstacle(string clientId, GridPoint loc, string key, sc_kObjectType type) : base(clientId, loc, key, type)
    {
        this.thumbPath_ = string.Empty;
        this.objectType_ = sc_kObjectType.sc_kObjectTypeObstacle;
    }

    public override bool populate(ELMap aMap)
    {
        bool flag = base.populate(aMap);
        // Size defaults to 1 when absent. The base result is returned unchanged, so a missing size
        // never fails population.
        this.size_ = aMap.getFloatValueForKey("size", 1f);
        return flag;
    }

    public void setObstacleClientId(ELMap aMap, int index)
    {
    }

    private ELMap getMapR()
    {
        return base.getMapR();
    }

    public int getOperationCount()
    {
        string getStoreKey = this.getMetaModel().getOperations().getKey();
        return SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(getStoreKey);
    }

    public override string getAsJSON()
    {
        Debug.Log("obs getting as json");
        // The size and a closing brace are appended to the base string. InvariantCulture keeps '.'
        // as the decimal separator, so 1.5 is written as 1.5 under any locale rather than 1,5.
        string str = (base.getAsJSON() + ",\"size\":" + this.size_.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "}";
        return str;
    }

    public SCVGObstacleItem getMetaModel()
    {
        return (SCVGObstacleItem) this.getVGObject();
    }

    /// <summary>
    /// Awards the completion XP of the operations product at the given position, then removes the
    /// object from the delta manager; the result is true in every case.
    /// </summary>
    public bool removeObstacle(Vector2 position)
    {
        string getStoreKey = this.getMetaModel().getOperations().getKey();
        SCVGObstacleProduct obstacleProduct = (SCVGObstacleProduct) VGObject.getObjectForKey(getStoreKey);
        SCLevelController.sharedSCLevelController(true).updateExperienceLevel(obstacleProduct.getCompletionXp(), (Vector3) position);
        SCDeltaManager.sharedDeltaManager(true).removeObject(this, this.getObjectType());
        return true;
    }

    public override string getImagesPath(sc_kObjectOrientation pOrientation)
    {
        // The thumbnail path is looked up on the first call and cached in thumbPath_; every call
        // appends "1" to it.
        if (this.thumbPath_.CompareTo(string.Empty) == 0)
        {
            SCVGGridItem getVgObjectt = (SCVGGridItem) this.getVGObject();
            this.thumbPath_ = SCUtil.getThumnailImagePath(getVgObjectt.getKey());
        }
        return (this.thumbPath_ + "1");
    }

    public override sc_kObjectType getObjectType()
    {
        // The type comes from the meta object found by the store key, not from the objectType_
        // value set in the constructors.
        SCVGGridItem getVgObjectt = (SCVGGridItem) VGObject.getObjectForKey(this.getStoreKey());
        return getVgObjectt.getType();
    }

    public float getObstacleSize()
    {
        return this.size_;
    }
}
