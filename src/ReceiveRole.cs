/*
 * Moves a player to catch a ball in flight. On entry it picks one of nine catch animations and
 * predicts where and when the ball reaches that animation's catch height. It sets a destination
 * offset from that landing point by the animation's reach, and redirects the role's target player
 * into a decoy or passing-show role. It then runs a turn or run-to-ball state, and qualifying
 * collisions end in the trip role.
 */
using UnityEngine;

public class ReceiveRole : BaseRole
{
    /* static */
    public const int RECEIVE_COUNT = 9;
    /* public var */
    public float receiveHeight = 2.544394f;
    /// <summary>
    /// receiveHeight, receiveAnimTime and receiveAnimHorizontalOffset are overwritten from the
    /// lists whenever a type is tried or forced.
    /// </summary>
    public float receiveAnimTime = 0.533f;
    public Vector2 receiveAnimHorizontalOffset = new Vector2(0.084935f, 0.3162384f);
    /// <summary>
    /// Index into receiveAnimOffsetList and receiveAnimTimeList, whose entries line up by type; -1
    /// means no type fits.
    /// </summary>
    public int currentReceiveType;

    public const float nearReceiveStandardHeight = 1.5f;
    public const float nearReceiveStandardOffset = 0.5f;

    public const float farReceiveStandardHeight = 1f;
    public const float farReceiveStandardOffset = 3f;
    public const float receiveStandardAnimTime = 0.533333353f;

    public StateMachine<ReceiveRole> stateMachine;

    public Vector3 destination;
    public Vector3 startPos;

    public float timeLeftBallFly;

    public bool hasReceivedBall = false;
    public bool hasArriveDestination = false;
    public bool receiveResult;
    public bool hasTurn;

    public float animTimeFlag;

    /* private var */
    public static Vector3[] receiveAnimOffsetList = new Vector3[]
    {
        new Vector3(0.078f, 2.522f, 0.317f), //1.1
        new Vector3(0.098f, 1.561f, 0.622f), //2.1
        new Vector3(0.045f, 0.873f, 0.152f), //3.1
        new Vector3(0.072f, 0.557f, 0.62f),  //4.1
        new Vector3(0.026f, 0.711f, 0.878f), //5.1
        new Vector3(0.197f, 1.790f, 2.25f),  //2.3
        new Vector3(0.103f, 0.573f, 2.614f), //4.3
        new Vector3(0.011f, 1.070f, 3.247f), //5.3
        new Vector3(0.102f, 0.224f, 3.283f)  //6.3
    };

    /* 动作时间 */
    public static float[] receiveAnimTimeList = new float[]
    {
        0.566666663f,
        0.466666669f,
        0.733333349f,
        0.766666651f,
        0.533333361f,
        0.533333361f,
        0.533333361f,
        0.533333361f,
        0.533333361f
    };

    public static float turnTime = 0.5f;

    public Regulator timeRegulator = new Regulator(1.0f);

    /* public function */
    public override void start(Player owner)
    {
        base.start(owner);
        ReceiveTypeList.init();
        this.stateMachine = new StateMachine<ReceiveRole>(this);
    }

