/*
 * Models a placed production building: unlocked slot count, start time of the current operation,
 * creation time, build state, orientation and a timed boost. Fixed facts such as total slots,
 * construction time, boost duration and slot definitions are read from the maker's catalog
 * metadata on each call. Per-instance values come from the constructor for a new building or from
 * populate for a saved one, and getMapR and getAsJSON write the same keys back out. Timer queries
 * compare the stored times with the loader's server time.
 */
using System;


using UnityEngine;



public class SCMaker:SCObject
{

	sc_kObjectOrientation orientation_;

	/// <summary>
	/// Unlocked slots, starting from the catalog value and raised one at a time by addSlot up to
	/// the catalog total.
	/// </summary>
	int available_slots_;
	
	/// <summary>
	/// Server time when the current slot operation started; populate sets 0 when no operations are
	/// pending.
	/// </summary>
	long slotOpStartTime_;
	
	long createdAt_;
	
	/// <summary>
	/// Build state, 1 for new makers and for loaded ones without a saved value.
	/// </summary>
	int state_;

	//Boost up :time
	long boostUpStartTime_;
	
	//Boost up status
	bool isBoostUpOn_;
	
	ELArray makerOutputs_;
	
	ELArray makerOperations_;
	
	string imagePath_;

	Vector2 outputLocation;

	string name;
	
	/// <summary>
	/// A new maker takes its slots, name and output location from the catalog and counts as created
	/// at the current server time.
	/// </summary>
	public SCMaker(string clientId, GridPoint loc, string key, sc_kObjectType type):base(clientId, loc, key, type)
	{

		SCVGMakerProduct vgMaker=(SCVGMakerProduct)getVGObject();
		name = vgMaker.getName();
		available_slots_=vgMaker.getAvailableSlots();
		createdAt_=VGGameLoader.sharedInstance().getServerTime();
		outputLocation = vgMaker.getOutputLocation();
		orientation_=sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
		slotOpStartTime_=0;
		boostUpStartTime_=0;
		isBoostUpOn_=false;
		state_=1;
		imagePath_=string.Empty;
	}
	
	public SCMaker():base()
	{
		imagePath_=string.Empty;
	}
	
	public override bool populate(ELMap aMap)
	{
		// Taken once so every default below uses the same server time.
		long now_=VGGameLoader.sharedInstance().getServerTime();
		bool isPopulated=base.populate(aMap);
		// These metadata fields are read before the populate result is checked, so they are set
		// even when populate fails.
		SCVGMakerProduct vgMaker=(SCVGMakerProduct)getVGObject();
		outputLocation = vgMaker.getOutputLocation();
		name = vgMaker.getName();
		if(isPopulated==false)
		{
			return false;
		}
		
		slotOpStartTime_=aMap.getLongValueForKey("started_at",-1);
		if(slotOpStartTime_==-1)
		{
			// Without a saved start time, a maker that still has operations in the operation
			// manager counts as started now; otherwise 0.
			ELArray operationManager=SCGameState.sharedGameState().getMakerOperationManager().
				getMakerOperations(this.getClientId());
			slotOpStartTime_=(operationManager!=null && operationManager.count()>0)? now_:0;
		}

		createdAt_=aMap.getLongValueForKey("created_at",-1);
		if(createdAt_==-1)
		{
			// A missing creation time is back-dated by the construction time so the building reads
			// as built, e.g. now 5000 and construction 600 give 4400.
			createdAt_=now_-getConstructionTime();
		}
		
		// A missing orientation is read as -1 and cast; a value equal to None becomes front-left.
		orientation_=(sc_kObjectOrientation)aMap.getIntValueForKey("orientation",-1);
		if(orientation_==sc_kObjectOrientation.sc_kObjectOrientationNone)
		{
			orientation_=sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
		}

		available_slots_=aMap.getIntValueForKey("available_slots",-1);
		if(available_slots_==-1)
		{
			available_slots_=vgMaker.getAvailableSlots();
		}

		boostUpStartTime_=aMap.getLongValueForKey("boostUpStartTime", 0);
		isBoostUpOn_=aMap.getBoolValueForKey("isBoostUpON", 0);

		state_=aMap.getIntValueForKey("state", 1);
		
		// True here, since the false case returned earlier.
		return isPopulated;
	}
	public long getStartTime()
	{
		return slotOpStartTime_;
	}

	public long getBoostUpStartTime()
	{
		return boostUpStartTime_;
	}
	
	public bool isBoostUpOn()
	{
		return isBoostUpOn_;
	}
	
	public void setIsBoostUpOn(bool boostUpStatus)
	{
		isBoostUpOn_=boostUpStatus;
	}
	
	public void setStartTime(long slotTime)
	{
		slotOpStartTime_=slotTime;
	}

	public long getBoostUpTimeRequired()
	{
		SCVGMakerProduct vgMaker=(SCVGMakerProduct)getVGObject();
		
		if(vgMaker!=null)
		{
			long totalTime=vgMaker.getBoostUpDuration();
			
			return totalTime;
		}
		return 0;
	}
	
	/// <summary>
	/// Remaining boost is start plus duration minus now, floored at 0, e.g. start 1000, duration
	/// 300: 100 at time 1200 and 0 at 1400.
	/// </summary>
	public long getBoostUpRemainingTime()
	{
		long currentTime=VGGameLoader.sharedInstance().getServerTime();
		long totalTime=getBoostUpTimeRequired();
		
		if((boostUpStartTime_+totalTime)<currentTime)
		{
			return 0;
		}
		
		return ((boostUpStartTime_+totalTime)-currentTime);
	}
	
