// Stand-in for the store's purchase failure reasons, reported by BillingStandIn.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}
}
