/*
 * Confirmation popup for deleting a placed object. getInstance works on the static instance set in
 * Start: it stores the target object and its sprite, then fills the localized labels. Confirm
 * removes the object from the grid as a delete operation. Confirm, cancel and close all clear the
 * main controller's proposed object and close the current popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class SCDeleteObjectConfirm : SCBasePopUp
{
    #region Local Variable 

    [SerializeField]
    private Text descLabel;

    [SerializeField]
    private Text titleLabel;

    [SerializeField]
    private Image deleteItemImg;

    [SerializeField]
    private Text cancelButtonLabel;

    [SerializeField]
    private Text confirmButtonLabel;

    public static SCDeleteObjectConfirm instance = null;
    private SCUIObject ObjectToDelete;
    #endregion

    #region Unity Inherite Method  
    /// <summary>
    /// Unity fills serialized fields after construction, so these nulls are replaced by the
    /// inspector references.
    /// </summary>
    public SCDeleteObjectConfirm()
    {
        this.descLabel = null;
        this.titleLabel = null;
        this.deleteItemImg = null;
        this.cancelButtonLabel = null;
        this.confirmButtonLabel = null;
    }
    void Start()
    {
        // getInstance relies on Start having run so that instance is set.
        instance = this;
    }

    /// <summary>
    /// The object and sprite passed in persist until the next call.
    /// </summary>
    public static SCDeleteObjectConfirm getInstance(Sprite tex, SCUIObject ObjectToDelete)
    {
        instance.ObjectToDelete = ObjectToDelete;
        instance.deleteItemImg.sprite = tex;
        instance.titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("WARNING_LABEL");
        instance.descLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DELETE_MESSAGE");
        instance.cancelButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("CANCEL_BUTTON_LABEL");
        instance.confirmButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DELETE_BUTTON_LABEL");

        return instance;
    }

    #endregion

    #region Button Action Methods 

    /// <summary>
    /// Differs from cancelButtonPressed only in which sound plays.
    /// </summary>
    public void closeButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playCancelEffect();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        
        SCMainController.sharedMainController(true).proposedObject_ = null;
    }

    public void confirmButtonPressed()
    {
        // The object is removed before the proposed object is cleared and the popup closes.
        ObjectToDelete.removeSelfFromGrid(sc_kRemoveOperationType.sc_kRemoveOperationTypeDelete);
        SCMainController.sharedMainController(true).proposedObject_ = null;

        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
    }

    public void cancelButtonPressed()
    {
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCMainController.sharedMainController(true).proposedObject_ = null;
    }

    #endregion
}
