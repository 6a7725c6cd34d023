/*
 * Pause state. Enter stops the stadium, saves progress during an interception outside quick games
 * and shows the feature view; exit reverses the pause and hides the view. Resume or Escape goes
 * back to the state and UI that were active before the pause.
 */
using UnityEngine;

/// <summary>
/// 暂停状态
/// </summary>
public class StadiumPauseState : State<Stadium>
{
		private static StadiumPauseState instance;

		public static StadiumPauseState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumPauseState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: Pause";
				owner.pause ();

				if (GameController.gameMode != GameMode.QUICK_GAME && owner.gameStep == GameStep.INTERCEPTION) {
						owner.saveProgress (true);
				}

				GameController.showFeatureView (FeatureViewPosType.MIDDLE);
		}

		public override void exit (Stadium owner)
		{
				owner.exitPause ();
				GameController.hideFeatureView ();
		}

		public override void update (Stadium owner, float deltaTime)
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						// revertToPreState re-enters the state that was active before the pause,
						// calling its enter again; sounds resume afterwards.
						owner.stateMachine.revertToPreState ();
						MonoInstance<UIController>.instance.backToPreUI ();

						MonoInstance<AudioController>.instance.resumeSounds ();
						return;
				}

				if (owner.uiPause.btResume.isClick) {
						owner.uiPause.btResume.isClick = false;
						owner.stateMachine.revertToPreState ();
						MonoInstance<UIController>.instance.backToPreUI ();

						MonoInstance<AudioController>.instance.resumeSounds ();
				} else if (owner.uiPause.btRestart.isClick) {
						Adunion4Unity.Instance.ShowFullScreenAd ("29");
						owner.uiPause.btRestart.isClick = false;
						owner.restart ();
				} else if (owner.uiPause.btMenu.isClick) {
						Adunion4Unity.Instance.ShowVideoAd ("40");
						AdVedioCallBack.Instance.SetCallback (BillingManager.instance.UnityPlayerdFinished);
						owner.uiPause.btMenu.isClick = false;
						StartUIConfig.startType = StartUIType.MAIN_MENU;
						// Data is saved before leaving for the menu; the restart branch does not
						// save here.
						GameData.saveAllData ();
						owner.stateMachine.changeState (StadiumToMainMenuState.getInstance ());
				}
		}
}
