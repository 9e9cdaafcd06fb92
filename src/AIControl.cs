/*
 * Drives one computer-controlled motorbike by writing the public steer, accel and isBrake values
 * and the MotorController's currentMaxSpeed on every physics step once the race has started. init
 * must run first: it caches the transform and the three lane waypoint arrays from motoCtrl,
 * records the start pose and starts a 10-second grace timer. During that timer, lane changes and
 * most braking are off. Each FixedUpdate copies the waypoint cursors from motoCtrl and converts
 * the lane's target point into boxCol space. It then recovers a stalled or fallen bike, and
 * finally ai() picks a lane, steers toward the target and sets the speed.
 */
using System;
using UnityEngine;

public class AIControl : MonoBehaviour
{
	[HideInInspector]
	public float steer;

	[HideInInspector]
	public float accel;

	[HideInInspector]
	public bool isBrake;
	
	/// <summary>
	/// Chooses which of the three waypoint arrays supplies the target; getCurrentRoad and
	/// changeRoad rewrite it, and reset restores the value it had at init.
	/// </summary>
	public CurrentRoad currentRoad = CurrentRoad.Mid;

	private CurrentRoad originRoad = CurrentRoad.Mid;

	/// <summary>
	/// The cursor fields are mirrored from motoCtrl on every step, so the values written by reset
	/// only last until the next getTargetCursor.
	/// </summary>
	private int currentTargetCursor = 1;

	private int previousPoint = 0;
	
	/// <summary>
	/// Target waypoint in boxCol local space: x is sideways and z is forward, which calculateSteer
	/// turns into an angle.
	/// </summary>
	private Vector3 pointLocalPos = Vector3.zero;
	
	public float aiMaxSpeed = 150.0f;
	
	private Vector3[] mWayPoints;

	private Vector3[] lWayPoints;

	private Vector3[] rWayPoints;

	private int wayPointsCount;

	private bool[] isBendRoad;

	private Vector3 originPos = Vector3.zero;

	private Vector3 originAngle = Vector3.zero;

	private Transform myTransform;

	private Rigidbody myRigidbody;

	private int next2Point;

	[HideInInspector]
	public MotorController motoCtrl;

	public Transform boxCol;

	public float stopSpeed = 1.0f;

	public float staticTime = 1.0f;
	
	/// <summary>
	/// Compared with the squared distance moved in one step, so 0.001 means about 0.032 units per
	/// step.
	/// </summary>
	private float stopDeltaMove = 0.001f;

	public float targetAcccel = 1.0f;
	
	public float bendRoadTargetAccel = 0.5f;

	public float slowDownSteer = 0.8f;

	private CurrentRoad tempRoad = CurrentRoad.Mid;
	
	/// <summary>
	/// Length of the sideways ray that must find no bike on motoLayer before getCurrentRoad accepts
	/// a candidate lane.
	/// </summary>
	public float roadInternal   = 30.0f;

	/// <summary>
	/// Negative, so another lane is only preferred when its target point is nearer by more than 5
	/// in squared distance.
	/// </summary>
	public float distanceDiff   = -5.0f;
	
	public float steerLerpSpeed = 0.5f;
	
	[HideInInspector]
	public bool speedChange = false;
	
	private Vector3 tempWayPoint;

	private float hasStopTime;

	private Vector3 oldPos;

	private bool startReset;

	private Vector3 deltaMove;

	public LayerMask roadLayer;

	private MeshRenderer[] renders;

	private RaycastHit hit;

	private Vector3 tempTarget;

	private Vector3 tempPrevious;

	private Vector3 tempPosInReset;

	private Vector2 motoPos;

	private Vector2 previousToMoto;

	private Vector2 targetToPrevious;

	private float motoToPreviousDis;

	private float previousToCurrentDis;

	private float isoToPreviousDis;
	
	private float brakeDis = 10.0f;

	public float lowBrakeDis = 10.0f;

	public float mediumBrakeDis = 15.0f;

	public float highBrakeDis = 30.0f;

	private float targetAngle;

