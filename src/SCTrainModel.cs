/*
 * Train state persisted as an ELMap: arrival and departure times, a session counter, reward
 * amounts, the count of help used, repair status and start time. It also holds a cars map keyed
 * "0", "1" and "2" whose entries store carType and carColor ints. getMapR writes these and
 * populateModel reads them back, with repair fields written only for the Green Acres reskin
 * configuration. The reward and help setters refresh the inherited unique code from getHashCode,
 * which here returns 0.
 */
using UnityEngine;

public class SCTrainModel : SCHackDetector
{
	private long trainArrivedAt_;

	private long trainDepartedAt_;

	private int trainSessionNum_;

	private int helpUsedOrderCount_;

	private int trainOrderRewardXps_;

	private int trainOrderRewardVouchers_;
    
    private int trainOrderRewardTrainPoints_;

	private long repairingStartTime_;

	private kGTrainRepairModeType trainRepairStatus_;

	private ELMap trainCarsMap_;

	public SCTrainModel()
	{
		trainArrivedAt_ = 0L;
		trainDepartedAt_ = 0L;
		trainSessionNum_ = 0;
		helpUsedOrderCount_ = 0;
		trainOrderRewardXps_ = 0;
		trainOrderRewardVouchers_ = 0;
		trainOrderRewardTrainPoints_ = 0;
		// Starts locked with three empty cars in color 0, so the car lookups answer sc_kNone
		// before any data is loaded.
		trainRepairStatus_ = kGTrainRepairModeType.kgTrainLocked;
		trainCarsMap_ = new ELMap();
		updateTrainCar("0", sc_kTrainCarsType.sc_kNone, sc_kTrainCarsColorType.sc_kCarColor0);
		updateTrainCar("1", sc_kTrainCarsType.sc_kNone, sc_kTrainCarsColorType.sc_kCarColor0);
		updateTrainCar("2", sc_kTrainCarsType.sc_kNone, sc_kTrainCarsColorType.sc_kCarColor0);
	}

	private void Start()
	{
	}

	public kGTrainRepairModeType getTrainRepairStatus()
	{
		return trainRepairStatus_;
	}

	public ELMap getMapR()
	{
		ELMap map = new ELMap();
		ELMap carsMap = (trainCarsMap_ == null) ? new ELMap() : trainCarsMap_;
		map.setKeyValue("cid", new ELString("1"));
		map.setKeyValue("train_cars_map", carsMap);
		map.setKeyValue("session_num", new ELInt(trainSessionNum_));
		map.setKeyValue("arrived_at", new ELLong(trainArrivedAt_));
		map.setKeyValue("departed_at", new ELLong(trainDepartedAt_));
		map.setKeyValue("reward_xps", new ELInt(trainOrderRewardXps_));
		map.setKeyValue("help_used_count", new ELInt(helpUsedOrderCount_));
		map.setKeyValue("reward_vouchers", new ELInt(trainOrderRewardVouchers_));
        map.setKeyValue("reward_train_points", new ELInt(trainOrderRewardTrainPoints_));
		// Repair fields are stored only for the reskin; populateModel reads train_repair_status in
		// both branches, where a missing key reads as -1.
		if (VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
			map.setKeyValue("train_repair_start_time", new ELLong(repairingStartTime_));
			map.setKeyValue("train_repair_status", new ELInt((int)trainRepairStatus_));
		}
		return map;
	}

