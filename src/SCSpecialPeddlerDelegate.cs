/// <summary>
/// Listener set on SCPeddlerSpecialOrderPopUp.
/// </summary>
public interface SCSpecialPeddlerDelegate
{
}
