/*
 * Man-to-man coverage: the marker is in the team's manMarks list while in this role and makes its
 * target point back at it through target.target. A StateMachine starting in ManMarkWaitRunPosState
 * does the following. Telegrams switch to RESIST, to AFTER_RECEIVE_SLOW_FOLLOW on the ball holder,
 * or to the mid-speed follow state.
 */
using UnityEngine;

public class ManMarkRole : BaseRole
{
	public StateMachine<ManMarkRole> stateMachine;
	public Regulator timeRegulator = new Regulator(0.5f);
	public Regulator timeCount = new Regulator(3);

	public float slowDown_DistancFromTarget = 1.5f;
	public float speedUp_DistanceFromTarget = 3f;
	public float followSpeed; 
	public ManMarkRole()
	{

	}

	override public void start(Player owner)
	{
		base.start(owner);
		stateMachine = new StateMachine<ManMarkRole>(this);
		stateMachine.setGlobalState(GlobalManMarkState.getInstance());
	}

	override public void enter(Player owner)
	{
		base.enter(owner);
		player.team.manMarks.Add(player);
		target.target = player;
		// The mid-follow duration is drawn from the parameter range, and maxSpeed is overwritten
		// with the man-mark value.
		Vector2 followMidTime = player.getParameter().d_pass_manMarkMidFollowTime;
		timeCount.setTimePeriod(Random.Range(followMidTime.x, followMidTime.y));
		player.maxSpeed = player.getParameter().d_pass_maxSpeedManMark;
		stateMachine.initState(ManMarkWaitRunPosState.getInstance()); 
	}


	override public void exit()
	{
		player.team.manMarks.Remove(player); 
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_TEAM_GO_RESIST) {
			player.changeRole(RoleType.RESIST);
		} else if (telegram.message == MessageType.MSG_TEAM_GO_TACKLE) {
			target = player.getBallHolder();
			player.changeRole(RoleType.AFTER_RECEIVE_SLOW_FOLLOW);
		} else if (telegram.message == MessageType.MSG_MID_FOLLOW_RUNPOS) {
			stateMachine.changeState(ManMarkMidSpeedFollowState.getInstance());
		}
	}

	override public void update(float deltaTime)
	{
		stateMachine.update(deltaTime);
	}

	public Vector3 calculateDirection() {
		Vector3 directionSelf = (player.getBallHolder().transform.position - target.transform.position).normalized;
		// The aim point is 0.5 times an offset from the target. The offset points behind it along
		// its direction, plus its right normal when the ball holder is to the right of the
		// target's facing and minus it otherwise, shading the marker toward the ball side.
		if (MathHelper.isDirectionAtDirecitonRight(target.transform.forward, directionSelf)) {
			directionSelf = -MathHelper.vector2To3(target.direction) + MathHelper.vector2To3( MathHelper.geDirectionRightNormal(target.direction));
		} else {
			directionSelf = -MathHelper.vector2To3(target.direction) - MathHelper.vector2To3( MathHelper.geDirectionRightNormal(target.direction));
		}
		return  (target.transform.position + directionSelf * 0.5f - transform.position).normalized;
	}
 
}
