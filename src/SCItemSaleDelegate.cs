/// <summary>
/// Told by SCItemSaleLayer when its sell button is pressed.
/// </summary>
public interface SCItemSaleDelegate
{
	void onSellButtonPressed();
}
