/*
 * Pass receiver states. The turn state plays a run-stop and faces the landing point. The run state
 * paces the player to reach that point just as the receive animation must start, and the ball
 * state plays the catch. owner.timeLeftBallFly drives the timing: the run state hands over when it
 * drops below receiveAnimTime, and the ball is taken once it goes below zero. After a successful
 * catch the player becomes ball holder and takes a USER or QB role unless the down has ended, or
 * TOUCH_DOWN_HAPPY when caught in the end zone.
 */
using UnityEngine;

public class GlobalReceiveState : State<ReceiveRole>
{
    static GlobalReceiveState instance = null;
    private GlobalReceiveState()
    {
    }

    public static GlobalReceiveState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalReceiveState();
        }

        return instance;
    }

    public override void update(ReceiveRole owner, float deltaTime)
    {
    }
}

public class ReceiveTurnState : State<ReceiveRole>
{
    static ReceiveTurnState instance = null;
    private ReceiveTurnState()
    {
    }

    public static ReceiveTurnState getInstance()
    {
        if (instance == null)
        {
            instance = new ReceiveTurnState();
        }

        return instance;
    }

    public override void enter(ReceiveRole owner)
    {
        // The player stops in place and faces the destination; the run starts only once the
        // run-stop animation reports finished.
        owner.animationCtrl.runStop(false);
        owner.speed = 0;
        owner.animationCtrl.blendIdle();
        owner.direction = (MathHelper.vector3To2(owner.destination - owner.transform.position)).normalized;
    }

    public override void update(ReceiveRole owner, float deltaTime)
    {
        if (!owner.animationCtrl.isRunStopPlaying())
        {
            owner.stateMachine.changeState(ReceiveRunToBallState.getInstance());
        }
        owner.smoothFaceCurrentDirection(Time.deltaTime * 10);
    }
}

public class ReceiveRunToBallState : State<ReceiveRole>
{
    static ReceiveRunToBallState instance = null;
    private ReceiveRunToBallState()
    {
    }

    public static ReceiveRunToBallState getInstance()
    {
        if (instance == null)
        {
            instance = new ReceiveRunToBallState();
        }

        return instance;
    }

    public override void enter(ReceiveRole owner)
    {
        owner.startPos = owner.transform.position;
        owner.direction = (MathHelper.vector3To2(owner.destination - owner.transform.position)).normalized;
        // Speed is set so the player arrives just as the receive animation must start: distance
        // 12, timeLeftBallFly 3 and receiveAnimTime 1 give 12 / 2 = 6. A gap of zero or less gives
        // an infinite or negative speed, and only the two overrides below can replace it.
        owner.speed = Vector3.Distance(owner.destination, owner.transform.position)
            /(owner.timeLeftBallFly - owner.receiveAnimTime);

        // velocity stay in a range of speed
        if (owner.speed < 3 && owner.player.receiveDistanceType == ReceiveDistanceType.FAR)
        {
            // The minimum of 3 applies only to FAR receivers.
            owner.speed = 3;
        }

        // In the tutorial (guide) the player always runs at full speed.
        if (GameData.isInTutorial)
        {
            owner.speed = owner.player.maxSpeed;
        }

        // Both blocks run, and the second block's blend is the last one asked for. In effect 3.5
        // and up runs, 2.5 to under 3.5 slow-runs, and below 2.5 walks. At exactly 3.5 the first
        // block picks slow run, then the second picks run.
        if (owner.speed <= 3.5f)
        {

            owner.animationCtrl.blendSlowRun();
        }
        else
        {
            owner.animationCtrl.blendRun();
        }

        if (owner.speed >= 3.5f)
        {
            owner.animationCtrl.blendRun();
        }
        else if (owner.speed >= 2.5f)
        {
            owner.animationCtrl.blendSlowRun();
        }
        else
        {
            owner.animationCtrl.blendWalk();
        }
    }

    /// <summary>
    /// when player is runing up to ball
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="deltaTime"></param>
    public override void update(ReceiveRole owner, float deltaTime)
    {

        if (!owner.hasArriveDestination)
        {
            owner.smoothFaceCurrentDirection(Time.deltaTime * 10);

            // Arrival is tested between startPos and destination. On arrival the position snaps
            // exactly onto the destination and speed drops to zero, so ReceiveBallState finds the
            // player in place.
            if (owner.isArriveDestination(owner.startPos, owner.destination))
            {
                owner.speed = 0;
                owner.transform.position = owner.destination;
                owner.hasArriveDestination = true;
                owner.animationCtrl.blendIdle();
            }
        }
        else
        {
            //guild the direction
            if (GameData.isInTutorial)
            {
                // play the direction when run animation
                Vector3 playDirection = owner.player.getAttackDirectionVector3();
                // play forward animation
                if (owner.animationCtrl.isPlayMoveAnim())
                {
                    // While a move animation plays, rotation goes through
                    // animationCtrl.positionFanstener, lerped toward the flat attack direction by
                    // deltaTime each frame.
                    Quaternion qauternion = Quaternion.LookRotation(new Vector3(playDirection.x, 0, playDirection.z));
                    owner.animationCtrl.positionFanstener.rotation
                        = Quaternion.Lerp(owner.animationCtrl.positionFanstener.rotation, qauternion, deltaTime);
                }
                else
                {
                    // stop using fanstener animation for rotation
                    owner.smoothFaceDirection(playDirection, deltaTime * 5);
                }
            }
        }

        // This is checked whether or not the player has arrived, so a late runner still starts the
        // catch on time, wherever it stands.
        if (owner.timeLeftBallFly < owner.receiveAnimTime)
        {
            owner.stateMachine.changeState(ReceiveBallState.getInstance());
        }
    }
}

