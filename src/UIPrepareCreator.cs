/*
 * Manages the prepare screen. show clears willDestroy, instantiates "UIPrepare" under this
 * transform if no instance exists, and shows it. hide destroys the created UI if other code set
 * willDestroy, and otherwise just hides it.
 */
using UnityEngine;

public class UIPrepareCreator : MonoInstance<UIPrepareCreator> , UIBase 
{
	public UICreator creator = new UICreator();
	
	public void show(){
		creator.willDestroy = false;
	
		if ( MonoInstance<UIPrepare>.instance == null ){
			creator.createUI( transform, "UIPrepare" );
		}
		MonoInstance<UIPrepare>.instance.show();
	}
	
	public void hide(){
		
		if ( creator.willDestroy ){
			creator.desdroyUI();
			return;
		}
		MonoInstance<UIPrepare>.instance.hide();
		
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
		if ( GameController.gameMode == GameMode.QUICK_GAME ){
			return HeadTitleType.QUICK_FIRE;
		}else {
			return HeadTitleType.CHAMPIONSHIPS;
		}
	}
	
	public void enableButtons()
	{
	}

	public void disableButtons()
	{
	}
}
