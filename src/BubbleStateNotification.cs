/*
 * Shows a bubble with an item icon and plays its animation; setting the icon also shows the
 * bubble, and disabling stops the animation before hiding it.
 */
using UnityEngine;

public class BubbleStateNotification : MonoBehaviour
{
	public Animation anim;
	public GameObject bubble;
	public SpriteRenderer itemIcon;
	
		public void setItemIcon(string iconPath)
		{
			itemIcon.sprite = SCUtil.LoadSprite(iconPath);
			enableNotification();
		}
	
		public void enableNotification()
		{
			bubble.SetActive(true);
			anim.Play();
		}
	
		public void disableNotification()
		{
			anim.Stop();
			bubble.SetActive(false);
		}
}
