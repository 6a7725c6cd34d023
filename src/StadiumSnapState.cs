/*
 * Drives the pre-snap phase of each play and starts the play once the snap happens. On a fresh
 * entry, with hasOnceDone false, it lays out both teams' formations, prepares them for the snap,
 * shows tips for the game step and offense, and sets the camera, flags and ball trail. Exit sets
 * hasOnceDone so later re-entries skip that setup. Update turns Escape into a pause, an upward
 * flick into a snap for field goals and a tap into a snap otherwise, and lets the user cycle
 * formations. MSG_SNAP goes to all players; when MSG_START_GAME arrives, the teams start and the
 * stadium moves to the game-on state.
 */
using UnityEngine;

public class StadiumSnapState : State<Stadium>
{
	public Regulator timeRegulator = new Regulator(1f);
	/// <summary>
	/// Reads input each frame in field-goal mode to detect the upward flick that snaps the ball.
	/// </summary>
	public Gesture gesture = new Gesture();
	
	/// <summary>
	/// Set on exit and cleared by the prepare and formation states, so only a fresh play runs the
	/// setup in enter and the pre-snap messages in onMessage.
	/// </summary>
	public static bool hasOnceDone = false;
	
	private static StadiumSnapState instance;
	
	public static StadiumSnapState getInstance()
	{
		if(instance == null)
		{
			instance = new StadiumSnapState();
		}
		
		return instance;
	}
	
	public override void enter (Stadium owner)
	{
		owner.currentStateText.text = "State: Snap";
		
		if(hasOnceDone)
			return;
		
		//球员位置
		if(!owner.currentCtrlTeam.isUserTeam)
		{
			// A formation is picked here only for a computer offense; a user offense keeps
			// whatever FormationController holds, which the change buttons in update cycle.
			FormationController.setProperFormation();
		}
		
		MonoInstance<CameraController>.instance.reset();
		owner.redTeam.setFormation();
		owner.blueTeam.setFormation();
		
		owner.redTeam.snapPrepare();
		owner.blueTeam.snapPrepare();
		
		owner.redTeam.enablePlayersUpdate();
		owner.blueTeam.enablePlayersUpdate();
		
		timeRegulator.reset();
		
		// Tips appear only for a user offense. A field goal also plays the flick hint while
		// GameData.isFirstKick is set, then clears and saves that flag.
		if(owner.gameStep == GameStep.NORMAL)
		{
			if(owner.currentCtrlTeam.isUserTeam)
			{
				MonoInstance<ToolTips>.instance.showTip(TipType.TOP_NEED_YARD);
				
				if(owner.offensiveType == OffensiveType.RUN)
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
				}
				else if(owner.offensiveType == OffensiveType.PASS)
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
				}
				else
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_FLICK_TO_KICK);
					
