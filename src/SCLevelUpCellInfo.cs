/// <summary>
/// One item shown in the level-up popup: how many are granted or unlocked, its name, its asset
/// path, whether it is new at this level, and its store key.
/// </summary>
public class SCLevelUpCellInfo : ELObject
{
	private int count_;
	private string name_;
	private string assetPath_;
	private bool isNew_;
	private string metaId_;

	public SCLevelUpCellInfo(int count, string name, string assetPath, bool isNew, string metaId)
	{
		count_ = count;
		name_ = name;
		assetPath_ = assetPath;
		isNew_ = isNew;
		metaId_ = metaId;
	}

	public int getCount()
	{
		return count_;
	}

	public string getName()
	{
		return name_;
	}

	public string getAssetPath()
	{
		return assetPath_;
	}

	public bool getIsNew()
	{
		return isNew_;
	}

	public string getMetaId()
	{
		return metaId_;
	}
}
