/// <summary>
/// Told by SCDownloadHelper whether a file download ended well.
/// </summary>
public interface SCDownloadHelperDelegate
{
	void fileDownloadSuccess();
	void fileDownloadFail();
}
