/*
 * A Unity dialog component that shows or hides its title, message and up to three buttons by
 * setting the text and enabled flags of UI Text and Image references. setTitle counts the
 * non-empty button strings and picks either a single centre button or a left and right pair.
 * hideDialog clears the delegate reference and then disables the component.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * ダイアログクラス。
*/
public class ELDialogView : MonoBehaviour
{
	private Text title_; /** ダイアログタイトル */
	private Text message_; /**ダイアログメッセージ */
	private GameObject bottomMenu_; /**下部ボタンメニュー */
	private Image alertBox_; /**アラートボックス */
	private Text leftButtonLabel_; /**左ボタンのラベル */
	private Text centerButtonLabel_; /** 真ん中ボタンのラベル */
	private Text rightButtonLabel_; /** 右ボタンのラベル */
	private Image leftButtonImage_; /** 左ボタンの画像 */
	private Image centerButtonImage_; /** 中央ボタンの画像 */
	private Image rightButtonImage_; /** 右ボタンの画像 */
	public int tag = 0; /** ダイアログタグ */
	public ELDialogDelegate delegate__; /** ダイアログデリゲート */

	/// <summary>
	/// Returns the component itself, with no lookup or creation.
	/// </summary>
	public ELDialogView getInstance()
	{
		var obj = this;
		return obj;
	}

	/**
	 * 初期化
	 */
	public bool init()
	{
		return true;
	}

	/**
     * タイトル、メッセージ、ボタンの表示を設定します。
     * @param title				タイトル
     * @param message			メッセージ
     * @param okButtonText		OKボタンの表示文字列
     * @param cancelButtonText	Cancelボタンの表示文字列
     */
	private void setTitle(string title, string message, string okButtonText, string cancelButtonText)
	{
		// Button count that selects the two-button layout in setTitle.
		const int buttonValue = 2;
		var buttonNum = 0;

		// タイトルが設定されている場合はタイトルを表示し、空の場合は表示しない
		if (!string.IsNullOrEmpty(title)) {
			title_.text = title;
			title_.enabled = true;
		} else {
			title_.enabled = false;
		}

		// メッセージが設定されている場合はメッセージを表示し、空の場合は表示しない
		if (message != null && message.Length > 0) {
			message_.text = message;
			message_.enabled = true;
		} else {
			message_.enabled = false;
		}

		// ボタン表示個数をカウントします
		if (okButtonText != null && okButtonText.Length > 0) 
		{
			buttonNum++;
		}
		if (cancelButtonText != null && cancelButtonText.Length > 0) 
		{
			buttonNum++;
		}

		// ボタンの数に応じてダイアログの表示を分ける
		if (buttonNum == 0) 
		{
			// 左右のボタンは非表示にする
			leftButtonImage_.enabled = false;
			rightButtonImage_.enabled = false;
			leftButtonLabel_.enabled = false;
			rightButtonLabel_.enabled = false;

			// OKボタンをデフォルト表示にする
			if (okButtonText != null) 
			{
				// With no buttons counted, okButtonText is null or empty here, so an empty string
				// blanks the label and null keeps the old label.
				centerButtonLabel_.text = okButtonText;
			}
			centerButtonImage_.enabled = true;
			centerButtonLabel_.enabled = true;
		} 
		else if(buttonNum == 1)
		{
			// 左右のボタンは非表示にする
			leftButtonImage_.enabled = false;
			rightButtonImage_.enabled = false;
			leftButtonLabel_.enabled = false;
			rightButtonLabel_.enabled = false;

			// OKボタンをデフォルト表示にする
			if( okButtonText != null && okButtonText.Length > 0) //OK側表示
			{
				// With one button, the label comes from whichever string is non-empty: OK is empty
				// and Cancel is "Cancel", so the centre button reads "Cancel".
				centerButtonLabel_.text = okButtonText;
			} 
			else //Cancel側表示
			{
				centerButtonLabel_.text = cancelButtonText;
			}

			centerButtonImage_.enabled = true;
			centerButtonLabel_.enabled = true;
		}
		else if(buttonNum == buttonValue)
		{
			// 中央のボタンは非表示にする
			centerButtonImage_.enabled = false;
			// With both strings set, the centre button is hidden and OK goes on the left, Cancel
			// on the right.
			centerButtonLabel_.enabled = false;

			// OKボタンを左側に、Cancelボタンを右側に
			leftButtonLabel_.text = okButtonText;
			rightButtonLabel_.text = cancelButtonText;

			leftButtonImage_.enabled = true;
			rightButtonImage_.enabled = true;
			leftButtonLabel_.enabled = true;
			rightButtonLabel_.enabled = true;
		}
	}

	private void showDialog()
	{

	}

	/**
     * ダイアログを非表示にします。
    */
	private void hideDialog()
	{
		// The delegate is dropped before the component is disabled.
		delegate__ = null;
		removeDialog();
	}

	/**
     * ダイアログを削除します。
     */
	private void removeDialog()
	{
		// Disables this MonoBehaviour only; the GameObject itself is not destroyed.
		enabled = false;
	}
}
