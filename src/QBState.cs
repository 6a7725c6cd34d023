/*
 * Quarterback states for a State<QBRole> state machine. The prepare state waits for a receiver's
 * pass request, a tackle or a 4.5 second timeout, then hands off to the pass state. The pass state
 * throws once after a short windup and switches the player's role to WAIT. A tackle runs through
 * the trip state to stand-up, which picks a happy or sad role from the touchdown flag the trip
 * state set. The two juke states hold speed at zero while their animation plays, then return to
 * QBRunState. Each state is one lazily created instance, so its fields are shared by every QBRole
 * and keep what the last enter set.
 */
using UnityEngine;

public class QBPassPrepareState : State<QBRole>
{
    float startTime;
    static QBPassPrepareState instance = null;
    private QBPassPrepareState()
    {
    }

    public static QBPassPrepareState getInstance()
    {
        if (instance == null)
        {
            instance = new QBPassPrepareState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        owner.animationCtrl.blendIdle();
        startTime = Time.time;
    }

    public override void onMessage(QBRole owner, Telegram telegram)
    {
        // A tackle forces the throw at once with no chosen target, so QBPassState.enter falls back
        // to a random receiver.
        if (telegram.message == MessageType.MSG_TACKLE_YOU)
        {
            owner.wantedPassTo = null;
            owner.stateMachine.changeState(QBPassState.getInstance());
            return;
        }

        if (telegram.message == MessageType.MSG_PASS_TO_ME)
        {
            // The receiver who asked becomes the wanted target that QBPassState.enter keeps.
            owner.wantedPassTo = telegram.sender;
            owner.stateMachine.changeState(QBPassState.getInstance());
            return;
        }
    }

    public override void update(QBRole owner, float deltaTime)
    {
        // If no request comes within 4.5 seconds of enter, the quarterback throws to a random
        // receiver, the same fallback a tackle uses.
        if (Time.time - startTime > 4.5f)
        {
            owner.wantedPassTo = null;
            owner.stateMachine.changeState(QBPassState.getInstance());
        }
    }
}

public class QBTripState : State<QBRole>
{
    static QBTripState instance = null;
    private QBTripState()
    {
    }
    /// <summary>
    /// Guards update so the camera, the state change and the broadcasts happen once per trip.
    /// </summary>
    public bool hasTripOver = false;
    /// <summary>
    /// Reset in enter, so each trip waits a full regulator period before its outcome is settled.
    /// </summary>
    public Regulator timeRegulator = new Regulator(1);

    public static QBTripState getInstance()
    {
        if (instance == null)
        {
            instance = new QBTripState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        owner.speed = 0f;
        owner.animationCtrl.trip(owner.target);
        MonoInstance<AudioController>.instance.playSound(AudioName.TRIP);
        timeRegulator.reset();
        hasTripOver = false;
    }

    public override void update(QBRole owner, float deltaTime)
    {
        if (!hasTripOver && timeRegulator.isReady(deltaTime))
        {
            hasTripOver = true;

            // A coin flip picks the left or the right end camera; both are aimed at owner.target.
            if (MathHelper.isProbabilityTrue(0.5f))
            {
                MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_LEFT, owner.target.transform);
            }
            else
            {
                MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_RIGHT, owner.target.transform);
            }

            // Cleared before the state change so QBStandUpState sees false unless the branch below
            // sets it. QBStandUpState reads it only in update, not in enter.
            owner.isTouchDown = false;
            owner.stateMachine.changeState(QBStandUpState.getInstance());

            // A touchdown needs hasInEndZone still false, the ball inside the end zone and the
            // offence; every other trip is announced as a tackle to players, teams and stadium.
            if (!owner.hasInEndZone && owner.isInEndZone(owner.player.ballTransform.position) && owner.player.isOffensive())
            {
                owner.isTouchDown = true;
                owner.hasInEndZone = true;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL, MessageType.MSG_TOUCH_DOWN);
            }
            else
            {
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_TACKLED);
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.BOTH_TEAMS, MessageType.MSG_TACKLED);
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_TACKLED);
            }
        }
    }
}

public class QBStandUpState : State<QBRole>
{
    static QBStandUpState instance = null;
    private QBStandUpState()
    {
    }

