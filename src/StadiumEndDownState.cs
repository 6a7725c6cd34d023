/*
 * Pause between plays. On entry it refreshes the down display, hides the flags, saves progress
 * outside quick games and whistles at game end or at the end of quarter 1. Once its regulator
 * fires it may move to game over or halftime; otherwise a click or Escape sends the user's offence
 * to formation setup and every other case straight to the snap. The singleton holds isReadyTouch
 * and the regulator, so they belong to whichever Stadium entered last.
 */
using UnityEngine;

/// <summary>
/// 一个回合结束（一次接球或者得分，随后的休息时间）
/// </summary>
public class StadiumEndDownState : State<Stadium>
{
		private static StadiumEndDownState instance;
		/// <summary>
		/// Shared by every entry; enter resets it so each down waits the full 2.0f period before
		/// input counts.
		/// </summary>
		private Regulator timeRegulator = new Regulator (2.0f);
		private bool isReadyTouch;

		private StadiumEndDownState ()
		{

		}

		public static StadiumEndDownState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumEndDownState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: End Down";
				timeRegulator.reset ();
				// The distance to the target line is converted by meter2yard and then rounded;
				// Mathf.Round sends halves to the even integer, so 9.5 shows as 10 and 8.5 as 8.
				int yardCount = (int)Mathf.Round (MathHelper.meter2yard (Mathf.Abs (owner.targetLine - owner.scrimmageLine)));
				UIHeadVS.instance.updateDown (owner.downCount, yardCount);

				MonoInstance<SceneFlag>.instance.hideBallHolderFlag ();
				MonoInstance<SceneFlag>.instance.hideUserFlag ();
				// Blocks touch handling until the regulator fires in update.
				isReadyTouch = false;

				if (GameController.gameMode != GameMode.QUICK_GAME) {
						owner.saveProgress (false);
				}
				MonoInstance<UIPlaying>.instance.operationType = UIPlaying.OperationType.NULL;

				if (owner.clock.isGameOver ()) {
						MonoInstance<AudioController>.instance.playSound (AudioName.WHISTLING_2);
				} else if (owner.clock.isQuarterOver () && owner.clock.currenQuarter == 1) {
						MonoInstance<AudioController>.instance.playSound (AudioName.WHISTLING_2);
				}
		}

		public override void exit (Stadium owner)
		{
				// Ball and flag state are reset on every way out of this state, whichever state
				// follows.
				MonoInstance<BallState>.instance.reset ();
				MonoInstance<SceneFlag>.instance.reset ();
		}

		public override void update (Stadium owner, float deltaTime)
		{
				//先变成休息状态一定时间
				if (!isReadyTouch && timeRegulator.isReady (deltaTime)) {
						//一定时间之后才可以触屏
						isReadyTouch = true;

						// Extra-point plays skip these checks, so the game cannot end or break for
						// halftime straight after one.
						if (owner.gameStep != GameStep.EXTRA_POINT) {
								if (owner.clock.isGameOver ()) {
										owner.stateMachine.changeState (StadiumGameOverState.getInstance ());
										MonoInstance<UIController>.instance.changeUI (MonoInstance<UIGameOverCreator>.instance, UIChangeType.FADE);
										return;
								}

								if (owner.clock.isHalfOver ()) {
										owner.stateMachine.changeState (StadiumHalftimeState.getInstance ());
										MonoInstance<UIController>.instance.changeUI (owner.uiHalftime, UIChangeType.FADE);
										return;
								}
						}
				}

				if (isReadyTouch) {
						if (Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.Escape)) {
								MonoInstance<ToolTips>.instance.hideTips ();

								// Restarting the clock here means the next quarter only starts
								// once the player taps past the pause.
								if (owner.gameStep != GameStep.EXTRA_POINT && owner.clock.isQuarterOver ()) {
										//将比赛时间Clock重新开始计时
										owner.clock.startQuarter ();
								}

								if (owner.currentCtrlTeam.isUserTeam && owner.gameStep != GameStep.KICK_OFF) {
										//是我方进攻则进入阵形调整界面
										owner.stateMachine.changeState (StadiumSetFormationState.getInstance ());
										MonoInstance<UIController>.instance.changeUI (owner.uiSetFormation, UIChangeType.FADE);
								} else {
										// Non-user or kickoff plays get their offensive type from
										// the controlling team and go straight to the snap;
										// hasOnceDone is cleared before entering the snap state,
										// as the other routes into it also do.
										owner.offensiveType = owner.currentCtrlTeam.decisionOffensiveType ();
										StadiumSnapState.hasOnceDone = false;
										owner.stateMachine.changeState (StadiumSnapState.getInstance ());
										MonoInstance<UIController>.instance.changeUI (owner.uiSnap, UIChangeType.FADE);
								}
						}
				}
		}
}
