/*
 * Chase state for a tackler. On every regulator tick it checks for a blocker in its path,
 * switching to TackleRollState if one is found, and otherwise re-aims at the target. Each frame it
 * eases speed toward the maximum, picks an animation by speed, tackles through TackleState when
 * visible and able, and drops to WAIT once it runs past the target along the attack direction.
 */
using UnityEngine;

/// <summary>
/// 扑球程序期望状态
/// 
/// 状态过程:
/// 1、直接向球靠近
/// </summary>
public class TackleFollowState : State<TackleRole>
{
		private static TackleFollowState instance;
    
		private TackleFollowState ()
		{
			
		}
    
		public static TackleFollowState getInstance ()
		{
				if (instance == null) {
						instance = new TackleFollowState ();
				}
        
				return instance;
		}
    
		public override void enter (TackleRole owner)
		{
				owner.animationCtrl.blendRun ();
				// Uses a random period of 0.1 to 0.2; forceReady makes the first update run the
				// blocker scan and aim at once.
				owner.timeRegulator.setTimePeriod (Random.Range (0.1f, 0.2f));
				owner.timeRegulator.forceReady ();
				owner.randomDashType ();
		}
    
		public override void exit (TackleRole owner)
		{
    
		}
    
		public override void update (TackleRole owner, float deltaTime)
		{
				if (owner.timeRegulator.isReady (deltaTime)) {
						// Each player in owner.player.team.players with role BLOCKED or
						// GET_RID_OF_RESIST is tested at three points along its forward axis, 0,
						// 0.616 and 1.233 ahead, each with 1.5; the first hit is stored for
						// TackleRollState.
						foreach (Player blocker in owner.player.team.players) {
								if (blocker.isRole (RoleType.BLOCKED) || blocker.isRole (RoleType.GET_RID_OF_RESIST)) {
										if (owner.isPosInMyWay (blocker.transform.position, 1.5f)
												|| owner.isPosInMyWay (blocker.transform.position + blocker.transform.forward * 0.616f, 1.5f)
												|| owner.isPosInMyWay (blocker.transform.position + blocker.transform.forward * 1.233f, 1.5f)) {
												owner.blockerInMyWay = blocker;
												owner.stateMachine.changeState (TackleRollState.getInstance ());
												return;
										}
								}
						}

						owner.direction = MathHelper.vector3To2 (owner.getTargetDirection ());
				}

				// Eases toward maxSpeed; for example, speed 0, maxSpeed 6 and deltaTime 0.02 give
				// t = 0.1 and a speed of 0.6 after one frame.
				owner.speed = Mathf.Lerp (owner.speed, owner.player.maxSpeed, deltaTime * 5);

				owner.smoothFaceCurrentDirection (deltaTime * 10);
				// Animation thresholds: below 0.1 idle, below 1 walk, below 2 slow run, otherwise
				// run.
				if (owner.speed < 0.1f) {
						owner.animationCtrl.blendIdle ();
				} else if (owner.speed < 1.0f) {
						owner.animationCtrl.blendWalk ();
				} else if (owner.speed < 2.0f) {
						owner.animationCtrl.blendSlowRun ();
				} else {
						owner.animationCtrl.blendRun ();
				}
    
				// Updated every frame while hidden, so once the player is visible it holds the
				// last hidden moment.
				if (! owner.player.isVisible) {
						owner.visibleStartTime = Time.realtimeSinceStartup;
				}
    
				if (owner.player.isVisible && owner.isCanAttack ()) {
						owner.stateMachine.changeState (TackleState.getInstance ());
						return;
				}

				// Passing the target means a z greater than the target's when attacking FORWARD,
				// and smaller otherwise. An active player in the current wave completes the wave
				// and drops to WAIT only if that makes it inactive; an inactive player drops to
				// WAIT as soon as it passes.
				if (! owner.player.team.isCompleteWave) {
						if (owner.player.isActive) {
								if (owner.player.getAttackDireciton () == AttackDirection.FORWARD) {
										if (owner.transform.position.z > owner.target.transform.position.z && owner.player.team.isPlayerInCurrentWave (owner.player.indexInTeam)) {
												owner.player.team.completeWave (owner.player.indexInTeam);

												if (!owner.player.isActive) {
														//从active变为后援防守队员，改变角色
														owner.player.changeRole (RoleType.WAIT);
												}
										}
								} else {
										if (owner.transform.position.z < owner.target.transform.position.z && owner.player.team.isPlayerInCurrentWave (owner.player.indexInTeam)) {
												owner.player.team.completeWave (owner.player.indexInTeam);

												if (!owner.player.isActive) {
														owner.player.changeRole (RoleType.WAIT);
												}
										}
								}
						} else {
								if (owner.player.getAttackDireciton () == AttackDirection.FORWARD) {
										if (owner.transform.position.z > owner.target.transform.position.z) {
												owner.player.changeRole (RoleType.WAIT);
										}
								} else {
										if (owner.transform.position.z < owner.target.transform.position.z) {
												owner.player.changeRole (RoleType.WAIT);
										}
								}
						}
				}
		}
}
