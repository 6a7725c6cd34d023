using UnityEngine;

/// <summary>
/// Halftime reuses the pause screen, hiding its title and buttons, and leaves only Resume, which
/// starts the second half.
/// </summary>
public class UIHalftime : MonoBehaviour, UIBase
{
	public UIPause uiPause;
	
	public MyButton btResume;
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(btResume.isClick)
		{
			btResume.isClick = false;
			Stadium.getInstance().isButtonSecondHalf = true;
		}
	}
	
	public void show()
	{	
		Adunion4Unity.Instance.ShowFullScreenAd("31");
		
		Debug.Log("+++ UIHalftime");
		this.gameObject.SetActiveRecursively(true);
		uiPause.show();
		// Order matters: uiPause.show() turns these on first, so they must be switched off after
		// it.
		imgPauseTitle.gameObject.active = false;


		ojPauseButtons.SetActiveRecursively(false);	
		
		// The small full-screen ad is skipped whenever a rating prompt is due.
		if(!GameData.ReadShouldShowRating())
		{
			GameController.showFullScreenSmall();
		}
	}
	
	public void hide()
	{
		this.gameObject.SetActiveRecursively(false);
		uiPause.hide();
	}
	
	public bool isShowing()
	{
		return uiPause.isShowing();
	}
	
	public BackgroundType getBackgroundType()
	{
		return uiPause.getBackgroundType();
	}
	public UIHeadType getHeadType()
	{
		return uiPause.getHeadType();
	}

	public HeadTitleType getHeadTitleType()
	{
		return uiPause.getHeadTitleType();
	}
	
	public void enableButtons()
	{
		uiPause.enableButtons();		
	}
	
	public void disableButtons()
	{
		uiPause.disableButtons();	
	}

	public GUITexture imgPauseTitle;
	public GameObject ojPauseButtons;
}
