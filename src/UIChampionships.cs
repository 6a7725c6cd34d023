/*
 * Shows the championship bracket screen and handles its buttons. updateState copies the group
 * tables and the three knockout rounds from ChampionshipsController into the UIChampionshipsTeam
 * slots, pins the two flag markers to the user's and the opponent's slots, and points the swiper
 * at the panel that holds the user. show() starts a new championship when none has been started or
 * the season is over, and only rebuilds the view when isDataDirt is set. Update polls the buttons
 * every frame to swipe between panels, go back to the main menu, or go on to the team-versus
 * screen. The swiper calls onChangeSwiperPos back whenever the shown panel changes.
 */
using UnityEngine;

public class UIChampionships : MonoInstance<UIChampionships>, UIBase {

    /// <summary>
    /// Sixteen group slots, four per group, addressed as groupType * 4 + rank; for example, index 9
    /// is the second slot of the third group.
    /// </summary>
    public UIChampionshipsTeam[] groupTeams;

    /// <summary>
    /// Two slots per quarter-final pair, filled at 2 * i and 2 * i + 1, and looked up as
    /// horizontalType * 4 + verticalType * 2 + pairPositionType.
    /// </summary>
    public UIChampionshipsTeam[] knockout8in4Teams;

    /// <summary>
    /// Two slots per semi-final pair, looked up as horizontalType * 2 + pairPositionType.
    /// </summary>
    public UIChampionshipsTeam[] knockout4in2Teams;

    /// <summary>
    /// The two final slots, indexed by pairPositionType.
    /// </summary>
    public UIChampionshipsTeam[] superbowTeams;

    public MyButton btAB;

    public MyButton btSuperbowl;

    public MyButton btCD;

    public MyButton btBack;

    public MyButton btNext;

    public UIChampionshipsSwiper swiper;

    /// <summary>
    /// show() calls updateState only while this is true and then clears it. It starts true so the
    /// first show fills the bracket.
    /// </summary>
    public bool isDataDirt = true;

    /// <summary>
    /// Index 0 is shown for a match that does not exist yet. Otherwise the index is matchResult +
    /// 1, as read by UIChampionshipsTeam.setTeam.
    /// </summary>
    public Texture[] textureMatchResultList;

    /// <summary>
    /// setFlagToTeam reparents this flag and the opponent flag onto a team slot, so they move with
    /// that slot when the panels swipe.
    /// </summary>
    public GUITexture imgUserTeamFlag;

    public GUITexture imgOpponentTeamFlag;

