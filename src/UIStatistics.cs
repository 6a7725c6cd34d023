/*
 * Shows the statistics screen: overall stat values, the user's team logo and name, and a
 * scrollable list of past matches grouped by season. The match rows are built from GameData's
 * parallel match lists the first time show runs and are kept afterwards. Escape or the back button
 * shows an ad, flags UIStatisticsCreator for destruction and fades to the main menu.
 */
using UnityEngine;

/// <summary>
/// 统计数据。
/// </summary>
public class UIStatistics : MonoInstance<UIStatistics>, UIBase
{
    public MyButton btBack;
    public MyText[] txtDataStat;
    public UIList dataList;
    public UIList matchList;
    public GameObject prefabMatchStatItem;
    /// <summary>
    /// Set once the match rows exist, so later shows do not add duplicates.
    /// </summary>
    private bool hasCreateMatchItems;
    public GUITexture imgLogo;
    public GUITexture imgName;

    private void Start()
    {
    }

    private void Update()
    {
        if (MonoInstance<UIController>.instance.isChangingUI)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("261");
            MonoInstance<UIStatisticsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
            return;
        }
        if (btBack.isClick)
        {
            Adunion4Unity.Instance.ShowFullScreenAd("261");
            btBack.isClick = false;
            MonoInstance<UIStatisticsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
        }
    }

    /// <summary>
    /// Builds one list row at height y, with its visibility switcher bound to the list's camera.
    /// </summary>
    private UIMatchStatItem createMatchItem(float y, bool isFace)
    {
        UIMatchStatItem item = (Instantiate(prefabMatchStatItem) as GameObject).GetComponent<UIMatchStatItem>();
        item.GetComponent<UIHideSwitcher>().renderCamera = matchList.listCamera;
        // Position is set in world space first; assigning the parent keeps that world position.
        item.transform.position = new Vector3(0f, y, 0f);
        item.transform.parent = matchList.transform;
        item.setFace(isFace);
        return item;
    }

    public void show()
    {
        GameController.showFeatureView(FeatureViewPosType.RIGHT);
        if (!hasCreateMatchItems)
        {
            int matchCount = GameData.matchOpponentList.Count;
            // With no matches, one placeholder row is both top and bottom, so the list has bounds.
            if (matchCount == 0)
            {
                UIMatchStatItem emptyItem = createMatchItem(0f, true);
                matchList.topItem = emptyItem.imgBack;
                matchList.bottomItem = emptyItem.imgBack;
            }
            else
            {
                int row = 0;
                // Row counts list slots, so it runs ahead of i by one per season header. Seasons
                // [1,1,2] give matches at rows 0 and 1, "SEASON 1" at row 2, the match at row 3
                // and "SEASON 2" at row 4 (y = 0.672), which becomes topItem.
                for (int i = 0; i < matchCount; i++, row++)
                {
                    UIMatchStatItem matchItem = createMatchItem(0.168f * row, false);
                    // Index i is read from the user, opponent, result and season lists alike, so
                    // all must hold at least matchCount entries.
                    matchItem.userTeamLogo.texture = MonoInstance<TeamLogo>.instance.getSmallLogo((TeamName)GameData.matchUserTeamList[i]);
                    matchItem.opponentTeamLogo.texture = MonoInstance<TeamLogo>.instance.getSmallLogo((TeamName)GameData.matchOpponentList[i]);
                    matchItem.score.setText(GameData.matchResultList[i]);
                    if (i == 0)
                    {
                        // The first match sits at y = 0 and is the lowest row.
                        matchList.bottomItem = matchItem.imgBack;
                    }
                    bool isLast = i == matchCount - 1;
                    // isLast is checked first, so the index i + 1 is never read past the end.
                    if (isLast || GameData.matchSeasonList[i] != GameData.matchSeasonList[i + 1])
                    {
                        row++;
                        UIMatchStatItem seasonItem = createMatchItem(0.168f * row, true);
                        if (isLast)
                        {
                            matchList.topItem = seasonItem.imgBack;
                        }
                        seasonItem.season.setText("SEASON " + GameData.matchSeasonList[i]);
                    }
                }
            }
            hasCreateMatchItems = true;
        }
        gameObject.SetActiveRecursively(true);
        dataList.show();
        matchList.show();
        // Requires GameData.statistics to have at least as many entries as txtDataStat.
        for (int i = 0; i < txtDataStat.Length; i++)
        {
            txtDataStat[i].setText(GameData.statistics[i].ToString());
        }
        imgLogo.texture = MonoInstance<TeamLogo>.instance.getLogo(UserCenter.getTeamName());
        imgName.texture = MonoInstance<TeamLogo>.instance.getName(UserCenter.getTeamName());
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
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
