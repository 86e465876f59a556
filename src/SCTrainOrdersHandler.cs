/// <summary>
/// Prepares server calls for train orders, with serverCallStatus_ acting as one in-progress flag
/// that both request methods check and then set before doing any other work. sendRequestToServer
/// picks whose user id to use: the player's own, or the neighbour's while visiting a neighbour, and
/// it stops early if no neighbour user exists. postTrainPointsToServer puts the player's current
/// train points into a fresh datToPostMap_ under "train_points" and logs a function path built from
/// the user id. The request callbacks have empty bodies.
/// </summary>
public class SCTrainOrdersHandler : ELObject, VGRequestHandlerDelegate
{
    private int retryCount_;

    private ELMap datToPostMap_;

    private SCTrainOrdersHandlerDelegate delegate_;

    private VGRequestHandler requestHandler_;

    /// <summary>
    /// While this reads kServerCallStateInprogress, a second call to either request method returns
    /// without touching any state.
    /// </summary>
    private kServerCallState serverCallStatus_;

    public SCTrainOrdersHandler()
    {
        retryCount_ = 0;
        delegate_ = null;
        datToPostMap_ = null;
        requestHandler_ = null;
        serverCallStatus_ = kServerCallState.kServerCallStateNotInitiated;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void sendRequestToServer()
    {
        if (serverCallStatus_ == kServerCallState.kServerCallStateInprogress)
        {
            return;
        }

        serverCallStatus_ = kServerCallState.kServerCallStateInprogress;

        var empty = string.Empty;
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();

        if (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
        {
            var neighborUser = SCGameState.sharedGameState(true).getNeighborUser();
            if (neighborUser != null)
            {
                userId = neighborUser.getUserId();
            }
            else
            {
                return;
            }
        }
    }

    public void postTrainPointsToServer()
    {
        if (serverCallStatus_ == kServerCallState.kServerCallStateInprogress)
        {
            return;
        }

        serverCallStatus_ = kServerCallState.kServerCallStateInprogress;

        // A new map is made on each call, so values from an earlier post are not carried over.
        datToPostMap_ = new ELMap();
        var trainPoints = SCGameState.sharedGameState(true).getUserStats().getTrainPoints();
        datToPostMap_.setKeyValue("train_points", new ELLong(trainPoints));

        var empty = string.Empty;
        var userId = SCGameState.sharedGameState(true).getUser().getUserId();

        // For user id 42 this gives "42/post/score_points".
        empty = userId + "/post/score_points";
        SC.Log("Function" + empty);
    }

    public void setDelegate(SCTrainOrdersHandlerDelegate pdelegate)
    {
        delegate_ = pdelegate;
    }

    public void VgRequestSucess(VGRequestHandler aRequestHandler)
    {

    }

    public void VgRequestFailed(VGRequestHandler aRequestHandler, uint astatusCode)
    {

    }

    public void vgRequestSucess(VGRequestHandler aRequestHandler)
    {
    }

    public void vgRequestFailed(VGRequestHandler aRequestHandler, int astatusCode)
    {
    }
}
