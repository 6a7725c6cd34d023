/*
 * Halftime break. Enter only sets the state text, and Escape or the second-half button leads to
 * the snap. Exit prepares the second half by setting a kickoff, restarting the clock and handing
 * the offence to one side based on isUserFirstOffensive.
 */
using UnityEngine;

/// <summary>
/// 半场休息。和StadiumQuarterOverState一样，只是提示信息显示和追加。
/// </summary>
public class StadiumHalftimeState : State<Stadium>
{
		private static StadiumHalftimeState instance;

		public static StadiumHalftimeState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumHalftimeState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: Half Time";
		}

		public override void exit (Stadium owner)
		{
				owner.gameStep = GameStep.KICK_OFF;
				//将比赛时间Clock重新开始计时
				owner.clock.startQuarter ();

				// When isUserFirstOffensive is true, the red team gets offence and control for the
				// second half; otherwise the blue team does.
				if (owner.isUserFirstOffensive) {
						owner.blueTeam.isOffensive = false;
						owner.redTeam.isOffensive = true;
						owner.currentCtrlTeam = owner.redTeam;
				} else {
						owner.blueTeam.isOffensive = true;
						owner.redTeam.isOffensive = false;
						owner.currentCtrlTeam = owner.blueTeam;
				}

				UIHeadVS.instance.updateAttack (owner.currentCtrlTeam.isUserTeam);

				// In debug one-mode, the scrimmage line is taken from the new controlling team
				// before setTargetLine runs, and the down count restarts at 1.
				if (GameController.debug_isOnlyOneMode) {
						owner.scrimmageLine = owner.currentCtrlTeam.getStartScrimmageLine ();
						owner.setTargetLine ();
						owner.downCount = 1;
				}
		}

		public override void update (Stadium owner, float deltaTime)
		{
				// While the small full-screen view is up, Escape only closes it and the break
				// continues.
				if (Input.GetKeyDown (KeyCode.Escape) && GameController.isFullScreenSmallShowing ()) {
						GameController.hideFullScreenSmall ();
						return;
				}

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    StadiumSnapState.hasOnceDone = false;
                    owner.stateMachine.changeState(StadiumSnapState.getInstance());
                    MonoInstance<UIController>.instance.changeUI(owner.uiSnap, UIChangeType.FADE);
                }


                if (owner.isButtonSecondHalf)
                {
						owner.isButtonSecondHalf = false;
						StadiumSnapState.hasOnceDone = false;
						owner.stateMachine.changeState (StadiumSnapState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiSnap, UIChangeType.FADE);
				}
		}
}
