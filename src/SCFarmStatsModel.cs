/// <summary>
/// Holds five farm statistics counters that populate reads from a map and plain getters expose.
/// </summary>
public class SCFarmStatsModel : ELObject 
{
	private int most_truck_deliveries_;
	private int most_player_visits_;
	private int max_shop_revenue_;
	private int follow_count_;
	private int likes_count_;

	public SCFarmStatsModel ()
	{
	}

	public bool populate(ELMap aMap)
	{
		// Each key is read with -1 as the missing marker and then replaced by 0, so an absent key
		// and a stored -1 both read as 0; populate returns true in every case.
		most_truck_deliveries_ = aMap.getIntValueForKey("most_truck_deliveries", -1);
		if(most_truck_deliveries_ == -1)
		{
			most_truck_deliveries_ = 0;
		}
		most_player_visits_ = aMap.getIntValueForKey("most_player_visits", -1);
		if(most_player_visits_ == -1)
		{
			most_player_visits_ = 0;
		}
		max_shop_revenue_ = aMap.getIntValueForKey("max_shop_revenue", -1);
		if(max_shop_revenue_ == -1)
		{
			max_shop_revenue_ = 0;
		}
		follow_count_ = aMap.getIntValueForKey("follow_count", -1);
		if(follow_count_ == -1)
		{
			follow_count_ = 0;
		}
		likes_count_ = aMap.getIntValueForKey("likes_count", -1);
		if(likes_count_ == -1)
		{
			likes_count_ = 0;
		}

		return true;
	}

	public int getMostTruckDeliveries()
	{
		return most_truck_deliveries_;
	}
	public int getMostPlayerVisits()
	{
		return most_player_visits_;
	}
	public int getMaxShopRevenue()
	{
		return max_shop_revenue_;
	}
	public int getFollowCount()
	{
		return follow_count_;
	}
	public int getLikesCount()
	{
		return likes_count_;
	}
}
