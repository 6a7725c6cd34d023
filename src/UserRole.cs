/*
 * Controls the player the human steers: the ball carrier on offense, or a tackler on defense.
 * enter reads speeds by SPEED skill level, resets its queues and flags, and points the camera and
 * flag at the player. It then registers the player as tackler or ball holder and picks a starting
 * state: pass-prepare, run, or the tutorial robot. update sets the sprint flag, runs the state
 * machine, and after a 0.2 s delay enters the drunk state that onTriggerEnter armed. The collision
 * and trigger handlers decide trips and stumbles from the other player's getPlayerState.
 */
using UnityEngine;

public class UserRole : BaseRole
{
	public const float MIN_PASS_DISTANCE = 7.0f;

	public StateMachine<UserRole> stateMachine;

	public float MAX_INCLINE_ANGLE = 25.0f;

	public float TURN_ANGLE_ONE_SECOND_NORMAL_DEFENSIVE = 90.0f;
	public float TURN_ANGLE_ONE_SECOND_NORMAL_OFFENSIVE = 90.0f;
	public float TURN_ANGLE_ONE_SECOND_LOW = 120.0f;
	public float TURN_ANGLE_ONE_SECOND_HIGH = 8.0f;
	public float TURN_ANGLE_ONE_SECOND_PREPARE_PASS = 120.0f;
	
	public float minSpeed = 3.6f;
	public float normalSpeed = 4.5f;
	public float highSpeed = 6.5f;

	public FloatQueue gravityYQueue = new FloatQueue(16);
	public FloatQueue gravityXQueue = new FloatQueue(16);
	
	public Gesture gesture = new Gesture();
	
	public bool hasOutBoundry = false;
	public bool hasInEndZone = false;
	
	// ---以下是攻击性球员特有的标志--- 
	
	public static float[] spinSensitivityList = {90.0f, 50.0f, 40.0f, 30.0f, 20.0f, 10.0f};
	public static float[] jukeSensitivityList = {90.0f, 50.0f, 40.0f, 30.0f, 20.0f, 10.0f};
	public static float[] struggleTimeList = {2.5f, 1.8f, 1.4f, 1.0f, 0.7f, 0.3f};//指在defensive time到时间后，使用到的摇屏幕的力度系数
	public static float[] maxPassDistanceList = {15.0f, 18.0f, 21.0f, 24.0f, 27.0f, 30.0f};
	public static float[] passRandomOffsetAngleList = {15.0f, 12.0f, 10.0f, 8.0f, 6.0f, 3.0f};

	/// <summary>
	/// This supplies the middle-band slope in getFixedRandomPassAngle.
	/// </summary>
	public static float[] passAngleMapFactorList = {0.5f, 1.0f / 3.0f, 0.25f, 2.0f / 9.0f, 0.2f, 20.0f / 110.0f};

	public static float[] highSpeedList = {6.4f, 6.6f, 6.8f, 7.0f, 7.0f, 7.0f};
	public static float[] normalSpeedList = {4.5f, 4.9f, 5.3f, 5.7f, 6.1f, 6.5f};
	public static float[] receiverSpeedList = {5.5f, 5.8f, 6.1f, 6.4f, 6.7f, 7.0f};
	public static float[] weReceiveProbabilityList = {0.85f, 0.88f, 0.91f, 0.94f, 0.97f, 1.0f};

	//arrow
	public Regulator timeRegulatorForDrunk = new Regulator(0.2f);
	/// <summary>
	/// The Rect's y axis stands for world z, so this covers x from −25.5 to 25.5 and z from −57 to
	/// 57.
	/// </summary>
	public Rect boundryForDefensive = new Rect(-25.5f, -57.0f, 51.0f, 114.0f);

	//dash
	public UIPlaying uiPlaying;
	public bool isDash = false;
	public bool isAutoDash = false;
	public Vector3 dashDirection;
	//dash

	//drunk
	public bool isToBeDrunk = false;
	public Player playerLetMeDrunk;
	//drunk

