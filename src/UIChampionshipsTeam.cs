/*
 * Fills one bracket slot with a team's logo and result icons. A null team shows the empty logo and
 * hides every result icon. Group slots show icons for matches 0 to 2, quarter-final slots show
 * match 3, and semi-final and final slots show only the logo. The icon textures come from
 * UIChampionships.textureMatchResultList.
 */
using UnityEngine;

public class UIChampionshipsTeam : MonoBehaviour {

    /// <summary>
    /// A null team in setTeam leaves this field holding the previous team.
    /// </summary>
    public ChampionshipsTeamData team;

    public GUITexture imgTeamLogo;

    public GUITexture[] imgGroupMatchResultList;

    public GUITexture imgMatchResult;

    public GUITexture imgBack;

    void Start() {

    }

    void Update() {

    }

    public void setTeam(ChampionshipsTeamData _team, ScheduleType scheduleType) {

        if (_team == null) {//初始化团队信息
            imgTeamLogo.texture = MonoInstance<TeamLogo>.instance.getNullLogo();

            for (int i = 0; i < imgGroupMatchResultList.Length; i++) {
                imgGroupMatchResultList[i].enabled = false;
            }

            // Some slots have no single result icon, so it is checked before use.
            if (imgMatchResult != null) {
                imgMatchResult.enabled = false;
            }

            return;
        }

        this.team = _team;
        imgTeamLogo.texture = MonoInstance<TeamLogo>.instance.getSmallLogo(this.team.name);

        MatchData match = null;

        switch (scheduleType) {
            case ScheduleType.Group:

                // Match indexes 0 to 2 are the group matches. Each icon is enabled even when its
                // match does not exist yet.
                for (int i = 0; i < 3; i++) {
                    match = team.getMatch(i);
                    imgGroupMatchResultList[i].enabled = true;
                    //若没有比赛
                    if (match != null) {
                        // The index is shifted by one because index 0 is kept for a missing match.
                        imgGroupMatchResultList[i].texture = MonoInstance<UIChampionships>.instance.textureMatchResultList[(int)match.matchResult + 1];
                    } else {
                        imgGroupMatchResultList[i].texture = MonoInstance<UIChampionships>.instance.textureMatchResultList[0];
                    }

                }
                break;
            case ScheduleType.Knockout_8_in_4:

                // The quarter-final is read from match index 3.
                match = team.getMatch(3);
                imgMatchResult.enabled = true;

                //若没有比赛
                if (match != null) {
                    imgMatchResult.texture = MonoInstance<UIChampionships>.instance.textureMatchResultList[(int)match.matchResult + 1];
                } else {
                    imgMatchResult.texture = MonoInstance<UIChampionships>.instance.textureMatchResultList[0];
                }

                break;
            // Later rounds update nothing beyond the logo.
            case ScheduleType.Knockout_4_in_2:
                break;
            case ScheduleType.SuperBowl:
                break;
        }

    }

    public void setTeamFlag(Texture texture) {

    }

}
