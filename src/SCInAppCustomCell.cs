/*
 * Shows a single reward item, its icon and its count, as a scroller cell. updateCell picks the
 * icon from the item key and shows "+count", or hides the cell background when the key is empty.
 * Start stores the most recently started cell in a static field, which getInstance returns after
 * hiding that cell's name label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class SCInAppCustomCell : EnhancedScrollerCellView
{
	[SerializeField]
	private Image cellOneBg_;

	[SerializeField]
	private Image spItemOne_;

	[SerializeField]
	private Text itemOneName_;

	[SerializeField]
	private Text itemOneCount_;

	private static SCInAppCustomCell instance = null;

	private void Start()
	{
		SCInAppCustomCell.instance = this;
	}

	public static SCInAppCustomCell getInstance()
	{
		SCInAppCustomCell.instance.itemOneName_.enabled = false;
		return SCInAppCustomCell.instance;
	}

	/// <summary>
	/// A null key throws on the Equals call, because only the empty string is checked.
	/// </summary>
	public void updateCell(string itemOneKey, int _itemCount)
	{
		if (!itemOneKey.Equals(string.Empty))
		{
			Sprite sprite;
			// Two keys map straight to the shared gem and coin icons, and any other key loads its
			// thumbnail path.
			if (itemOneKey == "2_1_1")
			{
				sprite = SCUtil.LoadSprite("Common/gem_icon");
			}
			else if (itemOneKey.Equals("2_2_1"))
			{
				sprite = SCUtil.LoadSprite("Common/coin_icon");
			}
			else
			{
				string thumnailImagePath = SCUtil.getThumnailImagePath(itemOneKey);
				sprite = SCUtil.LoadSprite(thumnailImagePath);
			}
			this.spItemOne_.sprite = sprite;
			// For example, a count of 50 shows "+50".
			string text = string.Format("+{0}", _itemCount);
			this.itemOneCount_.text = text;
			this.cellOneBg_.enabled = true;
		}
		else
		{
			this.cellOneBg_.enabled = false;
		}
	}

	private void completedAnimationSequenceNamed(char name)
	{
	}

	private void playAnimation(char animationSequenceName, float duration)
	{
	}
}