    public override void enter(Player owner)
    {
        base.enter(owner);
        player.runPath = null;

        if(Stadium.getInstance().gameStep == GameStep.KICK_OFF)
        {
            // At kickoff, type 1 is re-enabled before the random choice; kickoff then forces type
            // 1 anyway, whatever was chosen.
            player.canReceiveList[1] = true;
        }

        currentReceiveType =  getReceiveType();

        //目的地的位置
        Vector3 ballPosition = player.getBall().position;
        Vector3 ballVelocity = player.getBall().velocity;
        if(Stadium.getInstance().gameStep == GameStep.KICK_OFF)
        {
            currentReceiveType = 1;
            receiveHeight = receiveAnimOffsetList[currentReceiveType].y;
            receiveAnimTime = receiveAnimTimeList[currentReceiveType];
            receiveAnimHorizontalOffset = MathHelper.vector3To2(receiveAnimOffsetList[currentReceiveType]);

            timeLeftBallFly = MathHelper.getBallFlyTime(ballVelocity.y, ballPosition.y, receiveHeight);

            MonoInstance<CameraController>.instance.changeTarget(player);

            BallState.instance.notFallGround();
        }

        // When no type fits, the player becomes a passing-show player watching the ball, and the
        // rest of entry is skipped.
        if(currentReceiveType == -1)
        {
            player.passingShowType = PassingShowType.LOOK_BALL;
            player.changeRole(RoleType.PASSING_SHOW);
            if(GameController.isDebugLog)
                Debug.LogError("don't recevie!!!!!!!!!!!");
            return;
        }

        if(GameData.isInTutorial)
        {
            currentReceiveType = 5;
            receiveHeight = receiveAnimOffsetList[currentReceiveType].y;
            receiveAnimTime = receiveAnimTimeList[currentReceiveType];
            receiveAnimHorizontalOffset = MathHelper.vector3To2(receiveAnimOffsetList[currentReceiveType]);
            timeLeftBallFly = MathHelper.getBallFlyTime(ballVelocity.y, ballPosition.y, receiveHeight);
            BallState.instance.notFallGround();
        }

    	destination = getDestination(ballPosition, ballVelocity, timeLeftBallFly);
        if(GameController.isDebugLog){
            Debug.LogWarning("currentReceiveType:" + currentReceiveType);
            DebugHelper.logVector3(destination);
        }
    	
    	receiveResult = true;

        hasReceivedBall = false;
        hasArriveDestination = false;
        player.disableCollider();
        player.setAsBallHolder();

    	setTargetRole();

        // A destination more than 90 degrees from the facing needs a turn first, recorded in
        // hasTurn.
        if(Vector3.Angle(transform.forward, destination - transform.position) > 90)
        {
            hasTurn = true;
            stateMachine.initState(ReceiveTurnState.getInstance());
        }
        else
        {
            hasTurn = false;
            stateMachine.initState(ReceiveRunToBallState.getInstance());
        }
        
    }

    public override void exit ()
	{
        player.enableCollider();
	}

    public override void update(float deltaTime)
    {
    	stateMachine.update(deltaTime);
    	// Decremented after the state update, so states see the time left at the start of the
    	// frame.
    	timeLeftBallFly -= deltaTime;
    }

    private void setTargetRole()
    {
		// Outside kickoff, an offensive receiver warns the opposing zone defender of its
		// destination.
		if(Stadium.getInstance().gameStep != GameStep.KICK_OFF)
		{
			if(player.isOffensive() && player.team.opponent.zoneDefender != null)
			{
				MessageDispatcher.sendMessage(player, player.team.opponent.zoneDefender, MessageType.MSG_WILL_RECEIVE_BALL, destination);
			}
			// A target under 6 units away fakes a catch on a coin flip; otherwise it becomes a
			// passing show that follows the receiver or runs slowly to the ball, with even odds,
			// and PassingShowRole reads passingShowType on entry.
			if(target != null)
			{
				if(MathHelper.isProbabilityTrue(0.5f) && Vector3.Distance(target.transform.position, transform.position) < 6)
				{
					target.changeRole(RoleType.FAKE_RECEIVE);
				}
				else
				{
					if(MathHelper.isProbabilityTrue(0.5f))
					{
						target.passingShowType = PassingShowType.FOLLOW_RECEIVER;
					}else{
						target.passingShowType = PassingShowType.SLOW_RUN_TO_BALL;
					}
					target.changeRole(RoleType.PASSING_SHOW);
				}
			}
		}
    }

