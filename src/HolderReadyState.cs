/*
 * Waits for the snap. Entry plays the sample put-down animation, and an MSG_SNAP message moves the
 * holder into HolderReciveState. All other messages and all updates are ignored.
 */
using UnityEngine;

public class HolderReadyState : State<HolderRole>
{
	static HolderReadyState instance ;
	
	HolderReadyState ()
	{}
	
	public static HolderReadyState getInstance ()
	{
		if (instance == null) {
			instance = new HolderReadyState ();
		}
		
		return instance;
	}
	public override void enter (HolderRole owner)
	{
		owner.animationCtrl.samplePutBallDown ();
	}
	
	public override void onMessage (HolderRole owner, Telegram telegram)
	{
		if (telegram.message == MessageType.MSG_SNAP) {
			owner.stateMachine.changeState (HolderReciveState.getInstance ());
		}
	}

	public override void update (HolderRole owner, float deltaTime)
	{
	}
}
