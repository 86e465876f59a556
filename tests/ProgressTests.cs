using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : System.IDisposable
{
	// Offline, so the HUD's offer-feed download does not go out to the network.
	static string Start(string persistent = null)
	{
		PlayerLoopStandIn.InternetReachability = NetworkReachability.NotReachable;
		return Play.StartGame(persistent);
	}

	public void Dispose()
	{
		PlayerLoopStandIn.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static ELMap SavedData(string persistent)
	{
		UnityPlayer.RunFrames(5 * 30);
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		return (ELMap)saved.getValueForKey("data");
	}

	static SCUIPllowPatch Patch(string clientId)
	{
		return Object.FindObjectsOfType<SCUIPllowPatch>().First(p => p.modelObject_.getClientId() == clientId);
	}

	// The player drags the sickle from the patch's window over the patch.
	static void Harvest(string clientId)
	{
		SCUIPllowPatch patch = Patch(clientId);
		SCPllowPatchOperation sickle = PlayerLoopStandIn.AddSceneComponent<SCPllowPatchOperation>(new GameObject("sickle"));
		sickle.setOperationType(sc_kPllowOperationType.sc_Knife);
		SCMainController.sharedMainController().selectedObject_ = patch;
		sickle.collidedObject = patch;
		sickle.handleCollision();
	}

	// Taps the farm house, which opens the achievements.
	static SCQuestsPopUp OpenQuests()
	{
		SCUIObject home = Object.FindObjectsOfType<SCUIFeaturedItem>().First(o => o.modelObject_ != null && o.getObjectType() == sc_kObjectType.sc_kObjectTypeHome);
		SCMainController.sharedMainController().handelClickOnObjects(home);
		UnityPlayer.RunFrames(30);
		return SCQuestsPopUp.questsPopup;
	}

	static SCQuestsCell Cell(SCQuestsPopUp popup, string questName)
	{
		return popup.scroller.GetComponentsInChildren<SCQuestsCell>().First(c => c.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == questName));
	}

	[Fact]
	public void HarvestedWheatCompletesAQuestStageWhoseRewardIsClaimed()
	{
		string persistent = Start();
		long gems = User().getBucks();
		long xp = User().getExperience();

		// "Wheat Farmer" stage 1: harvest 2 wheat (5 XP, 2 gems); the start farm has two grown wheat fields.
		Harvest("p1");
		Harvest("p2");
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusClaimable, quest.getStatus());
		UnityPlayer.RunFrames(10);
		SCAchievementCompletePopUp done = SCAchievementCompletePopUp.instance;
		Assert.Contains(done.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "Wheat Farmer 1");
		done.Close();
		UnityPlayer.RunFrames(10);

		SCQuestsPopUp popup = OpenQuests();
		Assert.True(popup.gameObject.activeInHierarchy);
		SCQuestsCell cell = Cell(popup, "Wheat Farmer");
		Assert.Contains(cell.GetComponentsInChildren<UnityEngine.UI.Button>(), b => b.gameObject.activeSelf);
		cell.claimButtonPressed();
		UnityPlayer.RunFrames(30);

		Assert.Equal(gems + 2, User().getBucks());
		Assert.Equal(xp + 5, User().getExperience());
		Assert.Equal(2, (int)quest.getStage());
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());
		ELMap saved = (ELMap)((ELArray)SavedData(persistent).getValueForKey("achievements")).getValueAtIndex(0);
		Assert.Equal("2_3_1", saved.getStringValueForKey("meta_id", ""));
		Assert.Equal(2, saved.getIntValueForKey("stage", 0));
		Assert.Equal(2, saved.getIntValueForKey("count", 0));
	}

	[Fact]
	public void AStageNotYetCompleteCannotBeClaimed()
	{
		Start();
		long gems = User().getBucks();
		long xp = User().getExperience();

		Harvest("p1");
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());

		SCQuestsCell cell = Cell(OpenQuests(), "Wheat Farmer");
		Assert.Contains(cell.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "1/2");
		Assert.DoesNotContain(cell.GetComponentsInChildren<UnityEngine.UI.Button>(), b => b.gameObject.activeSelf);
		cell.claimButtonPressed();
		UnityPlayer.RunFrames(30);

		Assert.Equal(gems, User().getBucks());
		Assert.Equal(xp, User().getExperience());
		Assert.Equal(1, (int)quest.getStage());
	}

	[Fact]
	public void AClaimedRewardIsNotGivenTwiceNorAfterARestart()
	{
		string persistent = Start();
		Harvest("p1");
		Harvest("p2");
		SCAchievementCompletePopUp.instance.Close();
		UnityPlayer.RunFrames(10);
		SCQuestsCell cell = Cell(OpenQuests(), "Wheat Farmer");
		cell.claimButtonPressed();
		long gems = User().getBucks();
		cell.claimButtonPressed();
		UnityPlayer.RunFrames(5 * 30);
		Assert.Equal(gems, User().getBucks());
		UnityPlayer.Quit();

		Start(persistent);
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		Assert.Equal(2, (int)quest.getStage());
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());
		Cell(OpenQuests(), "Wheat Farmer").claimButtonPressed();
		UnityPlayer.RunFrames(30);
		Assert.Equal(gems, User().getBucks());
	}
}
