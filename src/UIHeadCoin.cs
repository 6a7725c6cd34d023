using UnityEngine;

/// <summary>
/// Header with the coin count, an animated level bar, a more-coins button and a rewarded-video
/// button.
/// </summary>
public class UIHeadCoin : UIHeadBase {
	
	public UIHeadType type = UIHeadType.COIN;
	public MyButton btMoreCoins;
	
	public GameObject[] ojTitles;
	public HeadTitleType titleType;
	public MyText txtCoins;
	public GUITexture imgLevel;
	public MyText txtLevel;
	
	private bool isUpdateLevel;
	private float levelUpdateFlag;
	private int currentLevelInt;
	private float originLevelWidth;
	private float originLevelHeight;
	public float levelUpdateSpeed;
	private float levelFrom;
	private float levelTo;	
	
	public GameObject ObjectButton;
	public MyButton btMovie;
	
	public GUITexture guiMovie;
	public Texture[] MovieTextures;
	
    private float TimeUpdate;
	private float LastUpdateTime;

	public static UIHeadCoin instance;

	void Awake()
	{
		// Singleton via a static field; a second instance replaces the first, and this is logged
		// only in debug builds.
		if(instance != null && GameController.isDebugLog)
		{
			Debug.LogError("uiheadcoin should be singleton!");
		}
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	bool isInit = false;
	/// <summary>
	/// Widths depend on the screen scale; called from Start and show, since show can run first.
	/// </summary>
	void init ()
	{
		if(isInit)
			return;
		
		originLevelWidth = 113 * GlobalDefine.screenScale.x;
		originLevelHeight = 25f * GlobalDefine.screenScale.y;
		
		isInit = true;
	}
	
	// Use this for initialization
	void Start () {
		base.Start();
		
		init();
		//初始label和 gui值
		setLevle(UserCenter.getLevel());
		updateCoins();
	}
	
	// Update is called once per frame
	void Update () {

		// Video-ad readiness is polled, not checked every frame. TimeUpdate is never set here, so
		// it stays 0 unless set on the component.
		if(ObjectButton.active && (Time.realtimeSinceStartup - LastUpdateTime >= TimeUpdate))
		{
			LastUpdateTime = Time.realtimeSinceStartup;
			UpdateMovieState();
		}

		base.Update();
		
		if(btMovie.isClick)
		{
			Debug.Log("+++ 47 Click btMovie");
			Adunion4Unity.Instance.ShowVideoAd("47");
			AdVedioCallBack.Instance.SetCallback(BillingManager.instance.UnityPlayerdFinished);
			btMovie.isClick = false;
			GameController.PlayUnityAds();
		}
		
		if(btMoreCoins.isClick)
		{
			btMoreCoins.isClick = false;

			//如果商店已经显示 则移动
			if(MonoInstance<UIStoreSwiper>.instance != null
				&& MonoInstance<UIStoreSwiper>.instance.isShowing())
			{
				MonoInstance<UIStoreSwiper>.instance.moveTo(UIStoreSwiper.ShowPosType.RIGHT);
			}
			//没有显示 则换UI
			else
			{
				UIStoreSwiper.storeType = StoreType.MORE_COINS;
				MonoInstance<UIController>.instance.
					changeUI(MonoInstance<UIStoreCreator>.instance, UIChangeType.FADE);
			}

		}
		
		//等级进度滚动
		if(isUpdateLevel)
		{

			// Level is a float: integer part is the level index, fraction is the bar fill. Rolls
			// from levelFrom up to levelTo at levelUpdateSpeed per second.
			if(levelUpdateFlag >= levelTo)
			{
				levelUpdateFlag = levelTo;
				isUpdateLevel = false;
			}
			else
				levelUpdateFlag += Time.deltaTime * levelUpdateSpeed;
			
			
			
			if(currentLevelInt != (int)levelUpdateFlag)
			{
				currentLevelInt =(int) levelUpdateFlag;
				// Shown level is 1-based. E.g. 2.4 shows "LV 3" with the bar at 40% width.
				txtLevel.setText("LV " + (currentLevelInt + 1));
			}
			
			imgLevel.pixelInset = new Rect(
				0,
				0, 
				originLevelWidth *(levelUpdateFlag - currentLevelInt), 
				originLevelHeight
				);
		}
	}
	
	
	public override void show()
	{
		base.show();
		init();
		
		for(int i = 0; i < ojTitles.Length; i ++)
		{
			// Only the title whose index matches the titleType enum value stays active, so
			// ojTitles must follow the enum order.
			if((int)titleType != i)
				ojTitles[i].active = false;
		}	
		
		if(GameController.CanShowAdsVersion())
		{
			switch (titleType) 
			{
			case HeadTitleType.ACHIEVEMENTS:
				break;
			case HeadTitleType.CHAMPIONSHIPS:
				break;
			case HeadTitleType.GAME_NAME:
				ObjectButton.SetActiveRecursively(false);
				break;
			case HeadTitleType.QUICK_FIRE:
				break;
			case HeadTitleType.SETTING:
				GameData.readHasSelectTeam();
				if(!GameData.hasSelectTeam)
				{
					ObjectButton.SetActiveRecursively(false);
				}
				break;
			case HeadTitleType.STATS:
				break;
			case HeadTitleType.STORE:
				break;
			}
		}
		else
		{
			ObjectButton.SetActiveRecursively(false);
		}
	}
	
	void UpdateMovieState()
	{
		if(GameController.IsUnityAdsReady())
		{
			guiMovie.texture = MovieTextures[0];
			btMovie.setState(ButtonState.Normal);
		}
		else
		{
			guiMovie.texture = MovieTextures[1];
			btMovie.setState(ButtonState.Disable);
		}
	}
	
	public override void enableButtons()
	{
		btMoreCoins.setState(ButtonState.Normal);
		
		if(GameController.IsUnityAdsReady())
		{
			btMovie.setState(ButtonState.Normal);
		}
		else
		{
			btMovie.setState(ButtonState.Disable);
		}

	}
	
	public override void disableButtons()
	{
		btMoreCoins.setState(ButtonState.Disable);
		btMovie.setState(ButtonState.Disable);		
	}
	
	public void ignoreInput()
	{
		btMoreCoins.isIgnoreInput = true;
	}
	
	public void acceptInput()
	{
		btMoreCoins.isIgnoreInput = false;
	}
	
	
	public void updateCoins()
	{
		txtCoins.setText(GameData.coins.ToString());
	}
	
	
	
	/// <summary>
	/// Jumps straight to a level with no animation and sets the start point for the next
	/// updateLevel.
	/// </summary>
	public void setLevle(float level)
	{
		isUpdateLevel = false;
		
		currentLevelInt = (int)level;
		imgLevel.pixelInset = new Rect(
			0,
			0, 
			originLevelWidth *(level - currentLevelInt), 
			originLevelHeight
			);

		
		txtLevel.setText("LV " + (currentLevelInt + 1));
		
		levelTo = level;
	}
	
	public void updateLevel(float _levelTo)
	{
		isUpdateLevel = true;
		
		// The animation starts from the last target, not from the value shown at the moment.
		levelFrom = levelTo;
		currentLevelInt = (int)levelFrom;

		
		levelUpdateFlag = levelFrom;
		
		levelTo = _levelTo;
	}
}
