/*
 * Runs the tutorial screen as a singleton UI that owns a StateMachine<Tutorial>. Awake builds the
 * machine with a global state and a welcome state, and Update advances it only while the skip
 * dialog is closed. Before that, Update handles Escape in tutorial mode by saving progress and
 * loading the loading scene. It then handles skip, OK and Cancel clicks, which pause or resume
 * Time.timeScale and lock or unlock the action buttons. UI-change callbacks and incoming telegrams
 * are passed to the state machine as messages.
 */
using UnityEngine;

public class Tutorial : MonoInstance<Tutorial>, UIBase, UIChangeEvenBase {
    public MyButton btJukeLeft;
    public MyButton btJukeRight;
    public MyButton btSpinLeft;
    public MyButton btSpinRight;
    public MyButton btSpeedUp;
    public MyButton btTackle;
    public GameObject ojOperations;

    public Vector3 posRunJukeLeft;
    public Vector3 posRunJukeRight;
    public Vector3 posPassJukeLeft;
    public Vector3 posPassJukeRight;

    public MyText txtInfo;
    public GameObject ojFinger;
    public GameObject ojPhone;

    public string strInfoAnimIn;
    public string strInfoAnimOut;
    public string strAnimSpin;
    public string strAnimJuke;
    public string strAnimSpeedUp;
    public string strAnimTackle;
    public string strAnimFlick;
    public string strAnimTiltForwardBack;
    public string strAnimTiltLeftRight;

    public string strInfo;
    public Player playerUser;
    public Player playerReciver;
    public Player playerManMark;
    public Player playerQB;
    public Regulator timeRegulator = new Regulator(1f);
    public bool isActionOver;

    /// <summary>
    /// UserRunState reads and clears the juke and spin flags while GameData.isInTutorial is set,
    /// and UserRobotState reads and clears isTackle, so each time a flag is set it triggers one
    /// action.
    /// </summary>
    public bool isTiltForwad;
    public bool isTiltBack;
    public bool isTiltLeft;
    public bool isTiltRight;
    public bool isSpinLeft;
    public bool isSpinRight;
    public bool isJukeLeft;
    public bool isJukeRight;
    public bool isTackle;
    public bool isShowOperation;

    public bool isTackleTutorial;
    public bool isSpeedUp;

    public MyButton btSkip;
    public GameObject ojSkipDialog;
    public MyButton btOK;
    public MyButton btCancel;
    public MyText txtSureSkip;
    public bool isShowDialog;

    /// <summary>
    /// isInInputRect compares this against input divided by the screen size, so its values are
    /// fractions of the screen (0 to 1), not pixels.
    /// </summary>
    public Rect skipButtonRect;

    private string strSureSkip = TipString.SURE_SKIP_TUTORIAL;

    public StateMachine<Tutorial> stateMachine;
    public GUITexture imgInfoBack;
    public Vector2 scale_320_imgInfoBack;
    public Vector2 scale_240_imgInfoBack;

    void Awake() {
        base.Awake();
        stateMachine = new StateMachine<Tutorial>(this);
        UIController.startUI = this;

        // Both info clips go on layer 1, so they play apart from clips on the default layer 0.
        animation[strInfoAnimIn].layer = 1;
        animation[strInfoAnimOut].layer = 1;

        stateMachine.setGlobalState(GlobalTutorialState.getInstance());
        stateMachine.initState(TutorialWelcomeState.getInstance());
    }

