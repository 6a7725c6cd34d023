/*
 * Stands idle until the target moves faster than 0.1 while the owner is behind the target's facing
 * (a negative dot), then switches to following.
 */
using UnityEngine;

public class PursueWaitState : State<PursueRole>
{
	static PursueWaitState instance ;
	
	PursueWaitState ()
	{}
	
	public static PursueWaitState getInstance ()
	{
		if (instance == null) {
			instance = new PursueWaitState ();
		}
		
		return instance;
	}
	
	public override void enter (PursueRole owner)
	{
		owner.animationCtrl.blendIdle ();
		owner.speed = 0;
	}

	public override void update (PursueRole owner, float deltaTime)
	{
		if (Vector3.Dot (owner.target.transform.forward, owner.transform.position - owner.target.transform.position) < 0 &&
			owner.target.speed > 0.1f)
		owner.stateMachine.changeState (PursueFollowState.getInstance ());
	}
	
}
