/*
 * Drives one football player's body animations through Unity's legacy Animation component and
 * moves the player's root through a second clip. Each named action cross-fades a body clip on
 * charactorHolder and, when it has one, plays a matching "Move_" clip on animationMoveHelper, with
 * this transform re-parented under that helper so the clip carries the character across the field.
 * Looping locomotion clips are managed apart from these one-shot clips: currentLoopAnimName names
 * the loop and currentOnceAnimName/currentOnceMoveAnimName name the action. Callers start an
 * action, then poll isPlaying(), which is the call that clears those names and returns the
 * hierarchy to rest once both clips are done. Update keeps a trip aligned to its tackler, and
 * LateUpdate applies juke sideways motion.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Clip layers set in Awake decide priority: one-shot actions on layer 0 and jukes/spins on layer 1
/// outrank the turn and run-stop clips on -1, which outrank walk/run on -2, which outrank idles on
/// -3. A CrossFade only stops clips on its own layer, so an action leaves the lower loops playing
/// underneath.
/// </summary>
public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// Number of dash variants, matching the columns of trips, moveTrips and tripIsUpStandUpList
    /// and the entries of dashes and moveDashes.
    /// </summary>
    public const int DASH_TYPE_COUNT = 2;
    /// <summary>
    /// Number of trip directions, matching the rows of trips, moveTrips, tripIsUpStandUpList and
    /// the entries of tripOffsetFromTackler.
    /// </summary>
    public const int TRIP_TYPE_COUNT = 4;
    /// <summary>
    /// Playback speed given to both the body and move dash clips, so root motion stays in step with
    /// the pose.
    /// </summary>
    public const float dashAnimSpeed = 0.8f;
    /// <summary>
    /// Playback speed that replaces dashAnimSpeed when dash is called with isNear true.
    /// </summary>
    public const float dashNearAnimSpeed = 1.2f;

    /// <summary>
    /// Found with GetComponent in Awake, so it sits on this same GameObject and player.transform is
    /// this.transform.
    /// </summary>
    private Player player;

    /// <summary>
    /// Owns the Animation component that plays every body clip named in this class.
    /// </summary>
    public GameObject charactorHolder;
    /// <summary>
    /// Owns the Animation component for the "Move_" clips; while an action moves the player, this
    /// transform is its child, so the clip's motion becomes the player's motion.
    /// </summary>
    public Transform animationMoveHelper;
    /// <summary>
    /// Anchor placed at the player's world position and yaw when a move clip starts; it becomes the
    /// parent of animationMoveHelper and fixes the space the move clip runs in.
    /// </summary>
    public Transform positionFanstener;
    public Transform upperBody;
    public Transform rightArm;
    public Transform pelvis;
    public Transform spine;
    public Transform lThigh;
    public Transform rThigh;
    public Transform point01;
    public Transform bip01;
    public Transform spine1;
    public Transform spine2;
    public Transform spine3;
    public Transform neck;
    public Transform head;

    /// <summary>
    /// Set by dash from its index, so 0 is a normal dash and 1 is a hold dash; other players' trip
    /// and standUp read it as a table column.
    /// </summary>
    public DashType dashType;
    /// <summary>
    /// Set by trip and used by Update to pick the hold offset and by standUp to pick the get-up
    /// clip.
    /// </summary>
    public TripType tripType;

    /// <summary>
    /// The player who tripped this one; Update follows it during a hold trip and standUp reads its
    /// dash type.
    /// </summary>
    private Player tripTarget;

    /// <summary>
    /// Name of the looping locomotion clip at full weight; the blend methods compare against it to
    /// skip work when that loop is already on.
    /// </summary>
    public string currentLoopAnimName;
    /// <summary>
    /// Name of the current one-shot body clip, or null when none; isPlaying clears it when the clip
    /// ends.
    /// </summary>
    private string currentOnceAnimName;
    /// <summary>
    /// Name of the move clip paired with the one-shot clip, or null when the action has no root
    /// motion.
    /// </summary>
    private string currentOnceMoveAnimName;
    /// <summary>
    /// Run-stop clip kept apart from the one-shot slot, so a stop can play without disturbing
    /// currentOnceAnimName.
    /// </summary>
    private string currentStopAnimName;

    /// <summary>
    /// True from trip until recoverFromAnimationMove; while set, Update smooths the helper and the
    /// player's roll and startAnimationMove aims the anchor at tripTargetDirection.
    /// </summary>
    private bool isTriping;
    /// <summary>
    /// True when the tackler was in a hold dash, which makes Update keep pulling this player to the
    /// tackler's offset point.
    /// </summary>
    private bool isHoldTrip;
    /// <summary>
    /// World direction the tripped player is knocked toward, derived in trip from the tackler's
    /// axes.
    /// </summary>
    private Vector3 tripTargetDirection;

    public List<string> playingAnimList = new List<string>();
    public List<float> playingAnimWeight = new List<float>();
    public List<bool> playingAnimEnable = new List<bool>();

    /// <summary>
    /// Public flags read by LateUpdate to slide the player sideways; every action start here and
    /// every recovery clears them.
    /// </summary>
    public bool isJukeLeft = false;
    public bool isJukeRight = false;
    public float jukeSpeed = 3;

    /// <summary>
    /// Trip body clips indexed as [trip direction, tackler dash type]; Awake sets all eight to
    /// ClampForever so the player stays down on the last frame.
    /// </summary>
    private static string[,] trips = new string[,]{
        {"footballer_ballcarrier_trip_front_middle_", "footballer_ballcarrier_trip_back_middle_hold"},
        {"footballer_ballcarrier_trip_back_middle_", "footballer_ballcarrier_trip_front_middle_hold"},
        {"footballer_ballcarrier_trip_left_middle_", "footballer_ballcarrier_trip_left_middle_hold"},
        {"footballer_ballcarrier_trip_right_middle_", "footballer_ballcarrier_trip_right_middle_hold"},
    };

    /// <summary>
    /// Chooses the get-up clip for each [trip direction, tackler dash type]; only row 1 holds
    /// false, which selects "chaoxiastandup" in standUp.
    /// </summary>
    private static bool[,] tripIsUpStandUpList = new bool[,]{
        {true, true},
        {false, false},
        {true, true},
        {true, true},
    };

    /// <summary>
    /// Body dash clips indexed by dash type; index 1 is the hold dash.
    /// </summary>
    private static string[] dashes = new string[]{"footballer_defender_dash_middle", "footballer_defender_dash_middle_hold_up"};

    /// <summary>
    /// Move clips with the same [trip direction, tackler dash type] layout as trips, started
    /// together with the matching body clip.
    /// </summary>
    private static string[,] moveTrips = new string[,]{
        {"Move_footballer_trip_front_middle_", "Move_footballer_trip_front_middle_hold"},
        {"Move_footballer_trip_back_middle_", "Move_footballer_trip_back_middle_hold"},
        {"Move_footballer_trip_left_middle_", "Move_footballer_trip_left_middle_hold"},
        {"Move_footballer_trip_right_middle_", "Move_footballer_trip_right_middle_hold"},
    };

    /// <summary>
    /// Move clips paired with dashes by the same index.
    /// </summary>
    private static string[] moveDashes = new string[]{"Move_footballer_dash_middle_", "Move_footballer_dash_middle_hold"};

    /// <summary>
    /// Hold-trip offsets along the tackler's local forward axis, one per trip direction; for 0.962,
    /// Update pulls the player toward a point about 0.96 units in front of the tackler.
    /// </summary>
    private static Vector3[] tripOffsetFromTackler = new Vector3[]{
        new Vector3(0, 0, 0.962f),
        new Vector3(0, 0, 0.986f),
        new Vector3(0, 0, 1.048f),
        new Vector3(0, 0, 1.139f)
    };

    private static string[] holdBallHappyList = new string[]{
        "footballer_ballcarrier_happy_01",
        "footballer_ballcarrier_happy_02",
        "footballer_ballcarrier_happy_03",
    };

    private static string[] noBallHappyList = new string[]{
        "footballer_defender_happy_01",
        "footballer_defender_happy_02",
    };

    private static string[] holdBallSadList = new string[]{
        "footballer_ballcarrier_sad_01",
        "footballer_ballcarrier_sad_02",
    };

    private static string[] noBallSadList = new string[]{
        "footballer_defender_sad_01",
        "footballer_defender_sad_02",
    };

    /// <summary>
    /// Receive clips; indices 0 to 4 are near catches with no move clip, and 5 to 8 are far catches
    /// that also drive the root.
    /// </summary>
    private static string[] receiveList = new string[]{
        "footballer_ballcarrier_receiving_near_01",
        "footballer_ballcarrier_receiving_near_02",
        "footballer_ballcarrier_receiving_near_03",
        "footballer_ballcarrier_receiving_near_04",
        "footballer_ballcarrier_receiving_near_05",
        "footballer_ballcarrier_receiving_far_01",
        "footballer_ballcarrier_receiving_far_02",
        "footballer_ballcarrier_receiving_far_03",
        "footballer_ballcarrier_receiving_far_04",
    };

    /// <summary>
    /// Move clips for the far catches, where receive index 5 maps to entry 0, so index 8 maps to
    /// entry 3.
    /// </summary>
    private static string[] receiveFarMoveList = new string[]{
        "Move_footballer_receiving_far_01_",
        "Move_footballer_receiving_far_02_",
        "Move_footballer_receiving_far_03_",
        "Move_footballer_receiving_far_04_",
    };

    /// <summary>
    /// Puts the controller back to an idle state; the hierarchy is restored first so the player
    /// stays at the world position the last move clip reached.
    /// </summary>
    public void reset()
    {
        if (isInAnimationMove())
        {
            recoverFromAnimationMove();
        }

        // Stops every clip on both Animation components, including loops, so a later blend call
        // starts from zero weight.
        charactorHolder.animation.Stop();
        animationMoveHelper.animation.Stop();

        currentLoopAnimName = null;
        currentOnceAnimName = null;
        currentOnceMoveAnimName = null;
        isJukeLeft = false;
        isJukeRight = false;
    }

    /// <summary>
    /// Sets layers, wrap modes and bone masks once for the clips this class plays; the clip names
    /// must exist on charactorHolder's Animation.
    /// </summary>
    void Awake()
    {
        player = GetComponent<Player>();
        if (player == null && GameController.isDebugLog == true)
        {
            Debug.LogError(gameObject.name + " hasn't been added Player to.");
        }

        // Legacy Animation gives higher layer numbers priority, so these three put turn and stop
        // clips above walk/run and walk/run above idles, all below default layer 0.
        const int i_top = -2;
        const int i_bottom = -3;
        const int i_exclude = -1;

        // The turn clips sit above run and are masked to the lower body and spine, so blendRunTurn
        // can lean the run without touching the arms.
        charactorHolder.animation["footballer_defender_run_TL"].layer = i_exclude;
        charactorHolder.animation["footballer_defender_run_TR"].layer = i_exclude;
        mixRunTurnAnim(charactorHolder.animation["footballer_defender_run_TL"]);
        mixRunTurnAnim(charactorHolder.animation["footballer_defender_run_TR"]);

        charactorHolder.animation["footballer_ballcarrier_walk"].layer = i_top;
        charactorHolder.animation["footballer_ballcarrier_run"].layer = i_top;
        charactorHolder.animation["footballer_ballcarrier_run"].layer = i_top;
        charactorHolder.animation["footballer_defender_walk"].layer = i_top;
        charactorHolder.animation["footballer_defender_run"].layer = i_top;
        charactorHolder.animation["footballer_defender_run"].layer = i_top;
        // SyncLayer keeps walk and run on the same normalized time, so blending between them does
        // not break the stride.
        charactorHolder.animation.SyncLayer(i_top);

        charactorHolder.animation["footballer_ballcarrier_s_idle"].layer = i_bottom;
        charactorHolder.animation["footballer_ballcarrier_idle"].layer = i_bottom;
        charactorHolder.animation["footballer_defender_idle_02"].layer = i_bottom;
        charactorHolder.animation["footballer_defender_idle_01"].layer = i_bottom;
        charactorHolder.animation["footballer_defender_wr_idle"].layer = i_bottom;
        charactorHolder.animation["footballer_ballcarrier_ready"].layer = i_bottom;

        // Run-stop clips share the turn layer, above the walk/run loops they interrupt.
        charactorHolder.animation["footballer_defender_runstop_1"].layer = i_exclude;
        charactorHolder.animation["footballer_defender_runstop_2"].layer = i_exclude;

        // ClampForever makes these clips hold their last frame and keep reporting as playing, so a
        // tripped player stays down until standUp replaces the clip.
        for (int i = 0; i < TRIP_TYPE_COUNT; ++i)
        {
            for (int j = 0; j < DASH_TYPE_COUNT; ++j)
            {
                charactorHolder.animation[trips[i, j]].wrapMode = WrapMode.ClampForever;
            }
        }

        // The hold dash and put-down clips also freeze on their last frame; samplePutBallDown
        // relies on that put-down pose.
        charactorHolder.animation["footballer_defender_dash_middle_hold"].wrapMode = WrapMode.ClampForever;
        charactorHolder.animation["footballer_ballcarrier_put down_"].wrapMode = WrapMode.ClampForever;

        // Layer 1 with a rightArm mask lets the defender juke and spin variants move only the
        // right arm over the ball-carrier clip on layer 0; jukeLeft and jukeRight layer them this
        // way when the player has no ball.
        charactorHolder.animation["footballer_defender_juke left"].layer = 1;
        charactorHolder.animation["footballer_defender_juke left"].AddMixingTransform(rightArm);
        charactorHolder.animation["footballer_defender_juke right"].layer = 1;
        charactorHolder.animation["footballer_defender_juke right"].AddMixingTransform(rightArm);
        charactorHolder.animation["footballer_defender_spin left"].layer = 1;
        charactorHolder.animation["footballer_defender_spin left"].AddMixingTransform(rightArm);
        charactorHolder.animation["footballer_defender_spin right"].layer = 1;
        charactorHolder.animation["footballer_defender_spin right"].AddMixingTransform(rightArm);

        // Masking the catch clip to upperBody lets RBReceive play a catch over the running legs,
        // which remain on their lower layer.
        charactorHolder.animation["footballer_ballcarrier_run_catchballl"].AddMixingTransform(upperBody);

        // Clears any state from before Awake and stops clips that might autoplay.
        reset();
    }

    /// <summary>
    /// During a trip, smooths the helper's local rotation to identity and the player's roll to
    /// zero, and for a hold trip keeps dragging the player to the tackler's offset point.
    /// </summary>
    void Update()
    {
        if (isTriping == true)
        {
            // A lerp factor of deltaTime times 10 moves about a sixth of the way per frame at 60
            // fps, so the helper turns from the player's old yaw to the anchor's trip direction
            // within a few frames.
            animationMoveHelper.localRotation = Quaternion.Lerp(animationMoveHelper.localRotation, Quaternion.identity, Time.deltaTime * 10);
            // Only the z angle is eased to 0; yaw is kept and pitch is set to 0 right away.
            float z = Mathf.LerpAngle(player.transform.eulerAngles.z, 0, Time.deltaTime * 10);
            player.transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y, z);

            if (isHoldTrip == true)
            {
                // The offset is rotated into the tackler's orientation, so the point follows the
                // tackler as it turns, and the position is eased toward it rather than snapped.
                Vector3 targetPosition = tripTarget.transform.position + tripTarget.transform.rotation * tripOffsetFromTackler[(int)tripType];
                player.transform.position = Vector3.Lerp(player.transform.position, targetPosition, Time.deltaTime * 10);
            }
        }
    }

    /// <summary>
    /// Adds the lower-body and spine bones to a turn clip's mask; the thighs are added with their
    /// children, while the other bones are added one by one, so arms and other children keep the
    /// run pose.
    /// </summary>
    private void mixRunTurnAnim(AnimationState anim)
    {
        anim.AddMixingTransform(pelvis, false);
        anim.AddMixingTransform(spine, false);
        anim.AddMixingTransform(lThigh);
        anim.AddMixingTransform(rThigh);
        anim.AddMixingTransform(point01, false);
        anim.AddMixingTransform(bip01, false);
        anim.AddMixingTransform(spine1, false);
        anim.AddMixingTransform(spine2, false);
        anim.AddMixingTransform(spine3, false);
        anim.AddMixingTransform(neck, false);
        anim.AddMixingTransform(head, false);
    }

    /// <summary>
    /// Assigns the culling type only when it differs from the current one.
    /// </summary>
    public void setAnimCullingType(AnimationCullingType type)
    {
        if (charactorHolder.animation.cullingType != type)
        {
            charactorHolder.animation.cullingType = type;
        }
    }

    /// <summary>
    /// Stops every clip on the body, loops included; resumeAnim blends only the loop back in.
    /// </summary>
    public void pauseAnim()
    {
        charactorHolder.animation.Stop();
    }

    /// <summary>
    /// Fades currentLoopAnimName back to full weight with Blend's default fade.
    /// </summary>
    public void resumeAnim()
    {
        charactorHolder.animation.Blend(currentLoopAnimName);
    }

    /// <summary>
    /// True while a one-shot action with root motion is current, until isPlaying clears it.
    /// </summary>
    public bool isPlayMoveAnim()
    {
        return currentOnceMoveAnimName != null;
    }

    /// <summary>
    /// Cuts the stop clip's weight to zero with no fade and stops it; the name is cleared later by
    /// isRunStopPlaying.
    /// </summary>
    public void stopRunStopAnim()
    {
        if (currentStopAnimName == null)
        {
            return;
        }

        charactorHolder.animation.Blend(currentStopAnimName, 0);
        charactorHolder.animation.Stop(currentStopAnimName);
    }

    /// <summary>
    /// Polls the stop clip and forgets its name the first time it is found finished, so later calls
    /// return false without asking the Animation.
    /// </summary>
    public bool isRunStopPlaying()
    {
        if (currentStopAnimName == null)
        {
            return false;
        }

        bool isPlaying = charactorHolder.animation.IsPlaying(currentStopAnimName);
        if (isPlaying == false)
        {
            currentStopAnimName = null;
        }
        
        return isPlaying;
    }

    /// <summary>
    /// Returns whether the current action is still running, counting either the body or the move
    /// clip, and when both are done clears the action state and returns the player from animation
    /// move. Callers must keep polling this for an action to end cleanly; for example, if the body
    /// clip ends before its move clip, it keeps returning true until the move clip ends.
    /// </summary>
    public bool isPlaying()
    {
        if (currentOnceAnimName == null)
        {
            return false;
        }

        bool isPlaying = charactorHolder.animation.IsPlaying(currentOnceAnimName);

        if (currentOnceMoveAnimName != null)
        {
            isPlaying = isPlaying || animationMoveHelper.animation.IsPlaying(currentOnceMoveAnimName);
        }

        // Both clips are finished, so the action slot is emptied and the hierarchy restored, which
        // keeps the player at the world position the move clip reached.
        if (isPlaying == false)
        {
            currentOnceAnimName = null;
            if (currentOnceMoveAnimName != null)
            {
                recoverFromAnimationMove();
            }

            currentOnceMoveAnimName = null;
            isJukeLeft = false;
            isJukeRight = false;
        }

        return isPlaying;
    }

    /// <summary>
    /// Stops only the body clip and clears its name; the move clip, currentOnceMoveAnimName and the
    /// hierarchy stay as they are.
    /// </summary>
    public void stopOnceAnim()
    {
        if (currentOnceAnimName != null)
        {
            charactorHolder.animation.Stop(currentOnceAnimName);
            currentOnceAnimName = null;
        }
    }

    /// <summary>
    /// Returns the playback time of the current action in seconds, or 0 with a warning when no
    /// action is current.
    /// </summary>
    public float getOnceAnimTime()
    {
        if (currentOnceAnimName == null)
        {
            if (GameController.isDebugLog == true)
            {
                Debug.LogWarning("currentOnceAnimName is null");
            }

            return 0;
        }

        return charactorHolder.animation[currentOnceAnimName].time;
    }

    /// <summary>
    /// ClampForever actions never report themselves as finished, so this tells callers when
    /// isPlaying will not turn false by itself.
    /// </summary>
    public bool isOnceAnimClampForever()
    {
        if (currentOnceAnimName == null)
        {
            return false;
        }

        return (charactorHolder.animation[currentOnceAnimName].wrapMode == WrapMode.ClampForever);
    }

    /// <summary>
    /// The ball's render being enabled is the signal for holding the ball, which picks ball-carrier
    /// or defender clips.
    /// </summary>
    private bool isHoldBall()
    {
        return player.ballRender.enabled;
    }

    public AnimationState getAnimationState(string name)
    {
        return charactorHolder.animation[name];
    }

    /// <summary>
    /// The player is in animation move exactly when the helper hangs under the anchor instead of
    /// under the player.
    /// </summary>
    public bool isInAnimationMove()
    {
        if (animationMoveHelper.parent == positionFanstener)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves the player into the layout anchor, then helper, then player, and plays the move clip
    /// on the helper, so the clip's motion moves the player. It expects the resting layout, in
    /// which both helpers are children of this transform; trip restores that layout before calling
    /// it.
    /// </summary>
    public void startAnimationMove(string animationName)
    {
        // With both helpers at zero local offset under the player, their world pose equals the
        // player's, so the re-parenting below starts at the player's spot.
        resetHelper();

        // Saved because turning the anchor below would also turn its children, this transform
        // among them.
        Quaternion charactorRotation = this.transform.rotation;

        // Parent assignment keeps world positions, so after these three lines the player has not
        // moved but now follows the helper.
        positionFanstener.parent = this.transform.parent;
        animationMoveHelper.parent = positionFanstener;
        this.transform.parent = animationMoveHelper;

        // A yaw-only rotation built from the anchor's world heading, which drops any pitch or roll
        // the player had.
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(0, positionFanstener.rotation.eulerAngles.y, 0);

        // Outside a trip, the anchor takes the player's flat heading; during a trip it faces the
        // knock direction and the helper starts at the player's heading, which Update then eases
        // to the anchor's.
        if (isTriping == false)
        {
            positionFanstener.rotation = rotation;
        }
        else
        {
            positionFanstener.rotation = Quaternion.LookRotation(tripTargetDirection);
            animationMoveHelper.rotation = rotation;
        }

        // Restores the player's own world rotation, undone when the anchor was turned.
        this.transform.rotation = charactorRotation;

        animationMoveHelper.animation.Play(animationName);

        isJukeLeft = false;
        isJukeRight = false;
    }

    /// <summary>
    /// Puts the player back under its former parent at the world pose the move clip reached, then
    /// moves the helpers back under the player at zero offset and ends any trip state. It returns
    /// early, with only the juke flags cleared, when not in animation move.
    /// </summary>
    public void recoverFromAnimationMove()
    {
        isJukeLeft = false;
        isJukeRight = false;

        if (isInAnimationMove() == false)
        {
            return;
        }

        // This order first frees the player from the helper; re-parenting the helpers before that
        // would make them ancestors and children of the player at once.
        this.transform.parent = positionFanstener.parent;
        animationMoveHelper.parent = this.transform;
        positionFanstener.parent = this.transform;

        resetHelper();
        isTriping = false;
    }

    /// <summary>
    /// Zeroes local position and rotation of both helpers relative to whatever their parents are at
    /// the time.
    /// </summary>
    private void resetHelper()
    {
        animationMoveHelper.localPosition = Vector3.zero;
        positionFanstener.localPosition = Vector3.zero;
        animationMoveHelper.localRotation = Quaternion.identity;
        positionFanstener.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Pattern shared by most actions: cross-fade the body clip over 0.1 seconds, start the move
    /// clip, then record both names for isPlaying.
    /// </summary>
    public void jump()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_jump", 0.1f);
        startAnimationMove("Move_footballer_jump");
        currentOnceAnimName = "footballer_ballcarrier_jump";
        currentOnceMoveAnimName = "Move_footballer_jump";
    }

    /// <summary>
    /// Runs after animation so the sideways slide adds to the pose the clips set this frame.
    /// </summary>
    void LateUpdate()
    {
        if (isJukeLeft == true)
        {
            // Moves along the player's right axis passed through MathHelper.setY and normalized;
            // at jukeSpeed 3 and 60 fps that is 0.05 units per frame.
            player.transform.position += -Time.deltaTime * jukeSpeed * MathHelper.setY(player.transform.right, 0).normalized;
        }

        if (isJukeRight == true)
        {
            player.transform.position += Time.deltaTime * jukeSpeed * MathHelper.setY(player.transform.right, 0).normalized;
        }
    }

    /// <summary>
    /// Cross-fades the ball-carrier juke and starts its move clip; only the ball-carrier clip is
    /// recorded, so it alone decides when the juke ends.
    /// </summary>
    public void jukeLeft()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_juke left", 0.1f);
        // Without the ball the defender juke also plays on layer 1, and its rightArm mask limits
        // it to the right arm.
        if (isHoldBall() == false)
        {
            charactorHolder.animation.CrossFade("footballer_defender_juke left", 0.1f);
        }
        startAnimationMove("Move_footballer_juke left");
        currentOnceAnimName = "footballer_ballcarrier_juke left";
        currentOnceMoveAnimName = "Move_footballer_juke left";
    }

    public void jukeRight()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_juke right", 0.1f);
        if (isHoldBall() == false)
        {
            charactorHolder.animation.CrossFade("footballer_defender_juke right", 0.1f);
        }
        startAnimationMove("Move_footballer_juke right");
        currentOnceAnimName = "footballer_ballcarrier_juke right";
        currentOnceMoveAnimName = "Move_footballer_juke right";
    }

    public void idleJukeLeft()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_idle_juke left", 0.1f);
        startAnimationMove("Move_footballer_idle_juke left_");
        currentOnceAnimName = "footballer_ballcarrier_idle_juke left";
        currentOnceMoveAnimName = "Move_footballer_idle_juke left_";
    }

    public void idleJukeRight()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_idle_juke right", 0.1f);
        startAnimationMove("Move_footballer_idle_juke right_");
        currentOnceAnimName = "footballer_ballcarrier_idle_juke right";
        currentOnceMoveAnimName = "Move_footballer_idle_juke right_";
    }

    public void spinRight()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_spin right", 0.1f);
        startAnimationMove("Move_footballer_spin right");
        currentOnceAnimName = "footballer_ballcarrier_spin right";
        currentOnceMoveAnimName = "Move_footballer_spin right";
    }

    public void spinLeft()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_spin left", 0.1f);
        startAnimationMove("Move_footballer_spin left");
        currentOnceAnimName = "footballer_ballcarrier_spin left";
        currentOnceMoveAnimName = "Move_footballer_spin left";
    }

    public void stumble()
    {
        charactorHolder.animation.CrossFade("bandao", 0.1f);
        startAnimationMove("Move_footballer_stumble_left");
        currentOnceAnimName = "bandao";
        currentOnceMoveAnimName = "Move_footballer_stumble_left";
    }

    /// <summary>
    /// Returns from animation move, then picks the get-up clip from the trip direction and the
    /// tackler's dash type; it reads tripTarget, so a trip must have happened first. No move clip
    /// is started.
    /// </summary>
    public void standUp()
    {
        recoverFromAnimationMove();
        // For example, a trip with tripType cast to 1 gives false for both dash types, selecting
        // "chaoxiastandup"; every other row selects "chaoshangstandup".
        bool isUpStandUp = tripIsUpStandUpList[(int)tripType, (int)tripTarget.animationCtrl.dashType];
        if (isUpStandUp == true)
        {
            charactorHolder.animation.CrossFade("chaoshangstandup", 0.1f);

            currentOnceAnimName = "chaoshangstandup";
            currentOnceMoveAnimName = null;
        }
        else
        {
            charactorHolder.animation.CrossFade("chaoxiastandup", 0.1f);
            currentOnceAnimName = "chaoxiastandup";
            currentOnceMoveAnimName = null;
        }
    }

    public void holdStandUp()
    {
    }

    /// <summary>
    /// Knocks this player down relative to the tackler: picks a trip direction from the two
    /// facings, picks the trip clips from that direction and the tackler's dash type, and starts
    /// them with root motion aimed at the tackler's side.
    /// </summary>
    public void trip(Player target)
    {
        // Both facings are taken to 2D, and the tackler's is reversed, so two players facing each
        // other give parallel vectors.
        Vector2 vector2Forward = MathHelper.vector3To2(-(target.transform.forward));
        Vector2 selfVector2Forward = MathHelper.vector3To2(this.transform.forward);
        // Holds the angle in degrees between those vectors, from 0 to 180, not a dot product.
        float dot = Vector2.Angle(vector2Forward, selfVector2Forward);
        
        // Under 45 degrees the players face each other, giving FORWARD; over 135 this player faces
        // the tackler's way, giving BACK; otherwise MathHelper.isDirectionAtDirecitonRight chooses
        // RIGHT or LEFT. For example, tackler facing +z and this player facing -z gives 0 and
        // FORWARD, while this player facing +x gives 90 and a side trip.
        if (dot < 45)
        {
            tripType = TripType.FORWARD;
        }
        else if (dot > 135)
        {
            tripType = TripType.BACK;
        }
        else if (MathHelper.isDirectionAtDirecitonRight(selfVector2Forward, vector2Forward))
        {
            tripType = TripType.RIGHT;
        }
        else
        {
            tripType = TripType.LEFT;
        }

        // The knock direction is one of the tackler's own axes, chosen by the trip type just
        // found.
        Vector3 targetForward = Vector3.forward;
        switch (tripType)
        {
            case TripType.FORWARD:
                targetForward = -target.transform.forward;
                break;
            case TripType.BACK:
                targetForward = target.transform.forward;
                break;
            case TripType.LEFT:
                targetForward = -target.transform.right;
                break;
            case TripType.RIGHT:
                targetForward = target.transform.right;
                break;
        }

        // Only a hold-dash tackler makes Update keep pulling this player along.
        this.isTriping = true;
        if (target.animationCtrl.dashType == DashType.HOLD)
        {
            this.isHoldTrip = true;
        }
        else
        {
            this.isHoldTrip = false;
        }
        // Flattened through MathHelper.setY because startAnimationMove feeds it to LookRotation
        // for the anchor.
        this.tripTargetDirection = MathHelper.setY(targetForward, 0);

        // Row is the trip direction, column the tackler's dash type, with hold dashes stored as 1
        // by dash.
        string tripName = trips[(int)tripType, (int)target.animationCtrl.dashType];
        string moveTripName = moveTrips[(int)tripType, (int)target.animationCtrl.dashType];
        // A tackler in STAND_UP always gives the forward, non-hold clips; the direction and hold
        // flag computed above are kept, while Update's offset lookup now uses FORWARD.
        if (target.getPlayerState() == PlayerState.STAND_UP)
        {
            tripType = TripType.FORWARD;
            tripName = trips[(int)tripType, 0];
            moveTripName = moveTrips[(int)tripType, 0];
        }
        charactorHolder.animation.CrossFade(tripName, 0.1f);

        // isTriping is already set, so the recover call may clear it; it is set again so that
        // startAnimationMove always applies the trip direction.
        recoverFromAnimationMove();
        this.isTriping = true;
        startAnimationMove(moveTripName);

        currentOnceAnimName = tripName;
        currentOnceMoveAnimName = moveTripName;

        // Stored last, for Update's hold pull and for standUp.
        tripTarget = target;
    }

    /// <summary>
    /// Starts a normal dash when isHold is false, or a hold dash when true, recording dashType for
    /// opponents' trip logic; both clips run at dashAnimSpeed.
    /// </summary>
    public void dash(bool isHold)
    {
        int dashIndex;
        if (isHold == true)
        {
            dashIndex = 1;
        }
        else
        {
            dashIndex = 0;
        }
        // The index doubles as the DashType value, so 0 and 1 must stay in step with that enum and
        // with the dash tables.
        dashType = (DashType)dashIndex;
        charactorHolder.animation.CrossFade(dashes[dashIndex], 0.1f);
        startAnimationMove(moveDashes[dashIndex]);
        currentOnceAnimName = dashes[dashIndex];
        currentOnceMoveAnimName = moveDashes[dashIndex];
        // Speed is set on both components so the body clip and its root motion play at the same
        // rate.
        charactorHolder.animation[currentOnceAnimName].speed = dashAnimSpeed;
        animationMoveHelper.animation[currentOnceMoveAnimName].speed = dashAnimSpeed;
    }

    /// <summary>
    /// As dash(bool), but dashIndex, 0 or 1, picks the variant unless isHold forces 1, and isNear
    /// raises the speed to dashNearAnimSpeed. For example, dash(false, 0, true) plays
    /// "footballer_defender_dash_middle" and its move clip at 1.2.
    /// </summary>
    public void dash(bool isHold, int dashIndex, bool isNear)
    {
        if (isHold == true)
        {
            dashIndex = 1;
        }
        dashType = (DashType)dashIndex;
        charactorHolder.animation.CrossFade(dashes[dashIndex], 0.1f);
        startAnimationMove(moveDashes[dashIndex]);
        currentOnceAnimName = dashes[dashIndex];
        currentOnceMoveAnimName = moveDashes[dashIndex];
        charactorHolder.animation[currentOnceAnimName].speed = dashAnimSpeed;
        animationMoveHelper.animation[currentOnceMoveAnimName].speed = dashAnimSpeed;

        if (isNear == true)
        {
            charactorHolder.animation[currentOnceAnimName].speed = dashNearAnimSpeed;
            animationMoveHelper.animation[currentOnceMoveAnimName].speed = dashNearAnimSpeed;
        }
    }

    /// <summary>
    /// Sets the speed of the current body and move clips together, so both names must be set, as
    /// they are after dash.
    /// </summary>
    public void setDashSpeed(float speed)
    {
        charactorHolder.animation[currentOnceAnimName].speed = speed;
        animationMoveHelper.animation[currentOnceMoveAnimName].speed = speed;
    }

    /// <summary>
    /// Swaps a running dash for the high-fly clips at the same playback time, so the motion carries
    /// on; for example, a dash 0.4 seconds in starts both high-fly clips at 0.4 seconds. It uses
    /// Play with no fade and does not call startAnimationMove, so the dash's animation-move layout
    /// stays in place.
    /// </summary>
    public void dashHighFly()
    {
        float time = getOnceAnimTime();

        charactorHolder.animation.Play("footballer_defender_dash_high_fly");
        charactorHolder.animation["footballer_defender_dash_high_fly"].time = time;
        animationMoveHelper.animation.Play("Move_footballer_dash_high_");
        animationMoveHelper.animation["Move_footballer_dash_high_"].time = time;

        currentOnceAnimName = "footballer_defender_dash_high_fly";
        currentOnceMoveAnimName = "Move_footballer_dash_high_";
    }

    public void dashHoldOver()
    {

    }

    public void pass()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_throwing", 0.1f);

        currentOnceAnimName = "footballer_ballcarrier_throwing";
        currentOnceMoveAnimName = null;
    }

    /// <summary>
    /// Plays receive clip index, 0 to 8; indices 5 and up also start the matching far move clip at
    /// index minus 5, so index 7 plays "footballer_ballcarrier_receiving_far_03" with
    /// "Move_footballer_receiving_far_03_".
    /// </summary>
    public void receive(int index)
    {
        charactorHolder.animation.CrossFade(receiveList[index], 0.1f);

        currentOnceAnimName = receiveList[index];
        if (index >= 5)
        {
            startAnimationMove(receiveFarMoveList[index - 5]);
            currentOnceMoveAnimName = receiveFarMoveList[index - 5];
        }
        else
        {
            currentOnceMoveAnimName = null;
        }
    }

    public void snapReceive()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_receiving_near_02", 0.1f);

        currentOnceAnimName = "footballer_ballcarrier_receiving_near_02";
        currentOnceMoveAnimName = null;
    }

    public void kick()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_kick", 0.1f);
        startAnimationMove("Move_footballer_kick_");
        currentOnceAnimName = "footballer_ballcarrier_kick";
        currentOnceMoveAnimName = "Move_footballer_kick_";
    }

    /// <summary>
    /// Picks a random celebration from the ball-carrier or defender list; Random.Range with ints
    /// excludes the upper bound, so every entry can be chosen. Returns the index within the chosen
    /// list.
    /// </summary>
    public int happy()
    {
        if (isHoldBall())
        {
            int index = UnityEngine.Random.Range(0, holdBallHappyList.Length);
            charactorHolder.animation.CrossFade(holdBallHappyList[index], 0.1f);
            currentOnceAnimName = holdBallHappyList[index];
            currentOnceMoveAnimName = null;
            return index;
        }
        else
        {
            int index = UnityEngine.Random.Range(0, noBallHappyList.Length);
            charactorHolder.animation.CrossFade(noBallHappyList[index], 0.1f);
            currentOnceAnimName = noBallHappyList[index];
            currentOnceMoveAnimName = null;
            return index;
        }
    }

    /// <summary>
    /// Same as happy with the sad lists, without returning the index.
    /// </summary>
    public void sad()
    {
        if (isHoldBall())
        {
            int index = UnityEngine.Random.Range(0, holdBallSadList.Length);
            charactorHolder.animation.CrossFade(holdBallSadList[index], 0.1f);
            currentOnceAnimName = holdBallSadList[index];
            currentOnceMoveAnimName = null;
        }
        else
        {
            int index = UnityEngine.Random.Range(0, noBallSadList.Length);
            charactorHolder.animation.CrossFade(noBallSadList[index], 0.1f);
            currentOnceAnimName = noBallSadList[index];
            currentOnceMoveAnimName = null;
        }
    }

    /// <summary>
    /// Plays a run-stop in its own slot, leaving the current action untouched; isBigStop picks the
    /// second clip.
    /// </summary>
    public void runStop(bool isBigStop)
    {
        if (isBigStop == false)
        {
            charactorHolder.animation.CrossFade("footballer_defender_runstop_1", 0.1f);
            currentStopAnimName = "footballer_defender_runstop_1";
        }
        else
        {
            charactorHolder.animation.CrossFade("footballer_defender_runstop_2", 0.1f);
            currentStopAnimName = "footballer_defender_runstop_2";
        }
    }

    public void snap()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_letsgo", 0.1f);

        currentOnceAnimName = "footballer_ballcarrier_letsgo";
        currentOnceMoveAnimName = null;
    }

    /// <summary>
    /// The put-down clip is ClampForever, so the player stays in the final pose until another clip
    /// replaces it.
    /// </summary>
    public void putBallDown()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_put down_", 0.1f);

        currentOnceAnimName = "footballer_ballcarrier_put down_";
        currentOnceMoveAnimName = null;
    }

    /// <summary>
    /// Applies the put-down clip's first frame to the body at once, without playing it.
    /// </summary>
    public void samplePutBallDown()
    {
        charactorHolder.gameObject.SampleAnimation(charactorHolder.animation.GetClip("footballer_ballcarrier_put down_"), 0);
    }

    /// <summary>
    /// In a PASS offense the plain go-back clip plays whatever isRight is; otherwise isRight picks
    /// the right or left variant, both with the same move clip.
    /// </summary>
    public void snapGoBack(bool isRight)
    {
        if (Stadium.getInstance().offensiveType == OffensiveType.PASS)
        {
            charactorHolder.animation.CrossFade("footballer_ballcarrier_getballgoback", 0.1f);
            startAnimationMove("Move_footballer_getballgoback");
            currentOnceAnimName = "footballer_ballcarrier_getballgoback";
            currentOnceMoveAnimName = "Move_footballer_getballgoback";
        }
        else if (isRight == true)
        {
            charactorHolder.animation.CrossFade("footballer_ballcarrier_getballgoback_pass_right", 0.1f);
            startAnimationMove("Move_footballer_getballgoback_pass");
            currentOnceAnimName = "footballer_ballcarrier_getballgoback_pass_right";
            currentOnceMoveAnimName = "Move_footballer_getballgoback_pass";
        }
        else
        {
            charactorHolder.animation.CrossFade("footballer_ballcarrier_getballgoback_pass_left", 0.1f);
            startAnimationMove("Move_footballer_getballgoback_pass");
            currentOnceAnimName = "footballer_ballcarrier_getballgoback_pass_left";
            currentOnceMoveAnimName = "Move_footballer_getballgoback_pass";
        }
    }

    /// <summary>
    /// Applies the go-back clip's first frame to the body, without playing it.
    /// </summary>
    public void sampleSnapReceiver()
    {
        charactorHolder.gameObject.SampleAnimation(charactorHolder.animation.GetClip("footballer_ballcarrier_getballgoback"), 0);
    }

    /// <summary>
    /// The right pass is a body clip only; the left pass also starts a move clip.
    /// </summary>
    public void handPass(bool isRight)
    {
        if (isRight == true)
        {
            charactorHolder.animation.CrossFade("footballer_ballcarrier_pass_right", 0.1f);

            currentOnceAnimName = "footballer_ballcarrier_pass_right";
            currentOnceMoveAnimName = null;
        }
        else
        {
            charactorHolder.animation.CrossFade("footballer_ballcarrier_pass_left", 0.1f);

            startAnimationMove("Move_footballer_pass_left");
            currentOnceAnimName = "footballer_ballcarrier_pass_left";
            currentOnceMoveAnimName = "Move_footballer_pass_left";
        }
    }

    /// <summary>
    /// Plays the upper-body catch on layer 0; its upperBody mask, set in Awake, leaves the legs to
    /// the running loop below.
    /// </summary>
    public void RBReceive()
    {
        charactorHolder.animation.CrossFade("footballer_ballcarrier_run_catchballl", 0.1f);

        currentOnceAnimName = "footballer_ballcarrier_run_catchballl";
        currentOnceMoveAnimName = null;
    }

    /// <summary>
    /// Fades the defend clip to full weight with Blend's default fade and fades out the loop under
    /// it.
    /// </summary>
    public void blendResist()
    {
        charactorHolder.animation.Blend("footballer_defender_defend", 1);
        blendOutCurrentLoopAnim();
    }

    /// <summary>
    /// Fades only the defend clip out; currentLoopAnimName is left as it was, so blendWalk,
    /// blendRun and the like still see that name as current.
    /// </summary>
    public void stopResist()
    {
        charactorHolder.animation.Blend("footballer_defender_defend", 0);
    }

    public void blendBlocked()
    {
        charactorHolder.animation.Blend("footballer_defender_bedefended", 1);
        blendOutCurrentLoopAnim();
    }

    public void stopBlocked()
    {
        charactorHolder.animation.Blend("footballer_defender_bedefended", 0);
    }

    public void getRidOf(bool isRight)
    {
        if (isRight == true)
        {
            charactorHolder.animation.CrossFade("footballer_defender_breakloose_right", 0.1f);
            startAnimationMove("Move_footballer_breakloose_right_");
            currentOnceAnimName = "footballer_defender_breakloose_right";
            currentOnceMoveAnimName = "Move_footballer_breakloose_right_";
        }
        else
        {
            charactorHolder.animation.CrossFade("footballer_defender_breakloose_left", 0.1f);
            startAnimationMove("Move_footballer_breakloose_left_");
            currentOnceAnimName = "footballer_defender_breakloose_left";
            currentOnceMoveAnimName = "Move_footballer_breakloose_left_";
        }
    }

    public void beGetRidOf()
    {
        charactorHolder.animation.CrossFade("footballer_defender_missdefend", 0.1f);
        startAnimationMove("Move_footballer_missdefend");
        currentOnceAnimName = "footballer_defender_missdefend";
        currentOnceMoveAnimName = "Move_footballer_missdefend";
    }

    /// <summary>
    /// Fades the current loop to zero and, for either run loop, also fades both turn clips, which
    /// would otherwise keep their weight on the layer above.
    /// </summary>
    private void blendOutCurrentLoopAnim()
    {
        if (currentLoopAnimName != null)
        {
            charactorHolder.animation.Blend(currentLoopAnimName, 0);
            if (currentLoopAnimName == "footballer_defender_run" || currentLoopAnimName == "footballer_ballcarrier_run")
            {
                charactorHolder.animation.Blend("footballer_defender_run_TR", 0);
                charactorHolder.animation.Blend("footballer_defender_run_TL", 0);
            }
        }
    }

    /// <summary>
    /// Fades to the walk loop that matches ball possession, doing nothing if that loop is already
    /// current.
    /// </summary>
    public void blendWalk()
    {
        if (isHoldBall() == true)
        {
            if (currentLoopAnimName == "footballer_ballcarrier_walk")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_ballcarrier_walk", 1);
            currentLoopAnimName = "footballer_ballcarrier_walk";
        }
        else
        {
            if (currentLoopAnimName == "footballer_defender_walk")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_walk", 1);
            currentLoopAnimName = "footballer_defender_walk";
        }
    }

    /// <summary>
    /// Switches to the run loop that matches ball possession and returns true, or returns false
    /// when that run is already current. It fades the old loop directly and leaves the turn clips'
    /// weights alone.
    /// </summary>
    public bool blendRun()
    {
        if (isHoldBall())
        {
            if (currentLoopAnimName == "footballer_ballcarrier_run")
            {
                return false;
            }
            if (currentLoopAnimName != null)
            {
                charactorHolder.animation.Blend(currentLoopAnimName, 0);
            }
            charactorHolder.animation.Blend("footballer_ballcarrier_run", 1);
            currentLoopAnimName = "footballer_ballcarrier_run";
        }
        else
        {
            if (currentLoopAnimName == "footballer_defender_run")
            {
                return false;
            }
            if (currentLoopAnimName != null)
            {
                charactorHolder.animation.Blend(currentLoopAnimName, 0);
            }
            charactorHolder.animation.Blend("footballer_defender_run", 1);
            currentLoopAnimName = "footballer_defender_run";
        }
            
        return true;
    }

    /// <summary>
    /// Sets the turn clip for isRight to weight with no fade and cuts the other to zero; for
    /// example, weight 0.5 gives the masked lower body and spine bones half of the turn pose. It
    /// reads currentLoopAnimName, so a run loop must be current.
    /// </summary>
    public void blendRunTurn(bool isRight, float weight)
    {
        if (isRight == true)
        {
            charactorHolder.animation.Blend("footballer_defender_run_TR", weight, 0);
            charactorHolder.animation.Blend("footballer_defender_run_TL", 0);

            // Copying the loop's normalized time keeps the turn clip's stride aligned with the run
            // under it.
            charactorHolder.animation["footballer_defender_run_TR"].normalizedTime = charactorHolder.animation[currentLoopAnimName].normalizedTime;
        }
        else
        {
            charactorHolder.animation.Blend("footballer_defender_run_TL", weight, 0);
            charactorHolder.animation.Blend("footballer_defender_run_TR", 0);

            charactorHolder.animation["footballer_defender_run_TL"].normalizedTime = charactorHolder.animation[currentLoopAnimName].normalizedTime;
        }
    }

    /// <summary>
    /// Same loop switch as blendRun, but through blendOutCurrentLoopAnim and with no return value.
    /// </summary>
    public void blendSlowRun()
    {
        if (isHoldBall())
        {
            if (currentLoopAnimName == "footballer_ballcarrier_run")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_ballcarrier_run", 1);
            currentLoopAnimName = "footballer_ballcarrier_run";
        }
        else
        {
            if (currentLoopAnimName == "footballer_defender_run")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_run", 1);
            currentLoopAnimName = "footballer_defender_run";
        }
    }

    /// <summary>
    /// Switches to the truck loop if it is not already current; it is the same clip with or without
    /// the ball.
    /// </summary>
    public void blendTruck()
    {
        if (currentLoopAnimName == "footballer_ballcarrier_truck")
        {
            return;
        }
        blendOutCurrentLoopAnim();
        charactorHolder.animation.Blend("footballer_ballcarrier_truck", 1);
        currentLoopAnimName = "footballer_ballcarrier_truck";
    }

    /// <summary>
    /// Picks an idle loop by number: 0 is "footballer_defender_idle_02", 1 is
    /// "footballer_defender_idle_01", 2 is "footballer_defender_wr_idle", and any other value,
    /// negative ones included, is "footballer_ballcarrier_ready".
    /// </summary>
    public void blendIdle(int idleType)
    {
        if (idleType == 0)
        {
            if (currentLoopAnimName == "footballer_defender_idle_02")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_idle_02", 1);
            currentLoopAnimName = "footballer_defender_idle_02";
        }
        else if (idleType == 1)
        {
            if (currentLoopAnimName == "footballer_defender_idle_01")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_idle_01", 1);
            currentLoopAnimName = "footballer_defender_idle_01";
        }
        else if (idleType == 2)
        {
            if (currentLoopAnimName == "footballer_defender_wr_idle")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_wr_idle", 1);
            currentLoopAnimName = "footballer_defender_wr_idle";
        }
        else
        {
            if (currentLoopAnimName == "footballer_ballcarrier_ready")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_ballcarrier_ready", 1);
            currentLoopAnimName = "footballer_ballcarrier_ready";
        }
    }

    /// <summary>
    /// Picks the idle from game state: with the ball, player.canPass chooses
    /// "footballer_ballcarrier_idle" over "footballer_ballcarrier_s_idle"; without it,
    /// "footballer_defender_idle_02".
    /// </summary>
    public void blendIdle()
    {
        if (isHoldBall())
        {
            if (player.canPass() == true)
            {
                if (currentLoopAnimName == "footballer_ballcarrier_idle")
                {
                    return;
                }
                blendOutCurrentLoopAnim();
                charactorHolder.animation.Blend("footballer_ballcarrier_idle", 1);
                currentLoopAnimName = "footballer_ballcarrier_idle";
            }
            else
            {
                if (currentLoopAnimName == "footballer_ballcarrier_s_idle")
                {
                    return;
                }
                blendOutCurrentLoopAnim();
                charactorHolder.animation.Blend("footballer_ballcarrier_s_idle", 1);
                currentLoopAnimName = "footballer_ballcarrier_s_idle";
            }
        }
        else
        {
            if (currentLoopAnimName == "footballer_defender_idle_02")
            {
                return;
            }
            blendOutCurrentLoopAnim();
            charactorHolder.animation.Blend("footballer_defender_idle_02", 1);
            currentLoopAnimName = "footballer_defender_idle_02";
        }
    }

    public enum AniamtionType
    {
        ACTION,
        MOVE
    }
}
