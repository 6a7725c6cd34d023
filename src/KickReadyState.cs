/*
 * Idles the kicker until a kick is ordered. MSG_KICK_BALL always moves it to KickState. MSG_SNAP
 * does the same, but only while the stadium's game step is KICK_OFF.
 */
using UnityEngine;

public class KickReadyState : State<KickRole>
{
	static KickReadyState instance ;

	KickReadyState ()
	{}
	
	public static KickReadyState getInstance ()
	{
		if (instance == null) {
			instance = new KickReadyState ();
		}
		
		return instance;
	}
	public override void enter (KickRole owner)
	{
		owner.animationCtrl.blendIdle ();
	}

	public override void onMessage (KickRole owner, Telegram telegram)
	{
		if (telegram.message == MessageType.MSG_KICK_BALL) {
			owner.stateMachine.changeState (KickState.getInstance ());
		}

		if (Stadium.getInstance ().gameStep == GameStep.KICK_OFF &&
			telegram.message == MessageType.MSG_SNAP) {
			owner.stateMachine.changeState (KickState.getInstance ());
		}
	}

	public override void update (KickRole owner, float deltaTime)
	{
	}
}
