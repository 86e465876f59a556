/*
 * A polygon over an ELArray of SCPoint vertices that tests whether a point lies inside it
 * (containsPoint) and whether it overlaps a rectangle (intersectsRectWithPoly).
 */
using System;
using System.Linq;
using UnityEngine;
public class SCPolygon:ELObject
{
	private int numberOfPoints_;
	
	private ELArray points_;
	
	public SCPolygon():base()
	{
		points_ = null;
	}
	
	public SCPolygon(ELArray points):base()
	{		
		points_ = points;
		numberOfPoints_ = this.points_.count();
	}
	
	
	
	public bool intersectsRectWithPoly(Rect rect)
	{
		bool result = false;
		float x = rect.position.x;
		float y = rect.position.y;
		float width = rect.size.x;
		float height = rect.size.y;
		SCPoint orign = new SCPoint(x,y);
		SCPoint dest = new SCPoint(x,y+height);
		SCPoint r = new SCPoint(x+width,y+height);
		SCPoint d = new SCPoint(x+width,y);
		
		
		// Overlap is found if any rectangle corner is inside the polygon or any polygon vertex is
		// inside the rectangle. With no points, every test is false.
		if(this.containsPoint(orign))
		{
			result = true;
		}
		else if(this.containsPoint(dest))
		{
			result = true;
		}
		else if(this.containsPoint(r))
		{
			result = true;
		}
		else if(this.containsPoint(d))
		{
			result = true;
		}
		else
		{
			for(int i = 0;i <  numberOfPoints_;i++)
			{
				Vector2 point = ((SCPoint)points_.getValueAtIndex(i)).getCCPoint();
				
				if(rect.Contains(point))
				{
					result = true;
					break;
				}
			}
		}
		
		return result;
		
	}
	
	public bool containsPoint(SCPoint point)
    {
        int i, j;
        float testx = point.x;
        float testy = point.y;
        SCPoint vi, vj;
        bool result = false;

        // This is an even-odd ray test: each edge crossing the horizontal line through the point
        // to its left flips the result. For the square (0,0),(2,0),(2,2),(0,2) and the point
        // (1,1), only the x=0 edge counts, which gives true.
        for (i = 0, j = numberOfPoints_ - 1; i < numberOfPoints_; j = i++)
        {
            vi = (SCPoint)points_.getValueAtIndex(i);
            vj = (SCPoint)points_.getValueAtIndex(j);
            if (((vi.y < testy && vj.y >= testy) || (vj.y < testy && vi.y >= testy)) 
                && (vi.x <= testx || vj.x <= testx))
            {
                if ((vi.x + (testy - vi.y) / (vj.y - vi.y) * (vj.x - vi.x)) < testx)
                {
                    result = !result;
                }
            }
        }
        return result;
    }
}
