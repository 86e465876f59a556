using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speed-up panel of the attribute window; shows the icon of the item being sped up.
/// </summary>
public class SCSpeedUpAll : MonoBehaviour
{
	[SerializeField]
	Image itemIcon;

	public void setItemIcon(string productId)
	{
		itemIcon.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(productId));
		itemIcon.enabled = true;
	}
}
