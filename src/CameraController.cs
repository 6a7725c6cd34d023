  /*
   * Positions the main camera rig every LateUpdate according to a CameraState chosen through
   * setState. In FOLLOW_PLAYER the rig sits distance behind and height above the target and turns
   * to the target's yaw, with a pitch eased toward targetEulerAngle_X. The child camera slides
   * sideways from averaged device tilt shaped by inputCurve. FOLLOW_BALL and
   * BALL_OUT_BOUNDRY_SMOOTH_STOP leave rig movement to the CameraFlyFollow component, LOOK_BALL
   * hovers behind the ball, and FULL_VIEW parks at the scrimmage line. setState stamps
   * timeStateStart, which the timed states read to move themselves on, and openEndCamera and
   * closeEndCamera swap this rig for a separate animated end camera.
   */
  using UnityEngine;

public class CameraController : MonoInstance<CameraController> 
{
    /// <summary>
    /// Local z the child camera eases toward while isShake is on; without shaking the goal is 0.
    /// </summary>
    private const float HIGH_SPEED_OFFSET_Z = 0.6f;
    /// <summary>
    /// Ceiling that limitXspeed climbs back to after being zeroed; it caps how fast the child
    /// camera moves sideways, in units per second.
    /// </summary>
    private const float MAX_LIMIT_X_SPEED = 6f;
    /// <summary>
    /// Pitch in degrees set as the target by setKickEulerAngleX; it is reached gradually because
    /// LateUpdate eases eulerAngle_X toward the target.
    /// </summary>
    private const float kickEulerAngle_X = 8;
    /// <summary>
    /// Framing that changeTarget uses for a target that cannot pass; normalHeight is also the rig
    /// height in FULL_VIEW.
    /// </summary>
    private const float normalDistance = 2.4f;
    private const float normalHeight = 2f;

    /// <summary>
    /// Closer framing that changeTarget uses when the target can pass, or in the tutorial on a pass
    /// play.
    /// </summary>
    private const float userPassDistance = 1f;
    private const float userPassHeight = 2f;

    public Transform target;
    public Player targetPlayer;
    public Transform childCamera;
    public Animation animCamera;
    public float targetOffsetX = 0f;
    /// <summary>
    /// Switched between 0 and HIGH_SPEED_OFFSET_Z by isShake, and eased toward by the child
    /// camera's local z.
    /// </summary>
    private float targetOffsetZ = 0f;
    /// <summary>
    /// Pitch captured in Awake; reset and resetEulerAngleX return the target pitch to it.
    /// </summary>
    private float originEulerAngle_X;
    public float targetEulerAngle_X;
    /// <summary>
    /// Current pitch, eased each FOLLOW_PLAYER frame toward targetEulerAngle_X and written into the
    /// rig rotation.
    /// </summary>
    public float eulerAngle_X;
    /// <summary>
    /// changeTarget overwrites distance and height on every target switch, so these inspector
    /// values hold only until its first call.
    /// </summary>
    public float distance = 2.462f;
    public float height = 2.033164f;
    public bool isShake;
    public bool isUpdate = true;
    public bool isSmoothFollow = true;
    /// <summary>
    /// One-shot flag set by endSmoothFollow: on the next FOLLOW_PLAYER frame the rig snaps to its
    /// goal while the child camera keeps its world position, then the flag clears.
    /// </summary>
    public bool isChangSmoothToFalse;
    public bool isSmoothRotation;
    public bool isSmoothRotation_Snap;
    public CameraFlyFollow camearFlyFollow;
    public AnimationCurve inputCurve;
    private AnimationState animShakeQuick;
    private AnimationState animShakeSlow;
    public bool isAutoSetToFollowPlayer = false;
    /// <summary>
    /// Set on entering LOOK_BALL; the FOLLOW_PLAYER branch then eases rotation and position at rate
    /// 5 until one second after its own setState, and clears it.
    /// </summary>
    public bool isSmoothCloseToTarget = false; 

    public GameObject ojEndCamera;
    public Animation animEndCamera;

    public Vector3 fullViewLocalPos = new Vector3(0, 2, -24);
    public Vector3 fullViewLocalRotate = new Vector3(15, 0, 0);
    public Regulator timeRegulator = new Regulator(1);

