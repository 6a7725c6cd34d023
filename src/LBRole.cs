/*
 * Opening phase for a linebacker: it walks toward the ball holder for a random time scaled by
 * difficulty, then switches to TACKLE or, if enter flagged it, to LB_RUN_TO_POS. Telegrams can cut
 * this short. MSG_RESIST_YOU is confirmed and makes it BLOCKED, MSG_GO_TACKLE always sends it to
 * TACKLE, and MSG_RB_RECEIVED_BALL does so only for an active player.
 */
using UnityEngine;

public class LBRole : BaseRole 
{
	public bool isToRunToPos;
	public bool hasStartMove;
	public Regulator timeRegulator = new Regulator(1.0f);
	public Regulator randomTimeToStartMove = new Regulator(1f);
	private float[] diffcultyFactor = new float[] {1f, 0.8f, 0.6f, 0.4f, 0.3f };
	public LBRole()
	{
	}

	override public void start(Player owner)
	{
		base.start(owner);
	}

	override public void enter(Player owner) 
	{
		base.enter(owner);
		Player rb = player.team.opponent.RBReceiver;  
		direction = MathHelper.vector3To2( player.getBallHolder().transform.position - transform.position).normalized;
		speed = Random.Range(0.5f, 1f);
		animationCtrl.blendWalk();
		int repeat = FormationController.repeatCount;
		// repeatCount is capped at the last index of diffcultyFactor, so later repeats shorten the
		// wait; for example, repeat 2 uses 0.6, giving 0.48 to 0.9 s.
		repeat = repeat > diffcultyFactor.Length - 1 ? diffcultyFactor.Length - 1 : repeat;
		float toRunTime = Random.Range(0.8f, 1.5f) * diffcultyFactor[repeat];
		timeRegulator.setTimePeriod(toRunTime);
		timeRegulator.reset();
		randomTimeToStartMove.setTimePeriod(Random.Range(0, 0.4f));
		randomTimeToStartMove.reset();
		hasStartMove = false;
		isToRunToPos = false;
		// Only an inactive player more than 1 unit off x = 0 runs to a position, and only on the
		// side picked by the opponent's attack direction and run side. For a forward attack that
		// is x < 0 when running right and x > 0 otherwise, mirrored for the other direction.
		if (!player.isActive) { 
			if (Mathf.Abs(transform.position.x)  > 1) {
				if (player.team.opponent.attackDirection == AttackDirection.FORWARD) {
					if ( player.team.opponent.isRunRightAttack) {
						if (transform.position.x < 0) {
							isToRunToPos = true;
						}
					} else if (transform.position.x > 0) {
						isToRunToPos = true;
					}
				} else {
					if ( player.team.opponent.isRunRightAttack) {
						if (transform.position.x > 0) {
							isToRunToPos = true;
						}
					} else if (transform.position.x < 0) {
						isToRunToPos = true;
					}
				}
			}
		}
		
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_RESIST_YOU) {
			MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
			player.changeRole(RoleType.BLOCKED);
		} else if (telegram.message == MessageType.MSG_RB_RECEIVED_BALL) {
			if (player.isActive) {
				player.changeRole(RoleType.TACKLE);
			}
		} else if (telegram.message == MessageType.MSG_GO_TACKLE) {
			player.changeRole(RoleType.TACKLE);
		}
	}

	override public void update(float deltaTime)
	{
		smoothFaceCurrentDirection(deltaTime * 10); 
		if (timeRegulator.isReady(deltaTime)) {
			if (!isToRunToPos) {
				player.changeRole(RoleType.TACKLE);
			} else { 
				player.changeRole(RoleType.LB_RUN_TO_POS);
			}
		}
	}
 
}
