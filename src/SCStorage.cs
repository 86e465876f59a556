/*
 * Represents a storage building with a capacity, a stage level, an upgrade start time, an
 * orientation and the level whose images it shows. populate reads these from a server map after
 * the base fields, and getMapR and getAsJSON write them back under the same keys. The image path
 * is built from the product's resource folder and the last image replaced level.
 */
using UnityEngine;

public class SCStorage : SCObject
{
    private int currentCapacity_;
    private int currentLevel_;
    private long upgradeTimeStart_;
    private sc_kObjectOrientation orientation_;
    private int lastImgReplacedLevel_;

    /// <summary>
    /// A newly placed storage starts at level 1, shows level 1 images, has a capacity of 50 and an
    /// upgrade start time of 0. The parameterless constructor leaves every field at its default, 0
    /// for the numbers.
    /// </summary>
    public SCStorage(string clientId, GridPoint loc, string key, sc_kObjectType type) : base(clientId, loc, key, type)
    {
        SC.Log("SCStorage Custom Constructor 2");
        this.upgradeTimeStart_ = 0L;
        this.currentLevel_ = 1;
        this.lastImgReplacedLevel_ = 1;
        this.currentCapacity_ = 50;
    }

    public SCStorage()
    {
        SC.Log("SCStorage Constructor");
    }

    public override sc_kObjectOrientation getOrientation()
    {
        return this.orientation_;
    }

    public override void setOrientation(sc_kObjectOrientation orientation)
    {
        this.orientation_ = orientation;
    }

    /// <summary>
    /// Fails if the base fails or if capacity or curr_stage is missing (-1). The other keys are
    /// optional and fall back to defaults. Fields set before a failure keep their values.
    /// </summary>
    public override bool populate(ELMap aMap)
    {
        bool flag = base.populate(aMap);
        if (!flag)
        {
            Debug.LogError("SC Storage Base bot Parsed");
            return false;
        }
        this.currentCapacity_ = aMap.getIntValueForKey("capacity", -1);
        if (this.currentCapacity_ == -1)
        {
            Debug.LogError("currentCapacity_ null");
            return false;
        }
        this.currentLevel_ = aMap.getIntValueForKey("curr_stage", -1);
        if (this.currentLevel_ == -1)
        {
            Debug.LogError("currentLevel_ null");
            return false;
        }
        this.orientation_ = (sc_kObjectOrientation) aMap.getIntValueForKey("orientation", -1);
        // An orientation equal to None is replaced with FrontLeft.
        if (this.orientation_ == sc_kObjectOrientation.sc_kObjectOrientationNone)
        {
            this.orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
        }
        this.upgradeTimeStart_ = aMap.getLongValueForKey("upgraded_at", (long) -1L);
        // A missing upgraded_at becomes 0, and a missing last_img_replaced_level becomes 1.
        if (this.upgradeTimeStart_ == -1L)
        {
            this.upgradeTimeStart_ = 0L;
        }
        this.lastImgReplacedLevel_ = aMap.getIntValueForKey("last_img_replaced_level", -1);
        if (this.lastImgReplacedLevel_ == -1)
        {
            this.lastImgReplacedLevel_ = 1;
        }
        return true;
    }

    public void setCurrentCapacity(int capacity)
    {
        this.currentCapacity_ = capacity;
    }

    public int getCurrentCapacity()
    {
        return this.currentCapacity_;
    }

    public void setCurrentLevel(int level)
    {
        this.currentLevel_ = level;
    }

    public int getCurrentLevel()
    {
        return this.currentLevel_;
    }

    public int getLastImgReplacedLevel()
    {
        return this.lastImgReplacedLevel_;
    }

    public void setLastImgReplacedLevel(int level)
    {
        this.lastImgReplacedLevel_ = level;
    }

    public void setUpgradeTimeStart(long time)
    {
        this.upgradeTimeStart_ = time;
    }

    private long getUpgradeTimeStart()
    {
        return this.upgradeTimeStart_;
    }

    public ELMap getMapR()
    {
        ELMap element = base.getMapR();
        element.setKeyValue("orientation", new ELInt((int) this.orientation_));
        element.setKeyValue("curr_stage", new ELInt(this.currentLevel_));
        element.setKeyValue("capacity", new ELInt(this.currentCapacity_));
        element.setKeyValue("upgraded_at", new ELLong(this.upgradeTimeStart_));
        element.setKeyValue("last_img_replaced_level", new ELLong((long) this.lastImgReplacedLevel_));
        return element;
    }

    /// <summary>
    /// Adds only capacity on top of the base map.
    /// </summary>
    public ELMap getLogMapR()
    {
        ELMap element = base.getMapR();
        element.setKeyValue("capacity", new ELInt(this.currentCapacity_));
        return element;
    }

    public override string getAsJSON()
    {
        // The orientation is concatenated as its number.
        string json = (string.Concat(new object[] { base.getAsJSON(), ",\"orientation\":", (int) this.orientation_, ",\"last_img_replaced_level\":", this.lastImgReplacedLevel_, ",\"curr_stage\":", this.currentLevel_, ",\"capacity\":", this.currentCapacity_, ",\"upgraded_at\":", this.upgradeTimeStart_, "}" }));
        return json;
    }

    public string getFolderPath()
    {
        SCVGProduct product = (SCVGProduct) this.getVGObject();
        return SCUtil.getResourceFolderPath(product, kGResourceType.kGResourceTypeZip);
    }

    public override string getImagesPath(sc_kObjectOrientation pOrientation)
    {
        string path = this.getFolderPath();
        // Example: if getFolderPath returned "x/" and the level were 3, the result would be
        // "x/3/1".
        return (path + this.lastImgReplacedLevel_ + "/1");
    }
}
