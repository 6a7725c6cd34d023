/*
 * Performs a standing juke to the left. The user stops, the animation and juke sound play, and
 * when the animation ends the user returns to pass preparation.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserIdleJukeLeftState : State<UserRole>
{
	private static UserIdleJukeLeftState instance;
	private UserIdleJukeLeftState()
	{	
	}
	public static UserIdleJukeLeftState getInstance()
	{
		if( instance == null )
		{
			instance = new UserIdleJukeLeftState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		owner.animationCtrl.idleJukeLeft();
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
			// beTackling is checked only after the animation ends. A juke that is still under a
			// tackle then counts as perfect: a tip is shown, the team's perfect count goes up, and
			// a juke is reported with the quick-game flag.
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
