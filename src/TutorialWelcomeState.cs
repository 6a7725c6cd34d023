/*
 * Opening lesson: it sets the welcome text, hides the operation display, slides the text in when
 * the UI change ends, and on a tap fades the UI and moves to TutorialSnapState.
 */
using UnityEngine;

public class TutorialWelcomeState : State<Tutorial> {
    private static TutorialWelcomeState instance;

    private string strInfo = "Welcome to Fanatical Football! \nThis is an exciting Six-man football. \nTap to continue.";

    private TutorialWelcomeState() {}  
    public static TutorialWelcomeState getInstance() {
        if (instance == null) {
            instance = new TutorialWelcomeState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;

        owner.isShowOperation = false;
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            owner.animation.Play(owner.strInfoAnimIn);
        }
    }

    public override void update(Tutorial owner, float deltaTime) {
        // Taps are ignored while any animation plays, including the slide-in, and count only
        // inside the owner's input rect.
        if (!owner.animation.isPlaying && Input.GetMouseButtonDown(0) && owner.isInInputRect()) {
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);
            owner.animation.Play(owner.strInfoAnimOut);

            owner.stateMachine.changeState(TutorialSnapState.getInstance());
        }
    }
}
