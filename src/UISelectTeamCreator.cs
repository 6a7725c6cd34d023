/*
 * Creates the team-select screen on demand under this transform and shows it. hide sets
 * willDestroy just before testing it, so every hide destroys the created UI.
 */
using UnityEngine;

public class UISelectTeamCreator : MonoInstance<UISelectTeamCreator> , UIBase 
{
	public UICreator creator = new UICreator();
	
	public void show(){
		creator.willDestroy = false;
		
		if ( MonoInstance<UISelectTeam>.instance == null ){
			creator.createUI( transform, "UISelectTeam" );
		}
		MonoInstance<UISelectTeam>.instance.show();
	}
	public void hide(){
		
		creator.willDestroy = true;
		
		if ( creator.willDestroy ){
			creator.desdroyUI();
			return;
		}
		MonoInstance<UISelectTeam>.instance.hide();
		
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
		return HeadTitleType.SETTING;
	}
	
	public void enableButtons()
	{
	}

	public void disableButtons()
	{
	}
}
