/*
 * Throws the ball from the user's flick. Enter picks a direction and a distance: in the tutorial
 * it aims at a chosen receiver; otherwise it maps flick speed, the receiver's position and the
 * pass-distance skill onto a distance capped by the field boundary. It then turns that distance
 * into a launch speed. Update releases the ball once after a short delay, hands the player the
 * waiting role and notifies players, stadium and camera.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserPassState : State<UserRole> {
	/// <summary>
	/// Range of the remapped flick speed: the input is clamped to 1 to 12, and midSpeed maps to 6.
	/// </summary>
	private const float curveMinValue = 1.0f;
	private const float curveMaxValue = 12.0f;
	private const float curveStandardMidValue = 6.0f;

	/// <summary>
	/// Delay of 0.7 / 3, about 0.233 seconds, from entering the state to releasing the ball.
	/// </summary>
	private float throwTimeDelay = 0.7f / 3;
	public float throwSpeed = 8;
	private Vector3 throwDirection = Vector3.forward;
	private bool hasThrowOut = false;
	private float timeFlag = 0;
	
	
	private bool isPassEffect;
	
	private static UserPassState instance;
	private UserPassState()
	{	
	}
	public static UserPassState getInstance()
	{
		if( instance == null )
		{
			instance = new UserPassState();
		}
		return instance;
	}
	
	/// <summary>
	/// Piecewise-linear remap that sends 1 to 1, midSpeed to 6 and 12 to 12. For example, with
	/// midSpeed 3, a flick of 7.5 gives (7.5 - 3) / 9 * 6 + 6 = 9, and a flick of 2 gives (2 - 1) /
	/// 2 * 5 + 1 = 3.5. midSpeed must lie strictly between 1 and 12; here it comes from Lerp(3,
	/// 10).
	/// </summary>
	private float getFixedFlickSpeed(float flickSpeed,float midSpeed)
	{
		flickSpeed = Mathf.Clamp(flickSpeed,curveMinValue,curveMaxValue);
		float fixedFlickSpeed = flickSpeed;
		if(flickSpeed > midSpeed)
		{
			fixedFlickSpeed = (flickSpeed - midSpeed) / (curveMaxValue - midSpeed) * curveStandardMidValue + curveStandardMidValue;
		}
		else 
		{
			fixedFlickSpeed = (flickSpeed - curveMinValue) / (midSpeed - curveMinValue) * (curveStandardMidValue - curveMinValue) + curveMinValue;
		}
		return fixedFlickSpeed;
	}
	
	public override void enter(UserRole owner)
	{
		if(GameData.isInTutorial == false)
		{
			MonoInstance<OperationHint>.instance.stopHint(OperationHintType.FLICK);
		}
		owner.animationCtrl.pass();
		// Default distance, used when the throw points more than 88 degrees away from the attack
		// direction or no receiver is found.
		float passDistance = 5;
		
		if(GameData.isInTutorial)
		{
			// The receiver is chosen with the throwDirection left from the previous pass, which is
			// forward before any throw. The aim point is 4 ahead of the receiver, plus 4 extra
			// distance.
			Player player = owner.player.team.wantedPassTo(owner.transform.position,throwDirection);
			Vector3 passTargetPos = player.transform.position + player.transform.forward * 4.0f;
			passDistance = Vector3.Distance(owner.transform.position,passTargetPos) + 4;
			throwDirection = (passTargetPos - owner.transform.position).normalized;
		}
		else
		{
			// The 2D flick direction is rotated by the player's facing into world space.
			throwDirection = (owner.transform.rotation * MathHelper.vector2To3(owner.gesture.getFlickDirection()));
			
			
			float angle = Vector3.Angle(owner.player.getAttackDirectionVector3(),throwDirection);
			if(angle > 88)
			{
				isPassEffect = false;
			}
			else 
			{
				isPassEffect  = true;
			}
			
			if(isPassEffect)
			{
				Player player = owner.player.team.wantedPassTo(owner.transform.position,throwDirection);
				if(player != null)
				{
					float minDistanceZFromReceiver;
					float maxDistanceZFromReceiver;
					
					// The z window for the throw comes from the team's run rectangle, or from 5
					// yards behind to 2 yards past the receiver. In the second case the window is
					// floored at 5 and 7 units.
					if(player.hasRunPosInRect)
					{
						minDistanceZFromReceiver = owner.player.team.curRunPosRect.yMin - owner.transform.position.z;
						maxDistanceZFromReceiver = owner.player.team.curRunPosRect.yMax - owner.transform.position.z ;
					}
					else 
					{
						minDistanceZFromReceiver = player.transform.position.z  - owner.transform.position.z - MathHelper.yard2meter(5);
						maxDistanceZFromReceiver = player.transform.position.z  - owner.transform.position.z + MathHelper.yard2meter(2);
					
						minDistanceZFromReceiver = minDistanceZFromReceiver < 5 ? 5:minDistanceZFromReceiver;
						maxDistanceZFromReceiver = maxDistanceZFromReceiver < 7 ? 7:maxDistanceZFromReceiver;
					}
					
					float distanceZFromReceiver = player.transform.position.z - owner.transform.position.z;
					// Where the receiver sits in the window, from 0 at its near edge to 1 at its
					// far edge. It also sets midSpeed between 3 and 10.
					float factorReceiverInPassRect = Mathf.Clamp01((distanceZFromReceiver - minDistanceZFromReceiver) / (maxDistanceZFromReceiver - minDistanceZFromReceiver));
					
					float midSpeed = Mathf.Lerp(3,10,factorReceiverInPassRect);
					float flickSpeed = owner.gesture.getFlickSpeed() / Screen.height;
					float factor = owner.player.flickCurve.Evaluate(getFixedFlickSpeed(flickSpeed,midSpeed));
					
					// A positive curve value moves the factor up from the receiver factor toward
					// 1; a negative one scales it down toward 0. For example, with a receiver
					// factor of 0.5, a value of 0.4 gives 0.7 and -0.4 gives 0.3.
					if(factor >= 0)
					{
						factor = factorReceiverInPassRect + (1.0f - factorReceiverInPassRect) * factor;
					}
					else //factor < 0
					{
						factor = factorReceiverInPassRect * (1.0f + factor);
					}
					
					if(GameController.isDebugLog)
					{
						Debug.Log("factor:"+factor);
						Debug.Log("factorReceiverInPassRect:"+factorReceiverInPassRect);
						Debug.Log("flickSpeed:"+flickSpeed);
						Debug.Log("distanceZFromReceiver:"+distanceZFromReceiver);
					}
					
					float maxPassDistance = UserRole.maxPassDistanceList[(int)UserCenter.getSkillUpgradeLevel(SkillType.MAX_PASS_DISTANCE)];
					
					float cosA = Mathf.Cos(angle * Mathf.Deg2Rad);

					// Dividing the z window by cos(angle) turns it into distances along the
					// slanted throw, so the skill maximum is raised to reach at least the window's
					// far edge.
					float minTempDistance = minDistanceZFromReceiver / cosA;
					float maxTempDistance = maxDistanceZFromReceiver / cosA;
					if(maxPassDistance < maxTempDistance)
					{
						maxPassDistance = maxTempDistance;
					}
					
					Vector3 boundryPos = getHitBoundryPos(owner.transform.position,throwDirection,Stadium.getInstance().boundry);
					float maxCanPassDistance = Vector3.Distance(owner.transform.position,boundryPos);
					// The maximum is then cut to the distance from the player to the field
					// boundary along the throw.
					if(maxPassDistance > maxCanPassDistance)
					{
						maxPassDistance = maxCanPassDistance;
					}
					minTempDistance = Mathf.Clamp(minTempDistance,7,maxPassDistance);
					
					// The final distance is interpolated between the clamped near distance and the
					// maximum using the blended factor.
					passDistance = minTempDistance + factor * (maxPassDistance - minTempDistance);
				
					if(GameController.isDebugLog)
					{
						Debug.LogWarning("passDistance" + passDistance);
					}
				}
			}
		}
		// Speed is sqrt(d^2 * g / (2 * (d * sqrt(2) / 2 + 1.8))), with g taken as
		// -Physics.gravity.y. For d = 20 and g = 9.81, that is sqrt(3924 / 31.88), about 11.09.
		throwSpeed = Mathf.Sqrt(passDistance * passDistance * -Physics.gravity.y  / (((passDistance * Mathf.Sqrt(2) / 2) + 1.8f) * 2));
		
		hasThrowOut = false;
		timeFlag = 0;
		
		// Flags are reset here because the singleton is reused for each pass.
		EventManager.onPass();
	}
	
	/// <summary>
	/// Intersects the ray with the sidelines, taken as x = plus or minus width / 2, and with the
	/// end lines yMax and yMin. The sideline hit is used when its z is within yMin to yMax. For
	/// example, from the origin along (0.6, 0, 0.8) with width 50, the distance is 25 / 0.6, about
	/// 41.7, and the hit z is 33.3.
	/// </summary>
	public Vector3 getHitBoundryPos(Vector3 startPos, Vector3 direction,Rect boundry)
	{
		Vector3 hitPos1 = Vector3.right * 1000;
		Vector3 hitPos2 = Vector3.forward * 1000;
		if(direction.x > 0)
		{
			float angle = Vector3.Angle(direction,Vector3.right);
			float distance = (boundry.width * 0.5f - startPos.x) / Mathf.Cos(angle * Mathf.Deg2Rad) ;
			hitPos1 = startPos + direction * distance;
		}
		else 
		{
			float angle = Vector3.Angle(direction,-Vector3.right);
			float distance = (boundry.width * 0.5f + startPos.x) / Mathf.Cos(angle * Mathf.Deg2Rad) ;
			hitPos1 = startPos + direction * distance;
		}
		
		if(direction.z > 0)
		{
			float angle = Vector3.Angle(direction,Vector3.forward);
			float distance = (boundry.yMax - startPos.z) / Mathf.Cos(angle * Mathf.Deg2Rad) ;
			hitPos2 = startPos + direction * distance;
		}
		else 
		{
			float angle = Vector3.Angle(direction,-Vector3.forward);
			float distance = (- boundry.yMin  + startPos.z) / Mathf.Cos(angle * Mathf.Deg2Rad) ;
			hitPos2 = startPos + direction * distance;
		}
		
		if(hitPos1.z <= boundry.yMax && hitPos1.z >= boundry.yMin)
		{
			return hitPos1;
		}
		return hitPos2;
	}
	
	public override void exit(UserRole owner)
	{
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		timeFlag+=deltaTime;
		// hasThrowOut makes the release happen once, on the first frame after the delay.
		if(hasThrowOut == false && timeFlag > throwTimeDelay)
		{
			owner.swapBallWhenThrow();
			owner.throwBall(throwDirection,throwSpeed);
			hasThrowOut = true;
			
			// The ball is thrown before the role change and the pass messages, so receivers and
			// the camera see a ball already in flight.
			owner.player.changeRole(RoleType.WAIT);
			owner.player.team.onPass();
			MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.ALL_PLAYERS,MessageType.MSG_PASS_BALL);
			MessageDispatcher.broadcastMessage(owner.player,MessageSendTarget.STADIUM,MessageType.MSG_PASS_BALL);
			MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_BALL);
		}
	}
}
