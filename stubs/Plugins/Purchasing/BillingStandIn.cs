// Stands in for the store's billing service and answers unpaid: every purchase fails as cancelled by the user.
namespace UnityEngine.Purchasing
{
	public static class BillingStandIn
	{
		private static bool paysForTest;

		/// <summary>
		/// Answers onFailed(productId, UserCancelled); only after a test's own SetPaysForTest(true)
		/// does it answer onPurchased(productId).
		/// </summary>
		public static void Purchase(string productId, System.Action<string> onPurchased,
			System.Action<string, PurchaseFailureReason> onFailed)
		{
			if (paysForTest)
			{
				Debug.Log("Billing stand-in: " + productId + " paid (test)");
				onPurchased(productId);
			}
			else
			{
				Debug.Log("Billing stand-in: " + productId + " not paid");
				onFailed(productId, PurchaseFailureReason.UserCancelled);
			}
		}

		/// <summary>
		/// Only tests call this.
		/// </summary>
		public static void SetPaysForTest(bool pays)
		{
			paysForTest = pays;
		}
	}
}
