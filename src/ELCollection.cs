/// <summary>
/// Abstract base for collections that report their element count.
/// </summary>
public abstract class ELCollection:ELObject
{

	public abstract int count();
	
	protected ELCollection()
	{
	}
}
