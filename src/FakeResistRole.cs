/*
 * Keeps a blocker idle until MSG_COMPLETE_WAVE sends it back to RESIST after a random delay of up
 * to 0.5 s; meanwhile it reports PlayerState.IDLE.
 */
using UnityEngine;

/// <summary>
/// Idle placeholder for a blocker; only a MIDDLE player moves, following a point 1.5 m behind the target.
/// </summary>
public class FakeResistRole : BaseRole 
{
	public Regulator timeRegulator = new Regulator(1.0f);
	public FakeResistRole() { 
	}

	override public void start(Player owner) {
		base.start(owner);
	}

	override public void enter(Player owner) {
		base.enter(owner);
		animationCtrl.blendIdle();
		speed = 0;
		// Steering is recomputed every 0.1 s in update, while facing is smoothed every frame.
		timeRegulator.setTimePeriod(0.1f);
		timeRegulator.forceReady();
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_COMPLETE_WAVE) {
			float delayTime =  Random.Range(0, 0.5f);
			player.delayChangeRole(RoleType.RESIST,delayTime);
		}
	}

	override public void update(float deltaTime) {
		if (player.posType == PosType.MIDDLE) {
			if (timeRegulator.isReady(deltaTime)) { 
				direction = MathHelper.vector3To2(target.transform.position - target.transform.forward * 1.5f- transform.position).normalized;
				// Within 3 units it matches the target's speed to keep its trailing spot; farther
				// away it closes the gap at maxSpeed.
				if (Vector3.Distance(transform.position, target.transform.position) < 3) {
					speed = target.speed;
				} else { 
					speed = player.maxSpeed;
				}
				if (speed > 0.1f) {
					animationCtrl.blendRun();
				} else {
					animationCtrl.blendIdle();
				}
			}
			smoothFaceCurrentDirection(deltaTime * 10);
		}
		
	}

	override public PlayerState getPlayerState() {
		return PlayerState.IDLE;
	}
}
