/*
 * Tracks one quest's progress: stage, count, status, start time and, for timed quests, a map from
 * minute offsets to the counts added in each minute. populate rebuilds this state from a saved
 * map, then re-derives the timer settings from the quest item looked up by meta id, since those
 * are not saved. getMapR and getAsJSON write the state back out. incrementCount adds progress to
 * the current minute's slot, and updateTimeSlotMap, once a full window has passed, drops slots
 * that have aged out and moves the window forward. updateStageNum, updateStatus, incrementCount
 * and updateTimeSlotMap queue the object with the delta manager.
 */
using UnityEngine;
using System.Linq;

public class SCQuestModel: ELObject {

	int count_ = 0;
	/// <summary>
	/// Holds sc_kQuestStatus values as plain ints.
	/// </summary>
	int status_;
	string clientId_;
	bool isTimeBased;
	/// <summary>
	/// Server time in seconds; elapsed time is divided by 60 to get minutes.
	/// </summary>
	long startedAt_;
	/// <summary>
	/// Timer length in minutes, forced to 0 for quests that are not time-based.
	/// </summary>
	int completionTime = 0;

	/// <summary>
	/// Keys are minute offsets from startedAt_ and values are the counts added in that minute; it
	/// stays null unless the quest is time-based.
	/// </summary>
	ELMapI timeSlotsMap = null;
	sc_kQuestStage stage_;
	string quest_meta_id_;

	public SCQuestModel() {
		 timeSlotsMap = null;
	}

	/// <summary>
	/// Starts a fresh quest at stage 1 with status 1 and the timer running from now.
	/// </summary>
	public SCQuestModel(string metaId) {

		count_ = 0;
		clientId_ = metaId;
		timeSlotsMap = null;

		quest_meta_id_ = metaId;
		stage_ = sc_kQuestStage.sc_kQuestStage1;
		status_ = 1;
		startedAt_ = VGGameLoader.sharedInstance().getServerTime();

		setTimeBasedAttributes();
		if (isTimeBased) timeSlotsMap = new ELMapI();
	}

	/// <summary>
	/// Returns false when the cid, meta id or status is missing or the timer settings are
	/// inconsistent; fields set before that point stay changed.
	/// </summary>
	public bool populate(ELMap map) {

		// cid
		clientId_ = map.getStringValueForKey(GConstants.kG_KEY_CLIENT_ID, GConstants.kG_DEFAULT_STRING_VAL);
		if (clientId_ == GConstants.kG_DEFAULT_STRING_VAL) return false;

		// meta_id
		quest_meta_id_ = map.getStringValueForKey(GConstants.kG_KEY_META_ID, GConstants.kG_DEFAULT_STRING_VAL);
		if (quest_meta_id_ == GConstants.kG_DEFAULT_STRING_VAL) return false;

		// stage
		int stage = (int)map.getIntValueForKey(GConstants.kG_KEY_STAGE, 0);
		// A missing stage reads as 0 and is treated as the first stage.
		if (stage == 0) stage = 1;
		setStage((sc_kQuestStage)stage);

		// count
		int count = (int)map.getIntValueForKey(GConstants.KG_KEY_COUNT, GConstants.kG_DEFAULT_INT_VAL);
		if (count == GConstants.kG_DEFAULT_INT_VAL) count = 0;
		setCount(count);

		// status
		status_ = (int)map.getIntValueForKey(GConstants.KG_KEY_STATUS, GConstants.kG_DEFAULT_INT_VAL);
		if (status_ == GConstants.kG_DEFAULT_INT_VAL) return false;

		// since I am not storing the time and slots info into the database. I need get it again from the questsInfo
		if (!setTimeBasedAttributes()) return false;

		// startedAt
		startedAt_ = 0;
		if (isTimeBased) {
			startedAt_ = (int)map.getIntValueForKey(GConstants.kG_KEY_STARTED_AT, GConstants.kG_DEFAULT_INT_VAL);
			// A missing start time restarts the timer from the current server time.
			if (startedAt_ == GConstants.kG_DEFAULT_INT_VAL) startedAt_ = VGGameLoader.sharedInstance().getServerTime();

			// timeSlotsMap
			ELArray timeSlotsArray = (ELArray)map.getValueForKey(GConstants.kG_KEY_TIME_SLOTS);
			bool emptyArray = true;
			// A save without a slot array gives an empty slot map.
			emptyArray  =populateSlotMapFromServerArray(timeSlotsArray);
			if (!emptyArray) timeSlotsMap = new ELMapI();
		}
		return true;
	}

