/*
 * Sets up the holder for a place kick and leaves the rest to a StateMachine. enter registers the
 * player as the team's snapReceiver, starts HolderReadyState, turns it to face its own left and
 * positions the team's ballKicker.
 */
using UnityEngine;

public class HolderRole : BaseRole
{
	public static Vector3 kickerOffset = new Vector3(1.931f, 0, 5.176f);
	public static Vector3 ballPutDownOffset = new Vector3(0.075f, 0.112f, 0.601f);
	public StateMachine<HolderRole> stateMachine;
	public HolderRole() {
	}

	override public void start(Player owner) {
		base.start(owner);
		stateMachine = new StateMachine<HolderRole>(this);
		stateMachine.setGlobalState(GlobalHolderState.getInstance());
	}

	override public void enter(Player owner) {
		base.enter(owner);
		player.team.snapReceiver = player; 
		stateMachine.initState(HolderReadyState.getInstance());
		faceDirection(-owner.transform.right);
		Transform kicker = player.team.ballKicker.transform;
		// The ball spot is the holder's position plus ballPutDownOffset in the holder's frame. The
		// kicker is placed so that kickerOffset, in its own frame, reaches that spot, as KickRole
		// does at kickoff, and is then dropped to y = 0.
		kicker.position = transform.position + transform.rotation * ballPutDownOffset - kicker.rotation * kickerOffset;
		kicker.position = new Vector3(kicker.position.x, 0, kicker.position.z);
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

	override public void exit() {
		animationCtrl.reset();
	}

	override public void update(float deltaTime) {
		stateMachine.update(deltaTime);
	}
}
