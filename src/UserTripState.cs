/*
 * Handles the user being tripped or tackled. The player stops and the trip animation and sound
 * play. After a one-second regulator first becomes ready, a left or right tackle end camera is
 * chosen at random, the player moves to standing up, and the play's outcome is broadcast.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserTripState : State<UserRole> {

	public Regulator timeRegulator = new Regulator(1.0f);
	public bool hasTripOver = false;
	private static UserTripState instance;
	private UserTripState()
	{	
	}
	public static UserTripState getInstance()
	{
		if( instance == null )
		{
			instance = new UserTripState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		owner.speed = 0;
		owner.animationCtrl.trip(owner.target);
		MonoInstance<AudioController>.instance.playSound(AudioName.TRIP);
		// The regulator and hasTripOver belong to the shared singleton, so enter resets both.
		// hasTripOver then keeps the outcome from firing twice.
		timeRegulator.setTimePeriod(1.0f);
		timeRegulator.reset();
		hasTripOver = false;
	}
	public override void exit(UserRole owner)
	{
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		if(hasTripOver == false && timeRegulator.isReady(deltaTime))
		{
			hasTripOver = true;
			if(MathHelper.isProbabilityTrue(0.5f))
			{
				MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_LEFT,owner.transform);
			}
			else 
			{
				MonoInstance<CameraController>.instance.openEndCamera(EndCameraType.TACKLE_RIGHT,owner.transform);
			}
			// isTouchDown is set around the state change. UserStandUpState reads it in its update
			// rather than its enter.
			owner.isTouchDown = false;
			owner.stateMachine.changeState(UserStandUpState.getInstance());
			// A touchdown needs three things: none already counted for this owner, the ball
			// position inside the end zone, and this player on offence. Otherwise the tackle is
			// announced to players, both teams and the stadium.
			if(owner.hasInEndZone == false && owner.isInEndZone(owner.player.ballTransform.position) && owner.player.isOffensive())
			{
				owner.hasInEndZone = true;
				MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.ALL,MessageType.MSG_TOUCH_DOWN);
				owner.isTouchDown = true;
			}
			else 
			{
				MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.ALL_PLAYERS,MessageType.MSG_TACKLED);
				MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.BOTH_TEAMS,MessageType.MSG_TACKLED);
				MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.STADIUM,MessageType.MSG_TACKLED);
			}
		}
	}
}
