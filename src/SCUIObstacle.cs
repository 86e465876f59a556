/*
 * Represents a cacti, rocks or other obstacle on the grid that is removed with a tool item from
 * central storage. handleCollisionOnObject compares the tool count in storage with the count
 * already reserved in the game state. If a tool is free, removeObstacle reserves it, starts the
 * removal animation and sound, and marks the obstacle as removing. Otherwise a resource checker
 * asks for more tools, and resourceNeededCallback retries on success. removeObstacleFromGrid later
 * releases the reservation, consumes the tool and removes the obstacle from its model, the grid
 * and the farm manager.
 */
using System;
using UnityEngine;

public class SCUIObstacle : SCUIObject
{
	private string path;
	// Defines the string for the Obstacle state normal		
	private string SC_OBSTACLE_ANIMATION_STATE_NORMAL = "normal";
	private string SC_OBSTACLE_ANIMATION_STATE_REMOVE = "remove";
	private string SC_OBSTACLE_ANIMATION_STATE_TAP    = "tap_normal";
	
	private SCPolygon polygonShap_;
	private SCObstacleUI animatedObstacle_;

	private sc_kObstacleState currentState_;
	private SCObstacle obstacleModel;
	public SCUIObstacle()
	{
		animatedObstacle_ = null;
		polygonShap_ = null;
		currentState_ = sc_kObstacleState.sc_kObstacleStateNormal;
	}
	
