/// <summary>
/// Field-goal lesson. Midway through the UI change it resets the ball, shows and re-enables both
/// teams, and sets up an extra-point snap. At the end of the change it blends in the info and flick
/// hints and shows the finger. Update waits for an upward flick and then snaps the ball to all
/// players. A MSG_GOAL telegram moves to TutorialKickGoodState and stops camera updates.
/// </summary>
public class TutorialKickState : State<Tutorial> {
    private static TutorialKickState instance;

    private string strInfo = "Kick the ball between the uprights. \nFlick the ball to kick.";

    private TutorialKickState() {}  
    public static TutorialKickState getInstance() {
        if (instance == null) {
            instance = new TutorialKickState();
        }
        return instance;
    }
    public override void enter(Tutorial owner) {
        owner.strInfo = strInfo;

        owner.isActionOver = false;

        owner.isShowOperation = false;
    }
    public override void exit(Tutorial owner) {
    }
    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT) {
            // Enabling both animation states with weight 0.5 blends the info slide-in and the
            // flick hint together instead of playing one after the other.
            owner.animation[owner.strInfoAnimIn].enabled = true;
            owner.animation[owner.strInfoAnimIn].weight = 0.5f;

            owner.animation[owner.strAnimFlick].enabled = true;
            owner.animation[owner.strAnimFlick].weight = 0.5f;

            owner.ojFinger.active = true;
        }
        else if (telegram.message == MessageType.MSG_UI_CHANGE_HALF) {
            // TutorialPassState turned player updates off when the pass was caught, so they are
            // enabled again here before formations are set.
            MonoInstance<BallState>.instance.reset();
            Stadium.getInstance().redTeam.showPlayers();
            Stadium.getInstance().blueTeam.showPlayers();
            Stadium.getInstance().blueTeam.enablePlayersUpdate();
            Stadium.getInstance().redTeam.enablePlayersUpdate();
            

            // The blue team's extra-point line becomes the scrimmage line, with gameStep and
            // offensive type set for a field-goal try.
            Stadium.getInstance().scrimmageLine = Stadium.getInstance().blueTeam.getExtraPointScrimmageLine();
            Stadium.getInstance().gameStep = GameStep.EXTRA_POINT;
            Stadium.getInstance().offensiveType = OffensiveType.FIELD_GOAL;

            MonoInstance<CameraController>.instance.reset();
            Stadium.getInstance().redTeam.setFormation();
            Stadium.getInstance().blueTeam.setFormation();
            Stadium.getInstance().redTeam.snapPrepare();
            Stadium.getInstance().blueTeam.snapPrepare();
        }
        else if (telegram.message == MessageType.MSG_GOAL) {
            owner.stateMachine.changeState(TutorialKickGoodState.getInstance());
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.NULL);
            MonoInstance<CameraController>.instance.isUpdate = false;
            
        }
    }

    public override void update(Tutorial owner, float deltaTime) {
        // Gestures are read only after the info slide-in finishes and until one kick is made; the
        // gesture object belongs to StadiumSnapState's instance.
        if (!owner.animation.IsPlaying( owner.strInfoAnimIn ) && !owner.isActionOver) {
            StadiumSnapState.getInstance().gesture.updateInput();
            if (StadiumSnapState.getInstance().gesture.isType(GestureType.UP)) {
                owner.animation.Play(owner.strInfoAnimOut);
                owner.ojFinger.active = false;
                owner.isActionOver = true;

                // The same snap broadcast the snap lesson uses, sent with no sender.
                MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_SNAP);
            }
        }
	}
}
