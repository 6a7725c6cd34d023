/*
 * Handles a receiver who takes the snap by hand and drops back. On enter it swaps the ball in,
 * plays the go-back animation, becomes ball holder and announces the holder change and the game
 * start to the players and the stadium. When the animation ends, a run play switches the player to
 * the wait role; otherwise the user team gets user control and the other team a QB role.
 */
using UnityEngine;

public class SnapReciveGoBackState : State<SnapReceiveRole>
{
	private static SnapReciveGoBackState instance;
	
	private SnapReciveGoBackState()
	{
		
	}
	
	public static SnapReciveGoBackState getInstance()
	{
		if(instance == null)
		{
			instance = new SnapReciveGoBackState();
		}
		
		return instance;
	}
	
	public override void enter (SnapReceiveRole owner)
	{
		owner.swapBallWhenReceive();
		owner.animationCtrl.snapGoBack(owner.isRightPass);
		
		owner.player.setAsBallHolder();
		MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_CHANGE_BALL_HOLDER);
		MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_START_GAME);
		
		MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_START_GAME);
	}
	
	public override void onMessage (SnapReceiveRole owner, Telegram telegram)
	{
		
	}
	
	public override void update (SnapReceiveRole owner, float deltaTime)
	{
		if(!owner.animationCtrl.isPlaying())
		{
			if(Stadium.getInstance().offensiveType == OffensiveType.RUN)
			{
				owner.player.changeRole(RoleType.WAIT);
			}
			else
			{
				if(owner.player.team.isUserTeam)
				{
					owner.player.changeRole(RoleType.USER);
				}
				else
				{
					owner.player.changeRole(RoleType.QB);
				}
			}
		}
	}
}
