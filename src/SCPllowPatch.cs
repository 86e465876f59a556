using System;

/// <summary>
/// A crop plot. It remembers the seeded crop's store key ("crop_id"), the server time in seconds
/// when the crop was planted ("started_at", 0 when empty), the event factor that shortens growing
/// ("eventProcessingTimeFactor") and its current state.
/// </summary>
public class SCPllowPatch : SCObject
{
	private string cropKey_;
	private long harvestTime_;
	private sc_kPatchState currentState_;
	private int eventProcessingTimeFactor_;
	private int distance_;

	public SCPllowPatch()
	{
		cropKey_ = string.Empty;
		harvestTime_ = 0L;
		currentState_ = sc_kPatchState.sc_kPatchStateIdle;
		eventProcessingTimeFactor_ = GConstants.kG_DEFAULT_VALUE_CROP_EVENT_PROCESSING_FACTOR;
		distance_ = 0;
	}

	public SCPllowPatch(string clientId, GridPoint loc, string key, sc_kObjectType type) : base(clientId, loc, key, type)
	{
		cropKey_ = string.Empty;
		harvestTime_ = 0L;
		currentState_ = sc_kPatchState.sc_kPatchStateIdle;
		eventProcessingTimeFactor_ = GConstants.kG_DEFAULT_VALUE_CROP_EVENT_PROCESSING_FACTOR;
		distance_ = 0;
	}

	public string getCropKey()
	{
		return cropKey_;
	}

	public void setCropKey(string cropKey)
	{
		cropKey_ = cropKey;
	}

	/// <summary>
	/// The crop product of the seeded crop key; null while the plot is empty.
	/// </summary>
	public SCVGCropProduct getCropProduct()
	{
		return (SCVGCropProduct)VGObject.getObjectForKey(cropKey_);
	}

	public long getHarvestTime()
	{
		return harvestTime_;
	}

	public void setHarvestTime(long time)
	{
		harvestTime_ = time;
	}

	public sc_kPatchState getCurrentstate()
	{
		return currentState_;
	}

	public void setCurrentState(sc_kPatchState state)
	{
		currentState_ = state;
	}

	public int getEventProcessingTimeFactor()
	{
		return eventProcessingTimeFactor_;
	}

	/// <summary>
	/// Percent of the growing time passed since planting, 0 to 100. A factor above 1 divides the
	/// growing time, e.g. 600 s with factor 2 grows in 300 s. An empty plot gives 0.
	/// </summary>
	public float getPercentComplete()
	{
		SCVGCropProduct crop = getCropProduct();
		if (crop == null)
		{
			return 0f;
		}
		int processingTime = crop.getProcessingTime();
		if (eventProcessingTimeFactor_ > 1)
		{
			processingTime = processingTime / eventProcessingTimeFactor_;
		}
		return SCUtil.getPercentComplete(harvestTime_, processingTime);
	}

	public bool isFullyGrown()
	{
		return getPercentComplete() >= 100f;
	}

	/// <summary>
	/// Stores the grid distance (cells along x plus cells along y) from point to this plot, read
	/// back by getDistance when plots are sorted nearest first.
	/// </summary>
	public void updateDistance(GridPoint point)
	{
		GridPoint location = getLocation();
		distance_ = Math.Abs(location.x - point.x) + Math.Abs(location.y - point.y);
	}

	public int getDistance()
	{
		return distance_;
	}

	/// <summary>
	/// A plot with a crop key and a planting time loads as filled, any other as idle.
	/// </summary>
	public override bool populate(ELMap aMap)
	{
		if (base.populate(aMap) == false)
		{
			return false;
		}
		cropKey_ = aMap.getStringValueForKey(GConstants.kG_KEY_CROP_ID, string.Empty);
		harvestTime_ = aMap.getLongValueForKey(GConstants.kG_KEY_STARTED_AT, 0L);
		eventProcessingTimeFactor_ = aMap.getIntValueForKey(GConstants.kG_KEY_CROP_EVENT_PROCESSING_FACTOR, GConstants.kG_DEFAULT_VALUE_CROP_EVENT_PROCESSING_FACTOR);
		if (cropKey_ != string.Empty && harvestTime_ > 0L)
		{
			currentState_ = sc_kPatchState.sc_kPatchStateFilled;
		}
		else
		{
			currentState_ = sc_kPatchState.sc_kPatchStateIdle;
		}
		return true;
	}

	public ELMap getMapR()
	{
		ELMap map = base.getMapR();
		map.setKeyValue(GConstants.kG_KEY_CROP_ID, new ELString(cropKey_));
		map.setKeyValue(GConstants.kG_KEY_STARTED_AT, new ELLong(harvestTime_));
		map.setKeyValue(GConstants.kG_KEY_CROP_EVENT_PROCESSING_FACTOR, new ELInt(eventProcessingTimeFactor_));
		return map;
	}

	public override string getAsJSON()
	{
		return base.getAsJSON() + ",\"crop_id\":\"" + cropKey_ + "\",\"started_at\":" + harvestTime_
			+ ",\"eventProcessingTimeFactor\":" + eventProcessingTimeFactor_ + "}";
	}
}
