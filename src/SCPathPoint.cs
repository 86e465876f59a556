/// <summary>
/// One node of an A* search: a grid point, its G and H scores, and a parent link. The parent link
/// lets the found path be rebuilt by walking backward.
/// </summary>
public class SCPathPoint : ELObject{
	/* @brief grid point data */
	private GridPoint point_;
	/* @brief parent point data used for backtracking*/
	private SCPathPoint parentPoint_;
	/* @brief g score for path */
	private int gScore_;
	/* @brief h score for path */
	private int hScore_;
	
	/// <summary>
	/// The default node sits at (-1,-1), which is outside any valid grid coordinate, and has zero
	/// scores.
	/// </summary>
	public SCPathPoint()
	{
		gScore_ = 0;
		hScore_ = 0;
		parentPoint_ = null;
		point_ = new GridPoint(-1,-1);
	}
	
	/*! @brief initializer for pathfinder
     *  @details create a path point with given grid point
     *           as current point
     *
     *  @param point                 current grid point
     */
	public SCPathPoint(GridPoint point)
	{
		gScore_ = 0;
		hScore_ = 0;
		point_ = point;
		parentPoint_ = null;
	}
	
	/*! @brief get grid point
     *  @return grid point
     */
	public GridPoint getPoint()
	{
		return point_;
	}
	
	/*! @brief get parent point
     *  @return parent point
     */
	public SCPathPoint getParentPoint()
	{
		return parentPoint_;
	}
	
	/*! @brief set g score
     *  @param gScore                g score to set
     */
	public void setGScore(int gScore)
	{
		gScore_ = gScore;
	}
	
	/*! @brief set h score
     *  @param hScore                h score to set
     */
	public void setHScore(int hScore)
	{
		hScore_ = hScore;
	}
	
	/*! @brief set parent point
     *  @param point                 parent point to set
     */
	public void setParentPoint(SCPathPoint point)
	{
		parentPoint_ = point;
	}
	
	/*! @brief returns g score
     *  @return gScore               gScore to return
     */
	public int getGScore()
	{
		return gScore_;
	}
	
	/*! @brief returns h score
     *  @return hScore               hScore to return
     */
	public int getHScore()
	{
		return hScore_;
	}
	
	/*! @brief compare with given instance of steps
     *         returns true if both are same
     *
     *  @param otherPathPoint        instance to be compared
     *  @return true                 if both instances are same
     *  @return false                otherwise
     */
	public bool isEqual(SCPathPoint otherPathPoint)
	{
		GridPoint  otherPoint = otherPathPoint.getPoint();
		return (point_.x == otherPoint.x && point_.y == otherPoint.y);
	}
	
	/*! @brief returns f score( hScore + gScore )
     *  @return fScore 
     */
	public int getFScore()
	{
		return gScore_ + hScore_;
	}
}
