/*
 * Runs the settings screen: each frame it polls its buttons, toggles music and sound-effect flags
 * in GameData, and hands navigation to UIController. Leaving by Escape or the back button shows a
 * full-screen ad, flags UISettingCreator for destruction and fades to the main menu. show syncs
 * the "off" overlays with the stored flags, and hide writes both flags to storage, so a toggle is
 * saved when the screen closes.
 */
using UnityEngine;

/// <summary>
/// 设置
/// </summary>
public class UISetting : MonoInstance<UISetting>, UIBase
{
    public MyButton btBack;
    public MyButton btChangeTeam;
    public MyButton btMusic;
    public MyButton btEffect;
    public GUITexture imgMusicOff;
    public GUITexture imgEffectOff;

    private void Start()
    {
    }

    private void Update()
    {
        // No input is handled while a UI transition runs, so a fade cannot start twice.
        if (MonoInstance<UIController>.instance.isChangingUI)
        {
            return;
        }
        // Escape returns at once, so no button is read in that frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("131");
            // Read by UISettingCreator.hide, which destroys the created screen once it is hidden.
            MonoInstance<UISettingCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
            return;
        }
        if (btBack.isClick)
        {
            Debug.Log("+++ 131 UISetting back to Main");
            Adunion4Unity.Instance.ShowFullScreenAd("131");
            // isClick is cleared by hand so one click is acted on only once.
            btBack.isClick = false;
            MonoInstance<UISettingCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
        }
        if (btChangeTeam.isClick)
        {
            Debug.Log("+++ 14 UISetting Click to ChangeTeam");
            Adunion4Unity.Instance.ShowFullScreenAd("14");
            btChangeTeam.isClick = false;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UISelectTeamCreator>.instance, UIChangeType.FADE);
        }
        if (btMusic.isClick)
        {
            btMusic.isClick = false;
            // The flag flips first, then the overlay and AudioController follow its new value.
            GameData.isMusicOn = !GameData.isMusicOn;
            turnMusic(GameData.isMusicOn);
            if (GameData.isMusicOn)
            {
                MonoInstance<AudioController>.instance.turnOnMusic();
            }
            else
            {
                MonoInstance<AudioController>.instance.turnOffMusic();
            }
        }
        if (btEffect.isClick)
        {
            btEffect.isClick = false;
            GameData.isSoundEffectOn = !GameData.isSoundEffectOn;
            turnEffect(GameData.isSoundEffectOn);
            if (GameData.isSoundEffectOn)
            {
                MonoInstance<AudioController>.instance.turnOnEffect();
            }
            else
            {
                MonoInstance<AudioController>.instance.turnOffEffect();
            }
        }
    }

    private void turnEffect(bool isOn)
    {
        // The overlay is shown when the effect is off, so isOn true hides it.
        imgEffectOff.enabled = !isOn;
    }

    private void turnMusic(bool isOn)
    {
        imgMusicOff.enabled = !isOn;
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
        // Overlays are refreshed on each show because the flags may have changed elsewhere.
        turnEffect(GameData.isSoundEffectOn);
        turnMusic(GameData.isMusicOn);
        GameController.showFeatureView(FeatureViewPosType.RIGHT);
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
        // Both flags are saved before saveData, so the toggles made on this screen persist.
        GameData.saveMusicOn();
        GameData.saveSoundEffectOn();
        GameData.saveData();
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
