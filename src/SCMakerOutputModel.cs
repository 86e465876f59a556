/// <summary>
/// Holds one maker output entry: client id, meta id, maker id and count. populate reads the four
/// keys through shared constant names and defaults, and getMapR writes them back under the same
/// constants. getAsJSON builds the same record as JSON text by hand.
/// </summary>
public class SCMakerOutputModel : ELObject
{
		private string clientId_;
		private string metaId_;
		private string makerId_;
		private int count_;

		public SCMakerOutputModel ()
		{
		clientId_ = string.Empty;
		count_ = 0;
		makerId_ = string.Empty;
		metaId_ = string.Empty;
		}

		/// <summary>
		/// Checks cid, count, maker id and meta id in that order and stops at the first value equal
		/// to its default. Fields read before that point keep their new values. A real count equal
		/// to the default int value is treated as missing.
		/// </summary>
		public bool populate (ELMap aMap)
		{
		clientId_ = aMap.getStringValueForKey (GConstants.kG_KEY_CLIENT_ID, GConstants.kG_DEFAULT_STRING_VAL);
		
		if (clientId_ == GConstants.kG_DEFAULT_STRING_VAL) {	
		return false;
		}

		count_ = aMap.getIntValueForKey (GConstants.kG_KEY_COUNT, GConstants.kG_DEFAULT_INT_VAL);
		
		if (count_ == GConstants.kG_DEFAULT_INT_VAL) {
		return false;
		}
		
		makerId_ = aMap.getStringValueForKey (GConstants.kG_KEY_MAKER_ID, GConstants.kG_DEFAULT_STRING_VAL);
		
		if (makerId_ == GConstants.kG_DEFAULT_STRING_VAL) {	
		return false;
		}
		
		metaId_ = aMap.getStringValueForKey (GConstants.kG_KEY_META_ID, GConstants.kG_DEFAULT_STRING_VAL);
		
		if (metaId_ == GConstants.kG_DEFAULT_STRING_VAL) {
		return false;
		}
		
		return true;
		}

		public string getClientId ()
		{
			return clientId_;
		}

		public string getMakerId ()
		{
			return makerId_;
		}

		public string getMetaId ()
		{
			return metaId_;
		}

		public int getCount ()
		{
			return count_;
		}

		/// <summary>
		/// Takes a short, widened into the int field, so counts set through here range from -32768
		/// to 32767, while populate can store any int.
		/// </summary>
		public void setCount (short count)
		{
			count_ = count;
		}


		public ELMap getMapR ()
		{
				ELMap retVal = new ELMap ();
				retVal.setKeyValue (GConstants.kG_KEY_CLIENT_ID, new ELString (clientId_));
				retVal.setKeyValue (GConstants.kG_KEY_META_ID, new ELString (metaId_));
				retVal.setKeyValue (GConstants.kG_KEY_MAKER_ID, new ELString (makerId_));
				retVal.setKeyValue (GConstants.kG_KEY_COUNT, new ELInt (count_));
				return retVal;
		}

		/// <summary>
		/// Uses the literal key names cid, meta_id, maker_id and count here, whereas getMapR uses
		/// the shared constants.
		/// </summary>
		public string getAsJSON ()
		{
				string retVal = "{\"cid\":\"" + clientId_ + "\",\"meta_id\":\"" + metaId_ + "\",\"maker_id\":\"" + makerId_ + "\",\"count\":" + count_ + "}";
				return retVal;
		}
		
}
