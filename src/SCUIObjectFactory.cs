/*
 * Turns game objects into scene instances in two steps. createModelObjectR builds the model
 * subclass for an object type. getUIObjectFromModelR instantiates the matching prefab from
 * SCMainController, places it and calls Initialize with the model. createObject runs both steps
 * for a new object at a grid location, while createUIObjectFromModelR runs only the second step
 * for an existing model. Instances of several categories are parented under container GameObjects
 * held in static fields and created on first use, so all factory calls share one container per
 * category.
 */
using System;
using UnityEngine;

public class SCUIObjectFactory : MonoBehaviour
{
	/// <summary>
	/// Each container is tested against null before use. Under Unity's overloaded equality, a
	/// destroyed container also compares equal to null, so a new one is created in its place.
	/// </summary>
	private static GameObject DecorationObjects;

	private static GameObject AnimalsObjects;

	private static GameObject PetObjects;

	private static GameObject PetHouseObjects;

	private static GameObject CropObjects;

	private static GameObject MakerObjects;

	private static GameObject HabitantObjects;

	private static GameObject ExpansionsObjects;

	private static GameObject ExpansionsBorderObjects;

	private static GameObject ObstaclesObjects;

	private static GameObject FruitTrees;

	/// <summary>
	/// Creates the model first and then its scene object. A special decoration is switched to a
	/// plain decoration before either step, so both the model and the prefab choice use the
	/// decoration type. The client id is read from the game state with a flag telling whether the
	/// player is visiting a neighbor.
	/// </summary>
	public static SCUIObject createObject(VGObject vgObject, GridPoint location, Vector2 position, sc_kObjectType objType)
	{
		string serverId = "1";
		SCGameState sCGameState = SCGameState.sharedGameState(true);
		bool isVisiting = sCGameState.getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor;
		string clientId = sCGameState.getClientId(isVisiting);
		int x = location.x;
		int y = location.y;
		string key = vgObject.getKey();
		if (objType == sc_kObjectType.sc_kObjectTypeSpecialDecoration)
		{
			objType = sc_kObjectType.sc_kObjectTypeDecoration;
		}
		SCObject sCObject = createModelObjectR(serverId, clientId, x, y, key, objType);
		SCUIObject sCUIObject = getUIObjectFromModelR(sCObject, objType, position);
		return sCUIObject;
	}

