/*
 * Drives the game through typed GameRun commands to check the championship: the coin toss and its
 * prepare screen, a game over recorded in the season table, and what a save keeps when the player
 * leaves. AtTheToss takes a first launch through team choice, the Championships screens and a
 * skipped tutorial up to the coin toss, and Toss plays the toss onward. The last test calls
 * ChampionshipsController directly to walk a whole season. Each Launch resets the game's statics
 * and reads the given save folder, and the tests share those statics, so they cannot run in
 * parallel.
 */
using Xunit;
using UnityEngine;

public class ChampionshipTests
{
	/// <summary>A first launch up to the coin toss of the first championship match, its tutorial skipped.</summary>
	static GameRun AtTheToss()
	{
		GameRun run = GameRun.Launch();
		// The first "flick -60 0" turns the team carousel and the second turns the main menu onto
		// Championships; "tap btSkip" then "tap btOK" leaves the tutorial for the toss screen.
		run.Run("tap btOk_Welcome", "flick -60 0", "wait 1", "tap btConfirm", "wait 2", "flick -60 0", "wait 1",
			"tap btChampionships", "wait 2", "tap btNext", "wait 2", "tap btPlay", "wait 5", "tap btSkip", "tap btOK", "wait 3");
		return run;
	}

	/// <summary>The toss (helmet), then receive when it is won or Next after the opponent's choice: the prepare screen.</summary>
	static string Toss(GameRun run)
	{
		run.Run("tap btHelmet", "wait 8"); // the spin stops within about 6 s
		// This reads the toss outcome only after the wait: btReceive is active when the user won
		// the toss, and Next otherwise accepts the opponent's choice.
		return run.Run(MonoInstance<UIGuessCoin>.instance.btReceive.gameObject.active ? "tap btReceive" : "tap btNext", "wait 3");
	}

