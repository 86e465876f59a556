/// <summary>
/// Listener of an ELDialogView; the dialog keeps it in delegate__.
/// </summary>
public interface ELDialogDelegate
{
}
