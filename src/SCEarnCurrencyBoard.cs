/*
 * Holds a board image and a free-gems text label. getInstance refreshes the label with the
 * localized two-line free-gems text, moves the board to this object's own position, and then
 * returns the shared static instance. Touch handling always reports that it did nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCEarnCurrencyBoard : MonoBehaviour
{
    private static SCEarnCurrencyBoard _instance;
	private Image boardSp_;
    private Text freeGemsLbl_;

    private SCEarnCurrencyBoard ()
    {
        boardSp_ = null;
        freeGemsLbl_ = null;
    }

    private SCEarnCurrencyBoard getInstance( )
    {
		_instance.updateLabelText();

        _instance.setPositionByCCPoint(transform.position);

        return _instance;
    }

	/// <summary>
	/// Always returns false, whatever point or location is passed.
	/// </summary>
	bool handleSingleTouchEvent (GridPoint modelPoint, Vector2 touchLocation)
    {
        return false;
    }

    /*/////////////////////////////////////////////////////////////////////
        Functions that setup the board.
        //////////////////////////////////////////////////////////////////// */
    void setPositionByCCPoint (Vector3 _position)
    {
        transform.position = _position;
    }

    public void playAnimation (string animName)
    {
    }

    void showRewardedVideo ()
    {
    }

    void updateLabelText ()
    {
        // freeGemsLbl_ must be assigned a Text before this runs, because the constructor leaves it
        // null.
        freeGemsLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TEXT_FREE_GEMS_TWO_LINE);
    }
}
