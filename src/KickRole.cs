/*
 * Runs the kicker. enter sets the maximum kick speed, places ball and kicker for a kickoff, then
 * starts a StateMachine in KickReadyState. The public calculate methods turn the kicker's position
 * and, for the user's team, a flick gesture into direction, speed and launch angle. The user's
 * kick skill level indexes the per-level tables, so it must stay within their six entries; other
 * teams read values from player parameters.
 */
using UnityEngine;

public class KickRole : BaseRole
{
	public StateMachine<KickRole> stateMachine; 
	public Vector3 kickOffDirection;
	public float[] kickRandomOffsetAngleList = new float[]{10f, 8f, 6f, 4f, 2.5f, 1f};
	public float[] kickAngleMapFactorList = new float[]{1f/3f, 1f/4f, 1f/5f, 1f/6f, 1f/7f, 1f/8f};
	public float[] kickMaxSpeedList = new float[]{20f, 20.4f,20.8f, 21.2f, 21.6f, 22f};
	public float maxKickSpeed = 18f;
	public float minKickSpeed = 13f;
	public float minKickAngle = 45f;
	public float maxKickAngle = 60f;
	public float kickOffSpeed = 18f;
	public float kickOffAngle = 50f;
	public Regulator timeRegulator = new Regulator(1);
	public KickRole() {

	}

	override public void start(Player owner) {
		base.start(owner);
		stateMachine = new StateMachine<KickRole>(this);
		stateMachine.setGlobalState(GlobalKickState.getInstance());
	}

	override public void enter(Player owner) {
		base.enter(owner);
		if (player.team.isUserTeam) {
			maxKickSpeed = kickMaxSpeedList[(int)UserCenter.getSkillUpgradeLevel(SkillType.KICK)];
		} else {
			maxKickSpeed =  player.getParameter().o_kick_maxKickSpeed;
		}
		if (Stadium.getInstance().gameStep == GameStep.KICK_OFF) {
			BallState ball = player.getBall().GetComponent<BallState>();
			// The ball is shown, made non-colliding and set at z = -25 yards when attacking
			// forward, otherwise +25, tilted 90° about x. The kicker is then placed
			// HolderRole.kickerOffset behind it.
			ball.gameObject.active = true;
			ball.setToNoCollisionBall();
			if (player.getAttackDireciton() == AttackDirection.FORWARD) {
				ball.transform.position = new Vector3(0, 0.14f, MathHelper.yard2meter(-25));
			} else {
				ball.transform.position = new Vector3(0, 0.14f, MathHelper.yard2meter(25));
			}
			
			ball.transform.eulerAngles = new Vector3(90, 0, 0);
			transform.position = ball.transform.position - transform.rotation * HolderRole.kickerOffset;
			// Random.Range with int arguments returns a whole number from -10 to 9, so the kickoff
			// heading varies in whole degrees.
			kickOffDirection = MathHelper.rotateDirection(player.getAttackDirectionVector3(), Random.Range(-10, 10));
		}
		stateMachine.initState(KickReadyState.getInstance());
		MonoInstance<CameraController>.instance.setKickEulerAngleX();
	}

