using Xunit;
using UnityEngine;

public class MatchTests
{
	/// <summary>A quick game from a first launch: the prepare screen, then the tap that starts it. The seed makes
	/// the teams and the AI's choices repeat. The tutorial is switched off (and saved) before Play, as a fresh
	/// save's first match would start it; the start reaches the match through its skip dialog instead.</summary>
	static GameRun Prepared()
	{
		Random.seed = 1;
		GameRun run = GameRun.Launch();
		run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2", "tap btQuickFire", "wait 2");
		GameData.isInTutorial = false;
		GameData.saveInTutorial();
		GameData.saveData();
		run.Run("tap btPlay", "wait 3", "tap btPlay", "wait 2");
		return run;
	}

	/// <summary>The kick-off and its return, then the formation screen of the user's first down.</summary>
	static Stadium FirstDown(out GameRun run)
	{
		run = Prepared();
		run.Run("click 480 320", "wait 12", "click 480 320", "wait 1");
		return MonoInstance<Stadium>.instance;
	}

	static void AssertDown(Stadium stadium, int down, float line, string text)
	{
		Assert.True(stadium.stateMachine.isInState(StadiumEndDownState.getInstance()));
		Assert.Equal(down, stadium.downCount);
		Assert.Equal(line, stadium.scrimmageLine, 3);
		int yards = Mathf.RoundToInt(MathHelper.meter2yard(Mathf.Abs(stadium.targetLine - stadium.scrimmageLine)));
		Assert.Equal(text + yards, UIHeadVS.instance.txtDown.guiText.text);
	}

	[Fact]
	public void TheKickOffIsReturnedToAFirstDownWhereTheReturnerFell()
	{
		GameRun run = Prepared();
		Assert.Matches(@"\[screen\] UIPrepareCreator.*\n\[screen\] UISnap", run.Output.ToString());
		Stadium stadium = MonoInstance<Stadium>.instance;
		Assert.Equal(GameStep.KICK_OFF, stadium.gameStep);
		Assert.Contains("[screen] UIPlaying", run.Run("click 480 320", "wait 1"));
		Assert.True(stadium.redTeam.stateMachine.isInState(TeamKickOffState.getInstance()));
		Assert.Contains("[screen] UIEndDown", run.Run("wait 11"));

		Assert.Equal(GameStep.NORMAL, stadium.gameStep);
		Assert.Same(stadium.blueTeam, stadium.currentCtrlTeam);
		float fell = stadium.blueTeam.ballHolder.transform.position.z;
		AssertDown(stadium, 1, fell, "1st&");
		Assert.Equal(0f, stadium.targetLine); // short of midfield the first down is to be made there
		Assert.True(stadium.blueTeam.runMeters > 0f);
		Assert.Contains("[screen] UISetFormation", run.Run("click 480 320", "wait 1"));
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void ARunIsSteeredAndJukesAndItsTackleShortOfTheLineIsTheNextDown()
	{
		GameRun run;
		Stadium stadium = FirstDown(out run);
		float line = stadium.scrimmageLine, yards = stadium.blueTeam.runMeters;
		Assert.Contains("[screen] UISnap", run.Run("tap btRun/btMain", "wait 2"));
		Assert.Equal(OffensiveType.RUN, stadium.offensiveType);
		for (int n = 0; n < FormationController.FORMATION_COUNT_RUN; n++) // each run formation, by the formation arrow: every defender is set on the ball carrier
		{
			Assert.All(stadium.redTeam.formation.targetIndexList, t => Assert.Equal(stadium.blueTeam.formation.userIndex, t));
			run.Run("tap btChangeRight", "wait 0.1");
		}
		run.Run("click 480 320", "wait 1.7"); // the snap; the back takes the hand-off and becomes the user's runner
		Player runner = stadium.blueTeam.userCtrl;
		UserRole role = (UserRole)runner.currentRole;
		Assert.True(role.stateMachine.isInState(UserRunState.getInstance()));
		float x = runner.transform.forward.x;
		run.Run("axis -1", "wait 0.4", "axis 0");
		Assert.True(runner.transform.forward.x < x - 0.3f); // turned left
		run.Run("tap btJukeLeft");
		Assert.True(role.stateMachine.isInState(UserJukeLeftState.getInstance()));

		Assert.Contains("[screen] UIEndDown", run.Run("wait 4"));
		float fell = runner.transform.position.z;
		AssertDown(stadium, 2, fell, "2nd&");
		Assert.Equal(yards + fell - line, stadium.blueTeam.runMeters, 3);
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void AFlickedPassCaughtGainsItsYardsAndOneOnTheGroundIsIncomplete()
	{
		GameRun run;
		Stadium stadium = FirstDown(out run);
		float line = stadium.scrimmageLine;
		run.Run("tap btPass/btMain", "wait 2", "click 480 320", "wait 1.5");
		Player qb = stadium.blueTeam.userCtrl;
		Assert.True(((UserRole)qb.currentRole).stateMachine.isInState(UserPassPrepareState.getInstance()));
		Assert.Contains("[screen] UIEndDown", run.Run("flick 0 250", "wait 10"));
		Player catcher = stadium.blueTeam.ballHolder;
		Assert.NotSame(qb, catcher);
		float gain = catcher.transform.position.z - line;
		Assert.True(gain > 0f);
		Assert.Equal(gain, stadium.blueTeam.passMeters, 3);
		// Past midfield: a first down, to be made at the end zone.
		AssertDown(stadium, 1, catcher.transform.position.z, "1st&");
		Assert.Equal(stadium.endZoneForward.yMin + 0.1f, stadium.targetLine, 3);

		line = stadium.scrimmageLine;
		run.Run("click 480 320", "wait 1", "tap btPass/btMain", "wait 2", "click 480 320", "wait 1.5");
		Assert.Contains("[screen] UIEndDown", run.Run("flick 0 120", "wait 4")); // too slow a flick: the ball lands short
		AssertDown(stadium, 2, line, "2nd&");
		Assert.Equal(gain, stadium.blueTeam.passMeters, 3);
		Assert.Null(Host.lastException);
	}
}