	private static GameObject getObstacleObject(string pItemKey)
	{
		GameObject gameObject = null;
		if (ObstaclesObjects == null)
		{
			ObstaclesObjects = new GameObject("Obstacles");
		}
		// Only four obstacle meta keys have a prefab; any other key leaves the result null.
		// Matched instances are parented under the Obstacles container.
		switch (pItemKey)
		{
		case "1_8_1":
			gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).obsStoneOnePrefab, ObstaclesObjects.transform);
			break;
		case "1_8_2":
			gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).obsTreeOnePrefab, ObstaclesObjects.transform);
			break;
		case "1_8_3":
			gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).obsTreeTwoPrefab, ObstaclesObjects.transform);
			break;
		case "1_8_4":
			gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).obsStoneTwoPrefab, ObstaclesObjects.transform);
			break;
		}
		return gameObject;
	}

	public static SCUIObject createUIObjectFromModelR(SCObject modelObject)
	{
		GridPoint location = modelObject.getLocation();
		sc_kObjectType objectType = modelObject.getObjectType();
		// The position comes from the model's own grid location through SCSettings, so the scene
		// object is placed where the model says it is.
		Vector2 position = SCSettings.GetPositionAtGridPoint(location);
		return getUIObjectFromModelR(modelObject, objectType, position);
	}

	/// <summary>
	/// Dispatches on objtype, not on the model's runtime class. Each branch casts modelObject to
	/// the model class for that type, so a model of another class raises an InvalidCastException.
	/// Several types yield null and create no scene object, so callers must accept a null result.
	/// The last argument to Initialize differs by branch (5041, 2500, or none for decorations) and
	/// is passed through unchanged.
	/// </summary>
	public static SCUIObject getUIObjectFromModelR(SCObject modelObject, sc_kObjectType objtype, Vector2 position)
	{
		switch (objtype)
		{
		case sc_kObjectType.sc_kObjectTypeAnimal:
		{
			if (AnimalsObjects == null)
			{
				AnimalsObjects = new GameObject("Animals");
			}
			SCAnimal data = (SCAnimal)(object)modelObject;
			// The animal instance goes under the Animals container. No transform position is set
			// here; the position reaches the object only through Initialize.
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).animalPrefab, AnimalsObjects.transform);
			SCUIObject component = gameObject.GetComponent<SCUIAnimal>();
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypePets:
		{
			if (PetObjects == null)
			{
				PetObjects = new GameObject("Pets");
			}
			SCPet data = (SCPet)(object)modelObject;
			// This instance is created without a parent argument, so Unity places it at the scene
			// root.
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).petPrefab);
			SCUIObject component = gameObject.GetComponent<SCUIPet>();
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:
		{
			SCStorage data = (SCStorage)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).StorageBarnPrefeb);
			SCUIStorage component = gameObject.GetComponent<SCUIStorage>();
			// Storage prefabs have no container. The world position is set before Initialize runs,
			// and the barn and storage branches differ only in the prefab used.
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
		{
			SCStorage data = (SCStorage)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).StoragePrefeb);
			SCUIStorage component = gameObject.GetComponent<SCUIStorage>();
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			return component;
		}
		// Road side shops get no scene object from this factory.
		case sc_kObjectType.sc_kObjectTypeRoadSideShop:
			return null;
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
		{
			if (DecorationObjects == null)
			{
				DecorationObjects = new GameObject("Decorations");
			}
			// Decorations and special decorations share this branch. The position is set on the
			// transform, and Initialize takes only the model and position.
			SCDecoration data = (SCDecoration)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).decorationsPrefab, DecorationObjects.transform);
			SCUIDecoration component = gameObject.GetComponent<SCUIDecoration>();
			gameObject.transform.position = position;
			component.Initialize(data, position);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeOrdersBoard:
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).ordersBoardPrefab);
			// The board component is handed to the truck order manager, so the order system can
			// reach the board this call creates.
			SCGameState.sharedGameState(true).getTruckOrderManager().setSCOrdersBoard(gameObject.GetComponent<SCOrdersBoard>());
			SCUIFeaturedItem sCUIFeaturedItem = gameObject.GetComponent<SCUIFeaturedItem>();
			SCFeaturedItem data = (SCFeaturedItem)(object)modelObject;
			sCUIFeaturedItem.Initialize(data, position, 2500);
			return sCUIFeaturedItem;
		}
		case sc_kObjectType.sc_kObjectTypeMailBox:
		case sc_kObjectType.sc_kObjectTypeGiftShop:
		case sc_kObjectType.sc_kObjectTypeEventBoard:
			// These three types also produce no scene object.
			return null;
		case sc_kObjectType.sc_kObjectTypeHome:
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).homePrefabs);
			SCUIFeaturedItem sCUIFeaturedItem = gameObject.GetComponent<SCUIFeaturedItem>();
			SCFeaturedItem data = (SCFeaturedItem)(object)modelObject;
			sCUIFeaturedItem.Initialize(data, position, 2500);
			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			// A claimable quest, meaning any index other than -1, shows the award icon on the
			// home. The owner flag passed with it is false while visiting a neighbor.
			int firstClaimableQuestIndex = questManager.getFirstClaimableQuestIndex();
			bool isOwner = true;
			if (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
			{
				isOwner = false;
			}
			if (firstClaimableQuestIndex != -1)
			{
				sCUIFeaturedItem.showNotificationSprite(isOwner, "awardIcon");
			}
			return sCUIFeaturedItem;
		}
		case sc_kObjectType.sc_kObjectTypePetHouse:
		{
			if (PetHouseObjects == null)
			{
				PetHouseObjects = new GameObject("PetHouse");
			}
			SCPetHouse data = (SCPetHouse)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).petHousePrefab, PetHouseObjects.transform);
			SCUIObject component = gameObject.GetComponent<SCUIPetHouse>();
			// Pet houses are parented under their container and positioned before Initialize, like
			// the other placed buildings.
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeHabitant:
		{
			if (HabitantObjects == null)
			{
				HabitantObjects = new GameObject("Habitants");
			}
			SCHabitant data = (SCHabitant)(object)modelObject;
			// The habitant instance goes under the Habitants container and, like animals, receives
			// its position only through Initialize.
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).habitantprefab, HabitantObjects.transform);
			SCUIHabitant component = gameObject.GetComponent<SCUIHabitant>();
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypePatch:
		{
			if (CropObjects == null)
			{
				CropObjects = new GameObject("Crops");
			}
			SCPllowPatch data = (SCPllowPatch)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).pllowPatchPrefeb, CropObjects.transform);
			SCUIPllowPatch component = gameObject.GetComponent<SCUIPllowPatch>();
			gameObject.transform.position = position;
			// Patches are initialized with 2500 rather than the 5041 used by most branches.
			component.Initialize(data, position, 2500);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeMaker:
		{
			if (MakerObjects == null)
			{
				MakerObjects = new GameObject("Makers");
			}
			SCMaker data = (SCMaker)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).makersPrefab, MakerObjects.transform);
			SCUIMaker component = gameObject.GetComponent<SCUIMaker>();
			gameObject.transform.position = position;
			// The maker is given zero scale before Initialize runs, after its position is set.
			gameObject.transform.localScale = Vector3.zero;
			component.Initialize(data, position, 2500);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeTree:
		{
			if (FruitTrees == null)
			{
				FruitTrees = new GameObject("FruitTrees");
			}
			SCTrees data = (SCTrees)(object)modelObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).fruitTreePrefab, FruitTrees.transform);
			SCUITree component = gameObject.GetComponent<SCUITree>();
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeObstacle:
		{
			// This branch needs an existing SCObstacle model, because createModelObjectR returns
			// none for obstacles. The prefab is chosen by the obstacle's meta key through
			// getObstacleObject.
			SCObstacle sCObstacle = (SCObstacle)(object)modelObject;
			string key = sCObstacle.getMetaModel().getKey();
			GameObject obstacleObject = getObstacleObject(key);
			SCUIObstacle component = obstacleObject.GetComponent<SCUIObstacle>();
			obstacleObject.transform.position = position;
			component.Initialize(sCObstacle, position, 2500);
			// The component's sp_ is disabled after Initialize, so this runs last in the branch.
			component.sp_.enabled = false;
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeExpansion:
		{
			if (ExpansionsObjects == null)
			{
				ExpansionsObjects = new GameObject("Expansions");
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).expansionPrefab, ExpansionsObjects.transform);
			SCUIExpansion component = gameObject.GetComponent<SCUIExpansion>();
			SCExpansion data = (SCExpansion)(object)modelObject;
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			// Once the expansion is initialized, the border manager draws a border around it. Each
			// expansion created here therefore also goes through the border manager singleton.
			SCExpansionBorderManager.sharedExpansionBorderManager().drawBorderAroundObject(component);
			return component;
		}
		case sc_kObjectType.sc_kObjectTypeExpansionBorder:
		{
			if (ExpansionsBorderObjects == null)
			{
				ExpansionsBorderObjects = new GameObject("ExpansionsBorders");
			}
			// Expansion borders get their own container, separate from expansions.
			GameObject gameObject = UnityEngine.Object.Instantiate(SCMainController.sharedMainController(true).expansionBorderPrefab, ExpansionsBorderObjects.transform);
			SCUIExpansionBorder component = gameObject.GetComponent<SCUIExpansionBorder>();
			SCExpansionBorder data = (SCExpansionBorder)(object)modelObject;
			gameObject.transform.position = position;
			component.Initialize(data, position, 5041);
			return component;
		}
		default:
			// Any type not listed above gets a base SCUIObject built straight from the model and
			// position, with no prefab.
			return new SCUIObject(modelObject, position, 5041);
		}
	}

	/// <summary>
	/// Maps each object type to its model class and passes the client id, a grid point built from x
	/// and y, and the key. Special decorations become SCDecoration with the plain decoration type.
	/// Home and orders board share SCFeaturedItem, and barn and storage share SCStorage. Obstacles
	/// get no model, so null is returned. Any other type gets a base SCObject that keeps the given
	/// type.
	/// </summary>
	public static SCObject createModelObjectR(string serverId, string clientId, int x, int y, string key, sc_kObjectType type)
	{
		GridPoint location = new GridPoint(x, y);
		switch (type)
		{
		case sc_kObjectType.sc_kObjectTypeAnimal:
			return new SCAnimal(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
			return new SCDecoration(clientId, location, key, sc_kObjectType.sc_kObjectTypeDecoration);
		case sc_kObjectType.sc_kObjectTypePets:
			return new SCPet(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeHome:
		case sc_kObjectType.sc_kObjectTypeOrdersBoard:
			return new SCFeaturedItem(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
			return new SCStorage(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypePetHouse:
			return new SCPetHouse(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeHabitant:
			return new SCHabitant(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypePatch:
			return new SCPllowPatch(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeMaker:
			return new SCMaker(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeTree:
			return new SCTrees(clientId, location, key, type);
		case sc_kObjectType.sc_kObjectTypeObstacle:
			return null;
		default:
			return new SCObject(clientId, location, key, type);
		}
	}
}
