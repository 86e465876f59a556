/*
 * A float point with x, y and z (z is 0 in the two-argument form) that converts to Vector2,
 * Vector3 or GridPoint.
 */
using UnityEngine;

public class SCPoint:ELObject
{
	public float x;
	public float y;
	public float z;
	
	public SCPoint ():base()
	{}
	
	public SCPoint(float x,float y):base()
	{
		this.x = x;
		this.y = y;
		this.z = 0;
	}
	
	public SCPoint(float x,float y,float z):base()
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
	
	private void setPoint(float x,float y)
	{
		this.x = x;
		this.y = y;
		this.z = 0;
	}
	
	private void setPoint(float x,float y,float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
    }
	
	public Vector2 getCCPoint()
	{
		return new Vector2(x, y);
	}
    
    public Vector3 getCCPoint3()
    {
        return new Vector3(x, y,z);
    }

    public GridPoint getGridPoint()
    {
        // The int casts truncate toward zero, so (2.7, -1.5) becomes grid point (2, -1).
        return new GridPoint((int)x, (int)y);
    }
}
