/// <summary>
/// Told by the custom offer popups when their buy button is pressed.
/// </summary>
public interface SCCustomOfferDelegate
{
	void btnBuyOfferPressed();
}
