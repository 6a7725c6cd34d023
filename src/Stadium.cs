/*
 * Runs the match. Awake sets up global game data, the Stadium state machine, the clock and the
 * first UI. Start either rebuilds a saved match into a paused state or enters the coin-toss or
 * prepare state. Update steps the state machine every frame unless a UI transition is running.
 * Between downs, state code calls the helpers here to move the scrimmage and target lines, count
 * yards, switch possession and save progress into GameData, which readProgress reads back. Lines
 * are z values in meters, with the forward end zone at high z.
 */
using UnityEngine;



public class Stadium : MonoInstance<Stadium>, UIChangeEvenBase
{
	public const float TOTAL_YARD_DOWN = 50.0f;

	//stadium's statemachine
	public StateMachine<Stadium> stateMachine;

	//team
	public Team redTeam = null; 				//team A
	public Team blueTeam = null; 			//team B
	public GameObject playerPrefab = null;	//player prefab
	public Rect boundry;					//boundry of playground
	public Rect endZoneBack;				//rect of back endzone
	public Rect endZoneForward;				//rect of forward endzone
	public Rigidbody ball = null;			//ball

	//stadium location
	public int downCount = 1;				//current down, from 1 to 4
	/// <summary>
	/// z value in meters where the current down starts; saveProgress rounds it to whole meters.
	/// </summary>
	public float scrimmageLine;				//current scrimmage line
	/// <summary>
	/// z value the offense must reach; setTargetLine and completeCurrentDown set it either to 0 or
	/// to 0.1 inside the edge of the end zone ahead.
	/// </summary>
	public float targetLine;				//defense line
	public bool isGuessOver = false; 		//is guesscoin over
	public bool guessResult = false;		//result of guesscoin true -> user win
	public bool isUserFirstOffensive;		//is user first round offensive

	public Clock clock;						//clock
	public Team currentCtrlTeam;			//current attacking team
	public OffensiveType offensiveType;		//run or pass
	public GameStep gameStep;				//current step

	/// <summary>
	/// Signed gain from the last calculateYard call, positive in the attacking team's direction.
	/// </summary>
	public float currentOffenseMeter;		//offense length

	public int addCoins = 0;				//additional coins
	public int addFans = 0;					//additional fans

	//UI create
	public UISnap uiSnap = null;
	public UIPlaying uiPlaying = null;
	public UIPause uiPause = null;
	public UIQuarter uiQuarter = null;
	public UIHalftime uiHalftime = null;
	public UIEndDown uiEndDown = null;
	public UIGuessCoinCreator uiGuessCoinCreator = null;
	public UIPrepareCreator uiPrepareCreator = null;
	public UISetFormation uiSetFormation = null;

    public bool isButtonPause = false;
    public bool isButtonResume = false;
    public bool isButtonRestart = false;
    public bool isButtonMainMenu = false;
    public bool isButtonEndDown = false;
    public bool isButtonDefense = false;
    public bool isButtonOffense = false;
    public bool isButtonSecondHalf = false;
    public bool isButttonNextQuarter = false;
    public bool isButtonSetFormation = false;

    public bool isButtonKick = false;
    public GUIText currentStateText;
    public bool isGamePause = false;					//is in pause
    public MatchReulstType matchResult;
    public bool isUserFirstScore = false;				//is user team first to score
    public string turorialResourceName = "";
    public int repeatCount = 0;
    public string[] clothMateiralNames;


	void Awake()
	{
		base.Awake();
        GameController.hasWaitFakeLoadingOver = true;
		// In demo mode all of this is skipped, leaving stateMachine and clock null; Update and
		// handleMessage check isDemo before they use the state machine.
		if(!GameController.isDemo)
		{
			GameController.init();
			GameData.init();
			TeamParameterFactory.init();
			
			//create the stateMachine
			stateMachine = new StateMachine<Stadium>(this);
			
			//setGlobalState
			stateMachine.setGlobalState(GlobalStadiumState.getInstance());
			
			//clock
			clock = new Clock(GameController.totalMatchMinute);
			
			//attachPanel
			if(GameController.gameMode == GameMode.QUICK_GAME)
			{
				// Quick games start at the prepare screen. A saved match with no coin-toss quit
				// starts with no UI, because Start restores it straight into pause. Every other
				// case shows the coin toss.
				UIController.startUI = uiPrepareCreator;
			}
			else if(GameData.hasSavedProgress && !GameData.isGuessCoinQuit)
			{
				UIController.startUI = null;
			}
			else
			{
				UIController.startUI = uiGuessCoinCreator;
				UIGuessCoin.reset();
			}
			
			//在tutorial里
			if(GameData.isInTutorial &&  MonoInstance<Tutorial>.instance == null)
			{
				// The tutorial prefab is loaded only when no Tutorial instance exists yet.
				Instantiate(Resources.Load(turorialResourceName));
			}
			
			// Registers this object for the UI change callbacks onChangeEnter, onChangeHalf and
			// onChangeExit, which are rebroadcast as stadium messages.
			MonoInstance<UIController>.instance.registerEventListener(this);

			if (GameController.debug_isOnlyOneMode)
			{
				UserCenter.setTeamName(TeamName.Team09);
			}
		}
	}

