/*
 * These states run the last part of the tutorial on the Tutorial owner, from the good-kick message
 * through a tackle lesson to teardown. Each text state puts its message in owner.strInfo on enter
 * and plays the info in-animation on MSG_UI_CHANGE_EXIT. Once that animation has stopped, a click
 * inside the input rect changes the state, starts a fade and plays the out-animation. The tackle
 * lesson builds a one-on-one on MSG_UI_CHANGE_HALF and freezes it at close range until TACKLE is
 * clicked. The teardown state either returns to the main menu or hands the stadium over to a real
 * match.
 */
using UnityEngine;

/// <summary>
/// Shows the good-kick message; a tap moves on to the no-punt notice.
/// </summary>
public class TutorialKickGoodState : State<Tutorial>
{
    #region Singleton  
    private TutorialKickGoodState()
    {
    }

    public static TutorialKickGoodState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialKickGoodState();
        }

        return instance;
    }

    private static TutorialKickGoodState instance;
    #endregion

    #region attributes
    private string strInfo = "Good kick! Tap to continue.";
    #endregion

    #region public 
    public override void enter(Tutorial owner)
    {
        // The text is only stored here; it appears when the in-animation plays on
        // MSG_UI_CHANGE_EXIT.
        owner.strInfo = strInfo;
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT)
        {
            owner.animation.Play(owner.strInfoAnimIn);
        }
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        // The click counts only after the in-animation has stopped, so a tap while the text slides
        // in is ignored.
        if (!owner.animation.isPlaying && Input.GetMouseButtonDown(0) && owner.isInInputRect())
        {
            // The state changes before the fade starts, so the MSG_UI_CHANGE_* messages that
            // follow reach the next state.
            owner.stateMachine.changeState(TutorialNoPuntState.getInstance());
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);
            owner.animation.Play(owner.strInfoAnimOut);
        }
    }
    #endregion    
}

/// <summary>
/// Shows the no-punt notice; a tap starts the tackle lesson.
/// </summary>
public class TutorialNoPuntState : State<Tutorial>
{

    #region Singleton  
    private TutorialNoPuntState()
    {
    }
    
    public static TutorialNoPuntState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialNoPuntState();
        }

        return instance;
    }

    private static TutorialNoPuntState instance;
    #endregion

    #region attributes
    private string strInfo = "Be prepared to kick a field \nor go for it on 4th down. \nThere's no punting \nin six-man football!";
    #endregion

    #region public 
    public override void enter(Tutorial owner)
    {
        owner.strInfo = strInfo;
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT)
        {
            owner.animation.Play(owner.strInfoAnimIn);
        }
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        if (!owner.animation.isPlaying && Input.GetMouseButtonDown(0) && owner.isInInputRect())
        {
            // isTackleTutorial is set on the owner before the first tackle state is entered.
            owner.isTackleTutorial = true;
            owner.stateMachine.changeState(TutorialTacklePrepareState.getInstance());
            MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);
            owner.animation.Play(owner.strInfoAnimOut);
        }
    }
    #endregion    
}

/// <summary>
/// The user walks toward the QB with every action button off. The lesson moves on once they are
/// close.
/// </summary>
public class TutorialTacklePrepareState : State<Tutorial>
{

    #region Singleton  
    private TutorialTacklePrepareState()
    {
    }

    public static TutorialTacklePrepareState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialTacklePrepareState();
        }

        return instance;
    }

    private static TutorialTacklePrepareState instance;
    #endregion

    #region attributes
    private string strInfo = "Hit the TACKLE icon to \ntackle the ball carrier when \nyou are on the defensive side.";
    #endregion

    #region public 
    public override void enter(Tutorial owner)
    {
        owner.strInfo = strInfo;
        // The controls stay shown, but all six action buttons are off, so the user can only move.
        owner.isShowOperation = true;
        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);
        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);
        UIPlaying.setButtonState(owner.btTackle, false);
        UIPlaying.setButtonState(owner.btSpeedUp, false);
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT)
        {
            owner.animation.Play(owner.strInfoAnimIn);
        }
        else if (telegram.message == MessageType.MSG_UI_CHANGE_HALF)
        {
            // On MSG_UI_CHANGE_HALF, halfway through the fade, the field is rebuilt for a
            // one-on-one. Both teams are hidden, then red's first player becomes the ball holder
            // on a NORMAL run play with red in control.
            Stadium.getInstance().redTeam.hidePlayers();
            Stadium.getInstance().blueTeam.hidePlayers();
            owner.playerQB = Stadium.getInstance().redTeam.players[0];
            MonoInstance<PathLineFactory>.instance.clear();
            Stadium.getInstance().gameStep = GameStep.NORMAL;
            Stadium.getInstance().offensiveType = OffensiveType.RUN;
            Stadium.getInstance().redTeam.isOffensive = true;
            Stadium.getInstance().blueTeam.isOffensive = false;
            Stadium.getInstance().currentCtrlTeam = Stadium.getInstance().redTeam;
            owner.playerQB.setAsBallHolder();

            // Only the user and the QB are reset and shown again; everyone else stays hidden.
            owner.playerUser.reset();
            owner.playerQB.reset();

            owner.playerUser.showPlayer();
            owner.playerQB.showPlayer();

            // The user stands at z = -20 with identity rotation, facing +z. The QB stands at z =
            // +20 turned toward -z. They start 40 m apart, face to face.
            owner.playerUser.transform.position = Vector3.back * 20;
            owner.playerUser.transform.rotation = Quaternion.identity;

            owner.playerQB.transform.position = Vector3.forward * 20;
            owner.playerQB.transform.rotation = Quaternion.LookRotation(Vector3.back);
            // Roles are given after placing, and the QB role is what TutorialTackleState later
            // casts to QBRole.
            owner.playerQB.initRole(RoleType.QB);
            owner.playerUser.initRole(RoleType.USER);
            MonoInstance<CameraController>.instance.setState(CameraState.FOLLOW_PLAYER);
            // The camera follows the user, and isUpdate is turned back on.
            MonoInstance<CameraController>.instance.changeTarget(owner.playerUser);
            MonoInstance<CameraController>.instance.isUpdate = true;
            // The user's shirt number is taken from runOffenseNumList at the user's index in the
            // team.
            owner.playerUser.setNum(Team.runOffenseNumList[owner.playerUser.indexInTeam]);
        } 
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        // The check runs every update. From 40 m apart the lesson moves on once the gap falls
        // under 4 m.
        if (Vector3.Distance(owner.playerUser.transform.position, owner.playerQB.transform.position) < 4f)
        {
            owner.stateMachine.changeState(TutorialTackleState.getInstance());
        }
    }
    #endregion    
}


