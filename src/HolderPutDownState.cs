/*
 * On entry, tells the team's ball kicker to kick and starts the put-down animation. Its message
 * and update handlers are empty, so nothing in this state moves the holder onward.
 */
using UnityEngine;

public class HolderPutDownState : State<HolderRole>
{
	static HolderPutDownState instance ;
	
	HolderPutDownState ()
	{}
	
	public static HolderPutDownState getInstance ()
	{
		if (instance == null) {
			instance = new HolderPutDownState ();
		}
		
		return instance;
	}
	
	public override void enter (HolderRole owner)
	{
		MessageDispatcher.sendMessage (owner.player, owner.player.team.ballKicker, MessageType.MSG_KICK_BALL);
		owner.animationCtrl.putBallDown ();
	}

	public override void onMessage (HolderRole owner, Telegram telegram)
	{
	}

	public override void update (HolderRole owner, float deltaTime)
	{
	}
}
