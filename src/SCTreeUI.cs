/*
 * Plays a tree's Animator states by name and forwards animation-sequence completion and state
 * checks to the SCUITree set through setDelegate.
 */
using UnityEngine;

public class SCTreeUI : MonoBehaviour
{
	private Animator tree_;
	private SCUITree delegate_;

	void Awake()
	{
		tree_ = GetComponentInChildren<Animator>();
	}

	public static SCTreeUI getInstance(string ccbiName, string path)
	{	

		SCTreeUI baseTreeObject = null;
		return baseTreeObject;
	}

	void onExit()
	{

	}

	void onEnter()
	{
	}

	public void setDelegate(SCUITree __delegate)
	{
		delegate_ = __delegate;
	}
	
	public void completedAnimationSequenceNamed(string name_)
	{
		if(delegate_ != null)
		{
			delegate_.completedAnimationSequenceNamed(name_);
		}
	}
	
	/// <summary>
	/// Unlike completedAnimationSequenceNamed, this forwards with no null check, so setDelegate
	/// must run before it is called.
	/// </summary>
	public void CheckTreeState()
	{    
		delegate_.CheckTreeState__();
	}

	public void changeState(string state)
	{
		if(tree_ != null)
		{
			tree_.Play(state);
		}
		else
		{
			// When this is called before Awake or with no animator present yet, the lookup is
			// retried here; if none is found, the request is dropped.
			tree_ = transform.GetComponentInChildren<Animator>();
			if(tree_ != null)
			{
				tree_.Play(state);
			}
		}
	}
}
