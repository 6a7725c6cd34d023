/*
 * Handles a player who is not catching a pass. On entry it picks the pass receiver and copies the
 * team's ball destination and fly time. It then starts one of three states, chosen by the player's
 * passingShowType, which ReceiveRole sets just before switching players into this role. Each
 * update runs the state machine, and team messages move the player on to resisting or to following
 * the ball holder.
 */
using UnityEngine;

public class PassingShowRole : BaseRole
{
	/* public var */
	public StateMachine<PassingShowRole> stateMachine;
	public Regulator timeRegulator = new Regulator(1.0f);
	public Player receiver;
	public Vector3 ballDestination = Vector3.zero;
	public float ballFlyTime = 1f;

	public float targetSpeed;

	/* protected function */
	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<PassingShowRole>(this);
	}

	public override void enter(Player owner)
	{
		base.enter(owner);

		// Falls back to the opponent team's pass receiver when this team has none.
		if(player.team.passReceiver != null)
			receiver = player.team.passReceiver;
		else
			receiver = player.team.opponent.passReceiver;

		ballDestination = player.team.ballDestination;
		ballFlyTime = player.team.ballFlyTime;

		if(player.passingShowType == PassingShowType.LOOK_BALL)
			stateMachine.initState(PassingShowLookBallState.getInstance());
		else if(player.passingShowType == PassingShowType.SLOW_RUN_TO_BALL)
			stateMachine.initState(PassingShowSlowRunToBallState.getInstance());
		else
			stateMachine.initState(PassingShowFollowReceiverState.getInstance());
	}

	public override void exit()
	{
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
		if(telegram.message == MessageType.MSG_TEAM_GO_RESIST)
		{
			player.changeRole(RoleType.RESIST);
		}
		else if(telegram.message == MessageType.MSG_TEAM_GO_TACKLE)
		{
			target = player.getBallHolder();
			player.changeRole(RoleType.AFTER_RECEIVE_SLOW_FOLLOW);
		}
	}

	public override void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
	}
}