	/// <summary>
	/// Reads the quest item for the meta id and the current stage's timer. A timed item needs a
	/// positive timer, so a timer of 30 gives isTimeBased true and completionTime 30, while 0
	/// clears the flag and returns false. For an untimed item, any non-zero timer is reported as an
	/// error and the timer is set to 0. A missing item counts as untimed and succeeds.
	/// </summary>
	public bool setTimeBasedAttributes() {
		bool valueError = false;
		SCVGQuestItem questItem = (SCVGQuestItem)VGObject.getObjectForKey(quest_meta_id_);

		int timerMins = 0;
		bool timeBased = false;
		if (questItem != null) {
			timerMins = questItem.getTimerMinutes((int)stage_);
			timeBased = questItem.isTimeBased();
		}
		if (timeBased) {
			valueError = (timerMins <= 0);
			timeBased = !valueError;
		}
		else {
			valueError = (timerMins != 0);
			timerMins = 0;
		}

		isTimeBased = timeBased;
		completionTime = timerMins;
		return !valueError;
	}


	/// <summary>
	/// Builds the {key, value} list that populateSlotMapFromServerArray reads back. Returns null
	/// for a missing or empty map, so getMapR leaves out time_slots.
	/// </summary>
	public ELArray generateArrayFromSlotMapR() {

		if (timeSlotsMap != null) {

			ELArray array = new ELArray();
			ELArray keysArray = timeSlotsMap.getAllKeysN();
			int keysCount = 0;
			if (keysArray != null) keysCount = (int)keysArray.count();

			for (int i = 0; i < keysCount; ++i) {
				int key = keysArray.getIntValueAtIndex(i, -1);
				if (key != -1) {
					int value = timeSlotsMap.getIntValueForKey(key, 0);
					ELMap map = new ELMap();
					map.setKeyValue("value", new ELInt(value));
					map.setKeyValue("key", new ELInt(key));
					array.addValue(map);
				}
			}
			if (array.count() <= 0) array = null;
			return array;
		}
		return null;
	}

	/// <summary>
	/// Replaces any existing slot map. Entries without a key are skipped and a missing value is
	/// stored as 0; the result tells whether an array was given at all.
	/// </summary>
	public bool populateSlotMapFromServerArray(ELArray serverArray) {

		if (serverArray != null) {
			// create a dictionary again with the Values
			timeSlotsMap = new ELMapI();
			int count = serverArray.count();
			for (int i = 0; i < count; ++i) {
				ELMap m = (ELMap)serverArray.getValueAtIndex(i);
				if (m != null) {
					int key = m.getIntValueForKey("key", -1);
					int value = m.getIntValueForKey("value", 0);
					if (key != -1) timeSlotsMap.setKeyValue(key, new ELInt(value));
				}
			}
			return true;
		}
		return false;
	}

	public int getCount() {
		return count_;
	}

	public int getStatus() {
		return status_;
	}

	/// <summary>
	/// Unlike getAsJSON, this also includes started_at and the slot list.
	/// </summary>
	public ELMap getMapR() {
		
		verifyHack();

		ELMap map = new ELMap();
		map.setKeyValue("stage", new ELInt((int)stage_));
		map.setKeyValue("count", new ELInt(count_));
		map.setKeyValue("status", new ELInt(status_));
		map.setKeyValue("started_at", new ELLong(startedAt_));
		map.setKeyValue("cid", new ELString(clientId_));
		map.setKeyValue("meta_id", new ELString(quest_meta_id_));
		
		ELArray array = generateArrayFromSlotMapR();
		if (array != null) map.setKeyValue("time_slots", array);
		
		return map;
	}

