/*
 * Moves the player at mid speed toward a predicted meeting point with its target for a fixed time,
 * then hands over to the tackle role. enter sets the first speed and direction and clears both
 * timers. update re-aims only when the 0.2 s regulator fires, while timeFlag counts up to
 * timeSlowFollow (1 s by default), and then switches to TACKLE. A MSG_RESIST_YOU telegram is
 * answered with MSG_CAN_RESIST to its sender and switches the player to BLOCKED.
 */
using UnityEngine;

/// <summary>
/// 快要接到球时的慢追球员
/// </summary>
public class AfterReceivedSlowFollowRole : BaseRole 
{
    public float timeSlowFollow = 1f;
    public float timeFlag = 0f;
    public Regulator timeRegulator = new Regulator(0.2f);

	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{
		base.enter(owner);

        this.speed = player.midSpeed;
        this.direction = MathHelper.vector3To2(getTargetDirection());
        this.animationCtrl.blendSlowRun();
        // Both timers are cleared here because RoleFactory reuses role objects, and a reused role
        // would otherwise keep last use's elapsed time.
        this.timeFlag = 0f;
        this.timeRegulator.reset();
	}

    public override void onMessage(Telegram telegram)
    {
        base.onMessage(telegram);
        if (telegram.message == MessageType.MSG_RESIST_YOU)
        {
            MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
            player.changeRole(RoleType.BLOCKED);
        }
    }

	public override void update(float deltaTime)
	{
        smoothFaceCurrentDirection(deltaTime * 10);
        if (this.timeFlag < this.timeSlowFollow)
        {
            this.timeFlag += deltaTime;
            if (this.timeRegulator.isReady(deltaTime))
            {
                this.direction = MathHelper.vector3To2(getTargetDirection());
                speed = player.midSpeed;
            }
        }
        else
        {
            player.changeRole(RoleType.TACKLE);
        }
	}

    public Vector3 getTargetDirection()
    {
        Vector3 selfPoint = this.transform.position;
        Vector3 targetPoint = this.target.transform.position;
        float distance = Vector3.Distance(targetPoint, selfPoint);
        // The two speeds are summed to estimate closing time, e.g. distance 10, maxSpeed 6,
        // target.speed 4 gives aimTime 1, so the aim point is where the target's velocity carries
        // it in 1 s.
        float aimTime = distance / (player.maxSpeed + target.speed);
        targetPoint += this.target.velocity * aimTime;
        return (targetPoint - this.transform.position).normalized;
    }
}
