/*
 * Plays a break-free animation for a player shaking off its blocker, with the collider off and
 * timeRegulator capping it at 1.1 s. It then sends the player to MOVE_TO_FORWARD if the opposing
 * team can still pass, otherwise to TACKLE.
 */
using UnityEngine;

public class GetRidOfResistRole : BaseRole {
	public Regulator timeRegulator = new Regulator(1.0f);
	public bool isTimeOut;
	public GetRidOfResistRole() {
	}

	override public void start(Player owner) {
		base.start(owner);
	}

	override public void enter(Player owner) {
		base.enter(owner);
		speed = 0;
		Vector3 direction = transform.forward;
		Player playerResistMe = player.getWhoResistMe();
		if (playerResistMe != null) {
			direction = playerResistMe.transform.position - transform.position;
		}
		// The side of the move follows where the blocker stands. Within 10° of straight ahead it
		// is a coin flip, otherwise it is the blocker's side. With no blocker, direction stays the
		// player's own forward, so the side is random.
		if (Vector3.Angle(transform.forward, direction) < 10f) {
			animationCtrl.getRidOf(MathHelper.isProbabilityTrue(0.5f));
		} else if (MathHelper.isDirectionAtDirecitonRight(transform.forward, direction)) {
			animationCtrl.getRidOf(true);
		} else {
			animationCtrl.getRidOf(false);
		}
		player.disableCollider();
		timeRegulator.setTimePeriod(1.1f);
		timeRegulator.reset();
		isTimeOut = false;
	}


	override public void exit() {
		animationCtrl.recoverFromAnimationMove();
		player.enableCollider();
	}

	override public void update(float deltaTime) {
		if (timeRegulator.isReady(deltaTime)) {
			isTimeOut = true;
			animationCtrl.stopOnceAnim();
		}
		if(!animationCtrl.isPlaying() || isTimeOut) {
			if (player.team.opponent.canPass) {
				player.changeRole(RoleType.MOVE_TO_FORWARD);
			}else { 
				player.changeRole(RoleType.TACKLE); 
			}
		}
	}
}
