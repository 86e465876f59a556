/*
 * Builds the server function paths for train help actions and keeps the id of the order currently
 * being handled. Each path getter reads the user id from the shared game state when it is called,
 * so the path follows the current user; for id 42, getAskForHelpFunction returns
 * "user/42/train/request". The help and do-help getters build the same path, and the two cancel
 * getters differ only in whose id they use.
 */
using UnityEngine;

public class SCTrainOrdersHelpHandler : MonoBehaviour
{
    private string currentOrderId_;

    public SCTrainOrdersHelpHandler(helpRequestTag reqTag)
    {
        currentOrderId_ = string.Empty;
    }

    public SCTrainOrdersHelpHandler()
    {
        currentOrderId_ = string.Empty;
    }

    private string getAskForHelpFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        return "user/" + userId + "/train/request";
    }

    private string getRemoveFromServerFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        return "user/" + userId + "/train/cancel";
    }

    private string getSendGiftRequestFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        return "user/" + userId + "/train/send";
    }

    private string getHelpRequestFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        return "user/" + userId + "/train/help";
    }

    private string getDoHelpRequestFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        return "user/" + userId + "/train/help";
    }

    private string getCancelAllRequestFunction()
    {
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();
        // Any game mode other than 0 swaps in the neighbour's id when a neighbour exists; with no
        // neighbour, the player's own id stays.
        if (SCGameState.sharedGameState(true).getGameMode() != 0)
        {
            var neighborUser = SCGameState.sharedGameState(true).getNeighborUser();
            if (neighborUser != null)
            {
                userId = neighborUser.getUserId();
            }
        }
        return "user/" + userId + "/train/cancel";
    }

    private string getCurrentOrderId()
    {
        return currentOrderId_;
    }

    private void setCurrentOrderId(string orderId)
    {
        currentOrderId_ = orderId;
    }
}
