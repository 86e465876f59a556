/*
 * Shows the tutorial's pointing arrows, which are six separate GameObjects, through a static
 * instance. ShowUIArrow and ShowPopUp first call HidePopUp to switch all six off, then turn on and
 * place the ones the given container or step needs. For some steps the UI arrow is moved under one
 * of three parent transforms before it is positioned, while grid steps move Arrow_Grid to the
 * given world position. ChangePositionOfOrderBoardArrow swaps the order-board arrow for its truck
 * variant.
 */
using UnityEngine;
using System;

public class SCTutorialArrow : MonoBehaviour
{
    #region Public Variables



    public static SCTutorialArrow instance;
    #endregion

    #region Serializable Variables
    [SerializeField]
    private GameObject Arrow_UI;
    [SerializeField]
    private GameObject Arrow_Grid;
    [SerializeField]
    private GameObject Arrow_OrderBoard;
    [SerializeField]
    private GameObject Arrow_OrderBoard_Truck;
    [SerializeField]
    private GameObject Arrow_AttributeWindow;
    [SerializeField]
    private GameObject Arrow_MainContainer;

    #endregion

    #region Unity Methods
    /// <summary>
    /// Gets the initial values
    /// </summary>
    void Awake()
    {
        // Only the first copy to wake becomes instance, and a later copy never replaces it.
        if (instance == null)
            instance = this;
    }
    #endregion Unity Methods

    /// <summary>
    /// These are the parents Arrow_UI is moved under, so that it sits in the shop hierarchy or next
    /// to the maker or non-maker finish-now button.
    /// </summary>
    public Transform parentForShopArrow;
    public Transform parentForFinishNowArrowNonMaker;
    public Transform parentForFinishNowArrowMaker;

    /// <summary>
    /// Moves the order-board hint onto the truck arrow, until HidePopUp turns it off.
    /// </summary>
    public void ChangePositionOfOrderBoardArrow()
    {
        Arrow_MainContainer.SetActive(false);
        // HidePopUp is not called here, so Arrow_Grid, Arrow_UI and Arrow_AttributeWindow keep
        // whatever state they had.
        Arrow_OrderBoard_Truck.SetActive(true);
        Arrow_OrderBoard.SetActive(false);

    }


    /// <summary>
    /// Shows a single arrow tied to a UI container. kContainerAttributeFinishNow shows Arrow_UI
    /// wherever it was last parented and placed, and any other value leaves every arrow hidden.
    /// </summary>
    public void ShowUIArrow(kTutorialArrowContainerType step)
    {
        HidePopUp();

        switch (step)
        {
            case kTutorialArrowContainerType.kContainerAttributeWindow:
                Arrow_AttributeWindow.SetActive(true);
                break;
            case kTutorialArrowContainerType.kContainerAttributeFinishNow:
                Arrow_UI.SetActive(true);
                break;
            case kTutorialArrowContainerType.kContainerOrdersBoard:
                Arrow_OrderBoard.SetActive(true);
                break;
            case kTutorialArrowContainerType.kContainerMainScene:
                Arrow_MainContainer.SetActive(true);
                break;

            default:break;
        }
    }