/// <summary>
/// Freezes the two players until TACKLE is clicked. It then forces the QB to trip and ends the
/// lesson 2 seconds later.
/// </summary>
public class TutorialTackleState : State<Tutorial>
{
    /// <summary>
    /// Lives on the shared singleton; enter resets it on each entry.
    /// </summary>
    Regulator timeRegulatorForceTrip = new Regulator(0.2f);

    #region Singleton  
    private TutorialTackleState()
    {
    }

    public static TutorialTackleState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialTackleState();
        }

        return instance;
    }

    private static TutorialTackleState instance;
    #endregion

    /// <summary>
    /// Kept on the singleton, so enter clears it on each entry.
    /// </summary>
    private bool hasClickTackle;

    #region public 
    public override void enter(Tutorial owner)
    {
        UIPlaying.setButtonState(owner.btJukeLeft, false);
        UIPlaying.setButtonState(owner.btJukeRight, false);
        UIPlaying.setButtonState(owner.btSpinLeft, false);
        UIPlaying.setButtonState(owner.btSpinRight, false);
        // TACKLE is the only button left on.
        UIPlaying.setButtonState(owner.btTackle, true);
        UIPlaying.setButtonState(owner.btSpeedUp, false);
        // The tackle hint plays, the info text leaves, and both players stop. Their animations
        // pause, their components are disabled and their speed is 0, a pause that holds until the
        // click.
        owner.animation.Play(owner.strAnimTackle);
        owner.animation.Play(owner.strInfoAnimOut);
        owner.playerUser.animationCtrl.pauseAnim();
        owner.playerQB.animationCtrl.pauseAnim();
        owner.playerUser.enabled = false;
        owner.playerQB.enabled = false;
        owner.playerUser.speed = 0;
        owner.playerQB.speed = 0;
        hasClickTackle = false;
        timeRegulatorForceTrip.setTimePeriod(0.2f);
        // The period is set back to 0.2 s because the tackle branch below raises it to 100 s after
        // it fires.
        timeRegulatorForceTrip.reset();
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        if (!hasClickTackle)
        {
            if (owner.btTackle.isClick)
            {
                // The click is cleared here, so one click is taken only once.
                owner.btTackle.isClick = false;
                owner.isTackle = true;
                hasClickTackle = true;
                // The lesson ends 2 seconds after the click.
                owner.timeRegulator.setTimePeriod(2f);
                owner.timeRegulator.reset();
                // Both players resume at speed 5 with their components on again.
                owner.playerUser.animationCtrl.resumeAnim();
                owner.playerQB.animationCtrl.resumeAnim();
                owner.playerQB.speed = 5f;
                owner.playerUser.speed = 5f;
                owner.playerUser.enabled = true;
                owner.playerQB.enabled = true;
                owner.animation.Stop(owner.strAnimTackle);
            }
        }
        else
        {
            // The first firing comes 0.2 s after the click. The period then jumps to 100 s, so the
            // next firing could not come before about 100.2 s, long after the 2 s end. The trip is
            // forced once.
            if (timeRegulatorForceTrip.isReady(deltaTime))
            {
                timeRegulatorForceTrip.setTimePeriod(100f);
                timeRegulatorForceTrip.reset();
                // The QB got QBRole from initRole(RoleType.QB) in the prepare state.
                QBRole qbRole = owner.playerQB.currentRole as QBRole;
                qbRole.forceTrip(owner.playerUser);
            }

            /***
             * tackle directly usually at tutorial time. 
             * if just behind,it will be difficult to tackle.
             * so, force her trip when timeRegulatorForceTrip goes off.
             * */

            if (owner.timeRegulator.isReady(deltaTime))
            {
                // At 2 s the controls and the ball-holder flag are hidden, then the end state
                // begins with a fade.
                owner.isShowOperation = false;
                MonoInstance<SceneFlag>.instance.hideBallHolderFlag();
                owner.stateMachine.changeState(TutorialEndState.getInstance());
                MonoInstance<UIController>.instance.changeUI(owner, UIChangeType.FADE);
            }
        }
    }
    #endregion    
}

