/*
 * When a pointer presses on this object, its assigned shop cell becomes the shop scene's selected
 * cell.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

	public class ShopCellItemSelect : MonoBehaviour, IPointerDownHandler  {
	public SCShopCell shopcell;
	public void OnPointerDown(PointerEventData eventData)
		{
		SCShopScene.Instance.selectedCell = shopcell; 
		}
	}