	void OnDestroy()
	{
		base.OnDestroy();
        PlayerFactory.clear();
        RoleFactory.clear();
        FormationController.setStaticToNull();
	}
	
	/******************************
	 * reture the unique instance *
	 * 				    		  *
	 * ****************************/
	public static Stadium getInstance()
	{
		// The missing instance is logged only when debug logging is on; callers still get null.
		if (MonoInstance<Stadium>.instance == null && GameController.isDebugLog)
		{
			Debug.LogError("forget instance Stadium");
		}
		
		return MonoInstance<Stadium>.instance;
	}
	
	void Start()
	{
		if(!GameController.isDemo)
		{
			// Teams already assigned in the inspector skip all setup. Otherwise, outside the
			// tutorial, a saved non-quick game is rebuilt from GameData, and any other game starts
			// fresh through initState.
			if(redTeam == null || blueTeam == null)
			{
				if(!GameData.isInTutorial)
				{
					if(GameController.gameMode != GameMode.QUICK_GAME
					   && GameData.hasSavedProgress && !GameData.isGuessCoinQuit)
					{
						createTeams();
						readProgress();
						
						// The side whose restored isOffensive flag is set becomes the controlling
						// team; only a red offense picks a run or pass play here.
						if(redTeam.isOffensive)
						{
							currentCtrlTeam = redTeam;
						}
						else
						{
							currentCtrlTeam = blueTeam;
						}
						
						if(redTeam.isOffensive )
						{
							offensiveType = redTeam.decisionOffensiveType();

						}
						
						UIHeadVS.instance.updateTime(clock.getLeftTime());
						UIHeadVS.instance.updateQuarter(clock);
						UIHeadVS.instance.updateAttack(currentCtrlTeam.isUserTeam);
						UIHeadVS.instance.updateScore(true, 0);
						UIHeadVS.instance.updateScore(false, 0);
						// Distance to the target line, rounded to whole yards for the down
						// display.
						int dis = Mathf.RoundToInt(MathHelper.meter2yard(Mathf.Abs(targetLine - scrimmageLine)));
						UIHeadVS.instance.updateDown(downCount, dis);
						
						// The restored match opens paused. setPreState picks the state to return
						// to: snap for a kick-off or a red offense, and set-formation when the
						// blue user team attacks.
						stateMachine.initState(StadiumPauseState.getInstance());
						MonoInstance<AudioController>.instance.pauseSounds();
						StadiumSnapState.hasOnceDone = false;
						MonoInstance<UIController>.instance.initUI(uiPause, UIChangeType.NULL);
						MonoInstance<UIController>.instance.uiChangeType = UIChangeType.FADE;
						MonoInstance<UIController>.instance.curtain.texture = MonoInstance<UIController>.instance.originCurtainTexture;
						if(gameStep == GameStep.KICK_OFF)
						{
							MonoInstance<UIController>.instance.lastUI = uiPlaying;
							stateMachine.setPreState(StadiumSnapState.getInstance());
						}
						else
						{
							if(blueTeam.isOffensive)
							{
								MonoInstance<UIController>.instance.lastUI = uiSetFormation;
								stateMachine.setPreState(StadiumSetFormationState.getInstance());
							}
							else
							{
								MonoInstance<UIController>.instance.lastUI = uiPlaying;
								stateMachine.setPreState(StadiumSnapState.getInstance());
							}
						}
					}
					else
					{
						initState();
					}
				}
				// Set even in the tutorial, where no teams are created here.
				GameController.isCreatePlayers = true;
			}
		}
	}
	

	public void deleteProgress()
	{
		GameData.hasSavedProgress = false;
	}

