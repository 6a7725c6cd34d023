/*
 * Teaches the juke move. Entering clears the action flag, restarts a one-second regulator, plays
 * the juke hint animation, leaves only the two juke buttons enabled and slides in the info text.
 * Update waits for a click on either juke button, records the side on the owner and disables both
 * buttons. Once the regulator is ready it hands over to TutorialActionSpeedUpState. Exit stops the
 * hint and hides the juke buttons.
 */
using UnityEngine;

public class TutorialActionJukeState : State<Tutorial> {
    private static TutorialActionJukeState instance;

    private string strInfo = "Touch the juke icon to \ncomplete a feint.";

    private TutorialActionJukeState() {}  
    public static TutorialActionJukeState getInstance() {
        if (instance == null) {
            instance = new TutorialActionJukeState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.isActionOver = false;

        // reset time
        owner.timeRegulator.setTimePeriod(1.0f);
        owner.timeRegulator.reset();

        owner.animation.Play(owner.strAnimJuke);

        // guibutton state
        UIPlaying.setButtonState(owner.btJukeLeft, true);
        UIPlaying.setButtonState(owner.btJukeRight, true);

        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);

        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, false);

        // gui info texture
        owner.txtInfo.setText(strInfo);
        owner.animation.Play(owner.strInfoAnimIn);
    }
    public override void exit(Tutorial owner) {
        owner.animation.Stop(owner.strAnimJuke);

        // Zero scale hides both juke buttons, and the 0.5 grey at half alpha dims their textures
        // as the step is left.
        owner.btJukeLeft.transform.localScale = Vector3.zero;
        owner.btJukeRight.transform.localScale = Vector3.zero;
        owner.btJukeLeft.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        owner.btJukeRight.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
    }

    public override void update(Tutorial owner, float deltaTime) {
        if (!owner.isActionOver) {
            // Each click flag is consumed so it cannot fire again; the right button is checked
            // first, and if both were clicked in one frame both isJukeRight and isJukeLeft end up
            // true.
            if (owner.btJukeRight.isClick) {
                owner.btJukeRight.isClick = false;
                owner.isActionOver = true;
                owner.isJukeRight = true;

                owner.btJukeLeft.setState(ButtonState.Disable);
                owner.btJukeRight.setState(ButtonState.Disable);

                owner.animation.Play(owner.strInfoAnimOut);
            }
            if (owner.btJukeLeft.isClick) {
                owner.btJukeLeft.isClick = false;
                owner.isActionOver = true;
                owner.isJukeLeft = true;

                owner.btJukeLeft.setState(ButtonState.Disable);
                owner.btJukeRight.setState(ButtonState.Disable);

                owner.animation.Play(owner.strInfoAnimOut);
            }
        }
        else {
            // Because of the if/else, the regulator is polled only on frames after the action is
            // over, and the move to the next step waits until it reports ready.
            if (owner.timeRegulator.isReady(deltaTime)) {
                owner.stateMachine.changeState( TutorialActionSpeedUpState.getInstance() );
            }
        }
    }
}
