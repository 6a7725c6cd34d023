/*
 * Runs the pre-match screen that shows the user's team against an opponent and sets match options
 * before play. In a quick game it fills a scrolling list with every other team's logo. The list's
 * end-of-move callback records the centered team as GameController.userOpponetTeam and moves a
 * power marker. In championships it shows the fixed opponent and hides the list, the timer and the
 * marker. Update handles leaving, the time buttons, and Play, which stores the chosen match
 * minutes and fades to the match scene; leaving goes to the main menu or the championship screen,
 * each time with a full-screen ad request.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITeamVS : MonoBehaviour, UIListEventBase, UIBase
{
	public MyButton btBack;
	public MyButton btPlay;
	
	public UIAlignList alignList;
	public Vector3 itemStandardPos;
	public GameObject prefabItem;
	
	private List<TeamName> opponentList = new List<TeamName>();
	
	public GUITexture imgUserTeamLogo;
	public GUITexture imgOpponetTeamLogo;
	
	public GameObject ojUpDown;
	public GUITexture[] imgUpDown;
	
	public GameObject ojTimer;
	public MyButton btAddTime;
	public MyButton btReduceTime;
	public GUITexture imgTime;
	public Texture[] textureTimeList;
	public float[] timeList;
	/// <summary>
	/// Index into timeList and textureTimeList, kept in range by the time buttons and reset to 0 in
	/// championships.
	/// </summary>
	int timeIndex;
	
	public GUITexture imgTitle;
	
	
	public UIMainMenu uiMainMenu;
	
	public GameObject ojPower;
	public Transform transPowerIndex;
	//powerIndex position
	public Vector2 targetIndexPos;
	
	/// <summary>
	/// Marker x for each list index, read by onListEndMove.
	/// </summary>
	static float[] indexXposList = new float[]{0.88875f, 0.89625f, 0.9025f, 0.90625f, 0.91f, 0.9125f, 0.915f, 0.91625f, 0.91625f, 0.915f, 0.9125f,0.91f ,0.90625f, 0.9025f , 0.89625f };
	static float indexYpos_min = 0.33541667f;
	static float indexYpos_max = 0.6479167f;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (MonoInstance<UIController>.instance.isChangingUI) { return; }
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameController.gameMode == GameMode.QUICK_GAME)
			{				
				Adunion4Unity.Instance.ShowFullScreenAd("181");
				MonoInstance<UIController>.instance.changeUI(uiMainMenu, UIChangeType.FADE);
			}
			else
			{
				MonoInstance<UIController>.instance.changeUI(MonoInstance<UIChampionshipsCreator>.instance, UIChangeType.FADE);
				Adunion4Unity.Instance.ShowFullScreenAd("221");
			}
		}
		else if (btBack.isClick)
		{
			btBack.isClick = false;
			if(GameController.gameMode == GameMode.QUICK_GAME)
			{
				Debug.Log("+++ 181 Quick Click back to Main");
				Adunion4Unity.Instance.ShowFullScreenAd("181");
				MonoInstance<UIController>.instance.changeUI(uiMainMenu, UIChangeType.FADE);
				
			}
			else
			{
				MonoInstance<UIController>.instance.changeUI(MonoInstance<UIChampionshipsCreator>.instance, UIChangeType.FADE);
				Adunion4Unity.Instance.ShowFullScreenAd("221");
			}
			
		}
		else if (btPlay.isClick)
		{
			Debug.Log("+++ 19 Quick Click play");
			Adunion4Unity.Instance.ShowFullScreenAd("19");
			btPlay.isClick = false;
			// The chosen length is copied into GameController before the scene fade. In
			// championships timeIndex is 0 and the timer is hidden, so timeList[0] is used.
			GameController.totalMatchMinute = timeList[timeIndex];
			MonoInstance<UIController>.instance.fadeToNextScene(FORM_TYPE.FORM_HALF);
			Debug.Log ("GameController.totalMatchMinute:" + GameController.totalMatchMinute);
		}
		
		if (btAddTime.isClick)
		{
			btAddTime.isClick = false;
			// Steps stop at either end of timeList. The label texture follows the index, so
			// textureTimeList needs at least as many entries.
			if( timeIndex < timeList.Length - 1)
			{
				timeIndex ++;
				imgTime.texture = textureTimeList[timeIndex];
			}
		}
		
		if( btReduceTime.isClick )
		{
			btReduceTime.isClick = false;
			if( timeIndex > 0)
			{
				timeIndex --;
				imgTime.texture = textureTimeList[timeIndex];
			}
		}
	}
	
	private void showOpponent(bool isQuickFire)
	{
		if (isQuickFire)
		{
			imgOpponetTeamLogo.gameObject.active = false;
			bool isSwitchMode = false;
			for (int i = 0; i < opponentList.Count; i++)
			{
				if (opponentList[i] == UserCenter.getTeamName())
				{
					isSwitchMode = true;
					break;
				}
			}
			// The list is rebuilt when it is empty or holds the user's own team, as happens after
			// the user changes team; otherwise the items from an earlier show are reused.
			if (isSwitchMode || opponentList.Count == 0)
			{
				if(opponentList.Count != 0)
				{
					alignList.clearItems();
					opponentList.Clear();
				}
				
				// Team values 15 down to 0 are added in that order, skipping the user's team.
				for(int i = 15; i >= 0; i--)
				{
					if ((TeamName)i == UserCenter.getTeamName())
					{
						continue;
					}
					opponentList.Add((TeamName)i); 
				}
				
				alignList.registerEventListener(this);
				for (int i = 0; i < opponentList.Count; i++)
				{
					GameObject item = Instantiate(prefabItem) as GameObject;
					item.transform.position = itemStandardPos;
					item.guiTexture.texture = MonoInstance<TeamLogo>.instance.getLogo(opponentList[i]);
					item.GetComponent<UIHideSwitcher>().renderCamera = alignList.renderCamera;
					alignList.addItem(item.GetComponent<UIAlignListItem>());
				}
				
				alignList.postAddItems();
			}
			// Each quick-game show centers a random opponent.
			alignList.setItemToCenter(Random.Range(0, opponentList.Count));
		}
		else
		{
			alignList.gameObject.SetActiveRecursively(false);
			ojUpDown.SetActiveRecursively(false);
			imgOpponetTeamLogo.texture = MonoInstance<TeamLogo>.instance.getLogo(ChampionshipsController.getCurrentUserOpponent().name);
		}
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		imgUserTeamLogo.texture = MonoInstance<TeamLogo>.instance.getLogo(UserCenter.getTeamName());
		showOpponent(GameController.gameMode == GameMode.QUICK_GAME);
		if (GameController.gameMode != GameMode.QUICK_GAME) 
		{
			ojPower.SetActiveRecursively(false);
			ojTimer.SetActiveRecursively(false);
			imgTitle.gameObject.active = false;
			timeIndex = 0;
			imgTime.texture = textureTimeList[timeIndex];
		}
		GameController.showFeatureView (FeatureViewPosType.MIDDLE);
	}
	
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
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
		if (GameController.gameMode == GameMode.QUICK_GAME)
		{
			return HeadTitleType.QUICK_FIRE;
		}
		return HeadTitleType.CHAMPIONSHIPS;
	}
	public void enableButtons()
	{}
	public void disableButtons()
	{}

    public void onListEndMove(int index)
    {
        // The list index maps straight into opponentList, so the centered logo decides the
        // opponent.
        GameController.userOpponetTeam = opponentList[index];
        for(int i = 0; i < imgUpDown.Length; i++)
        {
            imgUpDown[i].color = MathHelper.setAlpha(imgUpDown[i].color, 0.5f);
        }
        // The marker y drops one step of (max - min) / 15 per index: index 0 gives the top value,
        // about 0.648, and index 14 about 0.356.
        targetIndexPos = new Vector2(indexXposList[index], ( indexYpos_max- indexYpos_min) /15 * (14 - index + 1)+ indexYpos_min);
        transPowerIndex.position = new Vector3(targetIndexPos.x, targetIndexPos.y, transPowerIndex.position.z);
        Debug.Log(index);
    }

    public void onListStartMove()
    {
        // Dims the up/down arrows while the list moves; onListEndMove brings them back to alpha
        // 0.5.
        for (int i = 0; i < imgUpDown.Length; i++)
        {
            imgUpDown[i].color = MathHelper.setAlpha(imgUpDown[i].color, 0.1f);
        }
    }

    public void onListMoveChangeCenter(int preIndex, int curIndex)
    {

    }
}
