/*
 * Wraps a walking character's Animator. It plays states by name, sets its sorting order, and shows
 * or hides a bubble icon for an item. It also stores idle animation names with their
 * probabilities. The most recently awakened instance is kept in a static field.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SCWalkAnimationUI : MonoBehaviour {

	static SCWalkAnimationUI scWalkAnimationUI = null;

	//Used for Player Idle animation
	bool loopRandomIdleAnim_;
	ELMap idleAnimProbMap_;
	public BubbleStateNotification bubbleNode_;
	private SortingGroup _sortingGroup;
	public Animator anim;

	void Awake()
	{
		_sortingGroup = GetComponent<SortingGroup>();
		scWalkAnimationUI = this;
	}
	
	public void ReOrder(int index)
	{
		if(anim != null)
		{
			// The sorting order changes only when an Animator is assigned.
			_sortingGroup.sortingOrder = index;
		}
	}
	
	public static SCWalkAnimationUI getInstance()
	{
		return scWalkAnimationUI;
	}

	public void setBubbleNode(string itemId)
	{
		// An empty item id or a missing bubble leaves the icon unchanged, and so does an empty
		// thumbnail path.
		if(itemId != string.Empty &&  bubbleNode_ != null)
		{
			string Itemimgpath;
			Itemimgpath= SCUtil.getThumnailImagePath(itemId);
			
			if(Itemimgpath!=string.Empty)
			{
				bubbleNode_.setItemIcon(Itemimgpath);
			}
		}
	}
	public void showBubbleNode()
	{
		bubbleNode_.enableNotification();
	}
	
	public void hideBubbleNode()
	{
		bubbleNode_.disableNotification();
	}

	public void changeState(string state)
	{
		anim.Play(state);
	}

	public void enableRandomIdleAnimPlay(bool enable)
	{
		loopRandomIdleAnim_ = enable;
	}

	public void addIdleAnimation(string animName, double probability)
	{
		// Empty names and non-positive probabilities are ignored. The map is created on first use.
		if(animName == string.Empty || probability <= 0)
		{
			return;
		}
		if(idleAnimProbMap_ == null)
		{
			idleAnimProbMap_ = new ELMap();
		}
		idleAnimProbMap_.setKeyValue(animName, new ELDouble(probability));
	}
}
