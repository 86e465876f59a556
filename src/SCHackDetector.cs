/*
 * Quits the application when a code passed to verifyHack differs from the stored one, or when any
 * button of its dialog is clicked.
 */
using UnityEngine;

public class SCHackDetector : ELObject, ELDialogDelegate
{
    public const int TOP_LAYER_Z_INDEX = 10010;
    private int uniqueCode_;
    private ELDialogView dialogAlert_;

    public SCHackDetector()
    {
        // -1 means no code is set; verifyHack does nothing until setUniqueCode stores another
        // value.
        uniqueCode_ = -1;
        dialogAlert_ = null;
    }
    public void verifyHack(int hashCode)
    {
        if (uniqueCode_ != -1 && uniqueCode_ != hashCode)
        {
            SC.Log("Hacking:: ******* Hack detected...");
            Application.Quit();
        }
    }
    public void setUniqueCode(int uCode)
    {
        uniqueCode_ = uCode;
    }
    public int getUniqueCode()
    {
        return uniqueCode_;
    }
    public void showErrorDialog()
    {
    }
    public void clickButtonAtIndex(int buttonIndex, ELDialogView pSenderObject)
    {
        Application.Quit();
    }
}
