/// <summary>
/// Told by VGConfigHandler whether the game configuration loaded.
/// </summary>
public interface VGConfigHandlerDelegate
{
	void configHandlerSuccess(VGConfigHandler theCurrConfigHandler);
	void configHandlerFailed(VGConfigHandler theCurrConfigHandler, string anErrorMessage, int aStatusCode);
}
