/*
 * Runs the offense play screen in a match. show plays a sound and, from Stadium state, either
 * plays the change-formation hint or hides the formation control. hide stops that hint, and
 * isInputRect decides whether a touch counts as a tap to continue.
 */
using UnityEngine;

/// <summary>
/// 进攻比赛画面
/// </summary>
public class UISnap : MonoBehaviour, UIBase
{
    public Rect excludeRectForTouchContinue_left;
    public Rect excludeRectForTouchContinue_right;
    public GameObject ojChangeFormation;
    public MyButton btChangeLeft;
    public MyButton btChangeRight;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
        MonoInstance<AudioController>.instance.playSound(AudioName.MATCH_BACK);
        Stadium stadium = Stadium.getInstance();
        // The hint appears only when gameStep is non-zero, the blue team is on offense and the
        // play is not a field goal; otherwise the control is hidden.
        if (stadium.gameStep != 0 && stadium.blueTeam.isOffensive && stadium.offensiveType != OffensiveType.FIELD_GOAL)
        {
            MonoInstance<OperationHint>.instance.playerHint(OperationHintType.CHANGE_FORMATION);
        }
        else
        {
            ojChangeFormation.SetActiveRecursively(false);
        }
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
        // Stops the hint started in show, so it does not outlive the screen.
        MonoInstance<OperationHint>.instance.stopHint(OperationHintType.CHANGE_FORMATION);
    }

    public bool isShowing()
    {
        return gameObject.active;
    }

    public BackgroundType getBackgroundType()
    {
        return BackgroundType.NULL;
    }

    public UIHeadType getHeadType()
    {
        return UIHeadType.VS_SCORE;
    }

    public HeadTitleType getHeadTitleType()
    {
        // Game mode 0 uses the quick-fire title; any other mode uses the championship title.
        if (GameController.gameMode == 0)
        {
            return HeadTitleType.QUICK_FIRE;
        }
        return HeadTitleType.CHAMPIONSHIPS;
    }

    public void enableButtons()
    {
    }

    public void disableButtons()
    {
    }

    public bool isInputRect(Vector2 pos)
    {
        // True only when pos lies outside both excluded rects, so touches on those areas do not
        // continue.
        return !MathHelper.isInRect(excludeRectForTouchContinue_left, pos) && !MathHelper.isInRect(excludeRectForTouchContinue_right, pos);
    }
}
