/*
 * Runs the player at tackle top speed along player.runPath one point at a time, then switches to
 * TACKLE after the last point. pathIndex selects the current target point and prePathPoint holds
 * the previous one, starting from the position on entry. isArrivePathPoint decides arrival and
 * setNextPathPoint advances. A MSG_RESIST_YOU telegram makes the player answer MSG_CAN_RESIST and
 * become BLOCKED, and MSG_RB_RECEIVED_BALL switches it to TACKLE. With a null or empty path,
 * arrival is reported at once and advancing fails, so the first update switches to TACKLE.
 */
using UnityEngine;

public class BlitzRole : BaseRole 
{
    public int pathIndex;
    public Vector3 prePathPoint;

	public BlitzRole()
	{
	}

	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{

		base.enter(owner);
        // The path state is reset here because RoleFactory reuses role objects.
        this.pathIndex = 0;
        this.prePathPoint = this.transform.position;
        this.speed = player.getParameter().d_global_maxSpeedTackle;
        this.animationCtrl.blendRun();
	}

    public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);
        if(telegram.message == MessageType.MSG_RESIST_YOU)
        {
            MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
            player.changeRole(RoleType.BLOCKED);
            return;
        }
        else if(telegram.message == MessageType.MSG_RB_RECEIVED_BALL)
        {
            player.changeRole(RoleType.TACKLE);
            return;
        }
	}

	public override void update(float deltaTime)
	{
        if(isArrivePathPoint())
        {
            if(!setNextPathPoint())
            {
                player.changeRole(RoleType.TACKLE);
            }
            else
            {
                this.direction = MathHelper.vector3To2(getTargetDirection());
            }
        }
        else
        {
            this.direction = MathHelper.vector3To2(getTargetDirection());
        }
        smoothFaceCurrentDirection(deltaTime * 10);
	}

    public Vector3 getTargetDirection()
    {
        if(player.runPath == null || player.runPath.Length == 0)
        {
            if(GameController.isDebugLog)
            {
                Debug.LogWarning("forget to set path to runposer");
            }
            // With no path, the player falls back to its attack direction.
            return player.getAttackDirectionVector3();
        }
        return (player.runPath[this.pathIndex] - this.transform.position).normalized;
    }

    public bool setNextPathPoint()
    {
        if(player.runPath == null || player.runPath.Length == 0)
        {
            return false;
        }
        // The reached point becomes the reference for the next arrival test, including at the last
        // index.
        this.prePathPoint = player.runPath[this.pathIndex];
        if(this.pathIndex == player.runPath.Length - 1)
        {
            return false;
        }
        else
        {
            this.pathIndex ++;
            return true;
        }
    }

    // 通过点积来判断是否已经到达下一个点了
    public bool isArrivePathPoint()
    {
        if(player.runPath == null || player.runPath.Length == 0)
        {
            return true;
        }
        // The dot product of point-to-player and point-to-previous-point turns negative once the
        // player has crossed the plane through the point at right angles to the incoming leg. E.g.
        // previous (0,0,0), point (10,0,0): at (11,0,0) the result is -10 and counts as arrived;
        // at (9,0,0) it is 10 and does not. If prePathPoint equals the point, the product is 0 and
        // never counts as arrived.
        if(Vector3.Dot(this.transform.position - player.runPath[this.pathIndex], this.prePathPoint - player.runPath[this.pathIndex]) < 0)
        {
            return true;
        }
        return false;
    }

}
