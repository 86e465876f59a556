using UnityEngine;

/// <summary>
/// Class Reponsible for Abstracting the CCBI Animation Playing
/// </summary>
public class  SCDecorationUI : MonoBehaviour {

	SCDecorationUI scDecorationUi;
	
	SCUIDecoration delegate_;

	void Start(){

		delegate_ = null;
		scDecorationUi = this;
	}

	private  SCDecorationUI getInstance(string ccbiName,string  path)
	{
		return scDecorationUi;
	}

	private void completedAnimationSequenceNamed(string name)
	{
	}

	public void changeState(string state)
	{

	}
}
