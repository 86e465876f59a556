/// <summary>
/// Told by SCInAppOverlay how a purchase or restore started from it ended.
/// </summary>
public interface SCInAppOverlayDelegate
{
	void inAppSuccessForIdentifier();
	void inAppSuccessForIdentifierBeforeForcePost();
	void inAppPurchaseSuccessForIdentifier();
	void inAppFailedForIdentifier();
	void inAppRestoreSuccess();
	void inAppRestoreFailed();
}
