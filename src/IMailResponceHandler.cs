/// <summary>
/// Told by SCRateUsManager whether the report email was sent.
/// </summary>
public interface IMailResponceHandler
{
	void onMailResponce(EmailResult result);
}
