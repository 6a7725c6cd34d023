/// <summary>
/// Waiting step between steering and the action lessons: it does nothing per frame and moves on
/// only when it receives MSG_UI_CHANGE_EXIT.
/// </summary>
public class TutorialActionState : State<Tutorial> {
    private static TutorialActionState instance;

    private TutorialActionState() {}  
    public static TutorialActionState getInstance() {
        if (instance == null) {
            instance = new TutorialActionState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
        // Only the end of the UI change starts the spin lesson; every other telegram is ignored.
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            // 进入状态
            owner.stateMachine.changeState(TutorialActionSpinState.getInstance());
        }
    }

    public override void update(Tutorial owner, float deltaTime) {}

}
