/*
 * Carries one help request between a map and the object's fields. populate reads six keys, and
 * getMapR writes the same six keys back. The virtual send-gift, help-request, cancel and
 * help-neighbour payload methods each return that same full map unless a subclass overrides them.
 */
using UnityEngine;

/// <summary>
/// One help request: the client id it is for, its helper and its status.
/// </summary>
public class SCHelpModel : ELObject
{
		protected string clientID_ = string.Empty;
		protected string helperID_ = string.Empty;
		protected string helperFbId_ = string.Empty;
		protected string helperName_ = string.Empty;
		protected int sessionNum_ = 0;
		/// <summary>
		/// Stays at none until populate or setHelpStatus sets it.
		/// </summary>
		protected sc_kHelpType helpStatus_ = sc_kHelpType.sc_kHelpTypeNone;
		
		public SCHelpModel ()
		{
		
		}
	
		public virtual ELMap getMapR ()
		{
				ELMap retVal = new ELMap ();
				retVal.setKeyValue ("session_num", new ELInt (sessionNum_));
				retVal.setKeyValue ("cid", new ELString (clientID_));
				retVal.setKeyValue ("helper_id", new ELString (helperID_));
				retVal.setKeyValue ("help_status", new ELInt ((int)helpStatus_));
				retVal.setKeyValue ("helper_facebook_id", new ELString (helperFbId_));
				retVal.setKeyValue ("helper_name", new ELString (helperName_));
				return retVal;
		}
	
		/// <summary>
		/// Each of these payload builders is a separate virtual hook; here they all share the
		/// getMapR output.
		/// </summary>
		public virtual ELMap getSendGiftDataR ()
		{
				return getMapR ();
		}
	
		public virtual ELMap getHelpRequestDataR ()
		{
				return getMapR ();
		}
		public virtual ELMap getCancelRequestDataR ()
		{
				return getMapR ();
		}

		public virtual ELMap getHelpNeighbourDataR ()
		{
				return getMapR ();
		}

		/// <summary>
		/// Fails when cid is empty or help_status is missing (-1). The three helper strings may be
		/// empty, and session_num defaults to 0. Fields are overwritten in reading order, so a map
		/// with a cid but no help_status leaves the new cid and helper fields set and still returns
		/// false.
		/// </summary>
		public virtual bool populate (ELMap aMap)
		{
				clientID_ = aMap.getStringValueForKey ("cid", string.Empty);
				if (clientID_ == string.Empty) {
						return false;
				}
				helperName_ = aMap.getStringValueForKey ("helper_name", string.Empty);
				helperID_ = aMap.getStringValueForKey ("helper_id", string.Empty);
				helperFbId_ = aMap.getStringValueForKey ("helper_facebook_id", string.Empty);		
				int helpStatus = aMap.getIntValueForKey ("help_status", -1);
				if (helpStatus == -1) {
						return false;
				}
				helpStatus_ = (sc_kHelpType)helpStatus;
				sessionNum_ = aMap.getIntValueForKey ("session_num", 0);
				return true;
		}
		


		public string getClientID ()
		{
				return clientID_;
		}
		public string getHelperID ()
		{
				return helperID_;
		}
		
		public string getHelperName ()
		{
				return helperName_;
		}

		public sc_kHelpType getHelpStatus ()
		{
				return helpStatus_;
		}
		



		public void setClientID (string cid)
		{
				clientID_ = cid;
		}
		public void setHelperID (string helperId)
		{
				helperID_ = helperId;
		}
		
		public void setHelperName (string helperName)
		{
				helperName_ = helperName;
		}

		public void setHelpStatus (sc_kHelpType status)
		{
				helpStatus_ = status;
		}
		
		
		
		public string getHelperFbId ()
		{
				return helperFbId_;
		}
		
		public void setHelperFbId (string fbId)
		{
				helperFbId_ = fbId;
		}

		public int getSessionNum ()
		{
				return sessionNum_;
		}

		public void setSessionNum (int session)
		{
				sessionNum_ = session;
		}
}
