/*
 * Idle role held right after a kick. enter stops the player in idle. Any block attempt succeeds at
 * once. MSG_GO_TACKLE switches to TACKLE after a random delay of 0–0.5 s, so the switches are
 * staggered. The player always reports IDLE.
 */
using UnityEngine;

/**
 * 玩家刚踢时候的角色
 */
public class WaitRole : BaseRole
{
	public bool hasOnceAnimOver = false;
	
	public override void start(Player owner)
	{
		base.start(owner);
	}
	
	public override void enter(Player owner)
	{
		base.enter(owner);

		animationCtrl.blendIdle();
		speed = 0.0f;

		hasOnceAnimOver = false;
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage(telegram);

		if (telegram.message == MessageType.MSG_RESIST_YOU)
		{
			MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
			player.changeRole(RoleType.BLOCKED);
		}
		else if (telegram.message == MessageType.MSG_GO_TACKLE)
		{
			player.delayChangeRole(RoleType.TACKLE, Random.Range(0, 0.5f));
		}
	}

	public override void update(float deltaTime)
	{
		
		// Only records that the first animation has finished; nothing else here reads it.
		if (!hasOnceAnimOver)
		{
			if (!animationCtrl.isPlaying())
			{
				hasOnceAnimOver = true;
			}
		}
	}

	public override PlayerState getPlayerState()
	{
		return PlayerState.IDLE;
	}
}
