using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchChoosesATeamAndSavesIt()
	{
		GameRun run = GameRun.Launch();
		Assert.Contains("[screen] UISelectTeamCreator", run.Output.ToString());
		string said = run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2");
		Assert.Contains("[screen] UIMainMenu", said);
		Assert.True(GameData.hasSelectTeam);
		TeamName chosen = GameData.userTeam;

		GameRun later = GameRun.Launch(run.SaveFolder);
		Assert.True(GameData.hasSelectTeam);
		Assert.Equal(chosen, GameData.userTeam);
		Assert.Contains("[screen] UIWelcomeCreator", later.Output.ToString());
	}
}
