/// <summary>
/// Keeps the daily login model built from the game-constants map, along with two flags. Loading
/// creates the model only when the map is non-empty, and it then copies the user's double-bonus
/// flag whether or not populate succeeded. The price and bundle-ID getters read from the model, so
/// they need a successful load first.
/// </summary>
public class SCDailyLoginManager : ELObject {

    private bool doubleSpinAwarded_ ;
    private bool isFreeBonusAchieved_;
    private SCDailyLoginModel dailyLoginModel_;

    public SCDailyLoginManager() {    }
		
    public void loadMetaModelFromServerJson() {
        ELMap map = SCGameConstants.sharedGameConstants().getDailyLoginMap();
        if (map != null) {
            loadStarterPackModelFromServer(map);
        }
    }

    private void loadStarterPackModelFromServer(ELMap dailyLoginMap) {
        if (dailyLoginMap != null && dailyLoginMap.count() > 0)
        {
            dailyLoginModel_ = new SCDailyLoginModel();
            bool success = dailyLoginModel_.populate(dailyLoginMap);

            if (!success) {
            }
            // Reached only when the map is non-empty, so an empty map leaves this flag as it was.
            doubleSpinAwarded_ = SCGameState.sharedGameState().getUser().getShowDoubleBonus();
        }
    }

    public bool getIsDoubleSpinAwarded() {
        return doubleSpinAwarded_;
    }

    public void setIsDoubleSpinAwarded(bool isAwarded){
        doubleSpinAwarded_ = isAwarded; 
    }

    public bool GetIsFreeBonusAvailed()
    {
        return isFreeBonusAchieved_;
    }

    public void SetIsFreeBonusAvailed(bool canAvail)
    {
        isFreeBonusAchieved_ = canAvail;
    }

    public float getDailyLoginPkgPrice() {
       return dailyLoginModel_.getPackagePrice();
    }
	
    public string getDoubleOfferBundleId()
    {
        return dailyLoginModel_.getBundleIdForDoubleSpin();
    }

	public string getDailyLoginBundleID()
	{
		return dailyLoginModel_.getPackageBundleId(); 
	}

	public SCDailyLoginModel getDailyLoginModel()
	{
		return dailyLoginModel_;
	}
}
