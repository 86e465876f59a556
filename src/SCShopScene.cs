using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// The shop: one tab per kind of item, each listing the store 1 products of its categories that
/// are unlocked at the player's level, lowest unlock level first. A product is bought by dragging
/// its cell onto the farm (ShopCellItemDrag). The control layer opens, switches and closes it.
/// </summary>
public class SCShopScene : MonoBehaviour, IEnhancedScrollerDelegate
{
	public static SCShopScene Instance;

	public SCShopCell selectedCell;

	// Index of the last decoration dragged out of the shop, so the decorations tab reopens there;
	// -1 when there is none.
	public int lastPurchasedDecorationIndex = -1;

	public kGShopsCategoryType selectedTab = kGShopsCategoryType.kGHabitantsShop;

	public EnhancedScroller scroller;

	public SCShopCell cellViewPrefab;

	[SerializeField]
	GameObject shopPanel;

	[Header("Tabs: selected markers")]
	[SerializeField]
	GameObject habitantsTabSelected;
	[SerializeField]
	GameObject treesTabSelected;
	[SerializeField]
	GameObject animalsTabSelected;
	[SerializeField]
	GameObject makersTabSelected;
	[SerializeField]
	GameObject decorationsTabSelected;

	[Header("Tabs: new item bubbles")]
	[SerializeField]
	GameObject habitantsTabCount;
	[SerializeField]
	GameObject treesTabCount;
	[SerializeField]
	GameObject animalsTabCount;
	[SerializeField]
	GameObject makersTabCount;
	[SerializeField]
	GameObject decorationsTabCount;

