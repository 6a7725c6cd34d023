/*
 * Plays the tutorial through the same taps, keys and flicks a player uses. One test walks every
 * tutorial state from welcome to end and back to the menu. The other opens the skip dialog during
 * the first quick game, cancels it, then confirms it. Step runs the given input and then asserts
 * the Tutorial's state machine is in the expected state.
 */
using Xunit;
using UnityEngine;

public class TutorialTests
{
	static GameRun TeamChosen()
	{
		GameRun run = GameRun.Launch();
		run.Run("tap btOk_Welcome", "flick -60 0", "wait 1", "tap btConfirm", "wait 2");
		return run;
	}

	static void Step(GameRun run, State<Tutorial> next, params string[] input)
	{
		run.Run(input);
		// The expected state's type name goes into the failure message, so a failing step says
		// which state it was waiting for.
		Assert.True(MonoInstance<Tutorial>.instance.stateMachine.isInState(next), "not in " + next.GetType().Name);
	}

	[Fact]
	public void EachStepAdvancesOnThePlayersInputAndTheEndReturnsToTheMenu()
	{
		GameRun run = TeamChosen();
		run.Run("flick 60 0", "wait 1", "tap btTurtorial", "wait 5");
		Assert.Equal(GameMode.TUTORIAL, GameController.gameMode);
		Assert.Contains("[screen] Tutorial", run.Output.ToString());
		Assert.False(MonoInstance<Tutorial>.instance.btSkip.gameObject.active); // Escape leaves this one
		// With no input, this only checks the state the tutorial opens in.
		Step(run, TutorialWelcomeState.getInstance(), "wait 0");
		Step(run, TutorialSnapState.getInstance(), "click 480 320", "wait 3");
		Step(run, TutorialRunSteerState.getInstance(), "click 480 320", "wait 5"); // the snap, then the run
		// A and D steer one way and then the other before the spin lesson is expected.
		Step(run, TutorialActionSpinState.getInstance(), "key A", "key D", "wait 3");
		Step(run, TutorialActionJukeState.getInstance(), "tap btSpinLeft", "wait 2");
		Step(run, TutorialActionSpeedUpState.getInstance(), "tap btJukeLeft", "wait 2");
		Step(run, TutorialPassState.getInstance(), "tap btSpeedUp", "wait 4");
		Step(run, TutorialPassGreatState.getInstance(), "flick 0 120", "wait 6"); // thrown and caught
		Step(run, TutorialKickState.getInstance(), "click 480 320", "wait 4");
		Step(run, TutorialKickGoodState.getInstance(), "flick 0 120", "wait 5"); // through the posts
		Step(run, TutorialNoPuntState.getInstance(), "click 480 320", "wait 3");
		Step(run, TutorialTacklePrepareState.getInstance(), "click 480 320", "wait 1");
		// No input here: only the wait moves the tutorial on.
		Step(run, TutorialTackleState.getInstance(), "wait 5"); // the ball carrier comes close
		Step(run, TutorialEndState.getInstance(), "tap btTackle", "wait 5");
		string said = run.Run("click 480 320", "wait 5");
		// The menu scene's load line must be followed directly by the main menu screen.
		Assert.Contains("[scene] 0 menu\n[screen] UIMainMenu", said);
		Assert.True(GameData.isInTutorial); // no match played yet: the first one still teaches
		Assert.Null(Host.lastException);
	}

	[Fact]
	public void TheSkipDialogPausesAndOkSkipsToTheQuickGamesPrepareScreen()
	{
		GameRun run = TeamChosen();
		// On this first launch, the quick game's play button leads into the tutorial, as the
		// assertion below confirms.
		run.Run("tap btQuickFire", "wait 2", "tap btPlay", "wait 5");
		Tutorial tutorial = MonoInstance<Tutorial>.instance;
		Assert.True(GameData.isInTutorial);
		run.Run("tap btSkip", "click 480 320", "wait 1");
		Assert.True(tutorial.ojSkipDialog.activeSelf);
		// While the dialog is open, the game is paused by a time scale of 0; Cancel must restore
		// it to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(tutorial.stateMachine.isInState(TutorialWelcomeState.getInstance())); // the tap did not advance it
		run.Run("tap btCancel", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(tutorial.ojSkipDialog.activeSelf);

		// Confirming the skip removes the Tutorial, clears the flag and leaves the stadium in its
		// prepare state.
		string said = run.Run("tap btSkip", "tap btOK", "wait 3");
		Assert.Contains("[screen] UIPrepareCreator", said);
		Assert.Null(MonoInstance<Tutorial>.instance);
		Assert.False(GameData.isInTutorial);
		Assert.True(MonoInstance<Stadium>.instance.stateMachine.isInState(StadiumPrepareState.getInstance()));
		// The relaunch reads from the same save folder, so the flag must have been written to the
		// save and not only changed in memory.
		GameRun.Launch(run.SaveFolder);
		Assert.False(GameData.isInTutorial); // saved
	}
}
