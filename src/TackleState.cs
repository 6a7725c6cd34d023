using UnityEngine;
/// <summary>
/// 扑球状态
/// The AI defender's dash at the ball carrier. The dash clip carries the defender (speed stays 0);
/// while isDash is set TackleRole reports ATTACKING, and the carrier's collision code trips it.
/// </summary>
public class TackleState : State<TackleRole>
{
		/// <summary>
		/// Time.time of the user's last juke, set by TackleRole.
		/// </summary>
		public static float userJukeTime;

		/// <summary>
		/// Set and read within one enter (the carrier answers MSG_TACKLE_YOU at once), so the shared
		/// instance can hold it.
		/// </summary>
		private bool willSetDirection = false;

		private static TackleState instance;

		private TackleState ()
		{

		}

		public static TackleState getInstance ()
		{
				if (instance == null) {
						instance = new TackleState ();
				}

				return instance;
		}

		/// <summary>
		/// Counts the dash in tacklerCount, tells the carrier, turns onto the carrier's predicted
		/// spot unless the carrier jukes (the QB's answer, or a user juke begun within dashTime),
		/// and plays the dash.
		/// </summary>
		public override void enter (TackleRole owner)
		{
				TackleRole.tacklerCount++;
				owner.isDash = true;
				owner.hasDashOver = false;
				owner.dashTimeFlag = 0;
				owner.speed = 0;

				willSetDirection = !owner.target.isUser () || Time.time - userJukeTime > owner.dashTime;
				MessageDispatcher.sendMessage (owner.player, owner.target, MessageType.MSG_TACKLE_YOU);
				if (willSetDirection) {
						owner.dashDirection = (MathHelper.getDashTargetPos (owner.player, owner.target, owner.dashSpeed) - owner.transform.position).normalized;
						if (MathHelper.canHit) {
								owner.faceDirection (owner.dashDirection);
						}
				}

				MonoInstance<AudioController>.instance.playSound (AudioName.DASH);
				owner.animationCtrl.dash (false, owner.dashType, owner.isNearDash);
		}

		public override void onMessage (TackleRole owner, Telegram telegram)
		{
				if (telegram.message == MessageType.MSG_QB_WILL_JUKE) {
						willSetDirection = false;
				}
		}

		/// <summary>
		/// A dash cut short still gives back its count.
		/// </summary>
		public override void exit (TackleRole owner)
		{
				owner.animationCtrl.recoverFromAnimationMove ();
				if (owner.isDash) {
						owner.isDash = false;
						TackleRole.tacklerCount--;
				}
		}

		/// <summary>
		/// The dash hits for dashTime; then the defender only stands (STAND_UP) until the clip ends,
		/// and idles after a tackle or chases again on a miss.
		/// </summary>
		public override void update (TackleRole owner, float deltaTime)
		{
				if (!owner.hasDashOver) {
						owner.dashTimeFlag += deltaTime;
						if (owner.dashTimeFlag >= owner.dashTime) {
								owner.hasDashOver = true;
								owner.isDash = false;
								TackleRole.tacklerCount--;
						}
				}

				if (!owner.animationCtrl.isPlaying ()) {
						if (owner.target.getPlayerState () == PlayerState.TRIP) {
								owner.stateMachine.changeState (TackleIdleState.getInstance ());
						} else {
								owner.stateMachine.changeState (TackleFollowState.getInstance ());
						}
				}
		}
}
