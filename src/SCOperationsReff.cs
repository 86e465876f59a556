/*
 * Holds one operation cell's image, lock, count label and animation. When enabled, it moves under
 * BGCell as its first child at the centre, so it draws behind BGCell's other children.
 */
using UnityEngine;
using UnityEngine.UI;
public class SCOperationsReff : MonoBehaviour
{
    public Image itemImage, LockImage, BGCell;
    public Text countLabel;
    public Animation anim;
    private void OnEnable()
    {
        transform.SetParent(BGCell.transform);
        transform.SetAsFirstSibling();
        transform.localPosition = Vector3.zero;
    }
    public void setItemImage(string name)
    {
        if (itemImage != null)
        {
            itemImage.sprite = SCUtil.LoadSprite(name);
            itemImage.color = Vector4.one;
        }
    }

    public void disableItemImage()
    {
        // Half-brightness grey; setItemImage restores full white.
        itemImage.color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
    }
}
