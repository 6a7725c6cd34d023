/*
 * Final state of a match. Entering it computes the result, switches the music, reports stats
 * through EventManager and UserCenter, records championship progress with its dialog choice,
 * deletes the in-match save and saves all data. When the UI change reaches its midpoint, it hides
 * both teams and fills the game-over panel once per entry. Update waits until the panel is showing
 * with no dialog open, then handles Escape and the restart, menu and next buttons.
 */
using UnityEngine;

public class StadiumGameOverState : State<Stadium>
{
		private static StadiumGameOverState instance;

		/// <summary>
		/// set ture while has set uiGameOver sth.
		/// </summary>
		private bool hasSetGameOver = false;
				
		public static StadiumGameOverState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumGameOverState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				// Cleared on each entry so the panel setup in onMessage runs once per game over.
				hasSetGameOver = false;
				owner.currentStateText.text = "State: Game Over";
				// Must run before matchResult is read below.
				owner.calculateMatchResult ();

				MonoInstance<AudioController>.instance.stopSound (AudioName.MATCH_BACK);
				MonoInstance<AudioController>.instance.playSound (AudioName.GAMEOVER);

				//统计本届比赛成绩
				EventManager.onGameOver (GameController.gameMode == GameMode.QUICK_GAME, owner.redTeam.teamName, owner.blueTeam.score, owner.redTeam.score);
				if (owner.matchResult == MatchReulstType.Win) {
						EventManager.onWinGame (GameController.gameMode == GameMode.QUICK_GAME);
				}
				EventManager.onRunYardUpdate (GameController.gameMode == GameMode.QUICK_GAME, (int)MathHelper.meter2yard (owner.blueTeam.runMeters));
				EventManager.onPassYardUpdate (GameController.gameMode == GameMode.QUICK_GAME, (int)MathHelper.meter2yard (owner.blueTeam.passMeters));
				EventManager.onGoal (GameController.gameMode == GameMode.QUICK_GAME, owner.blueTeam.goalCount);

				// Run and pass distances are each converted, summed and then truncated to int; for
				// example, 40.6 + 30.7 gives 71.
				int addFans = UserCenter.onGameOver (
										  owner.matchResult,
										  (int)(MathHelper.meter2yard (owner.blueTeam.runMeters) + MathHelper.meter2yard (owner.blueTeam.passMeters)),
										  owner.blueTeam.score,
										  owner.blueTeam.firstDownCount,
										  owner.blueTeam.perfectCount);
				EventManager.onGetCoins (owner.addCoins);
				EventManager.onGetFans ();
				EventManager.onLevelUpdate ();
				// Defaults to no dialog; only the championship outcomes below turn it on.
				UIGameOver.isShowDialog = false;
				if (GameController.gameMode != GameMode.QUICK_GAME) {

						// In the final, a win shows dialog 0 and a loss shows dialog 4; either way
						// the match is then recorded.
						if (ChampionshipsController.isInSuperbow ()) {
								if (owner.matchResult == MatchReulstType.Win) {
										UIGameOver.isShowDialog = true;
										UIGameOver.indexDialogDescribe = 0;
										EventManager.onGetChampion ();
								} else {
										UIGameOver.isShowDialog = true;
										UIGameOver.indexDialogDescribe = 4;
								}

								ChampionshipsController.userCompelteCurrentMatch (owner.blueTeam.score, owner.redTeam.score, owner.matchResult);
						} else {
								// Read before the match is recorded, so the dialog reflects the
								// stage this match was played in: if the user is out, Group gives
								// 1, Knockout_8_in_4 gives 2 and any other stage gives 3.
								ScheduleType userScheduleType = ChampionshipsController.schedule.getCurrentSchedule ();
								ChampionshipsController.userCompelteCurrentMatch (owner.blueTeam.score, owner.redTeam.score, owner.matchResult);

								if (ChampionshipsController.isUserOut ()) {
										UIGameOver.isShowDialog = true;
										if (userScheduleType == ScheduleType.Group) {
												UIGameOver.indexDialogDescribe = 1;
										} else if (userScheduleType == ScheduleType.Knockout_8_in_4) {
												UIGameOver.indexDialogDescribe = 2;
										} else {
												UIGameOver.indexDialogDescribe = 3;
										}
								}
						}
				} else {
						UIGameOver.isShowDialog = false;
				}


				if (GameController.gameMode != GameMode.QUICK_GAME) {
						//有赛程进度。但本场已经比赛完，所以要删除赛程进度
						owner.deleteProgress ();
				}

				// Called after every update above, so all of them are included in the save.
				GameData.saveAllData ();
		}

		public override void exit (Stadium owner)
		{
				MonoInstance<AudioController>.instance.stopSound (AudioName.GAMEOVER);
		}

		public override void onMessage (Stadium owner, Telegram telegram)
		{
				if (telegram.message == MessageType.MSG_UI_CHANGE_HALF) {
						//切换界面完成
						owner.redTeam.hidePlayers ();
						owner.blueTeam.hidePlayers ();

						if (! hasSetGameOver) {
								//每次设置只进入一次
								hasSetGameOver = true;

								if (MonoInstance<UIGameOver>.instance != null) {
										MonoInstance<UIGameOver>.instance.txtInfo.setText ("Your team get " + 0 + " coins");
										MonoInstance<UIGameOver>.instance.setState (UIGameOver.GameOverInfoState.INFO_FRAME_COINS);
								}
						}
				}
		}

		public override void update (Stadium owner, float deltaTime)
		{
				// Update does nothing until a game-over UI instance exists, no dialog is pending
				// and the panel is showing.
				if (MonoInstance<UIGameOver>.instance == null) {
						return;
				}

				if (UIGameOver.isShowDialog) {
						//有弹出窗口，等待弹窗返回结果
						return;
				}

				if (! MonoInstance<UIGameOver>.instance.isShowing ()) {
						//没在显示，则先不操作
						return;
				}

				// Escape first closes the small full-screen view if it is up; only otherwise does
				// it leave for the main menu.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (GameController.isFullScreenSmallShowing ()) {
								GameController.hideFullScreenSmall ();
						} else {
								StartUIConfig.startType = StartUIType.MAIN_MENU;
								owner.stateMachine.changeState (StadiumToMainMenuState.getInstance ());
						}
						return;
				}

				// Buttons are checked in the order restart, menu, next, so only one acts per
				// frame, and each isClick is cleared by hand. Menu sets startType to MAIN_MENU and
				// next sets CHAMPINSHIPS before leaving through StadiumToMainMenuState.
				if (MonoInstance<UIGameOver>.instance.btRestart.isClick) {
						Adunion4Unity.Instance.ShowFullScreenAd ("34");
						MonoInstance<UIGameOver>.instance.btRestart.isClick = false;
						owner.restart ();
				} else if (MonoInstance<UIGameOver>.instance.btMenu.isClick) {
						Adunion4Unity.Instance.ShowVideoAd ("45");
						AdVedioCallBack.Instance.SetCallback (BillingManager.instance.UnityPlayerdFinished);
						MonoInstance<UIGameOver>.instance.btMenu.isClick = false;
						StartUIConfig.startType = StartUIType.MAIN_MENU;
						owner.stateMachine.changeState (StadiumToMainMenuState.getInstance ());
				} else if (MonoInstance<UIGameOver>.instance.btNext.isClick) {
						StartUIConfig.startType = StartUIType.CHAMPINSHIPS;
						MonoInstance<UIGameOver>.instance.btNext.isClick = false;
						owner.stateMachine.changeState (StadiumToMainMenuState.getInstance ());
				}
		}
}
