/*
 * Steers an offensive receiver while it runs to get open. enter registers the player in the team's
 * ballReceivers list and shows a scene flag, exit removes both, and update ticks the role's state
 * machine outside the tutorial. Targets come from one of three sources: a preset runPath walked
 * point by point with isArrivePathPoint and setNextPathPoint, calculateDirection scoring nine
 * fixed headings, or getRunPosPoint picking a point in another part of curRunPosRect. Static
 * fields are shared by all receivers. The direction tables are built once, and
 * runToNotReceivedCount tallies receivers heading beyond maxPassDistance from the ball holder;
 * getRunPosPoint uses that tally to force random nearby points.
 */
using System.Collections;
using UnityEngine;

public class RunPosRole : BaseRole
{
	public const int RUN_DIRECTION_COUNT = 9;
	public const int MIN_DISTANCE_GREEN = 2;

	/// <summary>
	/// Built once by initRunDirections. Index 0 is the base heading, odd indices rotate it by
	/// +22.5°, +45°, +67.5° and +90°, and even indices rotate it by the same negative angles, so
	/// calculateDirection can scan all nine.
	/// </summary>
	public static Vector3[] runDirectionsForward = new Vector3[9];
	public static Vector3[] runDirectionsBack = new Vector3[9];

	// current run pos available
	public static int runPosCount = 3;

	public Regulator timeRegulator = new Regulator(2f);
	public StateMachine<RunPosRole> stateMachine;
	public Vector3 prePathPoint;
	public int pathIndex;

	public int flagIndex;

	public Vector2 runPosFreedomTime;
	public Vector2 runPosNoFreedomTime;

	static bool isInitDirections = false;

	public ManMarkRole targetRole;
	public float maxDistanceFromBallHolder = 15;
	public float distanceCloseToBallHoder = 5;

	public float maxDistanceForEmptyPos = 20;

	public bool isPresetPathRunOver;

	public static Vector2[] userTeamRectMinMax = {new Vector2(5,12), new Vector2(7, 15.5f), // left
		new Vector2(8.5f,18),new Vector2(10,20.5f), // both
		new Vector2(10.5f, 22), new Vector2(12, 25)}; // right
	public bool isSlowRightFirst;
	public bool isCompleteOnceSlow;

	public Rect curRunPosRect = new Rect(-18, 0, 36, 15); 
	public Regulator timeCount = new Regulator(2f);
	public Vector3 targetPos;

	public bool isFarRunner;
	public bool hasHideFlag;

	public Player ballHolder;
	public float maxPassDistance;

	/// <summary>
	/// Shared by every receiver: it counts those whose current target lies beyond maxPassDistance
	/// from the ball holder. isPreRunNotReceived lets each receiver add at most one, and that one
	/// is removed when the receiver is back in range or exits.
	/// </summary>
	public static int runToNotReceivedCount;
	public bool isPreRunNotReceived;

	public static int greenFlagCount;
	public bool isPreGreen;

	public Regulator timeRegulatorForFlag = new Regulator(Random.Range(0.4f, 0.7f));

	public bool getTargetPosOk = false;
	public override void start(Player owner)
	{
		base.start(owner);
		stateMachine = new StateMachine<RunPosRole>(this);
		stateMachine.setGlobalState(GlobalRunPosState.getInstance());
		initRunDirections ();
	}

	public override void enter (Player owner)
	{
		base.enter (owner);
		player.team.ballReceivers.Add (player);
		// runPosCount is static, so the last receiver to enter sets it for all. With three
		// receivers it becomes 3, and getRunPosPoint starts forcing random points once two are
		// counted out of range.
		runPosCount = player.team.ballReceivers.Count;
		prePathPoint = transform.position;
		pathIndex = 0;
		flagIndex = MonoInstance<SceneFlag>.instance.showRunPosFlag (player);
		timeRegulatorForFlag.reset ();
		isPresetPathRunOver = false;
		isFarRunner = false;
		hasHideFlag = false;
		// The cached holder is refreshed by MSG_CHANGE_BALL_HOLDER in onMessage and is used by the
		// pass-distance checks.
		ballHolder = player.getBallHolder ();
		maxPassDistance = player.team.maxPassDistance;
		player.maxSpeed = player.getParameter ().o_pass_maxSpeedRunPos;
		stateMachine.initState (RunPosState.getInstance());
		curRunPosRect = player.team.curRunPosRect;
		isPreRunNotReceived = false;
		isPreGreen = false;
		player.hasRunPosInRect = false;
	}

