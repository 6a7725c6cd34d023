/*
 * Between-quarter screen built on the pause UI. show and hide toggle both this object and uiPause,
 * and every UIBase query is answered by uiPause, so isShowing reports the pause screen's
 * visibility. A Resume click only raises the stadium's isButttonNextQuarter flag.
 */
using UnityEngine;

public class UIQuarter : MonoBehaviour , UIBase
{
	public UIPause uiPause;
	public MyButton btResume;
	public Texture textureTitle;
	
	void Awake()
	{
	}
	
	void Start()
	{
	}

	void Update()
	{
		if ( btResume.isClick ){
			btResume.isClick = false;
			Stadium.getInstance().isButttonNextQuarter = true;
		}
	}
	
	public void show(){
		gameObject.SetActiveRecursively( true );
		uiPause.show();
	}
	
	public void hide(){
		gameObject.SetActiveRecursively( false );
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
}