    /// <summary>
    /// Indexed by (int)EndCameraType in openEndCamera, so the entries must stay in the enum's
    /// order, one per value.
    /// </summary>
    private string[] endAnimNameList = new string[]
    {
        "happy_01_camera",
        "happy_02_camera",
        "happy_02_camera",
        "RIGHT_camera",
        "LEFT_camera",
        "LEFT_camera"
    };

    /// <summary>
    /// Time.time of the last setState; FOLLOW_PLAYER, FOLLOW_BALL and PASS_USER_DEFENSIVE_FULLVIEW
    /// measure elapsed time from it.
    /// </summary>
    private float timeStateStart;
    public Transform setFromationTransform;
    public CameraState state = CameraState.FOLLOW_PLAYER;

    /// <summary>
    /// Side bias added to the sideways goal: +offsetMid or -offsetMid depending on which way the
    /// device tilts.
    /// </summary>
    public float currentOffsetMid = 0;
    public float offsetMid = 0.4f;
    /// <summary>
    /// Tilt factor of the previous frame; a sign change against the current factor resets the
    /// sideways speed.
    /// </summary>
    private float preGravityY;
    /// <summary>
    /// Rolling window of the last eight tilt samples; its average smooths accelerometer noise
    /// before it drives the sideways offset.
    /// </summary>
    private FloatQueue gravityYQueue = new FloatQueue(8);

    /// <summary>
    /// Scale of the sideways offset: lowered to 0.1 and 0.2 while shaking, restored to 0.4 and 1.2
    /// otherwise.
    /// </summary>
    private float MAX_OFFSET_MID = 0.4f;
    private float MAX_OFFSET = 1.2f;
    /// <summary>
    /// Current cap on sideways speed; zeroed when the tilt flips side and eased back toward
    /// MAX_LIMIT_X_SPEED.
    /// </summary>
    private float limitXspeed = 4;
    /// <summary>
    /// Height above the ball in LOOK_BALL, lowered by 0.5 per second while it is above 0.5.
    /// </summary>
    private float h = 1f;

    void Awake()
    {
        // base.Awake runs first; the shake clips loop so that Blend weights can switch them on and
        // off without restarting them.
        base.Awake();
        animCamera.wrapMode = WrapMode.Loop;
        // The starting pitch is saved before any state changes it, so reset can restore it.
        originEulerAngle_X = transform.rotation.eulerAngles.x;
        eulerAngle_X = originEulerAngle_X; 
        targetEulerAngle_X = originEulerAngle_X;
    }

    /// <summary>
    /// Returns the rig to plain smooth following: fly follow off, shake off, animation stopped, its
    /// leftover local rotation cleared, and the pitch restored at once rather than eased.
    /// </summary>
    public void reset()
    {
        camearFlyFollow.enabled = false;
        isShake = false;
        isSmoothFollow = true;
        isSmoothRotation = false;
        isSmoothRotation_Snap = false;
        animCamera.Stop();
        animCamera.transform.localRotation = Quaternion.identity;
        eulerAngle_X = originEulerAngle_X;
        targetEulerAngle_X = originEulerAngle_X;
    }

    public void setCameraAtFormationView()
    {
        transform.position = setFromationTransform.position;
        transform.rotation = setFromationTransform.rotation;
    }

    public void setKickEulerAngleX()
    {
        targetEulerAngle_X = kickEulerAngle_X;
    }

    public void resetEulerAngleX()
    {
        targetEulerAngle_X = originEulerAngle_X;
    }

    public void startSmoothFollow()
    {
        isSmoothFollow = true;
    }

    /// <summary>
    /// Also raises isChangSmoothToFalse so the switch to hard following moves the rig without
    /// jumping the view.
    /// </summary>
    public void endSmoothFollow()
    {
        isSmoothFollow = false;
        isChangSmoothToFalse = true;
    }