    public static QBStandUpState getInstance()
    {
        if (instance == null)
        {
            instance = new QBStandUpState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        owner.animationCtrl.standUp();
        owner.animationCtrl.blendIdle();
    }

    public override void update(QBRole owner, float deltaTime)
    {
        // Waits for the stand-up animation to end, then leaves the QB role; isTouchDown as set by
        // QBTripState picks a happy or a sad role.
        if (!owner.animationCtrl.isPlaying())
        {
            if (owner.isTouchDown)
            {
                owner.player.changeRole(RoleType.TOUCH_DOWN_HAPPY);
            }
            else
            {
                owner.player.changeRole(RoleType.SAD);
            }
        }
    }
}

public class QBJukeLeftState : State<QBRole>
{
    static QBJukeLeftState instance = null;
    private QBJukeLeftState()
    {
    }

    public static QBJukeLeftState getInstance()
    {
        if (instance == null)
        {
            instance = new QBJukeLeftState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        owner.animationCtrl.jukeLeft();
        // Speed stays at zero, and isInMoveAnimation stays set, for as long as the juke animation
        // runs.
        owner.speed = 0;
        owner.player.isInMoveAnimation = true;
    }

    public override void exit(QBRole owner)
    {
        // exit undoes both changes made in enter, so they are reverted however the state is left,
        // not only when the animation ends.
        owner.animationCtrl.recoverFromAnimationMove();
        owner.player.isInMoveAnimation = false;
    }

    public override void update(QBRole owner, float deltaTime)
    {
        if (!owner.animationCtrl.isPlaying())
        {
            owner.stateMachine.changeState(QBRunState.getInstance());
        }
    }
}

public class QBJukeRightState : State<QBRole>
{
    static QBJukeRightState instance = null;
    private QBJukeRightState()
    {
    }

    public static QBJukeRightState getInstance()
    {
        if (instance == null)
        {
            instance = new QBJukeRightState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        // Same flow as QBJukeLeftState, using the right-hand juke animation.
        owner.animationCtrl.jukeRight();
        owner.speed = 0;
        owner.player.isInMoveAnimation = true;
    }

    public override void exit(QBRole owner)
    {
        owner.animationCtrl.recoverFromAnimationMove();
        owner.player.isInMoveAnimation = false;
    }

    public override void update(QBRole owner, float deltaTime)
    {
        if (!owner.animationCtrl.isPlaying())
        {
            owner.stateMachine.changeState(QBRunState.getInstance());
        }
    }
}

/// <summary>
/// Throws after a short windup delay, aiming at the requested or a random receiver with random angle and distance
/// error.
/// </summary>
public class QBPassState : State<QBRole>
{
    static QBPassState instance = null;
    private QBPassState()
    {
    }

    /// <summary>
    /// Windup before release is 7/30 s, about 0.233 s, counted by passTimeFlag from enter.
    /// </summary>
    static float throwTimeDelay = 7f / 30f;
    float passTimeFlag;
    /// <summary>
    /// Stops update from throwing more than once per enter.
    /// </summary>
    bool hasThrowOut;
    /// <summary>
    /// Set in enter and read at release; if enter finds no receiver, it keeps the last value it
    /// had.
    /// </summary>
    Vector3 throwDirection = Vector3.forward;
    /// <summary>
    /// Recomputed in enter from the clamped distance; it stays 8 until the first aimed pass.
    /// </summary>
    public float throwSpeed = 8;
    
    public static QBPassState getInstance()
    {
        if (instance == null)
        {
            instance = new QBPassState();
        }

        return instance;
    }

