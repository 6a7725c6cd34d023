/*
 * Makes a player chase a point in front of a target. Entry switches a defensive player to
 * tackling, an offensive one without a target to waiting, and otherwise starts pursuit or fake
 * resisting. Update waits when the target is lost, and exit stops the resist animation and
 * re-enables the collider.
 */
using UnityEngine;

public class ResistRole : BaseRole
{
	/* public var */
	public StateMachine<ResistRole> stateMachine;
	public Regulator timeRegulator = new Regulator(0.5f);

	public bool hasEnterResistZone = false;
	public bool canResist = false;

	public float timeStartResist = 0f;
	public bool hasFaceTarget = false;
	public Vector3 targetFacePos = Vector3.zero;

	public float offsetPursueFromTagetForward = 1.233f;

	/* public function */
	public override void start(Player owner)
	{
		base.start(owner);
		this.stateMachine = new StateMachine<ResistRole>(this);
		this.stateMachine.setGlobalState(GlobalResistState.getInstance());
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		player.maxSpeed = player.getParameter().o_global_maxSpeedResist;
		if(player.team.isOffensive == true)
		{
			// The pursue state is set before any role change below, so it is in place if the
			// player stays in this role.
			stateMachine.initState(ResistPursueState.getInstance());
			hasEnterResistZone = false;
			if(target == null)
			{
				player.changeRole(RoleType.WAIT);
			}
			else if(player.team.opponent.isCompleteWave == false && target.isActive == true)
			{
				player.changeRole(RoleType.FAKE_RESIST);
			}
		}
		else
			player.changeRole(RoleType.TACKLE);
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
		stateMachine.handleMessage(telegram);
	}

	public override void update(float deltaTime)
	{
		if(target == null)
		{
			player.changeRole(RoleType.WAIT);
			return;
		}
		stateMachine.update(deltaTime);
	}

	public override void exit()
	{
		animationCtrl.stopResist();

		player.enableCollider();
    }

    public Vector3 caculateDirection()
    {
        if(Vector3.Distance(target.transform.position, transform.position) < 2)
        {
            // Close to the target (under 2 units) and more than 70 degrees off its facing, aim at
            // a point diagonally ahead on this player's side so as to come round to its front.
            if(Vector3.Angle(target.transform.forward, transform.position - target.transform.position) > 70)
            {
                if(MathHelper.isDirectionAtDirecitonRight(target.transform.forward, transform.position - target.transform.position))
                {
                    Vector3 sideDestination = target.transform.position + target.transform.right + target.transform.forward;
                    return (sideDestination - transform.position).normalized;
                }
                else
                {
                    Vector3 sideDestination = target.transform.position - target.transform.right + target.transform.forward;
                    return (sideDestination - transform.position).normalized;
                }
            }
        }
        Vector3 faceTargetDestination = target.transform.position + target.transform.forward * offsetPursueFromTagetForward;
        
        if(speed < 0.1f || target.speed < 0.1f)
        {
            return (faceTargetDestination - transform.position).normalized; ;
        }
        // Lead time is distance over combined speed: 4 units at speeds 3 and 1 gives 1 second of
        // the target's velocity.
        float distance = Vector3.Distance(faceTargetDestination, transform.position);
        float time = distance / (speed + target.speed);
        Vector3 destination = faceTargetDestination + target.velocity * time;
        return (destination - transform.position).normalized; 
    }
    //时计0.5秒更新一次函数
    public Vector3 getFacePos()
    {
        // The face point sits offsetPursueFromTagetForward units ahead of the target, without
        // velocity lead.
        return target.transform.position + target.transform.forward * offsetPursueFromTagetForward;
    }
}
