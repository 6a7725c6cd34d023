/*
 * Drives a defending player who chases the ball carrier and decides when to dash at it. The
 * per-frame behaviour lives in a StateMachine<TackleRole> whose global state is GlobalTackleState.
 * start builds that machine once. enter picks the target, registers the player as a tackler and
 * starts either the idle or the follow state, and exit unregisters it. onMessage retargets when
 * the ball changes hands and settles whether an incoming block succeeds, which can swap the whole
 * role. isCanAttack and getTargetDirection are helpers the states can call, and the static
 * tacklerCount and dash tables are shared by every instance.
 */
using UnityEngine;

/**
 * 和 防守 有关的决定都在这里
 * 攻击玩家角色
 * 
 */
public class TackleRole : BaseRole
{
	public const float dashAnimTime = 1.875f;

	public StateMachine<TackleRole> stateMachine;

	/// <summary>
	/// Static, so one count covers every tackler on the field. isCanAttack refuses once it reaches
	/// 1, and reset() puts it back to zero between plays.
	/// </summary>
	public static int tacklerCount = 0; //场上攻击球员个数

	public Vector3 centerOfRoll;
	public bool isRollRight;

	public Player blockerInMyWay = null;

	public float visibleStartTime = 0;//可见的开始时间
	public float invisibleStartTime = 0;//不可见的开始时间

	public Regulator timeRegulator = new Regulator(1.0f);

	public bool isDash = false;
	public bool hasDashOver = false;
	public float dashTimeFlag = 0.0f;
	public Vector3 dashDirection;


	public int dashType;

	/// <summary>
	/// These tables are indexed by dashType and each has a single entry, so index 0 is the only
	/// valid dashType.
	/// </summary>
	public static float[] dashLengthList = { 2.701595f };
	public static float[] dashTimeList = { 0.6333333f };
	public static float[] dashSpeedList = { 6.572959f };

	//选随机dash
	public float probalilityTackle = 1.0f;//决定下一个ai是否去围bin
	/// <summary>
	/// These defaults hold until randomDashType overwrites dashTime, dashLength and dashSpeed.
	/// </summary>
	public float dashTime = 0.7916666f;
	public float timeToHit = 0.5208333f;
	public float dashLength = 4.0f;
	public float dashFactor = 1.0f;
	public float dashSpeed = 7.0f;

	/// <summary>
	/// Set by isCanAttack: true when the target was closer than 1.9 units at the last check.
	/// </summary>
	public bool isNearDash = false;//近距离扑

	public bool isDashTimeOut = false;

	public override void start(Player owner)
	{
		base.start(owner);
		stateMachine = new StateMachine<TackleRole>(this);
		stateMachine.setGlobalState(GlobalTackleState.getInstance());
	}

	public override void enter(Player owner)
	{
		base.enter(owner);

		// A player on the offensive team cannot tackle. It aims at whoever is resisting it, if
		// anyone, and switches straight to RESIST. It returns before maxSpeed, tackler
		// registration or any state change.
		if (player.team.isOffensive)
		{
			Player tackle = player.getWhoResistMe();
			if (tackle != null)
			{
				target = tackle;
			}
			player.changeRole(RoleType.RESIST);

			if (GameController.isDebugLog)
			{
				Debug.LogError("can't change to tackle, pre role:" + player.getPreRole());
			}
			return;
		}

		direction = MathHelper.vector3To2(transform.forward);

		isDash = false;

		if (!GameController.isDemo)
		{
			// In demo mode the player keeps whatever maxSpeed it already had.
			player.maxSpeed = player.getParameter().d_global_maxSpeedTackle;
		}

		// This is paired with removeAsTackle in exit.
		player.addAsTackle();

		// Outside kick-off the target is the ball holder; during kick-off it is the opponent's
		// kick-off receiver. If neither applies, target keeps the value it already had.
		if (Stadium.getInstance().gameStep != GameStep.KICK_OFF)
		{
			target = player.getBallHolder();
		}
		else if (player.team.opponent.kickOffReceiver != null)
		{
			target = player.team.opponent.kickOffReceiver;
		}
		else if (GameController.isDebugLog)
		{
			Debug.LogError("player.team.opponent.ballReceiver == null");
		}

		// A non-active player coming out of SNAP_READY first waits in the idle state, with its
		// regulator set to 1 second. Every other entry starts following at once.
		if (player.getPreRole() == RoleType.SNAP_READY && !player.isActive)
		{
			timeRegulator.setTimePeriod(1.0f);
			stateMachine.changeState(TackleIdleState.getInstance());
		}
		else
		{
			stateMachine.changeState(TackleFollowState.getInstance());
		}
	}

