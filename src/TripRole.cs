/*
 * Knocked-down role. enter clears animation-driven movement and starts the state machine in
 * TripState, update runs it, messages are ignored, and the player always reports TRIP.
 */
using UnityEngine;

/**
 * 这是defensive player被撞倒
 */ 
public class TripRole : BaseRole
{
	public StateMachine<TripRole> stateMachine;

	public bool isTouchDown = false;

	public override void start(Player owner)
	{
		base.start(owner);
		stateMachine = new StateMachine<TripRole>(this);
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		
		owner.animationCtrl.recoverFromAnimationMove();
		stateMachine.initState(TripState.getInstance());
	}

	public override void onMessage(Telegram telegram)
	{

	}

	public override void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
	}

	public override PlayerState getPlayerState()
	{
		return PlayerState.TRIP;
	}
}
