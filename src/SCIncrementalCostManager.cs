 
 
 
 
 
 
 
 
/*
 * Looks up incremental item costs in a nested map, keyed first by item key, then by the currency
 * type's integer value as text, then by the count as text. One instance is created lazily and
 * shared.
 */
using UnityEngine;


 
 
public class SCIncrementalCostManager : ELObject
 
{
	private ELMap incrementalCostMap ;

	public SCIncrementalCostManager ()
	{
       
	}




	public static SCIncrementalCostManager sharedIncrementalCostManager(bool createInstanceIfNull = true) 
	{
		// With createInstanceIfNull false and no instance yet, null is returned.
		if ((shared_instance == null) && (createInstanceIfNull) ) 
		{
			shared_instance = new SCIncrementalCostManager ();

		}
		return (shared_instance);
	}

    public int getIncrementalCostForItemAndId(kGPremiumItemType currencyType, string key, int count)
    {
        int cost = 0;
        
        if(incrementalCostMap != null)
        {
            ELMap inCostThisMap = (ELMap)(incrementalCostMap.getValueForKey(key));

            if(inCostThisMap != null)
            {

                ELMap inCostMapPreminumType  = (ELMap)(inCostThisMap.getValueForKey((((int) currencyType)).ToString()));

                if(inCostMapPreminumType != null)
                {

                    cost = inCostMapPreminumType.getIntValueForKey(count.ToString(),0);
                    
                    // Falls back to the previous count's cost when this count has none. With
                    // "1":10 and "2":20, count 3 costs 20 and count 4 costs 0. Missing map levels
                    // also give 0.
                    int costAtOneLowerLevel = inCostMapPreminumType.getIntValueForKey((count - 1).ToString(),0);
                    if (cost ==0 && costAtOneLowerLevel>0)
                    {
                        cost =costAtOneLowerLevel;
                    }
                    
                    
                }

            }
        }

        return cost;
    }
    
    
    
    
    
    
	private static SCIncrementalCostManager shared_instance = null;
	
  

}
