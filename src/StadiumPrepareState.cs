/*
 * Runs the pre-game screen: enter resets game items, and exit hides the feature view and clears
 * the playing UI's operation type. Update acts only while the prepare UI exists and is showing.
 * Escape goes back to the coin toss, or to the start scene in quick game. Continuing sets up a
 * kick-off, builds and shows both teams, makes the offensive team the controlled one and moves to
 * the snap state, saving progress outside quick game.
 */
using UnityEngine;

public class StadiumPrepareState : State<Stadium>
{
	private static StadiumPrepareState instance;
	
	public static StadiumPrepareState getInstance()
	{
		if(instance == null)
		{
			instance = new StadiumPrepareState();
		}
		
		return instance;
	}
	
	public override void enter (Stadium owner)
	{
		owner.currentStateText.text = "State: Prepare";
		GameItem.reset();
	}
	
	public override void exit (Stadium owner)
	{
		GameController.hideFeatureView();
		owner.uiPlaying.operationType = UIPlaying.OperationType.NULL;
	}
	
	public override void update (Stadium owner, float deltaTime)
	{
		if(MonoInstance<UIPrepare>.instance == null)
		{
			return;
		}
		
		if(!MonoInstance<UIPrepare>.instance.isShowing())
		{
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(GameController.gameMode != GameMode.QUICK_GAME)
			{
				owner.stateMachine.changeState(StadiumGuessCoinState.getInstance());
				MonoInstance<UIPrepareCreator>.instance.creator.willDestroy = true;
				MonoInstance<UIController>.instance.changeUI(MonoInstance<UIGuessCoinCreator>.instance, UIChangeType.FADE);
			}
			else
			{
				StartUIConfig.startType = StartUIType.TEAM_VS;
				MonoInstance<UIController>.instance.fadeToNextScene((int)SceneType.START);
			}
		}
		
		if(MonoInstance<UIPrepare>.instance.isTouchContinue)
		{
			// The flag is cleared first so one tap starts the game only once.
			MonoInstance<UIPrepare>.instance.isTouchContinue = false;
			owner.gameStep = GameStep.KICK_OFF;
			
			if(GameController.gameMode == GameMode.QUICK_GAME)
			{
				owner.isUserFirstOffensive = GameController.isQuickGameUserOffensiveFirst;
			}
			
			owner.createTeams();
			
			owner.blueTeam.showPlayers();
			owner.redTeam.showPlayers();
			
			// Red becomes the controlled team only when it is offensive; every other case falls to
			// blue.
			if(owner.redTeam.isOffensive)
			{
				owner.currentCtrlTeam = owner.redTeam;
			}
			else
			{
				owner.currentCtrlTeam = owner.blueTeam;
			}
			UIHeadVS.instance.updateAttack(owner.currentCtrlTeam.isUserTeam);
			
			if(GameController.debug_isOnlyOneMode)
			{
				owner.scrimmageLine = owner.currentCtrlTeam.getStartScrimmageLine();
				owner.setTargetLine();
			}
			
			if(GameController.debug_isDirectGameOver)
			{
				testGameOver(owner);
			}
			else
			{
				MonoInstance<UIPrepareCreator>.instance.creator.willDestroy = true;
				MonoInstance<UIController>.instance.changeUI(owner.uiSnap, UIChangeType.FADE);
				// Clearing hasOnceDone makes the snap state run its full setup on enter instead of
				// returning early.
				StadiumSnapState.hasOnceDone = false;
				owner.stateMachine.changeState(StadiumSnapState.getInstance());
			}
			
			//save in game
			if(GameController.gameMode != GameMode.QUICK_GAME)
			{
				owner.saveProgress(false);
			}
			
		}
	}
	
	/// <summary>
	/// Fills fixed scores and stats, then jumps straight to the game-over state and screen with
	/// both teams hidden.
	/// </summary>
	private void testGameOver(Stadium owner)
	{
		owner.redTeam.score = 15;
		owner.blueTeam.score = 2;
		
		owner.blueTeam.runMeters = 23.0f;
		owner.blueTeam.perfectCount = 3;
		
		owner.stateMachine.changeState(StadiumGameOverState.getInstance());
		MonoInstance<UIController>.instance.changeUI(MonoInstance<UIGameOverCreator>.instance, UIChangeType.FADE);
		
		owner.redTeam.hidePlayers();
		owner.blueTeam.hidePlayers();
	}
}
