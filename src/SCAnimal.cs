/// <summary>
/// Models a placed animal that remembers its habitat id and when it was last fed. populate loads
/// both from a saved map and fails without a habitat id, while getMapR and getAsJSON write them
/// back after the base fields. The feed time drives getCurrentstate, which compares elapsed server
/// time with the habitat product's production time, and getStatusTextForCurrentState turns that
/// state into localized text.
/// </summary>
public class SCAnimal:SCObject
{

	private GridPoint position_;
	
	private long lastFeedTime_;
	
	private string habitateCid_;
	
	public SCAnimal()
	{
		lastFeedTime_=0;
	}

	public SCAnimal(string clientId, GridPoint loc, string key, sc_kObjectType type):base(clientId, loc, key, type)
	{
		lastFeedTime_=0;
	}
	
	public SCAnimal(sc_kObjectType type) : base(type)
	{
	}

	/// <summary>
	/// A feed time of 0 means never fed, so hungry; otherwise elapsed server time is compared with
	/// the production time, e.g. fed at 1000 with production time 300 is idle at 1200 and
	/// productive from 1300.
	/// </summary>
	public sc_kAnimalState getCurrentstate(string habitateKey)
	{
		if(lastFeedTime_==0)
		{
			return sc_kAnimalState.sc_kAnimalStateHungry;
		}
		SCVGHabitantProduct pvgObject=(SCVGHabitantProduct)VGObject.getObjectForKey(habitateKey);
		long currentTime=VGGameLoader.sharedInstance().getServerTime();
		int productionTime=(int)(currentTime-lastFeedTime_);
		int totalProductionTime=pvgObject.getProductionTime();
		if(productionTime>=totalProductionTime)
		{
			return sc_kAnimalState.sc_kAnimalStateProductive;
		}

		return sc_kAnimalState.sc_kAnimalStateIdle;
	}
	
	public string getStatusTextForCurrentState(string habitatKey)
	{
		sc_kAnimalState curState=getCurrentstate(habitatKey);
		string stateStr=string.Empty;
		switch (curState)
		{
		case sc_kAnimalState.sc_kAnimalStateIdle:
			stateStr=ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FINISH_NOW);
			break;
		case sc_kAnimalState.sc_kAnimalStateHungry:
			stateStr=ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_HUNGRY);
			break;
		case sc_kAnimalState.sc_kAnimalStateProductive:
			stateStr=ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_READY_TO_COLLECT);
			break;
		}
		return stateStr;
	}
	
	public virtual long getFeedTime()
	{
		return lastFeedTime_;
	}
	
	public string getHabitatId()
	{
		return habitateCid_;
	}

	/// <summary>
	/// With no catalog metadata the type falls back to None, and velocity below falls back to 0.
	/// </summary>
	public virtual sc_kAnimalType getAnimalType()
	{
		SCVGAnimalProduct vgProduct=(SCVGAnimalProduct)getVGObject();
		if(vgProduct==null)
		{
			return sc_kAnimalType.sc_kAnimalTypeNone;
		}
		return (sc_kAnimalType)vgProduct.getAnimalType();
	}
	
	public int getAnimalVelocity()
	{
		SCVGAnimalProduct vgProduct=(SCVGAnimalProduct)getVGObject();
		if(vgProduct==null)
		{
			return 0;
		}
		return vgProduct.getAnimalVelocity();
	}

	private GridPoint getPosition()
	{
		return position_;
	}
	
	public virtual void setFeedTime(long time)
	{
		lastFeedTime_=time;
	}
	
	public void setPosition(GridPoint pPoint)
	{
		position_=pPoint;
	}
	
	public override bool populate(ELMap aMap)
	{
		objectType_=sc_kObjectType.sc_kObjectTypeAnimal;
		if(base.populate(aMap)==false)
		{
			return false;
		}
		
		// An absent or empty habitat_id fails populate after the base fields are already loaded.
		habitateCid_=aMap.getStringValueForKey("habitat_id", string.Empty);
		if(habitateCid_==string.Empty)
		{
			return false;
		}
		
		// A missing feed time is stored as 0, which getCurrentstate reads as hungry.
		lastFeedTime_=aMap.getLongValueForKey("last_feed_time",-1);
		if(lastFeedTime_==-1)
		{
			lastFeedTime_=0;
		}
		
		GridPoint point=getLocation();
		position_=new GridPoint(point.x,point.y);
		return true;
	}
	
	public ELMap getMapR()
	{
		ELMap map=base.getMapR();
		map.setKeyValue("last_feed_time", new ELLong(lastFeedTime_));
		map.setKeyValue("habitat_id", new ELString(habitateCid_));
		return map;
	}
	
	public override string getAsJSON()
	{
		string str=lastFeedTime_.ToString();
		// The base JSON is left open so these fields go in before the closing brace.
		string json=base.getAsJSON()+",\"last_feed_time\":"+str
		+",\"habitat_id\":\""+habitateCid_+"\""+"}";
		return json;
	}

	public string getHabitateCid() {
		return habitateCid_;
	}

	public void setHabitateCid(string habitateCid) {
		this.habitateCid_ = habitateCid;
	}
}
