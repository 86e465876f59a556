/*
 * Response holder whose data map and response time are readable through getters; status, code and
 * message are kept as private fields.
 */
using LitJson;


public class VGResponse : ELObject
{
	private bool responseStatus_;
	private int responseCode_;
	private string responseMessage_;
	private double responseTime_;
	private ELMap responseMap_;

	
	public VGResponse ()
	{
	}
	
	public ELMap getResponseMap()
	{
		return this.responseMap_;
	}
	
	public double getResponseTime()
	{
		return this.responseTime_;
	}
}