    public override void enter(QBRole owner)
    {
        // With no requested target, one is picked uniformly from the team's ballReceivers. The int
        // overload of Random.Range excludes its upper bound, so any index from 0 to Count-1 can
        // come up.
        if (owner.wantedPassTo == null)
        {
            owner.wantedPassTo = owner.player.team.ballReceivers[UnityEngine.Random.Range(0, owner.player.team.ballReceivers.Count)];
        }
        owner.animationCtrl.pass();

        if (owner.wantedPassTo != null)
        {
            // Aim error: the direction to the receiver goes through MathHelper.rotateDirection
            // with a random angle within plus or minus o_pass_QBPassDirectionOffset.
            Vector3 targetDirection = owner.wantedPassTo.transform.position - owner.transform.position;

            float maxDirectionOffsetAngle = owner.player.getParameter().o_pass_QBPassDirectionOffset;
            float randomOffsetAngle = UnityEngine.Random.Range(-maxDirectionOffsetAngle, maxDirectionOffsetAngle);
            throwDirection = MathHelper.rotateDirection(targetDirection, -randomOffsetAngle);
            // Distance error: a random value between range.x and range.y is added to the true
            // distance to the receiver.
            Vector2 range = owner.player.getParameter().o_pass_QBPassDistanceOffset;
            float distance = Vector3.Distance(owner.transform.position, owner.wantedPassTo.transform.position);
            float maxPassDistance = owner.player.getParameter().o_pass_QBMaxPassDistance;
            // The field bounds the pass: if the ray along throwDirection meets the boundary closer
            // than o_pass_QBMaxPassDistance, that ray length becomes the cap.
            Vector3 hitPos = getHitBoundryPos(owner.transform.position, throwDirection, Stadium.getInstance().boundry);
            float rayLength = Vector3.Distance(owner.transform.position, hitPos);
            if (rayLength < maxPassDistance)
            {
                maxPassDistance = rayLength;
            }
            distance = distance + UnityEngine.Random.Range(range.x, range.y);
            // Example: the receiver is 18 away and the error is +3, giving 21. A cap of 30 leaves
            // 21, a boundary cap of 15 gives 15, and any result below 5 becomes 5.
            distance = Mathf.Clamp(distance, 5, maxPassDistance);

            // throwBall launches at v across and 0.707 v up, so the ball lands sqrt(2) v^2 / g away;
            // the expression reduces to sqrt(d*g/sqrt(2)), so d = 20, g = 9.81 gives about 11.8.
            throwSpeed = Mathf.Sqrt(distance * distance * -Physics.gravity.y / (distance *Mathf.Sqrt(2)/2* 2));
        }
        // Reset on every enter because the instance is shared, so update counts the windup from
        // zero.
        hasThrowOut = false;
        passTimeFlag = 0;
    }

    /// <summary>
    /// Finds where a ray from startPos meets the boundary rectangle; the x test measures from
    /// startPos to the side lines.
    /// </summary>
    public Vector3 getHitBoundryPos(Vector3 startPos,Vector3 direction,Rect boundry)
    {
        // Both starting values are overwritten by the branches below. posX lands on the side line
        // the ray heads for and posZ on the end line; each uses the gap along its axis divided by
        // the cosine of the ray's angle to that axis.
        Vector3 posX = Vector3.right * 1000;
        Vector3 posZ = Vector3.forward * 1000;
        if (direction.x > 0)
        {
            // 与x轴正方向的夹角
            float angle = Vector3.Angle(direction, Vector3.right);
            // Example: start at x 0, a unit direction at 45 degrees and xMax 10 give a distance of
            // 10 / 0.707, about 14.1, so posX is (10, 0, 10).
            float distance = (boundry.xMax - startPos.x) / Mathf.Cos(angle * Mathf.Deg2Rad);
            posX = startPos + direction * distance;
        }
        else
        {
            //with x nagative
            float angle = Vector3.Angle(direction, -Vector3.right);
            float distance = (startPos.x - boundry.xMin) / Mathf.Cos(angle * Mathf.Deg2Rad);
            posX = startPos + direction * distance;
        }

        if (direction.z > 0)
        {
            //with z positive
            float angle = Vector3.Angle(direction, Vector3.forward);
            float distance = (boundry.yMax - startPos.z) / Mathf.Cos(angle* Mathf.Deg2Rad);
            posZ = startPos + direction * distance;
        }
        else
        {
            //with z nagative
            float angle = Vector3.Angle(direction, -Vector3.forward);
            // The gap to yMin is written as startPos.z minus yMin, which is positive while the
            // start lies inside the rectangle.
            float distance = (-boundry.yMin + startPos.z)/ Mathf.Cos(angle * Mathf.Deg2Rad);
            posZ = startPos + direction * distance;
        }

        // posX is kept only if its z lies within yMin..yMax, meaning the ray hits the side line
        // first; otherwise the end line comes first. A ray along z has a cosine near zero above
        // and a huge distance, so posX falls outside the range and posZ is returned.
        if (posX.z <= boundry.yMax && posX.z >= boundry.yMin)
        {
            return posX;
        }
        else
        {
            return posZ;
        }

    }

    public override void exit(QBRole owner)
    {

    }

    public override void update(QBRole owner, float deltaTime)
    {
        // After the windup, swapBallWhenThrow runs before throwBall. The player then becomes a
        // WAIT role, and the team and all players are told of the pass.
        if (!hasThrowOut && passTimeFlag > throwTimeDelay)
        {
            owner.swapBallWhenThrow();
            owner.throwBall(throwDirection, throwSpeed);
            hasThrowOut = true;
            owner.player.changeRole(RoleType.WAIT);
            owner.player.team.onPass();
            MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_PASS_BALL);
        }

        // The counter grows after the check, so the release comes on the first update in which
        // earlier frames add up to more than 7/30 s.
        passTimeFlag += deltaTime;
    }
}
