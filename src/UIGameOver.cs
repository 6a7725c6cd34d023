/*
 * Results screen shown after a match. show either switches to the rating panel or, through
 * ShowNormal, fills in both teams' stats, the result image, the upgrade bubble, team logos and an
 * optional end-of-season dialog. Update does nothing while UIController is changing screens.
 * Otherwise it handles the dialog's OK button, the upgrade button, and a state machine that counts
 * up coins, pauses, then counts up fans before updating the head bar's level. Each state entry
 * through setState resets that state's counter, timer or sound, and hide drops back to STOP.
 */
using System;
using UnityEngine;

public class UIGameOver : MonoInstance<UIGameOver>, UIBase
{	
	public UIRate5Star uiRating5Star;

	public enum GameOverInfoState
	{
		STOP,
		SHOW_FIVE_STAR,
		INFO_FRAME_COINS,
		INFO_WAIT,
		INFO_FRAME_FANS,
		HEAD_LEVEL
	}

	/// <summary>
	/// Static, so its value carries across separate showings of the screen.
	/// </summary>
	public static GameOverInfoState state = GameOverInfoState.STOP;
	
	public MyButton btRestart;
	public MyButton btMenu;
	public MyButton btUpgrade;
	public MyButton btNext;

	public GUITexture imgMatchResult;
	public Texture[] textureResultList;
	
	public GUITexture imgLogo_user;//主队的队标
	public MyText txtScore_user;//己方得分
	public MyText txtTotalYards_user;//己方码数
	public MyText txtPassYards_user;
	public MyText txtRushYards_user;
	public MyText txt1stCount_user;
	
	
	public GUITexture imgLogo_opponent;//对方队标
	public MyText txtScore_opponent;
	public MyText txtTotalYards_opponent;
	public MyText txtPassYards_opponent;
	public MyText txtRushYards_opponent;
	public MyText txt1stCount_opponent;

	public MyText txtInfo;

	public GameObject ojUpgrade;
	public MyText txtUpgradeCount;

	public static bool isShowDialog = false;
	public GameObject ojDialog;
	public MyButton btOk;
	public MyText txtDialogDescribe;
	/// <summary>
	/// Selects the dialog text. Index 0 is the season-winner message and 1 to 4 are eliminations at
	/// successive stages, so the value must stay within 0 to 4.
	/// </summary>
	public static int indexDialogDescribe = 0;
	private static String[] strDialogDescribe = new String[]{"Congratulations!\nYou are the winner \nof Fanatical Bowl!\nThe next season will \nbe more challenging.",
		"Sorry, your team has been\nkicked out from group stage.\nGood luck the next season!",
		"Sorry, your team has been\nkicked out from quarter final.\nGood luck the next season!",
		"Sorry, your team has been\nkicked out from semifinal.\nGood luck the next season!",
		"Sorry, your team has been\nkicked out from final.\nGood luck the next season!"
	};

	private Regulator timeRegulator = new Regulator(1f);
	private float updateFlag;
	private bool hasPlayedNumUpSound;
	
	public static bool shouldShowAdss = true;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (MonoInstance<UIController>.instance.isChangingUI)
		{
			return;
		}
		
		// While the dialog is up, only its OK button is handled. ShowNormal set ignoreInput on
		// this screen's buttons and on the head bar, and OK undoes both.
		if (isShowDialog)
		{
			if (btOk.isClick)
			{
				btOk.isClick = false;
				ojDialog.SetActiveRecursively(false);
				acceptInput();
				isShowDialog = false;
				UIHeadCoin.instance.acceptInput();
			}
			return;
		}
		
