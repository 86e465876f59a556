using UnityEngine;

/// <summary>
/// Base model of every object placed on the farm grid. It holds the object's client id ("cid"),
/// its store key ("meta_id"), its grid location ("pos_x", "pos_y"), its orientation and its type.
/// The saved game map and the delta map use the same keys, so populate reads back what getMapR
/// writes.
/// </summary>
public class SCObject : ELObject
{
	private string clientId_;
	private string storeKey_;
	private GridPoint location_;
	private sc_kObjectOrientation orientation_;

	protected sc_kObjectType objectType_;

	public SCObject()
	{
		clientId_ = string.Empty;
		storeKey_ = string.Empty;
		location_ = new GridPoint();
		orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
		objectType_ = sc_kObjectType.sc_kObjectTypeNone;
	}

	public SCObject(sc_kObjectType type) : this()
	{
		objectType_ = type;
	}

	public SCObject(string clientId, GridPoint loc, string key, sc_kObjectType type)
	{
		clientId_ = clientId;
		location_ = loc;
		storeKey_ = key;
		objectType_ = type;
		orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
	}

	public virtual GridPoint getLocation()
	{
		return location_;
	}

	public virtual void setLocation(GridPoint loc)
	{
		location_ = loc;
	}

	public virtual sc_kObjectOrientation getOrientation()
	{
		return orientation_;
	}

	public virtual void setOrientation(sc_kObjectOrientation orientation)
	{
		orientation_ = orientation;
	}

	public virtual sc_kObjectType getObjectType()
	{
		return objectType_;
	}

	public void setObjectType(sc_kObjectType type)
	{
		objectType_ = type;
	}

	public string getStoreKey()
	{
		return storeKey_;
	}

	public string getClientId()
	{
		return clientId_;
	}

	/// <summary>
	/// The store definition for the store key; null when the key is not in the loaded stores.
	/// </summary>
	public virtual VGObject getVGObject()
	{
		return VGObject.getObjectForKey(storeKey_);
	}

	/// <summary>
	/// Footprint from the grid product (or grid item) of the store key. The mirrored orientations
	/// (FrontRight and RearLeft) turn the object a quarter, so width and height swap: a 3x2 maker
	/// facing RearLeft takes 2x3 cells. An object without grid data takes one cell.
	/// </summary>
	public virtual GridSize getSize()
	{
		VGObject vgObject = getVGObject();
		GridSize size = new GridSize(1, 1);
		SCVGGridProduct gridProduct = vgObject as SCVGGridProduct;
		SCVGGridItem gridItem = vgObject as SCVGGridItem;
		if (gridProduct != null)
		{
			size = new GridSize(gridProduct.getWidth(), gridProduct.getHeight());
		}
		else if (gridItem != null)
		{
			size = new GridSize(gridItem.getWidth(), gridItem.getHeight());
		}

		sc_kObjectOrientation orientation = getOrientation();
		if (orientation == sc_kObjectOrientation.sc_kObjectOrientationFrontRight || orientation == sc_kObjectOrientation.sc_kObjectOrientationRearLeft)
		{
			size = new GridSize(size.height, size.width);
		}
		return size;
	}

	public Vector3 getAnchors()
	{
		return ((SCVGGridProduct)getVGObject()).getAnchors();
	}

	/// <summary>
	/// Image of the object: the first image in the product's zip resource folder. Subclasses with
	/// stages or thumbnails override this.
	/// </summary>
	public virtual string getImagesPath(sc_kObjectOrientation pOrientation)
	{
		return SCUtil.getResourceFolderPath(getVGObject(), kGResourceType.kGResourceTypeZip) + "1";
	}

	/// <summary>
	/// Reads the common keys. "meta_id", "pos_x" and "pos_y" are required; a missing "cid" is kept
	/// empty and a missing "orientation" keeps FrontLeft.
	/// </summary>
	public virtual bool populate(ELMap aMap)
	{
		storeKey_ = aMap.getStringValueForKey(GConstants.kG_KEY_META_ID, string.Empty);
		if (storeKey_ == string.Empty)
		{
			return false;
		}

		int x = aMap.getIntValueForKey(GConstants.kG_KEY_POS_X, -1);
		int y = aMap.getIntValueForKey(GConstants.kG_KEY_POS_Y, -1);
		if (x == -1 || y == -1)
		{
			return false;
		}
		location_ = new GridPoint(x, y);

		clientId_ = aMap.getStringValueForKey(GConstants.kG_KEY_CLIENT_ID, string.Empty);
		orientation_ = (sc_kObjectOrientation)aMap.getIntValueForKey(GConstants.kG_KEY_ORIENTATION, (int)sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);

		// The product's type tells a featured item's kind (home, orders board, ...); the farm manager sets the
		// type of the other kinds after populate.
		VGObject vgObject = getVGObject();
		if (vgObject != null && vgObject.getType() != sc_kObjectType.sc_kObjectTypeNone)
		{
			objectType_ = vgObject.getType();
		}
		return true;
	}

	public ELMap getMapR()
	{
		ELMap map = new ELMap();
		map.setKeyValue(GConstants.kG_KEY_CLIENT_ID, new ELString(clientId_));
		map.setKeyValue(GConstants.kG_KEY_META_ID, new ELString(storeKey_));
		map.setKeyValue(GConstants.kG_KEY_POS_X, new ELInt(location_.x));
		map.setKeyValue(GConstants.kG_KEY_POS_Y, new ELInt(location_.y));
		map.setKeyValue(GConstants.kG_KEY_ORIENTATION, new ELInt((int)orientation_));
		return map;
	}

	/// <summary>
	/// The common keys as a JSON object left open: subclasses append their own fields and the
	/// closing brace. Orientation is left to the subclasses that write it.
	/// </summary>
	public virtual string getAsJSON()
	{
		return "{\"cid\":\"" + clientId_ + "\",\"meta_id\":\"" + storeKey_ + "\",\"pos_x\":" + location_.x + ",\"pos_y\":" + location_.y;
	}
}
