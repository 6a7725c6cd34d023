/*
 * Defines the states that drive the user-controlled role; each is a lazily created singleton
 * shared by every UserRole. GlobalUserState turns accelerometer or keyboard input into gravityY, a
 * steering value clamped to -1..1, and blends the run-turn animation. UserRunState turns the role
 * by gravityY, sets its speed and steers defenders toward their target. It switches to juke, spin
 * or dash on tutorial flags, button presses, keys or nearness to the ball holder, and outside the
 * tutorial it reports out-of-bounds and touchdowns. Juke and spin states stop the role, play one
 * animation and return to UserRunState when it ends.
 */
using UnityEngine;

public class GlobalUserState : State<UserRole>
{
    #region Singleton  
    private GlobalUserState()
    {
    }

    public static GlobalUserState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalUserState();
        }

        return instance;
    }

    private static GlobalUserState instance;
    #endregion

    #region public
    public override void update(UserRole owner, float deltaTime)
    {
        // The factor closes deltaTime * 5 of the gap each tick, e.g. from 1 toward 0 with
        // deltaTime 0.02 it becomes 0.9. The target is set after the lerp, so a change of isSpirit
        // only starts easing on the next tick.
        owner.factorGravityY = Mathf.Lerp(owner.factorGravityY, owner.targetGravityYFactor, deltaTime * 5f);
        // In spirit mode the Y input fed to the queue fades to zero, so tilt stops turning the
        // role.
        if (owner.isSpirit)
        {
            owner.targetGravityYFactor = 0;
        }
        else
        {
            owner.targetGravityYFactor = 1;
        }

        // On Android the scaled Y tilt feeds turning and the raw X tilt feeds the queue that
        // UserRunState uses for speed. On other platforms the negated Horizontal axis stands in
        // for Y tilt and the X average is forced to 0, which keeps UserRunState at normalSpeed.
        if (Application.platform == RuntimePlatform.Android)
        {
            owner.gravityYQueue.updateQueue(Input.acceleration.y * owner.factorGravityY);
            owner.gravityXQueue.updateQueue(Input.acceleration.x);
        }
        else
        {
            owner.gravityYQueue.updateQueue(-Input.GetAxis("Horizontal") * owner.factorGravityY);
            owner.gravityXQueue.avarageValue = 0;
        }
        // Dividing by 0.3 makes a queue average of 0.3 reach full steering: -0.15 gives 0.5, and
        // 0.45 gives -1.5, which is clamped to -1.
        owner.gravityY = -owner.gravityYQueue.avarageValue / 0.3f;
        owner.gravityY = Mathf.Clamp(owner.gravityY, -1f, 1f);
        // The turn blend applies only while the player cannot pass and one of the two run clips is
        // looping. The sign of gravityY picks the side and its size sets the weight.
        if (!owner.player.canPass())
        {
            if (owner.animationCtrl.currentLoopAnimName == "footballer_defender_run" || owner.animationCtrl.currentLoopAnimName == "footballer_ballcarrier_run")
            {
                owner.animationCtrl.blendRunTurn(owner.gravityY > 0, Mathf.Abs(owner.gravityY));
            }
        }
    }
    #endregion    
}


public class UserRunState : State<UserRole>
{
    /// <summary>
    /// These fields live on the singleton, so their values are shared by every UserRole in this
    /// state, not kept per role.
    /// </summary>
    bool hasEnterBackOfBallHolder = false;
    private float timeStartBackBallHolder;
    private float waitJukeTime = 0f;

    #region Singleton  
    private UserRunState()
    {
    }

    public static UserRunState getInstance()
    {
        if (instance == null)
        {
            instance = new UserRunState();
        }

        return instance;
    }

