using UnityEngine;

/// <summary>
/// Extra point, team not in control: after the other team's catch its players chase the ball. Its
/// own catch ends the try, which the team in control settles.
/// </summary>
public class TeamExtraDefensiveState : State<Team> {
    private static TeamExtraDefensiveState instance;
    private TeamExtraDefensiveState() {}
    public static TeamExtraDefensiveState getInstance() {
        if (instance == null) {
            instance = new TeamExtraDefensiveState();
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
    public override void onMessage(Team owner, Telegram telegram) {
        if (telegram.message == MessageType.MSG_RECEIVED_BALL && !owner.isPlayerInTeam(telegram.sender)) {
            GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_TACKLE);
        }
    }
}
