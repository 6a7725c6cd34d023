/*
 * Stands still facing the ball's landing point. Entry sets idle with zero speed and fixes the
 * direction toward ballDestination, and update turns toward it slowly using deltaTime * 2.
 */
using UnityEngine;

public class PassingShowLookBallState : State<PassingShowRole>
{
	static PassingShowLookBallState instance ;
	
	PassingShowLookBallState ()
	{}
	
	public static PassingShowLookBallState getInstance ()
	{
		if (instance == null) {
			instance = new PassingShowLookBallState ();
		}
		
		return instance;
	}
	
	public override void enter (PassingShowRole owner)
	{
		owner.animationCtrl.blendIdle ();
		owner.speed = 0;
		owner.direction = MathHelper.vector3To2 (owner.ballDestination - owner.transform.position).normalized;
	}
	
	public override void onMessage (PassingShowRole owner, Telegram telegram)
	{
	}

	public override void update (PassingShowRole owner, float deltaTime)
	{
		owner.smoothFaceCurrentDirection (deltaTime * 2);
	}
}
