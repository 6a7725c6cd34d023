/*
 * Shadows the marked target, starting at the target's speed on entry. Every 0.2 s it re-aims. If
 * the target is slower and within slowDown_DistancFromTarget, it drops to the target's speed and
 * re-blends the animation; otherwise it returns to followSpeed. Facing is smoothed every frame.
 */
using UnityEngine;

public class ManMarkFollowState : State<ManMarkRole>
{
	static ManMarkFollowState instance ;
	
	ManMarkFollowState ()
	{}
	
	public static ManMarkFollowState getInstance ()
	{
		if (instance == null) {
			instance = new ManMarkFollowState ();
		}
		
		return instance;
	}
	
	public override void enter (ManMarkRole owner)
	{
		owner.timeRegulator.setTimePeriod(0.2f);	
		owner.timeRegulator.reset();
		owner.speed = owner.target.speed;
		
		owner.followSpeed = owner.speed;
		
		// Bands: above 3 runs, above 1.5 slow-runs, above 0.5 walks, otherwise idles; for example,
		// 2.0 gives a slow run.
		if (owner.speed > 3.0f) {
			owner.animationCtrl.blendRun ();
		} else if (owner.speed > 1.5f) {
			owner.animationCtrl.blendSlowRun ();
		} else if (owner.speed > 0.5f) {
			owner.animationCtrl.blendWalk ();
		} else {
			owner.animationCtrl.blendIdle ();
		}
	}

	public override void update (ManMarkRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {
			if (owner.target.speed < owner.speed && Vector3.Distance(owner.transform.position, owner.target.transform.position) < owner.slowDown_DistancFromTarget) {
				owner.speed = owner.target.speed;
				// This ladder has no slow-run band, so a speed of 2.0 here blends a walk.
				if (owner.speed > 3.0f) {
					owner.animationCtrl.blendRun ();
				} else if (owner.speed > 0.5f) {
					owner.animationCtrl.blendWalk ();
				} else {
					owner.animationCtrl.blendIdle ();
				}
			} else {
				owner.speed = owner.followSpeed;
			}
			
			owner.direction = MathHelper.vector3To2(owner.calculateDirection());
		}
		
		owner.smoothFaceCurrentDirection(deltaTime * 10);
	}
}
