/*
 * Waits timeToWait seconds after entering, then tells all teammates that the RB receives the ball
 * and plays a hand pass to the side set by isRightPass. Once that animation stops playing, the
 * player switches to the wait role.
 */
using UnityEngine;

public class SnapReciveGiveToRBState : State<SnapReceiveRole>
{
	/// <summary>
	/// Lives on the shared singleton rather than on each owner, so enter resets it for every owner
	/// that enters this state.
	/// </summary>
	private bool hasGive;
	
	private static SnapReciveGiveToRBState instance;
	
	private SnapReciveGiveToRBState()
	{
		
	}
	
	public static SnapReciveGiveToRBState getInstance()
	{
		if(instance == null)
		{
			instance = new SnapReciveGiveToRBState();
		}
		
		return instance;
	}
	
	public override void enter (SnapReceiveRole owner)
	{
		hasGive = false;
		
		owner.timeRegulator.setTimePeriod(owner.timeToWait);
		owner.timeRegulator.reset();
	}
	
	public override void onMessage (SnapReceiveRole owner, Telegram telegram)
	{
		
	}
	
	public override void update (SnapReceiveRole owner, float deltaTime)
	{
		if(!hasGive)
		{
			if(owner.timeRegulator.isReady(deltaTime))
			{
				MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_TEAMMATES, MessageType.MSG_RB_RECEIVE_BALL);
								
				if(owner.isRightPass)
				{
					owner.animationCtrl.handPass(true);
				}
				else
				{
					owner.animationCtrl.handPass(false);
				}
				
				hasGive = true;
			}
		}
		else
		{
			if(!owner.animationCtrl.isPlaying())
			{
				owner.player.changeRole(RoleType.WAIT);
			}
		}
	}
}
