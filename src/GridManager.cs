using UnityEngine;

/// <summary>
/// The isometric farm grid: converts between grid cells and world positions and records which
/// tiles are occupied. Cell (x, y) lies at ((x - y) * width / 2, -(x + y) * height / 2), so rows
/// and columns run down the screen and larger x + y is nearer the viewer.
/// </summary>
public class GridManager : MonoBehaviour
{
	public static GridManager instance;

	// One tile is 128 x 64 world units (2:1 isometric); the farm is 71 x 71 tiles.
	public float gridCellWidth = 128f;
	public float gridCellHeight = 64f;
	public float numOfColumns = 71f;
	public float numOfRows = 71f;

	// Occupied tiles, indexed [x, y].
	private bool[,] tileStatus_;

	void Awake()
	{
		instance = this;
		tileStatus_ = new bool[(int)numOfRows, (int)numOfColumns];
	}

	public Vector2 map_to_screen(int x, int y)
	{
		return new Vector2((x - y) * gridCellWidth / 2f, -(x + y) * gridCellHeight / 2f);
	}

	public Vector2 screen_to_map(float x, float y)
	{
		float a = x / gridCellWidth;
		float b = y / gridCellHeight;
		return new Vector2(a - b, -a - b);
	}

	/// <summary>
	/// The cell nearest to a world position.
	/// </summary>
	public GridPoint GetGridPosition(Vector2 position)
	{
		Vector2 mapPoint = screen_to_map(position.x, position.y);
		return new GridPoint(Mathf.RoundToInt(mapPoint.x), Mathf.RoundToInt(mapPoint.y));
	}

	public void SetTileStatus(int x, int y, bool isOccupied)
	{
		tileStatus_[x, y] = isOccupied;
	}
}