	/***********************************************************************************************
	 * save current progress
	 * if is intercept then another copule of down should be reset 
	 * *********************************************************************************************/
	public void saveProgress(bool isInterception)
	{
		// After an interception, the current ball holder's z becomes the new scrimmage line, a
		// fresh target line is chosen and the down restarts at 1. Both the ball holder and the
		// direction come from currentCtrlTeam.
		if(isInterception)
		{
			Player ballHolder = currentCtrlTeam.ballHolder;
			
			//reset the down
			scrimmageLine = ballHolder.transform.position.z;
			setTargetLine();
			downCount = 1;
		}

		GameData.hasSavedProgress = true;
		GameData.isGuessCoinQuit = false;
		
		GameData.currentTime = clock.getCurrentTime();
		
		GameData.userScore = blueTeam.score;
		GameData.opponentScore = redTeam.score;
		GameData.isUserOffensive = blueTeam.isOffensive;
		
		GameData.downCount = downCount;
		// Lines are stored rounded to whole meters; readProgress pushes them apart again when
		// rounding leaves them less than a yard apart.
		GameData.scrimmageLine = Mathf.RoundToInt(scrimmageLine);
		GameData.targetLine = Mathf.RoundToInt(targetLine);
		// An interception step is saved as NORMAL, so a resumed match does not start
		// mid-interception.
		if(gameStep == GameStep.INTERCEPTION)
		{
			GameData.currentGameStep = (int) GameStep.NORMAL;
		}
		else
		{
			GameData.currentGameStep = (int) gameStep;
		}
		
		// Yardage is saved as whole yards and converted back to meters on read, so each stat loses
		// its fraction.
		GameData.userRunYards = Mathf.RoundToInt(MathHelper.meter2yard(blueTeam.runMeters));
		GameData.userPassYards= Mathf.RoundToInt(MathHelper.meter2yard(blueTeam.passMeters));
		GameData.user1stCount = blueTeam.firstDownCount;
		GameData.userPerfectCount = blueTeam.perfectCount;
		
		GameData.opponentRunYards = Mathf.RoundToInt(MathHelper.meter2yard(redTeam.runMeters));
		GameData.opponentPassYards= Mathf.RoundToInt(MathHelper.meter2yard(redTeam.passMeters));
		GameData.opponent1stCount = redTeam.firstDownCount;
		GameData.opponentPerfectCount = redTeam.perfectCount;

        Debug.Log("saveProgress");
	}
	

	/***********************************************************************************************
	 * resume progress
	 * *********************************************************************************************/
	public void readProgress()
	{
		// Reads back the fields written by saveProgress; both teams must exist first, which is why
		// Start calls createTeams before this.
		clock.setTime(GameData.currentTime);
		
		blueTeam.score = GameData.userScore;
		redTeam.score = GameData.opponentScore;
		blueTeam.isOffensive = GameData.isUserOffensive;
		redTeam.isOffensive = !GameData.isUserOffensive;
		
		downCount = GameData.downCount;
		scrimmageLine = GameData.scrimmageLine;
		targetLine = GameData.targetLine;
		// If rounding left the lines less than one yard (0.9144 m) apart, the scrimmage line is
		// set exactly one yard behind the target in the attack direction. Example: target 20 and
		// scrimmage 20 with the user attacking give scrimmage 19.0856.
		if( Mathf.Abs(targetLine - scrimmageLine) < 0.9144f)
		{
			if(GameData.isUserOffensive)
			{
				scrimmageLine = targetLine - 0.9144f;
			}
			else
			{
				scrimmageLine = targetLine + 0.9144f;
			}
		}
		gameStep = (GameStep)GameData.currentGameStep;
		
		blueTeam.runMeters = MathHelper.yard2meter(GameData.userRunYards);
		blueTeam.passMeters = MathHelper.yard2meter(GameData.userPassYards);
		blueTeam.firstDownCount = GameData.user1stCount;
		blueTeam.perfectCount = GameData.userPerfectCount;
		
		redTeam.runMeters = MathHelper.yard2meter(GameData.opponentRunYards);
		redTeam.passMeters = MathHelper.yard2meter(GameData.opponentPassYards);
		redTeam.firstDownCount = GameData.opponent1stCount;
		redTeam.perfectCount = GameData.opponentPerfectCount;
	}

	/**********************************
	 * initState
	 * ********************************/
	public void initState()
	{
		if(GameController.gameMode == GameMode.QUICK_GAME)
		{
			stateMachine.initState(StadiumPrepareState.getInstance());
		}
		else
		{
			stateMachine.initState(StadiumGuessCoinState.getInstance());
		}
	}
 

	void Update () 
	{
		if(!GameController.isDemo
		   && !MonoInstance<UIController>.instance.isChangingUI)
		{
       		// The state machine pauses during UI transitions, but GameItem.update and the
       		// repeatCount copy run every frame, even in demo mode.
       		stateMachine.update(Time.deltaTime);
		}
        GameItem.update();
        repeatCount = FormationController.repeatCount;

	}
	