    private static UserRunState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // The heading starts from the current forward flattened to 2D, so the role keeps running
        // the way it faces. Resetting the flag lets the teammate alert in update fire again.
        owner.direction = MathHelper.vector3To2(owner.transform.forward).normalized;
        MonoInstance<CameraController>.instance.endSmoothFollow();
        hasEnterBackOfBallHolder = false;
        owner.uiPlaying.refreshButtonsState();
        owner.animationCtrl.blendRun();
    }

    public override void onMessage(UserRole owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_TACKLE_YOU)
        {
            float distance = Vector3.Distance(telegram.sender.transform.position, owner.transform.position);
            float speedHigh = 5.3f;
            float speedStop = 3.59f;
            waitJukeTime = (distance - 1.4f) / speedHigh - 0.6f / speedStop;
            waitJukeTime = 0.2f;
        }
    }

    public override void exit(UserRole owner)
    {
        // Undoes what enter and update changed: stops the shake, gives the camera back to smooth
        // follow and stops the tackle hint.
        MonoInstance<CameraController>.instance.isShake = false;
        MonoInstance<CameraController>.instance.startSmoothFollow();
        MonoInstance<OperationHint>.instance.stopHint(OperationHintType.TACKLE);
    }

    public override void update(UserRole owner, float deltaTime)
    {
        // In spirit mode the role runs at highSpeed with camera shake. Otherwise offset = 1 - |X
        // average|; below 0.3, speed scales linearly from minSpeed up to normalSpeed. For example,
        // an average of 0.85 gives offset 0.15 and a speed halfway between the two, while smaller
        // tilts keep normalSpeed.
        if (owner.isSpirit)
        {
            owner.speed = owner.highSpeed;
            MonoInstance<CameraController>.instance.isShake = true;
        }
        else
        {
            MonoInstance<CameraController>.instance.isShake = false;
            float offset = 1 - Mathf.Abs(owner.gravityXQueue.avarageValue);
            if (offset < 0.3f)
            {
                owner.speed = owner.minSpeed + (owner.normalSpeed - owner.minSpeed) * (offset / 0.3f);
            }
            else
            {
                owner.speed = owner.normalSpeed;
            }
        }

        // Above normalSpeed the high turn rate is used; otherwise there are separate rates for
        // defense and offense. Multiplying by gravityY (-1..1) and deltaTime gives this tick's
        // angle.
        float turnAngle = 0;
        if (owner.speed > owner.normalSpeed)
        {
            turnAngle = owner.gravityY * deltaTime * owner.TURN_ANGLE_ONE_SECOND_HIGH;
        }
        else
        {
            if (!owner.player.isOffensive())
            {
                turnAngle = owner.gravityY * deltaTime * owner.TURN_ANGLE_ONE_SECOND_NORMAL_DEFENSIVE;
            }
            else
            {
                turnAngle = owner.gravityY * deltaTime * owner.TURN_ANGLE_ONE_SECOND_NORMAL_OFFENSIVE;
            }
        }
        owner.direction = MathHelper.rotateDirection(owner.direction, turnAngle);
        // A defender whose target attacks BACK and is still ahead in z is pulled toward the target
        // only when it is under 8 units away and within 60 degrees of forward. The timer and the
        // flag keep resetting while the target stays ahead.
        if (!owner.player.isOffensive())
        {
            if (owner.target.getAttackDireciton() == AttackDirection.BACK)
            {
                if (owner.transform.position.z < owner.target.transform.position.z)
                {
                    if (Vector3.Distance(owner.target.transform.position, owner.transform.position) < 8f &&
                        Vector3.Angle(owner.transform.forward, owner.target.transform.position - owner.transform.position) < 60f)
                    {
                        Vector3 v3 = owner.target.transform.position - owner.transform.position;
                        owner.direction = Vector2.Lerp(owner.direction, MathHelper.vector3To2(v3).normalized, deltaTime * 1.5f);
                    }
                    timeStartBackBallHolder = Time.time;
                    hasEnterBackOfBallHolder = false;
                }
                else
                {
                    // On the first tick behind the target, every other teammate still ahead of it
                    // in z gets isLastOneTackle and MSG_GO_TACKLE. For 2 seconds after the target
                    // was last ahead, the role is steered back toward it.
                    if (!hasEnterBackOfBallHolder)
                    {
                        hasEnterBackOfBallHolder = true;
                        foreach (Player player in owner.player.team.players)
                        {
                            if (player != owner.player)
                            {
                                if (player.transform.position.z < owner.target.transform.position.z)
                                {
                                    player.isLastOneTackle = true;
                                    MessageDispatcher.sendMessage(owner.player, player, MessageType.MSG_GO_TACKLE);
                                }
                            }
                        }
                    }
                    if (Time.time - timeStartBackBallHolder < 2f)
                    {
                        Vector3 v3 = owner.target.transform.position - owner.transform.position;
                        owner.direction = Vector2.Lerp(owner.direction, MathHelper.vector3To2(v3).normalized, deltaTime * 2f);
                    }
                }
            }
            // The tackle hint starts once the target is within 12 units; exit stops it.
            if (!MonoInstance<OperationHint>.instance.isPlaying(OperationHintType.TACKLE) &&
                Vector3.Distance(owner.target.transform.position, owner.transform.position) < 12f)
            {
                MonoInstance<OperationHint>.instance.playerHint(OperationHintType.TACKLE);
            }
        }

        // A pending fix turns the heading toward the attack direction on offense, or toward the
        // target on defense. It lasts at most 2 seconds from fixDirectionStartTime and ends as
        // soon as the forward is within 5 degrees of that vector.
        if (owner.needFixDirecton)
        {
            Vector3 v3;
            if (owner.player.isOffensive())
            {
                v3 = owner.player.getAttackDirectionVector3();
            }
            else
            {
                v3 = owner.target.transform.position - owner.transform.position;
            }
            if (Time.time - owner.fixDirectionStartTime < 2f && Vector3.Angle(owner.transform.forward,v3) > 5f)
            {
                owner.direction = Vector2.Lerp(owner.direction, MathHelper.vector3To2(v3).normalized, deltaTime * 2f);
            }
            else
            {
                owner.needFixDirecton = false;
            }
        }

        // Vector3.Angle is unsigned (0 to 180), so headings toward negative x are mirrored: a
        // direction along -x gives 90, which becomes 270. That yaw is applied below while the
        // current z tilt is kept.
        float worldAngle = Vector3.Angle(Vector3.forward, (MathHelper.vector2To3(owner.direction)));
        if (Vector3.Dot(MathHelper.vector2To3(owner.direction), Vector3.right) < 0f)
        {
            worldAngle = 360f - worldAngle;
        }

        owner.transform.rotation = Quaternion.Euler(0f, worldAngle, owner.transform.eulerAngles.z);

        /***
         * to control tutorial step.
         * */
        if (GameData.isInTutorial)
        {
            // Flags are checked in the order juke left, juke right, spin left, spin right. Each is
            // cleared before the change, and the return allows at most one move per tick.
            if (MonoInstance<Tutorial>.instance.isJukeLeft)
            {
                MonoInstance<Tutorial>.instance.isJukeLeft = false;
                owner.stateMachine.changeState(UserJukeLeftState.getInstance());
                return;
            }

            if (MonoInstance<Tutorial>.instance.isJukeRight)
            {
                MonoInstance<Tutorial>.instance.isJukeRight = false;
                owner.stateMachine.changeState(UserJukeRightState.getInstance());
                return;
            }

            if (MonoInstance<Tutorial>.instance.isSpinLeft)
            {
                MonoInstance<Tutorial>.instance.isSpinLeft = false;
                owner.stateMachine.changeState(UserSpinLeftState.getInstance());
                return;
            }

            if (MonoInstance<Tutorial>.instance.isSpinRight)
            {
                MonoInstance<Tutorial>.instance.isSpinRight = false;
                owner.stateMachine.changeState(UserSpinRightState.getInstance());
                return;
            }
        }

        // The press is consumed even when canDash refuses, so a refused tackle press is dropped
        // rather than retried; isAutoDash false marks the dash as player-started.
        if (owner.uiPlaying.btTackle.isPress)
        {
            owner.uiPlaying.btTackle.isPress = false;
            if (owner.canDash())
            {
                owner.isAutoDash = false;
                owner.stateMachine.changeState(UserDashState.getInstance());
                return;
            }
        }

        // Buttons keep the same juke-before-spin, left-before-right order, and each press is
        // cleared before the change. Q and E below are keyboard shortcuts for the two jukes.
        if (owner.uiPlaying.btJukeLeft.isPress)
        {
            owner.uiPlaying.btJukeLeft.isPress = false;
            owner.stateMachine.changeState(UserJukeLeftState.getInstance());
            return;
        }

        if (owner.uiPlaying.btJukeRight.isPress)
        {
            owner.uiPlaying.btJukeRight.isPress = false;
            owner.stateMachine.changeState(UserJukeRightState.getInstance());
            return;
        }

        if (owner.uiPlaying.btSpinLeft.isPress)
        {
            owner.uiPlaying.btSpinLeft.isPress = false;
            owner.stateMachine.changeState(UserSpinLeftState.getInstance());
            return;
        }

        if (owner.uiPlaying.btSpinRight.isPress)
        {
            owner.uiPlaying.btSpinRight.isPress = false;
            owner.stateMachine.changeState(UserSpinRightState.getInstance());
            return;
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            owner.stateMachine.changeState(UserJukeLeftState.getInstance());
            return;
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            owner.stateMachine.changeState(UserJukeRightState.getInstance());
            return;
        }

        // A defender dashes on its own when the holder is not in TRIP and is close enough. That
        // means within 1.5 units if the defender is in front of the holder (positive dot with the
        // holder's forward), or within 1 unit otherwise. The holder must also lie within 60
        // degrees of the defender's forward.
        if (!owner.player.isOffensive())
        {
            Player ballHolder = owner.player.getBallHolder();
            if (ballHolder.getPlayerState() != PlayerState.TRIP)
            {
                bool canDash = false;
                if (Vector3.Dot(ballHolder.transform.forward, owner.transform.position - ballHolder.transform.position) > 0f)
                {
                    if (Vector3.Distance(owner.transform.position, ballHolder.transform.position + ballHolder.velocity * 0) < 1.5f)
                    {
                        canDash = true;
                    }
                }
                else
                {
                    if (Vector3.Distance(owner.transform.position, ballHolder.transform.position + ballHolder.velocity * 0) < 1f)
                    {
                        canDash = true;
                    }
                }

                if (canDash && Vector3.Angle(owner.transform.forward, ballHolder.transform.position - owner.transform.position) < 60f)
                {
                    owner.isAutoDash = true;
                    owner.stateMachine.changeState(UserDashState.getInstance());
                    return;
                }
            }
        }

        // Out-of-bounds and touchdown are each broadcast at most once, guarded by hasOutBoundry
        // and hasInEndZone. The touchdown test uses the ball's position, not the role's.
        if (!GameData.isInTutorial)
        {
            if (!owner.hasOutBoundry && !Stadium.getInstance().isInStadium(owner.transform.position) && owner.player.isOffensive())
            {
                owner.hasOutBoundry = true;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL, MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY);
                MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.BALL_HOLDER_OUT_BOUNDRY, owner.transform);
            }

            if (!owner.hasInEndZone && owner.isInEndZone(owner.player.ballTransform.position) && owner.player.isOffensive())
            {
                owner.hasInEndZone = true;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL, MessageType.MSG_TOUCH_DOWN);
            }

            // A defender whose position one tick of velocity ahead makes
            // isFarAwaryStadiumDefensive true is stopped for this tick.
            if (!owner.player.isOffensive() && owner.isFarAwaryStadiumDefensive(owner.transform.position + owner.player.velocity * deltaTime))
            {
                owner.speed = 0;
            }
        }
    }
    #endregion    
}

