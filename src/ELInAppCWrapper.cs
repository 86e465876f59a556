

/*
 * Routes in-app purchase requests and their results between the game and a store purchaser through
 * one lazily created shared wrapper. Each request method that takes a delegate stores it in the
 * single delegate_ field and replaces any earlier one, so every later result goes to the most
 * recent caller. The wrapper itself implements ELInAppCWrapperDelegate and passes itself to
 * InAppPurchaser.BuyProduct. Results that arrive through those interface methods are forwarded to
 * the did* methods, which call the stored delegate only when it is not null. InappTransactionModel
 * is a small holder for coins, gems, a message and a purchased flag.
 */
using UnityEngine;


//External Libraries require for In-App functionality.

public partial class ELInAppCWrapper  : ELInAppCWrapperDelegate
{


	/// <summary>
	/// Shared by every request and callback. Set it before starting a request, or the null checks
	/// below drop the results.
	/// </summary>
	private ELInAppCWrapperDelegate delegate_;
	private static ELInAppCWrapper instance_ = null;

	public ELInAppCWrapper ()
	{
	}

	/// <summary>
	/// Creates the instance on the first call. The public constructor still allows separate
	/// instances, each with its own delegate_.
	/// </summary>
	public static ELInAppCWrapper sharedInstance ()
	{
		if (instance_ == null) {
			
			instance_ = new ELInAppCWrapper ();
		}
		return instance_;
	}

	public void consumePendingItems (ELInAppCWrapperDelegate aDelegate)
	{
		delegate_ = aDelegate;
	}

	public void setDelegate (ELInAppCWrapperDelegate aDelegate)
	{
		delegate_ = aDelegate;
	}

	public void completeFailedTransaction ()
	{

	}

	public void configureProducts (ELArray anArray){
	}

	//Load Products Method here
	public  void loadProducts (ELInAppCWrapperDelegate aDelegate)
	{
		delegate_ = aDelegate;

	}

	//Verify the pending transaction methods.
	public static string  getAnyPendingTransaction(ELInAppCWrapperDelegate aDelegate)
	{
		return null;
	}

	//Start called for the InApp activity and also for the ads functionality.
	public void inappStartCalled()
	{

	}

	//End called for the InApp activity and also for the ads functionality.
	public void inappEndCalled()
	{

	}

	public void restoreStoreProducts (ELInAppCWrapperDelegate aDelegate)
	{
		delegate_ = aDelegate;
	}

	/// <summary>
	/// The delegate is stored before BuyProduct runs, so a result reported back through this
	/// wrapper already finds it.
	/// </summary>
	public void buyProductWithIdentifier (string productIdentifier, ELInAppCWrapperDelegate aDelegate)
	{
		delegate_ = aDelegate;

        InAppPurchaser.instance.BuyProduct(productIdentifier, this);

        Debug.Log("Call the app store here ");
	}

	public void finishProductBuy ()
	{

	}

	public void checkAndAwardNextPendingTransaction ()
	{

	}


	public void didAddCoins (int coins)
	{
	}

	public void didAddGems (int gems)
	{
	}

	public void didLoadProductsSuccessfully ()
	{
		if (delegate_ != null) {

			delegate_.productsLoadedSuccessfully ();
		}
	}

	public void didRestoreProductFailed()
	{
		if (delegate_ != null) {
			
			delegate_.failedToRestoreProduct ();			
		}
        
	}

	public void didRestoreProductSuccessfully (string transaction, bool shouldRemove)
	{
		if (delegate_ != null) {
			
			delegate_.productRestoredSuccessfully (transaction,shouldRemove);
		}

	}

	public void didLoadProductsFailed ()
	{
		if (delegate_ != null) {
			
			delegate_.failedToLoadProducts ();
		}
       
	}

	public void didPurchaseProductSuccessfully (string aTransaction)
	{
		if (delegate_ != null) {
            delegate_.productPurchasedSuccessfully (aTransaction);
		}
	}

	public void inAppShowProgress()
	{
		//Calling delegate method here.
		if (delegate_ != null) {
			
			delegate_.inAppShowProgress ();
		}
	}

	public void inAppHideProgress()
	{
		//Calling delegate method here.
		if (delegate_ != null) {
			
			delegate_.inAppHideProgress ();
		}
	}

	public void failedToPurchaseProduct (string transaction)
	{

		if (delegate_ != null) {
			
			delegate_.failedToPurchaseProduct (transaction);
		}
	}

	/// <summary>
	/// Callback from the purchaser. The method of the same name on delegate_ is reached through
	/// didPurchaseProductSuccessfully and its null check.
	/// </summary>
	public void productPurchasedSuccessfully (string transaction)
	{
		didPurchaseProductSuccessfully (transaction);
	}

	public void productsLoadedSuccessfully ()
	{
		didLoadProductsSuccessfully ();
	}

	public void failedToLoadProducts ()
	{
		didLoadProductsFailed ();
	}

	public void productRestoredSuccessfully (string transaction, bool shouldRemove)
	{
		didRestoreProductSuccessfully (transaction, shouldRemove);
	}

	public void failedToRestoreProduct ()
	{
		didRestoreProductFailed ();
	}
}

/// <summary>
/// Its populate method and getters are private, so values can only be set and read from inside this
/// class.
/// </summary>
public class InappTransactionModel : ELObject
{
	protected int coins_;
	protected int gems_;
	protected string msg_;
	protected bool isPurchased_; 

	public InappTransactionModel ()
	{
	}

	//Populate the data here.
	private void populate (int coins, int gems, string msg, bool isPurchased)
	{
		coins_ = coins;
		gems_ = gems;
		msg_ = msg;
		isPurchased_ = isPurchased;
	}

	private int getCoins ()
	{
		return coins_;
	}

	private int getGems ()
	{
		return gems_;
	}

	private string getMessage ()
	{
		return msg_;
	}

	private bool getIsPurchased ()
	{
		return isPurchased_;
	}
}