	[Fact]
	public void TossPrepareAndGameOverRecordTheRoundAndNextShowsTheTable()
	{
		GameRun run = AtTheToss();
		Assert.Contains("[screen] UIGuessCoinCreator", run.Output.ToString());
		Stadium stadium = MonoInstance<Stadium>.instance;
		// The opponent is read before the match, because after game over the user's current
		// opponent moves on to the next round, as the check near the end of this test shows.
		TeamName opponent = GameController.userOpponetTeam;
		Assert.Contains("[screen] UIPrepareCreator", Toss(run));
		// Both branches must leave the toss winner attacking first: a won toss taps Receive, and
		// this assert requires a lost toss to hand the ball to the opponent.
		Assert.Equal(stadium.guessResult, stadium.isUserFirstOffensive);

		GameController.debug_isDirectGameOver = true; // the game's own debug path: straight to game over, 2:15
		// The game over records match 0 as a loss for the user and a win for the opponent, and it
		// moves the user's match index to 1.
		Assert.Contains("[screen] UIGameOverCreator", run.Run("tap btPlay", "wait 3"));
		// allTeamsData is indexed by the TeamName value cast to int.
		ChampionshipsTeamData user = ChampionshipsController.allTeamsData[(int)GameData.userTeam];
		Assert.Equal(MatchReulstType.Lose, user.getMatch(0).matchResult);
		Assert.Equal(MatchReulstType.Win, ChampionshipsController.allTeamsData[(int)opponent].getMatch(0).matchResult);
		Assert.Equal(1, user.getCurrentMatchIndex());

		// Back closes the rating prompt and Next leaves the results, so scene 0 loads on the
		// Championships screen.
		string said = run.Run("tap btBack", "wait 2", "tap btNext", "wait 5"); // the rating prompt first
		Assert.Contains("[scene] 0 menu\n[screen] UIChampionshipsCreator", said);
		Assert.Equal(user.getOpponent(1), ChampionshipsController.getCurrentUserOpponent());
		Assert.NotEqual(opponent, user.getOpponent(1).name);
		// lastException stays null when no exception was caught during any of the run's commands.
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void LeavingAtTheTossShowsTheSameTossOnReturn()
	{
		GameRun run = AtTheToss();
		run.Run("tap btHelmet", "wait 8"); // the spin stops within about 6 s
		UIGuessCoin coin = MonoInstance<UIGuessCoin>.instance;
		// The toss text and outcome are captured before leaving so the restored screen can be
		// compared with them.
		string result = coin.txtGuessResult.guiText.text, choice = coin.txtGuessDescribe.guiText.text;
		bool won = coin.btReceive.gameObject.active;
		// Escape at the toss leaves to the team screen and saves progress flagged as quit during
		// the toss.
		Assert.Contains("[screen] UITeamVS", run.Run("key Escape", "wait 4"));
		Assert.True(GameData.hasSavedProgress && GameData.isGuessCoinQuit);

		// The second Play reopens the toss already decided: the helmet is hidden and the earlier
		// result is shown.
		Assert.Contains("[screen] UIGuessCoinCreator", run.Run("tap btPlay", "wait 5"));
		coin = MonoInstance<UIGuessCoin>.instance;
		Assert.False(coin.btHelmet.gameObject.active); // no second toss
		Assert.Equal(result, coin.txtGuessResult.guiText.text);
		Assert.Equal(won, coin.btReceive.gameObject.active);
		if (!won) Assert.Equal(choice, coin.txtGuessDescribe.guiText.text);
		Assert.Contains("[screen] UIPrepareCreator", run.Run(won ? "tap btReceive" : "tap btNext", "wait 3"));
	}

	[Fact]
	public void AMatchLeftFromThePauseResumesPausedAtTheDownSavedAfterThePlay()
	{
		GameRun run = AtTheToss();
		Toss(run);
		run.Run("tap btPlay", "wait 20"); // the kick-off is played and its down ends (saved)
		Stadium stadium = MonoInstance<Stadium>.instance;
		Assert.True(stadium.stateMachine.isInState(StadiumEndDownState.getInstance()));
		// The down, the rounded scrimmage line, the clock and the attacking side are captured at
		// the saved end of down, to be compared after the relaunch.
		int down = stadium.downCount, line = Mathf.RoundToInt(stadium.scrimmageLine), time = stadium.clock.getCurrentTime();
		bool attacking = stadium.blueTeam.isOffensive;
		GameStep step = stadium.gameStep;
		Assert.Contains("[screen] UIPause", run.Run("click 480 320", "wait 3", "key Escape", "wait 2")); // the next down, paused
		run.Run("tap btMenu", "wait 5");

		// The relaunch resets every static and reads the save folder, so the match state is
		// rebuilt only from what was saved.
		GameRun later = GameRun.Launch(run.SaveFolder);
		// A later launch has no team choice: the click passes the welcome screen and the single
		// flick reaches Championships.
		string said = later.Run("click 480 320", "wait 2", "flick -60 0", "wait 1", "tap btChampionships", "wait 2",
			"tap btNext", "wait 2", "tap btPlay", "wait 5");
		Assert.Contains("[scene] 1 match", said);
		Assert.Contains("[screen] UIPause", said);
		stadium = MonoInstance<Stadium>.instance;
		Assert.True(stadium.isGamePause && stadium.stateMachine.isInState(StadiumPauseState.getInstance()));
		Assert.Equal(down, stadium.downCount);
		Assert.InRange(stadium.scrimmageLine, line - 1f, line + 1f); // saved in whole metres
		Assert.Equal(time, stadium.clock.getCurrentTime());
		Assert.Equal(attacking, stadium.blueTeam.isOffensive);
		Assert.Equal(step, stadium.gameStep);
		Assert.DoesNotContain("[screen] UIPause", later.Run("tap btResume", "wait 1"));
		Assert.False(stadium.isGamePause);
	}

	/// <summary>The season's rules as each game over records them: all wins take the bowl, three group losses end it.</summary>
	[Fact]
	public void WinsPromoteToTheBowlAndGroupLossesEndTheSeason()
	{
		GameRun.Launch();
		ChampionshipsTeamData user = ChampionshipsController.allTeamsData[(int)GameData.userTeam];
		ChampionshipsController.startNewChampionships();
		// Six stages: three group matches, then Knockout_8_in_4, Knockout_4_in_2 and SuperBowl.
		ScheduleType[] stages = { ScheduleType.Group, ScheduleType.Group, ScheduleType.Group,
			ScheduleType.Knockout_8_in_4, ScheduleType.Knockout_4_in_2, ScheduleType.SuperBowl };
		foreach (ScheduleType stage in stages)
		{
			Assert.Equal(stage, ChampionshipsController.schedule.getCurrentSchedule());
			Assert.Equal(stage, user.getCurrentSchedule());
			// Each 21–0 win must advance both the global schedule and the user's own schedule to
			// the next stage in the array.
			ChampionshipsController.userCompelteCurrentMatch(21, 0, MatchReulstType.Win);
		}
		Assert.True(ChampionshipsController.isSesonOver());
		Assert.Same(user, ChampionshipsController.championTeam);

		ChampionshipsController.startNewChampionships();
		// Three group losses knock the user out before any knockout stage.
		for (int i = 0; i < 3; i++) ChampionshipsController.userCompelteCurrentMatch(0, 21, MatchReulstType.Lose);
		Assert.True(ChampionshipsController.isUserOut());
		Assert.True(ChampionshipsController.isSesonOver()); // the rest is played out
		Assert.NotNull(ChampionshipsController.championTeam);
		Assert.NotSame(user, ChampionshipsController.championTeam);
	}
}
