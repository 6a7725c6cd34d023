/*
 * Teaches the sprint button. Entering enables only the speed-up button, restarts a one-second
 * regulator and shows the hint and info text. Update notes when the button reaches the Actived
 * state, then marks the action over and disables the button once the regulator is ready. On the
 * following frame it switches to TutorialPassState, sets the offensive type to PASS, starts a fade
 * and slides the info out.
 */
using UnityEngine;

public class TutorialActionSpeedUpState : State<Tutorial> {
    private static TutorialActionSpeedUpState instance;

    private string strInfo = "Touch the sprint icon to \nenable a short burst.";

    private TutorialActionSpeedUpState() {}  
    public static TutorialActionSpeedUpState getInstance() {
        if (instance == null) {
            instance = new TutorialActionSpeedUpState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.isActionOver = false;

        // reset time
        owner.timeRegulator.setTimePeriod(1.0f);
        owner.timeRegulator.reset();

        owner.animation.Play(owner.strAnimSpeedUp);

        // guibutton state
        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);

        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);

        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, true);

        // gui info texture
        owner.txtInfo.setText(strInfo);
        owner.animation.Play(owner.strInfoAnimIn);
    }
    public override void exit(Tutorial owner) {
        owner.animation.Stop(owner.strAnimSpeedUp);

        // Hide and dim the sprint button as the step is left, as the other action steps do with
        // theirs.
        owner.btSpeedUp.transform.localScale = Vector3.zero;
        owner.btSpeedUp.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
    }

    public override void update(Tutorial owner, float deltaTime) {
        if (!owner.isActionOver) {
            // 只能点一个按键 且当 加速结果完成 才会有下一状态的指导
            if (owner.isSpeedUp && owner.timeRegulator.isReady(deltaTime)) {
                owner.isActionOver = true;
                owner.isSpeedUp = false;

                owner.btSpeedUp.setState(ButtonState.Normal);
                owner.btSpeedUp.setState(ButtonState.Disable);
            }
            // This check runs after the one above, so the regulator is first polled on the frame
            // after the button is seen as Actived.
            if(owner.btSpeedUp.state == ButtonState.Actived) {
                owner.isSpeedUp = true;
            }
        }
        else {
            // Runs once, on the frame after the action ends, since the state change below leaves
            // this state.
            owner.btSpeedUp.setState(ButtonState.Disable);

            // 下一指导
            owner.stateMachine.changeState(TutorialPassState.getInstance());

            // 游戏进行攻守方式改变为传球
            Stadium.getInstance().offensiveType = OffensiveType.PASS;

            // 改变状态
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);

            // 更新动画
            owner.animation.Play(owner.strInfoAnimOut);
        }
    }
}
