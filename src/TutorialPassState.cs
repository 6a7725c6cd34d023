/*
 * Passing lesson, driven by telegrams. Midway through the UI change it turns on blue passing,
 * picks a red man-marker and a blue receiver, and places the user at the origin with the ball, the
 * receiver ahead and the marker behind. When the change ends it freezes both players and shows the
 * flick hints. MSG_PASS_BALL releases them and makes the receiver RECEIVE. MSG_RECEIVED_BALL moves
 * to TutorialPassGreatState and stops player updates.
 */
using UnityEngine;

public class TutorialPassState : State<Tutorial> {
    private static TutorialPassState instance;

    private string strInfo = "Pass the ball to the receiver. \nFlick the ball to throw. \nAll six players are eligible to \nbe receivers in six-man football.";

    private TutorialPassState() {}  
    public static TutorialPassState getInstance() {
        if (instance == null) {
            instance = new TutorialPassState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;

        // guibutton state
        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);

        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);

        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, false);
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram) {

        // Blend the info slide-in with the flick hint, then freeze receiver and marker by pausing
        // their animations, switching them off and zeroing velocity until the pass is thrown.
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            owner.animation[owner.strInfoAnimIn].enabled = true;
            owner.animation[owner.strInfoAnimIn].weight = 0.5f;

            owner.animation[owner.strAnimFlick].enabled = true;
            owner.animation[owner.strAnimFlick].weight = 0.5f;

            owner.ojFinger.active = true;

            owner.playerReciver.animationCtrl.pauseAnim();
            owner.playerManMark.animationCtrl.pauseAnim();

            owner.playerReciver.enabled = false;
            owner.playerReciver.setMoveVelocity(0);

            owner.playerManMark.enabled = false;
            owner.playerManMark.setMoveVelocity(0);
        }
        else if (telegram.message == MessageType.MSG_UI_CHANGE_HALF) {
            // team车检出pass状态
            Stadium.getInstance().blueTeam.canPass = true;
            // The first red player whose originType is MAN_MARK becomes the marker; failing that,
            // red player 0 is given that role.
            foreach(Player player in Stadium.getInstance().redTeam.players) {
                if (player.originType == RoleType.MAN_MARK) {
                    owner.playerManMark = player;
                    break;
                }
            }
            if (owner.playerManMark == null) {
                owner.playerManMark = Stadium.getInstance().redTeam.players[0];
                owner.playerManMark.initRole(RoleType.MAN_MARK);
            }
            owner.playerManMark.showPlayer();

            foreach(Player player in Stadium.getInstance().blueTeam.players){
                if (player.originType == RoleType.RUN_POSITION) {
                    owner.playerReciver = player;
                    break;
                }
            }
            // The fallback receiver is blue player 0, or player 1 when player 0 is the user, so
            // the fallback never picks the user.
            if (owner.playerReciver == null) {
                owner.playerReciver = Stadium.getInstance().blueTeam.players[0];
                if (owner.playerReciver == owner.playerUser) {
                    owner.playerReciver = Stadium.getInstance().blueTeam.players[1];
                }
                owner.playerReciver.initRole(RoleType.RUN_POSITION);
            }
            owner.playerReciver.showPlayer();
            // The user holds the ball at the world origin with identity rotation, facing +Z with
            // right along +X, which fixes the positions below.
            owner.playerUser.setAsBallHolder();

            owner.playerUser.transform.position = Vector3.zero;
            owner.playerUser.transform.rotation = Quaternion.identity;

            MonoInstance<CameraController>.instance.changeTarget(owner.playerUser);
            MonoInstance<CameraController>.instance.forceToTargePlayer();

            owner.playerUser.changeRole(RoleType.USER);

            // Receiver and marker target each other; both animations are reset before the receiver
            // blends into a slow run and the marker into a run.
            owner.playerReciver.target = owner.playerManMark;
            owner.playerManMark.target = owner.playerReciver;

            owner.playerReciver.animationCtrl.reset();
            owner.playerManMark.animationCtrl.reset();

            owner.playerReciver.animationCtrl.blendSlowRun();
            owner.playerManMark.animationCtrl.blendRun();

            // With the user at the origin, the receiver starts at (0, 0, 10) facing the user's
            // left, which is -X.
            owner.playerReciver.transform.position = owner.playerUser.transform.position + owner.playerUser.transform.forward * 10;
            owner.playerReciver.transform.rotation = Quaternion.LookRotation( -owner.playerUser.transform.right);

            owner.playerManMark.transform.position += owner.playerReciver.transform.forward * 4;
            // This assignment puts the marker six units behind the receiver: (0, 0, 10) minus (-1,
            // 0, 0) times 6 gives (6, 0, 10).
            owner.playerManMark.transform.position = owner.playerReciver.transform.position - owner.playerReciver.transform.forward * 6;

            owner.playerReciver.direction =  MathHelper.vector3To2(owner.playerReciver.transform.forward);
            owner.playerReciver.speed = owner.playerReciver.maxSpeed;
        }
        else if(telegram.message == MessageType.MSG_PASS_BALL) {
            owner.animation.Play(owner.strInfoAnimOut);
            owner.ojFinger.active = false;

            // The throw releases the frozen players, and blue passing is switched off again after
            // the receiver takes the RECEIVE role.
            owner.playerReciver.animationCtrl.resumeAnim();
            owner.playerManMark.animationCtrl.resumeAnim();

            owner.playerReciver.enabled = true;
            owner.playerManMark.enabled = true;


            owner.playerReciver.changeRole(RoleType.RECEIVE);
            Stadium.getInstance().blueTeam.canPass = false;
        }
        else if(telegram.message == MessageType.MSG_RECEIVED_BALL) {
            // 改变状态
            owner.stateMachine.changeState(TutorialPassGreatState.getInstance());
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.NULL);

            // 踢球指导
            Stadium.getInstance().blueTeam.disablePlayersUpdate();
            // Freezing both teams keeps them still during the praise step; TutorialKickState
            // enables their updates again.
            Stadium.getInstance().redTeam.disablePlayersUpdate();
        }
    }

    public override void update(Tutorial owner, float deltaTime) {}

}
