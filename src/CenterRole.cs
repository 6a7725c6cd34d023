/*
 * Wraps a StateMachine for the center: start builds it once with the global center state, each
 * enter restarts it in CenterReadyState, exit closes the current state, and update and telegrams
 * are forwarded to it.
 */
using UnityEngine;

public class CenterRole : BaseRole {
	public StateMachine<CenterRole> stateMachine;
	public float snapStartTime;
	public bool hasThrowOut ;
	public CenterRole() {

	}

	override public void start(Player owner) {
		base.start(owner);
		stateMachine = new StateMachine<CenterRole>(this);
		stateMachine.setGlobalState(GlobalCenterState.getInstance());
	}

	override public void enter(Player owner) {
		base.enter(owner);
		stateMachine.initState(CenterReadyState.getInstance()); 
	}

	override public void exit() {
		stateMachine.exitState();
	}

	/// <summary>
	/// base.onMessage is not called, so telegrams are handled by the state machine alone.
	/// </summary>
	override public void onMessage(Telegram telegram) {
		stateMachine.handleMessage(telegram);
	}

	override public void update(float deltaTime) {
		stateMachine.update(deltaTime);
	}
}
