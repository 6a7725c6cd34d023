/*
 * Waiting state for a tackler: entry stops it, plays idle and resets the regulator with whatever
 * period it already has, and when the regulator fires, update starts the chase in
 * TackleFollowState.
 */
using UnityEngine;
/// <summary>
/// 扑球程序期望状态
/// </summary>
public class TackleIdleState : State<TackleRole>
{
		private static TackleIdleState instance;

		private TackleIdleState ()
		{
      
		}

		public static TackleIdleState getInstance ()
		{
				if (instance == null) {
						instance = new TackleIdleState ();
				}

				return instance;
		}

		public override void enter (TackleRole owner)
		{
				owner.speed = 0;
				owner.animationCtrl.blendIdle ();
				owner.timeRegulator.reset ();
		}

		public override void exit (TackleRole owner)
		{
    
		}

		public override void update (TackleRole owner, float deltaTime)
		{
				if (owner.timeRegulator.isReady (deltaTime)) {
						//间隔一定时间之后，开始冲球
						owner.stateMachine.changeState (TackleFollowState.getInstance ());
				}
		}
}
