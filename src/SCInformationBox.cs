/*
 * Fills one shared information panel with details for a product key: a recipe view with ingredient
 * slots, or a descriptive view. Awake stores the first instance in Instance. getInstance hides
 * every widget, rebuilds the two slot lists from the four serialized images and count labels, then
 * renders. refreshView can be called again afterwards, but only after getInstance has built the
 * lists, because its reset step indexes all four slots. The first underscore-separated segment of
 * the key selects the descriptive rendering, and player level decides whether unlock text replaces
 * timing or description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SCInformationBox : MonoBehaviour
{
	/// <summary>
	/// Only the first instance to run Awake is kept; later instances leave it unchanged.
	/// </summary>
	public static SCInformationBox Instance;

	/// <summary>
	/// Parallel lists: index i of the sprites and of the count labels is the same ingredient slot,
	/// in serialized order 1 to 4.
	/// </summary>
	private List<Image> ingrediantSprites;

	private List<Text> ingrediantsRequiredCountLabels;

	public Image boxBG;

	[SerializeField]
	private Image itemImageIcon;

	[SerializeField]
	private Text msgLabel;

	[SerializeField]
	private Text descLabel;

	[SerializeField]
	private Text ingrediantItemNameLabel;

	[SerializeField]
	[Header("Ing Image")]
	private Image ingrediantItemImage1;

	[SerializeField]
	private Image ingrediantItemImage2;

	[SerializeField]
	private Image ingrediantItemImage3;

	[SerializeField]
	private Image ingrediantItemImage4;

	[SerializeField]
	[Header("Ing Req Count")]
	private Text ingrediantItemRequiredCount1;

	[SerializeField]
	private Text ingrediantItemRequiredCount2;

	[SerializeField]
	private Text ingrediantItemRequiredCount3;

	[SerializeField]
	private Text ingrediantItemRequiredCount4;

	[SerializeField]
	public GameObject timeFlash;

	[Header("Colors")]
	public Color red;

	public Color brown;

	private void Awake()
	{
		if (SCInformationBox.Instance == null)
		{
			SCInformationBox.Instance = this;
		}
	}

	/// <summary>
	/// Also creates the two slot lists, so it must run before populateIngrediantsArray and
	/// resetInfoPanelUI.
	/// </summary>
	private void Initialize()
	{
		msgLabel.enabled = false;
		descLabel.enabled = false;
		itemImageIcon.enabled = false;
		ingrediantItemImage1.gameObject.SetActive(false);
		ingrediantItemImage2.gameObject.SetActive(false);
		ingrediantItemImage3.gameObject.SetActive(false);
		ingrediantItemImage4.gameObject.SetActive(false);
		ingrediantItemImage1.enabled = false;
		ingrediantItemImage2.enabled = false;
		ingrediantItemImage3.enabled = false;
		ingrediantItemImage4.enabled = false;
		ingrediantItemNameLabel.enabled = false;
		ingrediantItemRequiredCount1.enabled = false;
		ingrediantItemRequiredCount2.enabled = false;
		ingrediantItemRequiredCount3.enabled = false;
		ingrediantItemRequiredCount4.enabled = false;
		this.ingrediantSprites = new List<Image>();
		this.ingrediantsRequiredCountLabels = new List<Text>();
	}

	/// <summary>
	/// Initialize, fill, then render, in that order; refreshView alone would fail on a panel whose
	/// lists were never created.
	/// </summary>
	public SCInformationBox getInstance(string key, kInformationView viewType, int boostUpFactor)
	{
		this.Initialize();
		this.populateIngrediantsArray();
		this.refreshView(key, viewType, boostUpFactor);
		return this;
	}

	private void populateIngrediantsArray()
	{
		// Clearing first keeps each list at exactly four entries however often this runs.
		this.ingrediantsRequiredCountLabels.Clear();
		this.ingrediantsRequiredCountLabels.Add(this.ingrediantItemRequiredCount1);
		this.ingrediantsRequiredCountLabels.Add(this.ingrediantItemRequiredCount2);
		this.ingrediantsRequiredCountLabels.Add(this.ingrediantItemRequiredCount3);
		this.ingrediantsRequiredCountLabels.Add(this.ingrediantItemRequiredCount4);
		this.ingrediantSprites.Clear();
		this.ingrediantSprites.Add(this.ingrediantItemImage1);
		this.ingrediantSprites.Add(this.ingrediantItemImage2);
		this.ingrediantSprites.Add(this.ingrediantItemImage3);
		this.ingrediantSprites.Add(this.ingrediantItemImage4);
	}

	private void renderIngrediantsView(string key, int boostUpFactor)
	{
		SCVGBarnProduct product = (SCVGBarnProduct)VGObject.getObjectForKey(key);
		int visibleFromLevel = product.getVisibleFromLevel();
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		this.ingrediantItemNameLabel.enabled = true;
		string productName = product.getName();
		int outputCount = product.getOutputCount();
		// An output count of 3 turns the name into "Name x3"; a count of 1 or less shows the bare
		// name.
		if (outputCount > 1)
		{
			productName += " x";
			productName += outputCount;
		}
		this.ingrediantItemNameLabel.text = productName;
		this.itemImageIcon.enabled = true;
		string resourcePath = VGLoadUtil.getResourcePath(product, product.getResourceCheckPath(1));
		this.itemImageIcon.sprite = SCUtil.LoadSprite(resourcePath);
		// A locked product shows only its name, icon and the unlock level, and returns before the
		// time label and ingredient slots are touched.
		if (level < visibleFromLevel)
		{
			this.descLabel.enabled = true;
			string unlockText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("UNLOCK_AT_LEVEL") + " " + visibleFromLevel;
			this.descLabel.text = unlockText;
			return;
		}
		this.descLabel.enabled = true;
		this.descLabel.color = this.brown;
		this.timeFlash.SetActive(false);
		// The time shown is the processing time divided by the boost factor with integer division:
		// 600 with factor 2 shows 300, in red with the flash active.
		this.descLabel.text = SCUtil.getFormattedTime(product.getProcessingTime() / boostUpFactor);
		if (boostUpFactor > 1)
		{
			this.descLabel.color = this.red;
			this.timeFlash.SetActive(true);
		}
		ELArray input = product.getInput();
		int inputCount = input.count();
		// All four slots are hidden first, so slots beyond this product's input count stay hidden
		// from a previous render.
		this.ingrediantItemImage1.gameObject.SetActive(false);
		this.ingrediantItemImage2.gameObject.SetActive(false);
		this.ingrediantItemImage3.gameObject.SetActive(false);
		this.ingrediantItemImage4.gameObject.SetActive(false);
		// Each input fills the slot at the same index, so a product must have at most four inputs.
		for (int i = 0; i < inputCount; i++)
		{
			SCVGInputInfo inputInfo = (SCVGInputInfo)input.getValueAtIndex(i);
			string id = inputInfo.getId();
			int quantity = inputInfo.getQuantity();
			string thumnailImagePath = SCUtil.getThumnailImagePath(id);
			string requiredCount = quantity.ToString();
			int countForKey = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(id);
			this.ingrediantSprites[i].gameObject.SetActive(true);
			this.ingrediantSprites[i].enabled = true;
			this.ingrediantsRequiredCountLabels[i].enabled = true;
			// Shows stored count over required count, for example "2/5", colored red when stored
			// falls short of required.
			this.ingrediantsRequiredCountLabels[i].text = countForKey.ToString() + "/" + requiredCount.ToString();
			this.ingrediantSprites[i].sprite = SCUtil.LoadSprite(thumnailImagePath);
			this.ingrediantsRequiredCountLabels[i].color = Color.white;
			if (countForKey < quantity)
			{
				this.ingrediantsRequiredCountLabels[i].color = this.red;
			}
			else
			{
				this.ingrediantsRequiredCountLabels[i].color = Color.white;
			}
		}
	}

	/// <summary>
	/// resetInfoPanelUI runs first in every case, so the message view currently leaves the panel
	/// blank.
	/// </summary>
	public void refreshView(string key, kInformationView viewType, int boostUpFactor)
	{
		this.resetInfoPanelUI();
		if (viewType == kInformationView.kIngrediantsView)
		{
			this.renderIngrediantsView(key, boostUpFactor);
		}
		else if (viewType == kInformationView.kDescriptiveView)
		{
			this.renderDescriptiveView(key, boostUpFactor);
		}
		else if (viewType == kInformationView.kMessageView)
		{
		}
	}

	private void resetInfoPanelUI()
	{
		// Only disables the components; the slot GameObjects keep their active state until a
		// render changes it.
		for (int i = 0; i < 4; i++)
		{
			this.ingrediantSprites[i].enabled = false;
			this.ingrediantsRequiredCountLabels[i].enabled = false;
		}
		this.msgLabel.enabled = false;
		this.descLabel.enabled = false;
		this.itemImageIcon.enabled = false;
		this.ingrediantItemNameLabel.enabled = false;
	}

	private void renderDescriptiveView(string key, int boostUpFactor)
	{
		// An empty key leaves the panel as reset.
		if (key == string.Empty)
		{
			return;
		}
		// The first underscore segment is the kind: a key starting with "1_" is a shop product,
		// "3_" a storage product, "2_" an in-app item; a non-numeric segment makes int.Parse
		// throw.
		string keySegment = key.Split(new char[]
		{
			'_'
		})[0];
		int productKind = 0;
		if (keySegment != null)
		{
			productKind = int.Parse(keySegment);
		}
		this.descLabel.color = this.brown;
		this.timeFlash.SetActive(false);
		VGProduct product = null;
		string description;
		// Kinds 1 and 3 return early when the key has no object, so product is set once the
		// shared tail below runs.
		if (productKind == 1)
		{
			SCVGProduct shopProduct = (SCVGProduct)VGObject.getObjectForKey(key);
			if (shopProduct != null)
			{
				description = shopProduct.getDescription();
				product = shopProduct;
			}
			else
			{
				return;
			}
		}
		else if (productKind == 3)
		{
			SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);
			if (storageProduct != null)
			{
				if (storageProduct != null)
				{
					description = storageProduct.getDescription();
				}
				else if (boostUpFactor > 1)
				{
					description = storageProduct.getDescription();
					int processingTime = storageProduct.getProcessingTime() / boostUpFactor;
					string formattedTime = SCUtil.getFormattedTime(processingTime);
					string text3 = ELLocaleManager.EL_LOCAL_VALUE_CHAR("BOOSTUP_PRODUCT_DESCRIPTION") + formattedTime;
					description += text3;
				}
				else
				{
					description = storageProduct.getDescription();
				}
				product = storageProduct;
			}
			else
			{
				return;
			}
		}
		else if (productKind == 2)
		{
			// In-app keys need a second segment; "2_2_..." shows the coin icon and "2_1_..." the
			// gem icon.
			keySegment = key.Split(new char[]
			{
				'_'
			})[1];
			int inAppType = int.Parse(keySegment);
			SCVGInAppItem inAppItem = (SCVGInAppItem)VGObject.getObjectForKey(key);
			if (inAppItem != null)
			{
				description = inAppItem.getDescription();
			}
			else
			{
				description = string.Empty;
			}
			// For in-app items, a second segment of 2 shows the coin icon and 1 the gem icon; these items skip
			// the name, level and resource-path handling below.
			if (inAppType == 2)
			{
				this.descLabel.text = description;
				this.itemImageIcon.sprite = SCUtil.LoadSprite("Common/coin_icon");
			}
			else if (inAppType == 1)
			{
				this.descLabel.text = description;
				this.itemImageIcon.sprite = SCUtil.LoadSprite("Common/gem_icon");
			}
			else
			{
				// Any other in-app type returns with the label and icon still disabled.
				return;
			}
			this.descLabel.enabled = true;
			this.itemImageIcon.enabled = true;
			return;
		}
		else
		{
			// Unknown kinds, including 0, show nothing.
			return;
		}
		this.descLabel.enabled = true;
		this.itemImageIcon.enabled = true;
		string name = product.getName();
		this.ingrediantItemNameLabel.enabled = true;
		this.ingrediantItemNameLabel.text = name;
		string resourcePath = VGLoadUtil.getResourcePath(product, product.getResourceCheckPath(1));
		this.itemImageIcon.sprite = SCUtil.LoadSprite(resourcePath);
		int visibleFromLevel = product.getVisibleFromLevel();
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		// A locked product keeps its name and icon, but the unlock level replaces the description.
		if (level < visibleFromLevel)
		{
			description = ELLocaleManager.EL_LOCAL_VALUE("UNLOCK_AT_LEVEL") + " " + visibleFromLevel;
		}
		this.descLabel.text = description;
	}
}
