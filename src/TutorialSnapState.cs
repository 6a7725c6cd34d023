/*
 * First playable lesson. Midway through the UI change it creates both teams, sets up a normal
 * running play with formations and snap preparation, frames the field with a fixed camera and
 * finds the user player. After the info has slid in, a tap inside the input rect snaps the ball.
 * MSG_RB_RECEIVED_BALL then fades the UI and moves to TutorialRunState.
 */
using UnityEngine;

public class TutorialSnapState : State<Tutorial> {
    private static TutorialSnapState instance;

    private string strInfo = "Touch the screen to \nsnap the ball and start your play.";
    /// <summary>
    /// Allows a single snap per visit; enter clears it.
    /// </summary>
    public bool hasSnap;

    private TutorialSnapState() {}  
    public static TutorialSnapState getInstance() {
        if (instance == null) {
            instance = new TutorialSnapState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;
        hasSnap = false;
    }
    public override void exit(Tutorial owner) {

    }
    public override void onMessage(Tutorial owner, Telegram telegram) {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            owner.animation.Play(owner.strInfoAnimIn);
        }
        else if (telegram.message == MessageType.MSG_UI_CHANGE_HALF) {
            // 第一个状态是让玩家抢球,需要初始化球队信息
            Stadium.getInstance().createTeams();
            // The blue team is the controlled side, playing a normal down with the run offence.
            Stadium.getInstance().currentCtrlTeam = Stadium.getInstance().blueTeam;
            Stadium.getInstance().gameStep = GameStep.NORMAL;
            Stadium.getInstance().offensiveType = OffensiveType.RUN;
            MonoInstance<CameraController>.instance.reset();


            Stadium.getInstance().redTeam.setFormation();
            Stadium.getInstance().blueTeam.setFormation();
            Stadium.getInstance().redTeam.snapPrepare();
            Stadium.getInstance().blueTeam.snapPrepare();

            MonoInstance<CameraController>.instance.setState(CameraState.FULL_VIEW);
            // Full-view camera with the child camera 2 units up and 18 back in local space,
            // pitched 11 degrees about its X axis.
            MonoInstance<CameraController>.instance.childCamera.transform.localPosition = new Vector3(0, 2, -18);
            MonoInstance<CameraController>.instance.childCamera.transform.localEulerAngles = new Vector3(11, 0, 0);

            // find user player
            foreach (Player player in Stadium.getInstance().blueTeam.players) {
                // The user is the blue player whose indexInTeam matches the formation's userIndex;
                // if none matches, the owner field is left as it was and the skin is set only when
                // it is non-null.
                if (player.indexInTeam == Stadium.getInstance().blueTeam.formation.userIndex) {
                    owner.playerUser = player;
                    break;
                }
            }
            if (owner.playerUser != null) {
                owner.playerUser.setSkin(0);
            }

            
        }
        else if (telegram.message == MessageType.MSG_RB_RECEIVED_BALL) {
            // update gui
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);

            // chagne state
            owner.stateMachine.changeState(TutorialRunState.getInstance());
        }
    }

    public override void update(Tutorial owner, float deltaTime) {
        // A snap needs the info animation finished, a tap inside the owner's input rect and no
        // earlier snap in this visit; the flag blocks repeat snaps from later taps.
        if (!owner.animation.isPlaying && !hasSnap && Input.GetMouseButtonDown(0) && owner.isInInputRect()) {
            hasSnap = true;
            Debug.Log("Input.GetMouseButtonDown(0)");
            // 开球
            MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_SNAP);
            owner.animation.Play(owner.strInfoAnimOut);
            // Path lines held by PathLineFactory are cleared at the snap.
            MonoInstance<PathLineFactory>.instance.clear();
        }
    }
}
