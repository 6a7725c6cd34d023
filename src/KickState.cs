/*
 * Plays the kick animation, then releases the ball once when summed update time passes
 * outFootTime. In normal play it uses the owner's computed direction, speed and angle, with fixed
 * values in the tutorial. On a kick-off it uses the owner's kick-off settings with a random speed.
 * It then broadcasts messages and sets roles and the camera. When the clip ends, the kicker
 * returns to KickReadyState, or after a kick-off to the zone-defense role.
 */
using UnityEngine;

public class KickState : State<KickRole>
{
	public const float outFootTime = 0.73333335f;

	static KickState instance;

	/// <summary>
	/// These fields sit on the shared instance; enter resets hasKickOut and timeFlag so that each
	/// kick starts fresh.
	/// </summary>
	Vector3 kickDirection = Vector3.forward;
	float kickSpeed = 20f;

	float kickAngle;
		
	bool hasKickOut = false;
	
	float timeFlag = 0;
	
	private KickState ()
	{}
	
	public static KickState getInstance ()
	{
		if (instance == null) {
			instance = new KickState ();
		}
		
		return instance;
	}
	
	public override void enter (KickRole owner)
	{
		hasKickOut = false;
		owner.animationCtrl.kick ();
		// The direction is fixed at entry, while speed and angle are computed only at release.
		kickDirection = owner.calculateKickDirection ();
		
		owner.timeRegulator.setTimePeriod (0.1f);
		owner.timeRegulator.reset ();
		timeFlag = 0;
	}
	
	public override void exit (KickRole owner)
	{
	}
	
	public override void update (KickRole owner, float deltaTime)
	{
		// Example with 0.02 s frames: 36 updates sum to 0.72 and 37 sum to 0.74, so release
		// happens on the 37th update.
		timeFlag = timeFlag + deltaTime;
		if (!hasKickOut && timeFlag > KickState.outFootTime) {
            if (Stadium.getInstance().gameStep != GameStep.KICK_OFF)
            {
                kickSpeed = owner.calculateKickSpeed();
                kickAngle = owner.calculateKickAngle();
                if (GameController.isDebugLog) {
                    Debug.Log("kickSpeed: " + kickSpeed);
                    DebugHelper.logVector3(kickDirection);
                    Debug.Log("kickAngle: " + kickAngle);
                }
                owner.player.team.snapReceiver.currentRole.swapBallWhenThrow();
                
                // The tutorial overrides replace the computed speed and angle, and also replace
                // the direction taken in enter.
                if (GameData.isInTutorial) {
                    kickSpeed = owner.minKickSpeed;
                    kickAngle = owner.maxKickAngle;
                    kickDirection = owner.player.getAttackDirectionVector3();
                }
                
                owner.kickBall(kickDirection, kickSpeed, kickAngle);
            }else
            {
                // kickoff
                MonoInstance<BallState>.instance.revertFromNoCollision();
                // Kick-off speed is drawn between kickOffSpeed - 0.2 and kickOffSpeed + 0.5; for
                // example, 20 gives a value from 19.8 to 20.5.
                owner.kickBall(owner.kickOffDirection, UnityEngine.Random.Range (owner.kickOffSpeed - 0.2f, owner.kickOffSpeed + 0.5f), owner.kickOffAngle);
            }
			hasKickOut = true;
			MonoInstance <AudioController>.instance.playSound (AudioName.KICK);
			
			if (Stadium.getInstance().gameStep != GameStep.KICK_OFF)
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_HAS_KICK_OUT) ;
			// On a kick-off, the opposing team's kick-off receiver takes the receive role. If this
			// is the user's team, the player at the formation's user index also becomes the user.
			if (Stadium.getInstance().gameStep == GameStep.KICK_OFF) {
				MessageDispatcher.broadcastMessage (owner.player, MessageSendTarget.STADIUM, MessageType.MSG_START_GAME) ;
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_START_GAME);
                owner.player.team.opponent.kickOffReceiver.changeRole(RoleType.RECEIVE);
                
                if (owner.player.team.isUserTeam) {
                    owner.player.team.players[owner.player.team.formation.userIndex].changeRole(RoleType.USER);
                }
                
                if (!owner.player.team.isUserTeam) {
                    MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_BALL);
		            MonoInstance<CameraController>.instance.isAutoSetToFollowPlayer = true;
                    MonoInstance<CameraController>.instance.isSmoothFollow = false;
                }
                    
			}else
            {
                if (owner.player.team.isUserTeam)
                    MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_BALL);
            }
		}
		
		
		if (hasKickOut) {
			// Once the regulator reports ready after the release, its period grows to 5 s. Outside
			// kick-off, a computer team's camera is then forced to follow the ball.
			if (owner.timeRegulator.isReady (deltaTime)) {
				owner.timeRegulator.setTimePeriod (5f);
				
				if (Stadium.getInstance().gameStep != GameStep.KICK_OFF)
					if (!owner.player.team.isUserTeam) {
    					MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_BALL);
                        MonoInstance<CameraController>.instance.camearFlyFollow.forceToFollowPos();
                    }
			}
		}
		
		// The kick clip must run longer than outFootTime, because this exit does not wait for
		// hasKickOut.
		if (!owner.animationCtrl.isPlaying ()) {
			owner.animationCtrl.recoverFromAnimationMove();
			if (Stadium.getInstance ().gameStep == GameStep.KICK_OFF) {
				owner.player.changeRole (RoleType.ZONE_DEFENSE); 
			} else {
				owner.stateMachine.changeState (KickReadyState.getInstance ());	
			}
		}

	}
}
