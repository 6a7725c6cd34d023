/*
 * Checks the achievements, statistics and championships screens on a fresh first launch. Each test
 * seeds game data through the game's own static calls, turns the carousel with horizontal flicks,
 * taps the screen's button, and then compares the screen's widgets with that data. Every test
 * starts from ToMenu. Every test ends by checking that the run's output holds no "Exception".
 */
using System.Linq;
using Xunit;

public class ScreensTests
{
	/// <summary>First launch to the main menu, quick game in the carousel's centre.</summary>
	static GameRun ToMenu()
	{
		GameRun run = GameRun.Launch();
		// The returned output must name the main menu screen, so a failure here points at the
		// launch steps rather than at the screen under test.
		Assert.Contains("[screen] UIMainMenu", run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2"));
		return run;
	}

	[Fact]
	public void AchievementsShowNameBonusAndObtainedFlag()
	{
		GameRun run = ToMenu();
		// The loop below expects this achievement as item 1, with item 2 left unobtained, so items
		// and achievementsContents are compared index by index.
		AchievementsSystem.obtainAchievement(AchievementsType.Achievement02); // seeded: one obtained
		Assert.Contains("[screen] UIAchievementsCreator", run.Run("flick -60 0", "wait 1", "flick -60 0", "wait 1", "tap btAchievements", "wait 2"));
		UIAchievementsItem[] items = MonoInstance<UIAchievements>.instance.items;
		foreach (int i in new[] { 1, 2 }) // obtained, not obtained
		{
			Assert.Equal(AchievementsSystem.achievementsContents[i].name, items[i].myName.guiText.text);
			Assert.Equal(AchievementsSystem.achievementsContents[i].bonus.ToString(), items[i].numBonus.guiText.text);
			// Only item 1 may show the flag: i = 1 gives true and i = 2 gives false.
			Assert.Equal(i == 1, items[i].obtainFlag.enabled);
		}
		// Output holds everything the run has printed so far, so this also catches an exception
		// raised by any earlier step.
		Assert.DoesNotContain("Exception", run.Output.ToString());
	}

	[Fact]
	public void StatisticsShowTotalsAndMatchHistoryBySeason()
	{
		GameRun run = ToMenu();
		// Seeded before opening: two championship matches in season 1 (one won), one in season 2.
		EventManager.onGameOver(false, TeamName.Team03, 21, 14);
		EventManager.onWinGame(false);
		EventManager.onGameOver(false, TeamName.Team07, 7, 10);
		// Raising the season between the calls puts the third match under season 2, while the
		// first two stay under season 1.
		GameData.championshipsSeason = 2;
		EventManager.onGameOver(false, TeamName.Team12, 3, 3);
		Assert.Contains("[screen] UIStatisticsCreator", run.Run("flick 60 0", "wait 1", "flick 60 0", "wait 1", "tap btStatistics", "wait 1"));
		UIStatistics stats = MonoInstance<UIStatistics>.instance;
		// This entry is expected to be 3 after the three onGameOver calls above.
		Assert.Equal(3, GameData.statistics[7]);
		// Every statistics entry is compared in order with the text of txtDataStat, so both must
		// have the same length and order.
		Assert.Equal(GameData.statistics.Select(n => n.ToString()), stats.txtDataStat.Select(t => t.guiText.text));
		// Children of matchList without a UIMatchStatItem are dropped, so rows holds only match
		// and season lines.
		UIMatchStatItem[] rows = Enumerable.Range(0, stats.matchList.transform.childCount)
			.Select(i => stats.matchList.transform.GetChild(i).GetComponent<UIMatchStatItem>()).Where(r => r != null).ToArray();
		// A row whose score is null is read as a season label. Each label comes after its season's
		// matches: 21:14, 7:10, SEASON 1, then 3:3, SEASON 2.
		Assert.Equal(new[] { "21:14", "7:10", "SEASON 1", "3:3", "SEASON 2" }, rows.Select(r => r.score != null ? r.score.guiText.text : r.season.guiText.text));
		// rows[1] is the 7:10 match against Team07, so its logo must be the very texture that
		// TeamLogo hands out.
		Assert.Same(MonoInstance<TeamLogo>.instance.getSmallLogo(TeamName.Team07), rows[1].opponentTeamLogo.texture);
		Assert.DoesNotContain("Exception", run.Output.ToString());
	}

	[Fact]
	public void ChampionshipsDrawGroupsShowBracketAndNextPlaysTheScheduledOpponent()
	{
		GameRun run = ToMenu();
		Assert.Contains("[screen] UIChampionshipsCreator", run.Run("flick -60 0", "wait 1", "tap btChampionships", "wait 2"));
		ChampionshipsGroup[] groups = ChampionshipsController.groups;
		// Sixteen distinct names across all groups means that no team sits in two groups.
		Assert.Equal(16, groups.SelectMany(g => g.teamsData).Select(t => t.name).Distinct().Count());
		UIChampionships ui = MonoInstance<UIChampionships>.instance;
		// groupTeams is one flat array, so group g, rank r sits at g * 4 + r; for example, group
		// 2, rank 3 is slot 11.
		for (int g = 0; g < 4; g++)
			for (int r = 0; r < 4; r++)
			{
				ChampionshipsTeamData team = groups[g].teamsData[r];
				Assert.Same(team, ui.groupTeams[g * 4 + r].team);
				// round robin: the three group matches meet the three other teams of the group
				Assert.Equal(groups[g].teamsData.Select(t => t.name).Where(n => n != team.name).OrderBy(n => n), Enumerable.Range(0, 3).Select(m => team.getOpponent(m).name).OrderBy(n => n));
			}
		ChampionshipsTeamData user = ChampionshipsController.allTeamsData[(int)GameData.userTeam];
		// The rank is taken as 1-based, hence the - 1: rank 1 of group 0 is slot 0, and the user's
		// flag must be parented to that slot.
		Assert.Same(ui.groupTeams[(int)user.getGroupType() * 4 + user.getGroupRank() - 1].transform, ui.imgUserTeamFlag.transform.parent);
		Assert.True(ui.imgOpponentTeamFlag.enabled);

		Assert.Contains("[screen] UITeamVS", run.Run("tap btNext", "wait 2"));
		Assert.Equal(GameMode.CHAMPIONSHIPS_GROUP, GameController.gameMode);
		// Next starts the user's first group match, so the opponent must be the one scheduled for
		// match 0.
		Assert.Equal(user.getOpponent(0).name, GameController.userOpponetTeam);
		Assert.DoesNotContain("Exception", run.Output.ToString());
	}

	[Fact]
	public void AFinishedSeasonGivesANewSeasonOnOpening()
	{
		GameRun run = ToMenu();
		run.Run("flick -60 0", "wait 1", "tap btChampionships", "wait 2", "tap btBack", "wait 2");
		ChampionshipsController.fakeVSRemainMatches(); // the game's own simulation plays out the season
		Assert.NotNull(ChampionshipsController.championTeam);
		// Reopening the screen after the season has ended must start season 2, with the match
		// count and the champion cleared.
		Assert.Contains("[screen] UIChampionshipsCreator", run.Run("tap btChampionships", "wait 2"));
		Assert.Equal(2, GameData.championshipsSeason);
		Assert.Equal(0, GameData.completedMatchCount);
		Assert.Null(ChampionshipsController.championTeam);
		Assert.DoesNotContain("Exception", run.Output.ToString());
	}
}
