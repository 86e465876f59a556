/*
 * A Unity MonoBehaviour that survives scene loads and periodically serialises the pending game
 * state delta. startPostMechanism starts one coroutine that calls postGameState every delta post
 * interval seconds taken from SCGameConstants. Each call asks SCDeltaManager for a delta, gives
 * each achievement lacking time slots an empty list, and writes the JSON to SampleGameState.txt in
 * the document directory. The static gameStateHanlder_ points at the surviving instance, and Awake
 * copies it into SCGameState. The force-post methods record a delegate and flags, then run the
 * same postGameState path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class SCGameStateHandler : MonoBehaviour
{
	public static SCGameStateHandler gameStateHanlder_;

	string path = string.Empty;
	int retryCount_ ;
	/// <summary>
	/// Counts normal-mode polls that found no delta. Once it reaches kG_GAME_STATE_REFRESH_COUNT,
	/// the availability check stops returning early and getGameStateDeltaR is called anyway. It is
	/// reset to 0 after a delta is obtained.
	/// </summary>
	int refreshCount_ ;
	int networkTag_;

	ELMap postData_;
	bool postInProgress_;
	bool deviceTimeChanged_;
	bool forcePostInProgress_;
	Coroutine scheduler_;
    bool isUpdateInappStatusCall_;
    SCGameStateDelegate gameStateDelegate_;
	
	Thread m_Thread;

	public SCGameStateHandler ()
	{  
        Initialize ();
	}
	

	void Awake ()
	{		
        // The game state is pointed at the live handler after the duplicate check, so an
        // instance that is about to be destroyed is never stored there.
		if(gameStateHanlder_ == null)
		{
			gameStateHanlder_ = this;
		}
		else if(gameStateHanlder_ != this)
		{
			Destroy(gameObject);
		}
        SCGameState.sharedGameState().gameStateHanlder_ = gameStateHanlder_;
		
		// Keeps the handler and its posting coroutine alive across scene loads.
		DontDestroyOnLoad(gameObject);
		
	}

	public void Initialize()
	{
		scheduler_ = null;
		refreshCount_ = 0;
		postInProgress_ = false;
		isUpdateInappStatusCall_ = false;
		deviceTimeChanged_ = false;
		forcePostInProgress_ = false;
	}

	public bool getPostInProgress()
	{
		return postInProgress_;
	}

	/// <summary>
	/// The scheduler_ check ensures repeated calls start only one coroutine. The interval is read
	/// once, so a later config change does not alter the running period; with the default of 1, a
	/// post is attempted about once a second.
	/// </summary>
	public void startPostMechanism()
	{
		if (scheduler_ == null) 
		{	
			path = ELFileUtil.getDocumentDirectoryPath ();
            SCGameConstants constants_ = SCGameConstants.sharedGameConstants();
            scheduler_ = StartCoroutine (postGameStateSchedular (constants_.getDeltaPostInterval ()));	  
		}
	}

	IEnumerator postGameStateSchedular(float dt)
    {
        while (true)
        {
			// Posting happens before the first wait, so the first attempt is immediate.
			postGameState();
            yield return new WaitForSeconds(dt);
		}
	}

    /// <summary>
    /// Returns InProgress after writing a delta, and otherwise returns CantPost, DataNotAvailable
    /// or None when it stops early; postInProgress_ is cleared on every one of these paths.
    /// </summary>
    public sc_kPostDataStatus postGameState()
    {
        if (postInProgress_)
        {
            return sc_kPostDataStatus.sc_kPostDataStatusInProgress;
        }

		SCGameState gameState = SCGameState.sharedGameState();
       
        postInProgress_ = true;
        //is post disabled
        if (gameState.isPostingDisabled())
        {
            postInProgress_ = false;
            return sc_kPostDataStatus.sc_kPostDataStatusCantPost;
        }
        //is delta available
        if (!SCDeltaManager.sharedDeltaManager().isDeltaAvailable() && refreshCount_ < GConstants.kG_GAME_STATE_REFRESH_COUNT)
        {
            if (gameState.getGameMode() == sc_kGameMode.sc_kGameModeNormal)
            {
                refreshCount_++;
            }
            postInProgress_ = false;
            return sc_kPostDataStatus.sc_kPostDataStatusDataNotAvailable;
        }
        
        postData_ = SCDeltaManager.sharedDeltaManager().getGameStateDeltaR();
        
        if (postData_ == null)
        {
            postInProgress_ = false;
            return sc_kPostDataStatus.sc_kPostDataStatusNone;
        }
        
		isUpdateInappStatusCall_ = false;
        
        retryCount_ = 0;
        refreshCount_ = 0;
        
		postInProgress_ = false;
		
		// Requires the delta to contain a data map with an achievements array; if either is null,
		// the cast chain or count() throws NullReferenceException.
		ELArray achievementsDictArr = (ELArray) ((ELMap)postData_.getValueForKey("data")).
						getValueForKey(GConstants.kG_KEY_ACHIEVEMENTS);
		for(int i = achievementsDictArr.count(), j = 0; j < i ; j ++){
			ELMap achievementDict = (ELMap)achievementsDictArr.getValueAtIndex(j);
			ELArray timeSlotsArr = (ELArray) achievementDict.getValueForKey (GConstants.kG_KEY_TIME_SLOTS);
			if(timeSlotsArr == null){
				ELArray kEmptyArray = new ELArray();
				achievementDict.setKeyValue(GConstants.kG_KEY_TIME_SLOTS,kEmptyArray);
			}
		}

        ELFileUtil.writeStringToFile(ELJsonUtil.getStringFromMap(postData_), path+"/SampleGameState.txt");
        return sc_kPostDataStatus.sc_kPostDataStatusInProgress;
	}

	
	public sc_kPostDataStatus getPostDataStatus()
	{
		if (postInProgress_)
        {
            return sc_kPostDataStatus.sc_kPostDataStatusInProgress;
        }
		if(SCGameState.sharedGameState().isPostingDisabled())
        {
			return sc_kPostDataStatus.sc_kPostDataStatusCantPost;
        }
		return sc_kPostDataStatus.sc_kPostDataStatusNone;
	}
	
	/// <summary>
	/// A second call while a force post is marked in progress is rejected only when it passes no
	/// delegate; a call with a delegate replaces gameStateDelegate_ and posts again.
	/// </summary>
	public sc_kPostDataStatus forcePostGameState(SCGameStateDelegate delegate1, bool stopScheduler = true)
    {
		if (forcePostInProgress_ && delegate1 == null)
        {
            return sc_kPostDataStatus.sc_kPostDataStatusInProgress;
        }

		forcePostInProgress_ = true;

		gameStateDelegate_ = delegate1;

		isUpdateInappStatusCall_ = false;

		return postGameState();
	}

	public sc_kPostDataStatus forcePostGameStateAndUpdateInappStatus(SCGameStateDelegate delegate1, bool stopScheduler = true)
    {
		if (forcePostInProgress_ && delegate1 == null)
        {
            return sc_kPostDataStatus.sc_kPostDataStatusInProgress;
        }
		forcePostInProgress_ = true;
		gameStateDelegate_ = delegate1;
		
		// postGameState sets this flag back to false once it obtains a delta.
		isUpdateInappStatusCall_ = true;
		
		return postGameState();
	}
}
