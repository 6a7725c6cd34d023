/*
 * Runs the user's dash or tackle lunge. Enter decides whether to aim: when the target is close and
 * the front test passes, it warns the target and points the dash at a predicted hit position,
 * turning the player only within 45 degrees. Update counts the dash time, then keeps steering
 * toward a target that has not tripped. The state leaves when the animation ends, to idle if the
 * target tripped and to run otherwise. The fields sit on the shared singleton and are reset in
 * enter.
 */
using UnityEngine;

public class UserDashState : State<UserRole> {
	/// <summary>
	/// Dash phase length in seconds. When it passes, isDash is cleared even though the animation
	/// may still be playing.
	/// </summary>
	public float dashTime = 0.6333333f;
	public bool hasDashOver = false;

	public float dashTimeFlag = 0;

	private bool willSetDirection = false;
	
	/// <summary>
	/// Largest angle in degrees between the computed dash direction and the current facing for
	/// which the player is turned to it.
	/// </summary>
	private float maxDashFixAngle = 45;
	
	public bool isWillFixToTargetDirection = false;
	
	private static UserDashState instance;
	private UserDashState()
	{	
	}
	public static UserDashState getInstance()
	{
		if( instance == null )
		{
			instance = new UserDashState();
		}
		return instance;
	}
	
	public override void onMessage(UserRole owner,Telegram telegram)
	{
		// A quarterback juke notice clears the aim flag.
		if(telegram.message == MessageType.MSG_QB_WILL_JUKE)
		{
			willSetDirection = false;
		}
	}
	
	public override void enter(UserRole owner)
	{
		willSetDirection = false;

		float disToEnemy = Vector3.Distance(owner.transform.position,owner.target.transform.position);
		// Aiming happens only when the target is closer than 7 units and the front test on this
		// player and the ball holder passes. The target is then sent a tackle message.
		if(disToEnemy < 7 && MathHelper.isTransfromAtTransformFront(owner.transform,owner.player.getBallHolder().transform))
		{
			willSetDirection = true;
			MessageDispatcher.sendMessage(owner.player,owner.target,MessageType.MSG_TACKLE_YOU);
		}
		
		MonoInstance<AudioController>.instance.playSound(AudioName.DASH);
		owner.isDash = true;
		dashTimeFlag = 0;
		hasDashOver = false;
		
		if(owner.isAutoDash)
		{
			MonoInstance<CameraController>.instance.isSmoothRotation = true;
		}
		else 
		{
			if(willSetDirection)
			{
				if(owner.target.isInMoveAnimation)
				{
					Vector3 velocity = owner.target.getMoveAnimationVelocity();
					// A moving target is led using its animation velocity, with 7 * 1.2 = 8.4
					// passed as the distance argument. A still target uses a dash target position
					// instead.
					Vector3 hitPos = MathHelper.getHitPos(owner.transform,owner.target.transform,7f * 1.2f, velocity.magnitude,velocity.normalized);
					owner.dashDirection = (hitPos - owner.transform.position).normalized;
				}
				else 
				{
					owner.dashDirection = (MathHelper.getDashTargetPos(owner.player,owner.target, 7f * 1.2f) - owner.transform.position).normalized;
				}
				// canHit is static state set by the MathHelper call just above, so it must be read
				// after that call.
				if(MathHelper.canHit == true)
				{  
					// For example, a 30-degree offset turns the player and enables smooth camera
					// rotation. A 60-degree offset drops aiming, and the dash keeps its current
					// facing.
					if(Vector3.Angle(owner.dashDirection,owner.transform.forward) < maxDashFixAngle)
					{
						Debug.LogWarning("do fix direction."+("angle:" + Vector3.Angle(owner.dashDirection,owner.transform.forward)));
						owner.faceDirection(owner.dashDirection);
						MonoInstance<CameraController>.instance.isSmoothRotation = true;
					}
					else 
					{
						willSetDirection = false;
						Debug.LogWarning("can't fix, angle:" + Vector3.Angle(owner.dashDirection,owner.transform.forward));
					}
				}
			}
		}
		owner.animationCtrl.dash(owner.isAutoDash);
		// Dash speed is set to 1.0 only for a manual, aimed dash that can hit.
		if(owner.isAutoDash == false && willSetDirection && MathHelper.canHit == true)
		{
			owner.animationCtrl.setDashSpeed(1.0f);
		}
		owner.speed = 0;

	}
	
	public override void exit(UserRole owner)
	{
		owner.animationCtrl.recoverFromAnimationMove();
		owner.isDash = false;
		if(owner.isAutoDash)
		{
			MonoInstance<CameraController>.instance.isSmoothRotation = false;
		}
		// Smooth camera rotation is cleared on every exit, whichever branch of enter set it.
		MonoInstance<CameraController>.instance.isSmoothRotation = false;
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		if(hasDashOver == false)
		{
			// dashTimeFlag is zeroed in enter. Once it reaches dashTime, the dash phase ends and
			// the code decides whether to keep steering, based on whether the target tripped.
			if(dashTimeFlag < dashTime)
			{
				dashTimeFlag += deltaTime;
			}
			else 
			{
				hasDashOver = true;
				owner.isDash = false;
				if(owner.target.getPlayerState() == PlayerState.TRIP)
				{
					isWillFixToTargetDirection = false;
				}
				else 
				{
					isWillFixToTargetDirection = true;
				}
			}			
		}
		else 
		{
			if(isWillFixToTargetDirection)
			{
				Vector3 dashMoveDirection = owner.target.transform.position - owner.transform.position;
				// With deltaTime * 2 as the lerp weight, at 60 fps each frame moves about 3% of
				// the way toward the target direction.
				owner.direction = Vector2.Lerp(owner.direction,MathHelper.vector3To2(dashMoveDirection).normalized,deltaTime * 2);
				owner.smoothFaceCurrentDirection(deltaTime * 10);
			}
		}
		
		// Leaving the state follows the animation, not dashTime.
		if(owner.animationCtrl.isPlaying()==false)
		{
			if(owner.target.getPlayerState() == PlayerState.TRIP)
			{
				owner.stateMachine.changeState(UserIdleState.getInstance());
			}
			else 
			{
				owner.stateMachine.changeState(UserRunState.getInstance());
			}

		}
	}
}
