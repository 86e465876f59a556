/// <summary>
/// Receives the results of ELInAppCWrapper: product loading, purchases, restores and the progress
/// indicator.
/// </summary>
public interface ELInAppCWrapperDelegate
{
	void productsLoadedSuccessfully();
	void failedToLoadProducts();
	void productPurchasedSuccessfully(string transaction);
	void failedToPurchaseProduct(string transaction);
	void productRestoredSuccessfully(string transaction, bool shouldRemove);
	void failedToRestoreProduct();
	void inAppShowProgress();
	void inAppHideProgress();
}
