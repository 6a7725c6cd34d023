/*
 * Moves toward the ball's destination so as to arrive about 4 units short of it as the ball lands,
 * then switches to watching once within 4 units.
 */
using UnityEngine;

public class PassingShowSlowRunToBallState : State<PassingShowRole>
{
	static PassingShowSlowRunToBallState instance ;
	
	PassingShowSlowRunToBallState ()
	{}
	
	public static PassingShowSlowRunToBallState getInstance ()
	{
		if (instance == null) {
			instance = new PassingShowSlowRunToBallState ();
		}
		
		return instance;
	}
	
	public override void enter (PassingShowRole owner)
	{	
		float distance = Vector3.Distance(owner.ballDestination, owner.transform.position);
		
		if (distance > 4f) {
			// Speed is the remaining gap minus 4, divided by flight time, then capped at mid
			// speed; for example, 16 units over 3 s gives 4. A zero flight time gives infinity,
			// which the cap turns into mid speed.
			owner.speed = (distance - 4f) / owner.ballFlyTime;
			owner.speed = (owner.speed > owner.player.midSpeed) ? owner.player.midSpeed : owner.speed;
			
			owner.direction = MathHelper.vector3To2(owner.ballDestination - owner.transform.position).normalized;
			
			// There is no idle band here, so anything at or below 2.5 walks.
			if (owner.speed > 3.5f)
				owner.animationCtrl.blendRun ();
			else if (owner.speed > 2.5f)
				owner.animationCtrl.blendSlowRun ();
			else
				owner.animationCtrl.blendWalk ();
		} else {
			owner.stateMachine.changeState(PassingShowLookBallState.getInstance());
		}
	}
	
	public override void onMessage (PassingShowRole owner, Telegram telegram)
	{
	}
	
	public override void update (PassingShowRole owner, float deltaTime)
	{
		owner.smoothFaceCurrentDirection (deltaTime * 10);
		if (Vector3.Distance(owner.ballDestination, owner.transform.position) < 4f) {
			owner.stateMachine.changeState(PassingShowLookBallState.getInstance());
		}
	}
}
