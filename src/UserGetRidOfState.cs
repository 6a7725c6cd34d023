/*
 * Stops the user and plays a shake-off animation, with a 50% random choice of one of two variants.
 * It switches to running once the animation finishes.
 */
using UnityEngine;

public class UserGetRidOfState : State<UserRole>
{
	private static UserGetRidOfState instance;
	public static UserGetRidOfState getInstance()
	{
		if( instance == null )
		{
			instance = new UserGetRidOfState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		owner.speed = 0;
		owner.animationCtrl.getRidOf(MathHelper.isProbabilityTrue(0.5f));
	
	}
	public override void exit(UserRole owner)
	{
	}
	
	public override void update (UserRole owner,float deltaTime)
	{
		if(owner.animationCtrl.isPlaying()==false)
		{
			owner.stateMachine.changeState(UserRunState.getInstance());
		}
	}
}
