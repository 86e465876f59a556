/// <summary>
/// A cell of the farm grid: x and y are the model coordinates. A value type: fields of this type are usable
/// without being assigned (SCUIObject.currentLocation_), and nothing compares one with null.
/// </summary>
[System.Serializable]
public struct GridPoint
{
	public int x;
	public int y;

	public GridPoint(int aX, int aY)
	{
		x = aX;
		y = aY;
	}
}
