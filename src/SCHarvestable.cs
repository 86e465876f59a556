/*
 * Tracks when a harvestable grid object started processing and which way it faces. It loads both
 * values from a map in populate, writes them back in getMapR, and reports progress as a clamped
 * percentage of a caller-supplied processing time.
 */
using System;
using UnityEngine;

public class SCHarvestable : SCObject
{
	private long startedAt_;

	private sc_kObjectOrientation orientation_;

	public SCHarvestable()
	{
		this.startedAt_ = 0L;
		SC.Log("SCHarvestable Constructor");
	}

	public SCHarvestable(string clientId, GridPoint loc, string key, sc_kObjectType type) : base(clientId, loc, key, type)
	{
		this.startedAt_ = 0L;
		this.orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
		SC.Log("SCHarvestable Custom Constructor 2");
	}

	public long getHarvestTime()
	{
		return this.startedAt_;
	}

	/// <summary>
	/// Negative times are clamped to 0, the same value populate uses when started_at is missing.
	/// </summary>
	public void setHarvestTime(long time)
	{
		time = ((time >= 0L) ? time : 0L);
		this.startedAt_ = time;
	}

	public override sc_kObjectOrientation getOrientation()
	{
		return this.orientation_;
	}

	public override void setOrientation(sc_kObjectOrientation orientation)
	{
		this.orientation_ = orientation;
	}

	public override bool populate(ELMap aMap)
	{
		bool isPopulated = base.populate(aMap);
		if (!isPopulated)
		{
			return false;
		}
		// A missing started_at reads as -1 and is reset to 0, so the field never holds a negative
		// value after loading.
		this.startedAt_ = aMap.getLongValueForKey("started_at", -1L);
		if (this.startedAt_ == -1L)
		{
			this.startedAt_ = 0L;
		}
		this.orientation_ = (sc_kObjectOrientation)aMap.getIntValueForKey("orientation", -1);
		// A stored None orientation is replaced by FrontLeft, the same default the keyed
		// constructor uses.
		if (this.orientation_ == sc_kObjectOrientation.sc_kObjectOrientationNone)
		{
			this.orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
		}
		return true;
	}

	public float getPercentComplete(int processingTime)
	{
		// Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds, matching
		// startedAt_ as a seconds value.
		long now = DateTime.Now.Ticks / (long)10000000;
		long harvestTime = this.getHarvestTime();
		long elapsed = now - harvestTime;
		long totalTime = (long)processingTime;
		// Integer division truncates before the float conversion: 30 seconds elapsed of 120 gives
		// 100*30/120 = 25, and 121 of 120 gives 100, which Min keeps at 100.
		float a = Mathf.Max((float)(100L * elapsed / totalTime), 0f);
		return Mathf.Min(a, 100f);
	}

	public ELMap getMapR()
	{
		ELMap map = base.getMapR();
		map.setKeyValue("orientation", new ELInt((int)this.orientation_));
		map.setKeyValue("started_at", new ELLong(this.startedAt_));
		return map;
	}
}