/// <summary>
/// state in which the player plays the receive animation
/// </summary>
public class ReceiveBallState : State<ReceiveRole>
{
    /// <summary>
    /// Upper limit in seconds on waiting for the catch animation; the state also moves on as soon
    /// as the animation stops.
    /// </summary>
    const float animTime = 3;
    static ReceiveBallState instance = null;
    private ReceiveBallState()
    {
    }

    public static ReceiveBallState getInstance()
    {
        if (instance == null)
        {
            instance = new ReceiveBallState();
        }

        return instance;
    }

    public override void enter(ReceiveRole owner)
    {
        // Debug-only checks that the player is within 1 unit of the destination and within 10
        // degrees of its direction; they log and change nothing.
        if (Vector3.Distance(owner.destination, owner.transform.position) > 1f && GameController.isDebugLog)
        {
            Debug.LogWarning("distance error");
        }
        if (Vector3.Angle(MathHelper.vector2To3(owner.direction), owner.transform.forward) > 10 && GameController.isDebugLog)
        {
            Debug.LogWarning("direction error");
        }
            owner.animationCtrl.receive(owner.currentReceiveType);
        owner.animationCtrl.blendIdle();
        owner.speed = 0;
        MonoInstance<BallState>.instance.notFallGround();

        owner.animTimeFlag = 0;
    }

    public override void update(ReceiveRole owner, float deltaTime)
    {
        // The ball is taken once, only after the flight time runs out and only when the catch
        // succeeds; hasReceivedBall stops later frames from repeating it.
        if ( owner.timeLeftBallFly < 0 && owner.receiveResult && owner.hasReceivedBall == false)
        {
            owner.hasReceivedBall = true;
            owner.swapBallWhenReceive();

            if (!GameData.isInTutorial && owner.player.team.isUserTeam)
            {
                // Outside the tutorial the user's team gets a tip: perfect when hasTurn is false,
                // also counted in perfectCount, and great otherwise.
                if (owner.hasTurn == false)
                {
                    MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_PASS);
                    owner.player.team.perfectCount += 1;
                }
                else
                {
                    MonoInstance<ToolTips>.instance.showTip(TipType.IMG_GREAT_PASS);
                }
            }
            owner.player.enableCollider();
            // A catch counts as a touchdown only outside the tutorial, for the
            // offence, with the ball in the end zone; return skips the rest of this update.
            if (!GameData.isInTutorial && owner.player.isOffensive() && owner.player.team.stadium.isInEndZone(owner.player.team.getEndZone(), owner.player.ballTransform.position))
            {
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL, MessageType.MSG_TOUCH_DOWN);
                owner.player.changeRole(RoleType.TOUCH_DOWN_HAPPY);
                return;
            }

        }

        // if not playing animation or over time, change state after playing
        if (owner.animationCtrl.isPlaying() == false || owner.animTimeFlag > animTime)
        {
            // A failed catch does nothing here. A successful one makes the player ball holder and
            // sends MSG_RECEIVED_BALL to stadium, opponents and both teams, the same for either
            // team. The role changes only if the down has not ended: USER for the user's team, QB
            // for the other.
            if (owner.receiveResult)
            {
                owner.player.setAsBallHolder();
                if (owner.player.team.isUserTeam)
                {
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_RECEIVED_BALL);
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_OPPONENTS, MessageType.MSG_RECEIVED_BALL);
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.BOTH_TEAMS, MessageType.MSG_RECEIVED_BALL);
                    if (!Stadium.getInstance().isEndDown())
                    {
                        owner.player.changeRole(RoleType.USER);
                    }
                }
                else
                {
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_RECEIVED_BALL);
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_OPPONENTS, MessageType.MSG_RECEIVED_BALL);
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.BOTH_TEAMS, MessageType.MSG_RECEIVED_BALL);
                    if (!Stadium.getInstance().isEndDown())
                    {
                        owner.player.changeRole(RoleType.QB);
                    }
                }
            }
        }
        owner.animTimeFlag += deltaTime;
    }
}
