/*
 * Celebration role: the player stands still and replays the happy animation after a random delay
 * of up to 1.5 s. For a non-user player, a 50% roll sends it to WALK_AROUND on the first update
 * instead.
 */
using UnityEngine;

public class HappyRole : BaseRole {
	public Regulator timeToDelay = new Regulator(1);
	private bool willChangeToWalkAround;
	public HappyRole() {
	}

	override public void start(Player owner) {
		base.start(owner);
	}

	override public void enter(Player owner) {
		base.enter(owner);
		animationCtrl.blendIdle();
		speed = 0;
		timeToDelay.setTimePeriod(Random.Range(0,1.5f));
		timeToDelay.reset();
		player.enableCollider();
		// Every coroutine on the player is stopped before celebrating, so none keeps running into
		// this role.
		player.StopAllCoroutines();
		if (MathHelper.isProbabilityTrue(0.5f) && !player.isUser()) {
			willChangeToWalkAround = true;
		} else {
			willChangeToWalkAround = false;
		}
	}



	override public void update(float deltaTime) {
		if (willChangeToWalkAround) {
			player.changeRole(RoleType.WALK_AROUND);
			return;
		}
		speed = 0;
		if (!animationCtrl.isPlaying() && timeToDelay.isReady(deltaTime)) {
			animationCtrl.happy(); 
		}
	}
}