		// This check is not gated by state and has no return, so the count-up below still advances
		// on the same frame.
		if (btUpgrade.isClick)//goto upgrade
		{
			Adunion4Unity.Instance.ShowFullScreenAd("33");
					
			btUpgrade.isClick = false;
			UIStoreSwiper.storeType = StoreType.UPGRADE;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIStoreCreator>.instance,UIChangeType.FADE);
		}
		
		switch (state)
		{
		case GameOverInfoState.STOP:
			break;
			
		case GameOverInfoState.INFO_FRAME_COINS:
			if (!hasPlayedNumUpSound)
			{
				hasPlayedNumUpSound = true;
				MonoInstance<AudioController>.instance.playSound(AudioName.NUM_UP);
			}
			// Counts up at half the total per second, so it always takes about 2 s. With addCoins
			// 100 at 60 fps, each frame adds about 0.83 and the target is passed after about 120
			// frames. A total of 0 goes straight to the final text.
			if (updateFlag < Stadium.getInstance().addCoins)
			{
				updateFlag += Stadium.getInstance().addCoins*Time.deltaTime *0.5f  ;
				txtInfo.setText("Your team get " + (int)updateFlag + " coins");
			}
			else
			{
				// Entering INFO_WAIT stops the count-up sound and resets the timer before the fans
				// count begins.
				setState(GameOverInfoState.INFO_WAIT);
				UIHeadCoin.instance.updateCoins();
				txtInfo.setText("Your team get " + Stadium.getInstance().addCoins + " coins");
			}
			break;
			
		case GameOverInfoState.INFO_WAIT:
			if (timeRegulator.isReady(Time.deltaTime))
			{
				setState(GameOverInfoState.INFO_FRAME_FANS);
			}
			break;
			
		case GameOverInfoState.INFO_FRAME_FANS:
			if (updateFlag < Stadium.getInstance().addFans)
			{
				updateFlag += Stadium.getInstance().addFans*Time.deltaTime *0.5f  ;
				txtInfo.setText("Your team get " + (int)updateFlag + " fans");
			}
			else
			{
				// Last step of the sequence: the head bar gets the new level, and the tick sound
				// gives way to the skill-up sound.
				UIHeadCoin.instance.updateLevel(UserCenter.getLevel());
				setState(GameOverInfoState.STOP);
				txtInfo.setText("Your team get " + Stadium.getInstance().addFans + " fans");
				MonoInstance<AudioController>.instance.stopSound(AudioName.NUM_UP);
				MonoInstance<AudioController>.instance.playSound(AudioName.SKILL_UP);
			}
			break;
			
		case GameOverInfoState.HEAD_LEVEL:
			break;
		}
	}
	//	使用这个方法而不直接设置state的值是因为在状态转换中的一些数据要初始化
	public void setState(GameOverInfoState newState)
	{
		state = newState;
		switch (state)
		{
		case GameOverInfoState.STOP:
			break;
			
		case GameOverInfoState.INFO_FRAME_COINS:
			updateFlag = 0;
			break;
			
		case GameOverInfoState.INFO_WAIT:
			timeRegulator.reset();
			MonoInstance<AudioController>.instance.stopSound(AudioName.NUM_UP);
			break;
			
		case GameOverInfoState.INFO_FRAME_FANS:
			updateFlag = 0;
			MonoInstance<AudioController>.instance.playSound(AudioName.NUM_UP);
			break;
			
		case GameOverInfoState.HEAD_LEVEL:
			break;
		}
	}

	public void ShowUI5Star()
	{
		this.gameObject.SetActiveRecursively(false);
		uiRating5Star.gameObject.SetActiveRecursively(true);
	}

	public void ShowNormal()
	{
		this.gameObject.SetActiveRecursively(true);
		uiRating5Star.gameObject.SetActiveRecursively(false);
		
		// matchResult values index textureResultList directly.
		imgMatchResult.texture = textureResultList[(int)Stadium.getInstance().matchResult];
		// SetActiveRecursively(true) above re-activated every child. Each showing therefore turns
		// both buttons back on and then hides just one: Next in quick games, Restart otherwise.
		if (GameController.gameMode == GameMode.QUICK_GAME)
		{
			btNext.gameObject.active = false;
		}
		else 
		{
			btRestart.gameObject.active = false;
		}
		
		updateDatas();
		updateUpgradeCount();
		imgLogo_user.texture = TeamLogo.instance.getLogo(UserCenter.getTeamName());
		imgLogo_opponent.texture = TeamLogo.instance.getLogo(GameController.userOpponetTeam);
		
		// disableButtons does nothing on this screen; input is actually blocked by the ignoreInput
		// calls.
		if (isShowDialog)
		{
			txtDialogDescribe.setText(strDialogDescribe[indexDialogDescribe]);
			disableButtons();
			ignoreInput();
			UIHeadCoin.instance.ignoreInput();
		}
		else 
		{
			ojDialog.SetActiveRecursively(false);
		}

		hasPlayedNumUpSound = false;
		// If the count-up is not running, the finished fans total is shown at once.
		if (state == GameOverInfoState.STOP)
		{
			txtInfo.setText("Your team get " + Stadium.getInstance().addFans + " fans");
		}	
	}
	