public class UserIdleState : State<UserRole>
{
    #region Singleton  
    private UserIdleState()
    {
    }

    public static UserIdleState getInstance()
    {
        if (instance == null)
        {
            instance = new UserIdleState();
        }

        return instance;
    }

    private static UserIdleState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        owner.animationCtrl.blendIdle();
        owner.speed = 0;
    }
    
    public override void update(UserRole owner, float deltaTime)
    {
        // Feeding zeros into the Y queue keeps pulling its average toward 0 while the role stands
        // still.
        owner.gravityYQueue.updateQueue(0f);
    }
    #endregion    
}

public class UserRobotState : State<UserRole>
{
    #region Singleton  
    private UserRobotState()
    {
    }

    public static UserRobotState getInstance()
    {
        if (instance == null)
        {
            instance = new UserRobotState();
        }

        return instance;
    }

    private static UserRobotState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // The role runs at a fixed speed of 5 with camera smooth follow switched off. Update never
        // steers; it only waits for the tutorial's isTackle flag.
        owner.direction = MathHelper.vector3To2(owner.transform.forward).normalized;
        owner.animationCtrl.blendRun();
        owner.speed = 5;
        MonoInstance<CameraController>.instance.endSmoothFollow();
        MonoInstance<CameraController>.instance.isSmoothFollow = false;
        MonoInstance<CameraController>.instance.isChangSmoothToFalse = false;
    }

    public override void update(UserRole owner, float deltaTime)
    {
        if (MonoInstance<Tutorial>.instance.isTackle)
        {
            // Clearing the flag first means one tackle request starts exactly one player-started
            // dash.
            MonoInstance<Tutorial>.instance.isTackle = false;
            owner.isAutoDash = false;
            owner.stateMachine.changeState(UserDashState.getInstance());
        }
    }
    #endregion    
}

