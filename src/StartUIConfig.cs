/*
 * Runs at scene load. It initializes GameController, GameData and ChampionshipsController, then
 * picks which UI UIController starts with. If no team has been selected yet, the team-selection UI
 * is used. Otherwise the static startType picks one of four screens.
 */
using UnityEngine;

/// <summary>
/// 游戏开始UI，游戏转载后的第一个初始界面
/// </summary>
public class StartUIConfig : MonoBehaviour
{
    public UIMainMenu uiMainMenu;
    public UIChampionshipsCreator uiChampionshipsCreator;//锦标赛
    public UIWelcomeCreator uiWelcomeCreator;//欢迎界面（第一次运行界面）
    public UITeamVS uiTeamVS;//对阵界面
    public UISelectTeamCreator uiSelectTeamCreator;

    public static StartUIType startType = StartUIType.WELCOM;


    void Awake()
    {

        GameController.init();
        GameData.init();

        ChampionshipsController.init();
        // On the first load a delayed call marks the fake loading as over. Later loads play the
        // menu sound at once.
        if ( !GameController.hasWaitFakeLoadingOver) {
            Invoke ("startGame", GameController.lanuchWaitTime + 0.1f);
        } else {
            MonoInstance<AudioController>.instance.playSound(AudioName.MENU);
        }
        if ( !GameData.hasSelectTeam) {
            UIController.startUI = uiSelectTeamCreator;
        } else {
            if ( startType == StartUIType.MAIN_MENU) {
                UIController.startUI = uiMainMenu;
            } else if ( startType == StartUIType.CHAMPINSHIPS) {
                UIController.startUI = uiChampionshipsCreator;
            } else if ( startType == StartUIType.WELCOM) {
                UIController.startUI = uiWelcomeCreator;
            } else if (startType == StartUIType.TEAM_VS) {
                UIController.startUI = this.uiTeamVS;
            }
        }
    }
    void startGame ()
    {
        GameController.hasWaitFakeLoadingOver = true;
    }
}
