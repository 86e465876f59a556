/*
 * Schedules the game's local notifications through SCLocalNotification from one shared instance.
 * scheduleLongDurationNotifications posts a seven-day return reminder, then at most one
 * notification each for crops, makers and animals, each computed from the current farm state and
 * given a fixed id. unscheduleAllNotifications clears notifications and cancels by those same ids.
 * Each notification fires at its model's current time plus its waiting time.
 */
using UnityEngine;
using System;

public class SCNotificationManager : ELObject
{
    /// <summary>
    /// One fixed id per category, so each category can be cancelled by id without keeping its
    /// model.
    /// </summary>
    const int _7DaysNotificationId = 7777;
    const int MakersNotificationId = 1111;
    const int AnimalNotificationId = 2222;
    const int CropsNotificationId = 3333;
    int PER_TIMEFRAME_NOTIFICATIONS_LIMIT;
    
    // Database operation related
    int notificationId_;
    ELMap notificationsMap_;
    ELMap notificationsPerDaySlotsMap_;
    ELMap notificationsPerTimeFrameSlotsMap_;
    
    // Temp related
    ELArray tempAddNotificationsArray_;
    ELArray tempDeleteNotificationsArray_;
    
    /// <summary>
    /// Created lazily by sharedNotificationManager; the constructor is public, so other instances
    /// can still be made.
    /// </summary>
    private static SCNotificationManager instance_ = null;
    
    public SCNotificationManager()
    {
        notificationsMap_ = new ELMap();
        tempAddNotificationsArray_ = new ELArray();
        tempDeleteNotificationsArray_ = new ELArray();
        PER_TIMEFRAME_NOTIFICATIONS_LIMIT = 2;
        notificationsPerTimeFrameSlotsMap_ = null;
    }

    /// <summary>
    /// With false, returns null until some earlier call has created the instance.
    /// </summary>
    public static SCNotificationManager sharedNotificationManager(bool createInstanceIfNull = true)
    {
        if(createInstanceIfNull && instance_ == null)
        {
            instance_ = new SCNotificationManager();
        }
        return instance_;
    }

    bool loadNotificationsFromDb()
    {
        return true;
    }

    void deleteNotificationsFromDb(string notId)
    {

    }

    void clearUnusedNotificationSlots()
    {
    }

    void validateDatabaseNotifications()
    {
    }

    int getVoidNotificationBoundaryTime()
    {
        if(VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            return 260;
        }
        return 3060;
    }

    /// <summary>
    /// Increments, wraps into 0..2998 and saves the value under localNotificationId in PlayerPrefs.
    /// Example: from 2998 the id becomes 2999 % 2999 = 0.
    /// </summary>
    int generateNotificationId()
    {
        notificationId_++;
        notificationId_ %= 2999;
        PlayerPrefs.SetInt("localNotificationId", notificationId_);

        return notificationId_;
    }

    void addNotification(SCNotificationModel notification)
    {

    }

    void scheduleNotification(SCNotificationModel notification)
    {

        SC.Log("Scheduled For: " + notification.getCurrentTime() + notification.getWaitingTime());
        // Fire time is current time plus waiting time; the other arguments pass the product name
        // as title, the message, a fixed colour, three flags and the icon name.
        SCLocalNotification.SendNotification(notification.getNotificationId(), notification.getCurrentTime() + notification.getWaitingTime(),
            Application.productName, notification.getMessage(), new Color32(0xff, 0x44, 0x44, 0xff), true, true, true, "app_icon");
    }

    void unScheduleNotification(SCNotificationModel notification)
    {
        SCLocalNotification.CancelNotification(notification.getNotificationId());
    }

    void unScheduleLongDurationNotifications()
    {
    }
    
    public void scheduleLongDurationNotifications()
    {
        // Waiting time is 7 * 24 * 60 * 60 = 604800, the number of seconds in seven days, with the
        // seven-day id.
        SCNotificationModel _7daysNotificationModel = new SCNotificationModel (String.Empty ,
                                                                               ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NOTIFICATION_COME_BACK_AND_PLAY),
                                                                               7 * 24 * 60 * 60, 0, 0, _7DaysNotificationId, sc_kObjectType.sc_kObjectTypeNone);
        