	//spirit
	public bool isSpirit = false;
	//spirit

	public float targetGravityYFactor;
	public float factorGravityY;
	public float gravityY;
	public bool hasShowFlickToStart;
	public bool isTouchDown;
	
	//-------start, enter---------

	public override void start(Player owner)
	{
		base.start(owner);

		stateMachine = new StateMachine<UserRole>(this);
	
		stateMachine.setGlobalState(GlobalUserState.getInstance());
	}

	public bool needFixDirecton = false;
	public float fixDirectionStartTime = 0.0f;

	

	public override void enter(Player owner)
	{
		base.enter(owner);

		// Coming from RECEIVE or ZONE_DEFENSE raises needFixDirecton and stamps when it started.
		if ((player.getPreRole() == RoleType.RECEIVE) || (player.getPreRole() == RoleType.ZONE_DEFENSE))
		{
			needFixDirecton = true;

			fixDirectionStartTime = Time.time;

		}
		else
		{
			needFixDirecton = false;
		}

		// Both speeds come from the same SPEED level, so the tables move together.
		normalSpeed = normalSpeedList[(int)UserCenter.getSkillUpgradeLevel(SkillType.SPEED)];
		highSpeed = highSpeedList[(int)UserCenter.getSkillUpgradeLevel(SkillType.SPEED)];

		gravityYQueue.clear();
		gravityXQueue.clear();

		hasOutBoundry = false;
		hasInEndZone = false;
		
		// The X gravity queue's average is forced to −1 after clearing, while the Y queue is left
		// empty.
		gravityXQueue.forceAvarageValue(-1.0f);

		uiPlaying = Stadium.getInstance().uiPlaying;

		player.team.userCtrl = player;

		isDash = false;
		isSpirit = false;

		hasShowFlickToStart = true;

		factorGravityY = 0;
		targetGravityYFactor = 0;

		MonoInstance<CameraController>.instance.changeTarget(player);
		MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
		MonoInstance<SceneFlag>.instance.showUserFlag(player);




		// Defenders register as tacklers and chase the holder. Attackers become the holder and
		// broadcast MSG_CHANGE_BALL_HOLDER, which is how a TackleRole retargets to this player.
		if (!player.isOffensive())
		{
			player.addAsTackle();

			target = player.getBallHolder();
		}
		else
		{
			player.setAsBallHolder();

			if (!GameController.isDemo)
			{
				MessageDispatcher.broadcastMessage(player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_CHANGE_BALL_HOLDER);
			}
		}


		if (!GameData.isInTutorial)
		{
			// Outside the tutorial, pass preparation also requires canPass, and only that path
			// clears hasShowFlickToStart.
			if ((player.isOffensive()) && (Stadium.getInstance().offensiveType == OffensiveType.PASS) && (player.canPass()))
			{
				hasShowFlickToStart = false;
				stateMachine.changeState(UserPassPrepareState.getInstance());
			}
			else
			{
				stateMachine.changeState(UserRunState.getInstance());
			}
		}
		else
		{
			// In the tackle tutorial the robot state drives the player. Otherwise the tutorial
			// chooses pass-prepare on team offense and a PASS play, without checking canPass.
			if (MonoInstance<Tutorial>.instance.isTackleTutorial)
			{
				stateMachine.changeState(UserRobotState.getInstance());
			}
			else
			{
				if (player.team.isOffensive && Stadium.getInstance().offensiveType == OffensiveType.PASS)
		        {
					stateMachine.changeState(UserPassPrepareState.getInstance());
		        }
				else
				{
					stateMachine.changeState(UserRunState.getInstance());
				}
			}
		}



		isToBeDrunk = false;


		player.enableTrigger();
		if (!GameData.isInTutorial)
		{
			uiPlaying.refreshOperation();
		}



		// The else belongs to the kick-off test. A kick-off shows the steer hint once, and a later
		// run play shows the juke and spin hints once. Each flag is saved, so it does not show
		// again.
		if (!GameData.isInTutorial)
			if (Stadium.getInstance().gameStep == GameStep.KICK_OFF)
			{
				if (GameData.isFirstRun)
				{
					GameData.isFirstRun = false;
					GameData.saveIsFirstRun();
					GameData.saveData();
					MonoInstance<OperationHint>.instance.playerHint(OperationHintType.STEER);
				}
			}
			else
			{
				if ((Stadium.getInstance().offensiveType == OffensiveType.RUN) && (GameData.isFirstJuke))
				{
					GameData.isFirstJuke = false;
					GameData.saveIsFirstJuke();
					GameData.saveData();
					MonoInstance<OperationHint>.instance.playerHint(OperationHintType.JUKE);
					MonoInstance<OperationHint>.instance.playerHint(OperationHintType.SPIN);
				}
			}
	}