	public override void exit()
	{
		player.removeAsTackle();
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);

		switch (telegram.message)
		{
		case MessageType.MSG_RECEIVED_BALL:
			target = player.getBallHolder();
			break;
		case MessageType.MSG_CHANGE_BALL_HOLDER:
			target = telegram.sender;
			break;
		case MessageType.MSG_RESIST_YOU:
			// If this player is already in TackleState, the block attempt fails outright: only the
			// blocker's role changes, to BE_GOTTEN_RID_OF_RESIST.
			if (!stateMachine.isInState(TackleState.getInstance()))
			{
				bool willResist = false;
				if (speed < 1.0f)
				{
					willResist = true;
				}
				else
				{
					// The angle is clamped to 0–45°, so factorAngle runs from 1 down to 0.25. For
					// example, 30° gives 1 − 30/60 = 0.5.
					float angle = Vector3.Angle(transform.forward, telegram.sender.transform.position - transform.position);
					angle = angle > 45 ? 45 : angle;
					float factorAngle = 1.0f - angle / 60.0f;

					// Each branch of this chain sets willResist to true, so a moving player
					// reaches the checks below with true. Those checks are what can turn it false.
					if (Stadium.getInstance().gameStep == GameStep.KICK_OFF)
					{
						willResist = true;
					}
					else if ((Stadium.getInstance().gameStep == GameStep.NORMAL) &&
					         (Stadium.getInstance().offensiveType == OffensiveType.RUN) && (!player.team.hasRbReceviedBall()))
					{
						willResist = true;
					}
					else if ((player.getBallHolder().canPass()))
					{
						willResist = true;
					}
					else
					{
						willResist = true;
					}
				}

				if (Stadium.getInstance().gameStep != GameStep.NORMAL)
				{
					willResist = true;
				}
				
				
				// An active player whose team has not completed its wave refuses the block.
				if (!player.team.isCompleteWave && player.isActive)
				{
					willResist = false;
				}
				
				//开球时候，按参数概率resist
				if (Stadium.getInstance().gameStep == GameStep.KICK_OFF)
				{
					// At kick-off a block can only succeed when the team has more tacklers than
					// d_kickoff_minTackle. It then succeeds with the blocker's
					// o_kickoff_probabilityResist. For example, a minimum of 2 with 3 tacklers
					// rolls the dice, while 2 tacklers always refuses. This overrides every
					// earlier decision.
					if (player.team.tackles.Count > player.getParameter().d_kickoff_minTackle)
					{
						if (MathHelper.isProbabilityTrue(telegram.sender.getParameter().o_kickoff_probabilityResist))
						{
							willResist = true;
						}
						else
						{
							willResist = false;
						}
					}
					else
					{
						willResist = false;
					}
				}
				
				// On success the blocker is told MSG_CAN_RESIST and this player becomes BLOCKED.
				// On failure the two players take the paired get-rid-of roles.
				if (willResist)
				{
					MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
					player.changeRole(RoleType.BLOCKED);
				}
				else
				{
					player.changeRole(RoleType.GET_RID_OF_RESIST);
					telegram.sender.changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
				}
			}
			else
			{
				telegram.sender.changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
			}
			break;
		case MessageType.MSG_TEAM_GO_RESIST:
			Player tackle = player.getWhoResistMe();
			if (tackle != null)
			{
				target = tackle;
			}
			// The switch to RESIST is delayed by 2 seconds rather than made at once.
			player.delayChangeRole(RoleType.RESIST, 2.0f);
			break;
		case MessageType.MSG_HAS_KICK_OUT:
			player.changeRole(RoleType.WAIT);
			break;
		case MessageType.MSG_START_JUKE:
			TackleState.userJukeTime = Time.time;
			break;
		}

