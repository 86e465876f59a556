using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// The level-up screen: the new level, the coins and gems it rewards, and the items it unlocks
/// (the level manager's SCLevelUpCellInfo list) in a scroller. The rewards are paid by the level
/// controller; this screen only shows them.
/// </summary>
public class SCLevelUpPopup : SCBasePopUp, IEnhancedScrollerDelegate
{
	public static SCLevelUpPopup instance;

	public EnhancedScroller scroller;

	// A cell holding an Image for the item and a Text for its name and count.
	public EnhancedScrollerCellView cellViewPrefab;

	[SerializeField]
	Text titleLabel;
	[SerializeField]
	Text levelLabel;
	[SerializeField]
	Text coinsRewardLabel;
	[SerializeField]
	Text gemsRewardLabel;
	[SerializeField]
	Text noItemsLabel;

	ELArray unlockedItems_ = new ELArray();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		scroller.Delegate = this;
	}

	/// <summary>
	/// Fills the screen for newLevel; fromLevel is the level the player came from.
	/// </summary>
	public SCLevelUpPopup getInstance(int newLevel, int fromLevel)
	{
		SCLevelManager levelMgr = SCLevelManager.sharedSCLevelManager();

		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_CONGRATULATIONS_TEXT);
		levelLabel.text = newLevel.ToString();
		coinsRewardLabel.text = levelMgr.getRewardCoinsForLevel(newLevel).ToString();
		gemsRewardLabel.text = levelMgr.getRewardBucksForLevel(newLevel).ToString();

		if (unlockedItems_.count() > 0)
		{
			unlockedItems_.emptyVector();
		}
		ELMap unlocked = levelMgr.getUnlockedDtoItemsForLevelR(newLevel);
		if (unlocked != null && unlocked.count() > 0)
		{
			unlockedItems_ = unlocked.getAllValuesN();
		}
		noItemsLabel.enabled = unlockedItems_.count() == 0;

		return this;
	}

	public void continueButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}

	#region IEnhancedScrollerDelegate
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return unlockedItems_.count();
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 150f;
	}

	/// <summary>
	/// Shows the unlocked item's picture and name; a count above zero is added as "x N".
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		EnhancedScrollerCellView cell = scroller.GetCellView(cellViewPrefab);
		cell.name = "Cell " + dataIndex.ToString();

		SCLevelUpCellInfo info = (SCLevelUpCellInfo)unlockedItems_.getValueAtIndex(dataIndex);

		Image itemImage = cell.GetComponentInChildren<Image>();
		if (itemImage != null)
		{
			itemImage.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(info.getMetaId()));
		}
		Text itemLabel = cell.GetComponentInChildren<Text>();
		if (itemLabel != null)
		{
			itemLabel.text = info.getCount() > 0 ? info.getName() + " x " + info.getCount() : info.getName();
		}
		return cell;
	}
	#endregion
}
