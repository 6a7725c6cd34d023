using UnityEngine;

/// <summary>
/// Kick-off, team not in control (the kicking side). Its kicker and tackles cover the kick by
/// their own roles, and the returning team settles the play.
/// </summary>
public class TeamKickOffState : State<Team> {
    private static TeamKickOffState instance;
    private TeamKickOffState() {}
    public static TeamKickOffState getInstance() {
        if (instance == null) {
            instance = new TeamKickOffState();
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
    }
}