					if(GameData.isFirstKick)
					{
						MonoInstance<OperationHint>.instance.playerHint(OperationHintType.FLICK);
						GameData.isFirstKick = false;
						GameData.saveIsFirstKick();
						GameData.saveData();
					}
				}
			}
		}
		else if(owner.gameStep == GameStep.EXTRA_POINT)
		{
			if(owner.currentCtrlTeam.isUserTeam)
			{
				if(owner.offensiveType == OffensiveType.RUN)
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.TOP_PAT_ATTEMPT);
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
				}
				else if(owner.offensiveType == OffensiveType.PASS)
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.TOP_PAT_ATTEMPT);
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
				}
				else
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.TOP_KICK_EXTRA_POINT);
					MonoInstance<ToolTips>.instance.showTip(TipType.OP_FLICK_TO_KICK);
					
					if(GameData.isFirstKick)
					{
						MonoInstance<OperationHint>.instance.playerHint(OperationHintType.FLICK);
						GameData.isFirstKick = false;
						GameData.saveIsFirstKick();
						GameData.saveData();
					}
				}
			}
		}
		
		// Kick-offs and field goals use the follow-player camera; other plays use the full view
		// and show the user flag.
		if(owner.gameStep != GameStep.KICK_OFF && owner.offensiveType != OffensiveType.FIELD_GOAL)
		{
			MonoInstance<CameraController>.instance.setState(CameraState.FULL_VIEW);
			MonoInstance<SceneFlag>.instance.showUserFlag();
		}
		else
		{
			MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
		}
		
		if(owner.gameStep == GameStep.NORMAL)
		{
			MonoInstance<SceneFlag>.instance.showLine();
		}
		
		
		// The ball trail is on only when the computer offense passes outside a kick-off.
		if(owner.gameStep != GameStep.KICK_OFF && owner.offensiveType == OffensiveType.PASS && !owner.currentCtrlTeam.isUserTeam)
		{
				MonoInstance<BallState>.instance.setTail(true);
		}
		else
		{
			MonoInstance<BallState>.instance.setTail(false);
		}
	}
	
	public override void exit (Stadium owner)
	{
		hasOnceDone = true;
	}
	
	public override void onMessage (Stadium owner, Telegram telegram)
	{
		// MSG_START_GAME is handled before the hasOnceDone check, so it starts the play even on a
		// re-entered snap state.
		if(telegram.message == MessageType.MSG_START_GAME)
		{
			owner.redTeam.startGame();
			owner.blueTeam.startGame();
			
			// In normal and extra-point plays a computer pass gets the defensive full view, a user
			// run leaves the camera as enter set it, and anything else follows the player; other
			// steps apply the same rule without the pass case.
			if(owner.gameStep == GameStep.NORMAL || owner.gameStep == GameStep.EXTRA_POINT)
			{
				if(owner.offensiveType == OffensiveType.PASS  && !owner.currentCtrlTeam.isUserTeam)
				{
					MonoInstance<CameraController>.instance.setState(CameraState.PASS_USER_DEFENSIVE_FULLVIEW);
				}
				else if(owner.offensiveType != OffensiveType.RUN || !owner.currentCtrlTeam.isUserTeam)
				{
					MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
				}
			}
			else
			{
				if(owner.offensiveType != OffensiveType.RUN || !owner.currentCtrlTeam.isUserTeam)
				{
					MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
				}
			}
			
			MonoInstance<PathLineFactory>.instance.clear();
			
			if(owner.gameStep == GameStep.KICK_OFF && owner.blueTeam.isOffensive)
			{
				MonoInstance<ToolTips>.instance.showTip(TipType.IMG_RECEIVE_THE_KICK);
			}
			
			owner.stateMachine.changeState(StadiumGameOnState.getInstance());
			MonoInstance<UIController>.instance.changeUI(owner.uiPlaying, UIChangeType.NULL);
			owner.uiPlaying.enableButtons();
		}
		
		// Past this point only messages received before the state's first exit are handled.
		if(hasOnceDone)
			return;
		
		// When the countdown UI ends, the snap goes to all players with no sender.
		if(telegram.message == MessageType.MSG_UI_COUNT_DOWN_OVER)
		{
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_SNAP);
		}
		
		//游戏预备中的提示
		if(telegram.message == MessageType.MSG_UI_CHANGE_EXIT)
		{
			// Match-start tips, shown when coming from prepare or before the clock runs, differ
			// from later ones: quick game asks for a tap when blue attacks and a tap to kick off
			// otherwise, while other modes show the countdown image.
			if(owner.stateMachine.isPreState(StadiumPrepareState.getInstance()) || !owner.clock.hasStart())
			{
				if(GameController.gameMode == GameMode.QUICK_GAME)
				{
					if(owner.blueTeam.isOffensive)
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
					}
					else
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_KICKOFF);
					}
				}
				else
				{
					MonoInstance<ToolTips>.instance.showTip(TipType.IMG_COUNT_DOWN);
				}
			}
			else
			{
				if(owner.gameStep == GameStep.KICK_OFF)
				{
					if(owner.blueTeam.isOffensive)
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
					}
					else
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_KICKOFF);
					}
				}
				else
				{
					if(owner.gameStep == GameStep.NORMAL && !owner.currentCtrlTeam.isUserTeam)
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.TOP_NEED_YARD);
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
					}
					else if(owner.gameStep == GameStep.EXTRA_POINT && !owner.currentCtrlTeam.isUserTeam)
					{
						MonoInstance<ToolTips>.instance.showTip(TipType.OP_TAP_TO_START);
					}
				}
			}
		}
		else if(telegram.message == MessageType.MSG_UI_CHANGE_HALF)
		{
			// At half time the head-to-head bar shows the clock's remaining time and a score of
			// zero for both sides.
			UIHeadVS.instance.updateTime(owner.clock.getLeftTime());
			UIHeadVS.instance.updateScore(true, 0);
			UIHeadVS.instance.updateScore(false, 0);
		}
	}
	
	public override void update (Stadium owner, float deltaTime)
	{
		// While tips lock input, nothing here runs, including pause and the formation buttons.
		if(MonoInstance<ToolTips>.instance.isLockInput)
		{
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MonoInstance<AudioController>.instance.pauseSounds();
			owner.stateMachine.changeState(StadiumPauseState.getInstance());
			MonoInstance<UIController>.instance.changeUI(owner.uiPause, UIChangeType.NULL);
			return;
		}
		else if(owner.offensiveType == OffensiveType.FIELD_GOAL && owner.blueTeam.inControl() && owner.gameStep != GameStep.KICK_OFF)
		{
			// A field goal in blue's control outside a kick-off snaps on an upward flick instead
			// of a tap.
			gesture.updateInput();
			if(gesture.isType(GestureType.UP))
			{
				MonoInstance<ToolTips>.instance.hideTips();
				MonoInstance<OperationHint>.instance.stopHint(OperationHintType.FLICK);
				MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_SNAP);
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				bool isNormalSnap = true;
				
				// For a user offense outside a kick-off, the tap must fall inside the snap UI's
				// input rect. The position is scaled to 0–1 first: x 540 on a 1080-wide screen
				// gives 0.5.
				if(owner.gameStep != GameStep.KICK_OFF && owner.currentCtrlTeam.isUserTeam)
				{
					Vector2 screenPos = Vector2.zero;
					if(Application.platform == RuntimePlatform.Android)
					{
						screenPos = Input.GetTouch(0).position;
					}
					else
					{
						screenPos = Input.mousePosition;
					}
					
					screenPos = new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);
					if(!owner.uiSnap.isInputRect(screenPos))
					{
						isNormalSnap = false;
					}
				}
				
				if(isNormalSnap)
				{
					MonoInstance<ToolTips>.instance.hideTips();
					MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_SNAP);
				}
			}
		}
		
		// The formation buttons repeat the layout steps from enter (set formation, snap prep,
		// enable updates), then redraw the user flag.
		if(owner.gameStep != GameStep.KICK_OFF && owner.currentCtrlTeam.isUserTeam)
		{
			if(owner.uiSnap.btChangeLeft.isClick)
			{
				owner.uiSnap.btChangeLeft.isClick = false;
				FormationController.changeFormationToLast();
				
				owner.redTeam.setFormation();
				owner.blueTeam.setFormation();
				
				owner.redTeam.snapPrepare();
				owner.blueTeam.snapPrepare();
				
				owner.redTeam.enablePlayersUpdate();
				owner.blueTeam.enablePlayersUpdate();
				
				MonoInstance<SceneFlag>.instance.showUserFlag();
			}
			
			if(owner.uiSnap.btChangeRight.isClick)
			{
				owner.uiSnap.btChangeRight.isClick = false;
				FormationController.changeFormationToNext();
				
				owner.redTeam.setFormation();
				owner.blueTeam.setFormation();
				
				owner.redTeam.snapPrepare();
				owner.blueTeam.snapPrepare();
				
				owner.redTeam.enablePlayersUpdate();
				owner.blueTeam.enablePlayersUpdate();
				
				MonoInstance<SceneFlag>.instance.showUserFlag();
			}
		}
	}
}
