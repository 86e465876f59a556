/// <summary>
/// Listener of an SCAlertLayer.
/// </summary>
public interface SCAlertLayerDelegate
{
}
