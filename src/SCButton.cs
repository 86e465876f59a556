/*
 * A UI Image button that swaps between normal, selected and blocked sprites and forwards pointer
 * down, up and click to serialized UnityEvents. The Interactable flag gates all three handlers,
 * and SetOpesity sets both the flag and the sprite.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable] public class SCEvent : UnityEvent{}
public class SCButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler{

    [SerializeField]private UnityEngine.Sprite Normal;
    [SerializeField]private UnityEngine.Sprite Selected;
    [SerializeField]private UnityEngine.Sprite Blocked;
    [SerializeField]private UnityEngine.UI.Image Graphic;
    [SerializeField]private bool Interactable;

    public SCEvent OnPointerDownEvent ;
    public SCEvent OnPointerUpEvent ;
    public SCEvent OnClickEvent ;


    public void SetSelected()
    {
        Graphic.sprite = Selected;
    }
    public void SetNormal()
    {
        Graphic.sprite = Normal;
    }
    /// <summary>
    /// True shows the Selected sprite and false the Normal one.
    /// </summary>
    public void setEnabled(bool parm){
        if(parm)
        {
            SetSelected();
        }
        else
        {
            SetNormal();
        }
    }
    /// <summary>
    /// Clearing raycastTarget as well as hiding the Image stops a hidden button from catching
    /// pointer events.
    /// </summary>
    public void SetVisible(bool pVisible){

        Graphic.enabled = pVisible;
        Graphic.raycastTarget = pVisible;

    }
    /// <summary>
    /// A non-interactable button shows the Blocked sprite, and an interactable one the Normal
    /// sprite.
    /// </summary>
    public void SetOpesity(float opesity,bool pinteractable){
        if(!pinteractable)
        {
            Graphic.sprite = Blocked;
        }
        else
        {
            Graphic.sprite = Normal;
        }
        Interactable = pinteractable;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(Interactable)
        {
            if(OnClickEvent!=null){
                  
                // The scale is reset to one before the 0.2-second shake toward 1.1, so repeated
                // clicks start from normal size.
                this.gameObject.transform.localScale = Vector3.one;
            }
          
            LeanTween.scale(this.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setEaseShake();  
            OnClickEvent.Invoke();
        }
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(Interactable && OnPointerDownEvent!=null)
        {
            OnPointerDownEvent.Invoke();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(Interactable && OnPointerUpEvent!=null)
        {
            OnPointerUpEvent.Invoke();
        }
      
    }
}