	override public void exit() {
		stateMachine.exitState(); 
		MonoInstance<CameraController>.instance.resetEulerAngleX();
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

	override public void update(float deltaTime) {
		stateMachine.update(deltaTime);
	}

	public Vector3 calculateKickDirection() {
		Vector3 direction = player.getAttackDirectionVector3();
		if (player.team.isUserTeam) {
			
			Vector3 originalDirection = player.getAttackDirectionVector3();
			Vector2 realFlickDirection = StadiumSnapState.getInstance().gesture.getFlickDirection();
			// The flick's angle from straight up, 0 to 180°, is remapped by
			// getFixedRandomKickAngle and applied to the right or left of the attack direction,
			// matching the flick's side.
			float kickAngle = Vector3.Angle(Vector2.up, realFlickDirection);
			if (GameController.isDebugLog)
			Debug.Log("a: " + kickAngle);
			kickAngle = getFixedRandomKickAngle(kickAngle);
			if (GameController.isDebugLog)
			Debug.Log("b: " + kickAngle);
			if (MathHelper.isDirectionAtDirecitonRight(Vector2.up, realFlickDirection)) {
				direction = MathHelper.rotateDirection(originalDirection, kickAngle);
			} else {
				direction = MathHelper.rotateDirection(originalDirection, -kickAngle);
			} 
		} else {
			float randOffsetAngle = player.getParameter().o_kick_kickOffset;
			// Non-user teams get a uniform deviation within ± o_kick_kickOffset degrees.
			direction = MathHelper.rotateDirection(direction, Random.Range(-randOffsetAngle, randOffsetAngle));
		}
		return direction;
	}

	public float calculateKickSpeed() {
		float speed = maxKickSpeed;
		float distanceToPosts;
		if (player.getAttackDireciton() == AttackDirection.FORWARD) {
			distanceToPosts = Stadium.getInstance().boundry.yMax - transform.position.z;
		} else {
			distanceToPosts = -(Stadium.getInstance().boundry.yMin - transform.position.z);
		}
		// Beyond 40 units from the boundary the kick uses full speed. Closer in, the lerp factor
		// (distance - 10) / 30 is clamped to 0..1 by Mathf.Lerp. For example, 25 units with a
		// maximum of 20 gives 16.5.
		if (distanceToPosts > 40) {
			speed = maxKickSpeed;
		} else {
			speed = Mathf.Lerp( minKickSpeed, maxKickSpeed, (distanceToPosts - 10) / 30);
		}
		
		return speed;
	}

	public float calculateKickAngle() {
		float kickangle = minKickAngle;
		float distanceToPosts;
		if (player.getAttackDireciton() == AttackDirection.FORWARD) {
			distanceToPosts = Stadium.getInstance().boundry.yMax - transform.position.z;
		} else {
			distanceToPosts = -(Stadium.getInstance().boundry.yMin - transform.position.z);
		}
		if (distanceToPosts < 10) {
			if (GameController.isDebugLog)
			Debug.LogWarning("distanceToPosts < 10");
		}
		if (distanceToPosts > 40) {
			kickangle = minKickAngle;
		} else {
			
			// The angle rises as the kicker gets closer: 40 units or more gives 45°, 25 gives
			// 52.5°, and 10 or less gives 60°, since the factor is clamped.
			kickangle = Mathf.Lerp(minKickAngle, maxKickAngle, 1 - (distanceToPosts - 10) / 30);
		}
		
		return kickangle;
	} 

	public float getFixedRandomKickAngle(float realAngleFromStandard) {
		float chosenAngle = realAngleFromStandard;
		
		float minAngle = 0;
		
		float maxAngle = 30f;
		
		float maxSurfaceAngle = 45f;
		float mapFactor = 1f/3f;
		mapFactor = kickAngleMapFactorList[(int)UserCenter.getSkillUpgradeLevel(SkillType.KICK)];
		float normalFactor = 1f;
		// Flick angles below 30° are scaled by the level's mapFactor. The 30 to 45° band is
		// stretched linearly so the curve meets the raw angle again at 45°, and larger angles pass
		// unchanged. At level 0 (1/3), 15° gives 5°, 30° gives 10° and 37.5° gives 27.5°.
		float realAngleOfMaxAngle = mapFactor * (maxAngle - minAngle) + normalFactor * minAngle;
		float factorBetweenMaxAngleAndMaxSurfaceAngle = (maxSurfaceAngle - realAngleOfMaxAngle) / (maxSurfaceAngle - maxAngle);
		if (realAngleFromStandard < minAngle) {
			chosenAngle = normalFactor * realAngleFromStandard;
		} else if (realAngleFromStandard < maxAngle) {
			chosenAngle = mapFactor * (realAngleFromStandard - minAngle) + normalFactor * minAngle;
		} else if (realAngleFromStandard < maxSurfaceAngle) {
			chosenAngle = factorBetweenMaxAngleAndMaxSurfaceAngle * (realAngleFromStandard - maxAngle) + realAngleOfMaxAngle;
		} else {
			chosenAngle = realAngleFromStandard;
		}
		return chosenAngle;
	}

	public float getRandomOffsetAngle(float angle) {
		float offsetAngle = 0;
		if (player.team.isUserTeam) {
			offsetAngle = kickRandomOffsetAngleList[(int)UserCenter.getSkillUpgradeLevel(SkillType.KICK)];
		} else {
			offsetAngle = player.getParameter().o_kick_kickOffset;
		}
		// The level's table value applies for the user's team and the parameter value otherwise;
		// the angle is shifted uniformly within ± that amount.
		return angle + Random.Range(-offsetAngle, offsetAngle);
	}

}