	/// <summary>
	/// Scales by the model's obstacle size; y uses the absolute value, so a negative size flips
	/// only x, and the z scale is 0.
	/// </summary>
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 2500)
	{
		base.Initialize(pModelObject, position, ZIndexOffset);

		obstacleModel = (SCObstacle)modelObject_;
		
		float tempObstacleSize = obstacleModel.getObstacleSize();
		
		this.transform.localScale = new Vector3(tempObstacleSize,Mathf.Abs(tempObstacleSize),0f);
	}

	public override string getObjectName ()
	{
		return obstacleModel.getVGObject().getName();
	}
	
	public bool removeObstacle()
	{

		// animatedObstacle_ stays null until displayObstacle fetches the SCObstacleUI component,
		// so that call has to come before changeState.
		displayObstacle();
		animatedObstacle_.changeState(true);
		
		//Consume the resource that was utilized to remove the obstacle
		updateConsumedToolCountForKey(obstacleModel.getMetaModel().getOperations().getKey(), 1);
		
		// The 1 passed above reserves one tool until removeObstacleFromGrid passes -1; only cacti
		// and rocks play a sound here.
		switch (obstacleModel.getMetaModel().getObstacleType())
		{
		case sc_kObstacleType.sc_kObstacleTypeCacti:
			SoundManager.sharedSoundManager(true).playChopCactiEffect();
			break;
		case sc_kObstacleType.sc_kObstacleTypeRocks:
			SoundManager.sharedSoundManager(true).playDestroyRocksEffect();
			break;
		default:
			break;
		}
		

		
		// Set the state of the obstacle to removing, avoid any no animation call
		currentState_ = sc_kObstacleState.sc_kObstacleStateRemoving;
		return true;
	}
	
	public void displayObstacle()
	{
		animatedObstacle_ = this.gameObject.GetComponent<SCObstacleUI>();
	}
	
	public override bool handelClickOnObject()
	{
		return true;
	}
	
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		if(result)
		{
			// On success the collision is replayed with no operation, so the tool-type checks and
			// sprite hiding are skipped and only the stock count decides.
			this.handleCollisionOnObject(null);
		}
	}

    public override bool getIsMovable()
    {
        return false;
    }

    public override bool getIsDeletable()
    {
        return true;
    }
	
	public override bool getIsRotatable()
	{
		return false;
	}
	/**
	 * handle touch on object
	 * if we have enough item in inventory then
	 * remove the obstacle(s) else show the visit
	 * shop view controller with highlited
	 * item.
	 */
	public kGOperationCollisionResult handleCollisionOnObject(SCOperation collidedSprite)
	{
		// "3_5_2" is tracked as the axe count and "3_5_1" as the dynamite count, so an axe on
		// rocks or dynamite on cacti fails at once, before stock is checked or the operation
		// sprite hidden.
		if(collidedSprite != null && collidedSprite.getKey() == "3_5_2" && ((SCObstacle)getobjectModel()).getMetaModel().getObstacleType() == sc_kObstacleType.sc_kObstacleTypeRocks)
		{
			return kGOperationCollisionResult.kCollisionFail;
		}
		
		if(collidedSprite != null && collidedSprite.getKey() == "3_5_1" && ((SCObstacle)getobjectModel()).getMetaModel().getObstacleType() == sc_kObstacleType.sc_kObstacleTypeCacti)
		{
			return kGOperationCollisionResult.kCollisionFail;
		}
		
		SCVGObstacleItem obstacleItemMeta 		= (SCVGObstacleItem)(modelObject_.getVGObject());
		string obstacleItemKey 					= obstacleItemMeta.getOperations().getKey();
		
		int numberOfObstacleInInventory 		= SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(obstacleItemKey);
		
		int numberOfObstacleConsumed 			= this.getConsumedToolCountForKey(obstacleItemKey);
		
		//Hide the sell button visible on touch
		if(collidedSprite)
			collidedSprite.hideOperationSprite();
		
		// Free tools are stock minus those reserved by obstacles still being removed: with 2 in
		// storage and 2 reserved the result is 0, so the checker is asked for 3, one more than
		// reserved.
		if ((numberOfObstacleInInventory - numberOfObstacleConsumed) > 0)
		{
			this.removeObstacle();
			return kGOperationCollisionResult.kCollisionSuccess;
		}
		else
		{
			//Request needs to Pended to Main Controller
			SCResourceChecker resChecker = new SCResourceChecker(this);

			string confirmText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_TOOL");
			SCVGObstacleItem siModelObj = (SCVGObstacleItem)(modelObject_.getVGObject());
			sc_kObstacleType obsType = siModelObj.getObstacleType();
			// The generic not-enough-tool text is replaced with an axe or dynamite message for
			// cacti and rocks.
			if( obsType == sc_kObstacleType.sc_kObstacleTypeCacti){
				confirmText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_TOOL_AXE");
				
			}
			else if(obsType == sc_kObstacleType.sc_kObstacleTypeRocks){
				confirmText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_TOOL_DYNAMITE");
			}
			resChecker.checkResourcesAvailablity(obstacleItemKey, numberOfObstacleConsumed + 1,confirmText);
			
			return kGOperationCollisionResult.kCollisionFail;
		}
	}

	public sc_kObstacleState getCurrentState()
	{
		return currentState_;
	}
	
	public override void adjustPolyShapes()
	{
	}
	
	public override void applyBubbleEffect()
	{
		return;
	}
	
	
	public void genratePolygon()
	{
		SCVGObstacleItem obsInfo = obstacleModel.getMetaModel();
		ELArray pointArray = obsInfo.getPolyPoints();
		Vector2 centerPoint = (Vector2)this.transform.localPosition;
		// Each polygon point from the meta model is shifted by the fixed (3, 3) offset, so a point
		// (10, 4) becomes (13, 7).
		Vector2 size = new Vector2(3f,3f);
		float originX = size.x ;
		float originY = size.y  ;
		
		int pointCount = pointArray.count();
		ELArray newpointArray = new ELArray();
		for(int i = 0; i < pointCount; ++i)
		{
			SCPoint tempPoint = (SCPoint)pointArray.getValueAtIndex(i);
			SCPoint newPoint = new SCPoint(tempPoint.x + originX, tempPoint.y +  originY);
			newpointArray.addValue(newPoint);
		}
		
		polygonShap_ = new SCPolygon(newpointArray);
	}
	
	public SCPolygon getPolygonShap()
	{
		return polygonShap_;
	}
	
	public void updateConsumedToolCountForKey(string key, int diff)
	{
		// Only the two tool keys are tracked; any other key leaves the game state unchanged, and
		// getConsumedToolCountForKey returns 0 for it.
		if (key.CompareTo("3_5_2") == 0)
		{
			SCGameState.sharedGameState(true).setConsumedAxeCount(diff);
		}
		else if(key.CompareTo("3_5_1") == 0)
		{
			SCGameState.sharedGameState(true).setConsumedDynamiteCount(diff);
		}
	}
	
	public int getConsumedToolCountForKey(string key)
	{
		int ret = 0;
		if (key.CompareTo("3_5_2") == 0)
		{
			ret = SCGameState.sharedGameState(true).getConsumedAxeCount();
		}
		else if(key.CompareTo("3_5_1") == 0)
		{
			ret = SCGameState.sharedGameState(true).getConsumedDynamiteCount();
		}
		return ret;
	}
	
	public void removeObstacleFromGrid()
	{
		// If this obstacle is the current selection, its attribute window is closed and the camera
		// released before the object goes away.
		if(SCMainController.sharedMainController(true).selectedObject_ == this)
		{
			SCMainController.sharedMainController(true).removeAttributeWindow(false);
			SCMainController.sharedMainController(true).UnfocusCameraFromTarget();
		}
		
		SCVGObstacleItem obstacleItemMeta 		= (SCVGObstacleItem)(modelObject_.getVGObject());
		string obstacleItemKey 					= obstacleItemMeta.getOperations().getKey();
		
		// Posting is paused for the whole removal sequence and resumed only after the farm manager
		// has dropped the object.
		SCGameState.sharedGameState(true).stopPosting();
		
		// The -1 releases the reservation made in removeObstacle as the tool itself is taken from
		// storage, so stock minus reserved stays the same across this step.
		updateConsumedToolCountForKey(obstacleItemKey, -1);
		
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(obstacleItemKey, 1, new Vector2());
		
		
		((SCObstacle)modelObject_).removeObstacle(new Vector2(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y));
		SCGridController.sharedSCGridController().removeObject(modelObject_);
		
		
		
		SCFarmManager farmManager = SCGameState.sharedGameState(true).getFarmManager();
		farmManager.removeObject(modelObject_, sc_kObjectType.sc_kObjectTypeObstacle);
		
		SCGameState.sharedGameState(true).resumePosting();
	}
}
