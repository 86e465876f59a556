/*
 * Keeps one lazily created ELLocaleManager that holds a string map parsed from a JSON text asset
 * and answers lookups from it; a missing map or key is logged and the key itself is returned.
 * MakerOutputBubble separately sets its renderer's sprite from an image path.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELLocaleManager : ELObject
{
    static ELLocaleManager sinstance_;
    ELMap localizedMap_;

    ELLocaleManager()
    {
        localizedMap_ = null;
    }

    public static ELLocaleManager sharedInstance()
    {
        if (sinstance_ == null)
        {
            sinstance_ = new ELLocaleManager();
        }

        return sinstance_;
    }

    public void configure(string aFilePath)
    {
        string jsonForLocal = SCUtil.LoadTextAsset(aFilePath).text;
        localizedMap_ = ELJsonUtil.createELMapFromString(jsonForLocal);
    }

    public string getValueForKey(string aKey)
    {
        if (localizedMap_ != null)
        {
            ELString retValue = (ELString)localizedMap_.getValueForKey(aKey);

            if (retValue != null)
            {
                return retValue.getValue();
            }
        }

        SC.Log(aKey + " key Not Found");
        // Returning the key keeps some text on screen when a translation is absent: an unknown key
        // "PLAY" is shown as "PLAY".
        return aKey;
    }

    public static string EL_LOCAL_VALUE(string aKey)
    {
        return sharedInstance().getValueForKey(aKey);
    }
    /// <summary>
    /// Same lookup as EL_LOCAL_VALUE.
    /// </summary>
    public static string EL_LOCAL_VALUE_CHAR(string aKey)
    {
        return sharedInstance().getValueForKey(aKey);
    }
}
public class MakerOutputBubble : MonoBehaviour
{
    public SpriteRenderer outputNode;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void setOutputNode(string imagePath)
    {
        outputNode.sprite = SCUtil.LoadSprite(imagePath);
    }
}
