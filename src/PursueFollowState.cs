/*
 * Tails the target, copying its speed (capped at max speed) and its direction whenever the
 * regulator is ready. Falling more than 2 units away requests pursuit, and a target slower than
 * 0.1 requests waiting. If both conditions hold, the wait change is issued last.
 */
using UnityEngine;

public class PursueFollowState : State<PursueRole>
{
	static PursueFollowState instance ;
	
	PursueFollowState ()
	{}
	
	public static PursueFollowState getInstance ()
	{
		if (instance == null) {
			instance = new PursueFollowState ();
		}
		
		return instance;
	}
	
	public override void enter (PursueRole owner)
	{
		owner.animationCtrl.blendRun ();
		owner.timeRegulator.forceReady();
	}
	
	public override void update (PursueRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {	
			owner.speed = owner.target.speed;
			if (owner.speed > owner.player.maxSpeed)
				owner.speed = owner.player.maxSpeed;
			owner.direction = owner.target.direction;
		}
		
		if (Vector3.Distance(owner.transform.position, owner.target.transform.position)  > 2)
			owner.stateMachine.changeState(PursuePursueState.getInstance());
		if (owner.target.speed < 0.1f)
			owner.stateMachine.changeState(PursueWaitState.getInstance());
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
	}
}
