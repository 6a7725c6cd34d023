/*
 * Checks the menu flow from launch: a first launch picks a team on a carousel and saves it, later
 * launches greet with a welcome screen, each main-menu button opens its screen, and a quick game
 * loads the match scene. TeamChosen gives a save with the team confirmed. A run relaunched on its
 * SaveFolder starts from fresh statics but reads that save back, which is how the tests check what
 * was persisted.
 */
using Xunit;
using UnityEngine;

public class MenuTests
{
	/// <summary>A first launch that turns the team carousel one step and confirms: the main menu is up.</summary>
	static GameRun TeamChosen()
	{
		GameRun run = GameRun.Launch();
		// The flick turns the team carousel one step, and the wait lets it settle before Confirm
		// reads the centred team.
		run.Run("tap btOk_Welcome", "flick -60 0", "wait 1", "tap btConfirm", "wait 2");
		return run;
	}

	[Fact]
	public void FirstLaunchTurnsTheTeamCarouselAndSavesTheChoice()
	{
		GameRun run = GameRun.Launch();
		Assert.Contains("[screen] UISelectTeamCreator", run.Output.ToString());
		TeamName centred = MonoInstance<UISelectTeam>.instance.choosedTeam;
		run.Run("tap btOk_Welcome", "flick -60 0", "wait 1");
		// With 16 teams the index wraps, so a centred team 15 gives team 0.
		TeamName next = (TeamName)(((int)centred + 1) % 16); // a flick to the left brings the next team in
		Assert.Equal(next, MonoInstance<UISelectTeam>.instance.choosedTeam);
		Assert.Contains("[screen] UIMainMenu", run.Run("tap btConfirm", "wait 2"));
		Assert.True(GameRun.Find<UIMainMenu>("UIMainMenu").isShowing());
		Assert.True(GameData.hasSelectTeam);
		Assert.Equal(next, GameData.userTeam);
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void LaterLaunchWelcomesAndATapOpensTheMainMenu()
	{
		// The second launch reads the save in which the team was confirmed, so team selection is
		// skipped.
		GameRun later = GameRun.Launch(TeamChosen().SaveFolder);
		Assert.DoesNotContain("UISelectTeam", later.Output.ToString());
		Assert.Contains("[screen] UIWelcomeCreator", later.Output.ToString());
		Assert.True(MonoInstance<UIWelcome>.instance.isShowing());
		Assert.Contains("[screen] UIMainMenu", later.Run("click 480 320", "wait 2"));
		Assert.True(GameRun.Find<UIMainMenu>("UIMainMenu").isShowing());
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void EachMainMenuButtonOpensItsScreenAndEscapeQuits()
	{
		GameRun run = TeamChosen();
		UIMainMenu menu = GameRun.Find<UIMainMenu>("UIMainMenu");
		Assert.Empty(run.Run("tap btMoreGames", "wait 1")); // no activity here: nothing happens
		// From the centred quick game, each flick to the left brings the next button in.
		string[] buttons = { "btQuickFire", "btChampionships", "btAchievements", "btStore", "btSetting", "btStatistics" };
		string[] screens = { "UITeamVS", "UIChampionshipsCreator", "UIAchievementsCreator", "UIStoreCreator", "UISettingCreator", "UIStatisticsCreator" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// The first button is already centred, hence "wait 0". Each later pass flicks only
			// once, so the i-th button is reached only if the menu keeps its carousel position
			// after Escape.
			Assert.Contains("[screen] " + screens[i], run.Run(i == 0 ? "wait 0" : "flick -60 0", "wait 1", "tap " + buttons[i], "wait 2"));
			Assert.False(menu.isShowing());
			Assert.Contains("[screen] UIMainMenu", run.Run("key Escape", "wait 2"));
		}
		// One more flick past Statistics brings in the tutorial button, which loads the match
		// scene as the tutorial.
		run.Run("flick -60 0", "wait 1", "tap btTurtorial", "wait 3");
		Assert.True(GameData.isInTutorial);
		Assert.Equal(1, Host.loadedLevel);
		Assert.NotNull(MonoInstance<Tutorial>.instance);

		// The click passes the welcome screen, and Escape on the main menu asks the host to quit.
		GameRun.Launch(run.SaveFolder).Run("click 480 320", "wait 2", "key Escape");
		Assert.True(Host.quitRequested);
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void QuickGameWithTheChosenOpponentLoadsTheMatch()
	{
		GameRun run = TeamChosen();
		Assert.Contains("[screen] UITeamVS", run.Run("tap btQuickFire", "wait 2"));
		TeamName shown = GameController.userOpponetTeam;
		// Flicking up changes the opponent. Adding and then reducing the time leaves the single
		// match length checked below.
		run.Run("flick 0 60", "wait 1", "tap btAddTime", "tap btReduceTime");
		TeamName opponent = GameController.userOpponetTeam;
		Assert.NotEqual(shown, opponent);
		Assert.NotEqual(GameData.userTeam, opponent);
		string said = run.Run("tap btPlay", "wait 3");
		// The loading scene comes before the match scene.
		Assert.Contains("[scene] 2 loading\n[scene] 1 match", said);
		Assert.Equal(1, Host.loadedLevel);
		Assert.NotNull(MonoInstance<Stadium>.instance);
		Assert.Equal(8f * 60f, MonoInstance<Stadium>.instance.clock.totalTime); // the only length in the list
		Assert.Equal(opponent, GameController.userOpponetTeam);
		Assert.True(GameData.isInTutorial); // a fresh save's first match is the tutorial
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void TheNextRunReadsTheSavedTeam()
	{
		GameRun run = TeamChosen();
		TeamName team = GameData.userTeam;
		// The returned run is not needed: the relaunch alone resets the statics and reloads
		// GameData from the save.
		GameRun.Launch(run.SaveFolder);
		Assert.True(GameData.hasSelectTeam);
		Assert.Equal(team, GameData.userTeam);
	}

	[Fact]
	public void ATeamNotConfirmedIsNotSavedAndIsAskedForAgain()
	{
		GameRun run = GameRun.Launch();
		// The run ends without Confirm, so the carousel choice is never saved and the next launch
		// asks for a team again.
		run.Run("tap btOk_Welcome", "flick -60 0", "wait 1", "quit");
		GameRun later = GameRun.Launch(run.SaveFolder);
		Assert.False(GameData.hasSelectTeam);
		Assert.Contains("[screen] UISelectTeamCreator", later.Output.ToString());
	}
}
