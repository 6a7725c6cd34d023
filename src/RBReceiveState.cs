/*
 * Running back hand-off states. The ready state waits for MSG_START_GAME. The go-to state runs
 * toward the snap receiver's hand-off point and moves on after 16/30 s or on MSG_RB_RECEIVE_BALL.
 * The receive state moves the visible ball onto this player after 16/60 s and turns the camera to
 * follow. When the receive animation ends, the player gets a USER role on the user's team or a QB
 * role otherwise. Each state is a single shared instance, so fields such as startPos and
 * hasReceive belong to the state, not to one player.
 */
using UnityEngine;

public class GlobalRBReceiveState : State<RBReceiveRole>
{
    static GlobalRBReceiveState instance = null;
    private GlobalRBReceiveState()
    {
    }

    public static GlobalRBReceiveState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalRBReceiveState();
        }

        return instance;
    }

    public override void update(RBReceiveRole owner, float deltaTime)
    {
    }
}

/// <summary>
/// 准备状态
/// </summary>
public class RBReceiveReadyState : State<RBReceiveRole>
{
    static RBReceiveReadyState instance = null;
    private RBReceiveReadyState()
    {
    }

    public static RBReceiveReadyState getInstance()
    {
        if (instance == null)
        {
            instance = new RBReceiveReadyState();
        }

        return instance;
    }

    public override void enter(RBReceiveRole owner)
    {
        // The idle pose comes from the player's readyIdleType; after that the state only listens
        // for MSG_START_GAME.
        owner.animationCtrl.blendIdle(owner.player.readyIdleType);
    }

    public override void onMessage(RBReceiveRole owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_START_GAME)
        {
            owner.stateMachine.changeState(RBReceiveGoToQBState.getInstance());
            return;
        }
    }

    public override void update(RBReceiveRole owner, float deltaTime)
    {
    }
}

public class RBReceiveGoToQBState : State<RBReceiveRole>
{
    static RBReceiveGoToQBState instance = null;
    private RBReceiveGoToQBState()
    {
    }
    /// <summary>
    /// 拿到起点位置
    /// </summary>
    Vector3 startPos;

    /// <summary>
    /// 16/30 s, about 0.533 s: the run toward the hand-off point ends then even if no message
    /// arrives.
    /// </summary>
    float snapReceiverGoBackTime = 16f / 30f;

    public static RBReceiveGoToQBState getInstance()
    {
        if (instance == null)
        {
            instance = new RBReceiveGoToQBState();
        }

        return instance;
    }

    public override void enter(RBReceiveRole owner)
    {
        // Point and facing are copied from the snap receiver's current role. If that role is not a
        // SnapReceiveRole, the as cast gives null and both keep their previous values.
        SnapReceiveRole snap = owner.player.team.snapReceiver.currentRole as SnapReceiveRole;
        if (snap == null)
        {
            if (GameController.isDebugLog)
            {
                Debug.LogWarning("no snap receiver");
            }
        }
        else
        {
            owner.receivePos = snap.receivePos;
            owner.receiveDirection = snap.receiveDirection;
        }
        startPos = owner.transform.position;
        // Flat heading toward receivePos; if receivePos equals the start, normalized gives a zero
        // vector.
        owner.direction = MathHelper.vector3To2(owner.receivePos - startPos).normalized;
        owner.speed = 4;
        owner.animationCtrl.blendRun();
        owner.timeRegulator.setTimePeriod(snapReceiverGoBackTime);
        owner.timeRegulator.reset();
    }

    public override void onMessage(RBReceiveRole owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_RB_RECEIVE_BALL)
        {
            owner.stateMachine.changeState(RBRecieveState.getInstance());
            return;
        }
    }

    public override void update(RBReceiveRole owner, float deltaTime)
    {

        owner.smoothFaceCurrentDirection(deltaTime * 10f);

        // Whichever comes first, this timer or MSG_RB_RECEIVE_BALL, moves the player on to the
        // receive state.
        if (owner.timeRegulator.isReady(deltaTime))
        {
            owner.stateMachine.changeState(RBRecieveState.getInstance()); 
        }
    }
}

public class RBRecieveState : State<RBReceiveRole>
{
    static RBRecieveState instance = null;
    private RBRecieveState()
    {
    }
    /// <summary>
    /// The ball changes hands 16/60 s, about 0.267 s, after enter. The state ends when the
    /// animation stops or after 34/60 + 0.5 s, about 1.067 s.
    /// </summary>
    static float timeReceive = 16f / 60f;
    const float timeReceiveAnimOver = 34f / 60f;
    bool hasReceive;
    Vector3 nextPathPoint;

    public static RBRecieveState getInstance()
    {
        if (instance == null)
        {
            instance = new RBRecieveState();
        }

        return instance;
    }

    public override void enter(RBReceiveRole owner)
    {
        hasReceive = false;
        owner.animationCtrl.RBReceive();
        owner.receiveTimeFlag = 0;
    }

    public override void update(RBReceiveRole owner, float deltaTime)
    {
        if (hasReceive == false)
        {
            // Only one ball renderer shows at a time: this player's is enabled as the snap
            // receiver's is hidden, and the opponents are told of the new holder.
            if (owner.receiveTimeFlag > timeReceive)
            {
                ((Renderer)owner.player.ballRender).enabled = true;
                ((Renderer)owner.player.team.snapReceiver.ballRender).enabled = false;
                hasReceive = true;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_OPPONENTS, MessageType.MSG_CHANGE_BALL_HOLDER);
                MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
                MonoInstance<CameraController>.instance.isSmoothRotation_Snap = true;
                // After the hand-off the player turns toward its next path point, not toward the
                // hand-off direction.
                nextPathPoint = owner.player.getNextPathPoint();
                owner.direction = MathHelper.vector3To2(nextPathPoint - owner.transform.position).normalized;
            }
        }
        else
        {
            owner.smoothFaceCurrentDirection(deltaTime * 5f);

            if (owner.animationCtrl.isPlaying() == false || owner.receiveTimeFlag > timeReceiveAnimOver + 0.5f)
            {

                // The user's team gets player control and the other team a QB role. Either way
                // hasRBReceiveBall is set and smooth snap rotation is turned off.
                if (owner.player.team.isUserTeam)
                {
                    owner.player.changeRole(RoleType.USER);
                }
                else
                {
                    owner.player.changeRole(RoleType.QB);
                }
                owner.player.team.hasRBReceiveBall = true;
                MonoInstance<CameraController>.instance.isSmoothRotation_Snap = false;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_RB_RECEIVED_BALL);
                // In the tutorial the stadium is told of the received ball as well.
                if (GameData.isInTutorial)
                {
                    MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_RB_RECEIVED_BALL);
                }
            }
        }
        // The counter grows after the checks, so each threshold is compared with time built up
        // before this frame.
        owner.receiveTimeFlag += deltaTime;
    }
}
