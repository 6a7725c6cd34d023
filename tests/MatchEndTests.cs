// A quick game to its end, driven as the start drives it: kicks, defence, the clock to game over, pause and
// slow motion. The seed makes the teams and the AI's choices repeat.
using UnityEngine;
using Xunit;

public class MatchEndTests
{
	/// <summary>A first launch, the given menu commands, then a quick game up to its prepare screen. The tutorial is
	/// switched off (and saved) before Play, as a fresh save's first match would start it.</summary>
	static GameRun Prepared(int seed, params string[] menu)
	{
		Random.seed = seed;
		GameRun run = GameRun.Launch();
		run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2");
		run.Run(menu);
		run.Run("tap btQuickFire", "wait 2");
		GameData.isInTutorial = false;
		GameData.saveInTutorial();
		GameData.saveData();
		run.Run("tap btPlay", "wait 3");
		return run;
	}

	/// <summary>The user's kick-off return, then the scrimmage moved to the opponent's 15-yard line (as if the
	/// drive had got there) and a field goal flicked from it.</summary>
	static Stadium FieldGoal(string flick, out string said)
	{
		GameRun run = Prepared(1);
		run.Run("tap btPlay", "wait 2", "click 480 320", "wait 12");
		Stadium stadium = MonoInstance<Stadium>.instance;
		stadium.scrimmageLine = MathHelper.yard2meter(Stadium.TOTAL_YARD_DOWN - 15f);
		stadium.setTargetLine();
		Assert.Contains("[screen] UISnap", run.Run("click 480 320", "wait 1", "tap btKick/btMain", "wait 2"));
		Assert.Equal(OffensiveType.FIELD_GOAL, stadium.offensiveType);
		said = run.Run(flick, "wait 5");
		return stadium;
	}

