/*
 * Presents a mole mine on the grid as a fixed object that cannot be moved, rotated, deleted or
 * moved to inventory. Its state and reward data come from the SCMoleMineModel given at
 * construction or in Initialize. Animation goes through the shared SCMoleMine instance that
 * replaceImagewithCCbi attaches. playAnimation first lists reward icons through SC_MineWorker,
 * then plays the animation for the current mine state. Touches go to the child SCMoleMine
 * component, and speed-ups go to the game state's mole mine manager.
 */
using UnityEngine;

public class SCUIMoleMine : SCUIObject
{
	// SCMoleMine
	private bool isTouchable;
	private SCMoleMine moleMine_ = null;
	private SCMoleMineModel modelObject_ = null;
	
	// for later removal of outputs
	private int removeOutPutTag_ = 0;

    /// <summary>
    /// The constructor and Initialize set the same fields, so an instance is ready whichever way it
    /// is created; 5041 is the default z-index offset handed to the base.
    /// </summary>
    public SCUIMoleMine(SCMoleMineModel modelObject, Vector3 point) : base(modelObject, point, 5041)
	{
		isCcbi_ = true;
		isTouchable = true;
		
		modelObject_ = modelObject;
		removeOutPutTag_ = 0;
	}
	
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041)
	{
		base.Initialize(pModelObject, position, ZIndexOffset);
		
		isCcbi_ = true;
		isTouchable = true;
		
		modelObject_ = (SCMoleMineModel)pModelObject;
		removeOutPutTag_ = 0;
	}
	
	public void playAnimation()
	{
		// Does nothing until replaceImagewithCCbi has stored the shared SCMoleMine, so outputs are
		// rendered only once an animator exists.
		if (this.moleMine_)
		{
			kMoleMineState moleMineState = modelObject_.getMineState();
			renderOutputs();
			moleMine_.playAnimation(moleMineState);
		}
	}

    public override bool getIsMovable()
    {
        return false;
    }

    public void activateTouch() {
        isTouchable = true;
    }
	
	public bool getIsRotatable()
	{
		return false;
	}
	
	public bool getIsDeletable()
	{
		return false;
	}

    public void replaceImagewithCCbi(bool isNewCreation)
	{
        SCMoleMine moleMineInstance = SCMoleMine.getInstance();
        this.moleMine_ = moleMineInstance;
		
		this.playAnimation();
	}
	
	public bool getIsInventoryMovable()
	{
		return false;
	}
	
	public kMoleMineState getMineState()
	{
		return this.modelObject_.getMineState();
	}
	
	public bool confirmToucheOnMine(GridPoint modelPoint, Vector3 pixelPoint)
	{
		bool ret = false;

        // Finds the SCMoleMine among this object's children rather than using moleMine_; without
        // such a child the touch is reported as not handled.
        SCMoleMine moleMineInstance = this.GetComponentInChildren<SCMoleMine>();

        if (moleMineInstance)
        {
            ret = moleMineInstance.handleSingleTouchEvent(modelPoint, pixelPoint);
            SC.Log("MoleMine confirmToucheOnMine : %d" + ret);
        }

		return ret;
	}
	
	public override void speedUpCurrentProcess()
	{
		SCGameState gameState = SCGameState.sharedGameState(true);
		SCMoleMineManager moleMineMan = gameState.getMoleMineManager();
		moleMineMan.speedUpCurrentProcess();
	}
	
	public virtual void decreaseCurrentProcessTime()
	{
	}
	
	public void renderOutputs()
	{
		kMoleMineState ret = modelObject_.getMineState();
		
		// Reward icons are shown only while the mine is free or completed; any other state returns
		// before an icon is added.
		if (ret != kMoleMineState.kMoleMineStateFree && ret != kMoleMineState.kMoleMineStateCompleted)
			return;
		
		ELMap pRewards = modelObject_.getRewardMeta();
		if (pRewards == null)
		{
			return;
		}
		
		ELArray pRewardKeys = pRewards.getAllKeysN();
		if (pRewardKeys != null)
		{	
			int rewardCount = pRewardKeys.count();

            if (rewardCount > 0)
            {
				// reset the tag initially
				removeOutPutTag_ = 0;

				int totalRows = 0;
				
				// Rows of five, rounded up: 7 rewards give 1 full row plus 1 row for the remaining
				// 2, so 2 rows.
				totalRows = rewardCount / 5;
					
				int remaingElement = rewardCount % 5;
				if (remaingElement != 0) {
					totalRows++;
				}
				
				for (int i = 0; i < totalRows; ++i) {
					
					// Keys are walked from the last index down in groups of up to five: with 7
					// keys, row 0 starts at index 6 and visits 6 to 2, and row 1 starts at 1 and
					// stops at 0.
					int totalCoulmn = rewardCount - ((5 * i) + 1);
					int count = 0;
					
					if (totalCoulmn < 5) {
						count = 4 - totalCoulmn ;
					}
					
					for (int j = totalCoulmn; j >= totalCoulmn - 4 && j >= 0; --j)
					{
						count++;
						
                    	string pRewardKey = pRewardKeys.getStringValueAtIndex(j, string.Empty);
						
						if (pRewardKey.Length == 0)
						{
							continue;
						}
						
						SCGameState gameState = SCGameState.sharedGameState(true);
						SCMoleMineManager moleMineMan = gameState.getMoleMineManager();
						
						string itemKey = moleMineMan.truncateAndGetItemKey(pRewardKey, "-");
						if (itemKey.Length == 0)
						{
							continue;
						}
						
						string imagePath = "Common/coin_icon";
						
						// Two item keys map to fixed gem and coin icons; every other key uses its
						// thumbnail path.
						if (itemKey == "2_1_1")
						{
							imagePath = "Common/gem_icon";
						}
						else if(itemKey == "2_2_1")
						{
							imagePath = "Common/coin_icon";	
						}
						else
						{
							imagePath = SCUtil.getThumnailImagePath(itemKey);
						}
						 
						SC_MineWorker.instance.addMoleMineReward(imagePath);
						
						Vector3 position = new Vector3(0f, 60f, 0f);
					}
                }
            }
		}
	}
	
	public void removeOutPutIconAndPlayConfettiEffect(bool isRemoveAll)
	{
	}
	
	public override string getObjectName()
	{
		return "Mine";
	}
}