	public override void exit ()
	{
		// Removing the player here keeps ballReceivers matched with the Add in enter; the static
		// runToNotReceivedCount drops this receiver's increment on exit.
		player.team.ballReceivers.Remove (player);
		if(isPreRunNotReceived)
		{
			runToNotReceivedCount --;
			isPreRunNotReceived = false;
		}
		MonoInstance<SceneFlag>.instance.hideRunPosFlag (flagIndex);
	}
	// flag for animationCtrl play , sometimes, this role need to play different animation than parent role
	public override PlayerState getPlayerState ()
	{
		if(stateMachine.isInState(RunPosSlowLeftRightState.getInstance()))
		    return PlayerState.RUNPOS_LEFT_RIGHT;
		return base.getPlayerState ();
	}

	// receive team message 
	public override void onMessage(Telegram telegram)
	{
		base.onMessage (telegram);
		if(telegram.message == MessageType.MSG_TEAM_GO_RESIST)
		{
			player.changeRole (RoleType.RESIST);
		}else if(telegram.message == MessageType.MSG_TEAM_GO_TACKLE)
		{
			player.changeRole(RoleType.TACKLE);
		}else if(telegram.message == MessageType.MSG_CHANGE_BALL_HOLDER)
		{
			ballHolder = telegram.sender;
		}
	}

	public override void update (float deltaTime)
	{
		if(GameData.isInTutorial)
		{
			return;
		}
		stateMachine.update (deltaTime);
	}

	public Vector3 getRunPosPoint()
	{
		// Marks the region the player is already in, then picks randomly among the unmarked ones,
		// so the new target lies in the other half or toward a side the player is not near.
		var flags = getCurPosTypeFlags ();
		var type = getWantedPosType (flags);
		targetPos = getTargetPos (type);

		bool isRandom = false;
		// Falls back to a point within one unit of the rect centre in three cases: all but one
		// receiver are already running out of pass range, getTargetPos failed, or the target lies
		// outside Player.inSideRect. For example, with runPosCount 3 and two receivers counted,
		// every new point is random.
		if(runToNotReceivedCount >= runPosCount -1 || !getTargetPosOk
			|| !MathHelper.isInRect (Player.inSideRect, targetPos))
		{
			targetPos = MathHelper.vector2To3 (curRunPosRect.center + Random.insideUnitCircle);
			isRandom = true;
		}
		// Random fallback points never add to runToNotReceivedCount, and a receiver that was
		// already counted is uncounted when it gets one.
		if(Vector3.Distance (targetPos, ballHolder.transform.position) > maxPassDistance && !isRandom)
		{
			if(!isPreRunNotReceived)
			{
				runToNotReceivedCount ++;
			}
			isPreRunNotReceived = true;
		}else
		{
			if(isPreRunNotReceived)
			{
				runToNotReceivedCount --;
			}
			isPreRunNotReceived = false;
		}

		return targetPos;
	}

	/// <summary>
	/// get avaliable run position , flags[]
	/// </summary>
	/// <returns>The current position type.</returns>
	public bool[] getCurPosTypeFlags()
	{
		bool[] curPosFlags = new bool[4]{false,false,false,false};
		// UP is set when the player's distance to yMax is under half the rect height, meaning it
		// is in the half nearer yMax; otherwise DOWN is set, so exactly one of the two is always
		// set.
		if(curRunPosRect.yMax - transform.position.z < curRunPosRect.height *0.5f)
		{
			curPosFlags[(int)RunPosPosType.UP] = true;
		}else
		{
			curPosFlags[(int)RunPosPosType.DOWN] = true;
		}

		float threShold = 11f;
		// With the default rect (xMin -18, width 36), LEFT is set for x below -7 and RIGHT for x
		// above 7.
		if(curRunPosRect.xMax - transform.position.x > (curRunPosRect.width - threShold))
		{
			curPosFlags[(int)RunPosPosType.LEFT] = true;
		}
		if(curRunPosRect.xMax - transform.position.x < threShold)
		{
			curPosFlags[(int)RunPosPosType.RIGHT] = true;
		}
		return curPosFlags;
	}

