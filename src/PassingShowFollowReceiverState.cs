/*
 * Runs alongside the pass receiver. Every 0.1 s it points at the receiver and aims for max speed,
 * or matches the receiver's speed when within 2 units, then picks an animation by current speed.
 * Speed eases toward the target each frame. With no receiver, entry hands off to the look-ball
 * state.
 */
using UnityEngine;

public class PassingShowFollowReceiverState : State<PassingShowRole>
{
	static PassingShowFollowReceiverState instance ;

	PassingShowFollowReceiverState ()
	{}

	public static PassingShowFollowReceiverState getInstance ()
	{
		if (instance == null) {
			instance = new PassingShowFollowReceiverState ();
		}
		
		return instance;
	}
	
	public override void enter (PassingShowRole owner)
	{
		if (owner.receiver == null) {
			owner.stateMachine.changeState (PassingShowLookBallState.getInstance ());
			// Returning here stops the regulator setup from running after the state has already
			// changed.
			return;
		}
		
		owner.timeRegulator.setTimePeriod (0.1f);
		owner.timeRegulator.forceReady ();
	}

	public override void onMessage (PassingShowRole owner, Telegram telegram)
	{
	}
	
	public override void update (PassingShowRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {
			owner.direction = MathHelper.vector3To2 (owner.receiver.transform.position - owner.transform.position).normalized;

			owner.targetSpeed = owner.player.maxSpeed;			
			if (Vector3.Distance(owner.receiver.transform.position, owner.transform.position) < 2f)
			{
				owner.speed = owner.receiver.speed;
				owner.targetSpeed = owner.speed;
			}
	
			if (owner.speed > 3.5f)
				owner.animationCtrl.blendRun ();
			else if (owner.speed > 2.5f)
				owner.animationCtrl.blendSlowRun ();
			else if (owner.speed > 0.1)
				owner.animationCtrl.blendWalk ();
			else
				owner.animationCtrl.blendIdle();
		}
		
		// The lerp closes deltaTime * 2 of the gap each frame; for example, a 0.02 s frame closes
		// 4%.
		owner.speed = Mathf.Lerp(owner.speed, owner.targetSpeed, deltaTime * 2);
		owner.smoothFaceCurrentDirection (deltaTime * 10);
	}
}
