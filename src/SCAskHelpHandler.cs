/*
 * Holds the state of one ask-help request: its retry count, data to post, request handler, tag,
 * owning manager as delegate, and a screen position. setDelegate links the handler to its
 * SCAskHelpManager, and a successful request resets the retry count. mergeTwoMaps combines two
 * ELMaps key by key.
 */
using UnityEngine;

public class SCAskHelpHandler : MonoBehaviour {

    int helpRetryCount_;

    ELMap helpPostData_;

    VGRequestHandler helpRequestHandler_;

    helpRequestTag requestTag_;

    SCAskHelpManager delegate_;

    bool deviceTimeChanged_;

    ELDialogView dialogAlert_;

    Vector2 position_;

    /// <summary>
    /// Both constructors clear all request state. This one records the given tag, while the
    /// parameterless one uses helpRequestTagNone.
    /// </summary>
    SCAskHelpHandler(helpRequestTag tag){
    
        helpRetryCount_ = 0;

        helpPostData_ = null;

        helpRequestHandler_ = null;

        requestTag_ = tag;

        delegate_ = null;

        deviceTimeChanged_ = false;

        dialogAlert_ = null;
    }

    SCAskHelpHandler(){

        helpRetryCount_ = 0;

        helpPostData_ = null;

        helpRequestHandler_ = null;

        requestTag_ = helpRequestTag.helpRequestTagNone;

        delegate_ = null;

        deviceTimeChanged_ = false;

        dialogAlert_ = null;
    }

     void sendRequestToServer(){}

    void setDelegate(SCAskHelpManager __delegate){

        delegate_ = __delegate;

    }

    /// <summary>
    /// A success resets helpRetryCount_ to 0 for the next request.
    /// </summary>
    void vgRequestSucess(VGRequestHandler aRequestHandler){

        int reqTag = aRequestHandler.getTag();

        helpRetryCount_ = 0;
    }

    void vgRequestFailed(VGRequestHandler aRequestHandler, string astatusCode){}

    bool prepareDeltaToPostWR(ELMap dataToPost, bool shouldAddDelta){

        return true;

    }

    /// <summary>
    /// Copies every non-null value of secondaryMap into primaryMap, overwriting shared keys, and
    /// returns primaryMap changed in place. A null or empty secondary returns primary as given,
    /// even when primary is null. A null primary is replaced by a new map. For example, {a:1,b:2}
    /// merged with {b:3,c:4} gives {a:1,b:3,c:4}.
    /// </summary>
    ELMap mergeTwoMaps(ELMap primaryMap, ELMap secondaryMap){

        if (secondaryMap == null || secondaryMap.count() == 0){

            return primaryMap;
        }

        if (primaryMap == null){

            primaryMap = new ELMap();

        }

        ELArray allKeys = secondaryMap.getAllKeysN();

        for (int count = allKeys.count(), index = 0; index < count; index++){

            string keyObject = allKeys.getStringValueAtIndex(index, string.Empty);

            ELObject valueObject = secondaryMap.getValueForKey(keyObject);

            if (valueObject != null){

                primaryMap.setKeyValue(keyObject, valueObject);

            }

        }

        return primaryMap;

    }

    Vector2 getPosition(){

        return position_;

    }

    void setPosition(Vector2 position){

        position_ = position;

    }

    void showErrorDialog()
{
        
}

    void clickButtonAtIndex(int buttonIndex, ELDialogView pSenderObject){}


}