    /// <summary>
    /// Stamps the start time, turns fly follow off for every state except the two ball-chasing
    /// ones, then applies the entry effects; re-entering a state reruns its entry and restarts its
    /// timer.
    /// </summary>
    public void setState(CameraState newState)
    {
        timeStateStart = Time.time;
        state = newState;
        if(state != CameraState.FOLLOW_BALL && state != CameraState.BALL_OUT_BOUNDRY_SMOOTH_STOP)
        {
			camearFlyFollow.enabled = false;
        }
        switch (state)
        {
            case CameraState.FOLLOW_PLAYER:
                break;
            case CameraState.FOLLOW_BALL:
                // The chase starts with posDamping 5, which CameraFlyFollow lowers to 1 after half
                // a second. isAutoSetToFollowPlayer is cleared here, so the timed switch to
                // LOOK_BALL fires only if it is set after entry.
                camearFlyFollow.enabled = true;
                camearFlyFollow.isSmoothLookat = false;
                isAutoSetToFollowPlayer = false;
                timeRegulator.reset();
                camearFlyFollow.posDamping = 5;

                // Stopping the shake clip and clearing its local rotation keeps leftover shake out
                // of the chase view.
                animCamera.Stop();
                animCamera.transform.localRotation = Quaternion.identity;
                break;
            case CameraState.FULL_VIEW:
                // Yaw is 0 or 180 depending on the blue team's attack direction; the rig goes to x
                // 0, height normalHeight, z at the scrimmage line, and the child camera takes the
                // full-view offset, by default (0, 2, -24) pitched 15 degrees.
                if ((int)Stadium.getInstance().blueTeam.attackDirection == (int)AttackDirection.BACK)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, 0);
                }
                transform.position = new Vector3(0, normalHeight, Stadium.getInstance().scrimmageLine);
                childCamera.transform.localPosition = fullViewLocalPos;
                childCamera.transform.localEulerAngles = fullViewLocalRotate;
                break;
            case CameraState.BALL_OUT_BOUNDRY_SMOOTH_STOP:
                // Fly follow stays enabled in this state; only its look-at is smoothed, so the
                // view settles as the ball stops.
                camearFlyFollow.isSmoothLookat = true;
                break; 
            case CameraState.LOOK_BALL:
                // This flag is consumed by the FOLLOW_PLAYER branch after a later switch, not by
                // LOOK_BALL itself.
                isSmoothCloseToTarget = true;
                break;
        }
    } 

    /// <summary>
    /// Hides this rig and shows the end camera at the target. Celebration and out-of-bounds clips
    /// face the target's yaw; tackle clips use the world orientation.
    /// </summary>
    public void openEndCamera(EndCameraType type, Transform _target)
    {
        gameObject.SetActiveRecursively(false);
        ojEndCamera.SetActiveRecursively(true);
        ojEndCamera.transform.position = _target.position;
        switch (type)
        {
            case EndCameraType.TOUCH_DOWN_HAPPY1:
            case EndCameraType.TOUCH_DOWN_HAPPY2:
            case EndCameraType.TOUCH_DOWN_HAPPY3:
            case EndCameraType.BALL_HOLDER_OUT_BOUNDRY:
                ojEndCamera.transform.eulerAngles = new Vector3(0, _target.eulerAngles.y, 0);
                break;
            case EndCameraType.TACKLE_RIGHT:
            case EndCameraType.TACKLE_LEFT:
                ojEndCamera.transform.rotation = Quaternion.identity;
                break;
        }
        animEndCamera.Play(endAnimNameList[(int)type]);
    }

    public void closeEndCamera()
    {
        gameObject.SetActiveRecursively(true);
        ojEndCamera.SetActiveRecursively(false);
    }

    /// <summary>
    /// In the tutorial the framing follows the offensive play type; otherwise it follows
    /// player.canPass. Example: a passer gets distance 1 and height 2, any other player 2.4 and 2.
    /// </summary>
    public void changeTarget(Player player)
    {
        this.targetPlayer = player;
        target = player.transform;
        if (GameData.isInTutorial)
        {
            if (Stadium.getInstance().offensiveType == OffensiveType.PASS)
            {
                this.distance = userPassDistance;
                this.height = userPassHeight;
            }
            else
            {
                this.distance = normalDistance;
                this.height = normalHeight;
            }
            return;
        }

        if (player.canPass())
        {
            this.distance = userPassDistance;
            this.height = userPassHeight;
        }
        else
        {
            this.distance = normalDistance;
            this.height = normalHeight;
        }
    }

    /// <summary>
    /// Instant form of the FOLLOW_PLAYER placement, position only. Example: a target at (10, 0, 5)
    /// facing +z, with distance 2.4 and height 2, puts the rig at (10, 2, 2.6).
    /// </summary>
    public void forceToTargePlayer()
    {
        var camPos = new Vector3(target.position.x, height, target.position.z) - target.forward * distance;

 
        transform.position = camPos;
    }
 
    /// <summary>
    /// LateUpdate runs after all Update calls, so the target has finished moving this frame.
    /// Nothing happens without a target or while isUpdate is off; isUpdate also pauses
    /// CameraFlyFollow.follow.
    /// </summary>
    void LateUpdate()
    {
        if (!isUpdate) return;
        if (target == null) return;
        switch (state)
        {
            case CameraState.FOLLOW_PLAYER:
                // Fast shake replaces slow shake, and the z offset goal and sideways range change
                // with it; without shaking, the slow shake plays only while the target's speed is
                // above 2.
                if (isShake)
                {
                    animCamera.Blend("shake", 1);
                    animCamera.Blend("shake_slow", 0);
                    targetOffsetZ = HIGH_SPEED_OFFSET_Z;
                    MAX_OFFSET_MID = 0.1f;
                    MAX_OFFSET = 0.2f;
                }
                else
                {
                    targetOffsetZ = 0;
                    animCamera.Blend("shake", 0);
                    if (targetPlayer.speed > 2)
                    {
                        animCamera.Blend("shake_slow", 1);
                    }
                    else
                    {
                        animCamera.Blend("shake_slow", 0);
                    }
                    MAX_OFFSET_MID = 0.4f;
                    MAX_OFFSET = 1.2f;
                }

                // Lerp by deltaTime*2 is exponential easing: at 60 fps each frame closes about 3%
                // of the remaining gap.
                eulerAngle_X = Mathf.Lerp(eulerAngle_X, targetEulerAngle_X, Time.deltaTime * 2);

                // height is an absolute world y, not an offset above the target.
                var camPos = new Vector3(target.position.x, height, target.position.z) - target.forward * distance;
                 
                if (isSmoothCloseToTarget)
                {
                    if (Time.time - timeStateStart > 1)
                    { 
                        isSmoothCloseToTarget = false;
                    } 
                    var angleX = Mathf.LerpAngle(transform.eulerAngles.x, eulerAngle_X, Time.deltaTime * 5);
                    transform.eulerAngles = new Vector3(angleX, target.eulerAngles.y, 0); 
                    transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 5); 
                  
                }
                else
                {
                    // The snap variant turns at rate 8 and the plain smooth one at 5; with neither
                    // set, the yaw locks to the target. Pitch always comes from eulerAngle_X.
                    if (isSmoothRotation_Snap)
                    {
                        var angleY = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, Time.deltaTime * 8);
                        transform.rotation = Quaternion.Euler(new Vector3(eulerAngle_X, angleY, 0));
                    }
                    else if (isSmoothRotation)
                    {
                        var angleY = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, Time.deltaTime * 5);
                        transform.rotation = Quaternion.Euler(new Vector3(eulerAngle_X, angleY, 0));
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(eulerAngle_X, target.eulerAngles.y, 0));
                    } 
                    if (isSmoothFollow)
                    { 
                        transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 2);
                    }
                    else if (isChangSmoothToFalse)
                    {
                        isChangSmoothToFalse = false;
                        // Saving and restoring the child's world position moves the rig without
                        // moving the view.
                        Vector3 temp = childCamera.position;
                        transform.position = camPos;
                        childCamera.position = temp;
                    }
                    else
                    {
                        transform.position = camPos;
                    }
                }

                // Keys A and D push extra samples of 1 and -1 to simulate tilt; each held key adds
                // a second sample per frame.
                gravityYQueue.updateQueue(Input.acceleration.y);

                if (Input.GetKey(KeyCode.A))
                {
                    gravityYQueue.updateQueue(1);
                }

                if (Input.GetKey(KeyCode.D))
                {
                    gravityYQueue.updateQueue(-1);
                }
                // An average of 0.3 maps to full deflection: an average of -0.15 gives factor 0.5,
                // and -0.3 or beyond clamps to 1.
                var factor = -gravityYQueue.avarageValue / 0.3f;
                factor = Mathf.Clamp(factor, -1, 1);

                // Inside the dead zone of ±0.05 the bias stays at +offsetMid.
                currentOffsetMid = this.offsetMid;
                if (factor > 0.05)
                {
                    currentOffsetMid = this.offsetMid;
                }
                else if (factor < -0.05)
                {
                    currentOffsetMid = -this.offsetMid;
                }

                // Example: a curve value of 0.5 with MAX_OFFSET 1.2 and offsetMid 0.4 gives a
                // sideways goal of 1.0.
                targetOffsetX = inputCurve.Evaluate(factor) * MAX_OFFSET + currentOffsetMid;

                float offsetX = childCamera.localPosition.x;
                float offsetZ = childCamera.localPosition.z;
                float offsetY = childCamera.localPosition.y;

                limitXspeed = Mathf.Lerp(limitXspeed, MAX_LIMIT_X_SPEED, Time.deltaTime * 10f);
                offsetMid = Mathf.Lerp(offsetMid, MAX_OFFSET_MID, Time.deltaTime * 10f);
                // When the tilt crosses to the other side, the speed cap and the bias drop to
                // zero, so the camera starts across slowly; both climb back at rate 10.
                if (preGravityY * factor < 0)
                {
                    limitXspeed = 0;
                    offsetMid = 0;
                }
                preGravityY = factor;




                // While the controlling team can pass, the sideways goal is fixed at 0.5 and the
                // tilt is ignored.
                if (Stadium.getInstance().currentCtrlTeam.canPass)
                {
                    targetOffsetX = 0.5f;
                }

                // The eased step is clamped to limitXspeed*deltaTime: with a cap of 6 at 60 fps,
                // at most 0.1 per frame.
                float xstep = Mathf.Lerp(offsetX, targetOffsetX, Time.deltaTime * 2.0f) - offsetX;

                xstep = Mathf.Clamp(xstep, -Time.deltaTime * limitXspeed, Time.deltaTime * limitXspeed);
                offsetX += xstep;

 

                // The child's height and pitch drift back to 0, undoing offsets left by other
                // states such as FULL_VIEW.
                offsetY = Mathf.Lerp(offsetY, 0.0f, Time.deltaTime * 5);

                offsetZ = Mathf.Lerp(offsetZ, targetOffsetZ, Time.deltaTime * 2);
                childCamera.localPosition = new Vector3(offsetX, offsetY, offsetZ);

                var angleChildX = Mathf.LerpAngle(childCamera.localRotation.eulerAngles.x, 0, Time.deltaTime * 5);
                childCamera.localRotation = Quaternion.Euler(new Vector3(angleChildX, childCamera.localRotation.eulerAngles.y, 0));
                
                break;
            case CameraState.FOLLOW_BALL:

                // Switch to LOOK_BALL 1.3 seconds into the chase when the flag is set.
                if (isAutoSetToFollowPlayer && Time.time - timeStateStart > 1.3f)
                { 
                   setState(CameraState.LOOK_BALL);
                    
                    
                }


                // The child camera eases back to the rig origin at rate deltaTime, slower than the
                // other easing here.
                float fix_x = Mathf.Lerp(childCamera.localPosition.x, 0f, Time.deltaTime);
                float fix_y = Mathf.Lerp(childCamera.localPosition.y, 0f, Time.deltaTime);
                float fix_z = Mathf.Lerp(childCamera.localPosition.z, 0f, Time.deltaTime);
                
                childCamera.localPosition = new Vector3(fix_x, fix_y, fix_z);
                
                break;
            case CameraState.FULL_VIEW:
                break;
            case CameraState.BALL_OUT_BOUNDRY_SMOOTH_STOP:
                break;
            case CameraState.PASS_USER_DEFENSIVE_FULLVIEW:
                // The defensive full view lasts 3.5 seconds before following the player again.
                if (Time.time - timeStateStart > 3.5f)
                {
                    this.setState(CameraState.FOLLOW_PLAYER);
                }
                break;
            case CameraState.LOOK_BALL:
                // The rig sits two units behind the ball along world -z and h above it. Below
                // height 2 it clamps to y 2 and keeps its rotation; otherwise it looks at the
                // ball.
                Vector3 cameraPosition = MonoInstance<BallState>.instance.transform.position - Vector3.forward * 2 + Vector3.up * h;
                if (h > 0.5)
                {
                    h -= Time.deltaTime * 0.5f;
                }
                if (cameraPosition.y < 2)
                {
                    cameraPosition = MathHelper.setY(cameraPosition, 2);
                    transform.position = cameraPosition;
                }
                else
                {
                    transform.position = cameraPosition;
                    transform.LookAt(MonoInstance<BallState>.instance.transform, Vector3.up);
                }
                // Zeroing angular drag each frame undoes the 0.8 that CameraFlyFollow.OnEnable
                // sets.
                MonoInstance<BallState>.instance.rigidbody.angularDrag = 0;
                break;
        };
    }
}
