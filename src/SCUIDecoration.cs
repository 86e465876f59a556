/*
 * Shows a placed decoration on the grid and keeps it in step with its model. Initialize chooses
 * one of two paths from the meta model: animatable decorations get a prefab child from
 * displayDecoration, and fences get a numbered sprite that adjustFence picks from same-store-key
 * neighbours. Placing a new decoration bought with coins reports the spend to the quest manager
 * before the base move. Removal pauses posting, lets neighbouring fences recompute and drops the
 * object's delta. The bubble scales depend on orientation, so orientations other than 0 and 3 stay
 * flipped in x.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class SCUIDecoration : SCUIObject
{
    /// <summary>
    /// Resource folder of the decoration's assets, set by displayDecoration; the prefab name is
    /// appended to it.
    /// </summary>
    private string path;
    private SCDecorationUI animatedDecoration_;
    
    private Vector3 bubbleZoomScale;
    private Vector3 bubbleNormalScale;
    
    public SCUIDecoration()
    {
        
        animatedDecoration_ = null;
    }
    
    /// <summary>
    /// Picks the bubble scales from the model's orientation. 0 or 3 keep a positive x and any other
    /// value negates x, so orientation 1 zooms to (-1.1, 1.1, 1.1) and returns to (-1, 1, 1).
    /// </summary>
    void Orientation() {
        int orientaion = (int)modelObject_.getOrientation ();
        if (orientaion == 3 || orientaion == 0) {
            bubbleZoomScale = new Vector3 (1.1f, 1.1f, 1.1f);
            bubbleNormalScale = new Vector3 (1.0f, 1.0f, 1.0f);
        } else {
            bubbleZoomScale = new Vector3 (-1.1f, 1.1f, 1.1f);
            bubbleNormalScale = new Vector3 (-1.0f, 1.0f, 1.0f);
        }
    }

    public void Initialize(SCDecoration pModel, Vector2 position)
    {
        base.Initialize(pModel, position, 5041);
        animatedDecoration_ = null;
        // Animatable takes priority over fence, so a decoration flagged as both never gets a fence
        // texture here.
        if (((SCDecoration)modelObject_).getMetaModel().getIsAnimatable())
        {
            
            isCcbi_ = true;
            // The plain sprite is hidden because the prefab child added by displayDecoration draws
            // the decoration.
            sp_.enabled = false;
            displayDecoration();
            updateOrientationOnLoad(modelObject_.getOrientation());
            
        }
        else if (((SCDecoration)modelObject_).getMetaModel().getIsFence())
        {
            // Fence sprites are named by the integer value of sc_kFenceTexture appended to the
            // folder path. File 0 is loaded first, then updateFenceTexture reloads the stored type
            // and keeps this sprite if that load fails.
            string path = SCUtil.getResourceFolderPath(((SCDecoration)modelObject_).getVGObject(), kGResourceType.kGResourceTypeZip) + "0";
            sp_.sprite = SCUtil.LoadSprite(path);
            updateFenceTexture(((SCDecoration)modelObject_).getFenceTextureType());
        }
        
    }

	public override void confirmMoveModelAndUIObjectToLoction(GridPoint loc, Vector2 pixelPoint, bool isInventory)
	{
		// Only a first placement from the store counts as a purchase; moves of existing objects
		// and placements into inventory skip the quest report.
		if (isNewCreation_ && !isInventory)
		{
			string buyingEventKey = modelObject_.getStoreKey();
            
			SCVGGridProduct gp = (SCVGGridProduct) modelObject_.getVGObject();
			kGPremiumItemType buyCurrencyType = SCUtil.getBuyCurrencyType(gp);
			// The amount is the buy price in whichever currency getBuyCurrencyType picks, and only
			// a coin purchase is reported below.
			int amount = gp.getBuyBucketForCurrency(( int)buyCurrencyType).getValue();

			if( buyCurrencyType == kGPremiumItemType.kItemCoin ) {
				SCQuestManager mQM = SCGameState.sharedGameState(true).getQuestManager();
				mQM.performQuestAction(sc_kQuestAction.sc_kQuestActionCoinsSpendPlacingDecorations, buyingEventKey, amount);
			}
		}

		base.confirmMoveModelAndUIObjectToLoction (loc, pixelPoint, isInventory);
	}
    
    public override void applyBubbleEffect() // Will be overridden by child class
    {
        Orientation ();
        isBubbleAnimRunning = true;
        // Zooms over 0.1 s, then the completion callback tweens back to the normal scale over
        // another 0.1 s, about 0.2 s in all.
        LeanTween.scale(gameObject, bubbleZoomScale , 0.1f).setOnComplete(()=>{
            LeanTween.scale(gameObject, bubbleNormalScale , 0.1f).setOnComplete(()=>{
            });
        });
        
    }

    public bool handelClickOnObject()
    {
        
        return true;
    }
    

    private String getAnimationName()
    {
        return "1";
        
    }
        
    /// <summary>
    /// Returns the animated decoration to its normal state once the bubble sequence ends; any other
    /// sequence name is ignored.
    /// </summary>
    private void completedAnimationSequenceNamed(String name)
    {
        if (name.Equals("bubble"))
        {
            animatedDecoration_.changeState("normal");
        }
    }
        
    
    
    
    private String populateLogInfoAngReturnBuyingEventKey(ELMap map)
    {
        SCObject objectUIObject = modelObject_;
        ELString event_evtID = new ELString(objectUIObject.getStoreKey());
        SCVGGridProduct gridProduct = (SCVGGridProduct) objectUIObject.getVGObject();
        kGPremiumItemType currencyType = SCUtil.getBuyCurrencyType(gridProduct);
        int amount = gridProduct.getBuyBucketForCurrency((int)currencyType).getValue();
        ELInt evtValue = new ELInt(amount);
        
        return "ANALYTICS_LOG_EVID_SHOPDECO";
    }
    

    private void displayDecoration()
    {
        // Stored so that the prefab path below is this folder plus getAnimationName.
        path = SCUtil.getResourceFolderPath(((SCDecoration)modelObject_).getVGObject(), kGResourceType.kGResourceTypeZip);
		string str = path + getAnimationName();
        VGObject model = ((SCDecoration)modelObject_).getVGObject();        
		// The sprite comes from a separate resource path that VGLoadUtil resolves with check index
		// 1, not from the folder above.
		string resourcePath = VGLoadUtil.getResourcePath (model, model.getResourceCheckPath (1));
		sp_.sprite = SCUtil.LoadSprite (resourcePath);
		
        GameObject  p1 = SCUtil.LoadGameObject(str) ;
		// With no prefab found, no child is added and only the sprite set above remains.
		if(p1 != null ){
			GameObject go = ((GameObject)GameObject.Instantiate(p1, transform));
			go.transform.localPosition = new Vector3(0.0f, 0.0f);

		}
    }
    
    
    
    public override void removeSelfFromGrid(sc_kRemoveOperationType opType)
    {
        GridPoint location = getObjectLocation();
        // Posting stays paused across the whole removal and resumes whether or not the main
        // controller removed the object.
        SCGameState.sharedGameState(true).stopPosting(); //we don't need to post any data during remove operation as it will be synchronous operation
        bool didRemove = SCMainController.sharedMainController(true).removeObject(this, opType);        
        if (didRemove)
        {
            setIsDeleted(true);
            // The location is read before removal. adjustSelf is false because this fence is
            // deleted, so only its top and left neighbours recompute and post deltas.
            adjustFence(location, true, false, true);
            SCDeltaManager.sharedDeltaManager(true).removeObject(getobjectModel(), getObjectType()); // Make sure this thing doesn't happen twice.. duplicate deltas will probably break the game
            
        }
        
        SCGameState.sharedGameState(true).resumePosting();
        // Cleared even when the removal failed.
        SCMainController.sharedMainController(true).proposedObject_ = null;
    }
    
    
    
    /// <summary>
    /// Stores the type on the model before loading, so the model keeps the new type even when the
    /// sprite is missing; the sprite is swapped only when the load returns an object.
    /// </summary>
    private void updateFenceTexture(sc_kFenceTexture textureType)
    {
		((SCDecoration)modelObject_).setFenceTextureType(textureType);
		
		string fileName = ((int)textureType).ToString();
		string path = SCUtil.getResourceFolderPath(((SCDecoration)modelObject_).getVGObject(), kGResourceType.kGResourceTypeZip) + fileName;
		Sprite image = SCUtil.LoadSprite(path);
		if(image){
			sp_.sprite = image;
		}
    }
    
    
    /// <summary>
    /// Recomputes fence textures around gridPoint. With giveControlToNeighbour, the top and left
    /// neighbours recompute themselves with giveControlToNeighbour false, which stops the recursion
    /// after one step, and postDelta adds their deltas. With adjustSelf, this fence's own texture
    /// follows its right and bottom neighbours.
    /// </summary>
    public void adjustFence(GridPoint gridPoint, bool giveControlToNeighbour, bool adjustSelf = true, bool postDelta = true)
    {
        if(!(((SCDecoration)modelObject_).getMetaModel().getIsFence())) {
			return;
		}
		
		string decorationStoreKey = getobjectModel().getStoreKey();
		Dictionary<sc_kFencePosition, SCUIObject> fenceNeighbours =  SCGridController.sharedSCGridController().findDecorationsForKeyInGridTouchWindowNearModelPointR( this , gridPoint , decorationStoreKey);
        
        // A null map falls back to the simple texture for this fence and touches no neighbours.
        if (fenceNeighbours == null)
        {
            if (adjustSelf)
                updateFenceTexture(sc_kFenceTexture.sc_kFenceTextureSimple);
            return;
        }
        SCUIDecoration topFence = null, rightFence = null;
		
        SCUIObject tempObject ;
        SCUIObject tempObject1 ;
        // TryGetValue leaves null on a missing key, so the cast yields null and the Unity bool
        // test below skips that side.
        fenceNeighbours.TryGetValue(sc_kFencePosition.sc_kFencePositionTop , out tempObject);
        topFence = (SCUIDecoration) tempObject; 
        
        if (giveControlToNeighbour && topFence)
        {
            
            topFence.adjustFence(topFence.getObjectLocation(), false);
            if (postDelta)
            {
                SCDeltaManager.sharedDeltaManager(true).addObject(topFence.modelObject_, topFence.getObjectType()); // Make sure this thing doesn't happen twice.. duplicate deltas will probably break the game
            }
        }
        
		fenceNeighbours.TryGetValue(sc_kFencePosition.sc_kFencePositionLeft , out tempObject);
		// topFence is reused here for the left neighbour, and below for the bottom one.
		topFence = (SCUIDecoration) tempObject;
        if (giveControlToNeighbour && topFence)
        {
            
            topFence.adjustFence(topFence.getObjectLocation(), false);
            if (postDelta)
            {
                SCDeltaManager.sharedDeltaManager(true).addObject(topFence.modelObject_, topFence.getObjectType());// Make sure this thing doesn't happen twice.. duplicate deltas will probably break the game
            }
        }
        
        
        if (!adjustSelf)
            return;
        
        fenceNeighbours.TryGetValue(sc_kFencePosition.sc_kFencePositionRight , out tempObject); 
        fenceNeighbours.TryGetValue(sc_kFencePosition.sc_kFencePositionBottom , out tempObject1); 
        rightFence = (SCUIDecoration) tempObject;
		topFence = (SCUIDecoration) tempObject1;
        // Example: right and bottom both present gives RightBottom, only a bottom neighbour gives
        // Bottom, and neither gives Simple. Top and left neighbours never change this fence's own
        // texture.
        if (rightFence && topFence)
        {
            updateFenceTexture(sc_kFenceTexture.sc_kFenceTextureRightBottom);
        }
        else if (rightFence)
        {
            updateFenceTexture(sc_kFenceTexture.sc_kFenceTextureRight);
        }
        else if (topFence)
        {
            updateFenceTexture(sc_kFenceTexture.sc_kFenceTextureBottom);
        }
        else
        {
            updateFenceTexture(sc_kFenceTexture.sc_kFenceTextureSimple);
        }
    }
}
