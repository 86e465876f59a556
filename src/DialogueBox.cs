/*
 * Drives a dialogue panel: plays the Appear animator state to show it, sets the Disappear trigger
 * to hide it, and writes its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueBox : MonoBehaviour {

	public Animator dialogueBoxAnim;
	public Text dialogueText;
	string Appear = "Appear";
	string Disappear = "Disappear";

	public void ShowDialogueBox() {
		dialogueBoxAnim.Play (Appear);
	}
	public void DisableDialogueBox() {
		dialogueBoxAnim.SetTrigger(Disappear);
	}

	public void setDialogueBoxText(string speech)
	{
		dialogueText.text = speech;
	}
}
