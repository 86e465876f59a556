/// <summary>
/// Reward read from a map: gem, coin and four colored ticket counts from fixed keys, a reward code,
/// and a description taken from the "des" submap under "des_" plus the language code (e.g. "en"
/// gives "des_en"). populate reports success only when the map is present and both code and
/// localized description are non-empty. Counts are assigned even when it then returns false.
/// </summary>
public class SCUserRewardModel : SCHackDetector
{
	private int gemsCount;

	private int coinsCount;

	private string rewardCode;

	private string description;
    
	private int redTicketCount;
    
	private int blueTicketCount;
   
	private int greenTicketCount;
    
	private int yellowTicketCount;

	public SCUserRewardModel()
	{
		gemsCount = 0;
		coinsCount = 0;
		rewardCode = string.Empty;
		description = string.Empty;
		redTicketCount = 0;
		blueTicketCount = 0;
		greenTicketCount = 0;
		yellowTicketCount = 0;
	}

	public bool populate(ELMap pMap, string langCode)
	{
		bool result = false;
		if (pMap != null)
		{
			result = true;
			gemsCount = pMap.getIntValueForKey("2_1_1");
			coinsCount = pMap.getIntValueForKey("2_2_1");
			redTicketCount = pMap.getIntValueForKey("2_11_1");
			blueTicketCount = pMap.getIntValueForKey("2_11_3");
			greenTicketCount = pMap.getIntValueForKey("2_11_2");
			yellowTicketCount = pMap.getIntValueForKey("2_11_4");
			rewardCode = pMap.getStringValueForKey("code", string.Empty);
			ELMap descriptionMap = (ELMap)pMap.getValueForKey("des");
			// A missing des submap leaves the description as before (empty on a new model), which
			// makes populate fail.
			if (descriptionMap != null)
			{
				description = descriptionMap.getStringValueForKey("des_" + langCode, string.Empty);
			}
			if (rewardCode.Equals(string.Empty) || description.Equals(string.Empty))
			{
				result = false;
			}
		}
		return result;
	}

	public int getGemCount()
	{
		return gemsCount;
	}

	public int getCoinCount()
	{
		return coinsCount;
	}

	public string getRewardCode()
	{
		return rewardCode;
	}

	public string getDescription()
	{
		return description;
	}
    
	public int getRedTicketCount() {
		return redTicketCount;
	}	
    
	public int getBlueTicketCount() {
		return blueTicketCount;
	}	
    
	public int getGreenTicketCount() {
		return greenTicketCount;
	}	
    
	public int getYellowTicketCount() {
		return yellowTicketCount;
	}
}
