/// <summary>
/// Holds one pet bowl's state, its client id and the id of the habitat it belongs to. populate
/// fails when cid is empty, and it reads state as an int with a default of 1 when the key is
/// missing. getMapR writes the same three keys back. A new bowl starts in the empty state.
/// </summary>
public class SCPetBowl : ELObject
{
		sc_kPetBowlStatus state_ = sc_kPetBowlStatus.sc_kPetBowlStatusEmpty;
		string clientId_;
		string habitatId_;
		
		public SCPetBowl ()
		{
		}

		public bool populate (ELMap aMap)
		{
				clientId_ = aMap.getStringValueForKey ("cid", string.Empty);
				if (clientId_ == string.Empty) {
						return false;
				}
				habitatId_ = aMap.getStringValueForKey ("habitat_id", string.Empty);
				if (clientId_ == string.Empty) {
						return false;
				}
				state_ = (sc_kPetBowlStatus)aMap.getIntValueForKey ("state", 1);
				return true;
		}
		
		public sc_kPetBowlStatus getState ()
		{
				return state_;
		}
		
		public string getClientId ()
		{
				return clientId_;
		}

		public string getHabitatId ()
		{
				return habitatId_;
		}

		public void setState (sc_kPetBowlStatus state)
		{
				state_ = state;
		}
		
		public void setClientId (string cid)
		{
				clientId_ = cid;
		}
		
		public void setHabitatId (string hid)
		{
				habitatId_ = hid;
		}
		
		public ELMap getMapR ()
		{
				ELMap retVal = new ELMap ();
				retVal.setKeyValue ("state", new ELInt ((int)state_));
				retVal.setKeyValue ("cid", new ELString (clientId_));
				retVal.setKeyValue ("habitat_id", new ELString (habitatId_));
				return retVal;
		}
}