	private float tempSteerAngle;

	private float wantedSteer;
	
	/// <summary>
	/// True for 10 seconds after init or reset; while it is set, getCurrentRoad and avoidObstacle
	/// return at once and only the overspeed brake applies.
	/// </summary>
	private bool notBrake = true;
	
	[HideInInspector]
	public float benRoadSpeedRatio = 0.8f;
	
	public LayerMask brakeLayer;
	
	public LayerMask motoLayer;
	
	private float rayForwardDis = 0.0f;
	
	private bool isChangeRoad = false;

	private Vector3 tempTargetInOA;

	private Vector3 tempPreviousInOA;
	
	private bool cannotChangeRoad = false;
	
	/// <summary>
	/// These three tables are indexed by difficulty-1, so difficulty must be 1 to 3; each entry is
	/// compared with the AI's point index minus the player's.
	/// </summary>
	private float[] startReduceSpeedIndex = {0.1f, 1.5f, 2};
	
	private float[] startRemainSpeedIndex = {-1, -0.5f, -0.2f};
	
	private float[] startAddSpeedIndex = {-2, -1, -0.6f};
	
	[HideInInspector]
	public float speedChangeRatio = 0.2f;
	
	private Vector3 direction;
	
	private float distance;
	
	private bool noForwardMoto = true;
	
	private bool willChangeRoad = true;
	
	public void init ()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		
		// Starts the grace period during which setCanBrake has not yet cleared notBrake.
		brakeLogic ();
		
		willChangeRoad = true;

		// The start pose is used by reset and by the fall recovery in FixedUpdate.
		originPos = myTransform.position;
		originAngle = myTransform.eulerAngles;
		
		steer = 0.0f;
		accel = 0.0f;
		isBrake = false;
		
		pointLocalPos = Vector3.zero;
		
		renders = myTransform.GetComponentsInChildren<MeshRenderer>();

		if (motoCtrl == null)
		{
			motoCtrl = transform.GetComponent<MotorController>();
		}

		getTargetCursor();

		mWayPoints = motoCtrl.mWayPoints;
		lWayPoints = motoCtrl.lWayPoints;
		rWayPoints = motoCtrl.rWayPoints;
		
		wayPointsCount = motoCtrl.wayPointsCount;
		
		// This refers to the same array as motoCtrl.isBendRoad, so flags changed there are seen
		// here.
		this.isBendRoad = motoCtrl.isBendRoad;
		
