/*
 * Base for the server connect response: populate reads the invite code and then passes the map to
 * populateCustomObj, which subclasses override; this base version simply succeeds.
 */
using UnityEngine;

public class VGConnectObject : ELObject 
{
  private string inviteCode_;
  private ELMap scoresMap_;  

  public VGConnectObject() {}

  public bool populate(ELMap aMap) 
  {
    if (aMap != null) 
    {
        // A fixed placeholder text is stored when the map has no invite code.
        inviteCode_ = aMap.getStringValueForKey(VGConstants.VG_KEY_USER_INVITE_CODE, 
                                                "no_code_from_servrer");

        ELMap scoresMapTemp = (ELMap) aMap.getValueForKey(VGConstants.VG_KEY_SCORES);

        return populateCustomObj(aMap);
    }

    return false;
  }

  public virtual bool populateCustomObj(ELMap aMap) 
  {
    return true;
  }
}
