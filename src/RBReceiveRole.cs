/*
 * Runs a receiving player through a state machine. Start installs a global state beside the
 * current one, and enter begins at the ready state. Updates and messages go straight to the
 * machine, and the public fields hold timing and catch position for those states.
 */
using UnityEngine;

public class RBReceiveRole : BaseRole
{
	/* public var */
	public StateMachine<RBReceiveRole> stateMachine;
	public Regulator timeRegulator = new Regulator(1.0f);

	public float timeToWait;

	public Vector3 receivePos;
	public Vector3 receiveDirection;
	public float receiveTimeFlag;

	public const float MAX_SPEED = 4f;
	/* protected function */
	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<RBReceiveRole>(this);
		this.stateMachine.setGlobalState(GlobalRBReceiveState.getInstance());
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		stateMachine.initState(RBReceiveReadyState.getInstance());
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

	public override void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
	}
}
