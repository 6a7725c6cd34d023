/*
 * Closes on the target at mid speed, re-aiming every 0.2 s from the first update because entry
 * forces the regulator ready. Near the target it caps speed at the target's speed, and it switches
 * to slow follow if the target is in RUNPOS_LEFT_RIGHT. When timeCount, reset on entry, becomes
 * ready, it escalates to pursuit.
 */
using UnityEngine;

public class ManMarkMidSpeedFollowState : State<ManMarkRole>
{
	static ManMarkMidSpeedFollowState instance ;
	
	ManMarkMidSpeedFollowState ()
	{}
	
	public static ManMarkMidSpeedFollowState getInstance ()
	{
		if (instance == null) {
			instance = new ManMarkMidSpeedFollowState ();
		}
		
		return instance;
	}
	
	public override void enter (ManMarkRole owner)
	{
		owner.timeRegulator.setTimePeriod(0.2f);	
		owner.timeRegulator.forceReady();
		owner.animationCtrl.blendSlowRun ();
		
		owner.timeCount.reset ();
	}
	
	public override void update (ManMarkRole owner, float deltaTime)
	{
		float distance = Vector3.Distance(owner.transform.position, owner.target.transform.position);
		if (owner.timeRegulator.isReady (deltaTime)) {
			owner.speed = owner.player.midSpeed ;
			owner.direction = MathHelper.vector3To2(owner.calculateDirection());
		}
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
		
		
		if (distance < owner.slowDown_DistancFromTarget) {
			if (owner.target.speed < owner.speed) {
				// This cap lasts only until the next regulator tick restores midSpeed.
				owner.speed = owner.target.speed ;
			}
			
			if (owner.target.getPlayerState () == PlayerState.RUNPOS_LEFT_RIGHT)
				owner.stateMachine.changeState (ManMarkSlowFollowState.getInstance ());
		}
		
		if (owner.timeCount.isReady(deltaTime))
			owner.stateMachine.changeState (ManMarkPursueState.getInstance());
	}
}