	/**********************************
	 *****PAUSE
	 * ********************************/
	public void pause()
	{
		// A timeScale of 0 stops time-scaled motion; both teams also get their own pause call, and
		// exitPause reverses each step.
		Time.timeScale = 0.0f;
		redTeam.pause();
		blueTeam.pause();
		isGamePause = true;
	}

	/*****************************************
	 * ***EXIT PAUSE
	 * ******************************************/
	public void exitPause()
	{
		Time.timeScale = 1.0f;
		redTeam.exitPause();
		blueTeam.exitPause();
		isGamePause = false;
	}

	/******************************
	 * *RESTART
	 * ***************************/
	public void restart()
	{
		// Sets the start screen to the team-versus view, then leaves through
		// StadiumToMainMenuState.
		StartUIConfig.startType = StartUIType.TEAM_VS;
		stateMachine.changeState(StadiumToMainMenuState.getInstance());
	}
	

	/// <summary>
	/// Reuses inspector teams or creates empty GameObjects with a Team component, then wires them
	/// as opponents. Blue is the user side attacking FORWARD and red attacks BACK. Team.init runs
	/// only after both teams are wired, and SceneFlag.init runs last because it reads both teams'
	/// players.
	/// </summary>
	public void createTeams()
	{
		bool isUser = true;
		
		if(blueTeam == null)
		{
			blueTeam = createTeam("BlueTeam");
		}
		if(redTeam == null)
		{
			redTeam = createTeam("RedTeam");
		}
		
		blueTeam.teamName = UserCenter.getTeamName();
		blueTeam.stadium = this;
		blueTeam.opponent = redTeam;
		blueTeam.attackDirection = AttackDirection.FORWARD;
		blueTeam.isUserTeam = isUser;
		blueTeam.isOffensive = isUserFirstOffensive;
		blueTeam.playerPrefab = playerPrefab;

		redTeam.teamName = GameController.userOpponetTeam;
		redTeam.stadium = this;
		redTeam.opponent = blueTeam;
		redTeam.attackDirection = AttackDirection.BACK;
		redTeam.isUserTeam = !isUser;
		redTeam.isOffensive = !isUserFirstOffensive;
		redTeam.playerPrefab = playerPrefab;

		blueTeam.init();
		redTeam.init();

		MonoInstance<SceneFlag>.instance.init();
	}

	private Team createTeam(string name)
	{
		GameObject objTeam = new GameObject(name);
		Team team = null;
		team = objTeam.AddComponent<Team>();
		return team;
	}

	public bool isInStadium(Vector3 pos)
	{
		return MathHelper.isInRect(boundry, pos);
	}

	public bool isInEndZone(Rect endZone, Vector3 pos)
	{
		return MathHelper.isInRect(endZone, pos);
	}

	public void handleMessage(Telegram telegram)
	{
		if(!GameController.isDemo)
		{
			stateMachine.handleMessage(telegram);
		}
		
		if(GameData.isInTutorial)
		{
			MonoInstance<Tutorial>.instance.handleMessage(telegram);
		}
	}



