/// <summary>
/// Listener of a VGRequestHandler.
/// </summary>
public interface VGRequestHandlerDelegate
{
}
