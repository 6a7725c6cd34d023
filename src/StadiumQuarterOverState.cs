/*
 * Break between quarters. When isButttonNextQuarter is set, it clears the flag and routes like
 * StadiumEndDownState: to formation setup for the user's offence outside a kickoff, otherwise to
 * the snap after the controlling team picks an offensive type.
 */
using UnityEngine;

/// <summary>
/// 一节结束。休息中
/// </summary>
public class StadiumQuarterOverState : State<Stadium>
{
		private static StadiumQuarterOverState instance;

		private StadiumQuarterOverState ()
		{

		}

		public static StadiumQuarterOverState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumQuarterOverState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: Quarter Over";
		}

		public override void exit (Stadium owner)
		{
				//将比赛时间Clock重新开始计时
				owner.clock.startQuarter ();
		}

		public override void update (Stadium owner, float deltaTime)
		{
				if (owner.isButttonNextQuarter) {
						owner.isButttonNextQuarter = false;

						// Same test as in StadiumEndDownState: a kickoff always goes to the snap,
						// even for the user's team.
						if (owner.currentCtrlTeam.isUserTeam && owner.gameStep != GameStep.KICK_OFF) {
								owner.stateMachine.changeState (StadiumSetFormationState.getInstance ());
								MonoInstance<UIController>.instance.changeUI (owner.uiSetFormation, UIChangeType.FADE);
						} else {
								owner.offensiveType = owner.currentCtrlTeam.decisionOffensiveType ();
								StadiumSnapState.hasOnceDone = false;
								owner.stateMachine.changeState (StadiumSnapState.getInstance ());
								MonoInstance<UIController>.instance.changeUI (owner.uiSnap, UIChangeType.FADE);
						}
				}
		}
}