	public bool populateModel(ELMap aMap)
	{
		// Without a saved cars map, the three cars get default types (animal product, crop and
		// fruit, maker). Otherwise each non-empty key is copied in, replacing that car and leaving
		// any other existing keys.
		ELMap carsMap = (ELMap)aMap.getValueForKey("train_cars_map");
		if (carsMap == null)
		{
			updateTrainCar("0", sc_kTrainCarsType.sc_kAnimalProductCar, sc_kTrainCarsColorType.sc_kCarColor0);
			updateTrainCar("1", sc_kTrainCarsType.sc_kCropFruitCar, sc_kTrainCarsColorType.sc_kCarColor0);
			updateTrainCar("2", sc_kTrainCarsType.sc_kMakerCar, sc_kTrainCarsColorType.sc_kCarColor0);
		}
		else
		{
			ELArray keys = carsMap.getAllKeysN();
			if (keys != null)
			{
				for (int i = 0; i < keys.count(); i++)
				{
					string key = keys.getStringValueAtIndex(i, string.Empty);
					if (key != string.Empty)
					{
						ELObject value = carsMap.getValueForKey(key);
						trainCarsMap_.setKeyValue(key, value);
					}
				}
			}
		}
		// arrived_at is required; session_num falls back to 0, and departed_at is taken as read,
		// even -1.
		trainArrivedAt_ = aMap.getLongLongValueForKey("arrived_at", -1L);
		if (trainArrivedAt_ == -1)
		{
			return false;
		}
		trainSessionNum_ = aMap.getIntValueForKey("session_num", -1);
		if (trainSessionNum_ == -1)
		{
			trainSessionNum_ = 0;
		}
		trainDepartedAt_ = aMap.getLongLongValueForKey("departed_at", -1L);
		// The help count and the three reward values are each required and checked in this order;
		// a failure returns false with the earlier ones already set.
		int intValue = aMap.getIntValueForKey("help_used_count", -1);
		if (intValue == -1)
		{
			return false;
		}
		setHelpUsedOrderCount(intValue);
		intValue = aMap.getIntValueForKey("reward_xps", -1);
		if (intValue == -1)
		{
			return false;
		}
		setTrainOrderRewardXps(intValue);
		intValue = aMap.getIntValueForKey("reward_vouchers", -1);
		if (intValue == -1)
		{
			return false;
		}
		setTrainOrderRewardVouchers(intValue);
		intValue = aMap.getIntValueForKey("reward_train_points", -1);
        if (intValue == -1)
        {
            return false;
        }
        setTrainOrderRewardTrainPoints(intValue);
        
		if (VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
			kGTrainRepairModeType repairStatus = (kGTrainRepairModeType)aMap.getIntValueForKey("train_repair_status", -1);
			// A status of 0 or initial on a train that has arrived becomes called, and the early
			// return skips the repair start time.
			if ((int)repairStatus == 0 || repairStatus == kGTrainRepairModeType.kgTrainInitial)
			{
				if (trainArrivedAt_ > 0)
				{
					setTrainRepairStatus(kGTrainRepairModeType.kgTrainCalled);
					return true;
				}
			}
			// An initial status with no arrival is turned into locked. A start time is kept only
			// when positive; otherwise the previous one stays.
			if (repairStatus == kGTrainRepairModeType.kgTrainInitial)
			{
				repairStatus = kGTrainRepairModeType.kgTrainLocked;
			}
			setTrainRepairStatus(repairStatus);
			long repairStartTime = aMap.getLongValueForKey("train_repair_start_time", -1L);
			if (repairStartTime > 0)
			{
				setTrainRepairStartTime(repairStartTime);
			}
		}
		else
		{
			kGTrainRepairModeType repairStatus = (kGTrainRepairModeType)aMap.getIntValueForKey("train_repair_status", -1);
			if ((int)repairStatus == 0 || repairStatus == kGTrainRepairModeType.kgTrainInitial)
			{
				if (trainArrivedAt_ > 0)
				{
					setTrainRepairStatus(kGTrainRepairModeType.kgTrainCalled);
					return true;
				}
			}
			// Outside the reskin, every status other than the arrived case above ends as locked.
			setTrainRepairStatus(kGTrainRepairModeType.kgTrainLocked);
		}
		return true;
	}

	public ELMap getTrainCarsMap()
	{
		return trainCarsMap_;
	}

	public sc_kTrainCarsType getTrainCarTypeForCarId(string carId)
	{
		if (trainCarsMap_ == null)
		{
			return sc_kTrainCarsType.sc_kNone;
		}
		ELMap carMap = (ELMap)trainCarsMap_.getValueForKey(carId);
		if (carMap == null)
		{
			return sc_kTrainCarsType.sc_kNone;
		}
		int carType = carMap.getIntValueForKey("carType", 0);
		sc_kTrainCarsType result = sc_kTrainCarsType.sc_kNone;
		// 0, 1 and 3 map to themselves and any other stored value to 2, e.g. 5 becomes 2; a
		// missing carType reads as 0.
		result = (sc_kTrainCarsType)((carType == 0) ? 0 : ((carType == 1) ? 1 : ((carType == 3) ? 3 : 2)));
		return result;
	}

