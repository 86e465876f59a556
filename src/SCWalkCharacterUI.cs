/*
 * Base class for a walking character view that steps along grid paths with LeanTween. setPaths
 * supplies a coming path, a going path and a speed, and characterComing or characterGoing starts
 * the walk. Each step turns the walk animation toward the next point, tweens there and continues
 * from pathIndex_. Coming steps pass through a coroutine so subclasses can wait in
 * comingPathCallback, and end in moveToDestination. Going steps call goingPathCallback directly
 * and end in leavingFarmCallback, which by default destroys the object. Both paths share
 * pathIndex_, which resets to zero when either one finishes.
 */
using UnityEngine;
using System.Collections;

public class SCWalkCharacterUI : SCLayer {
	/// <summary>
	/// Holds the last cell seen on the going path, so the model location and sort order change only
	/// when the cell changes.
	/// </summary>
	protected GridPoint  oldGridPoint_;

	/// <summary>
	/// These flags are true while on the coming or going path, and the going-path update reads them
	/// to choose the location offset.
	/// </summary>
	protected bool ispComing_;
	protected bool ispGoing_;

	protected int  pathIndex_ ;
	protected ELArray goingPath_;
	protected double walkingSpeed_;
	protected ELArray comingPath_;
	protected sc_kNPCVisitorsState  npcVisitorstate_;

	protected SCWalkAnimationUI walkAnimation;

	public SCWalkModel modelObject_ ;
	Coroutine UpdateZOrderCoroutine = null;
	
	public SCWalkCharacterUI() {
		pathIndex_=0;
		modelObject_ = null;
		walkingSpeed_ = 300;
		oldGridPoint_ = new GridPoint(0,0);
		walkAnimation = null;
		comingPath_ = null;
		goingPath_ = null;
	}
	
	public SCWalkCharacterUI(SCWalkModel model) {
		ispComing_ = false;
		ispGoing_ = false;
		modelObject_ = model;
		pathIndex_ = 0;
		walkAnimation = null;
		comingPath_ = null;
		goingPath_ = null;
	}
	/// <summary>
	/// Clears walkAnimation and both paths, so they must be set again before walking.
	/// </summary>
	public void Initialize(SCWalkModel model){
		ispComing_ = false;
		ispGoing_ = false;
		modelObject_ = model;
		pathIndex_ = 0;
		walkAnimation = null;
		comingPath_ = null;
		goingPath_ = null;
	}

	public override SCObject getobjectModel(){
		return modelObject_;
	}

	public IEnumerator moveOnComingPath(){
		// comingPath_ must be set. Once the index reaches the end, or the path is empty, the index
		// resets and moveToDestination runs.
		if(pathIndex_ < comingPath_.count())
		{
			ispComing_ = true;

			setNpcVisitorState(sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking);
			SCVGPathPoints p = (SCVGPathPoints)comingPath_.getValueAtIndex(pathIndex_);

			GridPoint next = new	GridPoint(p.getX(), p.getY());

			// The current cell is the screen-to-map result truncated to ints, and it only decides
			// the facing direction.
			Vector2 currentPoint = GridManager.instance.screen_to_map(transform.position.x, transform.position.y);
			setDirection(new GridPoint((int)currentPoint.x, (int)currentPoint.y), next);

			pathIndex_++;
			Vector3 targetPoint = SCSettings.GetPositionAtGridPoint(next);
			targetPoint = new Vector3(targetPoint.x,targetPoint.y);

			float time = calculateRequiredTime(targetPoint);


			// On arrival, Sequence runs comingPathCallback and then this method again, so the
			// steps chain until the path ends.
			LeanTween.move(gameObject, targetPoint, time).setSpeed(time).setOnComplete(() => {

				StartCoroutine (Sequence(targetPoint, time));
			

			}).setOnUpdate((float f)=>{

				modelObject_.setLocation(SCSettings.getPointAt(transform.position));
				// Sort order grows with x+y. For example, cell (2,3) gives 71*5+10082 = 10437.
				walkAnimation.ReOrder(71*modelObject_.getLocation().x + 71*modelObject_.getLocation().y + 10082);

			});

		}

		else
		{
			ispComing_ = false;
			pathIndex_ = 0;
			moveToDestination();
		}

		yield return null;
	}

	/// <summary>
	/// If y changes, a rise faces WalkFront and a drop faces WalkBack. If only x changes, the same
	/// rule applies to x and the sprite is mirrored with x scale -1. With no change on either axis,
	/// nothing is set.
	/// </summary>
	public void setDirection(GridPoint current,GridPoint destination)
	{
		if(current.x > destination.x && current.y > destination.y)
		{
			walkAnimation.changeState("WalkBack");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		}else if (current.x < destination.x && current.y < destination.y)
		{
			walkAnimation.changeState("WalkFront");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		} else if (current.x > destination.x && current.y < destination.y)
		{
			walkAnimation.changeState("WalkFront");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		} else if (current.x < destination.x && current.y > destination.y)
		{
			walkAnimation.changeState("WalkBack");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		} else if (current.x > destination.x && current.y == destination.y)
		{
			walkAnimation.changeState("WalkBack");
			walkAnimation.transform.localScale = new Vector3(-1f,1f,1f);
		} else if (current.x < destination.x && current.y == destination.y)
		{
			walkAnimation.changeState("WalkFront");
			walkAnimation.transform.localScale = new Vector3(-1f,1f,1f);
		} else if (current.y < destination.y && current.x == destination.x)
		{
			walkAnimation.changeState("WalkFront");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		} else if (current.y > destination.y && current.x == destination.x)
		{
			walkAnimation.changeState("WalkBack");
			walkAnimation.transform.localScale = new Vector3(1f,1f,1f);
		}
	}

