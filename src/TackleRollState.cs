/*
 * Sidestep around a blocker: the tackler circles a point just ahead of blockerInMyWay at half
 * speed, turning toward the target's side, and hands back to TackleFollowState once that point no
 * longer lies between it and the target.
 */
using UnityEngine;

public class TackleRollState : State<TackleRole>
{
		static TackleRollState instance;
		private TackleRollState ()
		{
		}
    
		public static TackleRollState getInstance ()
		{
				if (instance == null) {
						instance = new TackleRollState ();
				}
        
				return instance;
		}
    
		public override void enter (TackleRole owner)
		{
				owner.animationCtrl.blendRun ();
				// Same point as the middle check in TackleFollowState, 0.616 along the blocker's
				// forward axis.
				owner.centerOfRoll = owner.blockerInMyWay.transform.position + owner.blockerInMyWay.transform.forward * 0.616f;
				// For example, a maxSpeed of 6 gives a roll speed of 3.
				owner.speed = owner.player.maxSpeed * 0.5f;
				if (MathHelper.isDirectionAtDirecitonRight (owner.centerOfRoll - owner.transform.position, owner.target.transform.position - owner.transform.position)) {
						//顺时针冲刺
						owner.isRollRight = true;
				} else {
						owner.isRollRight = false;
				}
				owner.timeRegulator.setTimePeriod (Random.Range (0.1f, 0.2f));
				owner.timeRegulator.reset ();
		}
    
		public override void update (TackleRole owner, float deltaTime)
		{
				Vector3 direction = owner.centerOfRoll - owner.transform.position;
				owner.speed = owner.player.maxSpeed * 0.5f;

				if (owner.isRollRight) {
						// Moving along the right normal of the line to the centre, or its
						// negative, keeps the tackler going around the centre rather than toward
						// it.
						owner.direction = MathHelper.vector3To2 (MathHelper.geDirectionRightNormal (direction));
				} else {
						owner.direction = MathHelper.vector3To2 (- MathHelper.geDirectionRightNormal (direction));
				}

				owner.smoothFaceCurrentDirection (deltaTime * 10);
				// Rolling ends when the target lies more than 90 degrees from the centre's
				// direction or is nearer than the centre; no return follows, so the tackle check
				// below still runs this frame.
				if (Vector3.Angle (owner.target.transform.position - owner.transform.position, direction) > 90 ||
						Vector3.Distance (owner.target.transform.position, owner.transform.position) < Vector3.Distance (owner.transform.position, owner.centerOfRoll)) {
						owner.stateMachine.changeState (TackleFollowState.getInstance ());
				}

				// The side is re-chosen on each tick of the random 0.1 to 0.2 period, so the
				// circling follows the moving target.
				if (owner.timeRegulator.isReady (deltaTime)) {
						if (MathHelper.isDirectionAtDirecitonRight (owner.centerOfRoll - owner.transform.position, owner.target.transform.position - owner.transform.position)) {
								//顺时针冲刺
								owner.isRollRight = true;
						} else {
								owner.isRollRight = false;
						}
				}

				if (owner.player.isVisible && owner.isCanAttack ()) {
						owner.stateMachine.changeState (TackleState.getInstance ());
				}
		}
}
