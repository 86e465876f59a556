/*
 * On connect, loads the game state from the server map and reports whether loading succeeded.
 */
using UnityEngine;

public class SCConnectObject : VGConnectObject 
{
  public SCConnectObject() {}

  public override bool populateCustomObj(ELMap aMap) 
  {
    bool succeeded = SCGameState.sharedGameState(true).loadGameStateFromServer(aMap);
    return succeeded;
  }
}
