/*
 * Drifts toward the target for a random 2.5 to 3 s, with the direction fixed at entry. Middle
 * players walk at 0.5 to 1, and all others slow-run at 1.5 to 2.
 */
using UnityEngine;

public class ManMarkWaitRunPosState : State<ManMarkRole>
{
	static ManMarkWaitRunPosState instance ;
	
	ManMarkWaitRunPosState ()
	{}
	
	public static ManMarkWaitRunPosState getInstance ()
	{
		if (instance == null) {
			instance = new ManMarkWaitRunPosState ();
		}
		
		return instance;
	}
	
	public override void enter (ManMarkRole owner)
	{
		owner.timeRegulator.setTimePeriod (Random.Range(2.5f, 3f));
		owner.timeRegulator.reset ();
		
		if (owner.player.posType == PosType.MIDDLE) {
			owner.speed = Random.Range (0.5f, 1f);
			owner.animationCtrl.blendWalk ();
		} else {
			owner.speed = Random.Range (1.5f, 2f);
			owner.animationCtrl.blendSlowRun ();
		}
		
		owner.direction = MathHelper.vector3To2 (owner.calculateDirection ());
	}

	public override void update (ManMarkRole owner, float deltaTime)
	{
		// The dot product goes negative once the target is behind the owner's facing, which ends
		// the wait early and starts pursuit.
		if (owner.timeRegulator.isReady (deltaTime) || Vector3.Dot (owner.transform.forward, owner.target.transform.position - owner.transform.position) < 0)
			owner.stateMachine.changeState (ManMarkPursueState.getInstance ());
	}
	
}
