/*
 * Chases the role's target with a state machine whose global state runs alongside the pursue state
 * set on entry; caculateDirection aims at a predicted point ahead of the target.
 */
using UnityEngine;

public class PursueRole : BaseRole
{
	/* public var */
	public StateMachine<PursueRole> stateMachine;
	public Regulator timeRegulator = new Regulator(1.0f);
	public float distanceFaceToTargetToWait = 1f;

	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<PursueRole>(this);
		this.stateMachine.setGlobalState(GlobalPursueState.getInstance());
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		owner.direction = MathHelper.vector3To2(transform.forward);
		this.stateMachine.initState(PursuePursueState.getInstance());
	}

	public override void update(float deltaTime)
	{
		this.stateMachine.update(deltaTime);
	}

	public Vector3 caculateDirection()
	{
		Vector3 destination = target.transform.position + target.transform.rotation * player.offsetForPursue;
		float distance = Vector3.Distance(destination, transform.position);
		// Lead time is the gap divided by the closing speed: a 6-unit gap with speeds 4 and 2
		// gives 1 second, so the aim shifts by one second of the target's velocity.
		float time = distance / (speed + target.speed);
		destination += target.velocity * time;
		return (destination - transform.position).normalized;
	}
}
