/*
 * Walks with the target, copying the target's speed and re-aiming every 0.2 s starting on the
 * first update. Facing is smoothed every frame, and no code path leaves this state.
 */
using UnityEngine;

public class ManMarkSlowFollowState : State<ManMarkRole>
{
	static ManMarkSlowFollowState instance ;
	
	ManMarkSlowFollowState ()
	{}
	
	public static ManMarkSlowFollowState getInstance ()
	{
		if (instance == null) {
			instance = new ManMarkSlowFollowState ();
		}
		
		return instance;
	}
	
	public override void enter (ManMarkRole owner)
	{
		owner.timeRegulator.setTimePeriod(0.2f);	
		owner.timeRegulator.forceReady();
		owner.animationCtrl.blendWalk ();
	}
	
	public override void update (ManMarkRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {
			owner.direction = MathHelper.vector3To2(owner.calculateDirection());
			owner.speed = owner.target.speed;
		}
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
	}

}
