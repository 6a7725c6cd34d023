using UnityEngine;

/// <summary>
/// Normal down, team not in control. After the other team's catch its players chase the ball;
/// a catch of its own is an interception, and the ball changes hands at once.
/// </summary>
public class TeamDefensiveState : State<Team> {
    private static TeamDefensiveState instance;
    private TeamDefensiveState() {}
    public static TeamDefensiveState getInstance() {
        if (instance == null) {
            instance = new TeamDefensiveState();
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
    /// The interception switches possession before the catcher takes his new role, so he runs as
    /// the offence; startGame then picks the interception states for both teams.
    /// </summary>
    public override void onMessage(Team owner, Telegram telegram) {
        if (telegram.message == MessageType.MSG_RECEIVED_BALL) {
            if (owner.isPlayerInTeam(telegram.sender)) {
                MonoInstance<ToolTips>.instance.showTip(TipType.IMG_INTERCEPTION);
                owner.stadium.gameStep = GameStep.INTERCEPTION;
                owner.stadium.turnover();
                owner.startGame();
                owner.opponent.startGame();
            } else {
                GlobalTeamState.sendToPlayers(owner, MessageType.MSG_TEAM_GO_TACKLE);
            }
        }
    }
}
