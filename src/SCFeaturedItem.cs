/// <summary>
/// A featured item on the grid that serializes only the base fields and takes its image name from
/// its resource folder, with homes choosing one of three images by completed achievements.
/// </summary>
public class SCFeaturedItem : SCObject
{
	public SCFeaturedItem()
	{
		objectType_=sc_kObjectType.sc_kObjectTypeFeaturedItem;
	}
	
	public SCFeaturedItem(string clientId, GridPoint loc, string key, sc_kObjectType type):base(clientId, loc, key, type)
	{
		
	}

	public override string getAsJSON()
	{
		string json=base.getAsJSON()+"}";

		return json;
	}

	public override bool populate(ELMap aMap)
	{
		bool isPopulated=base.populate(aMap);
		if(isPopulated==false)
		{
			return false;
		}
		return true;
	}
	
	public SCVGFeaturedItemProduct getMetaModel()
	{
		return (SCVGFeaturedItemProduct)getVGObject();
	}

	public override string getImagesPath(sc_kObjectOrientation pOrientation)
	{
		SCVGProduct vgObj=(SCVGProduct)getVGObject();
		string folderName=SCUtil.getResourceFolderPath(vgObj, kGResourceType.kGResourceTypeZip);
		// Image 1 is the default for every object type.
		string iconName=folderName+"1";
		
		// Homes get image 3 once completed achievements reach the stage-two limit, else image 2 at
		// the stage-one limit; e.g. with limits 5 and 10, a count of 7 gives folder plus "2".
		sc_kObjectType curObType = getObjectType();
		if(curObType == sc_kObjectType.sc_kObjectTypeHome)
		{
			SCQuestManager questMngr = SCGameState.sharedGameState().getQuestManager();
			int completedStageCount = questMngr.getCompletedAchievementsCount();
			if(completedStageCount >= SCGameConstants.sharedGameConstants().getLimitAchievementCompleteStageTwo())
			{
				iconName = folderName + "3";
			}
			else if(completedStageCount >= SCGameConstants.sharedGameConstants().getLimitAchievementCompleteStageOne())
			{
				iconName = folderName + "2";
			}
		}
		return iconName;
	}
	
}
