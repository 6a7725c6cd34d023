using UnityEngine;

/// <summary>
/// Global team state, run beside the current one (Team.Awake). It reacts to nothing itself, since it
/// also runs in the tutorial, which drives the match by hand; it holds the end-of-play rules that
/// the team states share.
/// </summary>
public class GlobalTeamState : State<Team> {
    private static GlobalTeamState instance;
    private GlobalTeamState() {}
    public static GlobalTeamState getInstance() {
        if (instance == null) {
            instance = new GlobalTeamState();
        }
        return instance;
    }
    public override void enter(Team owner) {
    }
    public override void exit(Team owner) {
    }
    public override void update(Team owner, float deltaTime) {
    }
    public override void onMessage(Team owner, Telegram telegram) {
    }

    /// <summary>
    /// Points go to the team in control; onScore must see the scores before they change.
    /// </summary>
    public static void addScore(Team owner, int score) {
        owner.stadium.onScore();
        owner.score += score;
        UIHeadVS.instance.updateScore(owner.isUserTeam, score);
    }

    /// <summary>
    /// Six points, then the extra point 3 yards out from the goal line.
    /// </summary>
    public static void touchDown(Team owner) {
        addScore(owner, 6);
        owner.goalCount++;
        MonoInstance<ToolTips>.instance.showTip(TipType.IMG_TOUCH_DOWN);
        owner.stadium.gameStep = GameStep.EXTRA_POINT;
        owner.stadium.scrimmageLine = owner.getExtraPointScrimmageLine();
        owner.stadium.setTargetLine();
        owner.stadium.downCount = 1;
    }

    /// <summary>
    /// After a score the scorer kicks off, so the other team is in control (it returns the kick).
    /// </summary>
    public static void kickOff(Team owner) {
        owner.stadium.turnover();
        owner.stadium.gameStep = GameStep.KICK_OFF;
    }

    /// <summary>
    /// A return ends: 1st down where it stopped, or at the start line for a touchback behind the
    /// team's own goal line.
    /// </summary>
    public static void newSeries(Team owner, float z) {
        owner.stadium.scrimmageLine = z;
        if (owner.isBeyongOwnGoalLine(z)) {
            owner.stadium.setCurrentStartScrimmageLine();
        }
        owner.stadium.checkScrimmageLine();
        owner.stadium.setTargetLine();
        owner.stadium.downCount = 1;
        owner.stadium.gameStep = GameStep.NORMAL;
    }

    /// <summary>
    /// Both teams wait idle until the next snap, so later end-of-play messages are not counted twice.
    /// </summary>
    public static void endPlay(Team owner) {
        owner.stateMachine.changeState(TeamIdleState.getInstance());
        owner.opponent.stateMachine.changeState(TeamIdleState.getInstance());
    }

    /// <summary>
    /// After a catch the side with the ball blocks (MSG_TEAM_GO_RESIST) and the other chases it
    /// (MSG_TEAM_GO_TACKLE).
    /// </summary>
    public static void sendToPlayers(Team owner, MessageType type) {
        foreach (Player player in owner.players) {
            MessageDispatcher.sendMessage(null, player, type);
        }
    }
}