	ELArray items_ = new ELArray();

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		scroller.Delegate = this;
	}

	/// <summary>
	/// Opens the shop on the given tab.
	/// </summary>
	public SCShopScene getInstance(kGShopsCategoryType tab)
	{
		setTabSelected(tab, false);
		showShopPanel(true, false, true);
		return this;
	}

	public kGShopsCategoryType getSelectedTab()
	{
		return selectedTab;
	}

	/// <summary>
	/// Shows or hides the shop. reloadData re-reads the tab's products (e.g. after a language
	/// change renamed them); animate pops the panel in.
	/// </summary>
	public void showShopPanel(bool show, bool reloadData, bool animate)
	{
		if (reloadData)
		{
			loadItemsForTab(selectedTab);
		}
		if (!show)
		{
			shopPanel.SetActive(false);
			selectedCell = null;
			return;
		}
		shopPanel.SetActive(true);
		if (reloadData)
		{
			scroller.ReloadData();
		}
		updateTabBubbles();
		if (animate)
		{
			shopPanel.transform.localScale = Vector3.zero;
			LeanTween.scale(shopPanel, Vector3.one, 0.2f).setEaseOutBack();
		}
	}

	/// <summary>
	/// Switches to a tab. "Recently opened" and Invalid keep the current tab. Leaving a tab clears
	/// its new item count; the decorations tab jumps to the last decoration bought.
	/// </summary>
	public void setTabSelected(kGShopsCategoryType tab, bool playSound)
	{
		if (tab == kGShopsCategoryType.kGRecentlyOpenedShop || tab == kGShopsCategoryType.Invalid)
		{
			tab = selectedTab;
		}
		if (playSound)
		{
			SoundManager.sharedSoundManager().playButtonTapMusic();
		}
		if (tab != selectedTab)
		{
			resetCountForTab(selectedTab);
		}
		selectedTab = tab;
		selectedCell = null;

		kGShopsCategoryType shownTab = getShownTab(tab);
		habitantsTabSelected.SetActive(shownTab == kGShopsCategoryType.kGHabitantsShop);
		treesTabSelected.SetActive(shownTab == kGShopsCategoryType.kGTreesShop);
		animalsTabSelected.SetActive(shownTab == kGShopsCategoryType.kGAnimalShop);
		makersTabSelected.SetActive(shownTab == kGShopsCategoryType.kGMakersShop);
		decorationsTabSelected.SetActive(shownTab == kGShopsCategoryType.kGDecorationsShop);

		loadItemsForTab(tab);
		scroller.ReloadData();
		updateTabBubbles();

		if (tab == kGShopsCategoryType.kGDecorationsShop && lastPurchasedDecorationIndex >= 0 && lastPurchasedDecorationIndex < items_.count())
		{
			scroller.JumpToDataIndex(lastPurchasedDecorationIndex, 0, 0, true, EnhancedScroller.TweenType.immediate);
		}
	}

	/// <summary>
	/// Re-reads the current tab, e.g. after a level up unlocked products or a purchase changed the
	/// counts.
	/// </summary>
	public void refreshTab()
	{
		loadItemsForTab(selectedTab);
		scroller.ReloadData();
		updateTabBubbles();
	}

	public void scrollToSpecificItem(string itemKey)
	{
		for (int i = 0; i < items_.count(); i++)
		{
			SCVGProduct item = (SCVGProduct)items_.getValueAtIndex(i);
			if (item.getKey() == itemKey)
			{
				scroller.JumpToDataIndex(i, 0, 0, true, EnhancedScroller.TweenType.immediate);
				return;
			}
		}
	}

	/// <summary>
	/// On closing: the tab the player looked at has been seen, so its count is cleared, and the
	/// tab bubbles are hidden.
	/// </summary>
	public void hideAllShopTabCountForTab()
	{
		resetCountForTab(selectedTab);
		habitantsTabCount.SetActive(false);
		treesTabCount.SetActive(false);
		animalsTabCount.SetActive(false);
		makersTabCount.SetActive(false);
		decorationsTabCount.SetActive(false);
	}

	void resetCountForTab(kGShopsCategoryType tab)
	{
		SCLevelController levelController = SCLevelController.sharedSCLevelController();
		if (levelController.toShowCountForTab(tab))
		{
			levelController.resetBubbleCountForTab(tab);
		}
	}

	void updateTabBubbles()
	{
		SCLevelController levelController = SCLevelController.sharedSCLevelController();
		habitantsTabCount.SetActive(levelController.toShowCountForTab(kGShopsCategoryType.kGHabitantsShop));
		treesTabCount.SetActive(levelController.toShowCountForTab(kGShopsCategoryType.kGTreesShop));
		animalsTabCount.SetActive(levelController.toShowCountForTab(kGShopsCategoryType.kGAnimalShop));
		makersTabCount.SetActive(levelController.toShowCountForTab(kGShopsCategoryType.kGMakersShop));
		decorationsTabCount.SetActive(levelController.toShowCountForTab(kGShopsCategoryType.kGDecorationsShop));
	}

	/// <summary>
	/// Patches share the habitants tab, as they share its new item count.
	/// </summary>
	kGShopsCategoryType getShownTab(kGShopsCategoryType tab)
	{
		return tab == kGShopsCategoryType.kGPatchShop ? kGShopsCategoryType.kGHabitantsShop : tab;
	}

	/// <summary>
	/// The store 1 categories listed on a tab.
	/// </summary>
	kGSCVGProductType[] getCategoriesForTab(kGShopsCategoryType tab)
	{
		switch (getShownTab(tab))
		{
		case kGShopsCategoryType.kGHabitantsShop:
			return new kGSCVGProductType[] { kGSCVGProductType.kGSCVGProductTypeHabitant, kGSCVGProductType.kGSCVGProductTypePetHouse };
		case kGShopsCategoryType.kGTreesShop:
			return new kGSCVGProductType[] { kGSCVGProductType.kGSCVGProductTypeTrees };
		case kGShopsCategoryType.kGAnimalShop:
			return new kGSCVGProductType[] { kGSCVGProductType.kGSCVGProductTypeAnimal, kGSCVGProductType.kGSCVGProductTypePetAnimal };
		case kGShopsCategoryType.kGMakersShop:
			return new kGSCVGProductType[] { kGSCVGProductType.kGSCVGProductTypeMakers };
		case kGShopsCategoryType.kGDecorationsShop:
			return new kGSCVGProductType[] { kGSCVGProductType.kGSCVGProductTypeDecoration };
		default:
			return new kGSCVGProductType[0];
		}
	}

	void loadItemsForTab(kGShopsCategoryType tab)
	{
		kGSCVGProductType[] categories = getCategoriesForTab(tab);
		if (categories.Length == 0)
		{
			items_ = new ELArray();
			return;
		}
		string filter = "[";
		for (int i = 0; i < categories.Length; i++)
		{
			if (i > 0)
			{
				filter += ",";
			}
			filter += "{\"store_key\":1,\"category_key\":" + (int)categories[i] + "}";
		}
		filter += "]";

		int level = SCGameState.sharedGameState().getUser().getLevel();
		ELArray products = SCUtil.getUnlockedProductsTillLevelR(level, filter);
		items_ = products != null ? SCUtil.getSortedVgProductsByLevelR(products) : new ELArray();
	}

	public void habitantsTabPressed()
	{
		setTabSelected(kGShopsCategoryType.kGHabitantsShop, true);
	}

	public void treesTabPressed()
	{
		setTabSelected(kGShopsCategoryType.kGTreesShop, true);
	}

	public void animalsTabPressed()
	{
		setTabSelected(kGShopsCategoryType.kGAnimalShop, true);
	}

	public void makersTabPressed()
	{
		setTabSelected(kGShopsCategoryType.kGMakersShop, true);
	}

	public void decorationsTabPressed()
	{
		setTabSelected(kGShopsCategoryType.kGDecorationsShop, true);
	}

	public void closeButtonPressed()
	{
		SCControlLayer.sharedControlLayer().shopClicked();
	}

	#region IEnhancedScrollerDelegate
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return items_.count();
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 200f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		SCShopCell cell = scroller.GetCellView(cellViewPrefab) as SCShopCell;
		cell.name = "Cell " + dataIndex.ToString();
		cell.updateCell((SCVGProduct)items_.getValueAtIndex(dataIndex));
		return cell;
	}
	#endregion
}
