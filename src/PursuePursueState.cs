/*
 * Runs at max speed along the owner's computed direction, re-aiming at a random 0.1 to 0.3 s
 * interval that starts on the first update.
 */
using UnityEngine;

public class PursuePursueState : State<PursueRole>
{
	static PursuePursueState instance ;
	
	PursuePursueState ()
	{}
	
	public static PursuePursueState getInstance ()
	{
		if (instance == null) {
			instance = new PursuePursueState ();
		}
		
		return instance;
	}
	
	public override void enter (PursueRole owner)
	{
		owner.animationCtrl.blendRun ();
		owner.timeRegulator.setTimePeriod (Random.Range(0.1f, 0.3f));
		owner.timeRegulator.forceReady();	
	}
	

	public override void update (PursueRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {
			owner.speed = owner.player.maxSpeed ;
			owner.direction = MathHelper.vector3To2(owner.caculateDirection());
		}
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
		
		if (Vector3.Distance(owner.transform.position, owner.target.transform.position)  < 2)
		{
			// A positive dot means the owner stands in front of the target's facing, so it waits
			// in the path; otherwise it is behind and follows.
			if (Vector3.Dot (owner.target.transform.forward, owner.transform.position - owner.target.transform.position) > 0)
				owner.stateMachine.changeState (PursueWaitState.getInstance ());
			else
				owner.stateMachine.changeState (PursueFollowState.getInstance ());
		}
	}
	
}
