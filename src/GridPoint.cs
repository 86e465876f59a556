/// <summary>
/// A cell of the farm grid: x and y are the model coordinates.
/// </summary>
public class GridPoint
{
	public int x;
	public int y;

	public GridPoint()
	{
		x = 0;
		y = 0;
	}

	public GridPoint(int aX, int aY)
	{
		x = aX;
		y = aY;
	}
}
