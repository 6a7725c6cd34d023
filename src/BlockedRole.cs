/*
 * Holds a player who has been engaged by a blocker, freezing it in the blocked animation until it
 * breaks free. enter decides once whether a break-free will happen and after how long. update
 * waits on timeRegulator, then moves this player to GET_RID_OF_RESIST and its blocker to
 * BE_GOTTEN_RID_OF_RESIST together. An MSG_GO_TACKLE telegram triggers the same pair with a shared
 * random delay. exit restores the collider, hides the mask and sets hasPassTackled.
 */
using UnityEngine;

public class BlockedRole : BaseRole
{
	public bool willGetRidOf;
	private float[] diffcultyFactor = new float[] {1f, 0.8f, 0.6f, 0.4f, 0.3f };
	public Regulator timeRegulator = new Regulator(2);
	public BlockedRole() {
	}

	override public void start(Player owner) {
		base.start(owner);
	}

	override public void enter(Player owner) {
		base.enter(owner);
		// willGetRidOf starts true and is cleared by the branches below. While it is false, update
		// never releases the player, so only a telegram or another role change ends the block.
		willGetRidOf = true;
		speed = 0;
		 
		animationCtrl.blendBlocked();
		
		
		int repeat = FormationController.repeatCount;
		repeat = repeat > diffcultyFactor.Length - 1 ? diffcultyFactor.Length - 1 : repeat;
		float toRunTime = 1f;
		// Kickoff and interception use a random wait from the parameter range. When the pass is
		// available, the wait is passWaitTime, but only if the controlling team is the user's,
		// hasPassTackled (set by exit) is still false and that time is not negative.
		if (Stadium.getInstance().gameStep == GameStep.KICK_OFF|| Stadium.getInstance().gameStep == GameStep.INTERCEPTION) {
			Vector2 timeRandomRange = player.getParameter().d_kickoff_getRidOfTime;
			toRunTime = Random.Range(timeRandomRange.x, timeRandomRange.y);
		} else if (player.getBallHolder().canPass()) {
			if (Stadium.getInstance().currentCtrlTeam.isUserTeam) {
				if (player.hasPassTackled || player.passWaitTime < 0) {
					willGetRidOf = false;
				} else {
					toRunTime = player.passWaitTime;
				}
			} else {
				willGetRidOf = false;
			}
		} else {
			willGetRidOf = false;
		}
		timeRegulator.setTimePeriod(toRunTime * 1f);
		timeRegulator.reset();
		this.target = player.getBallHolder();
		player.disableCollider();
		MonoInstance<BlockerMask>.instance.showMask(player);
 
	}


	override public void exit() {
		player.enableCollider();
		MonoInstance<BlockerMask>.instance.hideMask(player);
		animationCtrl.stopBlocked();
		player.hasPassTackled = true;
	}

	override public PlayerState getPlayerState() {
		return PlayerState.BLOCKED;
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_GO_TACKLE) {
			// Both players get the same delay so the pair's animations begin together.
			float delayTime =  Random.Range(0, 0.5f);
			player.delayChangeRole(RoleType.GET_RID_OF_RESIST,delayTime);
			Player playerResistMe = player.getWhoResistMe();
			if (playerResistMe != null) {
				playerResistMe.delayChangeRole(RoleType.BE_GOTTEN_RID_OF_RESIST,delayTime);
			}
		}
	}

	override public void update(float deltaTime) {
		if(willGetRidOf && timeRegulator.isReady(deltaTime)) {
			bool goTackle = false;
			// During a normal running play the release waits until the team reports that the RB
			// has received the ball; in any other step it happens as soon as the timer is ready.
			if (Stadium.getInstance().gameStep == GameStep.NORMAL && Stadium.getInstance().offensiveType == OffensiveType.RUN) {
				if (player.team.hasRbReceviedBall()) {
					goTackle = true;
				} else {
					goTackle = false;
				}
			} else {
				goTackle = true;
			}

			if (goTackle) {
				player.changeRole(RoleType.GET_RID_OF_RESIST);
				Player playerResistMe = player.getWhoResistMe();
				if (playerResistMe != null) {
					playerResistMe.changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
				}
			}
			

		}
		
	}
}