//	-------------------------------UIBase-----------------------------------
	public void show()
	{
		Adunion4Unity.Instance.ShowFullScreenAd("32");

		Debug.Log("+++ UIGameOver.show()");
		if (GameData.ReadShouldShowRating()) {
			ShowUI5Star();
		}
		else
		{
			ShowNormal();
			
			// shouldShowAdss is static and only cleared here, so the small full-screen ad is
			// requested at most once until something sets it true again.
			if (shouldShowAdss)
			{	
				GameController.showFullScreenSmall();
				shouldShowAdss = false;
			}
		}

		GameController.hideFeatureView();
	}

	public void hide()
	{
		// Forces the count-up to finish: state goes back to STOP, the final fans text is set, and
		// the head bar's level and coins are synced as if the animation had completed.
		this.gameObject.SetActiveRecursively(false);
		
		setState(GameOverInfoState.STOP);
		txtInfo.setText("Your team get " + Stadium.getInstance().addFans + " fans");
		UIHeadCoin.instance.setLevle(UserCenter.getLevel());
		UIHeadCoin.instance.updateCoins();
		MonoInstance<AudioController>.instance.stopSound(AudioName.NUM_UP);
	}
	
	public bool isShowing()
	{
		return this.gameObject.active;
	}
	
	public BackgroundType getBackgroundType()
	{
		return BackgroundType.STADIUM;
	}
	
	public UIHeadType getHeadType()
	{
		return UIHeadType.COIN;
	}
	
	public HeadTitleType getHeadTitleType()
	{
		if (GameController.gameMode == GameMode.QUICK_GAME)
		{
			return HeadTitleType.QUICK_FIRE;
		}
		else
		{
			return HeadTitleType.CHAMPIONSHIPS;
		}
	}
	
	public void enableButtons()
	{
	}
	
	public void disableButtons()
	{
	}
//	-------------------------------~~UIBase-----------------------------------
	
	public void ignoreInput()
	{
		btRestart.isIgnoreInput = true;
		btMenu.isIgnoreInput = true;
		btUpgrade.isIgnoreInput = true;
		btNext.isIgnoreInput = true;
	}
	
	public void acceptInput()
	{
		btRestart.isIgnoreInput = false;
		btMenu.isIgnoreInput = false;
		btUpgrade.isIgnoreInput = false;
		btNext.isIgnoreInput = false;
	}
	
	/// <summary>
	/// The blue team is the user's side and the red team is the opponent. Totals convert the summed
	/// meters once, so a total can differ from the shown parts by one: 10.4 and 10.4 yards show as
	/// 10 and 10, but the total shows as 21.
	/// </summary>
	private void updateDatas()
	{
		Team teamUser = Stadium.getInstance().blueTeam;
		txtScore_user.setText(teamUser.score + "");
		//显示用户方传球码数
		txtPassYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamUser.passMeters)) + "");
		//显示用户方跑动码数
		txtRushYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamUser.runMeters)) + "");
		//显示用户方总码数
		txtTotalYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamUser.runMeters + teamUser.passMeters)) + "");
		//显示用户方的first down数目
		txt1stCount_user.setText(Mathf.RoundToInt(teamUser.firstDownCount) + "");
		
		//Compute the info of the opponent team
		Team teamOpponent = Stadium.getInstance().redTeam;
		txtScore_opponent.setText(teamOpponent.score + "");
		//显示对方传球码数
		txtPassYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamOpponent.passMeters)) + "");
		//显示对方跑动码数
		txtRushYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamOpponent.runMeters)) + "");
		//显示对方总码数
		txtTotalYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(teamOpponent.runMeters + teamOpponent.passMeters)) + "");
		//显示对方的first down数目
		txt1stCount_opponent.setText(Mathf.RoundToInt(teamOpponent.firstDownCount) + "");
	}
	
	private void updateUpgradeCount()
	{
		//累计当前可以升级的技能项数
		int upGradeCount = 0;
		//若可以升级则改变界面按钮样式
		for(int i = 0;i < 6;i++)
		{
			// SkillType values 0 to 5 are checked; a skill counts when coins cover its next
			// upgrade and it is not fully upgraded.
			if(GameData.coins >= UserCenter.getSkillUpgradeCoins((SkillType)i) && !UserCenter.isSkillFullUpgrade((SkillType)i)){
				upGradeCount++;
			}
		}
		//如果没有可以升级则隐藏界面提升的气泡
		if(upGradeCount == 0){
			// show re-activated the bubble, so it is turned off again here when nothing can be
			// upgraded.
			ojUpgrade.SetActiveRecursively(false);
		}else{
			txtUpgradeCount.setText(upGradeCount + "");
		}		
	}
}
