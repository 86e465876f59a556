/*
 * Base popup layer with no-op hooks for subclasses to override.
 */
using UnityEngine;

public class SCLayer : SCBasePopUp
{
	public virtual SCObject getobjectModel()
	{
		return null;
	}

	public virtual void resourceNeededCallback(bool result, int gemUsed)
	{
	}
}
