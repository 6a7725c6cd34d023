/*
 * Walks the player at speed 2 straight away from the user-controlled player, with direction and
 * facing fixed on enter; update changes nothing afterwards. MSG_RESIST_YOU is answered with
 * MSG_CAN_RESIST and the player becomes BLOCKED.
 */
using UnityEngine;

public class PassAwayFromUserRole : BaseRole
{
	public PassAwayFromUserRole()
	{
	}

	override public void start(Player owner)
	{
		base.start(owner);
	}

	override public void enter(Player owner) 
	{
		base.enter(owner);
		animationCtrl.blendWalk();
		speed =2;
		owner.direction = MathHelper.vector3To2( transform.position - player.getUser().transform.position).normalized;
		faceDirection(owner.direction);
		
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage( telegram); 
		if (telegram.message == MessageType.MSG_RESIST_YOU) {
			MessageDispatcher.sendMessage(player, telegram.sender, MessageType.MSG_CAN_RESIST);
			player.changeRole(RoleType.BLOCKED);
		}
	}

	override public void update(float deltaTime)
	{

	}
}
