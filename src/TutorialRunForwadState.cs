/*
 * Teaches tilting forward and back. Entering shows the phone model with its tilt animation and
 * restarts a half-second regulator. Update moves to TutorialRunSteerState once both tilt flags are
 * set and the regulator is ready.
 */
using UnityEngine;

public class TutorialRunForwadState : State<Tutorial> {
    private static TutorialRunForwadState instance;

    private TutorialRunForwadState() {}  
    public static TutorialRunForwadState getInstance() {
        if (instance == null) {
            instance = new TutorialRunForwadState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.timeRegulator.setTimePeriod(0.5f);
        owner.timeRegulator.reset();

        owner.ojPhone.SetActiveRecursively(true);
        owner.animation.Play(owner.strAnimTiltForwardBack);
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
    }

    public override void update(Tutorial owner, float deltaTime) {
        // Flags are tested before this frame's input is read, so a tilt first counts on the next
        // frame; && keeps the regulator unpolled until both flags are set.
        if (owner.isTiltForwad && owner.isTiltBack && owner.timeRegulator.isReady(deltaTime)) {
            owner.stateMachine.changeState(TutorialRunSteerState.getInstance());
        }

        // 输入检测 进入下一指导
        if (Application.platform == RuntimePlatform.Android) {
            // On Android, |acceleration.x| below 0.4 counts as forward and above 0.6 as back, so a
            // reading of 0.5 sets neither; other platforms use the W and S keys.
            if (Mathf.Abs( Input.acceleration.x ) < 0.4f) {
                owner.isTiltForwad = true;
            }
            if (Mathf.Abs( Input.acceleration.x ) > 0.6f) {
                owner.isTiltBack = true;
            }
        }
        else {
            if (Input.GetKeyDown(KeyCode.W)) {
                owner.isTiltForwad = true;
            }
            if (Input.GetKeyDown(KeyCode.S)) {
                owner.isTiltBack = true;
            }
        }
    }
}