public class UserJukeLeftState : State<UserRole>
{
    #region Singleton  
    private UserJukeLeftState()
    {
    }

    public static UserJukeLeftState getInstance()
    {
        if (instance == null)
        {
            instance = new UserJukeLeftState();
        }

        return instance;
    }

    private static UserJukeLeftState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // If a defender's spot one unit to the left makes isFarAwaryStadiumDefensive true, the
        // role returns to running instead. Otherwise it stops, plays the juke with its sound and
        // tells its tacklers the juke has started.
        if (!owner.player.isOffensive() && owner.isFarAwaryStadiumDefensive(owner.transform.position - owner.transform.right))
        {
            owner.stateMachine.changeState(UserRunState.getInstance());
            return;
        }
        owner.animationCtrl.jukeLeft();
        owner.speed = 0;
        MonoInstance<AudioController>.instance.playSound(AudioName.JUKE);
        owner.sendMessageToTackles(MessageType.MSG_START_JUKE);
    }

    public override void exit(UserRole owner)
    {
        // Restores the role after the animation moved it; this runs on every exit from this state.
        owner.animationCtrl.recoverFromAnimationMove();
    }

    public override void update(UserRole owner, float deltaTime)
    {
        // The juke ends when its animation stops. If beTackling() is true at that moment, the
        // team's perfect count rises and the juke event fires, telling it whether this is a quick
        // game.
        if (!owner.animationCtrl.isPlaying())
        {
            if (owner.beTackling())
            {
                owner.player.team.perfectCount++;
                EventManager.onJuke(GameController.gameMode == GameMode.QUICK_GAME);
            }
            owner.stateMachine.changeState(UserRunState.getInstance());
        }
    }
    #endregion    
}

