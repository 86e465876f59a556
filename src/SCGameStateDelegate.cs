/// <summary>
/// Listener passed to SCGameStateHandler when the game state is posted.
/// </summary>
public interface SCGameStateDelegate
{
}
