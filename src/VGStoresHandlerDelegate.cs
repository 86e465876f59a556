/// <summary>
/// Told by VGStoresHandler when the stores are ready.
/// </summary>
public interface VGStoresHandlerDelegate
{
	void storeHandlerSuccess(VGStoresHandler aHandler);
}
