/*
 * Holds two lazily created singleton states for the CenterRole state machine. The global state's
 * update does nothing. The ready state blends the player's ready idle animation on entry and moves
 * the owner's machine to the snap state on a snap message. The private constructors leave
 * getInstance as the only way to get either state.
 */
using UnityEngine;

/******************************************
 * CenterRole的全局状态，管理持续
 * ******************************/
public class GlobalCenterState : State<CenterRole>
{
	private static GlobalCenterState instance = null;
	
	private GlobalCenterState(){}
	
	public static GlobalCenterState getInstance()
	{
		if(instance == null)
		{
			instance = new GlobalCenterState();
		}
		
		return instance;
	}

	public override void update(CenterRole owner, float deltaTime)
	{
	}

}

/***********************************
 * CenterRole就位状态
 * *********************************/
public class CenterReadyState : State<CenterRole>
{
	private static CenterReadyState instance = null;
	private CenterReadyState(){}

	public override void enter(CenterRole owner)
		{
			owner.animationCtrl.blendIdle(owner.player.readyIdleType);
		}

	public override void onMessage(CenterRole owner, Telegram telegram)
	{
		// Only MSG_SNAP is handled here, and the role stays ready until that message arrives.
		if(telegram.message == MessageType.MSG_SNAP)
		{
			owner.stateMachine.changeState(CenterSnapState.getInstance());
		}
	}
	
    public override void update(CenterRole owner, float deltaTime)
    {
    }
	
	public static CenterReadyState getInstance()
	{
		if(instance == null)
		{
			instance = new CenterReadyState();
		}
		
		return instance;
	}

}
