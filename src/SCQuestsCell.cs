using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// One achievement row of the quests pop-up: the quest's current stage with its progress, its
/// rewards, the stars of the finished stages, and a claim button while the stage is claimable.
/// </summary>
public class SCQuestsCell : EnhancedScrollerCellView
{
	[SerializeField]
	Text nameLabel;
	[SerializeField]
	Text descriptionLabel;
	[SerializeField]
	Text progressLabel;
	[SerializeField]
	Image progressBar;
	[SerializeField]
	Text xpLabel;
	[SerializeField]
	Text rewardLabel;
	[SerializeField]
	Image rewardCurrencyIcon;

	[Header("Stage stars")]
	[SerializeField]
	Image star1;
	[SerializeField]
	Image star2;
	[SerializeField]
	Image star3;

	[SerializeField]
	Button claimButton;
	[SerializeField]
	GameObject claimedMark;

	SCQuestsPopUp questsPopUp_;

	SCVGQuestItem questItem_;

	public void getInstance(SCQuestsPopUp popUp)
	{
		questsPopUp_ = popUp;
	}

	/// <summary>
	/// A quest without a model yet is shown at stage 1 with no progress and cannot be claimed.
	/// </summary>
	public void updateCell(SCVGQuestItem questItem)
	{
		questItem_ = questItem;

		SCQuestManager questMgr = SCGameState.sharedGameState(true).getQuestManager();
		SCQuestModel model = questMgr.getModelForKey(questItem.getKey());

		int stage = 1;
		int count = 0;
		int completedStages = 0;
		int status = (int)sc_kQuestStatus.sc_kQuestStatusNone;
		if (model != null)
		{
			stage = (int)model.getStage();
			count = model.getCount();
			completedStages = model.getCompletedStagesCount();
			status = model.getStatus();
		}

		int total = questItem.getCount(stage);
		int shown = count > total ? total : count;

		nameLabel.text = questItem.getName();
		descriptionLabel.text = questItem.getDescription(stage);
		progressLabel.text = shown + "/" + total;
		progressBar.fillAmount = total > 0 ? (float)shown / total : 0f;

		xpLabel.text = questItem.getXP(stage).ToString();
		rewardLabel.text = questItem.getCurrencyValue(stage).ToString();
		// Currency type 1 is gems, any other type coins, as the quest manager pays them.
		rewardCurrencyIcon.sprite = SCUtil.LoadSprite(questItem.getCurrencyType(stage) == 1 ? "Common/gem_icon" : "Common/coin_icon");

		star1.enabled = completedStages >= 1;
		star2.enabled = completedStages >= 2;
		star3.enabled = completedStages >= 3;

		bool claimable = status == (int)sc_kQuestStatus.sc_kQuestStatusClaimable;
		bool claimed = status == (int)sc_kQuestStatus.sc_kQuestStatusClaimed;
		claimButton.gameObject.SetActive(claimable);
		claimedMark.SetActive(claimed);
	}

	/// <summary>
	/// Pays the stage's rewards through the quest manager and redraws the list, which moves to the
	/// next claimable quest.
	/// </summary>
	public void claimButtonPressed()
	{
		if (questItem_ == null)
		{
			return;
		}
		SCQuestManager questMgr = SCGameState.sharedGameState(true).getQuestManager();
		SCQuestModel model = questMgr.getModelForKey(questItem_.getKey());
		if (model == null || model.getStatus() != (int)sc_kQuestStatus.sc_kQuestStatusClaimable)
		{
			return;
		}
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		questMgr.claimRewardsOfQuest(model, claimButton.transform.position);
		questsPopUp_.Refresh();
	}
}
