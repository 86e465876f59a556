using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Farm;

// The puppy in the dog house, with the rules left from the hens and from a fruit tree (it withers; a dead tree's revival request).
public class PetTests
{

	static SCUIPetHouse DogHouse()
	{
		return (SCUIPetHouse)At(26, 40);
	}

	static long Xp()
	{
		return SCGameState.sharedGameState().getUser().getExperience();
	}

	// A tap on the pet's cell (SCMainController.singleTouchEventAtModelPoint finds it on the pets grid).
	static void TapPet(SCUIPet pet)
	{
		UnityPlayer.RunUntil(() => !BitBenderGames.FocusCameraOnItem.Instance.isCamTransitioning(), 300);
		GridPoint at = pet.getObjectLocation();
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(at, ScreenPointOf(at.x, at.y));
	}

	[Fact]
	public void FeedThePuppyFromTheDogHouse()
	{
		string persistent = Play.StartGame();
		SCUIPetHouse house = DogHouse();
		SCUIPet puppy = house.getPetsArray().Single();
		SCPetBowlManager bowls = SCGameState.sharedGameState().getPetBowlManager();
		int feed = Count("3_1_1");

		Select(house);
		Drag(Tool("3_1_1"), 26, 40, 26, 40);
		Assert.Equal(feed - 1, Count("3_1_1"));
		Assert.NotNull(bowls.getPetBowlWithFoodAvaibleForPetHouse("ph1"));

		// At the ends of its standing animation the puppy picks its next action and eats.
		UnityPlayer.RunFrames(90);

		Assert.Equal(100, ((SCPet)puppy.modelObject_).getEnergy());
		Assert.Null(bowls.getPetBowlWithFoodAvaibleForPetHouse("ph1"));
		Assert.Matches("\"pet\":\\[\\{\"cid\":\"pt1\",\"habitat_id\":\"ph1\",\"last_feed_time\":[1-9]", Saved(persistent));
	}

	// The end of its eating sequence gives the bowl back and lets the puppy be petted: the house offers feed again.
	[Fact]
	public void AfterThePuppyHasEatenTheHouseOffersFeedAgain()
	{
		Play.StartGame();
		SCUIPetHouse house = DogHouse();
		SCUIPet puppy = house.getPetsArray().Single();
		int feed = Count("3_1_1");
		Select(house);
		Drag(Tool("3_1_1"), 26, 40, 26, 40);
		UnityPlayer.RunFrames(900);

		long xp = Xp();
		for (int i = 0; i < 10 && Xp() == xp; i++)
		{
			TapPet(puppy);
			UnityPlayer.RunFrames(60);
		}
		Assert.Equal(xp + 2, Xp());

		Select(house);
		Assert.NotNull(Tool("3_1_1"));
		Drag(Tool("3_1_1"), 26, 40, 26, 40);
		Assert.Equal(feed - 2, Count("3_1_1"));
	}

	// Feed dragged over the house and on, let go on the grass, is kept, and the bowl stays empty.
	[Fact]
	public void FeedLetGoOnTheGrassAfterPassingOverTheHouseIsKept()
	{
		Play.StartGame();
		int feed = Count("3_1_1");
		Select(DogHouse());
		Drag(Tool("3_1_1"), 26, 40, 22, 48);
		Assert.Null(At(22, 48));
		Assert.Equal(feed, Count("3_1_1"));
		Assert.Null(SCGameState.sharedGameState().getPetBowlManager().getPetBowlWithFoodAvaibleForPetHouse("ph1"));
	}

	[Fact]
	public void AfterARefillTheWindowHoldsOneToolACell()
	{
		Play.StartGame();
		int feed = Count("3_1_1");

		Select(DogHouse());
		Drag(Tool("3_1_1"), 26, 40, 26, 40);
		UnityPlayer.RunFrames(2);

		Assert.Equal(feed - 1, Count("3_1_1"));
		// The refreshed window offers the whistle; its cell holds it once, so a drag on it whistles once.
		Assert.Single(Tool("pets_fetch_key").GetComponents<SCOperation>());
	}

	[Fact]
	public void PetThePuppyForXp()
	{
		Play.StartGame();
		long xp = Xp();
		TapPet(DogHouse().getPetsArray().Single());
		Assert.Equal(xp + 2, Xp());
	}

	[Fact]
	public void PettingAgainBeforeTheCoolingTimeGivesNoXp()
	{
		Play.StartGame();
		SCUIPet puppy = DogHouse().getPetsArray().Single();
		TapPet(puppy);
		long xp = Xp();
		TapPet(puppy);
		Assert.Equal(xp, Xp());
	}

	[Fact]
	public void WithoutFeedNeitherTheHensNorThePuppyAreFed()
	{
		Play.StartGame();
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey("3_1_1", Count("3_1_1"));

		Select(At(30, 40));
		Drag(Tool("3_1_1"), 30, 40, 30, 40);
		ELArray hens = SCGameState.sharedGameState().getAnimalManager().getAnimalsOfHabitat("h1");
		Assert.Equal(0L, ((SCAnimal)hens.getValueAtIndex(0)).getFeedTime());
		Assert.Equal(0L, ((SCAnimal)hens.getValueAtIndex(1)).getFeedTime());

		Select(DogHouse());
		Drag(Tool("3_1_1"), 26, 40, 26, 40);
		Assert.Null(SCGameState.sharedGameState().getPetBowlManager().getPetBowlWithFoodAvaibleForPetHouse("ph1"));
	}

	[Fact]
	public void TheAppleTreeWithersAfterItsLastHarvest()
	{
		string persistent = Play.StartGame();
		SCUITree tree = (SCUITree)At(39, 35);
		SCTrees model = (SCTrees)tree.modelObject_;
		// Two of its three harvests (harvest_frequency) already taken.
		model.current_harvest_count_ = 2;
		int apples = Count("3_3_1");

		Select(tree);
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 39, 35, 39, 35);

		Assert.Equal(apples + 2, Count("3_3_1"));
		Assert.Equal(sc_kTreeState.sc_kTreeStateWithered, model.getState());
		Assert.NotNull(Tool("3_5_2"));
		Assert.Null(Tool(Constants.KEY_COLLECT_ACTION));
		Assert.Matches("\"cid\":\"t1\",\"harvest_count\":3", Saved(persistent));
	}

	[Fact]
	public void ADeadTreeGivesNoFruitAndItsRevivalRequestStaysOnTheDevice()
	{
		Play.StartGame();
		SCUITree dead = (SCUITree)At(45, 45);
		int apples = Count("3_3_1");
		int axes = Count("3_5_2");

		Assert.Equal(kGOperationCollisionResult.kCollisionFail, dead.handleCollisionOnObject(Constants.KEY_COLLECT_ACTION));
		Assert.Equal(kGOperationCollisionResult.kCollisionDone, dead.handleCollisionOnObject("revival_request"));

		Assert.Equal(apples, Count("3_3_1"));
		Assert.Equal(axes, Count("3_5_2"));
		Assert.Equal(sc_kTreeState.sc_kTreeStateWithered, ((SCTrees)dead.modelObject_).getState());
		Assert.Same(dead, At(45, 45));
	}
}
