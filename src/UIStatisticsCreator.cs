/*
 * Creates the statistics screen on demand and forwards show and hide to it. It destroys the screen
 * instead of hiding it when willDestroy was set.
 */
using UnityEngine;

/// <summary>
/// 统计数据创建界面。
/// </summary>
public class UIStatisticsCreator : MonoInstance<UIStatisticsCreator>, UIBase
{
    public UICreator creator = new UICreator();

    public void show()
    {
        // Cleared on each show, so only a later exit that sets it again destroys the screen.
        creator.willDestroy = false;
        if (MonoInstance<UIStatistics>.instance == null)
        {
            creator.createUI(transform, "UIStatistics");
        }
        MonoInstance<UIStatistics>.instance.show();
    }

    public void hide()
    {
        // When flagged, the screen is destroyed without its hide being called; otherwise it is
        // only hidden and stays built.
        if (creator.willDestroy)
        {
            creator.desdroyUI();
        }
        else
        {
            MonoInstance<UIStatistics>.instance.hide();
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
        return HeadTitleType.STATS;
    }

    public void enableButtons()
    {
    }

    public void disableButtons()
    {
    }
}