	/// <summary>
	/// Leaves out started_at and time_slots.
	/// </summary>
	public string getAsJSON() {

		string json = "{" + "\"cid\":" + "\"" + clientId_ + "\"" 
			+ ",\"meta_id\":" + "\"" + quest_meta_id_ + "\"" 
			+ ",\"stage\":" + (int)stage_
			+ ",\"count\":" + count_
			+ ",\"status\":" + status_ 
			+ "}";
		return json;
	}

	public string getMetaId() {
		return quest_meta_id_;
	}

	public string getClientId() {
		return clientId_;
	}

	public void updateStageNum() {

		int stageNumInt = (int)stage_;
		stageNumInt += 1;
		
		// Stages past QUEST_TOTAL_STAGES wrap to 0; with a total of 3, stage 3 becomes 0.
		sc_kQuestStage nextStage = (sc_kQuestStage)((stageNumInt <= Constants.QUEST_TOTAL_STAGES) ? stageNumInt : 0);
		setStage(nextStage);
		SCDeltaManager.sharedDeltaManager(true).addObject(this, sc_kObjectType.sc_kObjectTypeQuest);
	}

	public bool isTimeBasedQuest() {
		return isTimeBased;
	}

	/// <summary>
	/// Needs a non-null slot map. Finished quests are left unchanged.
	/// </summary>
	public void updateTimeSlotMap() {
		if (status_ == (int)sc_kQuestStatus.sc_kQuestStatusFinished) return;

		long currentTime = VGGameLoader.sharedInstance().getServerTime();

		long elapsedTime = currentTime - startedAt_;

		int elapsedMins = (int)elapsedTime / 60;

		// Nothing changes until a whole window of completionTime minutes has passed.
		if (elapsedMins >= completionTime) {

			// This is the number of minutes past the end of the window. Slots at or below it have
			// aged out, and their counts are taken away from the total.
			int remainingTime = elapsedMins - completionTime;
			int totalCount = 0;
			int initialStartNextTime = -1;
			ELArray keysArray = timeSlotsMap.getAllKeysN();
			int keysCount = 0;
			if (keysArray != null)
			keysCount = (int)keysArray.count();

			// Keys are handled in the order getAllKeysN returns them, and the loop stops at the
			// first key that is still inside the window. Example: completionTime 30, 35 minutes
			// elapsed gives remainingTime 5; slots {2:1, 4:2, 10:3} with count 6 lose keys 2 and
			// 4, leaving count 3 and a next key of 10.
			for (int i = 0; i < keysCount; ++i) {
				int key = keysArray.getIntValueAtIndex(i, -1);
				if (key != -1 && key <= remainingTime) {

					int val = timeSlotsMap.getIntValueForKey(key, 0);
					totalCount += val;
					timeSlotsMap.deleteValueForKey(key);

                }
                else if (key != -1) {
					initialStartNextTime = key;
					break;
				}
			}

			setCount(count_ - totalCount);

			// The quest completes once the count is used up or no slots remain, and both are
			// cleared.
			if (count_ <= 0 || timeSlotsMap.count() <= 0) {
				setCount(0);
				timeSlotsMap.emptyMap();
				status_ = (int)sc_kQuestStatus.sc_kQuestStatusCompleted;
			}
			else if (initialStartNextTime != -1) {
				// Moves the start forward to the first remaining slot; in the example, 10 minutes,
				// or 600 seconds.
				startedAt_ = startedAt_ + initialStartNextTime * 60;

				ELArray nArray = timeSlotsMap.getAllKeysN();
				int nKeyCount = (int)nArray.count();
				for (int i = 0; i < nKeyCount; ++i) {
					int nkey = nArray.getIntValueAtIndex(i, -1);
					if (nkey != -1) {
						int val = timeSlotsMap.getIntValueForKey(nkey, 0);
						ELInt introddata = new ELInt(val);
						// Shifts each key down by the same amount so slot 10 becomes 0; the shift
						// is always positive because key 0 never survives.
						int newKey = nkey - initialStartNextTime;
						timeSlotsMap.setKeyValue(newKey, introddata);
						timeSlotsMap.deleteValueForKey(nkey);
					}
				}
			}
			SCDeltaManager.sharedDeltaManager(true).addObject(this, sc_kObjectType.sc_kObjectTypeQuest);
		}
	}
	public sc_kQuestStage getStage() {
		return stage_;
	}