	/// <summary>
	/// Chooses the next target line from the given line after a completed down and resets downCount
	/// to 1. The target is 0 if the ball is still short of it, and otherwise 0.1 inside the end
	/// zone ahead. Example: a forward attack at z -12 gets target 0, and at z 5 it gets
	/// endZoneForward.yMin + 0.1.
	/// </summary>
	public void completeCurrentDown(float currentScrimmageLine)
    {
		//本次进攻完成
		if(currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
		{
			if(currentScrimmageLine > 0.0f)
			{
                targetLine = endZoneForward.yMin + 0.1f;
			}
			else
			{
				targetLine = 0.0f;
			}
		}
		else
		{
			if(currentScrimmageLine > 0.0f)
			{
				targetLine = 0.0f;
			}
			else
			{
                targetLine = endZoneBack.yMax - 0.1f;
			}
		}
		downCount = 1;
	}
	
	public void setCurrentStartScrimmageLine()
	{
		scrimmageLine = currentCtrlTeam.getStartScrimmageLine();
	}

	/// <summary>
	/// Applies the same rule as completeCurrentDown to the stored scrimmageLine, without changing
	/// downCount.
	/// </summary>
	public void setTargetLine()
	{
		if(currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
		{
			if(scrimmageLine > 0.0f)
			{
                targetLine = endZoneForward.yMin + 0.1f;
			}
			else
			{
				targetLine = 0.0f;
			}
		}
		else
		{
			if(scrimmageLine > 0.0f)
			{
				targetLine = 0.0f;
			}
			else
			{
                targetLine = endZoneBack.yMax - 0.1f;
			}
		}
	}

	/// <summary>
	/// Blue is the user team, so Win and Lose are from the user's side; a tie counts as a Win in
	/// knockout championship mode and as Planish otherwise.
	/// </summary>
	public void calculateMatchResult()
	{
		if(blueTeam.score > redTeam.score)
		{
			matchResult = MatchReulstType.Win;
		}
		else if(blueTeam.score < redTeam.score)
		{
			matchResult = MatchReulstType.Lose;
		}
		else
		{
			if(GameController.gameMode == GameMode.CHAMPIONSHIPS_KNOCK_OUT)
			{
				matchResult = MatchReulstType.Win;
			}
			else
			{
				matchResult = MatchReulstType.Planish;
			}
		}
	}
	
	
	/*************************************
	 * **turn over to another Team
	 * ***************************************/
	public void turnover()
	{
		// Swaps the offensive flags and control and restarts at down 1; the scrimmage and target
		// lines are not moved here.
		currentCtrlTeam.isOffensive = false;
		currentCtrlTeam.opponent.isOffensive = true;
		
		currentCtrlTeam = currentCtrlTeam.opponent;
		downCount = 1;
		
		
		UIHeadVS.instance.updateAttack(currentCtrlTeam.isUserTeam);
	}

	public void onScore()
	{
		// Must run before the scoring team's score is raised, because it records the first scorer
		// only while both scores are still 0.
		if(currentCtrlTeam.score == 0 && currentCtrlTeam.opponent.score == 0)
		{
			if(currentCtrlTeam.isUserTeam)
			{
				isUserFirstScore = true;
			}
			else
			{
				isUserFirstScore = false;
			}
		}
	}

	/*************************************
	 * ****calculate offense meter
	 * -------current football run distance
	 * ***************************************/
	public void calculateYard(float currentMeterLine)
	{
		// Gain is measured from the team's downStartMeterLine and negated for a BACK attack, so
		// forward progress is positive in both directions. Example: a BACK attack starting at 10
		// and ending at 4 gains 6. Only positive gains are added, to the pass or run total chosen
		// by offensiveType.
		if(currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
		{
			currentOffenseMeter = currentMeterLine - currentCtrlTeam.downStartMeterLine;
		}
		else
		{
			currentOffenseMeter = -(currentMeterLine - currentCtrlTeam.downStartMeterLine);
		}
		if(currentOffenseMeter > 0.0f)
		{
			if(offensiveType == OffensiveType.PASS)
			{
				currentCtrlTeam.passMeters += currentOffenseMeter;
			}
			else
			{
				currentCtrlTeam.runMeters += currentOffenseMeter;
			}
		}
	}

	public bool isBeyongTargetLine(float currentMeterLine)
	{
		// Reaching the target line exactly counts as beyond it in both directions.
		if(currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
		{
			if(currentMeterLine >= targetLine)
			{
				return true;
			}
		}
		else
		{
			if(currentMeterLine <= targetLine)
			{
				return true;
			}
		}
		
		return false;
	}

	public void onChangeEnter()
	{
		// Each UI change callback broadcasts its matching message to stadium targets with a null
		// sender.
		MessageDispatcher.broadcastMessage(
			null,
			MessageSendTarget.STADIUM,
			MessageType.MSG_UI_CHANGE_ENTER);
	}

	public void onChangeHalf()
	{
		MessageDispatcher.broadcastMessage(
			null,
			MessageSendTarget.STADIUM,
			MessageType.MSG_UI_CHANGE_HALF);
	}

	public void onChangeExit()
	{
		MessageDispatcher.broadcastMessage(
			null,
			MessageSendTarget.STADIUM,
			MessageType.MSG_UI_CHANGE_EXIT);
	}

	public bool isEndDown()
	{
		return stateMachine.isInState(StadiumEndDownState.getInstance());
	}

	public void checkScrimmageLine()
	{
        // Keeps the scrimmage line at least one yard outside either end zone. Example: with
        // endZoneForward.yMin at 45, a line at 44.5 becomes 44.0856.
        if (scrimmageLine > endZoneForward.yMin - 0.9144f)
		{
            scrimmageLine = endZoneForward.yMin - 0.9144f;
		}
        else if (scrimmageLine < endZoneBack.yMax + 0.9144f)
		{
            scrimmageLine = endZoneBack.yMax + 0.9144f;
		}
	}
}