	/// <summary>
	/// Same difference divided by the catalog duration with no floor, e.g. 150 left of 300 gives
	/// 0.5, and after the boost ends the result is negative.
	/// </summary>
	public float getBoostUpRemainingPercentage()
	{
		long currentTime=VGGameLoader.sharedInstance().getServerTime();
		long totalTime=getBoostUpTimeRequired();
		
		long remainingTime=(boostUpStartTime_+totalTime)-currentTime;

		return (float)remainingTime/(float)totalTime;
	}
	
	public void setBoostUpStartTime(long boostStartUpTime)
	{
		boostUpStartTime_=boostStartUpTime;
	}
	
	public bool isMakerBoosting()
	{
		long remainingBoostupTime=getBoostUpRemainingTime();
		if(remainingBoostupTime>0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The path is resolved once and cached in imagePath_, so the orientation argument never
	/// changes the result.
	/// </summary>
	public string getImagesPath(sc_kObjectOrientation pOrientation)
	{
		if(imagePath_.Equals(string.Empty))
		{
			imagePath_=VGLoadUtil.getResourcePath(getVGObject(),getVGObject().getResourceCheckPath(1));
		}
		return imagePath_;
	}
	
	public int getTotalSlots()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getTotalSlots();
	}

	/// <summary>
	/// Does nothing once available slots reach the catalog total.
	/// </summary>
	public void addSlot()
	{
		if(canAddSlot())
		 available_slots_++;
	
	}

	public bool canAddSlot()
	 {
  		int totalSlots=getTotalSlots();
  		return available_slots_<totalSlots;
 	} 
	
	public int getAvailableSlots()
	{ 
		return available_slots_;
	}
	
	public void setAvailableSlots(int slots)
	{
		available_slots_=slots; 
	}
	
	public int getState()
	{
		return state_;
	}
	
	public void setState(int state)
	{
		state_=state;
	}
	
	public int getConstructionTime()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getConstructionTime();
	}
	
	public int getBoostUpFactor()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getBoostUpFactor();
	}
	
	public int getMakersType()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getMakersType();
	}
	
	public int getTotalStates()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getTotalStates();
	}
	
	public ELArray getSlotsInfo() 
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getSlotsInfo();
	}
	
	public ELArray getOperations()
	{
		SCVGMakerProduct vgmaker=(SCVGMakerProduct)getVGObject();
		return vgmaker.getOperations();
	}

	public override sc_kObjectOrientation getOrientation()
	{
		return orientation_;
	}
	
	public override void setOrientation(sc_kObjectOrientation orientation)
	{
		orientation_=orientation;
	}
	
	/// <summary>
	/// Processing means the operation manager holds at least one operation for this client id.
	/// </summary>
	public bool isMakerProcessing()
	{
		ELArray arr = SCGameState.sharedGameState().getMakerOperationManager().getMakerOperations(getClientId());
		if(arr != null && arr.count()>0)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// The index is shifted by the catalog's initial slot count, so definitions begin after the
	/// free slots, e.g. 2 free slots and index 3 read entry 1; past the end it returns null.
	/// </summary>
	public SCVGSlotsInfo getSlotInfoForIndex(int index)
	{
		SCVGMakerProduct vgobj=(SCVGMakerProduct)getVGObject();
		ELArray arr = vgobj.getSlotsInfo();
		index -= vgobj.getAvailableSlots();
		if(index < arr.count())
		{
			return (SCVGSlotsInfo)arr.getValueAtIndex(index);
		}
		return null;
	}
	
	public long getCreationTime()
	{
		return createdAt_;
	}
	
	public void setCreationTime(long time)
	{
		createdAt_=time;
	}

	public ELMap getMapR()
	{
		// Writes the same keys populate reads, so a saved map loads back into the same state.
		ELMap map=base.getMapR();
		map.setKeyValue("available_slots", new ELInt(available_slots_));
		int orientation=(int)orientation_;
		map.setKeyValue("orientation", new ELInt((int)orientation_));
		map.setKeyValue("started_at", new ELLong(slotOpStartTime_));
		map.setKeyValue("created_at", new ELLong(createdAt_));
		map.setKeyValue("state", new ELInt(state_));
		map.setKeyValue("boostUpStartTime", new ELLong(boostUpStartTime_));
		map.setKeyValue("isBoostUpON", new ELBool(isBoostUpOn_));
		return map;
	}
	
	public override string getAsJSON()
	{
		// The base JSON is left open, and the maker's fields are appended before the object is
		// closed.
		string str=slotOpStartTime_.ToString();
		string strBoostTime=boostUpStartTime_.ToString();

		string tempCreatedStr=createdAt_.ToString();
		// Orientation is written as its number and the boost flag as a JSON boolean, matching the
		// values stored in getMapR.
		string json=base.getAsJSON()+",\"available_slots\":"+
			available_slots_+",\"orientation\":"+(int)orientation_+
				",\"started_at\":"+str+",\"created_at\":"+tempCreatedStr+",\"state\":"+state_+",\"isBoostUpON\":"+(isBoostUpOn()?"true":"false")+",\"boostUpStartTime\":"+strBoostTime
				+"}";
		return json;
	}

	public Vector3 getOutputLocation(){ return outputLocation;}

	public string GetName(){		return name;	}
}
