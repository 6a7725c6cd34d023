/*
 * Performs a standing juke to the right. It mirrors the left juke: the user stops, the animation
 * and sound play, and on completion the user goes back to pass preparation.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserIdleJukeRightState : State<UserRole>
{
	private static UserIdleJukeRightState instance;
	private UserIdleJukeRightState()
	{	
	}
	public static UserIdleJukeRightState getInstance()
	{
		if( instance == null )
		{
			instance = new UserIdleJukeRightState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	
	{
		owner.animationCtrl.idleJukeRight();
		owner.speed = 0;
		MonoInstance<AudioController>.instance.playSound(AudioName.JUKE);
	}
	public override void exit(UserRole owner)
	{
		owner.animationCtrl.recoverFromAnimationMove();
	}
	
	public override void update(UserRole owner,float deltaTime)
	{
		if(owner.animationCtrl.isPlaying()==false)
		{
			// The perfect-juke check runs once, when the animation has finished. It rewards the
			// juke only if the user is still being tackled at that moment, then reports it with
			// the quick-game flag.
			if(owner.beTackling())
			{
				MonoInstance<ToolTips>.instance.showTip(TipType.IMG_PERFECT_JUKE);
				owner.player.team.perfectCount++;
				EventManager.onJuke(GameController.gameMode == GameMode.QUICK_GAME);
			}
			owner.stateMachine.changeState(UserPassPrepareState.getInstance());
		}
	}
}