    private int getReceiveType()
    {
        bool hasGetReceiveType = false;
        int result = 0;
        Vector3 ballPosition = player.getBall().position;
        Vector3 ballVelocity = player.getBall().velocity;
        // Retries until a type fits or none remain: each try draws a random enabled index, and a
        // type whose reach exceeds the distance to the predicted landing point is disabled in
        // player.canReceiveList so it is not drawn again.
        while(hasGetReceiveType != true && result != -1)
        {
        	result = MathHelper.getRandomIndexByTrue(player.canReceiveList);
        	if(result != -1)
        	{
        		receiveHeight = receiveAnimOffsetList[result].y;
        		receiveAnimTime = receiveAnimTimeList[result];
        		receiveAnimHorizontalOffset = MathHelper.vector3To2(receiveAnimOffsetList[result]);
        		
        		timeLeftBallFly = MathHelper.getBallFlyTime(ballVelocity.y, ballPosition.y, receiveHeight);
        		Vector3 receivePosition = MathHelper.setY(ballPosition + ballVelocity * timeLeftBallFly, 0);
        		// The type fits when the landing point is at least the animation's reach away:
        		// with a reach of 0.5, a landing 0.3 units off is rejected and one 2 units off is
        		// accepted.
        		if(Vector3.Distance(receivePosition, transform.position) >= receiveAnimHorizontalOffset.magnitude)
        		{
        			hasGetReceiveType = true;
        		}else
        		{
        			player.canReceiveList[result] = false;
        		}
        	}
        }

        // On success, the receive fields and timeLeftBallFly are left holding the chosen type's
        // values, which enter then uses.
        return result;
    }

    // the real destination
    public Vector3 getDestination(Vector3 ballPos, Vector3 ballVelocity, float ballFlyTime)
    {
        Vector3 destination;

        // The landing point assumes the ball keeps its current velocity over the flight time, and
        // is flattened to the ground.
        Vector3 receivePos = MathHelper.setY(ballPos + ballVelocity * ballFlyTime, 0);

    	Quaternion rotate;

    	// At kickoff the catch faces opposite the attack direction; otherwise it faces from the
    	// player toward the landing point.
    	if(Stadium.getInstance().gameStep == GameStep.KICK_OFF)
    	{
    		rotate = Quaternion.LookRotation(-player.getAttackDirectionVector3());
    	}
    	else
    	{
    		rotate = Quaternion.LookRotation(receivePos - transform.position);
    	}
        // Subtracting the rotated reach places the player so that the animation's offset ends at
        // the landing point.
        destination = receivePos - rotate * MathHelper.vector2To3(receiveAnimHorizontalOffset);

    	// Hands the landing point and flight time to the team; PassingShowRole.enter takes its
    	// destination and fly time from team fields.
    	player.team.setBallFlyInfo(receivePos, ballFlyTime);

        return destination;
    }

    public override void onCollisionEnter(Collision collision)
    {
        if(!player.isOffensive())
            return;
		Collider other = collision.collider;
		if(other.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER) && other.gameObject.layer != LayerGetter.getLayer(MyLayer.PLAYER_OUT_SIDE))
		{
			if(GameController.isDebugLog)
				Debug.LogWarning("isn't player touch me");
			return;
		}
		Player other_player = other.GetComponent<ColliderEvent>().player;
		if(other_player == null && GameController.isDebugLog)
		{
			Debug.LogError("other player is null");
		}
		if(other_player != null)
		{
			bool isHit = false;
			// Attacking players always knock the receiver down, standing-up players only when the
			// average contact height is above 0.58; for example, contacts at 0.5 and 0.8 average
			// 0.65 and count.
			if(other_player.getPlayerState() == PlayerState.ATTACKING)
			{
				isHit = true;
			}
			else if(other_player.getPlayerState() == PlayerState.STAND_UP)
			{
				float averageCollideHeight = 0f;
				float totalHeight = 0f;
				foreach(ContactPoint contact in collision.contacts)
				{
					totalHeight += contact.point.y;
				}
				averageCollideHeight = totalHeight / collision.contacts.Length;
				if(GameController.isDebugLog)
					Debug.LogWarning("averageCollideHeight:" + averageCollideHeight);
				if(averageCollideHeight > 0.58f)
				{
					isHit = true;
				}
			}
			if(isHit)
			{
				if(other_player.animationCtrl.dashType == DashType.HOLD)
				{
					other_player.animationCtrl.dashHoldOver();
				}
				target = other_player;
				player.disableCollider();
				other_player.disableCollider();
				player.changeRole(RoleType.TRIP);
			}
		}
    }
}
