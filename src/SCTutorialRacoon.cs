using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The raccoon guide of the tutorial: stands next to the object the step is about and shows the
/// step's message in its speech bubble.
/// </summary>
public class SCTutorialRacoon : MonoBehaviour
{
	[SerializeField]
	GameObject racoonPopUp;

	[SerializeField]
	Text descriptionLabel;

	float showDelay_ = 0f;

	Vector3 facingScale_ = Vector3.one;

	public void setDescription(string description)
	{
		descriptionLabel.text = description;
	}

	/// <summary>
	/// Replaces the bubble text while the guide is showing, e.g. the remaining count of a step.
	/// </summary>
	public void updateRacoonMessage(string message)
	{
		descriptionLabel.text = message;
	}

	/// <summary>
	/// Puts the guide at a screen point.
	/// </summary>
	public void setPositionByCCPoint(Vector2 point)
	{
		racoonPopUp.transform.position = point;
	}

	/// <summary>
	/// Puts the guide on a grid cell. A negative facing mirrors it so it looks the other way; the
	/// delay holds its pop-in animation back by that many seconds.
	/// </summary>
	public void setPositionByGridPoint(GridPoint gridPoint, float facing, float delay)
	{
		racoonPopUp.transform.position = SCSettings.GetPositionAtGridPoint(gridPoint);
		facingScale_ = new Vector3(facing < 0 ? -1f : 1f, 1f, 1f);
		racoonPopUp.transform.localScale = facingScale_;
		showDelay_ = delay;
	}

	public void showPopUp()
	{
		racoonPopUp.SetActive(true);
		racoonPopUp.transform.localScale = Vector3.zero;
		LeanTween.scale(racoonPopUp, facingScale_, 0.2f).setDelay(showDelay_).setEaseOutBack();
		showDelay_ = 0f;
	}

	public void hidePopUp()
	{
		racoonPopUp.SetActive(false);
	}
}
