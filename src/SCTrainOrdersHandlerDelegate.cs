/// <summary>
/// Listener set on SCTrainOrdersHandler.
/// </summary>
public interface SCTrainOrdersHandlerDelegate
{
}