		// The state machine sees every telegram after the role-level handling, even when a role
		// change was just requested above.
		stateMachine.handleMessage(telegram);
	}

	/// <summary>
	/// Dashing reads as ATTACKING and TackleState reads as STAND_UP. UserRole.onCollisionEnter uses
	/// exactly these two values to decide whether the user trips.
	/// </summary>
	public override PlayerState getPlayerState()
	{
		if (isDash)
		{
			return PlayerState.ATTACKING;
		}

		if (stateMachine.isInState(TackleState.getInstance()))
		{
			return PlayerState.STAND_UP;
		}
		return PlayerState.MOVING;
	}

	public override void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
	}

	public static void reset()
	{
		tacklerCount = 0;
	}

	public void randomDashType()
	{
		dashType = 0;
		// With the single table entry: dashTime = 0.6333/0.8 ≈ 0.792 s, dashLength ≈ 2.70 and
		// dashSpeed = 6.573 × 0.8 ≈ 5.26.
		dashTime = dashTimeList[dashType] / 0.8f;
		dashLength = dashLengthList[dashType];
		dashSpeed = dashSpeedList[dashType] * 0.8f;
	}

	/// <summary>
	/// The checks run in this order: a tripped target, an existing tackler, close range (under 1.9
	/// gives an immediate yes with isNearDash set), far range (over 5 gives no), whether the
	/// predicted position is within reach, and finally a clear lane.
	/// </summary>
	public bool isCanAttack()
	{
		if (target.getPlayerState() == PlayerState.TRIP)
		{
			return false;
		}

		if (tacklerCount >= 1)
		{
			return false;
		}

		float distanceToTarget = Vector3.Distance(transform.position, target.transform.position); 
		if (distanceToTarget < 1.9f)
		{
			if (GameController.isDebugLog)
			{
				Debug.LogWarning("very close to user");
			}
			isNearDash = true;
			return true;
		}
		else
		{
			isNearDash = false;
		}

		if (distanceToTarget > 5)
		{
			return false;
		}

		bool willCollide = false;
		// This projects the target ahead by timeToHit × dashFactor seconds. With the defaults, a
		// target 3 units away running directly away at 4 u/s is predicted 3 + 4 × 0.521 ≈ 5.08
		// away. That exceeds dashLength 4, so there is no attack.
		if (Vector3.Distance(transform.position, target.transform.position + target.velocity * timeToHit * dashFactor) < dashLength * dashFactor)
		{
			willCollide = true;
		}

		if (willCollide)
		{
			// This builds a flat rectangle 1.4 units wide, running from the player along its
			// facing for the distance to the target. Any opponent other than the target inside it
			// blocks the dash.
			Vector3 verticalForward = MathHelper.setY(transform.right, 0).normalized;
			Vector3 horizontalForward = MathHelper.setY(transform.forward, 0).normalized;
			
			Vector3[] vectors = new Vector3[4];
			vectors[0] = transform.position + verticalForward * 0.7f; 
			vectors[1] = transform.position - verticalForward * 0.7f;
			vectors[2] = transform.position + horizontalForward * distanceToTarget - verticalForward * 0.7f; 
			vectors[3] = transform.position + horizontalForward * distanceToTarget + verticalForward * 0.7f;
			

			foreach (Player other in player.getAllOpponents())
			{
				if (other != target)
				if (MathHelper.isPosInRectangle(other.transform.position, vectors))
				{
					return false;
				}
			}

			// Teammates who are blocked or shaking off a block count as obstacles. Each is tested
			// at its position and at 0.616 and 1.233 units ahead of it.
			foreach (Player other in player.team.players)
			{
				if ((other.isRole(RoleType.BLOCKED)) || (other.isRole(RoleType.GET_RID_OF_RESIST)))
				{
					if ((isPosInMyWay(other.transform.position, distanceToTarget)) ||
					    (isPosInMyWay(other.transform.position + other.transform.forward * 0.616f, distanceToTarget)) ||
					    (isPosInMyWay(other.transform.position + other.transform.forward * 1.233f, distanceToTarget)))
					{
						return false;
					}
				}
			}
			
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// A point is in the way when it is closer than distance and lies within 45° of this player's
	/// facing.
	/// </summary>
	public bool isPosInMyWay(Vector3 pos, float distance)
	{
		return Vector3.Distance(pos, transform.position) < distance && Vector3.Angle(transform.forward, pos - transform.position) < 45;
	}

	/// <summary>
	/// This leads the target by the time both players would need to meet. For example, at 10 units
	/// apart with maxSpeed 7 and target speed 5, the lead is 10/12 ≈ 0.83 s of target velocity. The
	/// result is a unit vector.
	/// </summary>
	public Vector3 getTargetDirection()
	{
		Vector3 from = target.transform.position;
		float distanceToTarget = Vector3.Distance(from, transform.position);

		float willCostTime = distanceToTarget / (player.maxSpeed + target.speed);
		from += target.velocity * willCostTime;

		return (from - transform.position).normalized;
	}
}
