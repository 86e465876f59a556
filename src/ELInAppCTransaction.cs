/*
 * Holds the details of one in-app purchase as a Unity component: transaction and product
 * identifiers, receipt, amount, timestamp and payment gateway, plus currency, order, request,
 * message, security and state values. Six setters fill the identifier, receipt, product,
 * timestamp, amount and gateway fields, and every field is read back through its own getter.
 */
using UnityEngine;

public class ELInAppCTransaction : MonoBehaviour
{

	private string transactionIdentifier_;
	private string transactionReceipt_;
	private string productIdentifier_;
	/// <summary>
	/// Held as a float, so a price keeps only single precision.
	/// </summary>
	private float amount_;
	private int currency_;
	private string currencyType_;
	private string orderId_;
	private string requestId_;
	private string exceptionTrace_;
	private string paymentGateway_;
	/// <summary>
	/// A 64-bit value whose unit is whatever the caller of setTransactionTimeStamp passes in.
	/// </summary>
	private  long transactionTimeStamp_;
	private string awardCurrencyType_;
	private string displayMsg_;
	private string security_;
	private int transactionState_;

	public void setTransactionIdentifier (string tid)
	{
		transactionIdentifier_ = tid;
	}

	/// <summary>
	/// The setter's spelling differs from getTransactionReceipt, so search for both names when
	/// renaming.
	/// </summary>
	public void setTransactionRecipt (string trecipt)
	{
		transactionReceipt_ = trecipt;
	}

	public void setProductIdentifier (string pId)
	{
		productIdentifier_ = pId;
	}

	public void setTransactionTimeStamp (long tStamp)
	{
		transactionTimeStamp_ = tStamp;
	}

	public void setAmount (float amount)
	{
		amount_ = amount;
	}

	public void setTransactionPaymentGateway (string gateway)
	{
		paymentGateway_ = gateway;
	}

	public string getTransactionIdentifier (){
		return transactionIdentifier_;
	}

	public string getTransactionReceipt (){
		return transactionReceipt_;
	}

	public string getProductIdentifier() {
		return productIdentifier_;
	}

	public float getAmount() {
		return amount_;
	}

	public int getCurrency() {
		return currency_;
	}

	public string getCurrencyType() {
		return currencyType_;
	}

	public string getOrderId() {
		return orderId_;
	}

	public string getRequestId() {
		return requestId_;
	}

	public string getExceptionTrace() {
		return exceptionTrace_;
	}

	public string getPaymentGateway() {
		return paymentGateway_;
	}

	public long getTransactionTimeStamp() {
		return transactionTimeStamp_;
	}

	public string getAwardCurrencyType() {
		return awardCurrencyType_;
	}

	public string getDisplayMsg() {
		return displayMsg_;
	}

	public string getSecurity() {
		return security_;
	}

	public int getTransactionState() {
		return transactionState_;
	}
}