/// <summary>
/// Shows the finish message. A tap picks where to go next by game mode.
/// </summary>
public class TutorialEndState : State<Tutorial>
{

    #region Singleton  
    private TutorialEndState()
    {
    }

    public static TutorialEndState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialEndState();
        }

        return instance;
    }

    private static TutorialEndState instance;
    #endregion

    #region attributes
    private string strInfo = "Tutorial finished. \nYou are doing great!";
    #endregion


    #region public
    public override void enter(Tutorial owner)
    {
        owner.strInfo = strInfo;
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_EXIT)
        {
            owner.animation.Play(owner.strInfoAnimIn);
        }
    }

    public override void update(Tutorial owner, float deltaTime)
    {
        if (!owner.animation.isPlaying && Input.GetMouseButtonDown(0) && owner.isInInputRect())
        {
            // In TUTORIAL mode the fade has no next UI. QUICK_GAME goes to the prepare UI, and
            // every other mode goes to the coin-guess UI.
            if (GameController.gameMode == GameMode.TUTORIAL)
            {
                MonoInstance<UIController>.instance.changeUI(null, UIChangeType.FADE);
            }
            else if (GameController.gameMode == GameMode.QUICK_GAME)
            {
                MonoInstance<UIController>.instance.changeUI(MonoInstance<UIPrepareCreator>.instance, UIChangeType.FADE);
            }
            else
            {
                MonoInstance<UIController>.instance.changeUI(MonoInstance<UIGuessCoinCreator>.instance, UIChangeType.FADE);
            }
            owner.animation.Play(owner.strInfoAnimOut);
            // The teardown state is set after the fade starts; it acts only on MSG_UI_CHANGE_HALF.
            owner.stateMachine.changeState(TutorialDestoryState.getInstance());
        }
    }
    #endregion    
}

/// <summary>
/// Does nothing until MSG_UI_CHANGE_HALF, then either leaves the match scene or starts the real
/// match.
/// </summary>
public class TutorialDestoryState : State<Tutorial>
{

    #region Singleton  
    private TutorialDestoryState()
    {
    }

    public static TutorialDestoryState getInstance()
    {
        if (instance == null)
        {
            instance = new TutorialDestoryState();
        }

        return instance;
    }

    private static TutorialDestoryState instance;
    #endregion

    #region public 
    public override void enter(Tutorial owner)
    {
    }

    public override void exit(Tutorial owner)
    {
    }

    public override void onMessage(Tutorial owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_UI_CHANGE_HALF)
        {
            if (GameController.gameMode == GameMode.TUTORIAL)
            {
                // In tutorial-only mode, the tutorial counts as finished and is saved only if play
                // has already started once.
                if (GameData.hasStartPlay)
                {
                    GameData.isInTutorial = false;
                    GameData.saveInTutorial();
                    GameData.saveData();
                }
                // The main-menu start type and the START scene are set before the loading scene is
                // loaded.
                StartUIConfig.startType = StartUIType.MAIN_MENU;
                GameController.nextLevel = (int)SceneType.START;
                // Loads the loading scene with the main-menu start type set just before.
                Application.LoadLevel((int)SceneType.LOADING);
            }
            else
            {
                // A tutorial run before a match marks play as started and the tutorial as done,
                // then saves both.
                GameData.hasStartPlay = true;
                GameData.saveHasStartPlay();
                GameData.isInTutorial = false;
                GameData.saveInTutorial();
                GameData.saveData();
                // The stadium takes over. It becomes the UI listener, the camera updates again,
                // and the stadium, ball and flag are reset. Each team is hidden if it exists, and
                // the end camera is closed.
                MonoInstance<UIController>.instance.registerEventListener(Stadium.getInstance());
                MonoInstance<CameraController>.instance.isUpdate = true;
                Stadium.getInstance().initState();
                MonoInstance<BallState>.instance.reset();
                MonoInstance<SceneFlag>.instance.reset();
                Stadium stadium = Stadium.getInstance();
                if (stadium.blueTeam != null)
                {
                    stadium.blueTeam.hidePlayers();
                }
                if (stadium.redTeam != null)
                {
                    stadium.redTeam.hidePlayers();
                }

                MonoInstance<CameraController>.instance.closeEndCamera();

                UnityEngine.Object.Destroy(owner.gameObject);
				// Setting owner to null clears only this parameter. Resources.UnloadUnusedAssets
				// and GC.Collect then free what the tutorial used.
				owner = null;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
            }         
        }
    }

    public override void update(Tutorial owner, float deltaTime)
    {
    }
    #endregion    
}