    private void scaleInfoBack(Vector2 scale) {
        // Multiplies position and size component by component, e.g. inset (10, 20, 200, 50) with
        // scale (0.5, 0.5) becomes (5, 10, 100, 25); each call compounds on the current inset.
        Rect rect = imgInfoBack.pixelInset;
        imgInfoBack.pixelInset = new Rect(rect.x * scale.x, rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
    }

    void Start() {
        MonoInstance<UIController>.instance.registerEventListener(this);
        MonoInstance<CameraController>.instance.setCameraAtFormationView();
        txtSureSkip.setText(strSureSkip);

        // Heights below 300 use the 240 scale, 300 to 399 use the 320 scale, and 400 or more keep
        // the authored inset; a screen 320 pixels high takes the second branch.
        if (Screen.height < 300) {
            scaleInfoBack(scale_240_imgInfoBack);
        } else if (Screen.height < 400) {
            scaleInfoBack(scale_320_imgInfoBack);
        }
    }

    // 手指不在skip rect中
    public bool isInInputRect() {
        // On Android the first touch is used, and no touch at all returns false; on other
        // platforms the mouse is used. Dividing by the screen size turns (240, 160) on a 480 x 320
        // screen into (0.5, 0.5) before the rect test.
        Vector2 position;
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.touchCount > 0) {
                position = Input.GetTouch(0).position;
            } else {
                return false;
            }
        } else {
            position = Input.mousePosition;
        }
        Vector2 inputPostion = new Vector2(position.x / Screen.width, position.y / Screen.height);
        return !MathHelper.isInRect(skipButtonRect, inputPostion);
    }

    // 设置dialog在phone下面/上面显示
    private void setLayerRecursively(Transform root, int layer) {
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; ++i) {
            setLayerRecursively(root.GetChild(i), layer);
        }
    }

    /// <summary>
    /// Only the root's layer is checked, so the recursive pass is skipped when the root is already
    /// on the wanted layer.
    /// </summary>
    private void setDilogLayer(bool isUpPhone) {
        if (isUpPhone) {
            int layer = LayerMask.NameToLayer("Phone");
            if (ojSkipDialog.layer != layer) {
                setLayerRecursively(ojSkipDialog.transform, layer);
            }
        } else {
            int layer = LayerMask.NameToLayer("Default");
            if (ojSkipDialog.layer != layer) {
                setLayerRecursively(ojSkipDialog.transform, layer);
            }
        }
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && GameController.gameMode == GameMode.TUTORIAL) {		// 放弃了教程
            if (GameData.hasStartPlay) {      // 按了start play为教程真正完成，记录进度
                GameData.isInTutorial = false;
                GameData.saveInTutorial();
                GameData.saveData();
            }
            // Leaving always returns to the main menu by way of the loading scene, and the return
            // skips the rest of this frame.
            StartUIConfig.startType = StartUIType.MAIN_MENU;

            GameController.nextLevel = (int)SceneType.START;
            Application.LoadLevel((int)SceneType.LOADING);

            return;
        }

        if (MonoInstance<UIController>.instance.isChangingUI) {
            return;
        }

        if (btSkip.isClick) {
            // Each click flag is cleared on read, so one click is handled once. timeScale 0
            // freezes scaled time while the dialog is up, the dialog's layer follows whether the
            // phone is shown, and disableButtons also locks the skip button itself.
            btSkip.isClick = false;
            ojSkipDialog.SetActiveRecursively(true);
            isShowDialog = true;

            Time.timeScale = 0;
            setDilogLayer(ojPhone.active);

            disableButtons();
        }
        // OK resumes time, sends quick games to the prepare UI and every other mode to the
        // coin-guess UI, and moves the state machine to the destroy state.
        if (btOK.isClick) {
            btOK.isClick = false;
            ojSkipDialog.SetActiveRecursively(false);
            Time.timeScale = 1;

            if (GameController.gameMode == GameMode.QUICK_GAME) {
                MonoInstance<UIController>.instance.changeUI(MonoInstance<UIPrepareCreator>.instance, UIChangeType.FADE);
            } else {
                MonoInstance<UIController>.instance.changeUI(MonoInstance<UIGuessCoinCreator>.instance, UIChangeType.FADE);
            }

            stateMachine.changeState(TutorialDestoryState.getInstance());
        }
        // Cancel undoes what skip did, and clearing isShowDialog lets the state machine run again.
        if (btCancel.isClick) {
            btCancel.isClick = false;
            ojSkipDialog.SetActiveRecursively(false);
            isShowDialog = false;
            Time.timeScale = 1;

            enableButtons();
        }

        if (!isShowDialog) {
            stateMachine.update(Time.deltaTime);
        }
    }

    public void show() {
        Debug.Log("+++ Tutorial.show()");
        // Everything is activated first, so the parts that must start hidden (dialog, skip button
        // in tutorial mode, finger, phone) are switched off only after this call.
        gameObject.SetActiveRecursively(true);
        ojSkipDialog.SetActiveRecursively(false);

        if (GameController.gameMode == GameMode.TUTORIAL) {	// tutorial模式下不显示skip按钮
            btSkip.gameObject.active = false;
        }

        ojOperations.SetActiveRecursively(isShowOperation);
        txtInfo.setText(strInfo);
        ojFinger.active = false;
        ojPhone.SetActiveRecursively(false);
    }

    public void hide() {
        gameObject.SetActiveRecursively(false);
    }

    public bool isShowing() {
        return gameObject.active;
    }

    public BackgroundType getBackgroundType() {
        return BackgroundType.NULL;
    }

    public UIHeadType getHeadType() {
        return UIHeadType.VS_SCORE;
    }

    public HeadTitleType getHeadTitleType() {
        if (GameController.gameMode == GameMode.QUICK_GAME) {
            return HeadTitleType.QUICK_FIRE;
        } else {
            return HeadTitleType.CHAMPIONSHIPS;
        }
    }

    #region 改变事件
    /// <summary>
    /// btOK and btCancel are not in this list or in disableButtons, so the skip dialog stays usable
    /// while the other buttons are locked.
    /// </summary>
    public void enableButtons() {
        btSkip.isIgnoreInput = false;
        btJukeLeft.isIgnoreInput = false;
        btJukeRight.isIgnoreInput = false;
        btSpinLeft.isIgnoreInput = false;
        btSpinRight.isIgnoreInput = false;
        btSpeedUp.isIgnoreInput = false;
        btTackle.isIgnoreInput = false;
    }

    public void disableButtons() {
        btSkip.isIgnoreInput = true;
        btJukeLeft.isIgnoreInput = true;
        btJukeRight.isIgnoreInput = true;
        btSpinLeft.isIgnoreInput = true;
        btSpinRight.isIgnoreInput = true;
        btSpeedUp.isIgnoreInput = true;
        btTackle.isIgnoreInput = true;
    }

    public void onChangeEnter() {
        // Each UI-change callback becomes a telegram with no sender or receiver, stamped with
        // Time.time, for the current tutorial state to handle.
        stateMachine.handleMessage(new Telegram(null, null, MessageType.MSG_UI_CHANGE_ENTER, Time.time));
    }

    public void onChangeHalf() {
        stateMachine.handleMessage(new Telegram(null, null, MessageType.MSG_UI_CHANGE_HALF, Time.time));
    }

    public void onChangeExit() {
        stateMachine.handleMessage(new Telegram(null, null, MessageType.MSG_UI_CHANGE_EXIT, Time.time));
    }
    #endregion

    public bool isInPass() {
        return false;
    }

    #region 消息响应
    public void handleMessage(Telegram telegram) {
        stateMachine.handleMessage(telegram);
    }
    #endregion
}
