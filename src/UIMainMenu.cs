/*
 * Runs the main menu: it centers a carousel on an item picked by the current game mode, turns
 * button clicks into screen changes or a scene fade, and mirrors carousel movement in flag and
 * arrow images. Each frame it does nothing while a screen change is under way. Otherwise Escape
 * shows an ad, closes billing and quits, and each clicked button has its isClick flag cleared
 * before acting so it fires once. The UIBase methods report the stadium background, coin header
 * and game-name title.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour, UIListEventBase, UIBase {

	public UIChampionships uiChampionsships;
	public UITeamVS uiTeamVS;
	public UISetting uiSetting;
	public UIStore uiStore;
	public UIStoreSwiper uiStoreSwiper;
	public UIStatistics uiStatistics;
	public UIUpgrade uiUpgrade;
	public UIAchievements uiAchievements;
	
	public MyButton btQuickFire;
	public MyButton btSetting;
	public MyButton btStore;
	public MyButton btStatistics;
	public MyButton btAchievements;
	public MyButton btChampionships;
	public MyButton btTurtorial;
	public MyButton btMoreGames;
	
	public GUITexture[] imgFlags;
	public GUITexture[] imgLefRight;
	
	public UIAlignList alignList;

	public GameObject oj;
		
	/// <summary>
	/// Registered in Awake, before any Start, so the listener is in place before Start centers the
	/// list.
	/// </summary>
	void Awake () {
		alignList.registerEventListener(this);
	}
	void Start () {
		// Quick game and tutorial each reopen the menu on their own carousel item; any other mode
		// uses item 4.
		if(GameController.gameMode == GameMode.QUICK_GAME)
			alignList.setItemToCenter(3);
		else if(GameController.gameMode == GameMode.TUTORIAL)
			alignList.setItemToCenter(2);
		else
			alignList.setItemToCenter(4);
		
		if(GameController.isDebugLog)
			Debug.Log("ui main menu start");
		// Replaces whatever oj held with the prefab loaded from Resources.
		oj = (GameObject)Resources.Load("UIMainMenu");
	}
	//--------------------------------------------------------
	void Update () {
		//回到此UI执行的操作
		if(MonoInstance<UIController>.instance.isChangingUI)
			return;
		
		// Escape is the Android back key; the video-ad callback is registered and billing closed
		// before the game quits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//*******Android keyCode = KEYCODE_BACK*******
			//*******Android返回退出游戏*******
			Adunion4Unity.Instance.ShowVideoAd("46");
		AdVedioCallBack.Instance.SetCallback(new System.Action(BillingManager.instance.UnityPlayerdFinished));
		
			Debug.LogWarning("BillingManager.instance.closeBilling();");
			BillingManager.instance.closeBilling();
			
			GameController.quitGame();
			Application.Quit();
			return;
		}
		
		// Clearing isClick before acting keeps the click from repeating next frame.
		if(btQuickFire.isClick){
			
			Debug.Log("+++ 18 Main Click btQuickFire"); 
			Adunion4Unity.Instance.ShowFullScreenAd("18");
			btQuickFire.isClick = false;
			GameController.gameMode = GameMode.QUICK_GAME;
			MonoInstance<UIController>.instance.changeUI(uiTeamVS,UIChangeType.FADE);
		}
		if(btSetting.isClick){
			Adunion4Unity.Instance.ShowFullScreenAd("13");
			btSetting.isClick = false;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UISettingCreator>.instance,UIChangeType.FADE);
		}
		if(btStore.isClick){
			btStore.isClick = false;
			// Set before the change so the store screen can read it when it opens.
			UIStoreSwiper.storeType = StoreType.UPGRADE;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIStoreCreator>.instance,UIChangeType.FADE);
		}
		if(btStatistics.isClick){
			Adunion4Unity.Instance.ShowFullScreenAd("26");
			btStatistics.isClick = false;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIStatisticsCreator>.instance,UIChangeType.FADE);
		}
		if(btChampionships.isClick){
			Adunion4Unity.Instance.ShowFullScreenAd("21");
			btChampionships.isClick = false;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIChampionshipsCreator>.instance,UIChangeType.FADE);
		}
		if(btAchievements.isClick){
			Adunion4Unity.Instance.ShowFullScreenAd("25");
			btAchievements.isClick = false;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIAchievementsCreator>.instance,UIChangeType.FADE);
		}
		if(btTurtorial.isClick){
			Adunion4Unity.Instance.ShowFullScreenAd("27");
			btTurtorial.isClick = false;
			// Both tutorial flags are set before the fade so they are in place when the game scene
			// loads.
			GameData.isInTutorial = true;
			
			GameController.gameMode = GameMode.TUTORIAL;
			MonoInstance<UIController>.instance.fadeToNextScene((int)SceneType.GAME);
		}
		if(btMoreGames.isClick){
			btMoreGames.isClick = false;
			GameController.showMoreGames();
		}
	}
	//--------------------------------------------------------
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		GameController.hideFeatureView();
	}
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	// ---------------------------------
	public bool isShowing()
	{
		return gameObject.active;	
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
		return HeadTitleType.GAME_NAME;
	}
	//set uibase end
	
	public void enableButtons()
	{
		
	}
	public void disableButtons()
	{
		
	}
	//---------------------------------
	#region set uilist end
	public void onListEndMove(int index)
	{
		// The centered item's flag gets 0.5 alpha and the rest 0.25; arrows return to 0.5 once the
		// list stops.
		for (int i = 0; i < imgFlags.Length; i++) {
			if(i == index)
				imgFlags[i].color = MathHelper.setAlpha(imgFlags[i].color,0.5f);
			else
				imgFlags[i].color = MathHelper.setAlpha(imgFlags[i].color,0.25f);
		}
		for (int i = 0; i < imgLefRight.Length; i++) {
			imgLefRight[i].color = MathHelper.setAlpha(imgLefRight[i].color,0.5f);
		}
	}
	public void onListStartMove()
	{
		// Arrows fade to 0.1 while the list moves.
		for (int i = 0; i < imgLefRight.Length; i++) {
			imgLefRight[i].color = MathHelper.setAlpha(imgLefRight[i].color,0.1f);
		}
	}
	public void onListMoveChangeCenter(int preIndex,int curIndex)
	{
		// Only the two flags involved change; both indices must lie within imgFlags.
		imgFlags[preIndex].color = MathHelper.setAlpha(imgFlags[preIndex].color,0.25f);
		imgFlags[curIndex].color = MathHelper.setAlpha(imgFlags[curIndex].color,0.5f);
	}
	#endregion
}
