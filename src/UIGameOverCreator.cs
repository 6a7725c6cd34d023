/*
 * A UIBase that UIController can switch to before the results screen exists. show instantiates the
 * UIGameOver prefab under this object when no instance exists, then forwards show and hide to
 * UIGameOver.instance, so the prefab must carry a UIGameOver. It reports the same background and
 * head as that screen.
 */
using UnityEngine;

public class UIGameOverCreator : MonoInstance<UIGameOverCreator>, UIBase {

	public UICreator creator = new UICreator();
	
	//	-------------------------------UIBase-----------------------------------
	public void show()
	{
		// Cleared on every show, so the created screen is destroyed on hide only if willDestroy is
		// set true while it is showing.
		creator.willDestroy = false;
		if (UIGameOver.instance == null)
		{
			creator.createUI(transform,"UIGameOver");
		}
		UIGameOver.instance.show();
	}

	public void hide()
	{
		UIGameOver.instance.hide();
		if (creator.willDestroy)
		{
			creator.desdroyUI();
		}
	}
	
	public bool isShowing()
	{
		// This reports the active state of the created screen, if one exists.
		return UIGameOver.instance != null && UIGameOver.instance.gameObject.activeInHierarchy;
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
}
