/*
 * Chases a target player. Entry sets the resist speed and starts pursuit, update drops to the wait
 * role when there is no target, and exit stops the resist animation. The role always reports
 * BLOCKED. caculateDirection returns a unit heading and getPursuePos a point, both aimed at a spot
 * just in front of the target with velocity lead.
 */
using UnityEngine;

public class ResistExtraRole : BaseRole
{
	/* public var */
	public StateMachine<ResistExtraRole> stateMachine;
	public Regulator timeRegulator = new Regulator(0.5f);

	public bool hasEnterResistZone = false;
	public bool canResist = false;

	public float offsetPursueFromTagetForward = 1.233f;

	/* public function */
	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<ResistExtraRole>(this);
		this.stateMachine.setGlobalState(GlobalResistExtraState.getInstance());
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		player.maxSpeed = player.getParameter().o_global_maxSpeedResist;
		stateMachine.initState(ResistExtraPursueState.getInstance());
		hasEnterResistZone = false;
	}

	public override void exit()
	{
		animationCtrl.stopResist();
    }

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

    public override PlayerState getPlayerState()
    {
        return PlayerState.BLOCKED;
    }

	public override void update(float deltaTime)
	{
		if(target == null)
		{
			// Switches to WAIT and skips the state update this frame.
			player.changeRole(RoleType.WAIT);
			return;
		}
		stateMachine.update(deltaTime);
	}
	
	public Vector3 caculateDirection()
	{
        // A nearly stationary target is approached from the side facing its own target, one unit
        // from it.
        if(target.speed < 0.1f)
        {
            Vector3 destination = target.transform.position + (target.target.transform.position - target.transform.position).normalized * 1f;
            return (destination - transform.position).normalized;
        }

        // Within 2 units and more than 70 degrees off the target's facing, the heading aims at a
        // point diagonally ahead on this player's side of the target, to come round to its front.
        if(Vector3.Distance(target.transform.position, transform.position) < 2)
        {
            if(Vector3.Angle(target.transform.forward, transform.position - target.transform.position) > 70)
            {
                if(MathHelper.isDirectionAtDirecitonRight(target.transform.forward, transform.position - target.transform.position))
                {
                    Vector3 destination = target.transform.position + target.transform.right + target.transform.forward;
                    return (destination - transform.position).normalized;
                }
                else
                {
                    Vector3 destination = target.transform.position - target.transform.right + target.transform.forward;
                    return (destination - transform.position).normalized;
                }
            }
        }
        Vector3 faceTargetDestination = target.transform.position + target.transform.forward * offsetPursueFromTagetForward;

        // With no motion on either side there is no lead to compute, so the heading goes straight
        // at the front point.
        if(speed < 0.1f || target.speed < 0.1f)
        {
            return (faceTargetDestination - transform.position).normalized;
        }
		// Lead time is distance over combined speed: 5 units at speeds 3 and 2 gives 1 second of
		// the target's velocity.
		float distance = Vector3.Distance(faceTargetDestination, transform.position);
		float time = distance / (speed + target.speed);
		Vector3 destination2 = faceTargetDestination + target.velocity * time;
		return (destination2 - transform.position).normalized; 
	}
    //时计0.5秒更新一次函数
    public Vector3 getPursuePos()
    {
        // Unlike caculateDirection, the stationary case applies only within 3 units.
        if(target.speed < 0.1f && Vector3.Distance(transform.position, target.transform.position) < 3f)
        {
            return target.transform.position + (target.target.transform.position - target.transform.position).normalized * 1f;
        }
        if(Vector3.Distance(target.transform.position, transform.position) < 2)
        {
            // Here the test is being behind the target's facing (negative dot), not an angle over
            // 70 degrees.
            if(Vector3.Dot(target.transform.forward, transform.position - target.transform.position) < 0)
            {
                // Aims one unit ahead of the target when this player is behind
                // the target.
                return target.transform.position + target.transform.forward;
            }
        }
        Vector3 faceTargetDestination = target.transform.position + target.transform.forward * offsetPursueFromTagetForward;
        if(speed < 0.1f || target.speed < 0.1f)
        {
            return faceTargetDestination;
        }
        float distance = Vector3.Distance(faceTargetDestination, transform.position);
        float time = distance / (speed + target.speed);
        return faceTargetDestination + target.velocity * time;

    }
}
