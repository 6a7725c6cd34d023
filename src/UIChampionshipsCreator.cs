/*
 * Creates the championship screen on demand and forwards show to it. UICreator instantiates
 * "UIChampionships" under this transform when no instance exists, and hide destroys it again
 * through the same creator.
 */
using UnityEngine;

public class UIChampionshipsCreator : MonoInstance<UIChampionshipsCreator>, UIBase {
    public UICreator creator = new UICreator();

    public void show() {
        // Clearing the flag marks the screen as kept while it is shown.
        creator.willDestroy = false;

        //if UI is not exist, create it and show
        if (MonoInstance<UIChampionships>.instance == null) {
            creator.createUI(this.transform, "UIChampionships");
        }

        MonoInstance<UIChampionships>.instance.show();
    }

    public void hide() {
        // willDestroy is forced to true just before the check, so hide goes through desdroyUI.
        creator.willDestroy = true;

        if (creator.willDestroy) {
            creator.desdroyUI();
        } else {
            MonoInstance<UIChampionships>.instance.hide();
        }
    }

    public bool isShowing() {
        return gameObject.active;
    }

    public BackgroundType getBackgroundType() {
        return BackgroundType.STADIUM;
    }

    public UIHeadType getHeadType() {
        return UIHeadType.COIN;
    }

    public HeadTitleType getHeadTitleType() {
        return HeadTitleType.CHAMPIONSHIPS;
    }

    public void enableButtons() {

    }

    public void disableButtons() {

    }
}
