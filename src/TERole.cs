/*
 * Holds a player idle before the snap, negating its x position when the team is not attacking to
 * the right. It switches to the RESIST role on the start-game message.
 */
using UnityEngine;

public class TERole : BaseRole
{
	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{
		base.enter (owner);
		if(player.readyIdleType == 3)
		{
			animationCtrl.blendIdle(player.readyIdleType);
		}else{
			animationCtrl.blendIdle ();
		}
		if(!player.team.isRunRightAttack)
		{
			transform.position = new Vector3(-transform.position.x, transform.position.y, transform.position.z);
		}

	}

	public override void onMessage(Telegram telegram)
	{
		if(telegram.message == MessageType.MSG_START_GAME)
		{
			player.changeRole(RoleType.RESIST);
		}
	}

	public override void update(float deltaTime)
	{

	}
}