	public override void exit()
	{
		if (!player.isOffensive())
		{
			player.removeAsTackle();
		}
		MonoInstance<CameraController>.instance.isShake = false;

		player.disableTrigger();
		stateMachine.exitState();

		if (!GameData.isInTutorial)
		{
			MonoInstance<OperationHint>.instance.stopHint(OperationHintType.TACKLE);
		}

		player.isInMoveAnimation = false;
	}

	public override Vector3 getMoveAnimationVelocity ()
	{
		if (stateMachine.isInState(UserDrunkState.getInstance()))
		{
			// In the drunk state, movement is a fixed local offset of about (−0.686, 0, 2.583) per
			// second, turned by the animation's positionFanstener rotation.
			return animationCtrl.positionFanstener.rotation * (new Vector3(-0.64f, 0.0f, 2.41f) / 0.933f);
		}
		return base.getMoveAnimationVelocity ();
	}

	//-------onMessage---------
	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);

		switch (telegram.message)
		{
		case MessageType.MSG_RESIST_YOU:
			// With willResist false, a block met in the run state sends this player to
			// UserGetRidOfState and the blocker to BE_GOTTEN_RID_OF_RESIST. In any other state
			// only the blocker's role changes.
			if (stateMachine.isInState(UserRunState.getInstance()))
			{
				bool willResist = false;

				if (willResist)
				{
					MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
					stateMachine.changeState(UserBlockState.getInstance());
				}
				else
				{
					stateMachine.changeState(UserGetRidOfState.getInstance());
					telegram.sender.changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
				}
			}
			else
			{
				telegram.sender.changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
			}
			break;
		case MessageType.MSG_CHANGE_BALL_HOLDER:
			if (!player.isOffensive())
			{
				target = telegram.sender;
			}
			break;
		}

		stateMachine.handleMessage(telegram);
	}
	
	public override void onCollisionEnter(Collision collision)
	{
		//只有进攻球员接触碰撞
		if (!player.isOffensive())
			return;
		
		Collider collider = collision.collider;
		//对方球员的layer有两种，判断一下
		if ((collider.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER)) && (collider.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER_OUT_SIDE)))
		{
			if (GameController.isDebugLog)
				Debug.LogWarning("isn't player touch me");
			return;
		}
		
		//进入禁摔阶段， 因为这个状态会受到几次碰撞，都处理了就会摔好几次。
		if ((stateMachine.isInState(UserTripState.getInstance())) || (stateMachine.isInState(UserStandUpState.getInstance())))
		{
			return;
		}
		
		Player otherPlayer = (collider).GetComponent<ColliderEvent>().player;//其它玩家
		
		//如果是drunk状态的摔倒发起者碰撞我，return.
		if (stateMachine.isInState(UserDrunkState.getInstance()))
		{
			if (otherPlayer == playerLetMeDrunk)
			{
				return;
			}
		}
		
		if (otherPlayer == null)
			if (GameController.isDebugLog)
				Debug.LogError("other player is null");
		if (otherPlayer != null)
		{
			bool willTrip = false;

			//碰撞的时候对方dash状态，则我方肯定摔倒
			if (otherPlayer.getPlayerState() == PlayerState.ATTACKING)
			{
				willTrip = true;
			}
			else if (otherPlayer.getPlayerState() == PlayerState.STAND_UP)
			{
				float averageCollideHeight = 0;
				float sum = 0;
				foreach (ContactPoint contact in collision.contacts)
				{
					sum += contact.point.y;
				}
				averageCollideHeight = sum / (collision.contacts.Length);
				if (GameController.isDebugLog)
					Debug.LogWarning("averageCollideHeight:" + averageCollideHeight);
				if (averageCollideHeight > 0.58f)
				{
					willTrip = true;
				}
			}


			// 碰撞到攻击玩家的时候，判定角度
			if (willTrip)
			{
				bool shouldTrip = false;
				// While juking or spinning, the player trips only if the tackler faces it closely
				// enough. The measured angle is between the tackler's facing and the line from the
				// tackler to this player. For example, a level-2 juke trips only under 40°, so a
				// tackler 60° off is evaded.
				if ((stateMachine.isInState(UserJukeLeftState.getInstance())) || (stateMachine.isInState(UserJukeRightState.getInstance())))
				{
					float angle = Vector3.Angle(otherPlayer.transform.forward, -(otherPlayer.transform.position - transform.position));
					if (angle < jukeSensitivityList[(int)UserCenter.getSkillUpgradeLevel(SkillType.JUKE)])
						shouldTrip = true;
				}
				else if ((stateMachine.isInState(UserSpinLeftState.getInstance())) || (stateMachine.isInState(UserSpinRightState.getInstance())))
				{
					float angle = Vector3.Angle(otherPlayer.transform.forward, -(otherPlayer.transform.position - transform.position));
					if (angle < spinSensitivityList[(int)UserCenter.getSkillUpgradeLevel(SkillType.SPIN)])
						shouldTrip = true;
					
				}
				else
				{
					shouldTrip = true;
				}
					
				if (shouldTrip)
				{
					if (otherPlayer.animationCtrl.dashType == DashType.HOLD)
					{
						otherPlayer.animationCtrl.dashHoldOver();
					}

					target = otherPlayer;
					
					//暂时禁用collider
					player.disableCollider();
					otherPlayer.disableCollider();

					// A pending stumble is cancelled so update cannot replace the trip with the
					// drunk state.
					isToBeDrunk = false;
					stateMachine.changeState(UserTripState.getInstance());
				}
			}
		}
	}

	/// <summary>
	/// This arms a delayed stumble when a dashing or standing opponent enters the trigger. It does
	/// so only for an attacker that cannot pass and is not already drunk, tripping or standing up.
	/// Resetting the regulator restarts the 0.2 s wait.
	/// </summary>
	public override void onTriggerEnter(Collider other)
	{
		//只有进攻球员接触碰撞
		if (!player.isOffensive())
			return;

		//怪异现象，两边同时pass会导致isTrigger设置为true.如果是pass状态下就不发生prepare trip
		if (player.canPass())
			return;



		
		Collider collider = other;
		//对方球员的layer有两种，判断一下
		if ((collider.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER)) && (collider.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER_OUT_SIDE)))
		{
			if (GameController.isDebugLog)
				Debug.LogWarning("isn't player touch me");
			return;
		}

		
		Player otherPlayer = (collider).GetComponent<ColliderEvent>().player;//其它玩家
		if (otherPlayer == null)
			if (GameController.isDebugLog)
				Debug.LogError("other player is null");


		
		if (otherPlayer != null)
		{
			if ((otherPlayer.getPlayerState() == PlayerState.ATTACKING) || (otherPlayer.getPlayerState() == PlayerState.STAND_UP))
			{
				if (!stateMachine.isInState(UserDrunkState.getInstance()) &&
				    !stateMachine.isInState(UserTripState.getInstance()) &&
				    !stateMachine.isInState(UserStandUpState.getInstance()))
				{
					isToBeDrunk = true;
					timeRegulatorForDrunk.reset();
					playerLetMeDrunk = otherPlayer;
				}
				else if (stateMachine.isInState(UserDrunkState.getInstance()))
				{
					if (GameController.isDebugLog)
						Debug.LogWarning("in drunk state");
				}
				else
				{
					if (GameController.isDebugLog)
						Debug.LogWarning("in trip state");
				}
			}
		}
	}

	/// <summary>
	/// Each registered tackler receives the same message from this player.
	/// </summary>
	public void sendMessageToTackles(MessageType type)
	{
		foreach (Player other in player.getAllTackles())
		{
			MessageDispatcher.sendMessage(player, other, type);
		}
	}

	/// <summary>
	/// The real angle is remapped piecewise and linearly: slope 1 below 10°, the skill slope up to
	/// 40°, a steeper slope that meets 60° at 60°, and unchanged from there. At level 0 (slope
	/// 0.5), yInMid = 25 and factorInMax = 1.75, so 30° maps to 20° and 50° maps to 42.5°. The
	/// random offset is added afterwards.
	/// </summary>
	public float getFixedRandomPassAngle(float realAngleFromStandard)
	{
		float fixedAngle = realAngleFromStandard;
		
		float minAngle = 10;//小于这个值随机有大点空间
		float midAngle = 40;
		float maxAngle = 60;
		
		
		
		float factorInMin = 1.0f;
		float factorInMid = 1.0f / 3.0f;
		factorInMid = passAngleMapFactorList[(int)UserCenter.getSkillUpgradeLevel(SkillType.PASS)];
		
		float yInMid = factorInMin * minAngle + factorInMid * (midAngle - minAngle);
		float factorInMax = (maxAngle - yInMid) / (maxAngle - midAngle);
		
		if (realAngleFromStandard < 10)
		{
			fixedAngle = factorInMin * realAngleFromStandard;
		}
		else if  (realAngleFromStandard < 40)
		{
			fixedAngle = factorInMid * (realAngleFromStandard - minAngle) + factorInMin * minAngle;
		}
		else if  (realAngleFromStandard < 60)
		{
			fixedAngle = factorInMax * (realAngleFromStandard - midAngle) + yInMid;
		}
		else
		{
			fixedAngle = realAngleFromStandard;
		}

		return getRandomOffsetAngle(fixedAngle);
	}

	public float getRandomOffsetAngle(float angle)
	{
		float passRandomOffsetAngle = passRandomOffsetAngleList[(int)UserCenter.getSkillUpgradeLevel(SkillType.PASS)];
		// The angle gets a uniform offset of up to ± the level's value, for example ±15° at level
		// 0.
		return angle + Random.Range(-passRandomOffsetAngle, passRandomOffsetAngle);
	}
	
	public override void update(float deltaTime)
	{
		if (GameController.isSampleProfiler)
			MonoInstance<SampleProfiler>.instance.setFunction("userRoleUpdate");

		if (GameData.isInTutorial)
		{
			if (MonoInstance<Tutorial>.instance.isSpeedUp)
			{
				isSpirit = true;
			}
			else
			{
				isSpirit = false;
			}
		}
		else
		{
			// Sprinting is on while the speed button is active or W is held. In the tutorial it
			// follows Tutorial.isSpeedUp instead.
			if (uiPlaying.btSpeedUp.state == ButtonState.Actived)
			{
				isSpirit = true;
			}
			else if (Input.GetKey(KeyCode.W))
			{
				isSpirit = true;
			}
			else
			{
				isSpirit =  false;
			}
		}

		stateMachine.update(deltaTime);

		
		
		// This runs after the state machine update, so a stumble armed by the trigger takes effect
		// about 0.2 s later, unless a trip cleared it first.
		if (isToBeDrunk)
		{
			if (timeRegulatorForDrunk.isReady(deltaTime))
			{
				isToBeDrunk = false;
				stateMachine.changeState(UserDrunkState.getInstance());
			}
		}
		
		if (GameController.isSampleProfiler)
			MonoInstance<SampleProfiler>.instance.setFunction();
	}

	/// <summary>
	/// Tripping and standing up report TRIP, which TackleRole.isCanAttack treats as not attackable.
	/// </summary>
	public override PlayerState getPlayerState()
	{
		if (isDash)
		{
			return PlayerState.ATTACKING;
		}

		if (stateMachine.isInState(UserDashState.getInstance()))
		{
			return PlayerState.STAND_UP;
		}

		if (stateMachine.isInState(UserTripState.getInstance()) || stateMachine.isInState(UserStandUpState.getInstance()))
		{
			return PlayerState.TRIP;
		}

		return PlayerState.MOVING;
	}

	/**
		当dashing状态主结束后，对方正好dashing，都快结束时候，player接触到了touch状态。定义为，我正在dash的时候，碰到别人dash摔倒。
		但是周围dash都不摔倒，时间最后dash的才摔倒
	 */ 
	public bool beTackling()
	{
		// Only a ball carrier can be tackled. It counts as tackled when any registered tackler is
		// currently dashing.
		if (!player.isOffensive())
			return false;
		
		Player[] tackles = player.getAllTackles();
		for (int i = 0; i < tackles.Length; ++i)
		{
			if (tackles[i].getPlayerState() == PlayerState.ATTACKING)
			{
				return true;
			}
		}
		
		return false; 
	}

	public bool canDash()
	{
		// The lane checked is 1 unit wide and 2 units long, straight ahead. Any opponent except
		// the holder, or any other teammate, inside it blocks the dash.
		Vector3 verticalForward = MathHelper.setY(transform.right, 0).normalized;
		Vector3 horizontalForward = MathHelper.setY(transform.forward, 0).normalized;
		
		Vector3[] vectors = new Vector3[4];
		vectors[0] = transform.position + verticalForward * 0.5f; 
		vectors[1] = transform.position - verticalForward * 0.5f;
		vectors[2] = transform.position + horizontalForward * 2 - verticalForward * 0.5f; 
		vectors[3] = transform.position + horizontalForward * 2 + verticalForward * 0.5f;
		
		Player holder = player.getBallHolder();
		
		foreach (Player other in player.getAllOpponents())
		{
			if (other != holder)
			if (MathHelper.isPosInRectangle(other.transform.position, vectors))
			{
				return false;
			}
		}
		
		foreach (Player other in player.team.players)
		{
			if (other != player)
			if (MathHelper.isPosInRectangle(other.transform.position, vectors))
			{
				return false;
			}
		}
		
		
		return true;
	}

	public bool isFarAwaryStadiumDefensive(Vector3 nextPos)
	{
		// A position inside the defensive rectangle is never too far.
		if (MathHelper.isInRect(boundryForDefensive, nextPos))
		{
			return false;
		}
		else
		{
			// The margins use the current position, not nextPos, and go negative once outside. For
			// example, at x = 26 and z = 0, distanceToX is −0.5 and distanceToZ is 57, so only
			// heading back along x (negative dot) returns false.
			float distanceToX = Mathf.Abs(boundryForDefensive.xMin) - Mathf.Abs(transform.position.x);
			float distanceToZ = Mathf.Abs(boundryForDefensive.yMin) - Mathf.Abs(transform.position.z);
			Vector3 f = MathHelper.vector2To3(direction);
			// Near a corner, where the two margins are within 1 of each other, the direction must
			// point back toward the centre on both axes.
			if (Mathf.Abs(distanceToX - distanceToZ) < 1)
			{
				//角落位置
				if (Vector3.Dot(f, new Vector3(transform.position.x, 0, 0)) < 0)
				{
					if (Vector3.Dot(f, new Vector3(0, 0, transform.position.z)) < 0)
					{
						return false;
					}
				}
			}
			else if (distanceToX < distanceToZ)
			{
				if (Vector3.Dot(f, new Vector3(transform.position.x, 0, 0)) < 0)
				{
					return false;
				}
			}
			else
			{
				if (Vector3.Dot(f, new Vector3(0, 0, transform.position.z)) < 0)
				{
					return false;
				}
			}
		}

		return true;
	}

}