		originRoad = currentRoad;
	}

	/// <summary>
	/// Positive when the AI is ahead of the player. For example, an AI at 12.5 and a player at 11
	/// give 1.5.
	/// </summary>
	private float getPointIndexToPlayer ()
	{
		float aiPassePoint = GameController.instance.getAIPassePoint(motoCtrl.currentLoadID);
		
		float playerPassePoint = GameController.instance.getAIPassePoint(GameController.instance.playerLoadID);
		
		return aiPassePoint - playerPassePoint;
		
	}
	
	private void FixedUpdate()
	{
		if (!GameController.instance.startRace)
		{
			return;
		}

		// Cursors must be synced before the target is converted, or the steering would aim at the
		// previous step's point.
		getTargetCursor();

		setTargetPointPosInMotor();
		
		if (needResetAI())
		{
			resetAIPos();
		}
		
		if (needSetToOriginPos())
		{
			// Velocities are cleared before the bike is moved back, so it does not keep its
			// falling speed after the teleport.
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.angularVelocity = Vector3.zero;
			
			myTransform.eulerAngles = originAngle;
			myRigidbody.position = originPos + Vector3.up*0.1f;
		}
		
		ai();
		
	}

	private void getTargetCursor ()
	{
		if (motoCtrl == null) return;

		currentTargetCursor = motoCtrl.currentTargetCursor;

		previousPoint = motoCtrl.previousTargetCursor;
		
		// Wraps past the end of the loop. With 20 points and cursor 19, the result is 21 - 20 = 1.
		next2Point = currentTargetCursor+2;

		if (next2Point >= wayPointsCount)
		{
			next2Point -= wayPointsCount;
		}
	}

	private void setTargetPointPosInMotor ()
	{
		tempWayPoint = getCurrentTarget();

		pointLocalPos = boxCol.InverseTransformPoint(tempWayPoint);

	}
	
	
	private bool needResetAI ()
	{		
		// Latches once the bike passes speed 5, so a bike still waiting at the start is never
		// reset; only reset clears the latch.
		if (!startReset && motoCtrl.speed > 5)
		{
			startReset = true;
		}
		
		deltaMove = myTransform.position - oldPos;
		
		oldPos = myTransform.position;
		
		// Either a low speed or almost no movement counts. With staticTime 1 and a 0.02 s fixed
		// step, about 50 consecutive stalled steps trigger a reset.
		if ((motoCtrl.speed < stopSpeed || deltaMove.sqrMagnitude < stopDeltaMove) && startReset)
		{
			hasStopTime += Time.deltaTime;
		}
		else
		{
			hasStopTime = 0.0f;
		}

		if (hasStopTime >= staticTime)
		{
			return true;
		}
		
		return false;
	}
	
	private bool needSetToOriginPos ()
	{
		if (myTransform.position.y < -1000)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Moves the bike onto the lane segment from the previous point to the target, at its own
	/// projected position in the XZ plane.
	/// </summary>
	private void resetAIPos ()
	{
		tempTarget = getCurrentTarget();
		tempPrevious = getPreviousPoint();
		
		hasStopTime = 0.0f;
		
		motoPos = PublicTools.vector3ToVector2ExceptY(myTransform.position);
		
		previousToMoto = motoPos - PublicTools.vector3ToVector2ExceptY(tempPrevious);
		
		targetToPrevious = PublicTools.vector3ToVector2ExceptY(tempTarget - tempPrevious);
		
		motoToPreviousDis = Vector2.Distance (motoPos, PublicTools.vector3ToVector2ExceptY(tempPrevious));
		
		previousToCurrentDis = Vector2.Distance (PublicTools.vector3ToVector2ExceptY(tempPrevious), PublicTools.vector3ToVector2ExceptY(tempTarget));
		
		// Scalar projection of the bike onto the segment. With previous (0,0), target (10,0) and
		// the bike at (4,3), the distance is 5 and the cosine is 0.8, giving 4.
		isoToPreviousDis = Mathf.Cos (Vector2.Angle(previousToMoto, targetToPrevious)*Mathf.Deg2Rad) * motoToPreviousDis;
		
		// Gives t = 4/10 = 0.4 in that example. A bike behind the previous point gets a negative
		// t, which Lerp clamps to 0.
		tempPosInReset = Vector3.Lerp (tempPrevious, tempTarget, (isoToPreviousDis/previousToCurrentDis));
		
		// Renderers stay hidden while the bike is moved and are shown again at the end of this
		// method.
		for (int i=0; i<renders.Length; i++)
		{
			renders[i].enabled = false;
		}
		
		// The bike is placed 1 unit above the path, then dropped to 0.1 above any roadLayer
		// surface within 10 units below; if nothing is hit, it stays 1 unit up.
		myRigidbody.position = tempPosInReset+Vector3.up;

		if (Physics.Raycast (myTransform.position, -Vector3.up, out hit, 10, roadLayer.value))
		{
			myTransform.position = hit.point + Vector3.up*0.1f;
		}

		Vector3 lookAtPos = tempTarget;

		// If anything on any layer blocks the line to the target within brakeDis, the bike faces
		// the previous point instead.
		if (Physics.Raycast (myTransform.position+Vector3.up, tempTarget - myTransform.position, brakeDis))
		{
			lookAtPos = tempPrevious;
		}

		myTransform.LookAt (lookAtPos);

		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;
		
		for (int i=0; i<renders.Length; i++)
		{
			renders[i].enabled = true;
		}
	}
	
	public void ai()
	{
		getRayDis();
		
		// Near a bend, meaning the previous, current or two-ahead point is flagged, the lane is
		// chosen by nearest distance, and only when no bike is ahead and no change is in progress.
		// On straights, the obstacle avoidance runs instead.
		if (isBendRoad[next2Point] || isBendRoad[currentTargetCursor] || isBendRoad[previousPoint])
		{
			if (noForwardMoto && !isChangeRoad)
			{
				getCurrentRoad();
			}
		}
		else
		{
			avoidObstacle();
		}
		
		calculateSteer();
		calculateSpeedCtrl();
		
		
	}
	
	public void getCurrentRoad()
	{
		if (notBrake) return;
		
		getCurrentTarget();

		float currentWayPointsDis = 0.0f;

		switch (currentRoad)
		{
		case CurrentRoad.Left:
			currentWayPointsDis = Vector3.Distance(myTransform.position, lWayPoints[currentTargetCursor]);

			break;
		case CurrentRoad.Mid:
			currentWayPointsDis = Vector3.Distance(myTransform.position, mWayPoints[currentTargetCursor]);

			break;
		case CurrentRoad.Right:
			currentWayPointsDis = Vector3.Distance(myTransform.position, rWayPoints[currentTargetCursor]);

			break;
		}

		// Within 10 units of the current lane's target, the lane is kept unchanged.
		if (currentWayPointsDis < 10.0f)
		{
			return;

		}


		switch (currentRoad)
		{
		case CurrentRoad.Left:
			// For example, squared distances of 100 to the right target and 110 to the mid target
			// give -10 < -5, so Right becomes the candidate if the side ray is clear.
			if ((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Right;
				}
			}
			else if((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Mid;
				}
			}
			
			break;
		case CurrentRoad.Mid:
			if ((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Right;
				}
			}
			else if((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Left;
				}
			}
			
			break;
		case CurrentRoad.Right:
			if ((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Left;
				}
			}
			else if((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude -
				(rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
			{
				if(!Physics.Raycast (myTransform.position+Vector3.up*0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer.value))
				{
					tempRoad = CurrentRoad.Mid;
				}
			}
			
			break;
		}
		
		// tempRoad keeps its value between calls, so an earlier candidate is applied again
		// whenever its segment from the previous to the current point is free of bikes.
		switch (tempRoad)
		{
		case CurrentRoad.Left:
			if (!existMotoIn(lWayPoints[previousPoint]+Vector3.up* 0.5f, 
				lWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				currentRoad = tempRoad;
			}
			
			break;
		case CurrentRoad.Mid:
			if (!existMotoIn(mWayPoints[previousPoint]+Vector3.up* 0.5f, 
				mWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				currentRoad = tempRoad;
			}
			break;
		case CurrentRoad.Right:
			if (!existMotoIn(rWayPoints[previousPoint]+Vector3.up* 0.5f, 
				rWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				currentRoad = tempRoad;
			}
			
			break;
		}

		
		
		
	}
	
	private void calculateSteer ()
	{
		// 0 degrees is straight ahead and positive values are to the right.
		targetAngle = Mathf.Atan2(pointLocalPos.x, pointLocalPos.z) * Mathf.Rad2Deg;
		
		// The steering gain rises with speed. With maxSteerAngle 30 and speed 90, the gain is 3;
		// at speed 30 or below, it stays 1.
		tempSteerAngle = Mathf.Clamp (motoCtrl.speed/motoCtrl.maxSteerAngle, 1.0f, motoCtrl.maxSteerAngle);
		
		// Continuing that example with steerRatio 1, a 10-degree target gives 10 * 3 / 30 = 1,
		// which is full lock.
		steer = targetAngle * tempSteerAngle / (motoCtrl.maxSteerAngle * motoCtrl.steerRatio);


		steer = Mathf.Clamp (steer, -1.0f, 1.0f);
	}
	
	private void calculateSpeedCtrl ()
	{
		// With aiMaxSpeed 150, braking starts above 180.
		if (motoCtrl.speed > aiMaxSpeed+30)
		{
			isBrake = true;
		}
		else
		{
			isBrake = false;
		}
		
		// A lane change that found no free lane is dropped, and after the grace period the bike
		// brakes instead.
		if (isChangeRoad && cannotChangeRoad)
		{
			isChangeRoad = false;
			
			if (!notBrake)
			{
				isBrake = true;
			}
		}
		
		if (!notBrake)
		{
			if (Physics.Raycast(myTransform.position+Vector3.up*0.5f, myTransform.forward, brakeDis, brakeLayer.value))
			{
				isBrake = true;
			}
			
			// Hard steering while above the share benRoadSpeedRatio of the top speed forces a
			// brake.
			if (Mathf.Abs(steer) > slowDownSteer && motoCtrl.speed > motoCtrl.motoMaxSpeed*benRoadSpeedRatio)
			{
				isBrake = true;
			}
		}
		
		
		// accel is only written when not braking, so it keeps its last value while isBrake is set.
		if (!isBrake)
		{
			accel = targetAcccel;
		}
		
		// Every AI is capped at 20 while the player rides the wrong way; this takes priority over
		// the lean cap and the rubber-banding.
		if (GameController.instance.playerMoto.isWrongDirection)
		{
			motoCtrl.currentMaxSpeed = 20.0f;
		}
		else if((myTransform.eulerAngles.z < 90.0f && myTransform.eulerAngles.z > 10.0f)||
			(myTransform.eulerAngles.z > 300.0f && myTransform.eulerAngles.z < 350.0f))
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed*benRoadSpeedRatio;
		}
		else if (speedChange)
		{
            changeMaxSpeed();
		}
		
	}

	private void changeMaxSpeed ()
	{
		float pointIndexToPlayer  = getPointIndexToPlayer();
		// At difficulty 2 with ratio 0.2, being 2 points ahead (at least 1.5) gives 80% of
		// motoMaxSpeed.
		if (pointIndexToPlayer >= startReduceSpeedIndex[GameController.instance.difficulty-1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * (1-speedChangeRatio);
		}
		else if (pointIndexToPlayer <= startRemainSpeedIndex[GameController.instance.difficulty-1]
					&& pointIndexToPlayer > startAddSpeedIndex[GameController.instance.difficulty-1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed;
		}
		else if (pointIndexToPlayer <= startAddSpeedIndex[GameController.instance.difficulty-1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed *(1+speedChangeRatio);
		}

	}
	
	
	
	private void getRayDis ()
	{
		// Below 50 the short distance is used, above 100 the long one, and the medium one in
		// between. The obstacle ray is always 10 units longer.
		if (motoCtrl.speed < 50)
		{
			brakeDis = lowBrakeDis;
		}
		else if (motoCtrl.speed > 100)
		{
			brakeDis = highBrakeDis;
		}
		else
		{
			brakeDis = mediumBrakeDis;
		}
		
		rayForwardDis = brakeDis+10;
	}
	
	
	private void avoidObstacle ()
	{
		if (notBrake) return;
		
		if(!isChangeRoad)
		{
			// A bike ahead on motoLayer starts a lane change, and willChangeRoad makes changeRoad
			// run only once for it.
			if (Physics.Raycast(myTransform.position+Vector3.up*0.5f, myTransform.forward, rayForwardDis, motoLayer.value))
			{
				isChangeRoad = true;
				willChangeRoad = true;
				noForwardMoto = false;
			}
			else
			{
				noForwardMoto = true;
			}
		}
		
		if (isChangeRoad)
		{
			if (willChangeRoad)
			{
				willChangeRoad = false;

				changeRoad ();
			}
			
			if (!cannotChangeRoad)
			{
				tempTargetInOA = getCurrentTarget ();

				tempPreviousInOA = getPreviousPoint();
				
				// If the new lane's segment becomes occupied, the change ends; currentRoad keeps
				// the lane already chosen.
				if (existMotoIn(tempPreviousInOA+Vector3.up* 0.5f, tempTargetInOA+Vector3.up* 0.5f))
				{
					isChangeRoad = false;
				}
			}
		}
		

		
	}
	
	/// <summary>
	/// From a side lane only Mid is tried; from Mid, Left is preferred and Right is the fallback.
	/// cannotChangeRoad records when neither is free.
	/// </summary>
	private void changeRoad()
	{
		switch (currentRoad)
		{
		case CurrentRoad.Left:
			if (existMotoIn(mWayPoints[previousPoint]+Vector3.up* 0.5f, 
				mWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				cannotChangeRoad = true;
			}
			else
			{
				cannotChangeRoad = false;

				currentRoad = CurrentRoad.Mid;
			}
			
			break;
		case CurrentRoad.Mid:
			
			if (existMotoIn(lWayPoints[previousPoint]+Vector3.up* 0.5f, 
				lWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				if (existMotoIn(rWayPoints[previousPoint]+Vector3.up* 0.5f, 
					rWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
				{
					cannotChangeRoad = true;
				}
				else
				{
					cannotChangeRoad = false;

					currentRoad = CurrentRoad.Right;
				}
			}
			else
			{
				cannotChangeRoad = false;
				
				currentRoad = CurrentRoad.Left;
			}
			
			break;
		case CurrentRoad.Right:
			if (existMotoIn(mWayPoints[previousPoint]+Vector3.up* 0.5f, 
				mWayPoints[currentTargetCursor]+Vector3.up* 0.5f))
			{
				cannotChangeRoad = true;
			}
			else
			{
				cannotChangeRoad = false;

				currentRoad = CurrentRoad.Mid;
			}
			
			break;
		}
		

	}
	
	
	private bool existMotoIn(Vector3 origin,Vector3 dest)
	{
		direction = dest - origin;
		
		// The extra unit lets the ray reach slightly past the destination point.
		distance = Vector3.Distance(origin, dest) + 1;
		
		direction.Normalize();
		
		if (Physics.Raycast(origin, direction, distance, motoLayer.value))
		{
			return true;
		}
		
		return false;
	}
	
	private Vector3 getCurrentTarget ()
	{
		// Mid is the default for any value outside the three cases.
		tempWayPoint = mWayPoints[currentTargetCursor];
		
		switch (currentRoad) {
		case CurrentRoad.Left:

			tempWayPoint = lWayPoints[currentTargetCursor];
			
			break;
		case CurrentRoad.Mid:

			tempWayPoint = mWayPoints[currentTargetCursor];
			
			break;
		case CurrentRoad.Right:

			tempWayPoint = rWayPoints[currentTargetCursor];
			
			break;
		}
		
		return tempWayPoint;
	}
	
	private Vector3 getPreviousPoint ()
	{
		tempWayPoint = mWayPoints[previousPoint];

		switch (currentRoad) {
		case CurrentRoad.Left:

			tempWayPoint = lWayPoints[previousPoint];

			break;
		case CurrentRoad.Mid:
			
			tempWayPoint = mWayPoints[previousPoint];
			
			break;
		case CurrentRoad.Right:
			
			tempWayPoint = rWayPoints[previousPoint];
			
			break;
		}
		
		return tempWayPoint;
	}

	private void brakeLogic ()
	{
		notBrake = true;
		
		// Invoke finds the method by its string name, so renaming setCanBrake would silently stop
		// the grace period from ending.
		Invoke ("setCanBrake", 10.0f);
	}
	
	private void setCanBrake ()
	{
		notBrake = false;
	}
	
	public void reset ()
	{
		// Cancels any pending setCanBrake so an old timer cannot end the new grace period early.
		CancelInvoke ();
		
		brakeLogic();
		
		currentRoad = originRoad;
		
		currentTargetCursor = 1;
		
		previousPoint = 0;
		
		steer = 0.0f;
		accel = 0.0f;
		isBrake = false;
		
		pointLocalPos = Vector3.zero;
		
		myTransform.position = originPos;
		myTransform.eulerAngles = originAngle;
		
		startReset = false;
		
		noForwardMoto = true;
		
		isChangeRoad = false;
		
		willChangeRoad = true;
		
		cannotChangeRoad = false;
	}
	
}
