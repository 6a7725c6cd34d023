using UnityEngine;

/// <summary>
/// Switches a GUITexture, or its whole object, off while it sits off-screen in viewport
/// coordinates.
/// </summary>
public class UIHideSwitcher : MonoBehaviour {

	public Camera renderCamera;
	
	public GUITexture mainChildTexture;
	
	//相对宽高 相对 pixel
	public Vector2 relativeWidthHeight;
	
	
	public bool isTextureItSelf;
	
	// Use this for initialization
	void Start () {
		if(mainChildTexture == null)
		{
			mainChildTexture = guiTexture;
			isTextureItSelf = true;
		}
		
		if(mainChildTexture == null)
		{
			if(GameController.isDebugLog)
				Debug.LogError("add guitexture to " + name);
			return;
		}
		else
		{
			if(mainChildTexture.pixelInset.width < 0
				|| mainChildTexture.pixelInset.height < 0)
			{
				if(GameController.isDebugLog)
					Debug.LogWarning(mainChildTexture.name 
						+ "'s  pixelInset.width or height could't < 0");
			}
		}
		
		
		// The pixel size is turned into a fraction of the screen or camera once; later changes in
		// size are not picked up.
		if(renderCamera == null)
		{
			relativeWidthHeight = new Vector2((float)mainChildTexture.pixelInset.width / Screen.width, 
				(float)mainChildTexture.pixelInset.height / Screen.height);
		}
		else
		{
			relativeWidthHeight = new Vector2((float)mainChildTexture.pixelInset.width / renderCamera.pixelWidth, 
				(float)mainChildTexture.pixelInset.height / renderCamera.pixelHeight);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//在屏幕内
		if(isInScreen())
		{
			//直接显示guitexture
			if(isTextureItSelf)
			{
				if(mainChildTexture.enabled == false)
					mainChildTexture.enabled = true;				
			}
			//显示包含自身的gameobject
			else
			{
				if(!mainChildTexture.gameObject.active)
					this.gameObject.SetActiveRecursively(true);
			}
			
		}
		//不在屏幕内
		else
		{
			//直接隐藏guitexture
			if(isTextureItSelf)
			{
				if(mainChildTexture.enabled == true)
					mainChildTexture.enabled = false;
			}
			//隐藏包含自身的gameobject
			else
			{
				if(mainChildTexture.gameObject.active)
				{
					// Children are switched off but this object is set active again so Update
					// keeps running and can show it later.
					this.gameObject.SetActiveRecursively(false);
					this.gameObject.active = true;
				}
			}
		}
	}
	
	private bool isInScreen()
	{
		float halfScaleX = mainChildTexture.transform.localScale.x  * 0.5f;
		float halfScaleY = mainChildTexture.transform.localScale.y  * 0.5f;

		// Off-screen when the left or bottom edge is past 1, or the right or top edge is below 0,
		// counting the pixel size as a screen fraction.
		if(	mainChildTexture.transform.position.x - halfScaleX > 1 
		|| mainChildTexture.transform.position.y - halfScaleY > 1)
		{
			return false;
		}
		
		if( mainChildTexture.transform.position.x + relativeWidthHeight.x + halfScaleX < 0
		|| mainChildTexture.transform.position.y + relativeWidthHeight.y + halfScaleY < 0)
		{
			return false;
		}
		
		return true;
	}
	


}