	public sc_kTrainCarsColorType getTrainCarColorForCarId(string carId)
	{
		if (trainCarsMap_ == null)
		{
			return sc_kTrainCarsColorType.sc_kCarColor0;
		}
		ELMap carMap = (ELMap)trainCarsMap_.getValueForKey(carId);
		if (carMap == null)
		{
			return sc_kTrainCarsColorType.sc_kCarColor0;
		}
		int carColor = carMap.getIntValueForKey("carColor", 0);
		sc_kTrainCarsColorType result = sc_kTrainCarsColorType.sc_kCarColor0;
		// 0 to 2 map to themselves and anything else to 3, e.g. 7 becomes 3.
		result = (sc_kTrainCarsColorType)((carColor == 0) ? 0 : ((carColor == 1) ? 1 : ((carColor == 2) ? 2 : 3)));
		return result;
	}

	public void updateTrainCar(string carId, sc_kTrainCarsType carType, sc_kTrainCarsColorType carColor)
	{
		if (trainCarsMap_ == null)
		{
			trainCarsMap_ = new ELMap();
		}
		ELMap carMap = new ELMap();
		ELInt typeValue = new ELInt((int)carType);
		ELInt colorValue = new ELInt((int)carColor);
		carMap.setKeyValue("carType", typeValue);
		carMap.setKeyValue("carColor", colorValue);
		// The old entry is dropped and a fresh map written, so each update replaces both type and
		// color.
		trainCarsMap_.deleteValueForKey(carId);
		trainCarsMap_.setKeyValue(carId, carMap);
	}

	public void setTrainArrivedAt(long time)
	{
		trainArrivedAt_ = time;
	}

	public void setTrainRepairStartTime(long time)
	{
		repairingStartTime_ = time;
	}

	public void setTrainRepairStatus(kGTrainRepairModeType status)
	{
		trainRepairStatus_ = status;
	}

	public long getTrainRepairStartTime()
	{
		return repairingStartTime_;
	}

	public void resetCarsMap()
	{
		// Empties the map in place rather than dropping it, so later lookups for any car return
		// sc_kNone and color 0.
		if (!(trainCarsMap_ == null))
		{
			trainCarsMap_.emptyMap();
		}
	}

	public void setTrainDepartedAt(long time)
	{
		trainDepartedAt_ = time;
	}

	public void setTrainOrderRewardXps(int xps)
	{
		trainOrderRewardXps_ = xps;
		setUniqueCode(getHashCode());
	}

	public void setHelpUsedOrderCount(int count)
	{
		helpUsedOrderCount_ = count;
		setUniqueCode(getHashCode());
	}

	public void setTrainOrderRewardVouchers(int vouchers)
	{
		trainOrderRewardVouchers_ = vouchers;
		setUniqueCode(getHashCode());
	}

	public void setTrainOrderRewardTrainPoints(int trainPoints)
	{
		trainOrderRewardTrainPoints_ = trainPoints;
		setUniqueCode(getHashCode());
	}

	public long getTrainArrivedAt()
	{
		return trainArrivedAt_;
	}

	public long getTrainDepartedAt()
	{
		return trainDepartedAt_;
	}

	public int getHelpUsedOrderCount()
	{
		return helpUsedOrderCount_;
	}

	public int getTrainOrderRewardXps()
	{
		return trainOrderRewardXps_;
	}

	public int getTrainOrderRewardVouchers()
	{
		return trainOrderRewardVouchers_;
	}

	public int getTrainOrderRewardTrainPoints()
	{
		return trainOrderRewardTrainPoints_;
	}

	public int getTrainSessionNum()
	{
		return trainSessionNum_;
	}

	public void updateTrainSessionNum()
	{
		// Keeps the counter in 1 to 25000: 24999 becomes 25000, and 25000 wraps to 1.
		trainSessionNum_ = trainSessionNum_ % 25000;
		trainSessionNum_++;
	}

	public int getHashCode()
	{
		return 0;
	}

	public void verifyHack()
	{
	}
    
    public bool isTrainPointsSet()
     {
        // Any non-zero reward counts, negative values included.
        return trainOrderRewardTrainPoints_ != 0;
     }
}
