/*
 * Forwards the server configuration map to the shared game constants and ignores a null map.
 */
using UnityEngine;

public class SCConfigObject : VGConfigObject 
{
  public SCConfigObject() {}

  public override void populateCustomObj(ELMap aMap) 
  {
    if(aMap == null) 
    {
      return;
    }

    SCGameConstants.sharedGameConstants(true).populateCustomObj(aMap);
  }
}
