/*
 * Teaches the spin move, the first of the action steps. Entering clears the action flag, restarts
 * a one-second regulator, plays the spin hint animation, leaves only the two spin buttons enabled
 * and shows the info text. Update waits for a click on either spin button, records the side and
 * disables both buttons. Once the regulator is ready it moves to TutorialActionJukeState. Exit
 * stops the hint and hides the spin buttons.
 */
using UnityEngine;

public class TutorialActionSpinState : State<Tutorial> {
    private static TutorialActionSpinState instance;

    private string strInfo = "Touch the spin icon to \nperform an evasive spinning move.";

    private TutorialActionSpinState() {}  
    public static TutorialActionSpinState getInstance() {
        if (instance == null) {
            instance = new TutorialActionSpinState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.isActionOver = false;

        // reset time
        owner.timeRegulator.setTimePeriod(1.0f);
        owner.timeRegulator.reset();

        owner.animation.Play(owner.strAnimSpin);

        // guibutton state
        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);

        UIPlaying.setButtonState(owner.btSpinLeft, true);
        UIPlaying.setButtonState(owner.btSpinRight, true);

        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, false);

        // gui info texture
        owner.txtInfo.setText(strInfo);
        owner.animation.Play(owner.strInfoAnimIn);
    }
    public override void exit(Tutorial owner) {
        owner.animation.Stop(owner.strAnimSpin);

        // Zero scale hides the spin buttons and the half-alpha grey dims them before the juke step
        // enables its own.
        owner.btSpinLeft.transform.localScale = Vector3.zero;
        owner.btSpinRight.transform.localScale = Vector3.zero;
        owner.btSpinLeft.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        owner.btSpinRight.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
    }

    public override void update(Tutorial owner, float deltaTime) {
        if (!owner.isActionOver) {
            // Left is checked before right; each consumes its click flag, so clicks on both sides
            // in one frame set both isSpinLeft and isSpinRight.
            if (owner.btSpinLeft.isClick) {
                owner.btSpinLeft.isClick = false;
                owner.isActionOver = true;
                owner.isSpinLeft = true;

                owner.btSpinLeft.setState(ButtonState.Disable);
                owner.btSpinRight.setState(ButtonState.Disable);

                owner.animation.Play(owner.strInfoAnimOut);
            }
            if (owner.btSpinRight.isClick) {
                owner.btSpinRight.isClick = false;
                owner.isActionOver = true;
                owner.isSpinRight = true;

                owner.btSpinLeft.setState(ButtonState.Disable);
                owner.btSpinRight.setState(ButtonState.Disable);

                owner.animation.Play(owner.strInfoAnimOut);
            }
        }
        else {
            // Reached only once isActionOver is set, so the regulator is polled only after a spin
            // button was clicked.
            if (owner.timeRegulator.isReady(deltaTime)) {
                owner.stateMachine.changeState( TutorialActionJukeState.getInstance() );
            }
        }
    }
}