    /// <summary>
    /// Shows the arrow for the given tutorial step.
    /// </summary>
    /// <param name="step">the tutorial step <see cref="kTutorialStep"/> type</param>
    /// <param name="ArrowPosition">the arrow position <see cref="Vector3"/> type</param>
    public void ShowPopUp(kTutorialStep step,Vector3 ArrowPosition)
    {
        // Clearing first means that only the arrows for this step are visible afterwards.
        HidePopUp();
        switch (step)
        {
            case kTutorialStep.kTutorialCropsHarvestingAction:
            case kTutorialStep.kTutorialCropsSeedingAction:
                // Harvesting and seeding put the grid arrow directly at ArrowPosition in world
                // space.
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                break;
            
            case kTutorialStep.kTutorialChickenPurchaseAction:
            case kTutorialStep.kTutorialBuyBreadMakerAction:
                Arrow_UI.SetActive(false);
                // The arrow is reparented before its world position is set, so it ends up at
                // ArrowPosition inside the shop hierarchy.
                Arrow_UI.transform.SetParent(parentForShopArrow);
                Arrow_UI.transform.position = ArrowPosition;
                Arrow_UI.SetActive(true);
                break;

            case kTutorialStep.kTutorialChickenFeedAction:
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                break;
            // Egg collecting and cover removal fall through to the same grid-arrow handling as
            // bread making.
            case kTutorialStep.kTutorialEggCollectAction:

            case kTutorialStep.kTutorialRemoveCoverAction:

            case kTutorialStep.kTutorialBreadMakingAction:
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                break;
            case kTutorialStep.kTutorialSpeedUpBreadAction:
            	
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                
                // Bread speed-up shows two arrows. One marks the maker on the grid, and the other
                // marks the maker speed-up button, whose position comes from
                // SCAttributeWindow.Instance.
                Arrow_UI.SetActive(false);
                Arrow_UI.transform.SetParent(parentForFinishNowArrowMaker);
                Arrow_UI.transform.position = SCAttributeWindow.Instance.getMakerSpeedupButtonPosition();
                Arrow_UI.SetActive(true);
                break;

            case kTutorialStep.kTutorialSpeedUpEggAction:
                
            case kTutorialStep.kTutorialSpeedUpMakerConsAction:
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                // Egg and maker-construction speed-ups point the UI arrow at the non-maker
                // speed-up button instead.
                Arrow_UI.transform.SetParent(parentForFinishNowArrowNonMaker);
                Arrow_UI.transform.position = SCAttributeWindow.Instance.getNonMakerSpeedupButtonPosition();
                Arrow_UI.SetActive(true);
                break;

            case kTutorialStep.kTutorialOrderBoardTapAction:
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                break;

            case kTutorialStep.kTutorialTruckCollectAction:
                // If the tutorial manager already reports truck collecting as done, this step
                // shows no arrow.
                bool TruckCollectFinish = SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialTruckCollectAction);
                if (!TruckCollectFinish)
                {
                    Arrow_Grid.transform.position = ArrowPosition;
                    Arrow_Grid.SetActive(true);
                }
                break;

            case kTutorialStep.kTutorialTruckReturnWaitAction:
                Arrow_Grid.transform.position = ArrowPosition;
                Arrow_Grid.SetActive(true);
                break;

            default: break;
        }
    }

    /// <summary>
    /// hiding the arrow popup view forcefully
    /// by making the mode visibility false
    /// </summary>
    public void HidePopUp()
    {
        // All six arrow objects must be assigned, because both show methods call this method to
        // reset state.
        Arrow_UI.SetActive(false);
        Arrow_Grid.SetActive(false);
        Arrow_OrderBoard.SetActive(false);
        Arrow_OrderBoard_Truck.SetActive(false);
        Arrow_MainContainer.SetActive(false);
        Arrow_AttributeWindow.SetActive(false);
    }



    #region Public Methods3



    public void clearResolutionScale() {

       

    }

    private void applyResolutionScale() {

        



    }

 

    /// <summary>
    /// Setting the arrow view position by according to ui layer
    /// </summary>
    /// <param name="coordinates">the ArrowPosition from list <see cref="GridPoint"/></param>
    public void setPositionByGridPoint(GridPoint coordinates)
    {
        //getting the resultant poisiton by converting the game grid points to local vector3 coordinates
        Vector3 gridLocalPos = SCSettings.GetPositionAtGridPoint(coordinates);
        //assiging the coordinates to the arrow sprite
        transform.position = gridLocalPos;
    }
    #endregion Public Methods3

    #region Private Methodss

    private void playAnimation(String animationSequenceName,float duration)
    {
       
    }

    private void completedAnimationSequenceNamed(char name)
    {

    }

    #endregion Private Methods
}
