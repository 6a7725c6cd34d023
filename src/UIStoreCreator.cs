/*
 * Creates the store on demand as a UIStoreSwiper under this transform and forwards show and hide
 * to it. It destroys the store after hiding when willDestroy was set.
 */
using UnityEngine;

/// <summary>
/// 商品创建
/// </summary>
public class UIStoreCreator : MonoInstance<UIStoreCreator>, UIBase
{
    public UICreator creator = new UICreator();

    public void show()
    {
        // Cleared on each show, so only an exit that sets it again destroys the store.
        creator.willDestroy = false;
        if (MonoInstance<UIStoreSwiper>.instance == null)
        {
            creator.createUI(transform, "UIStoreSwiper");
        }
        MonoInstance<UIStoreSwiper>.instance.show();
    }

    public void hide()
    {
        // The swiper hides before any destruction, so its own hide always runs first.
        MonoInstance<UIStoreSwiper>.instance.hide();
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
        return HeadTitleType.STORE;
    }

    public void enableButtons()
    {
    }

    public void disableButtons()
    {
    }
}
