/*
 * Owns the lifetime of the settings screen: it creates it on demand and forwards show and hide to
 * it. It destroys it after hiding when the willDestroy flag was set.
 */
using UnityEngine;

/// <summary>
/// 设置创建
/// </summary>
public class UISettingCreator : MonoInstance<UISettingCreator>, UIBase
{
    public UICreator creator = new UICreator();

    public void show()
    {
        // Cleared on each show, so only an exit that sets it again leads to destruction.
        creator.willDestroy = false;
        if (MonoInstance<UISetting>.instance == null)
        {
            // Created under this transform only when no instance exists, so repeat shows reuse one
            // screen.
            creator.createUI(transform, "UISetting");
        }
        MonoInstance<UISetting>.instance.show();
    }

    public void hide()
    {
        // The screen hides first, which also saves the settings, before any destruction.
        MonoInstance<UISetting>.instance.hide();
        if (creator.willDestroy)
        {
            creator.desdroyUI();
        }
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
