/*
 * Singleton holding references to the main menu and team-versus screens.
 */
using UnityEngine;

public class UIMenuUIGetter : MonoInstance<UIMenuUIGetter> {
	
	public UIMainMenu uiMainMenu;
	public UITeamVS uiTeamVS;
	
	
	void Start () {
	
	}

	void Update () {
	
	}
}
