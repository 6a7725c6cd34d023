/// <summary>
/// Single shared idle state for a Team: entering it switches the team's passing off, while exit and
/// update do nothing; TutorialPassState later turns canPass on directly.
/// </summary>
public class TeamIdleState : State<Team> {
    private static TeamIdleState instance;
    private TeamIdleState() {}  
    public static TeamIdleState getInstance() {
        if (instance == null) {
            instance = new TeamIdleState();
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
}