public class UserJukeRightState : State<UserRole>
{
    #region Singleton  
    private UserJukeRightState()
    {
    }

    public static UserJukeRightState getInstance()
    {
        if (instance == null)
        {
            instance = new UserJukeRightState();
        }

        return instance;
    }

    private static UserJukeRightState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // Mirror of the left juke, checking the spot one unit to the right.
        if (!owner.player.isOffensive() && owner.isFarAwaryStadiumDefensive(owner.transform.position + owner.transform.right))
        {
            owner.stateMachine.changeState(UserRunState.getInstance());
            return;
        }
        owner.animationCtrl.jukeRight();
        owner.speed = 0;
        MonoInstance<AudioController>.instance.playSound(AudioName.JUKE);
        owner.sendMessageToTackles(MessageType.MSG_START_JUKE);
    }

    public override void exit(UserRole owner)
    {
        owner.animationCtrl.recoverFromAnimationMove();
    }

    public override void update(UserRole owner, float deltaTime)
    {
        if (!owner.animationCtrl.isPlaying())
        {
            if (owner.beTackling())
            {
                owner.player.team.perfectCount++;
                EventManager.onJuke(GameController.gameMode == GameMode.QUICK_GAME);
            }
            owner.stateMachine.changeState(UserRunState.getInstance());
        }
    }
    #endregion    
}


