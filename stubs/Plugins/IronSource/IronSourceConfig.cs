// Stand-in for the ironSource SDK's config: settings are only printed.
using UnityEngine;

public class IronSourceConfig
{
	private static IronSourceConfig instance;

	public static IronSourceConfig Instance
	{
		get
		{
			if (instance == null)
				instance = new IronSourceConfig();
			return instance;
		}
	}

	public void setClientSideCallbacks(bool status)
	{
		Debug.Log("IronSource stand-in: setClientSideCallbacks " + status);
	}
}
