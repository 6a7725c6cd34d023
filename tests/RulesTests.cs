// The end-of-play rules of the team states (Team*State, GlobalTeamState) in the real match as the start reaches
// it (seed 1, tutorial off). Where no play gets there reliably a player is put on the spot; plays still end
// through the game's own roles or their MessageDispatcher calls.
// The last two call the pass and pursuit geometry that those plays rest on (QBPassState, UserPassState, MathHelper).
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>A quick game up to the kick-off's tap (returned: on to the first down's formation screen).</summary>
	static Stadium Match(out GameRun run, bool returned)
	{
		Random.seed = 1;
		run = GameRun.Launch();
		run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2", "tap btQuickFire", "wait 2");
		GameData.isInTutorial = false;
		GameData.saveInTutorial();
		GameData.saveData();
		run.Run("tap btPlay", "wait 3", "tap btPlay", "wait 2", "click 480 320");
		if (returned) run.Run("wait 12", "click 480 320", "wait 1");
		return MonoInstance<Stadium>.instance;
	}

	static void AssertFirstDown(Stadium s, Team team, float line, float target, string text)
	{
		Assert.True(s.isEndDown() && team.isOffensive && !team.opponent.isOffensive);
		Assert.Same(team, s.currentCtrlTeam);
		Assert.Equal(GameStep.NORMAL, s.gameStep);
		Assert.Equal(1, s.downCount);
		Assert.Equal(line, s.scrimmageLine, 3);
		Assert.Equal(target, s.targetLine, 3);
		Assert.Equal(text, UIHeadVS.instance.txtDown.guiText.text);
	}

	/// <summary>Runs from near the goal line are stuffed: the runner is put over it, and his role (UserState) reports the touchdown.</summary>
	static void RunIn(GameRun run, Stadium s)
	{
		run.Run("click 480 320", "wait 1.7"); // the snap and the hand-off
		Transform runner = s.blueTeam.userCtrl.transform;
		runner.position = new Vector3(runner.position.x, 0f, s.endZoneForward.yMin + 2f);
	}

	[Fact]
	public void AFourthDownEndingShortOfTheLineGivesTheBallAwayAtTheSpot()
	{
		GameRun run;
		Stadium s = Match(out run, true);
		s.downCount = 4; // as if three downs had been played from here
		run.Run("tap btRun/btMain", "wait 2", "click 480 320", "wait 1.7");
		Player runner = s.blueTeam.userCtrl;
		Assert.Contains("[screen] UIEndDown", run.Run("wait 6"));
		float fell = runner.transform.position.z;
		Assert.True(fell < 0f); // short of the target (midfield)
		AssertFirstDown(s, s.redTeam, fell, s.endZoneBack.yMax - 0.1f, "1st&49"); // red attacks towards -z
		Assert.Null(Host.lastException);
	}

	[Theory]
	[InlineData("btKick/btMain", 1)]
	[InlineData("btRun/btMain", 2)]
	public void ATouchdownScoresSixThenTheExtraPointAndTheScorerKicksOff(string play, int points)
	{
		GameRun run;
		Stadium s = Match(out run, true);
		run.Run("tap btRun/btMain", "wait 2");
		RunIn(run, s);
		Assert.Contains("[screen] UIEndDown", run.Run("wait 2.5"));
		Assert.Equal("6", UIHeadVS.instance.txtUserScore.guiText.text);
		Assert.Equal(GameStep.EXTRA_POINT, s.gameStep);
		Assert.Same(s.blueTeam, s.currentCtrlTeam);
		Assert.Equal(MathHelper.yard2meter(Stadium.TOTAL_YARD_DOWN - 3f), s.scrimmageLine, 3);
		Assert.Equal("1st&3", UIHeadVS.instance.txtDown.guiText.text);

		run.Run("click 480 320", "wait 1", "tap " + play, "wait 2");
		if (points == 1) run.Run("flick 0 120");
		else RunIn(run, s);
		Assert.Contains("[screen] UIEndDown", run.Run("wait 5"));
		Assert.Equal(6 + points + "", UIHeadVS.instance.txtUserScore.guiText.text);
		Assert.Equal(GameStep.KICK_OFF, s.gameStep);
		Assert.Same(s.redTeam, s.currentCtrlTeam); // the other team returns the kick
		run.Run("click 480 320", "wait 1", "click 480 320", "wait 1");
		Assert.True(s.blueTeam.stateMachine.isInState(TeamKickOffState.getInstance()));
		Assert.True(s.redTeam.stateMachine.isInState(TeamReturnState.getInstance()));
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void AKickReturnTackledBehindItsOwnGoalLineIsATouchback()
	{
		GameRun run;
		Stadium s = Match(out run, false);
		for (int i = 0; i < 100 && !(s.blueTeam.ballHolder != null && s.blueTeam.ballHolder.currentRole is UserRole); i++)
			run.Run("wait 0.1"); // until the returner has caught the kick
		Player returner = s.blueTeam.ballHolder;
		returner.transform.position = new Vector3(returner.transform.position.x, 0f, s.endZoneBack.yMax - 3f);
		// He falls there: the messages his fall (UserTripState) sends, with him as the sender.
		MessageDispatcher.broadcastMessage(returner, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_TACKLED);
		MessageDispatcher.broadcastMessage(returner, MessageSendTarget.BOTH_TEAMS, MessageType.MSG_TACKLED);
		MessageDispatcher.broadcastMessage(returner, MessageSendTarget.STADIUM, MessageType.MSG_TACKLED);
		Assert.Contains("[screen] UIEndDown", run.Run("wait 1"));
		AssertFirstDown(s, s.blueTeam, MathHelper.yard2meter(-30f), 0f, "1st&30");
		Assert.Equal(0f, s.blueTeam.runMeters); // a loss counts no yards
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void AnInterceptionGivesTheBallToTheCatchersTeamAndItsReturnEndsInAFirstDown()
	{
		GameRun run;
		Stadium s = Match(out run, true);
		run.Run("tap btPass/btMain", "wait 2", "click 480 320", "wait 1.5");
		Player qb = s.blueTeam.userCtrl, marker = s.redTeam.manMarks[1];
		// Too slow a flick drops the ball about 6 m ahead of the passer, out of every receiver's reach; a
		// man-marker stands there until the throw, so the throw's own choice (Team.onPass) makes him the catcher.
		marker.transform.rotation = Quaternion.LookRotation(-qb.transform.forward);
		run.Run("flick 0 120");
		for (int i = 0; i < 30 && qb.currentRole is UserRole; i++)
		{
			marker.transform.position = qb.transform.position + qb.transform.forward * 5.5f;
			run.Run("wait 0.02");
		}
		for (int i = 0; i < 30 && s.gameStep != GameStep.INTERCEPTION; i++) run.Run("wait 0.1");
		Assert.Equal(GameStep.INTERCEPTION, s.gameStep);
		Assert.Same(s.redTeam, s.currentCtrlTeam);
		Assert.Same(marker, s.redTeam.ballHolder); // his own catch (ReceiveState)
		Assert.True(s.redTeam.stateMachine.isInState(TeamInterceptionOffensiveState.getInstance()));
		Assert.True(s.blueTeam.stateMachine.isInState(TeamInterceptionDefensiveState.getInstance()));
		Assert.True(UIHeadVS.instance.imgOpponentAttack.enabled);

		Assert.Contains("[screen] UIEndDown", run.Run("wait 12"));
		AssertFirstDown(s, s.redTeam, marker.transform.position.z, s.endZoneBack.yMax - 0.1f, "1st&49"); // where he fell
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void APassIsCappedWhereItsRayMeetsTheSideLineFromWhereverItIsThrown()
	{
		Rect field = new Rect(-24f, -50f, 48f, 100f);
		Vector3 from = new Vector3(10f, 0f, 0f), rightForward = new Vector3(1f, 0f, 1f).normalized;
		Vector3 qb = QBPassState.getInstance().getHitBoundryPos(from, rightForward, field);
		Vector3 user = UserPassState.getInstance().getHitBoundryPos(from, -Vector3.right, field);
		Assert.Equal(24f, qb.x, 3);
		Assert.Equal(14f, qb.z, 3);
		Assert.Equal(-24f, user.x, 3);
	}

	[Fact]
	public void APursuerNeverMeetsAFasterTargetRunningAway()
	{
		Transform me = new GameObject("tackler").transform, target = new GameObject("runner").transform;
		target.position = new Vector3(0f, 0f, 5f);
		Vector3 meeting = MathHelper.getHitPos(me, target, 5f, 8f, Vector3.forward);
		Assert.False(MathHelper.canHit);
		Assert.Equal(target.position, meeting);
	}
}
