/*
 * Praise step after a caught pass: it sets the info text, slides it in when the UI change ends,
 * and on a tap starts the kick lesson.
 */
using UnityEngine;

public class TutorialPassGreatState : State<Tutorial> {
    private static TutorialPassGreatState instance;

    private string strInfo = "Great arm! Tap to continue.";

    private TutorialPassGreatState() {}  
    public static TutorialPassGreatState getInstance() {
        if (instance == null) {
            instance = new TutorialPassGreatState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {

        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            owner.animation.Play(owner.strInfoAnimIn);
        }
    }

    public override void update(Tutorial owner, float deltaTime) {
        // A tap counts only when no animation is playing and the press is inside the owner's input
        // rect; the offensive type becomes FIELD_GOAL before the fade begins.
        if (!owner.animation.isPlaying && Input.GetMouseButtonDown(0) && owner.isInInputRect()) {
            owner.stateMachine.changeState(TutorialKickState.getInstance());

            Stadium.getInstance().offensiveType = OffensiveType.FIELD_GOAL;

            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);

            owner.animation.Play(owner.strInfoAnimOut);
        }
    }
}