        scheduleNotification(_7daysNotificationModel);
        
        // Each of these schedules nothing when there is no pending work.
        showCropNotification ();
        showMakerNotifications ();
        showAnimalNotifications ();
    }

    public void unscheduleAllNotifications()
    {
        // clear local notifications
        SCLocalNotification.ClearNotifications();
        
        // The four fixed ids are also cancelled one by one after the clear.
        SCLocalNotification.CancelNotification(_7DaysNotificationId);
        SCLocalNotification.CancelNotification(AnimalNotificationId);
        SCLocalNotification.CancelNotification (CropsNotificationId);
        SCLocalNotification.CancelNotification (MakersNotificationId);
    }

    void showCropNotification()
    {
        SC.Log ("prinotro. show crop notifications");
        SCFarm currentFarm = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm();
        // A missing farm or patch list gives a count of 0, so no crop notification is scheduled.
        ELArray patchesArray = currentFarm != null ? currentFarm.getPatches() : null;
        int count = patchesArray != null ? patchesArray.count() : 0;
        long maxRemainingTime = 0;
        for(int i = 0; i < count; i++)
        {
            SCPllowPatch patch = (SCPllowPatch)patchesArray.getValueAtIndex(i);
            sc_kPatchState state = patch.getCurrentstate();
            string cropKey = patch.getCropKey();
            // Empty patches are skipped; for the others remaining time is processing time minus
            // the time since getHarvestTime, e.g. 600 - (10500 - 10200) = 300.
            if(state != sc_kPatchState.sc_kPatchStateEmpty)
            {
                long processingTime = patch.getCropProduct().getProcessingTime();
                long elapsedTime = VGGameLoader.sharedInstance().getServerTime() - patch.getHarvestTime();
                long remainingTime = processingTime - elapsedTime;
                if(remainingTime > maxRemainingTime)
                {
                    maxRemainingTime = remainingTime;
                }
                for(int j = i + 1; j < count - 1; j++)
                {
                    SCPllowPatch otherPatch = (SCPllowPatch)patchesArray.getValueAtIndex(j);
                    if(otherPatch.getCurrentstate() != sc_kPatchState.sc_kPatchStateEmpty)
                    {
                        long otherProcessingTime = otherPatch.getCropProduct().getProcessingTime();
                        long otherElapsedTime = VGGameLoader.sharedInstance().getServerTime() - otherPatch.getHarvestTime();
                        long otherRemainingTime = otherProcessingTime - otherElapsedTime;
                        maxRemainingTime = Math.Max(maxRemainingTime, Math.Max(remainingTime, otherRemainingTime));
                    }
                }
            }
        }

        // Only a positive maximum schedules, so if every growing patch is past its time nothing is
        // sent; the single notification uses the latest finishing time found.
        if(maxRemainingTime > 0)
        {
            SCNotificationModel cropNotificationModel = new SCNotificationModel (string.Empty, "Crop " + ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NOTIFICATION_READY_FOR_HARVEST),
                                                                                 maxRemainingTime, 0, 0, CropsNotificationId, sc_kObjectType.sc_kObjectTypePatch);
            sharedNotificationManager(true).scheduleNotification(cropNotificationModel);
        }
    }

    void showAnimalNotifications()
    {
        SCUIHabitant habitant = null;
        habitant = SCGameState.sharedGameState(true).getFarmManager().getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeCow);
        // Only the cow habitant is checked, and only a positive production time schedules, used
        // directly as the delay.
        if (habitant != null && habitant.getProductionTime()>0) {
            int timeToProduce = habitant.getProductionTime();
            string temp = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NOTIFICATION_ANIMALS_MISSING);
            SCNotificationModel animalNotificationModel = new SCNotificationModel (string.Empty , temp, timeToProduce, 0, 0, AnimalNotificationId, sc_kObjectType.sc_kObjectTypeAnimal);
            sharedNotificationManager(true).scheduleNotification(animalNotificationModel);
        }
    }

    void showDailyLoginNotification()
    {
    }

    void showMakerNotifications()
    {
        SCFarm currentFarm = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm();
        SCMainController mainController = SCMainController.sharedMainController(true);
        ELArray makersArray = currentFarm != null? currentFarm.getMakersR() : null;
        // No farm or no makers means no maker notification.
        if(makersArray == null || makersArray.count() == 0)
        {
            return;
        }
        SC.Log("add notifications for makers.");
        for(int count = makersArray.count(), i = 0; i<count; i++)
        {
            SCMaker maker = (SCMaker)makersArray.getValueAtIndex(i);
            SCUIMaker makerObject =  (SCUIMaker)mainController.getGridController().getUIObjectAtModelPoint(maker.getLocation());
            // A maker without a UI object ends the whole method, so makers after it are not
            // checked.
            if(makerObject == null)
            {
                return;
            }
            ELArray makerOperations = makerObject.getMakerOperations();
            if (makerOperations != null && makerOperations.count () > 0) {
                SC.Log("Operation is making");
                // Index 0 is the operation at the head of the queue; its time is processing time
                // divided by the boost factor in integer division, e.g. 600 / 2 = 300, counted
                // from the maker object's start time.
                SCMakerOperationModel operationModel = (SCMakerOperationModel)makerOperations.getValueAtIndex(0);
                SCVGOperationProduct product = (SCVGOperationProduct)VGObject.getObjectForKey(operationModel.getMetaId());
                long   startTime = makerObject.getStartTime();
                int processingTime = product.getProcessingTime()/operationModel.getBoostUpFactor();
                int remainingTime = SCUtil.getRemainingTime(startTime, processingTime);
                if (remainingTime > 0 ) {
                    SCNotificationModel makerNotificationModel = new SCNotificationModel (string.Empty, product.getName() + " " + ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NOTIFICATION_IS_READY_TEXT),
                                                                                          remainingTime, 0, 0, MakersNotificationId, sc_kObjectType.sc_kObjectTypeMaker);
                    sharedNotificationManager(true).scheduleNotification(makerNotificationModel);
                    // Stops at the first maker with time left, so at most one maker notification
                    // is sent.
                    break;
                }
            }
        }
    }

    void showTreenNotifications()
    {
    }

    void manageNotificationsWithPriority()
    {
    }

    void trimExtraNotificationsRecursively(ELArray notificationsArray)
    {
    }

    int getDayFromDate(string dateString)
    {
        return -1;
    }

    int getHourFromDate(string dateString)
    {
        return -1;
    }

    void adjustNotificationWithTimeWindow(SCNotificationModel notification)
    {
    }

    bool checkIsNotificationInTimeWindow(SCNotificationModel notification)
    {
        return true;
    }

    bool checkHasNotificationsTimeFrameCountSlotAvailable(SCNotificationModel notification)
    {
        return true;
    }

    void incrementNotificationSlotCount(SCNotificationModel notification)
    {
    }

    void decrementNotificationSlotCount(SCNotificationModel notification)
    {
    }

    bool checkIsValidNotification(SCNotificationModel notification)
    {
        return true;
    }

    void deleteNotification(int notificationId)
    {
    }

    void deleteNotificationWithOperationId(string operationId, int remainingTime)
    {
    }
    void onDeltaPostSuccess()
    {
    }

    void resetDBData()
    {

    }

    void addNotificationToTempArray(SCNotificationModel notification)
    {
        tempAddNotificationsArray_.addValue(notification);
        // Keyed by the id turned into a string, so a second notification with the same id replaces
        // the map entry while the temp array keeps both.
        notificationsMap_.setKeyValue(notification.getNotificationId()+"", notification);
    }

    void deleteNotificationFromTempArray(SCNotificationModel notification)
    {

    }

}
