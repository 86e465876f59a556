/*
 * Keeps the SCHelpModel items for ask-help requests in an ELArray created on first use. addObject
 * appends an item, and removeObject deletes the first entry matching the given model. getHelpItems
 * returns the list itself rather than a copy.
 */
using UnityEngine;

public class SCAskHelpManager : MonoBehaviour {

    private ELArray helpsArray_;

    string message_;

    Vector2 position_;

    bool loadFromServer(ELArray helpArray){

        return true;
    }

    void addObject(SCHelpModel helpModel){

        // Because the array is created on the first add, getHelpItems returns null until then.
        if(helpsArray_ == null){

            helpsArray_ = new ELArray();

        }

        helpsArray_.addValue(helpModel);
    }

    void releaseHelpItems(){}

    void removeObject(SCHelpModel helpModel){

        // A missing or empty list is left unchanged.
        if (helpsArray_ == null || helpsArray_.count() == 0)
        {

            return;

        }

        int deleteIndex = -1;

        for (int count = helpsArray_.count(), i = 0; i < count; i++)
        {

            SCHelpModel helpModelObject = (SCHelpModel)helpsArray_.getValueAtIndex(i);

            // Matches with ==, and only the first matching index is deleted, so any duplicates
            // remain.
            if (helpModelObject == helpModel)
            {
                deleteIndex = i;
                break;
            }

        }

        if (deleteIndex >= 0)
        {

            helpsArray_.deleteValueAtIndex(deleteIndex);
        }


    }

    ELArray getHelpItems(){

        return helpsArray_;
    }

    void updateHandlerQueue(SCAskHelpHandler handler){}

    void startRequestPostMechanism(){}

    void showErrorMessage(float dt){}

    void askHelpSuccessCallback(SCAskHelpHandler handler, ELMap response, string status, int tag){}

    void waitAndWatchForGamePostStatus(float dt){}

    void gameStatePostSuccess(){}

}
