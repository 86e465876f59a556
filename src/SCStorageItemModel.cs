/*
 * Holds one stored item: its meta id, count, owning storage id and client id. populate fills it
 * from a server map, and getMapR writes it back with the same keys, so the two round-trip.
 * getLogMapR gives a reduced map for logging.
 */
using UnityEngine;

public class SCStorageItemModel : ELObject 
{
  private int count_;
  private string metaId_;
  private string clientId_;
  
  private string storageId_;

  #region Initialization

  public SCStorageItemModel() {}

  /// <summary>
  /// The client id comes from the game state without generating a new one if none exists.
  /// </summary>
  public SCStorageItemModel(string key, int pCount, string storageKey) 
  {
    bool shouldGenerateNewIdIfNone_ = false;
    clientId_ = SCGameState.sharedGameState(true).getClientId(shouldGenerateNewIdIfNone_);
    metaId_ = key;
    count_ = pCount;
    storageId_ = storageKey;
  }

  public SCStorageItemModel(string key, int pCount, string storageKey, string clientId) 
  {
    clientId_ = clientId;
    metaId_ = key;
    count_ = pCount;
    storageId_ = storageKey;
  }

  /// <summary>
  /// Returns false at the first string key that is missing or empty, or when the count is missing
  /// or equal to -1. Fields read before the failure keep their new values. A count of 0 is
  /// accepted.
  /// </summary>
  public bool populate(ELMap aMap) 
  {
    clientId_ = aMap.getStringValueForKey("cid", string.Empty);
    if(clientId_ == string.Empty) 
    {
      return false;
    }

    metaId_ = aMap.getStringValueForKey("meta_id", string.Empty);
    if(metaId_ == string.Empty) 
    {
      return false;
    }

    storageId_ = aMap.getStringValueForKey("storage_id", string.Empty);
    if(storageId_ == string.Empty) 
    {
      return false;
    }

    int pCount = aMap.getIntValueForKey("count", -1);
    if(pCount == -1) 
    {
      return false;
    }
    setCount(pCount);

    return true;
  }
  #endregion

  #region setter and getter methods

  public string getStorageId() 
  {
    return storageId_;
  }

  private string getClientId() 
  {
    return clientId_;
  }

  public string getMetaId() 
  {
    return metaId_;
  }

  public int getCount() 
  {
    return count_;
  }

  public void setCount(int pCount) 
  {
    count_ = pCount;
  }

  #endregion

  public ELMap getMapR() 
  {
    ELMap map = new ELMap();

    map.setKeyValue("cid", new ELString(clientId_));
    map.setKeyValue("meta_id", new ELString(metaId_));
    map.setKeyValue("storage_id", new ELString(storageId_));
    map.setKeyValue("count", new ELInt(count_));

    return map;
  }  

  /// <summary>
  /// Holds only the meta id and count, without any identifiers.
  /// </summary>
  public ELMap getLogMapR() 
  {
    ELMap map = new ELMap();

    map.setKeyValue("meta_id", new ELString(metaId_));
    map.setKeyValue("count", new ELInt(count_));
    return map;
  }

  /// <summary>
  /// Builds the same four fields as a JSON string by concatenation, with count left unquoted as a
  /// number.
  /// </summary>
  private string getAsJSON() 
  {
    string jsonString = "{\"cid\":\"" + clientId_ + "\",\"meta_id\":\"" + metaId_ + "\",\"count\":" + count_ +
                          ",\"storage_id\":\"" + storageId_ + "\"}";
    return jsonString;
  }
}
