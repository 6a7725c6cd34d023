/*
 * Plays the stand-up animation with idle blended in. When the animation ends, the player moves to
 * a celebrating role if the owner's isTouchDown flag is set, and to a sad role otherwise.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserStandUpState : State<UserRole> {
	private static UserStandUpState instance;
	private UserStandUpState()
	{	
	}
	public static UserStandUpState getInstance()
	{
		if( instance == null )
		{
			instance = new UserStandUpState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		owner.animationCtrl.standUp();
		owner.animationCtrl.blendIdle();
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		if(owner.animationCtrl.isPlaying()==false)
		{
			if(owner.isTouchDown)
			{
				owner.player.changeRole(RoleType.TOUCH_DOWN_HAPPY);
			}
			else 
			{
				owner.player.changeRole(RoleType.SAD);
			}
		}
	}
}
