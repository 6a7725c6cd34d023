/*
 * Plays a stumble with the user stopped and marked as in a move animation, then returns to running
 * when it ends. Exit restores normal movement, clears that mark and forgets which player caused
 * the stumble.
 */
using UnityEngine;

public class UserDrunkState : State<UserRole>
{
	
	private static UserDrunkState instance;
	private UserDrunkState()
	{	
	}
	public static UserDrunkState getInstance()
	{
		if( instance == null )
		{
			instance = new UserDrunkState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		owner.speed = 0;
		owner.animationCtrl.stumble();
		owner.player.isInMoveAnimation = true;
	}
	public override void exit(UserRole owner)
	{
		owner.animationCtrl.recoverFromAnimationMove();
		owner.playerLetMeDrunk = null;
		owner.player.isInMoveAnimation = false;
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		if(owner.animationCtrl.isPlaying()==false)
		{
			owner.stateMachine.changeState(UserRunState.getInstance());
		}
	}
}
