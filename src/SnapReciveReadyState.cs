/*
 * Holds a snap receiver in its pre-snap pose, the hand-receive sample pose or an idle blend, until
 * a snap message moves it on.
 */
using UnityEngine;

public class SnapReciveReadyState : State<SnapReceiveRole>
{
	private static SnapReciveReadyState instance;
	
	private SnapReciveReadyState()
	{
		
	}
	
	public static SnapReciveReadyState getInstance()
	{
		if(instance == null)
		{
			instance = new SnapReciveReadyState();
		}
		
		return instance;
	}
	
	public override void enter (SnapReceiveRole owner)
	{
		if(owner.isHandReceive)
		{
			owner.animationCtrl.sampleSnapReceiver();
		}
		else
		{
			owner.animationCtrl.blendIdle();
		}
	}
	
	public override void onMessage (SnapReceiveRole owner, Telegram telegram)
	{
		// On the snap, a non-hand receiver moves to the catching state; a hand receiver goes back
		// at once only when its team has no center, otherwise it waits for MSG_HAS_SNAP_OUT.
		if(telegram.message == MessageType.MSG_SNAP)
		{
			if(!owner.isHandReceive)
			{
				owner.stateMachine.changeState(SnapReciveState.getInstance());
			}
			else
			{
				if(!owner.player.team.isExistCenter)
				{
					owner.stateMachine.changeState(SnapReciveGoBackState.getInstance());
				}
			}
		}
		else if(telegram.message == MessageType.MSG_HAS_SNAP_OUT)
		{
			if(owner.isHandReceive)
			{
				owner.stateMachine.changeState(SnapReciveGoBackState.getInstance());
			}
		}
	}
	
	public override void update (SnapReceiveRole owner, float deltaTime)
	{
		
	}
}
