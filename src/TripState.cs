/// <summary>
/// Handles a tripped player: entering stops the player, starts the trip animation toward the
/// target, plays the trip sound and restarts a one-second regulator. When the regulator is ready,
/// update picks a random end camera, hands the player to TripStandUpState and broadcasts either a
/// touchdown or a tackle. The regulator belongs to the single shared instance, so enter resets it
/// for each trip.
/// </summary>
public class TripState : State<TripRole>
{
    private static TripState instance;

    /// <summary>
    /// Starts with a one-second period; enter sets one second again and resets it before each trip
    /// is timed.
    /// </summary>
    public Regulator timeRegulator = new Regulator(1f);

    private TripState() { }
    public static TripState getInstance()
    {
        if (instance == null)
        {
            instance = new TripState();
        }
        return instance;
    }
    public override void enter(TripRole owner)
    {
        owner.speed = 0f;
        owner.animationCtrl.trip(owner.target);
		MonoInstance<AudioController>.instance.playSound(AudioName.TRIP);
        timeRegulator.setTimePeriod(1f);
        timeRegulator.reset();
    }

    public override void update(TripRole owner, float deltaTime)
    {
        if(timeRegulator.isReady(deltaTime))
        {
            // Even odds between the left and right tackle end cameras, both framed on the tripped
            // player's transform.
            if(MathHelper.isProbabilityTrue(0.5f))
            {
                MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_LEFT, owner.transform);
            }
            else
            {
                MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_RIGHT, owner.transform);
            }
            // isTouchDown is cleared before the state change and set only in the touchdown branch;
            // TripStandUpState reads it in update, not in enter, so setting it after changeState
            // still reaches it.
            owner.isTouchDown = false;
            owner.stateMachine.changeState(TripStandUpState.getInstance());

            // 如果是进攻方, 被tackle到触地区域,进球
            if(owner.player.isOffensive() && owner.player.team.stadium.isInEndZone(owner.player.team.getEndZone(), owner.transform.position))
            {
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL, MessageType.MSG_TOUCH_DOWN);
                owner.isTouchDown = true;
            }
            else
            {
                // Any other trip sends MSG_TACKLED three separate times, to all players, to both
                // teams and to the stadium.
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_TACKLED);
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.BOTH_TEAMS, MessageType.MSG_TACKLED);
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_TACKLED);
            }
        }
    }


}
