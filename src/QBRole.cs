/*
 * Controls the ball carrier. Entering makes the player the ball holder, broadcasts the change and
 * starts a passing or running state, and each update runs the state machine. While running, the
 * carrier first follows player.runPath point by point, then picks each frame from nine fixed
 * directions scored by boundary and tackler checks. Qualifying collisions, or forceTrip, put it
 * into the trip state and disable both colliders.
 */
using UnityEngine;
using System.Collections;

public class QBRole : BaseRole
{
	/* public var */
	public StateMachine<QBRole> stateMachine;
	public Regulator regulator = new Regulator(0.2f);
	public const int RUN_DIRECTION_COUNT = 9;

	public bool hasOutBoundry = false;
	public bool hasInEndZone = false;

	/// <summary>
	/// Position recorded when the current path point was selected; isArrivePathPoint compares it
	/// with the current position to detect overshooting.
	/// </summary>
	public Vector3 prePathPoint;
	public int pathIndex = 0;
	public bool isPathRun;

	public Player wantedPassTo;

	public float maxDistanceForCheckSafePos = 20f;

	/// <summary>
	/// Player being juked; collisions with this player are ignored until update sees it stop
	/// attacking.
	/// </summary>
	public Player playerWillJuke;
	public bool isTouchDown;
	/* private var */
	public static Vector3[] runDirectionsForward = new Vector3[RUN_DIRECTION_COUNT];
	/// <summary>
	/// Like runDirectionsForward, shared by all carriers and filled once by initRunDirections:
	/// index 0 is straight along the axis and each later pair is that axis rotated by plus and
	/// minus the same angle.
	/// </summary>
	public static Vector3[] runDirectionsBack = new Vector3[RUN_DIRECTION_COUNT];
	private static bool isInitDirections = false;
	/*public function */
	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<QBRole>(this);
		this.stateMachine.setGlobalState(GlobalQBState.getInstance());
		initRunDirections();
	}

	public override void enter(Player owner)
	{
		base.enter(owner);

		// Outside the tutorial the animator keeps running even when not rendered; exit resets
		// culling to renderer-based in every case.
		if(!GameData.isInTutorial)
			animationCtrl.setAnimCullingType(AnimationCullingType.AlwaysAnimate);

		playerWillJuke = null;
		player.maxSpeed = player.getParameter().o_run_QBMaxSpeed;
		hasOutBoundry = false;
		hasInEndZone = false;
		isPathRun = true;
		wantedPassTo = null;

		pathIndex = 0;
		prePathPoint = transform.position;

		MonoInstance<SceneFlag>.instance.showBallHolderFlag(player);

		player.setAsBallHolder();

		if(GameData.isInTutorial)
		{
			stateMachine.changeState(QBRobotState.getInstance ());
		}
		else
		{
			MessageDispatcher.broadcastMessage(player,MessageSendTarget.ALL_PLAYERS,MessageType.MSG_CHANGE_BALL_HOLDER);
			if(Stadium.getInstance().offensiveType == OffensiveType.PASS && player.canPass())
			{
				stateMachine.changeState(QBPassPrepareState.getInstance());
			}
			else
			{
				stateMachine.changeState(QBRunState.getInstance());
			}
		}
	}

	public override void exit()
	{	
		
		MonoInstance<SceneFlag>.instance.hideBallHolderFlag();

		animationCtrl.setAnimCullingType(AnimationCullingType.BasedOnRenderers);

		this.stateMachine.exitState();

		player.isInMoveAnimation = false;
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

	public override PlayerState getPlayerState()
	{
		if(stateMachine.isInState(QBTripState.getInstance()) || stateMachine.isInState(QBStandUpState.getInstance()))
			return PlayerState.TRIP;
		return PlayerState.MOVING;
	}

	public override Vector3 getMoveAnimationVelocity()
	{
		if(stateMachine.isInState (QBJukeLeftState.getInstance()))
		{
			// Juke velocity is a fixed offset divided by 0.667 and turned by positionFanstener's
			// rotation.
			return animationCtrl.positionFanstener.rotation * (new Vector3(-1.8f, 0, 0.513f) / 0.667f);
		}
		else if(stateMachine.isInState(QBJukeRightState.getInstance ()))
		{
			return animationCtrl.positionFanstener.rotation * (new Vector3(1.8f, 0, 0.752f) / 0.667f);
		}
		else
		{
			return base.getMoveAnimationVelocity();
		}
	}

	public void forceTrip(Player other)
	{
		// Returns early when already tripping, so the trip state is not re-entered and the tip is
		// not shown twice.
		if(stateMachine.isInState (QBTripState.getInstance()))
		{
			return;
		}
		target = other;
		stateMachine.changeState(QBTripState.getInstance());
		if(target.isRole(RoleType.USER))
		{
			MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_TACKLE);
		}

		player.disableCollider();
		target.disableCollider();
	}

	public override void onCollisionEnter(Collision collision)
	{
		Collider other = collision.collider;
		if(other.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER) && other.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER_OUT_SIDE))
		{
			if(GameController.isDebugLog)
				Debug.LogWarning("isn't player touch me");
			return;
		}
		Player other_player = other.GetComponent<ColliderEvent>().player;

		// A tackle counts only from an attacking player who is not the one being juked, and only
		// while not already tripping.
		if(other_player != null && other_player.getPlayerState() == PlayerState.ATTACKING 
			&& other_player != playerWillJuke && !stateMachine.isInState(QBTripState.getInstance()))
		{
			/*
			* 结束助跑状态
			*/
			if(other_player.animationCtrl.dashType == DashType.HOLD)
			{
				other_player.animationCtrl.dashHoldOver();
			}
			target = other_player;
			stateMachine.changeState(QBTripState.getInstance());
			// The bonus, perfect count and tackle event read dashType after dashHoldOver has been
			// called above.
			if(other_player.isRole(RoleType.USER) && other_player.animationCtrl.dashType != DashType.HOLD)
			{
				MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_TACKLE);
				MonoInstance<ToolTips>.instance.showTip(TipType.TOP_EXTRA_BONUS);
				other_player.team.perfectCount++;

				EventManager.onTackle(GameController.gameMode == GameMode.QUICK_GAME);
			}
			player.disableCollider();
			other_player.disableCollider();
		}
	}

	private static void initRunDirections()
	{
		if(isInitDirections)
			return;
		isInitDirections = true;

		runDirectionsForward[0] = Vector3.forward;
		runDirectionsBack[0] = Vector3.back;

		// With 9 directions, halfCount is 4 and angleOffset is 22.5, so indices 1 and 2 turn by
		// +22.5 and -22.5 degrees, up to indices 7 and 8 at +90 and -90.
		int halfCount = RUN_DIRECTION_COUNT / 2;
		float angleOffset = 90f / halfCount;
		for(int i = 1; i <= halfCount; i++)
		{
			runDirectionsForward[2 * i - 1] = MathHelper.rotateDirection(runDirectionsForward[0], i * angleOffset);
			runDirectionsForward[2 * i] = MathHelper.rotateDirection(runDirectionsForward[0], i * -angleOffset);

			runDirectionsBack[2 * i - 1] = MathHelper.rotateDirection(runDirectionsBack[0], i * angleOffset);
			runDirectionsBack[2 * i] = MathHelper.rotateDirection(runDirectionsBack[0], i * -angleOffset);
		}
	}

	public override void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
		// Once the juked player stops attacking, it can trip this carrier again on contact.
		if(playerWillJuke != null && playerWillJuke.getPlayerState() != PlayerState.ATTACKING)
		{
			playerWillJuke = null;
		}
	}

	public Vector3 getTargetDirection()
	{
		if(player.runPath == null || player.runPath.Length == 0)
		{
			if(GameController.isDebugLog)
				Debug.LogWarning("forget to set path to runposer");
			return player.getAttackDirectionVector3();
		}
		return (player.runPath[pathIndex] - transform.position).normalized;
	}

	public bool setNextPathPoint()
	{
		if(player.runPath == null || player.runPath.Length == 0)
		{
			return false;
		}
		// prePathPoint is updated even at the last point, so the overshoot test restarts from
		// here.
		prePathPoint = transform.position;
		if(pathIndex == player.runPath.Length - 1)
		{
			return false;
		}
		pathIndex ++;
		return true;
	}

	public bool isArrivePathPoint()
	{
		if(player.runPath == null || player.runPath.Length == 0)
		{
			return true;
		}
		// A negative dot product means the carrier and prePathPoint lie on opposite sides of the
		// point, so it has been passed even if never reached exactly.
		if(Vector3.Dot(transform.position - player.runPath[pathIndex], prePathPoint - player.runPath[pathIndex]) < 0)
		{
			return true;
		}
		// Otherwise the point counts as reached once the carrier's z is at or past it along the
		// attack direction.
		if(player.getAttackDireciton() == AttackDirection.FORWARD)
		{
			if(transform.position.z >= player.runPath[pathIndex].z)
			{
				return true;
			}
		}
		else if(transform.position.z <= player.runPath[pathIndex].z)
		{
			return true;
		}
		return false;
	}

	public Vector2 calculateRunDirection()
	{
		if(isPathRun)
		{
			if(isArrivePathPoint())
			{
				// At the last path point, path running ends and the same call falls through to the
				// scored directions below.
				if(!setNextPathPoint())
				{
					if(GameController.isDebugLog)
						Debug.Log("QB path run over");
					isPathRun = false;
				}
				else
					return MathHelper.vector3To2(getTargetDirection());
				if(GameController.isDebugLog)
					Debug.Log("QB isArrivePathPoint");
			}
			else 
				return MathHelper.vector3To2(getTargetDirection());
		}

		Vector3[] runDirections;
		if(player.getAttackDireciton() == AttackDirection.FORWARD)
			runDirections = runDirectionsForward;
		else
			runDirections = runDirectionsBack;

		BitArray isWantRun = new BitArray(RUN_DIRECTION_COUNT); 
		BitArray isSafePos = new BitArray(RUN_DIRECTION_COUNT); 
		BitArray isInBound = new BitArray(RUN_DIRECTION_COUNT); 
		for(int i = 0; i < RUN_DIRECTION_COUNT; i++)
		{
			isSafePos[i] = checkSafePosFromTackles(runDirections[i]);
			isInBound[i] = checkBeyondBoundry(runDirections[i]);
		}
		// Staying in bounds weighs 4 and being clear of tacklers 2, so any in-bounds direction
		// beats a safe one off the field: in-bounds and safe scores 6, in-bounds with a tackler
		// ahead 4, safe but out 2.
		int[] totalWeight = new int[RUN_DIRECTION_COUNT];
		for(int i = 0; i < RUN_DIRECTION_COUNT; i++)
		{
			if(isSafePos[i])
				totalWeight[i] += 2;
			if(isInBound[i])
				totalWeight[i] += 4;
		}
		// The strict comparison keeps the lowest index on ties, so straight ahead wins first, then
		// the smallest turns; if every score is 0 the result is index 0.
		int max = 0;
		int maxDirection = 0;
		for(int i = 0; i < RUN_DIRECTION_COUNT; i++)
		{
			if(totalWeight[i] > max)
			{
				max = totalWeight[i];
				maxDirection = i;
			}
		}

		return MathHelper.vector3To2(runDirections[maxDirection]);
	}

	public float calculateRunSpeed()
	{
		return player.maxSpeed;
	}

	private bool checkSafePosFromTackles(Vector3 direction)
	{
		//  方向防守线
        float beta = 33.75f;
		// A direction is unsafe when any tackler within maxDistanceForCheckSafePos lies less than
		// beta degrees off it; tacklers farther away are ignored.
		foreach(Player tackle in player.getAllTackles())
		{
			if(Vector3.Distance(tackle.transform.position, transform.position) < maxDistanceForCheckSafePos)
			{
				Vector3 tempDirection = tackle.transform.position - transform.position;
				if(Vector3.Angle(tempDirection, direction) < beta)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	
	private bool checkBeyondBoundry(Vector3 direction)
	{
        // Tests the point one direction-vector step from the carrier, so the result is true when
        // that step stays inside the stadium.
        return isInStadium(transform.position + direction);
	}
}
