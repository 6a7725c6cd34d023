using UnityEngine;

/// <summary>
/// Normal down, team in control. It settles the down: yards, first down at the target line, next
/// down, turnover after the fourth, touchdown, field goal.
/// </summary>
public class TeamOffensiveState : State<Team> {
    private static TeamOffensiveState instance;
    private TeamOffensiveState() {}
    public static TeamOffensiveState getInstance() {
        if (instance == null) {
            instance = new TeamOffensiveState();
        }
        return instance;
    }
    public override void enter(Team owner) {
        owner.downStartMeterLine = owner.stadium.scrimmageLine;
        owner.canPass = owner.stadium.offensiveType == OffensiveType.PASS;
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }

    /// <summary>
    /// Every end of play is settled before the stadium shows the end of the down. A catch by the
    /// defence is the interception, which TeamDefensiveState handles.
    /// </summary>
    public override void onMessage(Team owner, Telegram telegram) {
        Stadium stadium = owner.stadium;
        switch (telegram.message) {
            case MessageType.MSG_RECEIVED_BALL:
                if (owner.isPlayerInTeam(telegram.sender)) {
                    owner.canPass = false;
                    GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_RESIST);
                }
                return;
            case MessageType.MSG_TOUCH_DOWN:
                stadium.calculateYard(telegram.sender.transform.position.z);
                GlobalTeamState.touchDown(owner);
                break;
            case MessageType.MSG_TACKLED:
            case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
                float z = telegram.sender.transform.position.z;
                stadium.calculateYard(z);
                MonoInstance<ToolTips>.instance.showTip(TipType.TOP_END_DOWN_YARD);
                stadium.scrimmageLine = z;
                stadium.checkScrimmageLine();
                if (stadium.isBeyongTargetLine(z)) {
                    stadium.completeCurrentDown(stadium.scrimmageLine);
                    owner.firstDownCount++;
                } else {
                    nextDown(stadium);
                }
                break;
            case MessageType.MSG_BALL_OFF_GROUND:
            case MessageType.MSG_BALL_OUT_BOUNDRY:
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_MISS);
                nextDown(stadium);
                break;
            case MessageType.MSG_GOAL:
                GlobalTeamState.addScore(owner, 3);
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_GOOD_KICK);
                GlobalTeamState.kickOff(owner);
                break;
            case MessageType.MSG_NO_GOAL:
                // A missed field goal gives the ball away where the kick was snapped.
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_FAILED_KICK);
                stadium.turnover();
                stadium.setTargetLine();
                break;
            default:
                return;
        }
        GlobalTeamState.endPlay(owner);
    }

    /// <summary>
    /// After the fourth down the ball goes to the other team where it lies.
    /// </summary>
    private void nextDown(Stadium stadium) {
        if (stadium.downCount < 4) {
            stadium.downCount++;
        } else {
            MonoInstance<ToolTips>.instance.showTip(TipType.IMG_TURNOVER);
            stadium.turnover();
            stadium.setTargetLine();
        }
    }
}