	[Fact]
	public void AFieldGoalFlickedStraightGoesThroughThePosts()
	{
		string said;
		Stadium stadium = FieldGoal("flick 0 120", out said);
		Assert.Contains("[screen] UIEndDown", said);
		Assert.Equal(3, stadium.blueTeam.score);
		Assert.Equal("3", UIHeadVS.instance.txtUserScore.guiText.text);
		Assert.Equal(GameStep.KICK_OFF, stadium.gameStep); // the scorer kicks off to the opponent
		Assert.Same(stadium.redTeam, stadium.currentCtrlTeam);
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void AFieldGoalFlickedWideMissesAndTheOpponentTakesTheBallAtTheKick()
	{
		string said;
		Stadium stadium = FieldGoal("flick 60 100", out said);
		Assert.Contains("[screen] UIEndDown", said);
		Assert.Equal(0, stadium.blueTeam.score);
		Assert.Same(stadium.redTeam, stadium.currentCtrlTeam); // first down where the kick was snapped
		Assert.Equal(MathHelper.yard2meter(Stadium.TOTAL_YARD_DOWN - 15f), stadium.scrimmageLine, 3);
		Assert.Equal(1, stadium.downCount);
	}

	[Fact]
	public void TheAIOffensePlaysAndDefendersDashesAndTheTackleButtonEndItsDowns()
	{
		GameRun run = Prepared(5);
		GameController.isQuickGameUserOffensiveFirst = false; // the game setting: the opponent receives
		run.Run("tap btPlay", "wait 2", "click 480 320", "wait 12"); // the user's kick-off, returned
		Stadium stadium = MonoInstance<Stadium>.instance;
		Assert.Same(stadium.redTeam, stadium.currentCtrlTeam);
		float line = stadium.scrimmageLine;

		// A down without the user's touch: the AI runs and the user's AI teammates dash it down.
		Assert.Contains("[screen] UIEndDown", run.Run("click 480 320", "wait 2", "click 480 320", "wait 12"));
		Assert.True(stadium.redTeam.runMeters > 0f);
		Assert.True(stadium.scrimmageLine < line); // the opponent attacks towards -z
		Assert.Equal(0, stadium.blueTeam.perfectCount);

		// The next down: the user's defender is steered at the carrier and the tackle button pressed in reach.
		run.Run("click 480 320", "wait 2", "click 480 320");
		Player user = stadium.blueTeam.userCtrl;
		Vector3 to = Vector3.zero;
		for (int i = 0; i < 300 && (to.magnitude > 2.7f || Vector3.Dot(user.transform.forward, to) <= 0f); i++)
		{
			to = stadium.redTeam.ballHolder.transform.position - user.transform.position;
			run.Run("axis " + (Vector3.Dot(user.transform.right, to) < 0f ? -1 : 1), "wait 0.1");
		}
		run.Run("axis 0", "tap btTackle");
		UserRole role = (UserRole)user.currentRole;
		Assert.True(role.stateMachine.isInState(UserDashState.getInstance()));
		Assert.False(role.isAutoDash);
		Assert.Contains("[screen] UIEndDown", run.Run("wait 8"));
		Assert.Equal(1, stadium.blueTeam.perfectCount); // a tackle by the user's own dash
		Assert.Equal(1, GameData.statistics[(int)StatisticsType.TOATAL_TACKAL_SUCCESS_QUICK_GAME]);
		Assert.Equal(2, stadium.downCount);
		Assert.Null(Host.lastException);
	}

	/// <summary>Clock.setTime (the game's own way to resume a saved match at its time) skips each quarter to its
	/// last seconds; the plays that end it are played out.</summary>
	[Fact]
	public void QuartersHalfTimeAndTheClockRunningOutEndTheGameWithItsRewardsSaved()
	{
		GameRun run = Prepared(3);
		GameData.fans = 900; // earlier matches' fans: this one passes the 1000-fan achievement
		run.Run("tap btPlay", "wait 2");
		Stadium stadium = MonoInstance<Stadium>.instance;
		Clock clock = stadium.clock;
		clock.setTime(117);
		run.Run("click 480 320", "wait 12"); // the kick-off return runs the first quarter out
		Assert.True(clock.isQuarterOver());
		Assert.Contains("[screen] UISetFormation", run.Run("click 480 320", "wait 1"));
		Assert.Equal(2, clock.currenQuarter);
		clock.setTime(237);
		Assert.Contains("[screen] UIHalftime", run.Run("tap btRun/btMain", "wait 2", "click 480 320", "wait 12"));
		Assert.Contains("[screen] UISnap", run.Run("tap btResume", "wait 2"));
		Assert.Equal(3, clock.currenQuarter);
		Assert.Equal(GameStep.KICK_OFF, stadium.gameStep);
		Assert.Same(stadium.redTeam, stadium.currentCtrlTeam); // the second half goes to the team that kicked first

		clock.setTime(477);
		Assert.Contains("[screen] UIGameOverCreator", run.Run("click 480 320", "wait 15"));
		UIGameOver over = UIGameOver.instance;
		Assert.True(over.uiRating5Star.gameObject.activeSelf && !over.isShowing()); // the first results ask for a rating
		run.Run("tap btBack", "wait 6");
		Assert.Equal(stadium.blueTeam.score + "", over.txtScore_user.guiText.text);
		Assert.Equal(stadium.redTeam.score + "", over.txtScore_opponent.guiText.text);
		Assert.Equal("Your team get " + stadium.addFans + " fans", over.txtInfo.guiText.text);
		int coins = GameData.coins, fans = GameData.fans;
		Assert.Equal(900 + stadium.addFans, fans);
		Assert.Equal(stadium.addCoins + AchievementsSystem.achievementsContents[(int)AchievementsType.Achievement17].bonus, coins);

		Assert.Contains("[screen] UITeamVS", run.Run("tap btRestart", "wait 4"));
		run.Run("tap btPlay", "wait 3", "tap btPlay", "wait 2");
		MonoInstance<Stadium>.instance.clock.setTime(477);
		Assert.Contains("[screen] UIGameOverCreator", run.Run("click 480 320", "wait 15"));
		Assert.True(UIGameOver.instance.isShowing()); // asked once only
		Assert.Contains("[screen] UIMainMenu", run.Run("wait 5", "tap btMenu", "wait 4"));

		GameRun.Launch(run.SaveFolder);
		Assert.True(GameData.coins > coins && GameData.fans > fans);
		Assert.Equal(2, GameData.statistics[(int)StatisticsType.TOTAL_COMPLETED_GAME_QUICK_GAME]);
		Assert.True(GameData.achivements[(int)AchievementsType.Achievement17]);
		Assert.False(GameData.ReadShouldShowRating());
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void PauseResumesRestartsAndLeavesAndSlowMotionHalvesTimeForFiveSeconds()
	{
		// The slow-motion item (two come with a new save) is equipped in the store first.
		GameRun run = Prepared(1, "flick -200 0", "wait 3", "tap btStore", "wait 2", "flick 300 0", "wait 2",
			"tap btEquipList1", "tap btBack", "wait 2", "flick 200 0", "wait 3");
		run.Run("tap btPlay", "wait 2", "click 480 320", "wait 1");
		Stadium stadium = MonoInstance<Stadium>.instance;
		Assert.True(stadium.uiPlaying.btSlowMotion.gameObject.activeSelf);
		run.Run("tap btSlowMotion");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(1, GameItem.getItemAmounts(GameItem.Type.SLOW_MOTION));
		run.Run("wait 5.1"); // real seconds
		Assert.Equal(1f, Time.timeScale);

		Assert.Contains("[screen] UIPause", run.Run("tap btPause", "wait 1"));
		Assert.True(stadium.stateMachine.isInState(StadiumPauseState.getInstance()));
		float left = stadium.clock.timeStep;
		run.Run("wait 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(left, stadium.clock.timeStep); // the clock stands
		Assert.Contains("[screen] UIPlaying", run.Run("tap btResume", "wait 1"));
		Assert.True(stadium.clock.timeStep < left);
		Assert.Contains("[screen] UIPause", run.Run("key Escape", "wait 1"));
		Assert.Contains("[screen] UIPlaying", run.Run("key Escape", "wait 1"));

		Assert.Contains("[screen] UITeamVS", run.Run("tap btPause", "wait 1", "tap btRestart", "wait 4"));
		run.Run("tap btPlay", "wait 3", "tap btPlay", "wait 2", "click 480 320", "wait 2");
		Assert.Contains("[screen] UIMainMenu", run.Run("tap btPause", "wait 1", "tap btMenu", "wait 4"));
		Assert.Equal(0, Host.loadedLevel);
		Assert.Null(Host.lastException);
	}
}
