/*
 * Rating prompt. Back, Escape or Rate each clear the saved rating flag and return the game-over
 * screen to its normal view; Rate also hides the prompt and calls GameController.rating.
 */
using UnityEngine;

public class UIRate5Star : MonoBehaviour 
{
	public MyButton btBack;
	public MyButton btRate;
	public UIGameOver uiGameOver;
	
	// Update is called once per frame
	void Update () {
		if( btBack.isClick || Input.GetKeyDown(KeyCode.Escape) ) {
			btBack.isClick = false;
			uiGameOver.ShowNormal();
			GameData.SaveShouldShowRating(false);
		}
		if( btRate.isClick ) {
			btRate.isClick = false;
			Hide();
			GameData.SaveShouldShowRating(false);
			uiGameOver.ShowNormal();
			GameController.rating();
		}
	}
	
	void Hide()
	{
		gameObject.SetActiveRecursively( false );
	}
}
