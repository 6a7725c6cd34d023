/// <summary>
/// Steering lesson entered after the snapped ball is received. Entering sets the steering text,
/// turns on the operation display and disables every action button. Midway through the UI change it
/// hides all red players and every blue player except the user. When the change ends it slides the
/// info in. Update moves on to TutorialRunSteerState once that animation finishes.
/// </summary>
public class TutorialRunState : State<Tutorial> {
    private static TutorialRunState instance;

    private string strInfo = "Tilt device left/right to steer.";
    /// <summary>
    /// Set by the MSG_UI_CHANGE_EXIT telegram and cleared on enter; the single shared instance
    /// keeps it between frames.
    /// </summary>
    private bool isFadeDone = false;

    private TutorialRunState() {}  
    public static TutorialRunState getInstance() {
        if (instance == null) {
            instance = new TutorialRunState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;
        owner.isShowOperation = true;
        isFadeDone = false;

        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);
        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);
        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, false);
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            isFadeDone = true;
            owner.animation.Play(owner.strInfoAnimIn);
        }
        else if (telegram.message == MessageType.MSG_UI_CHANGE_HALF) {
            // 指导1的时候 只需要让Tutorial的Player跑就可以了
            foreach (Player player in Stadium.getInstance().redTeam.players) {
                player.hidePlayer();
            }
            foreach (Player player in Stadium.getInstance().blueTeam.players) {
                // There is no break, so every non-user blue player is hidden; if no index matches,
                // playerUser keeps the value the snap step assigned.
                if (player.indexInTeam == Stadium.getInstance().blueTeam.formation.userIndex) {
                    owner.playerUser = player;
                }
                else {
                    player.hidePlayer();
                }
            }
            // Only the user is switched to the USER role; the hidden players keep theirs.
            owner.playerUser.changeRole(RoleType.USER);
        }
    }

    public override void update(Tutorial owner, float deltaTime) {
        // Once the UI fade has ended, the step moves on as soon as no animation is playing.
        if (isFadeDone && !owner.animation.isPlaying) {
            owner.stateMachine.changeState(TutorialRunSteerState.getInstance());
        }
    }
}
