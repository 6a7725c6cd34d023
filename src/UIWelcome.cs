/*
 * Welcome screen after launch. UIWelcomeCreator builds it on demand and forwards show and hide to
 * it. Update waits out the fake loading screen, then hands over to the main menu with a fade when
 * mouse button 0 is released. A full-screen ad is requested when the screen shows and again each
 * time it is disabled.
 */
using UnityEngine;

public class UIWelcome : MonoInstance<UIWelcome>, UIBase
{
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Until the fake loading wait is over, nothing responds, not even Escape.
		if (!GameController.hasWaitFakeLoadingOver)
		{
			return;
		}

		// Clearing the flag here lets this block run only once, so the music and the small
		// full-screen view are not restarted on later frames.
		if (GameController.isShowingFakeLoading)
		{
			GameController.isShowingFakeLoading = false;
			GameController.disableFakeLoading();
			GameController.disableFeatureScreen();
			
			MonoInstance<AudioController>.instance.playSound(AudioName.MENU);
			
			if (!GameController.hasEnterShowFullScreenSmall)
			{
				GameController.hasEnterShowFullScreenSmall = true;
				GameController.showFullScreenSmall();
			}
		}

		if (MonoInstance<UIController>.instance.isChangingUI)
		{
			return;
		}

		// Returning here skips the release check, so that frame's click does not also leave the
		// screen.
		if (Input.GetKeyDown(KeyCode.Escape) && GameController.isFullScreenSmallShowing())
		{
			GameController.hideFullScreenSmall();
			return;
		}

		if (Input.GetMouseButtonUp(0))
		{
			// This is set before changeUI, so a later hide on the creator destroys the built
			// screen instead of only deactivating it.
			MonoInstance<UIWelcomeCreator>.instance.creator.willDestroy = true;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
		}
	}

	public void show()
	{
		Adunion4Unity.Instance.ShowFullScreenAd("11");
		Debug.Log("+++ 11 UIWelcome.show()");
		gameObject.SetActiveRecursively(true);
	}

	public void hide()
	{
		Debug.Log("+++ UIWelcome,hide()");
		gameObject.SetActiveRecursively(false);
	}

	public bool isShowing()
	{
		return gameObject.active;
	}

	public BackgroundType getBackgroundType()
	{
		return BackgroundType.NULL;
	}

	public UIHeadType getHeadType()
	{
		return UIHeadType.NULL;
	}
	

	public HeadTitleType getHeadTitleType()
	{
		return HeadTitleType.GAME_NAME;
	}

	public void enableButtons()
	{
		
	}

	public void disableButtons()
	{
		
	}

    /// <summary>
    /// This runs on every deactivation, including hide(), so leaving the screen requests another
    /// ad.
    /// </summary>
    private void OnDisable()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("12");
        Debug.Log("+++ 12 UIWelcome.OnDisable()");
    }

}


public class UIWelcomeCreator : MonoInstance<UIWelcomeCreator>, UIBase
{
	public UICreator creator = new UICreator();

	public void show()
	{
		// The first show instantiates the UIWelcome UI under this object; later shows reuse it
		// until desdroyUI removes it.
		if (MonoInstance<UIWelcome>.instance == null)
		{
			creator.createUI(this.transform, "UIWelcome");
		}
		MonoInstance<UIWelcome>.instance.show();
	}

	public void hide()
	{
		if (creator.willDestroy)
		{
			creator.desdroyUI();
		}
		else
		{
			MonoInstance<UIWelcome>.instance.hide();
		}
	}

	public bool isShowing()
	{
		return gameObject.active;
	}

	public BackgroundType getBackgroundType()
	{
		return BackgroundType.NULL;
	}

	public UIHeadType getHeadType()
	{
		return UIHeadType.NULL;
	}
	

	public HeadTitleType getHeadTitleType()
	{
		return HeadTitleType.GAME_NAME;
	}

	public void enableButtons()
	{
		
	}

	public void disableButtons()
	{
		
	}
}
