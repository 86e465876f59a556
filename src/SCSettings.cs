using BitBenderGames;
using UnityEngine;
using UnityEngine.UI;

public class SCSettings
{
	public static int getImageNumberForPercentAndTotalCount (int totalCount, float percent)
	{
		int load = 0;
		if (totalCount > 1) {
			// The division is integer, so the step is already whole. With totalCount 5 the step is
			// 25, and percent 60 gives load 2 and image 3. With totalCount 1 or less the result is
			// always image 1.
			float waterDropDelta = Mathf.Floor (100 / (totalCount - 1));
			load = (int)Mathf.Floor (percent / waterDropDelta);
		}
		return load + 1;
	}

	public static GridPoint getPointAt(Vector2 position)
	{
		return GridManager.instance.GetGridPosition (position);
	}

	public static bool isTopBorderPoint(GridPoint modelPoint)
	{
		// Rows 0, 1 and 2 form the top border.
		if (modelPoint.x < 3) {
			return true;
		}
		return false;
	}

	public static bool isTopBottomBorderPoint(GridPoint modelPoint)
	{
		// Rows 66 and above count as the bottom border.
		if (modelPoint.x > 65) {
			return true;
		}
		return false;
	}

	public static bool isModelPointValid(GridPoint modelPoint)
	{
		Vector2 numberOfCells = new Vector2 (GridManager.instance.numOfRows,GridManager.instance.numOfColumns);
		// x is bounded by the row count and y by the column count, so x is the row index.
		if((modelPoint.x < 0 || modelPoint.x  >= numberOfCells.x  || modelPoint.y < 0  || modelPoint.y >= numberOfCells.y))
		{
			return false;
		}
		return true;
	}

	static public bool isModelPointOnRoadPath(GridPoint modelPoint)
	{
		// This matches any row above 63 with a non-negative y, or columns 22 to 28 from row 38
		// onward.
		if ((modelPoint.x > 63 && modelPoint.y >= 0) ||

		    (modelPoint.y > 21 && modelPoint.y < 29
		    && modelPoint.x >= 38))
			return true;

		else
			return false;
	}

	public static Vector2 GetPositionAtGridPoint(GridPoint cooordinate)
	{
		
		return GridManager.instance.map_to_screen(cooordinate.x, cooordinate.y);
	}

	public static   GridPoint GetGridPointFromScreenPosition(Vector2 touch)
	{
		Vector3 mouseDownPosition = MobileTouchCamera.Instance.main.ScreenToWorldPoint (new Vector3(touch.x,touch.y,0));
		Vector2 modelVectorPoint = GridManager.instance.screen_to_map (mouseDownPosition.x, mouseDownPosition.y);
		// The map coordinates are truncated toward zero and then shifted by one. For example, 4.7
		// becomes grid 5.
		GridPoint modelPoint = new GridPoint ((int)modelVectorPoint.x + 1,(int)modelVectorPoint.y + 1);
		return modelPoint;

	}

	public static bool isTransparentWithSprite(SpriteRenderer sp,Vector3 pos)
	{
		
		var rt = sp.sprite.texture; // the texture used by the sprite
		//this gives us width-height in  size in world space
		var sz = sp.bounds.max - sp.bounds.min;
		//project the sprite size from world to screen space
		sz = Camera.main.WorldToScreenPoint(sp.bounds.max) - Camera.main.WorldToScreenPoint(sp.bounds.min);

		//tap point - botleft which is min, min of bounds
		var m = pos - Camera.main.WorldToScreenPoint(sp.bounds.min);
		//so remaining point has to converted to image pixels.in image space
		Color	colorOfPixel =  rt.GetPixel((int)((m.x/sz.x)*rt.width),(int)((m.y/sz.y)*rt.height));
		// Alpha that is only near zero still counts as transparent. GetPixel requires the texture
		// to be readable.
		if(Mathf.Approximately (colorOfPixel.a, 0))
			return true;
		return false;
	}

	public static bool isTransparentWithSprite(Image sp,Vector3 pos)
	{

		var rt = sp.sprite.texture; // the texture used by the sprite
		//this gives us width-height in  size in world space
		var sz = sp.rectTransform.TransformPoint(sp.rectTransform.rect.max) - sp.rectTransform.TransformPoint(sp.rectTransform.rect.min);
		//project the sprite size from world to screen space
		sz = Camera.main.WorldToScreenPoint(sp.rectTransform.TransformPoint(sp.rectTransform.rect.max)) - Camera.main.WorldToScreenPoint(sp.rectTransform.TransformPoint(sp.rectTransform.rect.min));

		//tap point - botleft which is min, min of bounds
		var m = pos - Camera.main.WorldToScreenPoint(sp.rectTransform.TransformPoint(sp.rectTransform.rect.min));
		//so remaining point has to converted to image pixels.in image space
		Color	colorOfPixel =  rt.GetPixel((int)((m.x/sz.x)*rt.width),(int)((m.y/sz.y)*rt.height));
		if(Mathf.Approximately (colorOfPixel.a, 0))
			return true;
		return false;
	}

	public static bool isTransparentWithSprite(SpriteRenderer sp,Vector3 pos, string path)
	{

		var rt = sp.sprite.texture; // the texture used by the sprite
		//this gives us width-height in  size in world space
		var sz = sp.bounds.max - sp.bounds.min;
		//project the sprite size from world to screen space
		sz = Camera.main.WorldToScreenPoint(sp.bounds.max) - Camera.main.WorldToScreenPoint(sp.bounds.min);

		//tap point - botleft which is min, min of bounds
		var m = pos - Camera.main.WorldToScreenPoint(sp.bounds.min);
		//so remaining point has to converted to image pixels.in image space
		Color	colorOfPixel =  rt.GetPixel((int)((m.x/sz.x)*rt.width),(int)((m.y/sz.y)*rt.height));
		if(Mathf.Approximately (colorOfPixel.a, 0))
			return true;
		return false;
	}


}
