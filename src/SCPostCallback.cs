/// <summary>
/// Game state listener used when the game state is force-posted from SCMainController.
/// </summary>
public interface SCPostCallback : SCGameStateDelegate
{
}