	public long getRemainingTime() {
		long currentTime = VGGameLoader.sharedInstance().getServerTime();
		long elapsedTime = currentTime - startedAt_;



		// Returns seconds; completionTime 30 with 1000 seconds elapsed gives 1800 - 1000 = 800,
		// and values below zero become 0.
		long remainingTime = completionTime * 60 - elapsedTime;
	     remainingTime = remainingTime >= 0 ? remainingTime : 0;

		return remainingTime;
	}

	public long getQuestStartTime() {
		return startedAt_;
	}

	/// <summary>
	/// Needs a non-null slot map. Clears all progress and restarts the timer from now.
	/// </summary>
	public void initiateQuestProgress() {
		setCount(0);
		timeSlotsMap.emptyMap();
		startedAt_ = VGGameLoader.sharedInstance().getServerTime();
	}

	/// <summary>
	/// Available gives 0, claimed gives 3 and finished gives the stage number; any other status
	/// gives stage minus one, since the current stage is still in progress.
	/// </summary>
	public int getCompletedStagesCount() {
		int completedCount = (int)stage_;
		if (status_ == (int)sc_kQuestStatus.sc_kQuestStatusAvailable) completedCount = 0;
		else if (status_ == (int)sc_kQuestStatus.sc_kQuestStatusClaimed) completedCount = 3;
		else if (status_ != (int)sc_kQuestStatus.sc_kQuestStatusFinished) completedCount -= 1;
		return completedCount;
	}

	public long getQuestCompletionTime() {
		return completionTime;
	}

	public void setCount(int count) {
		verifyHack();
		count_ = count;
	}


	public void setStage(sc_kQuestStage stage) {
		verifyHack();
		stage_ = stage;
	}

	public void updateStatus(sc_kQuestStatus status) {
		status_ = (int)status;
		SCDeltaManager.sharedDeltaManager(true).addObject(this, sc_kObjectType.sc_kObjectTypeQuest);
	}

	public void incrementCount(int incrementValue, bool shouldReset = false) {

		if (isTimeBased) {
			// check the slot and update
			long currentTime = VGGameLoader.sharedInstance().getServerTime();
			long elapsedTime = currentTime - startedAt_;
			int timeSlot = 0;
			// Once the window is over, increments go into its last slot; with completionTime 30
			// and 45 minutes elapsed, they go into slot 29.
			int elapsedMins = (int)elapsedTime / 60;
			if (elapsedMins < completionTime) {
				timeSlot = elapsedMins;
			}
			else {
				timeSlot = completionTime - 1;
			}
           
            int timeSlotValue = timeSlotsMap.getIntValueForKey(timeSlot, 0);

            timeSlotValue += incrementValue;

			// A reset zeroes both this slot and the overall count.
			if (shouldReset) {
				timeSlotValue = 0;
			}

			ELInt introddata = new ELInt(timeSlotValue);
			timeSlotsMap.setKeyValue(timeSlot, introddata);
		}

		setCount(count_ + incrementValue);
		if (shouldReset) {
			setCount(0);
		}
		SCDeltaManager.sharedDeltaManager(true).addObject(this, sc_kObjectType.sc_kObjectTypeQuest);
	}

	public int getHashCode() {
		int stageInt = (int)stage_;
		string hashString = count_.ToString() + stageInt.ToString();
		// Returns -1 whatever the state.
		return -1;
	}

	/// <summary>
	/// The body is empty, so the calls from setCount, setStage and getMapR have no effect.
	/// </summary>
	public void verifyHack() {
	}
}
