using UnityEngine;

/// <summary>
/// Interception return, team not in control (the side that threw). Its players chase the runner.
/// </summary>
public class TeamInterceptionDefensiveState : State<Team> {
    private static TeamInterceptionDefensiveState instance;
    private TeamInterceptionDefensiveState() {}
    public static TeamInterceptionDefensiveState getInstance() {
        if (instance == null) {
            instance = new TeamInterceptionDefensiveState();
        }
        return instance;
    }
    public override void enter(Team owner) {
        owner.canPass = false;
        GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_TACKLE);
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }
    public override void onMessage(Team owner, Telegram telegram) {
    }
}
