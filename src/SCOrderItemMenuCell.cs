/*
 * Controls one order cell in an orders menu, showing coin and XP rewards, a selection frame and a
 * completed tick. deleteOrder switches it to a disabled look with a countdown label, and
 * startOrder switches it back to the active look. startTimer stores a server-time deadline and
 * starts a half-second coroutine that refreshes the countdown; when the countdown reaches zero,
 * the cell returns to its active look and asks the shared orders popup to refresh for its cellTag.
 * shouldSchedule lets the countdown resume when the object is enabled again. Pointer presses scale
 * the cell with LeanTween, and a release also refreshes the popup for this cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SCOrderItemMenuCell : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    // Logic
    private bool shouldSchedule;
    /// <summary>
    /// Index passed to SCOrdersPopup.refreshViews when the countdown ends or the cell is released;
    /// set through setTag.
    /// </summary>
    public int cellTag;
    /// <summary>
    /// endTime is the absolute server-time deadline, and startTime and remainingTime are recomputed
    /// from the server clock on each timer tick.
    /// </summary>
    private long endTime;
    private long startTime;
    private long remainingTime;
    /// <summary>
    /// Set once a selection or new-order animation starts; while it is true, selecting a non-new
    /// order shows the frame and returns early.
    /// </summary>
    private bool isAnimating;
    private bool isOrderCompleted;

    [SerializeField] private Image page_;
    [SerializeField] private Image xpIcon_;
    [SerializeField] private Text xpsLabel_;
    [SerializeField] private Image coinIcon_;
    [SerializeField] private Text coinsLabel_;
    [SerializeField] private GameObject parent_;
    [SerializeField] private Text timeLeftLabel_;
    [SerializeField] private Image orderItemBgFrame_;
    [SerializeField] private Image orderCompleteTick_;
    [SerializeField] private Image orderItemDisabledSprite_;

    /// <summary>
    /// Starts true, so a cell counts as deleted until startOrder runs.
    /// </summary>
    private bool isDeleted = true;
    
    void OnEnable()
    {
        // Unity stops a GameObject's coroutines when it is deactivated, so re-enabling the cell
        // with a countdown still pending restarts the refresh loop.
        if(shouldSchedule)
            startScheduler();
    }

    private void startScheduler()
    {
        // Starting a coroutine on an inactive object fails, so the loop only starts here when the
        // cell is active in the hierarchy; otherwise OnEnable starts it later.
        if(gameObject.activeInHierarchy)
            StartCoroutine(updateTimerUI(0.5f));
    }

    private void OnDisable()
    {
        StopCoroutine("updateTimerUI");
    }

    void playAnimation(string pNmae)
    {
        
    }
    public SCOrderItemMenuCell getInstance()
    {
        return this;
    }
    
    /// <summary>
    /// Selecting an existing order shows the frame and plays the page-click animation. A new order
    /// plays the new-order animation without touching the frame, and deselecting only hides the
    /// frame.
    /// </summary>
    public void setIsOrderSelected(bool isSelected, bool isNewOrder = false)
    {
        if (isSelected)
        {
            if(!isNewOrder)
            {
                orderItemBgFrame_.transform.gameObject.SetActive(isSelected);
                
                if (isAnimating)
                {
                    return;
                }
                
                if (isSelected)
                {
                    playAnimation("pageClicked");
                    isAnimating = true;
                }
            }
            else
            {
                playAnimation("newOrder");
                isAnimating = true;
            }
        }
        else
        {
            orderItemBgFrame_.transform.gameObject.SetActive(isSelected);
        }
    }

    public void setCoinsCount(int count)
    {
        coinsLabel_.text = count.ToString();
    }

    public void setXPsCount(int count)
    {
        xpsLabel_.text = count.ToString();
    }

    public bool getIsDeleted()
    {
        return isDeleted;
    }

    public void setIsOrderCompleted(bool completed)
    {
        isOrderCompleted = completed;
        orderCompleteTick_.transform.gameObject.SetActive(completed);
    }

    public bool getIsOrderCompleted()
    {
        return isOrderCompleted;
    }

    public void setOrderTitle(string title)
    {
        //order ordertitle shpuld be with the order image.
    }

    public void setTag(int t)
    {
        cellTag = t;
    }
    
    public void setMenuItemVisible(bool visible)
    {
        transform.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Switches to the deleted look: the disabled sprite and countdown label are shown, and the
    /// page, reward icons and labels are hidden.
    /// </summary>
    public void deleteOrder()
    {
        orderItemDisabledSprite_.transform.gameObject.SetActive(true);
        orderItemDisabledSprite_.enabled = true;
        page_.GetComponent<Image>().enabled = false;

        timeLeftLabel_.transform.gameObject.SetActive(true);
        coinIcon_.enabled = false;
        xpIcon_.enabled = false;
        xpsLabel_.enabled = false;
        coinsLabel_.enabled = false;
        isDeleted = true;
    }

    /// <summary>
    /// Reverses deleteOrder, hiding the countdown label and showing the page and reward icons and
    /// labels again.
    /// </summary>
    public void startOrder()
    {
        orderItemDisabledSprite_.enabled = false;
        page_.enabled = true;

        timeLeftLabel_.transform.gameObject.SetActive(false);
        coinIcon_.enabled = true;
        xpIcon_.enabled = true;
        xpsLabel_.enabled = true;
        coinsLabel_.enabled = true;
        isDeleted = false;
    }

    /// <summary>
    /// time is an absolute server-time deadline. For example, a deadline of 1000 with the server at
    /// 940 shows the formatted value of 60 right away, before the first tick.
    /// </summary>
    public void startTimer(long time)
    {
        endTime = time;
        startTime = (long)VGGameLoader.sharedInstance().getServerTime();
        remainingTime = endTime - startTime;
        string _timeString = SCUtil.getDigitalFormattedTime(remainingTime);
        timeLeftLabel_.text = _timeString;
        shouldSchedule = true;
        startScheduler();
    }

    public IEnumerator updateTimerUI(float dt)
    {
        SC.Log("SCOrderItemMenuCell::updateTimerUI() called");
        // The completed tick stays hidden while the countdown runs.
        orderCompleteTick_.gameObject.SetActive(false);
        
        do
        {
            startTime = (long)VGGameLoader.sharedInstance().getServerTime(); 
            remainingTime = endTime - startTime;
            string remainingTimeString = SCUtil.getDigitalFormattedTime(remainingTime);
            // An empty formatted string is replaced with a zero label so the countdown never shows
            // blank.
            if (remainingTimeString == string.Empty)
            {
                remainingTimeString = "0 Sec";
            }

            timeLeftLabel_.text = remainingTimeString;
            // At or past the deadline, the cell returns to its active look and the popup
            // refreshes. After one more wait the loop condition fails, so the coroutine ends.
            if (remainingTime <= 0)
            {
                shouldSchedule = false;
                startOrder();
                SCOrdersPopup.sharedOrderPopup().refreshViews(cellTag);
            }
            
            yield return new WaitForSeconds(0.5f);
            
        } while (remainingTime > 0);
    }

    public void setTappedFalg(int pValue)
    {
        // The Animator's Tapped parameter is true only when pValue is 1.
        GetComponent<Animator>().SetBool("Tapped", (pValue==1));
    }
    
    public void setAnimatorState(int state)
    {
        GetComponent<Animator>().SetInteger("orderShipped", state);
    }

    #region PointerEventHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        // Shrinks the cell to 90% over 0.1 s and plays the tap sound; OnPointerUp springs it back
        // with an elastic ease.
        LeanTween.scale(this.gameObject, new Vector3(0.9f,0.9f,0.9f), 0.1f);
        SoundManager.sharedSoundManager().playButtonTapMusic();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        LeanTween.scale(this.gameObject, Vector3.one, 0.1f).setEaseOutElastic();
        SCOrdersPopup.sharedOrderPopup().refreshViews(cellTag);
    }

    #endregion
}
