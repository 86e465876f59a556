/*
 * Turns a rightward drag on the selected shop cell's item image into placing that item on the
 * grid. At the start of a drag it takes SCShopScene's selected cell. While dragging it creates the
 * grid object at most once per drag, and only when the move is rightward, the pointer is over the
 * image and the item is purchasable. At the end it applies the current action at the drop cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopCellItemDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	private bool created= false;

	public SCShopCell shopcell;


	public void OnBeginDrag (PointerEventData eventData){
		created= false;
		shopcell= SCShopScene.Instance.selectedCell;
	}

	public void OnDrag (PointerEventData eventData){
		if(shopcell!=null)
		if(eventData.delta.x > 7f)
		{
			if(eventData.delta.y < 5f)
			{
				if((created == false) && (RectTransformUtility.RectangleContainsScreenPoint(shopcell.itemImage.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera)))
				{
					if(shopcell.isPurchasable())
					{
						// Non-special decorations from the decoration tab record their index,
						// special decorations from any tab set it to -1, and all other items leave
						// it unchanged.
						if (SCShopScene.Instance.selectedTab == kGShopsCategoryType.kGDecorationsShop && !shopcell.getSepecialDecorationFlag ()) {
							SCShopScene.Instance.lastPurchasedDecorationIndex = shopcell.dataIndex;
						} else if (shopcell.getSepecialDecorationFlag ()) {
							SCShopScene.Instance.lastPurchasedDecorationIndex = -1;
						}

					SCMainController mc = SCMainController.sharedMainController();
					mc.isObjectDraggingMode_ = true;

					SCControlLayer.sharedControlLayer().createGridObjectWithItemType(shopcell.currentItem,shopcell.currentItem.getType(),eventData.position);
					created=true;
						SoundManager.sharedSoundManager().playGrabEffect();
					}
				}
			}
		}
	}

	public void OnEndDrag (PointerEventData eventData){
		created= false;
		SCMainController mc = SCMainController.sharedMainController();
		
		if(mc.proposedObject_ != null && mc.proposedObject_.getObjectTouchState() != sc_kObjectTouchState.sc_kObjectTouchStateSelect)
		{
			GridPoint pos = SCSettings.GetGridPointFromScreenPosition(eventData.position); 
			// The drop cell is shifted down by one on each axis before the action is applied.
			pos = new GridPoint(pos.x-1, pos.y-1);
			mc.applyCurrentActionOnTouchesEndAfterMoveAtModelPoint(pos, false);
		}
	}
}
