/*
 * Shows up to three upcoming order items, each given as a key. updateCell loads the thumbnails and
 * hides slots with empty keys. A press on an object named Item1, Item2 or Item3 selects that
 * slot's key and opens an information box at its position. The first cell is kept as the instance
 * and carried across scene loads, and duplicates are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SCTrainNextOrdersCell : MonoBehaviour,IPointerDownHandler
{
	public Image item1_image;
	public Image item2_image;
	public Image item3_image;

	private static SCTrainNextOrdersCell orderCell_;

	private string selectedKey_;
	private string item1Key_;
	private string item2Key_;
	private string item3Key_;

	/// <summary>
	/// Starts every key as empty, so equality checks never meet null before updateCell runs.
	/// </summary>
	public SCTrainNextOrdersCell() {
		item1Key_ = string.Empty;
		item2Key_ = string.Empty;
		item3Key_ = string.Empty;
		selectedKey_ = string.Empty;
	}

	public bool init() {
		return true;
	}

	void Awake()
	{
		if (orderCell_ == null) {
			orderCell_ = this;
		} else if (orderCell_ != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}


	public static SCTrainNextOrdersCell getInstance() {
		return orderCell_;
	}

	public void cellIconScaleDown(bool flag) {
		Sprite item = null;
		if (selectedKey_ == item1Key_) {
			item = item1_image.sprite;
		} else if (selectedKey_ == item2Key_) {
			item = item2_image.sprite;
		} else {
			item = item3_image.sprite;
		}

		item = null;
	}

	public bool cellIconTouched(Vector2 touchLocation) {
		return true;
	}

	public void emptyItems() {
		item1Key_ = string.Empty;
		item2Key_ = string.Empty;
		item3Key_ = string.Empty;

		item1_image.sprite = null;
		item2_image.sprite = null;
		item3_image.sprite = null;
	}

	/// <summary>
	/// Hides any open information box first. An empty key disables its image and leaves its old
	/// sprite. A key whose thumbnail fails to load leaves the image enabled with no sprite.
	/// </summary>
	public void updateCell(string key1, string key2, string key3) {
		item1Key_ = key1;
		item2Key_ = key2;
		item3Key_ = key3;				

		SCControlLayer.sharedControlLayer(true).hideInformationBox (false);

		if (item1Key_ != string.Empty) {
			item1_image.enabled = true;
			string path = SCUtil.getThumnailImagePath(item1Key_);
			item1_image.sprite = Resources.Load<Sprite>(path);
		}
		else {
			item1_image.enabled = false;
		}
		if (item2Key_ != string.Empty) {
			item2_image.enabled = true;
			string path = SCUtil.getThumnailImagePath(item2Key_);
			item2_image.sprite = Resources.Load<Sprite>(path);
		}
		else {
			item2_image.enabled = false;
		}

		if (item3Key_ != string.Empty) {
			item3_image.enabled = true;
			string path = SCUtil.getThumnailImagePath(item3Key_);
			item3_image.sprite = Resources.Load<Sprite>(path);
		}
		else {
			item3_image.enabled = false;
		}
	}

	/// <summary>
	/// Matches in slot order, so if two slots share a key, the first one wins. When the key matches
	/// none of the slots, the third key is returned.
	/// </summary>
	public string getSelectedItemKey() {
		if (selectedKey_ == item1Key_) {
			return item1Key_;
		}
		else if (selectedKey_ == item2Key_) {
			return item2Key_;
		}
		return item3Key_;
	}

	/// <summary>
	/// selectedKey_ is reset before matching, so a press outside the three item objects, or on an
	/// empty slot, shows no box. "CellsBg" only hides the box again.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData) {		
		string name = eventData.pointerEnter.name;
		Transform selItem = eventData.pointerEnter.transform;

		SCControlLayer.sharedControlLayer(true).hideInformationBox (false);
		selectedKey_ = string.Empty;

		if (name.Equals ("Item1")) {
			selectedKey_ = item1Key_;
		} else if (name.Equals ("Item2")) {
			selectedKey_ = item2Key_;
		} else if (name.Equals ("Item3")) {
			selectedKey_ = item3Key_;
		} else if (name.Equals ("CellsBg")) {
			SCControlLayer.sharedControlLayer (true).hideInformationBox (false);
		}

		if (!selectedKey_.Equals (string.Empty)) {
			SCControlLayer.sharedControlLayer(true).showInformationBox(selectedKey_, selItem.position, kInformationView.kDescriptiveView, 1);
		}
	}
}
