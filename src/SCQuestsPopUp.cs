/*
 * Lists quests in an EnhancedScroller and acts as its delegate. initView fetches the ordered quest
 * items, and each cell is a pooled SCQuestsCell filled with the item at its data index. Refresh
 * reloads the scroller and jumps to the first claimable quest. On Amazon builds in game mode 0,
 * loadGameCircleAchievement computes a stage percentage and key per quest. Closing hides the home
 * feature item's notification once no quest is claimable.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
public class SCQuestsPopUp : SCBasePopUp, IEnhancedScrollerDelegate
{
    public static SCQuestsPopUp questsPopup = null;

    private int touchCount;
    ELArray questVGItems;
    SCQuestsCell selectedCell;

    public SCQuestsCell cellViewPrefab;
    public EnhancedScroller scroller;
    public Text hintLabel, titleLabel;
    [SerializeField]
    private Image backgroundSprite;
    public Image questHintBG;

    [SerializeField]
    private Text questStatusLabel;

    // Use this for initialization
    private void Start()
    {
        // Only the first instance to start is kept, though every instance still becomes its
        // scroller's delegate.
        if (questsPopup == null)
        {
            questsPopup = this;
        }
        scroller.Delegate = this;
    }

    public static SCQuestsPopUp getInstance()
    {
        questsPopup.initView();
        questsPopup.titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ACHIEVEMENTS);
        return questsPopup;
    }

    private void initView()
    {
        SCQuestManager questMgr = SCGameState.sharedGameState(true).getQuestManager();

        questVGItems = questMgr.getOrderedVGItems();

        // When the manager returns null, the status label keeps its previous text.
        if (questVGItems != null)
        {
            questStatusLabel.text = questMgr.getQuestsStatusString();

            if (VGGameConfig.sharedInstance().isAmazonBuild() && (int)SCGameState.sharedGameState(true).getGameMode() == 0)
            {
                loadGameCircleAchievement();
            }
        }
    }
    public void Refresh()
    {
        if (scroller.transform.gameObject.activeInHierarchy)
        {
            scroller.ReloadData();
            scrollToClaimableIndex();
        }
    }

    public void scrollToClaimableIndex()
    {
        if (scroller.transform.gameObject.activeInHierarchy)
        {
            SCQuestManager mgr = SCGameState.sharedGameState(true).getQuestManager();
            int index = mgr.getFirstClaimableQuestIndex();
            // Only positive indices jump, so index 0 and -1 leave the scroll position unchanged;
            // -1 means no claimable quest, as closeButtonPressed treats it.
            if (index > 0)
            {
                scroller.JumpToDataIndex(index, 0, 0, true, EnhancedScroller.TweenType.immediate);
            }
        }
    }

    private void loadGameCircleAchievement()
    {
        if (questVGItems != null)
        {
            int count = questVGItems.count();

            for (int i = 0; i < count; i++)
            {
                SCVGQuestItem item = (SCVGQuestItem)questVGItems.getValueAtIndex(i);
                if (item == null)
                {
                    continue;
                }
                string key = item.getKey();

                SCQuestManager questMgr = SCGameState.sharedGameState(true).getQuestManager();
                SCQuestModel model = questMgr.getModelForKey(key);

                if (model != null)
                {
                    float percentage = 0.0f;

                    int stage = (int)(model.getStage());
                    int stageCount = item.getCount(stage);

                    int totalCount = model.getCount();

                    int beginStage = 1;
                    int itemCount = item.getCount(beginStage);

                    bool isTimeBased = item.isTimeBased();

                    // Advances beginStage from 1 toward the model's stage while the total reaches
                    // that stage's count or the quest is time based. For example, with stage 3,
                    // counts 5, 10 and 20, and a total of 7, it stops at stage 2.
                    while ((totalCount >= itemCount || isTimeBased) && beginStage < stage)
                    {
                        beginStage++;
                        itemCount = item.getCount(beginStage);
                    }

                    // Uses the current stage's count: a total of 7 against a stage count of 20
                    // gives ceil(35) = 35.
                    percentage = Mathf.Ceil(totalCount * 100f / stageCount);
                    if (stage != 3)
                    {
                        // Stage 3 keeps the bare quest key; other stages get the stage number
                        // appended, such as key_1.
                        key = key + "_" + stage;
                    }
                }
            }
        }
    }

    private void removePopUp()
    {

    }
    /// <summary>
    /// Closes the button pressed.
    /// </summary>
    public void closeButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playCancelEffect();

        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        SCFarmManager farmManager = SCGameState.sharedGameState(true).getFarmManager();
        SCUIFeaturedItem questPackItem = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeHome);

        SCQuestManager questMgr = SCGameState.sharedGameState(true).getQuestManager();
        int firstClaimableQuestIndex = questMgr.getFirstClaimableQuestIndex();

        // Unity's object truth check skips a missing feature item; the notification is hidden only
        // when no quest is claimable.
        if (questPackItem && firstClaimableQuestIndex == -1)
        {
            questPackItem.showNotificationSprite(false);
        }
    }
    #region IEnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        int count = questVGItems.count();
        return questVGItems.count();
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell gets a fixed size of 300 along the scroll axis.
        return 300;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Cells come from the scroller's recycled pool, so each is re-bound to this popup and
        // refilled with its quest every time it is shown.
        SCQuestsCell cellView = (SCQuestsCell)scroller.GetCellView(cellViewPrefab);
        cellView.getInstance(this);

        SCVGQuestItem quest = (SCVGQuestItem)questVGItems.getValueAtIndex(dataIndex);

        cellView.updateCell(quest);

        return cellView;
    }
    #endregion IEnhancedScrollerDelegate
}