public class UserSpinLeftState : State<UserRole>
{
    #region Singleton  
    private UserSpinLeftState()
    {
    }

    public static UserSpinLeftState getInstance()
    {
        if (instance == null)
        {
            instance = new UserSpinLeftState();
        }

        return instance;
    }

    private static UserSpinLeftState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // Checks the spot one unit left and one ahead. Unlike the jukes, it sends no start message
        // to tacklers and reuses the juke sound.
        if (!owner.player.isOffensive() && owner.isFarAwaryStadiumDefensive(owner.transform.position - owner.transform.right + owner.transform.forward))
        {
            owner.stateMachine.changeState(UserRunState.getInstance());
            return;
        }
        owner.animationCtrl.spinLeft();
        owner.speed = 0;
        MonoInstance<AudioController>.instance.playSound(AudioName.JUKE);
    }

    public override void exit(UserRole owner)
    {
        owner.animationCtrl.recoverFromAnimationMove();
    }

    public override void update(UserRole owner, float deltaTime)
    {
        if (!owner.animationCtrl.isPlaying())
        {
            // A spin that ends while beTackling() is true also shows the perfect-spin tip before
            // the spin event.
            if (owner.beTackling())
            {
                owner.player.team.perfectCount++;
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_SPIN);
                EventManager.onSpin(GameController.gameMode == GameMode.QUICK_GAME);
            }
            owner.stateMachine.changeState(UserRunState.getInstance());
        }
    }
    #endregion    
}

public class UserSpinRightState : State<UserRole>
{
    #region Singleton  
    private UserSpinRightState()
    {
    }

    public static UserSpinRightState getInstance()
    {
        if (instance == null)
        {
            instance = new UserSpinRightState();
        }

        return instance;
    }

    private static UserSpinRightState instance;
    #endregion

    #region public
    public override void enter(UserRole owner)
    {
        // Mirror of the left spin, checking one unit right and one ahead.
        if (!owner.player.isOffensive() && owner.isFarAwaryStadiumDefensive(owner.transform.position + owner.transform.right + owner.transform.forward))
        {
            owner.stateMachine.changeState(UserRunState.getInstance());
            return;
        }
        owner.animationCtrl.spinRight();
        owner.speed = 0;
        MonoInstance<AudioController>.instance.playSound(AudioName.JUKE);
    }

    public override void exit(UserRole owner)
    {
        owner.animationCtrl.recoverFromAnimationMove();
    }

    public override void update(UserRole owner, float deltaTime)
    {
        // Ends like the left spin: perfect count, tip and event when tackled, then back to
        // running.
        if (!owner.animationCtrl.isPlaying())
        {
            if (owner.beTackling())
            {
                owner.player.team.perfectCount++;
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_SPIN);
                EventManager.onSpin(GameController.gameMode == GameMode.QUICK_GAME);
            }
            owner.stateMachine.changeState(UserRunState.getInstance());
        }
    }
    #endregion
}
