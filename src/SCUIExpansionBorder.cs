/*
 * Draws one side of an expansion area's border and removes it when the area unlocks.
 * setRandomBorderImage runs first: it records the side and adds a side-specific prefab child, and
 * addExplodAnimation later uses that side to choose which grid cell to test. If that cell is not
 * yet an expansion area, the border fades and destroys itself half a second later; otherwise its
 * sprite is only hidden. The unlock sound comes from the border whose shifted cell matches the
 * expansion location.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SCUIExpansionBorder : SCUIObject
{
    private int explodeCount_;
    private sc_kExpansionBorder borderType_;
    private int SC_TOTAL_BORDER_IMAGES = 8;
    
    public SCUIExpansionBorder()
    {
        explodeCount_ = 0;
        borderType_ = sc_kExpansionBorder.sc_kExpansionBorderBottom;
    }
    
    public SCUIExpansionBorder(SCExpansionBorder model, Vector2 position) : base((SCObject) model, position, 5041)
    {
        explodeCount_ = 0;
        borderType_ = sc_kExpansionBorder.sc_kExpansionBorderBottom;
    }
    
    public override bool getIsMovable()
    {
        return false;
    }
    
    /// <summary>
    /// Widens the width by two thirds for layout, so a 30-wide sprite reports 50.01 by its own
    /// height.
    /// </summary>
    public override Vector2 getObjContentSize()
    {
        Vector2 spriteSize = sp_.size;
        return new Vector2(spriteSize.x + spriteSize.x * 0.667f, spriteSize.y);
    }
    
    public void explodeAnimCallback(Image explode)
    {
    }
    
    
    public void addExplodAnimation(bool addFlag, GridPoint expLoc, GridSize expSize)
    {
		// Nothing animates during a game restart, or when the expansion location is (0,0) or its
		// size is 0 by 0.
		if ( SCGameLoader.sharedSCGameLoader().getRestartInProgress() || ((expLoc.x == 0 && expLoc.y == 0) || (expSize.width == 0 && expSize.height == 0)))
		{
			return;
		}
		
        GridPoint objectLocation = getObjectLocation();
        
		//offset shows the particles at proper locations
        if (addFlag)
        {
            int xPos = 0 , yPos = 0;    
            bool prevUnlocked = false;
            
            // Top shifts to y - 1 before testing. Bottom tests its own cell and only then shifts,
            // so the shifted cell serves just the dust and the sound match: a bottom border at
            // (5,7) tests (5,7) and compares (5,6) with expLoc.
            if (borderType_ == sc_kExpansionBorder.sc_kExpansionBorderTop)
            {
                xPos = 96;
                yPos = 32;
				objectLocation = new GridPoint(objectLocation.x, objectLocation.y - 1);
                prevUnlocked = SCExtendedGridController.sharedSCExtendedGridController().isExpansionAreaOnGridPoint(objectLocation);
            }else if (borderType_ == sc_kExpansionBorder.sc_kExpansionBorderBottom)
            {
                xPos = 96;
                yPos = 32;
				prevUnlocked = SCExtendedGridController.sharedSCExtendedGridController().isExpansionAreaOnGridPoint(objectLocation);
                objectLocation = new GridPoint(objectLocation.x, objectLocation.y - 1);
            }else if (borderType_ == sc_kExpansionBorder.sc_kExpansionBorderLeft)
            {
                xPos = 64;
                prevUnlocked = SCExtendedGridController.sharedSCExtendedGridController().isExpansionAreaOnGridPoint(objectLocation);
            }else if (borderType_ == sc_kExpansionBorder.sc_kExpansionBorderRight)
            {
                // Right tests the next column, left tests its own cell, and for right both offsets
                // stay 0.
                objectLocation = new GridPoint(objectLocation.x + 1, objectLocation.y);
                prevUnlocked = SCExtendedGridController.sharedSCExtendedGridController().isExpansionAreaOnGridPoint(objectLocation);
            }
			
			if(!prevUnlocked){
				addDustParticlesOnGridPoint(objectLocation,xPos,yPos);
				// Fades the border's alpha to zero over one second while the dust step schedules
				// its destruction.
				LeanTween.alpha(gameObject, 0, 1.0f);
			}else{
				sp_.enabled = false;
			}

            // The sound plays after a 0.5 s delay, and only from the border whose shifted cell
            // equals expLoc.
            if (objectLocation.x == expLoc.x && objectLocation.y == expLoc.y)
                playSoundEffectAfterInitialDelay(0.5f);
        }
    }
    
    public void setRandomBorderImage(sc_kExpansionBorder borderSide)
    {
        borderType_ = borderSide;
        string pszName = "Border/border_sides"; 
        // Left and right use a different sprite and prefab than top and bottom. The plain sprite
        // is hidden and the prefab child, reset to local origin and unit scale, draws the border.
        if (borderSide == sc_kExpansionBorder.sc_kExpansionBorderLeft || borderSide == sc_kExpansionBorder.sc_kExpansionBorderRight)
		{
			pszName = "Border/border"; 
		}
		
        sp_.sprite = SCUtil.LoadSprite(pszName);
        sp_.enabled=false;
        
        GameObject ccb = Instantiate(SCUtil.LoadGameObject(pszName), transform) as GameObject;
        ccb.transform.localPosition = Vector3.zero;
        ccb.transform.localScale = Vector3.one;
    }
    
    public sc_kExpansionBorder getExpansionBorderType()
    {
        return borderType_;
    }
    
    private IEnumerator playSoundEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.sharedSoundManager(true).playExpansionUnlockEffect();
    }
    
    public void playSoundEffectAfterInitialDelay(float dt)
    {
        StartCoroutine(playSoundEffect(dt));
    }
    
    public void playDustEffectAfterInitialDelay(Image preConstCcb)
    {
    	preConstCcb.enabled = true;
    }
    
    private IEnumerator removeObject()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
    
    public void addDustParticlesOnGridPoint(GridPoint point, int xAdj, int yAdj)
    {
        // Only schedules removeObject, which destroys this border 0.5 s later.
        StartCoroutine(removeObject());
    }
}