	IEnumerator Sequence(Vector3 targetPoint, float time){
		yield return StartCoroutine (comingPathCallback());
		yield return StartCoroutine (moveOnComingPath());

	}

	/// <summary>
	/// The base version only waits a frame; moveOnComingPath has already advanced the index.
	/// </summary>
	public virtual IEnumerator comingPathCallback() {
		yield return null;
	}

	/// <summary>
	/// goingPath_ must be set. Each tween's completion calls goingPathCallback and then this
	/// method, until the index passes the end.
	/// </summary>
	public void moveOnGoingPath() {

		if(pathIndex_ < goingPath_.count())
		{
			ispGoing_ = true;
			setNpcVisitorState(sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking);

			SCVGPathPoints p = (SCVGPathPoints)goingPath_.getValueAtIndex(pathIndex_);
			GridPoint next = new	GridPoint(p.getX(), p.getY());

			Vector2 currentPoint = GridManager.instance.screen_to_map(transform.position.x, transform.position.y);
			setDirection(new GridPoint((int)currentPoint.x, (int)currentPoint.y), next);

			pathIndex_++;
			Vector3 pos = SCSettings.GetPositionAtGridPoint(new GridPoint(p.getX(), p.getY()));
			pos = new Vector3(pos.x,pos.y);

			float time = calculateRequiredTime(pos);
			
			LeanTween.move(gameObject, pos, time).setSpeed(time).setOnComplete(() => {

				goingPathCallback();
				moveOnGoingPath();


			}).setOnUpdate((float f)=>{
				
				// Updates run only while walking and only when SCSettings.getPointAt yields a new
				// cell. On the going path, the stored location is one more in y.
				if(getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking){

					SCMainController mc = SCMainController.sharedMainController();
					GridPoint Currentpoint = SCSettings.getPointAt(transform.position);

					if(oldGridPoint_.x == Currentpoint.x && oldGridPoint_.y == Currentpoint.y)
					{
						return;
					}

					oldGridPoint_ = Currentpoint;


					if(ispGoing_)
						Currentpoint = new GridPoint(Currentpoint.x, Currentpoint.y + 1);
					else if(ispComing_)
						Currentpoint = new GridPoint(Currentpoint.x, Currentpoint.y);
					

					modelObject_.setLocation(Currentpoint);
					walkAnimation.ReOrder(71*modelObject_.getLocation().x + 71*modelObject_.getLocation().y + 10082);
				}
			});

		}
		else
		{
			ispGoing_ = false;
			pathIndex_ = 0;
			leavingFarmCallback();
		}
	}

	public virtual void moveToDestination() {
		reachedAtdestination();
	}

	void resourceNeededCallback(bool result, int gemUsed){
		if (result) {
		
		} 
	}

	public virtual void goingPathCallback() {
	}

	public sc_kNPCVisitorsState getNpcVisitorState()
	{
		return npcVisitorstate_;
	}

	public void setNpcVisitorState(sc_kNPCVisitorsState state) {

		npcVisitorstate_ = state;

		switch (npcVisitorstate_) {
		case sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle:
			break;
		case sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking:
			break;
		}
	}

	public void handleTouch()
	{
	}

	public void setPaths(ELArray goingPath, ELArray comingPath, double walkingSpeed) {
			
		goingPath_   = goingPath;
		comingPath_  = comingPath;
		walkingSpeed_ = walkingSpeed;
		
	}

	public virtual void reachedAtdestination() {

	}

	public float goingTotalTime() {
		// Starts from a 1-second base and adds the travel time between each pair of consecutive
		// path points, so a null, empty or single-point path gives 1. Example: at speed 300 the
		// rate is 100 units/s, so two points 50 apart give 1.5.
		float time = 1.0f;

		if (goingPath_ != null) {

			int count = goingPath_.count();
			SCVGPathPoints p;
			Vector3 previous = Vector3.zero;
			Vector3 pos = Vector3.zero;
				
			for (int i=0; i<count; i++) {

				p = (SCVGPathPoints)goingPath_.getValueAtIndex(i);
				pos = SCSettings.GetPositionAtGridPoint(new GridPoint(p.getX(), p.getY()));

				if (i>0) {
					time += calculateTime(previous, pos);
				}

				previous = pos;
			}
			
		}

		return time;
	}

	
	public void setWalkingSpeed(double speed) {
		walkingSpeed_ = speed;
	}

	public virtual void leavingFarmCallback() {

		// This is the default end of the going path, and subclasses can override it to keep the
		// object.
		Destroy (gameObject);
	}


	public float calculateRequiredTime(Vector3 targetPoint) {
		
		Vector3 currentPoint = transform.position;
		float time = calculateTime(currentPoint, targetPoint);

		time = (float)walkingSpeed_;

		return time;
	}

	public float calculateTime(Vector3 curretPoint, Vector3 targetPoint) {
		float distance = Vector3.Distance (curretPoint, targetPoint);
		float speed = (float)walkingSpeed_ / 3f; //velocity
		float time = distance / speed;

		return time;
	}

	public virtual void characterGoing()
	{
		moveOnGoingPath();
	}

	public virtual void characterComing(float dt)
	{
		StartCoroutine(moveOnComingPath());
	}

	public void updateModel(SCWalkModel model){
		modelObject_ = model;
	}
}
