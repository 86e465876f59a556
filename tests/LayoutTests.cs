using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LayoutTests : System.IDisposable
{
	// Offline, so the HUD's offer-feed download does not go out to the network.
	static string Start()
	{
		PlayerLoopStandIn.InternetReachability = NetworkReachability.NotReachable;
		return Play.StartGame();
	}

	public void Dispose()
	{
		PlayerLoopStandIn.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	static SCUIObject At(int x, int y)
	{
		return SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(x, y));
	}

	static Vector2 OnScreen(SCUIObject target)
	{
		return BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(target.transform.position);
	}

	static int Count(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(key);
	}

	static string Saved(string persistent)
	{
		UnityPlayer.RunFrames(5 * 30);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}

	// The player taps a farm object; its attribute window shows the tool for it.
	static SCOperation Tap(int x, int y)
	{
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(new GridPoint(x, y), OnScreen(At(x, y)));
		UnityPlayer.RunFrames(10);
		return Object.FindObjectsOfType<SCOperation>().FirstOrDefault(o => o.getKey() != string.Empty && o.gameObject.activeInHierarchy);
	}

	// Drags the tool from the window over the object and lets go.
	static void DragOnto(SCOperation tool, SCUIObject target)
	{
		Vector2 from = tool.transform.position;
		Vector2 over = OnScreen(target);
		tool.OnPointerDown(new PointerEventData(null) { position = from });
		tool.OnBeginDrag(new PointerEventData(null) { position = from });
		tool.OnDrag(new PointerEventData(null) { position = over, delta = over - from });
		tool.OnEndDrag(new PointerEventData(null) { position = over });
		tool.OnPointerUp(new PointerEventData(null) { position = over });
	}

	[Fact]
	public void DynamiteClearsTheStone()
	{
		string persistent = Start();
		SCUIObject stone = At(30, 45);
		SCOperation dynamite = Tap(30, 45);
		Assert.Equal("3_5_1", dynamite.getKey());

		DragOnto(dynamite, stone);
		Assert.Equal(sc_kObstacleState.sc_kObstacleStateRemoving, ((SCUIObstacle)stone).getCurrentState());
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_1"));
		Assert.Null(At(30, 45));
		Assert.DoesNotContain("\"o1\"", Saved(persistent));
	}

	[Fact]
	public void TheAxeFellsTheOldTreeButNotTheStone()
	{
		Start();
		SCUIObject oldTree = At(36, 45);
		SCOperation axe = Tap(36, 45);
		Assert.Equal("3_5_2", axe.getKey());

		// The axe does nothing to a stone.
		SCUIObject stone = At(30, 45);
		Assert.Equal(kGOperationCollisionResult.kCollisionFail, ((SCUIObstacle)stone).handleCollisionOnObject(axe));

		DragOnto(axe, oldTree);
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_2"));
		Assert.Null(At(36, 45));
		Assert.NotNull(At(30, 45));
	}

	[Fact]
	public void WithoutDynamiteTheStoneStays()
	{
		Start();
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey("3_5_1", 2);
		SCUIObject stone = At(30, 45);

		DragOnto(Tap(30, 45), stone);
		UnityPlayer.RunFrames(45);

		Assert.Equal(sc_kObstacleState.sc_kObstacleStateNormal, ((SCUIObstacle)stone).getCurrentState());
		Assert.Same(stone, At(30, 45));
		Assert.True(SCResourceNeedPopUpLayer.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void TheAxeChopsAWitheredTree()
	{
		string persistent = Start();
		SCUIObject withered = At(45, 45);
		SCOperation axe = Tap(45, 45);
		Assert.Equal("3_5_2", axe.getKey());

		DragOnto(axe, withered);
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_2"));
		Assert.Null(At(45, 45));
		Assert.DoesNotContain("\"t2\"", Saved(persistent));
	}

	static SCUIExpansion Expansion()
	{
		return Object.FindObjectsOfType<SCUIExpansion>().FirstOrDefault(e => e.modelObject_ != null && e.modelObject_.getStoreKey() == "1_12_1");
	}

	// The player taps the expansion, and later the popup's confirm button.
	static SCStorageUpgradePopUp TapExpansion()
	{
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(new GridPoint(4, 28), OnScreen(Expansion()));
		UnityPlayer.RunFrames(10);
		return SCStorageUpgradePopUp.instance;
	}

	static void Confirm(SCStorageUpgradePopUp popup)
	{
		popup.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "confirmButton").OnPointerClick(new PointerEventData(null));
		UnityPlayer.RunFrames(10);
	}

	[Fact]
	public void DeedsExpandTheFarm()
	{
		string persistent = Start();
		SCUser user = SCGameState.sharedGameState().getUser();
		user.setLevel(2);
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey("3_5_10", 1);
		long gems = user.getBucks();
		SCStorageUpgradePopUp popup = TapExpansion();

		// A missing deed keeps the expansion locked until it is bought with gems (2 each).
		Confirm(popup);
		Assert.NotNull(Expansion());
		popup.increasePriceButton1pressed();
		Assert.Equal(gems - 2, user.getBucks());
		Confirm(popup);

		Assert.Null(Expansion());
		Assert.Equal(0, Count("3_5_9") + Count("3_5_10") + Count("3_5_11"));
		Assert.DoesNotContain("\"e1\"", Saved(persistent));
	}

	[Fact]
	public void TheExpansionIsLockedBelowItsLevel()
	{
		Start();
		SCGameState.sharedGameState().getUser().setLevel(1);

		TapExpansion();

		Assert.False(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
		Assert.NotNull(Expansion());
	}
}
