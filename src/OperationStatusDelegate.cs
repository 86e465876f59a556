/// <summary>
/// Told by SCNewsPanelManager whether a reward code was accepted; the string is the message to show.
/// </summary>
public interface OperationStatusDelegate
{
	void OnOperationSuccess(string msg);
	void OnOperationFailed(string msg);
}
