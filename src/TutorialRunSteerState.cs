/*
 * Teaches steering by tilt. Entering shows the phone model with its left/right tilt animation and
 * restarts a half-second regulator. Once both sides were tilted and the regulator is ready, update
 * moves to TutorialActionState, starts a fade and slides the info out.
 */
using UnityEngine;

public class TutorialRunSteerState : State<Tutorial> {
    private static TutorialRunSteerState instance;

    private TutorialRunSteerState() {}  
    public static TutorialRunSteerState getInstance() {
        if (instance == null) {
            instance = new TutorialRunSteerState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.timeRegulator.setTimePeriod(0.5f);
        owner.timeRegulator.reset();

        owner.ojPhone.SetActiveRecursively(true);
        owner.animation.Play(owner.strAnimTiltLeftRight);
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        // Flags are tested before this frame's input, and the regulator is polled only once both
        // are set; nothing in this state clears them.
        if (owner.isTiltLeft && owner.isTiltRight && owner.timeRegulator.isReady(deltaTime)) {
            // 更新状态
            owner.stateMachine.changeState(TutorialActionState.getInstance());

            // 更新状态
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);

            // 更新动画
            owner.animation.Play(owner.strInfoAnimOut);
        }

        // 输入检测 进入下一指导
        if (Application.platform == RuntimePlatform.Android) {
            // Android reads acceleration.y with -0.15 and 0.15 as the left and right thresholds,
            // so -0.2 marks left and 0.1 marks nothing; other platforms use the A and D keys.
            if ( Input.acceleration.y < -0.15f ) {
                owner.isTiltLeft = true;
            }
            if ( Input.acceleration.y >  0.15f ) {
                owner.isTiltRight = true;
            }
        }
        else {
            if (Input.GetKeyDown(KeyCode.A)) {
                owner.isTiltLeft = true;
            }
            if (Input.GetKeyDown(KeyCode.D)) {
                owner.isTiltRight = true;
            }
        }
    }
}