    void Update () {
        // Input is ignored while a screen transition runs, so no second changeUI is started
        // mid-fade.
        if (MonoInstance<UIController>.instance.isChangingUI) {
            return;
        }
        
        if (Input.GetKeyDown(KeyCode.Escape)) {//当按下返回键时，返回主菜单
			
			Adunion4Unity.Instance.ShowFullScreenAd("211");
			
            // The creator's destroy flag is set before the transition. UIChampionshipsCreator.show
            // sets it back to false the next time the screen opens.
            MonoInstance<UIChampionshipsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
            return;
        }

        // Each handled click clears its isClick flag, so one press acts only once.
        if(btAB.isClick) {
            btAB.isClick = false;
            swiper.moveTo(UIChampionshipsSwiper.ShowPosType.LEFT);
        }

        if (btCD.isClick) {
            btCD.isClick = false;
            swiper.moveTo(UIChampionshipsSwiper.ShowPosType.RIGHT);
        }

        if (btSuperbowl.isClick) {
            btSuperbowl.isClick = false;
            swiper.moveTo(UIChampionshipsSwiper.ShowPosType.MIDDLE);
        }

        if (btBack.isClick) {
			Debug.Log("+++ 211 UIChampionships back to Main");
			Adunion4Unity.Instance.ShowFullScreenAd("211");
			
            btBack.isClick = false;
            MonoInstance<UIChampionshipsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
            return;
        }

        // The match mode depends on whether the group stage is finished. The opponent comes from
        // the controller, or is random when there is none.
        if (btNext.isClick) {
			Adunion4Unity.Instance.ShowFullScreenAd("22");
			
            btNext.isClick = false;
            if (ChampionshipsController.schedule.isGroupOver()) {
                GameController.gameMode = GameMode.CHAMPIONSHIPS_KNOCK_OUT;
            } else {
                GameController.gameMode = GameMode.CHAMPIONSHIPS_GROUP;
            }

            ChampionshipsTeamData userOpponent = ChampionshipsController.getCurrentUserOpponent();
            if (userOpponent == null) {
                GameController.setRandomOpponet();
            } else {
                GameController.userOpponetTeam = userOpponent.name;
            }

            MonoInstance<UIChampionshipsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiTeamVS, UIChangeType.FADE);
        }
	}

    /// <summary>
    /// The swiper calls this after it settles on a panel, and also from setTo. The button for the
    /// panel now shown is disabled and the other two are enabled.
    /// </summary>
    public void onChangeSwiperPos(UIChampionshipsSwiper.ShowPosType posType) {

        switch (posType) {
            case UIChampionshipsSwiper.ShowPosType.LEFT:
                btAB.setState(ButtonState.Disable);
                btSuperbowl.setState(ButtonState.Normal);
                btCD.setState(ButtonState.Normal);
                break;
            case UIChampionshipsSwiper.ShowPosType.MIDDLE:
                btAB.setState(ButtonState.Normal);
                btSuperbowl.setState(ButtonState.Disable);
                btCD.setState(ButtonState.Normal);
                break;
            case UIChampionshipsSwiper.ShowPosType.RIGHT:
                btAB.setState(ButtonState.Normal);
                btSuperbowl.setState(ButtonState.Normal);
                btCD.setState(ButtonState.Disable);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills every bracket slot from the controller's data, then places the flags on the slots of
    /// the user's current match. It assumes each slot array is large enough for the controller's
    /// pair counts.
    /// </summary>
    public void updateState() {
        for (int groupType = 0; groupType < 4; groupType++) {
            for (int rank = 0; rank < 4; rank++) {
                groupTeams[groupType * 4 + rank].setTeam(ChampionshipsController.groups[groupType].teamsData[rank], ScheduleType.Group);
            }
        }

        for (int i = 0; i < ChampionshipsController.knockout8in4Pairs.Length; i++) {
            knockout8in4Teams[2 * i].setTeam(ChampionshipsController.knockout8in4Pairs[i].team1, ScheduleType.Knockout_8_in_4);
            knockout8in4Teams[2 * i + 1].setTeam(ChampionshipsController.knockout8in4Pairs[i].team2, ScheduleType.Knockout_8_in_4);
        }

        for (int i = 0; i < ChampionshipsController.knockout4in2Pairs.Length; i++) {
            knockout4in2Teams[2 * i].setTeam(ChampionshipsController.knockout4in2Pairs[i].team1, ScheduleType.Knockout_4_in_2);
            knockout4in2Teams[2 * i + 1].setTeam(ChampionshipsController.knockout4in2Pairs[i].team2, ScheduleType.Knockout_4_in_2);
        }

        superbowTeams[0].setTeam(ChampionshipsController.superbowlPair.team1, ScheduleType.SuperBowl);
        superbowTeams[1].setTeam(ChampionshipsController.superbowlPair.team2, ScheduleType.SuperBowl);

        // Team data is indexed by the team-name enum cast to int.
        ChampionshipsTeamData user = ChampionshipsController.allTeamsData[(int)UserCenter.getTeamName()];
        // The opponent is the team named in the user's current match.
        ChampionshipsTeamData opponent = ChampionshipsController.allTeamsData[(int)user.getMatch(user.getCurrentMatchIndex()).opponent];

        UIChampionshipsTeam teamOnSwipper = null;
        UIChampionshipsTeam opponentOnSwipper = null;

        MatchData d = user.getMatch(user.getCurrentMatchIndex());
        MatchData opponentMatch = opponent.getMatch(user.getCurrentMatchIndex());

        switch (user.getCurrentSchedule()) {
            case ScheduleType.Group:
                // The group rank is offset by one before indexing. For example, a group cast to 1
                // with rank 3 maps to slot 1 * 4 + 3 - 1 = 6.
                teamOnSwipper = groupTeams[(int)user.getGroupType() * 4 + user.getGroupRank() - 1];
                opponentOnSwipper = groupTeams[(int)opponent.getGroupType() * 4 + opponent.getGroupRank() - 1];

                // Groups A and B sit on the left panel and the others on the right. The knockout
                // rounds below also choose the panel from the user's original group.
                if (user.getGroupType() == GroupType.A || user.getGroupType() == GroupType.B) {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.LEFT);
                } else {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.RIGHT);
                }

                break;
            case ScheduleType.Knockout_8_in_4:
                // For example, horizontalType 1, verticalType 0 and pairPositionType 1 map to slot
                // 4 + 0 + 1 = 5.
                teamOnSwipper = knockout8in4Teams[(int)d.horizontalType * 4 + (int)d.verticalType * 2 + (int)d.pairPositionType];
                opponentOnSwipper = knockout8in4Teams[(int)opponentMatch.horizontalType * 4 + (int)opponentMatch.verticalType * 2 + (int)opponentMatch.pairPositionType];

                if (user.getGroupType() == GroupType.A || user.getGroupType() == GroupType.B) {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.LEFT);
                } else {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.RIGHT);
                }

                break;
            case ScheduleType.Knockout_4_in_2:
                teamOnSwipper = knockout4in2Teams[(int)d.horizontalType * 2 + (int)d.pairPositionType];
                opponentOnSwipper = knockout4in2Teams[(int)opponentMatch.horizontalType * 2 + (int)opponentMatch.pairPositionType];

                if (user.getGroupType() == GroupType.A || user.getGroupType() == GroupType.B) {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.LEFT);
                } else {
                    swiper.setTo(UIChampionshipsSwiper.ShowPosType.RIGHT);
                }

                break;
            case ScheduleType.SuperBowl:
                // The final is always on the middle panel.
                teamOnSwipper = superbowTeams[(int)d.pairPositionType];
                opponentOnSwipper = superbowTeams[(int)opponentMatch.pairPositionType];
                swiper.setTo(UIChampionshipsSwiper.ShowPosType.MIDDLE);
                break;
        }

        setFlagToTeam(imgUserTeamFlag, teamOnSwipper);
        setFlagToTeam(imgOpponentTeamFlag, opponentOnSwipper);

        // setFlagToTeam has just enabled this flag, so it is hidden again when the controller
        // reports no current opponent.
        if (ChampionshipsController.getCurrentUserOpponent() == null) {
            imgOpponentTeamFlag.enabled = false;
        }


    }

    /// <summary>
    /// Centres the flag on the slot's background at z 5 and gives it the same size as the
    /// background. Parenting it to the slot keeps it in place while the slots move.
    /// </summary>
    private void setFlagToTeam(GUITexture flag, UIChampionshipsTeam team) {

        flag.enabled = true;

        Vector3 v = team.imgBack.GetComponent<GUITextureScaler>().getCenterPos();

        flag.transform.position = new Vector3(v.x, v.y, 5f);
        flag.pixelInset = getFlagPixelInset(team.imgBack);
        flag.transform.parent = team.transform;

    }

    /// <summary>
    /// Builds an inset of the background's size centred on the transform position. For example,
    /// width 100 and height 40 give Rect(-50, -20, 100, 40).
    /// </summary>
    private Rect getFlagPixelInset(GUITexture backImg) {
        float width = backImg.pixelInset.width;
        float height = backImg.pixelInset.height;

        float left = -width * 0.5f;
        float top = -height * 0.5f;

        return new Rect(left, top, width, height);
    }

    /// <summary>
    /// Activates the whole hierarchy first, so updateState works on active objects.
    /// </summary>
    public void show() {
        gameObject.SetActiveRecursively(true);

        if (!GameData.hasStartChampionships) {
            GameData.hasStartChampionships = true;
            ChampionshipsController.startNewChampionships();
            this.isDataDirt = true;
        } else if (ChampionshipsController.isSesonOver()) {
            ChampionshipsController.startNewChampionships();
            this.isDataDirt = true;
        }

        if (isDataDirt) {
            updateState();
            isDataDirt = false;
        }

        GameController.showFeatureView(FeatureViewPosType.MIDDLE);
    }

    public void hide() {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Reports the legacy active flag of this object only.
    /// </summary>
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

    /// <summary>
    /// No buttons need toggling on this screen, so both methods do nothing.
    /// </summary>
    public void enableButtons() {
    }

    public void disableButtons() { 
    }

    void OnGUI() {
        
    }
}
