using UnityEngine;


/// <summary>
/// Creates UIGuessCoin on demand under this transform and passes show and hide on to it.
/// </summary>
public class UIGuessCoinCreator : MonoInstance<UIGuessCoinCreator> , UIBase 
{		
	public UICreator creator = new UICreator();
	
	public void show()
	{		
		// The default is to keep the screen on hide; a caller must set willDestroy after show to
		// have it destroyed.
		creator.willDestroy = false;
		if(MonoInstance<UIGuessCoin>.instance == null)
		{
			creator.createUI(this.transform, "UIGuessCoin");
		}
	
		MonoInstance<UIGuessCoin>.instance.show();
	}
	
	public void hide()
	{
		// Destroys the screen or only hides it, depending on willDestroy.
		if(creator.willDestroy)
			creator.desdroyUI();
		else
			MonoInstance<UIGuessCoin>.instance.hide();		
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
		if(GameController.gameMode == GameMode.QUICK_GAME)
			return HeadTitleType.QUICK_FIRE;
		else 
			return HeadTitleType.CHAMPIONSHIPS;
	}
	
	public void enableButtons()
	{
		
	}
	
	public void disableButtons()
	{

	}
}