	/// <summary>
	/// get Wanted Run position type
	/// </summary>
	/// <returns>The wanted position type.</returns>
	public RunPosPosType getWantedPosType(bool[] curPosFlags)
	{
		int validTypeCount = 0;
		// Exactly one of UP or DOWN is always set, so at least one slot is false, validTypeCount
		// is at least 1 and the loop below ends.
		for(int i = 0; i < curPosFlags.Length; i++)
		{
			if(!curPosFlags[i])
			{
				validTypeCount ++;
			}
		}

		// seq picks uniformly among the false slots. For example, flags [true,false,true,false]
		// give a count of 2, and seq 1 returns index 3, the second false slot.
		int seq = Random.Range (0, validTypeCount);
		int validIndex = 0;
		int typeIdnex = 0;
		while(true)
		{
			if(curPosFlags[typeIdnex] == false)
			{
				if(validIndex == seq)
				{
					return (RunPosPosType)typeIdnex;
				}
				validIndex++;
			}
			
			typeIdnex = (typeIdnex+1)%4;
		}
	}

	/// <summary>
	/// get next target position
	/// </summary>
	/// <returns>The target position.</returns>
	/// <param name="wantedType">Wanted type.</param>
	public Vector3 getTargetPos(RunPosPosType wantedType)
	{
		// Reset on each call; getRunPosPoint reads it to decide on a random fallback.
		getTargetPosOk = true;
		Vector3 result = Vector3.zero;
		float xThreShold = 0;
		float yThreShold = 0;
		float distance = 0;

		Vector3 curDirection = Vector3.zero;

		switch(wantedType)
		{
		case RunPosPosType.UP:
			// yThreShold is the forward gap to the yMax edge, and xThreShold caps the run length
			// at 1.5 times the rect height.
			yThreShold = curRunPosRect.yMax - transform.position.z;
			xThreShold = curRunPosRect.height*1.5f;

			if(yThreShold < 0)
			{
				if(GameController.isDebugLog)
				{
					Debug.LogError ("error result");
				}
				return Vector3.zero;
			}
			// The run is at least 2 longer than the gap. Random.Range on ints excludes the upper
			// bound, so the gap is then shifted by -1 or 0.
			distance = Random.Range (yThreShold + 2, xThreShold);
			yThreShold = yThreShold + Random.Range (-1, 1);
			// angle is the heading off forward whose forward component equals the gap. A gap of 3
			// and a distance of 6 give acos(0.5) = 60°, so the run ends about 3 forward and 5.2
			// sideways, near the yMax edge.
			float angle = Mathf.Acos (yThreShold / distance) * Mathf.Rad2Deg;
			if (angle > 90)
			{
				if(GameController.isDebugLog)
				{
					Debug.LogError ("angle error");
				}
				getTargetPosOk = false;
				return Vector3.zero;
			}
			// Picks one side at random; if the end point leaves the rect in x, it tries the
			// mirrored angle before giving up.
			if(Random.Range(0,2) == 0)
			{
				
				Vector3 temp = MathHelper.rotateDirection (Vector3.forward,angle);
				result = transform.position+temp*distance;
				if(result.x > curRunPosRect.xMax)
				{
					temp = MathHelper.rotateDirection (Vector3.forward,-angle);
					result = transform.position+temp*distance;
					if(result.x < curRunPosRect.xMin)
					{
						if(GameController.isDebugLog)
						{
							Debug.LogError ("error result");
						}
						getTargetPosOk = false;
						return Vector3.zero;
					}
				}
			}else
			{
				Vector3 temp = MathHelper.rotateDirection (Vector3.forward,-angle);
				result = transform.position+temp*distance;
				if(result.x < curRunPosRect.xMin)
				{
					temp = MathHelper.rotateDirection (Vector3.forward,angle);
					result = transform.position+temp*distance;
					if(result.x > curRunPosRect.xMax)
					{
						if(GameController.isDebugLog)
						{
							Debug.LogError ("error result");
						}
						getTargetPosOk = false;
						return Vector3.zero;
					}
				}
			}
			break;

		case RunPosPosType.DOWN:
			// Same construction as UP, mirrored: the gap is measured to yMin, headings rotate
			// around the backward axis, and the angle signs are swapped in each branch.
			yThreShold = transform.position.z - curRunPosRect.yMin;
			xThreShold= curRunPosRect.height*1.5f;
			if(yThreShold < 0)
			{
				if(GameController.isDebugLog)
				{
					Debug.LogError ("error result");
				}
				return Vector3.zero;
			}
			distance = Random.Range (yThreShold + 2, xThreShold);
			yThreShold = yThreShold + Random.Range (-1, 1);
			angle = Mathf.Acos (yThreShold / distance) * Mathf.Rad2Deg;
			if (angle > 90)
			{
				if(GameController.isDebugLog)
				{
					Debug.LogError ("angle error");
				}
				getTargetPosOk = false;
				return Vector3.zero;
			}
			if(Random.Range(0,2) == 0)
			{
				Vector3 temp = MathHelper.rotateDirection (-Vector3.forward,-angle);
				result = transform.position+temp*distance;
				if(result.x > curRunPosRect.xMax)
				{
					temp = MathHelper.rotateDirection (-Vector3.forward,angle);
					result = transform.position+temp*distance;
					if(result.x < curRunPosRect.xMin)
					{
						if(GameController.isDebugLog)
						{
							Debug.LogError ("error result");
						}
						getTargetPosOk = false;
						return Vector3.zero;
					}
				}
			}else
			{
				Vector3 temp = MathHelper.rotateDirection (-Vector3.forward,angle);
				result = transform.position+temp*distance;
				if(result.x < curRunPosRect.xMin)
				{
					temp = MathHelper.rotateDirection (-Vector3.forward,-angle);
					result = transform.position+temp*distance;
					if(result.x > curRunPosRect.xMax)
					{
						if(GameController.isDebugLog)
						{
							Debug.LogError ("error result");
						}
						getTargetPosOk = false;
						return Vector3.zero;
					}
				}
			}
			break;

		case RunPosPosType.LEFT:
			// The heading is a random blend of the unit vectors toward the two left corners, so it
			// points at the left edge somewhere between them.
			Vector3 direction1 = (new Vector3(curRunPosRect.xMin,0,curRunPosRect.yMax) - transform.position).normalized;
			Vector3 direction2 = (new Vector3(curRunPosRect.xMin,0,curRunPosRect.yMin) - transform.position).normalized;
			curDirection = getRandomDirectionBetweenTwo(direction1,direction2).normalized;
			// Dividing the horizontal gap by the cosine of the angle to left gives the run length
			// that reaches xMin along curDirection. For example, a gap of 18 straight left gives
			// 18, so distance falls between 13 and 18 and the run ends 0 to 5 inside the edge.
			xThreShold = (transform.position.x - curRunPosRect.xMin)/Mathf.Cos(Vector3.Angle(curDirection,Vector3.left)*Mathf.Deg2Rad);
			yThreShold = xThreShold - 5;
			yThreShold = Mathf.Clamp(yThreShold, 1, xThreShold-1);
			distance = Random.Range(yThreShold,xThreShold);
			result = transform.position + curDirection * distance;
			if(result.x < curRunPosRect.xMin)
			{
				Debug.LogError("error result");
			}
			break;
		case RunPosPosType.RIGHT:
			// Mirror of LEFT, using the right corners and the xMax edge.
			direction1 = (new Vector3(curRunPosRect.xMax,0,curRunPosRect.yMax) - transform.position).normalized;
			direction2 = (new Vector3(curRunPosRect.xMax,0,curRunPosRect.yMin) - transform.position).normalized;
			curDirection = getRandomDirectionBetweenTwo(direction1,direction2).normalized;
			
			xThreShold = (curRunPosRect.xMax - transform.position.x)/Mathf.Cos(Vector3.Angle(curDirection,Vector3.right)*Mathf.Deg2Rad);
			yThreShold = xThreShold - 5;
			yThreShold = Mathf.Clamp(yThreShold, 1, xThreShold-1);
			distance = Random.Range(yThreShold,xThreShold);
			result = transform.position + curDirection * distance;
			if(result.x>curRunPosRect.xMax)
			{
				Debug.LogError("error result");
			}
			break;
		}
		return result;
	}

