using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The project's wrapper over the store's billing. A purchase is handed to the billing service and
/// its outcome goes back to ELInAppCWrapper: success with the product identifier as the
/// transaction, failure through failedToPurchaseProduct. No receipt is checked here.
/// </summary>
public class InAppPurchaser : MonoBehaviour
{
	public static InAppPurchaser instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void BuyProduct(string productId, ELInAppCWrapper wrapper)
	{
		Debug.Log("Buying product " + productId);
		BillingStandIn.Purchase(productId,
			(string purchasedId) =>
			{
				Debug.Log("Purchase succeeded: " + purchasedId);
				wrapper.productPurchasedSuccessfully(purchasedId);
			},
			(string failedId, PurchaseFailureReason reason) =>
			{
				Debug.Log("Purchase failed: " + failedId + " (" + reason + ")");
				wrapper.failedToPurchaseProduct(failedId);
			});
	}
}
