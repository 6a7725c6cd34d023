/*
 * Live-play state. Each frame it advances the clock outside extra-point plays and polls Escape,
 * the pause button and the slow-motion button. Play-ending telegrams move the stadium to
 * StadiumEndDownState with an immediate UI switch, and some of them also play a sound or change
 * the camera. Since the state machine forwards messages only to its current state, these events
 * take effect only while this state is active.
 */
using UnityEngine;

/// <summary>
/// 球赛过程中的一种状态。这个时候PlayerUser是跑动的。
/// </summary>
public class StadiumGameOnState : State<Stadium>
{
		private static StadiumGameOnState instance;
		private Regulator roleOffsetTimeRegulator;

		public static StadiumGameOnState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumGameOnState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: Game On";
		}

		public override void exit (Stadium owner)
		{
		}

		public override void onMessage (Stadium owner, Telegram telegram)
		{
				// Message types not listed here are ignored.
				switch (telegram.message) {
				case MessageType.MSG_BALL_OFF_GROUND:
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						break;
				case MessageType.MSG_TACKLED:
						MonoInstance<AudioController>.instance.playSound (AudioName.BOOING);
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						break;

				case MessageType.MSG_TOUCH_DOWN:
						MonoInstance<AudioController>.instance.playSound (AudioName.TOUCHDOWN);
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						break;

				case MessageType.MSG_BALL_OUT_BOUNDRY:
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						MonoInstance<CameraController>.instance.setState (CameraState.BALL_OUT_BOUNDRY_SMOOTH_STOP);
						break;

				case MessageType.MSG_GOAL:
						MonoInstance<AudioController>.instance.playSound (AudioName.BOOING);
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						MonoInstance<CameraController>.instance.setState (CameraState.FOLLOW_PLAYER);
						MonoInstance<CameraController>.instance.startSmoothFollow ();
						break;

				case MessageType.MSG_NO_GOAL:
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						MonoInstance<CameraController>.instance.setState (CameraState.FOLLOW_PLAYER);
						MonoInstance<CameraController>.instance.startSmoothFollow ();
						break;

				case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
						owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
						break;

				// A received ball only ends play during an extra point, and only when the sender
				// is not in the controlling team.
				case MessageType.MSG_RECEIVED_BALL:
						if (owner.gameStep == GameStep.EXTRA_POINT) {
								if (!owner.currentCtrlTeam.isPlayerInTeam (telegram.sender)) {
										owner.stateMachine.changeState (StadiumEndDownState.getInstance ());
										MonoInstance<CameraController>.instance.setState (CameraState.FOLLOW_PLAYER);
										MonoInstance<CameraController>.instance.startSmoothFollow ();
										MonoInstance<UIController>.instance.changeUI (owner.uiEndDown, UIChangeType.NULL);
								}
						}
						break;
				}
		}


		public override void update (Stadium owner, float deltaTime)
		{
				// The game clock is frozen during extra-point plays.
				if (owner.gameStep != GameStep.EXTRA_POINT) {
						owner.clock.update (deltaTime);
				}

				// Escape returns after switching, so no button is handled in the same frame.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						MonoInstance<AudioController>.instance.pauseSounds ();
						owner.stateMachine.changeState (StadiumPauseState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiPause, UIChangeType.NULL);
						return;
				}

				// Button clicks latch in isClick, so each one is cleared by hand before acting;
				// this branch has no return, so the slow-motion button is still checked in the
				// same frame.
				if (owner.uiPlaying.btPause.isClick) {
						owner.uiPlaying.btPause.isClick = false;
						MonoInstance<AudioController>.instance.pauseSounds ();
						owner.stateMachine.changeState (StadiumPauseState.getInstance ());
						MonoInstance<UIController>.instance.changeUI (owner.uiPause, UIChangeType.NULL);
				}

				if (owner.uiPlaying.btSlowMotion.isClick) {
						owner.uiPlaying.btSlowMotion.isClick = false;
						// useItem is skipped while slow motion is already running, so a tap during
						// it does not call useItem again.
						if (!GameItem.isItemUsing (GameItem.Type.SLOW_MOTION)) {
								GameItem.useItem (GameItem.Type.SLOW_MOTION);
						}

						// Checked after the use above, so the button hides as soon as hasItem
						// reports none left, including on the tap of the last use.
						if (!GameItem.hasItem (GameItem.Type.SLOW_MOTION)) {
								owner.uiPlaying.btSlowMotion.gameObject.active = false;
						}
				}
		}


}