	private Vector3 getRandomDirectionBetweenTwo(Vector3 dirction1, Vector3 direction2)
	{
		Vector3 result;
		
		float temp = Random.Range (0f, 1f);
		// This is a linear blend, not a unit vector; callers normalise the result.
		result = temp*dirction1 + (1-temp)*direction2;
		
		return result;
	}

	/// <summary>
	/// Gets the target direction.
	/// </summary>
	/// <returns>The target direction.</returns>
	public Vector3 getTargetDirection()
	{
		// Without a preset path, the receiver uses the scored free-run heading instead.
		if(player.runPath == null || player.runPath.Length == 0)
		{
			if(GameController.isDebugLog)
			{
				Debug.LogWarning("forget to set path to runposer");
			}
			return calculateDirection();
		}
		Vector3 direction;
		// Keeps the shared out-of-range tally for the path point being run to, the same
		// bookkeeping getRunPosPoint does for free targets.
		if(Vector3.Distance(player.runPath[pathIndex],ballHolder.transform.position) > maxPassDistance)
		{
			if(!isPreRunNotReceived)
			{
				runToNotReceivedCount ++;
			}
			isPreRunNotReceived = true;
		}else
		{
			if(isPreRunNotReceived)
			{
				runToNotReceivedCount --;
			}
			isPreRunNotReceived = false;
		}

		direction = (player.runPath[pathIndex] - transform.position).normalized;
		return direction;
	}

