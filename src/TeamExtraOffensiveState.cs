/*
 * Settles the extra-point try from end-of-play messages. A catch by its own side keeps the try
 * going, and any message not listed leaves it alone. Every other listed outcome drops to the
 * shared tail: kickOff hands control to the other team and sets the KICK_OFF step, then endPlay
 * puts both teams in the idle state.
 */
using UnityEngine;

/// <summary>
/// Extra point, team in control: a good kick scores 1, a run or pass into the end zone 2. Any
/// other end, a catch by the defence included, scores nothing; then the team kicks off.
/// </summary>
public class TeamExtraOffensiveState : State<Team> {
    private static TeamExtraOffensiveState instance;
    private TeamExtraOffensiveState() {}
    public static TeamExtraOffensiveState getInstance() {
        if (instance == null) {
            instance = new TeamExtraOffensiveState();
        }
        return instance;
    }
    public override void enter(Team owner) {
        // Passing is allowed only when the try was called as a pass play.
        owner.canPass = owner.stadium.offensiveType == OffensiveType.PASS;
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }
    public override void onMessage(Team owner, Telegram telegram) {
        switch (telegram.message) {
            case MessageType.MSG_RECEIVED_BALL:
                // A catch by its own side only stops further passes and turns its players into
                // blockers. The early return skips the tail, so the runner can still reach the end
                // zone for 2 points.
                if (owner.isPlayerInTeam(telegram.sender)) {
                    owner.canPass = false;
                    GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_RESIST);
                    return;
                }
                // A catch by the defence shows the miss tip and falls through, so the try ends
                // with no score.
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_MISS);
                break;
            case MessageType.MSG_GOAL:
                // addScore calls stadium.onScore before it adds the point.
                GlobalTeamState.addScore(owner, 1);
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_ITS_GOOD);
                break;
            case MessageType.MSG_TOUCH_DOWN:
                GlobalTeamState.addScore(owner, 2);
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_ITS_GOOD);
                break;
            case MessageType.MSG_NO_GOAL:
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_FAILED_KICK);
                break;
            case MessageType.MSG_TACKLED:
            case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
            case MessageType.MSG_BALL_OFF_GROUND:
            case MessageType.MSG_BALL_OUT_BOUNDRY:
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_MISS);
                break;
            default:
                // Unlisted messages return before the tail, so they neither end the try nor change
                // control.
                return;
        }
        GlobalTeamState.kickOff(owner);
        GlobalTeamState.endPlay(owner);
    }
}
