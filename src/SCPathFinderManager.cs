/*
 * Finds a grid route with A* search. getPathR seeds an open list with the start cell, then
 * repeatedly moves the lowest-F entry to a closed list and expands its vacant neighbours, until
 * the destination is reached or the open list empties. The helpers work on the two list fields,
 * which getPathR replaces on every call, so insertInOpenSteps needs a search to have created them
 * first. Steps cost 10 straight and 14 diagonal, and the estimate toward the goal is the Manhattan
 * distance.
 */
using System;

public class SCPathFinderManager : ELObject
{
	private ELArray closedPathPointsArray_ ;
	/// <summary>
	/// Kept sorted by ascending F score, so index 0 is the next cell to expand.
	/// </summary>
	private ELArray openPathPointsArray_ ;

	private const int INVALID_INDEX = -1;

	public SCPathFinderManager()
	{
		openPathPointsArray_ = null;
		closedPathPointsArray_ = null;

	}
	
	/// <summary>
	/// The point goes before the first entry with equal or larger F, so the newest of equal scores
	/// is picked first: with F scores 5, 8, 8, 12, a new 8 lands at index 1.
	/// </summary>
	public void insertInOpenSteps(SCPathPoint point)
	{
		if(point == null){
			return;
		}

		int stepFScore = point.getFScore();
		int count = openPathPointsArray_.count();
		int i = 0;
		for(i = 0; i < count; i++){
			SCPathPoint step = (SCPathPoint)openPathPointsArray_.getValueAtIndex(i);
			if(stepFScore <= step.getFScore()){
				break;
			}
		}
		openPathPointsArray_.insertValueAtIndex(i, point);
	}

	/// <summary>
	/// For (1,2) to (4,6) this gives 3 + 4 = 7.
	/// </summary>
	public int computeHScoreFromCoord(GridPoint from, GridPoint to)
	{
		return Math.Abs(to.x - from.x) + Math.Abs(to.y - from.y);
	}

	/// <summary>
	/// Diagonal means both coordinates differ: (2,3) to (3,4) costs 14, and (2,3) to (2,4) costs
	/// 10.
	/// </summary>
	public int costToMoveFromStep(SCPathPoint fromStep, SCPathPoint adjacentStep)
	{
		if(fromStep.getPoint().x != adjacentStep.getPoint().x && fromStep.getPoint().y != adjacentStep.getPoint().y){
			// diagonal
			return 14;
		}
		else{

			return 10;
		}
	}

