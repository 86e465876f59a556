/// <summary>
/// A border tile with a fixed image and type whose footprint is an adjustable width by height, 1 by
/// 1 from the parameterless constructor.
/// </summary>
public class SCExpansionBorder:SCObject
{
	private int width_;
	private int height_;
	
	public SCExpansionBorder():base()
	{
		width_=1;
		height_=1;
	}
	
	/// <summary>
	/// Width and height stay at their int defaults of 0 through this constructor until setSize is
	/// called.
	/// </summary>
	public SCExpansionBorder(string clientId, GridPoint loc, string key, sc_kObjectType type):base(clientId, loc, key, type)
	{
		
	}

	public override string getImagesPath(sc_kObjectOrientation pOrientation)
	{
		return "stone_0";
	}
	
	public override sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeExpansionBorder;
	}
	
	public override GridSize getSize()
	{
		return new GridSize(width_, height_);
	}

	public void setSize(GridSize size)
	{
		width_=size.width;
		height_=size.height;
	}
}