	/// <summary>
	/// Changes to next path point.
	/// </summary>
	/// <returns><c>true</c>, if to next path point was changed, <c>false</c> otherwise.</returns>
	public bool setNextPathPoint()
	{
		if (player.runPath == null || player.runPath.Length == 0)
		{
			return false;
		}
		// prePathPoint anchors the arrival test for the next point.
		prePathPoint = player.runPath[pathIndex];
		
		// On the last point the index steps back one and true signals that the path is finished;
		// otherwise the index advances and false is returned.
		if(pathIndex == player.runPath.Length - 1)
		{
			pathIndex--;
			return true;
		}
		
		pathIndex ++;
		return false;
	}

	/// <summary>
	/// Determines whether this instance is arrive path point.
	/// </summary>
	/// <returns><c>true</c> if this instance is arrive path point; otherwise, <c>false</c>.</returns>
	public bool isArrivePathPoint()
	{
		if(player.runPath == null || player.runPath.Length == 0)
		{
			return false;
		}
		// Arrival means the player has passed the point: the vectors from the point to the player
		// and to the previous point form an angle over 90°. The test therefore needs no distance
		// tolerance and still fires after an overshoot.
		if (Vector3.Dot (transform.position - player.runPath [pathIndex], prePathPoint - player.runPath [pathIndex]) < 0) 
		{
			return true;
		}
		return false;
	}

