/*
 * A UIBase screen shown and hidden by toggling its whole GameObject. It reports no background, the
 * VS score head, and a title chosen by game mode. Hiding it also closes the end camera through
 * CameraController.
 */
using UnityEngine;

public class UIEndDown : MonoBehaviour, UIBase {

	public bool isButtonShow = true;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//--------------------UIBase------------------
	
	public void show()
	{
		this.gameObject.SetActiveRecursively(true);
		
		// Showing resets isButtonShow, which enableButtons and disableButtons otherwise toggle.
		isButtonShow = true;
	}
	
	public void hide()
	{
		this.gameObject.SetActiveRecursively(false);
		
		CameraController.instance.closeEndCamera();
	}
	
	public bool isShowing()
	{
		return this.gameObject.active;
	}
	
	public BackgroundType getBackgroundType()
	{
		return BackgroundType.NULL;
	}
	
	public UIHeadType getHeadType()
	{
		return UIHeadType.VS_SCORE;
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
		isButtonShow = true;
	}
	
	public void disableButtons()
	{
		isButtonShow = false;
	}
	//--------------------~~UIBase------------------

	void OnGUI()
	{
	}
}
