/*
 * Lets the player step through a list of languages with Left and Right, stopping at either end.
 * Done stores the matching code from languageCodes in PlayerPrefs under USER_SELECTED_LANGUAGE,
 * then notifies LoadingHandler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLanguagePopup : MonoBehaviour {	
	public string[] languages;
	/// <summary>
	/// Read with the same index as languages, so entry i of both arrays must describe the same
	/// language.
	/// </summary>
	public string[] languageCodes;
	private int currentLanguage;
	public Text selectedLanguageLabel;
	// Use this for initialization
	void Start () {
	}
	
	public void Left() {
		if (currentLanguage > 0) {
			currentLanguage--;
			SetLabel();
		}
	}
	public void Right() {
		if (currentLanguage < languages.Length-1) {
			currentLanguage++;
			SetLabel();
		}
	}
	private void SetLabel() {
		selectedLanguageLabel.text = languages[currentLanguage].ToString();
	}
	public  void Done() {
		Debug.Log(languageCodes[currentLanguage]);
		PlayerPrefs.SetString("USER_SELECTED_LANGUAGE",languageCodes[currentLanguage]);
		LoadingHandler.instance.LanguageSelected();
	}
}
