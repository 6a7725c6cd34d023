using UnityEngine;

/// <summary>
/// Kick-off, team in control (the returning side). The return is measured from the catch and ends
/// in a touchdown or the team's first down where the runner stopped; a kick that is never caught
/// gives the first down at the team's start line.
/// </summary>
public class TeamReturnState : State<Team> {
    private static TeamReturnState instance;
    private TeamReturnState() {}
    public static TeamReturnState getInstance() {
        if (instance == null) {
            instance = new TeamReturnState();
        }
        return instance;
    }
    public override void enter(Team owner) {
        owner.canPass = false;
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }

    /// <summary>
    /// MSG_NO_GOAL stands for the ball landing when the last play before the kick-off was a kick.
    /// </summary>
    public override void onMessage(Team owner, Telegram telegram) {
        switch (telegram.message) {
            case MessageType.MSG_RECEIVED_BALL:
                owner.downStartMeterLine = telegram.sender.transform.position.z;
                return;
            case MessageType.MSG_TOUCH_DOWN:
                owner.stadium.calculateYard(telegram.sender.transform.position.z);
                GlobalTeamState.touchDown(owner);
                break;
            case MessageType.MSG_TACKLED:
            case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
                float z = telegram.sender.transform.position.z;
                owner.stadium.calculateYard(z);
                MonoInstance<ToolTips>.instance.showTip(TipType.TOP_END_DOWN_YARD);
                GlobalTeamState.newSeries(owner, z);
                break;
            case MessageType.MSG_BALL_OFF_GROUND:
            case MessageType.MSG_BALL_OUT_BOUNDRY:
            case MessageType.MSG_NO_GOAL:
                GlobalTeamState.newSeries(owner, owner.getStartScrimmageLine());
                break;
            default:
                return;
        }
        GlobalTeamState.endPlay(owner);
    }
}