	public bool containPathPointIn(ELArray collection,SCPathPoint point)
	{
		if(collection == null || collection.count() == 0){
			return false;
		}

		int count = collection.count();
		SCPathPoint targetPoint;
		for(int i = 0; i < count; i++){
			targetPoint = (SCPathPoint)collection.getValueAtIndex(i);
			if(point.isEqual(targetPoint)){
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Matches by coordinates, so a freshly built point finds the entry already stored; a null or
	/// empty collection also gives -1.
	/// </summary>
	public int getIndexOf(ELArray collection,SCPathPoint point)
	{
		if(collection == null || collection.count() == 0){
			return -1;
		}
		int count = collection.count();
		SCPathPoint targetPoint;
		for(int i = 0; i < count; i++){
			targetPoint = (SCPathPoint)(collection.getValueAtIndex(i));
			if(point.isEqual(targetPoint))
			{
				return i;
			}
		}
		return INVALID_INDEX;
    }

    public ELArray getPathR(GridPoint startPoint, GridPoint destinationPoint, bool ignoreGridObjs)
    {
        SCGridController gridController = SCGridController.sharedSCGridController();
        // Nothing is searched when already at the destination or when the destination is not a
        // valid empty cell.
        if (startPoint.x == destinationPoint.x && startPoint.y == destinationPoint.y)
        {
            return null;
        }

        if (!gridController.getIsValidAndEmptyPoint(destinationPoint, ignoreGridObjs))
        {
            return null;
        }

        ELArray bestPathArray = null;
        bool foundPath = false;

        SCPathPoint currentPoint = null;
        SCPathPoint childPoint = null;

        openPathPointsArray_ = new ELArray();
        closedPathPointsArray_ = new ELArray();

        SCPathPoint startPathPoint = new SCPathPoint(startPoint);
        startPathPoint.setHScore(computeHScoreFromCoord(startPathPoint.getPoint(), destinationPoint));
        startPathPoint.setGScore(1);

        this.insertInOpenSteps(startPathPoint);

        do
        {
            currentPoint = (SCPathPoint)openPathPointsArray_.getValueAtIndex(0);
            closedPathPointsArray_.addValue(currentPoint);
            openPathPointsArray_.deleteValueAtIndex(0);
            if (currentPoint.getPoint().x == destinationPoint.x && currentPoint.getPoint().y == destinationPoint.y)
            {
                foundPath = true;
                bestPathArray = new ELArray();
                SCPathPoint current = currentPoint;
                // collect points from the destination back through each parent to the start
                do {
                    // The list is built destination first and start last, as plain SCPoint copies
                    // of the coordinates.
                    bestPathArray.addValue(new SCPoint(current.getPoint().x, current.getPoint().y));
                    current = current.getParentPoint();
                } while (current != null);

                break;
            } /* end if */

            // Neighbours of the start cell are fetched with grid objects ignored; later cells
            // follow the caller's flag.
            bool ignoreGridObjsInPath = (ignoreGridObjs || (currentPoint == startPathPoint));
            ELArray childPointsArray = gridController.getVacantNeighborPointsForR(currentPoint.getPoint(), ignoreGridObjsInPath);
            int count = childPointsArray.count();
            SCPoint point;
            for(int i = 0; i < count; i++) {
                point = (SCPoint)childPointsArray.getValueAtIndex(i);
                childPoint = new SCPathPoint(point.getGridPoint());

                if(this.containPathPointIn(closedPathPointsArray_, childPoint))
                {
                    continue;
                } /* end if */
                int costToMove = this.costToMoveFromStep(currentPoint, childPoint);
                int indexInOpenSteps = this.getIndexOf(openPathPointsArray_, childPoint);
                if(indexInOpenSteps == INVALID_INDEX)
                {
                    childPoint.setParentPoint(currentPoint);
                    childPoint.setGScore(currentPoint.getGScore() + costToMove);
                    childPoint.setHScore(computeHScoreFromCoord(childPoint.getPoint(), destinationPoint));
                    this.insertInOpenSteps(childPoint);
                } /* end if */
                else
                {
                    // Switch to the stored instance, since the freshly built child carries no
                    // scores.
                    childPoint = (SCPathPoint)openPathPointsArray_.getValueAtIndex(indexInOpenSteps);
                    // Only a strictly cheaper route replaces the parent; the lower G breaks the F
                    // ordering, which is why the entry is reinserted.
                    if(currentPoint.getGScore() + costToMove < childPoint.getGScore())
                    {
                        childPoint.setGScore(currentPoint.getGScore() + costToMove);
                        childPoint.setParentPoint(currentPoint);
                        // remove and reinsert it in proper place
                        openPathPointsArray_.deleteValueAtIndex(indexInOpenSteps);
                        this.insertInOpenSteps(childPoint);
                    } /* end if */
                } /* end else */
            } /* end for */

        } while (openPathPointsArray_.count() > 0);


        // A null result here means the open list emptied without reaching the destination;
        // otherwise the array runs from the destination back to the first step after the start.
        if (bestPathArray != null && bestPathArray.count() > 1)
        {
            // Remove 1st Point as its the current grid position of Pet .
            bestPathArray.deleteValueAtIndex(bestPathArray.count() - 1);
        }

        return bestPathArray;
    }
}
