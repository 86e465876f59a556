/// <summary>
/// SCObject with no own state; the full constructor passes location before visitorId to the base.
/// </summary>
public class SCWalkModel : SCObject
{
	public SCWalkModel()
	{
	}

	public SCWalkModel(string clientId, string visitorId, GridPoint location, sc_kObjectType type)
		: base(clientId, location, visitorId, type)
	{
	}
}