	public bool isArrivePos(Vector3 pos)
	{
		// Same passing test against any position, still measured from prePathPoint.
		if (Vector3.Dot (transform.position - pos, prePathPoint - pos) < 0) 
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// per path point
	/// </summary>
	private static void initRunDirections()
	{
		if(isInitDirections)
		{
			return;
		}
		isInitDirections = true;

		runDirectionsForward [0] = Vector3.forward;
		runDirectionsBack [0] = Vector3.back;

		// 9 directions
		int halfLength = RUN_DIRECTION_COUNT/2;
		// With 9 directions halfLength is 4, so the steps are 22.5° and the fan spans 90° on
		// either side of the base heading.
		float divideAngle = 90f / halfLength;
		for(int i = 1; i <= halfLength; ++i)
		{
			runDirectionsForward[2*i -1] = MathHelper.rotateDirection (runDirectionsForward[0], i*divideAngle);
			runDirectionsForward[2*i] = MathHelper.rotateDirection (runDirectionsForward[0], i*-divideAngle);

			runDirectionsBack[2*i -1] = MathHelper.rotateDirection (runDirectionsBack[0], i*divideAngle);
			runDirectionsBack[2*i] = MathHelper.rotateDirection (runDirectionsBack[0], i*-divideAngle);
		}
	}
	
	public Vector3 calculateDirection()
	{
		if(GameData.isInTutorial)
		{
			// In the tutorial only horizontal headings are used. Outside the stadium the player is
			// sent toward x = 0; inside it, the player keeps whichever of ±x its facing leans to.
			if(!isInStadium(transform.position))
			{
				if(transform.position.x > 0)
				{
					return -Vector3.right;
				}else
				{
					return Vector3.right;
				}
			}else
			{
				if(Vector3.Dot(transform.forward, Vector3.right)>0)
				{
					return Vector3.right;
				}else
				{
					return -Vector3.right;
				}
			}
		}
		Vector3[] directions;
		if(player.getAttackDireciton() == AttackDirection.FORWARD)
		{
			directions = runDirectionsForward;
		}else
		{
			directions = runDirectionsBack;
		}

		BitArray frontFlags, ballHolerDistanceFlags,emptyPosFromOpponentFlags, emptyPosFromManMarkFlags, beyondBoundaryFlags;
		frontFlags = new BitArray (9);
		ballHolerDistanceFlags = new BitArray (9);
		emptyPosFromOpponentFlags = new BitArray (9);
		emptyPosFromManMarkFlags = new BitArray (9);
		beyondBoundaryFlags = new BitArray (9);
		BitArray inBallHolderViewFlags = new BitArray (9);

		for(int i = 0; i < 9; ++i)
		{
			ballHolerDistanceFlags[i] = checkDistanceFromBallHolder(directions[i]);
			emptyPosFromOpponentFlags[i] = checkEmptyPosFromOpponents(directions[i]);
			emptyPosFromManMarkFlags[i] = checkEmptyPosFromManMark(directions[i]);
			beyondBoundaryFlags[i] = checkBeyondBoundry(directions[i]);
			inBallHolderViewFlags[i] = checkInBallHolderView(directions[i]);
		}

		// Scoring: 4 for being far from the holder while heading over 89° off the attack
		// direction, 2 for having no opponent within 11.25° and maxDistanceForEmptyPos, and 10
		// when a point 5 units ahead is inside the stadium.
		int[] directionScore = new int[9];
		for(int i = 0; i < 9; ++i)
		{
			if(ballHolerDistanceFlags[i])
			{
				directionScore[i] += 4;
			}
			if(emptyPosFromOpponentFlags[i])
			{
				directionScore[i] += 2;
			}
			if(beyondBoundaryFlags[i])
			{
				directionScore[i] += 10;
			}
		}

		// Only a strictly higher score replaces the best, so ties keep the lowest index and an
		// all-zero score returns index 0, the base heading.
		int maxPoint = 0;
		int resultIndex = 0;
		for(int i = 0; i < 9; ++i)
		{
			if(directionScore[i] > maxPoint)
			{
				maxPoint = directionScore[i];
				resultIndex = i;
			}
		}

		return directions[resultIndex];
	}

	private bool checkDistanceFromBallHolder(Vector3 direction)
	{
		if(GameData.isInTutorial)
		{
			if(Vector3.Angle(direction,player.getAttackDirectionVector3()) > 89)
			{
				return true;
			}
			return false;
		}
		// Outside the tutorial this requires both being more than maxDistanceFromBallHolder from
		// the holder and a heading more than 89° from the attack direction.
		if(Vector3.Distance(player.getBallHolder().transform.position,transform.position) > maxDistanceFromBallHolder
		   && Vector3.Angle(direction,player.getAttackDirectionVector3()) > 89)
		{
			return true;
		}
		return false;
	}

	private bool checkEmptyPosFromManMark(Vector3 direction)
	{
		// With no marked target, every heading counts as free.
		if(target == null)
		{
			return true;
		}
		// 90/8 gives an 11.25° cone, half the 22.5° spacing of the run directions.
		float threshold = 90f/8;
		if(Vector3.Distance(target.transform.position,transform.position) < maxDistanceForEmptyPos)
		{
			Vector3 mDirection = target.transform.position - transform.position;
			
			if(Vector3.Angle(mDirection,direction) <threshold)
			{
				return false;
			}
		}
		return true;
	}

	private bool checkEmptyPosFromOpponents(Vector3 direction)
	{
		float threshold = 90f/8;
		// A single opponent within maxDistanceForEmptyPos and inside the cone is enough to reject
		// the heading.
		foreach(Player opponent in player.getAllOpponents())
		{
			if(Vector3.Distance(opponent.transform.position,transform.position) < maxDistanceForEmptyPos)
			{
				Vector3 mDirection = opponent.transform.position - transform.position;
				
				if(Vector3.Angle(mDirection,direction) < threshold)
				{
					return false;
				}
			}
		}
		return true;
	}

	private bool checkBeyondBoundry(Vector3 direction)
	{
		// True when a point 5 units along the heading is inside the stadium according to
		// isInStadium.
		return isInStadium (transform.position + direction * 5);
	}

	private bool checkInBallHolderView(Vector3 direction)
	{
		// True when the heading has a positive component along the ball holder's facing.
		return Vector3.Dot (ballHolder.transform.forward, direction) > 0;
	}
}
