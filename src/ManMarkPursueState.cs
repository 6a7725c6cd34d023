/*
 * Chases the target at max speed, re-aiming every 0.3 s from the first update. Within
 * slowDown_DistancFromTarget it caps speed at the target's speed until the next tick. It drops to
 * slow follow once the target is in RUNPOS_LEFT_RIGHT; no other path leaves this state.
 */
using UnityEngine;

public class ManMarkPursueState : State<ManMarkRole>
{
	static ManMarkPursueState instance ;
	
	ManMarkPursueState ()
	{}
	
	public static ManMarkPursueState getInstance ()
	{
		if (instance == null) {
			instance = new ManMarkPursueState ();
		}
		
		return instance;
	}
	
	public override void enter (ManMarkRole owner)
	{
		owner.animationCtrl.blendRun ();
		owner.timeRegulator.setTimePeriod(0.3f);
		owner.timeRegulator.forceReady();
	}
	

	public override void update (ManMarkRole owner, float deltaTime)
	{
		float distance = Vector3.Distance(owner.transform.position, owner.target.transform.position);
		if (owner.timeRegulator.isReady(deltaTime)) {
			owner.speed = owner.player.maxSpeed ;
			owner.direction = MathHelper.vector3To2(owner.calculateDirection());
		}
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
		
		if (distance < owner.slowDown_DistancFromTarget) {
			if (owner.target.speed < owner.speed) {
				owner.speed = owner.target.speed ;
			}
		
			if (owner.target.getPlayerState () == PlayerState.RUNPOS_LEFT_RIGHT)
				owner.stateMachine.changeState (ManMarkSlowFollowState.getInstance ());
		}
		
		
	}
		
}
