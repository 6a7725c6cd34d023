using UnityEngine;

/// <summary>
/// Interception return, team in control (the intercepting side). Its players block for the
/// runner; the return ends in a touchdown or a new first down where the runner stopped.
/// </summary>
public class TeamInterceptionOffensiveState : State<Team> {
    private static TeamInterceptionOffensiveState instance;
    private TeamInterceptionOffensiveState() {}
    public static TeamInterceptionOffensiveState getInstance() {
        if (instance == null) {
            instance = new TeamInterceptionOffensiveState();
        }
        return instance;
    }
    public override void enter(Team owner) {
        owner.canPass = false;
        GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_RESIST);
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }

    /// <summary>
    /// The ball is held for the whole return, so only the runner's messages can end it.
    /// </summary>
    public override void onMessage(Team owner, Telegram telegram) {
        switch (telegram.message) {
            case MessageType.MSG_TOUCH_DOWN:
                GlobalTeamState.touchDown(owner);
                break;
            case MessageType.MSG_TACKLED:
            case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
                GlobalTeamState.newSeries(owner, telegram.sender.transform.position.z);
                break;
            default:
                return;
        }
        GlobalTeamState.endPlay(owner);
    }
}
