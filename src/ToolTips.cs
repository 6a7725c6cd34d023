/*
 * Shows gameplay tips of three kinds: per-type image animations, a shared top banner whose text
 * comes from Stadium state, and an operation hint that Update fades by hand. Callers pick
 * priority: forceShowTip collapses the current image tip before starting one, showTip plays
 * alongside others, and addToQueueShowTip plays tips strictly in turn. Each frame Update ends tips
 * whose animation stopped, advances the queue, lifts the countdown input lock once the regulator
 * is ready, and steps the operation hint through fade in, hold and fade out. startTip, endTip and
 * isPlaying switch over the same grouping of types into the three kinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolTips : MonoInstance<ToolTips> {
    public enum ShowState {
        SHOW_IN,
        SHOW,
        SHOW_OUT
    }

    private const float opShowTime = 2f;    // op动画持续时间
    private const float opShowIn_OutTime = 0.5f;    // op出现消失动画持续时间

    /// <summary>
    /// Set while the countdown plays; Update clears it once the regulator reports ready.
    /// </summary>
    public bool isLockInput = false;

    /// <summary>
    /// Indexed by (int)TipType, so each image tip's animation must sit at its enum value.
    /// </summary>
    public UnityEngine.Animation[] allImgAnimations;
    public UnityEngine.Animation animTopInfo;
    public MyText txtTopInfo;
    /// <summary>
    /// Image tip most recently started, except the countdown; forceShowTip collapses it and endTip
    /// resets it to NULL.
    /// </summary>
    private TipType currenImgTip;
    public GameObject ojOp;
    public GUITexture imgOpBack;
    public MyText txtOp;

    public bool isShowOp = false;
    /// <summary>
    /// Phase of the operation hint's fade and the seconds spent in it; a finished fade-out resets
    /// them to SHOW_IN and 0, and SHOW_IN is also the enum's default value.
    /// </summary>
    private ShowState showState;
    private float timeFlag = 0f;

    // 小屏下提示的缩放
    public Vector2 scale_320_imgOpBack;
    public Vector2 scale_240_imgOpBack;
    public GUITexture imgTopInfoBack;
    public Vector2 scale_320_imgTopInfoBack;
    public Vector2 scale_240_imgTopInfoBack;

    /// <summary>
    /// Times the countdown input lock: startTip sets a 4-second period and resets it, and Update
    /// passes it the frame time only while input is locked.
    /// </summary>
    private Regulator regulator = new Regulator(3);
    /// <summary>
    /// The head is the queued tip currently playing; the rest wait their turn.
    /// </summary>
    private List<TipType> tipQueue = new List<TipType>();
    /// <summary>
    /// Tips from showTip and forceShowTip, each ended on its own when it stops playing.
    /// </summary>
    private List<TipType> currentPlayingTips = new List<TipType>();

    /// <summary>
    /// A flick-to-throw hint requested while another operation hint shows; it starts once that one
    /// fades out, since all operation hints share ojOp and txtOp.
    /// </summary>
    public bool willShowFlickToThrow;

    private void Start() {
        // 缩放成适应的大小
        if (Screen.height < 300) {
            scaleImg(imgOpBack, scale_240_imgOpBack);
            scaleImg(imgTopInfoBack, scale_240_imgTopInfoBack);
        } else if (Screen.height < 400) {
            scaleImg(imgOpBack, scale_320_imgOpBack);
            scaleImg(imgTopInfoBack, scale_320_imgTopInfoBack);
        }
    }

    private void scaleImg(GUITexture img, Vector2 scale) {
        Rect rect = img.pixelInset;
        img.pixelInset = new Rect(rect.x * scale.x, rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
    }

    private void Update() {
        if (isLockInput && regulator.isReady(Time.deltaTime)) {	// 解锁input
            isLockInput = false;
        }

        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = currentPlayingTips.Count - 1; i >= 0; --i) {	// 停止已经播放完毕的动画
            if (!isPlaying(currentPlayingTips[i])) {
                endTip(currentPlayingTips[i]);
                currentPlayingTips.RemoveAt(i);
            }
        }

        // The head was started when queued or promoted; once it stops it is ended and removed, and
        // the next tip, already in the list, is started.
        if (tipQueue.Count != 0 && !isPlaying(tipQueue[0])) {		// (将播放完毕的动画)结束, 并播放一个新的动画
            endTip(tipQueue[0]);
            tipQueue.RemoveAt(0);
            if (tipQueue.Count != 0) {
                startTip(tipQueue[0]);
            }
        }

        if (isShowOp) {
            switch (showState) {
                case ShowState.SHOW_IN:
                    if (timeFlag < opShowIn_OutTime) {
                        // Fraction of the fade done: at 0.25 s it is 0.5, giving backdrop alpha
                        // 0.2 (its peak is 0.4) and text alpha 0.5.
                        float pthara = timeFlag / opShowIn_OutTime;
                        imgOpBack.color = MathHelper.setAlpha(imgOpBack.color, pthara * 0.4f);
                        txtOp.setColor(MathHelper.setAlpha(txtOp.fontColor, pthara * 1f));
                        timeFlag += Time.deltaTime;
                    } else {
                        // Snaps to the exact peak alphas, because timeFlag can pass the fade time
                        // by part of a frame.
                        imgOpBack.color = MathHelper.setAlpha(imgOpBack.color, 0.4f);
                        txtOp.setColor(MathHelper.setAlpha(txtOp.fontColor, 1f));
                        showState = ShowState.SHOW;
                        timeFlag = 0f;
                    }
                    break;

                case ShowState.SHOW:
                    if (timeFlag < opShowTime) {
                        timeFlag += Time.deltaTime;
                    } else {
                        showState = ShowState.SHOW_OUT;
                        timeFlag = 0f;
                    }
                    break;

                case ShowState.SHOW_OUT:
                    if (timeFlag < opShowIn_OutTime) {
                        float pthara = (timeFlag / opShowIn_OutTime);
                        // Mirror of the fade-in: at 0.1 s the fraction is 0.2, so the backdrop
                        // drops to 0.32 and the text to 0.8.
                        imgOpBack.color = MathHelper.setAlpha(imgOpBack.color, 0.4f - pthara * 0.4f);
                        txtOp.setColor(MathHelper.setAlpha(txtOp.fontColor, 1f - pthara * 1f));
                        timeFlag += Time.deltaTime;
                    } else {
                        imgOpBack.color = MathHelper.setAlpha(imgOpBack.color, 0f);
                        txtOp.setColor(MathHelper.setAlpha(txtOp.fontColor, 0f));
                        // Clearing isShowOp also makes isPlaying report the operation tip
                        // finished, so Update ends it on the next frame if it sits in
                        // currentPlayingTips or at the queue head.
                        isShowOp = false;
                        showState = ShowState.SHOW_IN;
                        timeFlag = 0f;
                        if (willShowFlickToThrow) {
                            // startTip sets isShowOp again and the state is already SHOW_IN, so
                            // the deferred hint fades in from zero.
                            startTip(TipType.OP_FLICK_TO_THROW);
                            willShowFlickToThrow = false;
                        }
                    }
                    break;
            }
        }
    }

    public void setWillShowFlickToThrow() {
        // With no operation hint on screen the tip starts now; otherwise it waits for the current
        // one's fade-out. Either way it is not added to either list.
        if (!isShowOp) {
            startTip(TipType.OP_FLICK_TO_THROW);
            willShowFlickToThrow = false;
        } else {
            willShowFlickToThrow = true;
        }
    }

    // 优先级最高的显示提示 专门用于展示gamestart提示: "coutdown"
    public void forceShowTip(TipType type) {
        // When currenImgTip is NULL no hideTip case matches and nothing is collapsed; a running
        // countdown is never collapsed because hideTip has no case for it.
        hideTip(currenImgTip);	// 图片提示直接收起
        startTip(type);
        currentPlayingTips.Add(type);
    }

    // 中等优先级, 可以多个一起显示
    public void showTip(TipType type) {
        // Tracked in currentPlayingTips, so several tips can run at once and each is ended when it
        // stops.
        startTip(type);
        currentPlayingTips.Add(type);
    }

    public void addToQueueShowTip(TipType type) {		// 如果队列中已经有别的动画正在播放, 则该动画需要后会播出
        // Only an empty queue starts the tip immediately; otherwise Update starts it when it
        // reaches the head.
        if (tipQueue.Count == 0) {
            startTip(type);
        }
        tipQueue.Add(type);
    }

    public void hideTips() {	// hide当前正在显示的
        // hideTip only collapses these, so they finish on their own and Update still ends them.
        for (int i = 0; i < currentPlayingTips.Count; ++i) {
            hideTip(currentPlayingTips[i]);
        }
        if (tipQueue.Count != 0) {
            hideTip(tipQueue[0]);
            // Removing from the end down to index 1 keeps the playing head, which Update ends
            // normally; the waiting tips are never started.
            for (int i = tipQueue.Count - 1; i >= 1; --i) {
                tipQueue.RemoveAt(i);
            }
        }
    }

    private void startTip(TipType type) {
        switch (type) {
            case TipType.IMG_PERFECT_JUKE:
            case TipType.IMG_PERFECT_SPIN:
                // Only the perfect juke and spin tips play the tip sound.
                AudioController.instance.playSound(AudioName.TIPS);
                break;
        }
        switch (type) {
            case TipType.IMG_RECEIVE_THE_KICK:
            case TipType.IMG_COUNT_DOWN:
            case TipType.IMG_TOUCH_DOWN:
            case TipType.IMG_PERFECT_JUKE:
            case TipType.IMG_PERFECT_SPIN:
            case TipType.IMG_PERFECT_TACKLE:
            case TipType.IMG_PERFECT_PASS:
            case TipType.IMG_GREAT_PASS:
            case TipType.IMG_MISS:
            case TipType.IMG_GOOD_KICK:
            case TipType.IMG_FAILED_KICK:
            case TipType.IMG_TURNOVER:
            case TipType.IMG_ITS_GOOD:
            case TipType.IMG_INTERCEPTION:
                // Activated and played here; endTip stops and deactivates the same object.
                allImgAnimations[(int)type].gameObject.SetActiveRecursively(true);
                allImgAnimations[(int)type].Play();
                // The countdown locks input for 4 s and leaves currenImgTip alone, so forceShowTip
                // cannot collapse it.
                if (type == TipType.IMG_COUNT_DOWN) {   // coutdown的4.0秒
                    isLockInput = true;
                    regulator.setTimePeriod(4f);
                    regulator.reset();
                } else {	// coutdown不加入到队列里, 因为coutdown可以和图片动画同时播放
                    currenImgTip = type;
                }
                break;

            case TipType.TOP_NEED_YARD:
            case TipType.TOP_END_DOWN_YARD:
            case TipType.TOP_PAT_ATTEMPT:
            case TipType.TOP_KICK_EXTRA_POINT:
            case TipType.TOP_EXTRA_BONUS:
                animTopInfo.gameObject.SetActiveRecursively(true);
                animTopInfo.Play();
                // Text is built from Stadium state when the tip starts; all top tips share one
                // banner, so a newer one replaces the text.
                txtTopInfo.setText(getTopString(type));
                break;

            case TipType.OP_TAP_TO_START:
            case TipType.OP_FLICK_TO_THROW:
            case TipType.OP_FLICK_TO_KICK:
            case TipType.OP_TAP_TO_KICKOFF:
                ojOp.SetActiveRecursively(true);
                txtOp.setText(getOperationTipString(type));
                // Setting isShowOp hands the fade over to Update.
                isShowOp = true;
                break;
        }
    }

    private void endTip(TipType type) {
        switch (type) {
            case TipType.IMG_RECEIVE_THE_KICK:
            case TipType.IMG_COUNT_DOWN:
            case TipType.IMG_TOUCH_DOWN:
            case TipType.IMG_PERFECT_JUKE:
            case TipType.IMG_PERFECT_SPIN:
            case TipType.IMG_PERFECT_TACKLE:
            case TipType.IMG_PERFECT_PASS:
            case TipType.IMG_GREAT_PASS:
            case TipType.IMG_MISS:
            case TipType.IMG_GOOD_KICK:
            case TipType.IMG_FAILED_KICK:
            case TipType.IMG_TURNOVER:
            case TipType.IMG_ITS_GOOD:
            case TipType.IMG_INTERCEPTION:
                allImgAnimations[(int)type].Stop();
                allImgAnimations[(int)type].gameObject.SetActiveRecursively(false);
                // With currenImgTip cleared, a later forceShowTip has no image tip to collapse.
                currenImgTip = TipType.NULL;
                break;

            case TipType.TOP_NEED_YARD:
            case TipType.TOP_END_DOWN_YARD:
            case TipType.TOP_PAT_ATTEMPT:
            case TipType.TOP_KICK_EXTRA_POINT:
            case TipType.TOP_EXTRA_BONUS:
                animTopInfo.Stop();
                animTopInfo.gameObject.SetActiveRecursively(false);
                break;

            case TipType.OP_TAP_TO_START:
            case TipType.OP_FLICK_TO_THROW:
            case TipType.OP_FLICK_TO_KICK:
            case TipType.OP_TAP_TO_KICKOFF:
                ojOp.SetActiveRecursively(false);
                isShowOp = false;
                break;
        }
        // Announces the countdown's end to the stadium after its animation has been stopped and
        // hidden.
        if (type == TipType.IMG_COUNT_DOWN) {
            MessageDispatcher.broadcastMessage(null, MessageSendTarget.STADIUM, MessageType.MSG_UI_COUNT_DOWN_OVER);
        }
    }

    private bool isPlaying(TipType type) {
        switch (type) {
            case TipType.IMG_RECEIVE_THE_KICK:
            case TipType.IMG_COUNT_DOWN:
            case TipType.IMG_TOUCH_DOWN:
            case TipType.IMG_PERFECT_JUKE:
            case TipType.IMG_PERFECT_SPIN:
            case TipType.IMG_PERFECT_TACKLE:
            case TipType.IMG_PERFECT_PASS:
            case TipType.IMG_GREAT_PASS:
            case TipType.IMG_MISS:
            case TipType.IMG_GOOD_KICK:
            case TipType.IMG_FAILED_KICK:
            case TipType.IMG_TURNOVER:
            case TipType.IMG_ITS_GOOD:
            case TipType.IMG_INTERCEPTION:
                return allImgAnimations[(int)type].isPlaying;

            case TipType.TOP_NEED_YARD:
            case TipType.TOP_END_DOWN_YARD:
            case TipType.TOP_PAT_ATTEMPT:
            case TipType.TOP_KICK_EXTRA_POINT:
            case TipType.TOP_EXTRA_BONUS:
                return animTopInfo.isPlaying;
            case TipType.OP_TAP_TO_START:
            case TipType.OP_FLICK_TO_THROW:
            case TipType.OP_FLICK_TO_KICK:
            case TipType.OP_TAP_TO_KICKOFF:
                // Operation tips count as playing until their fade-out clears isShowOp.
                return isShowOp;
        }
        // Any other type reports not playing, so Update ends it on the next frame.
        return false;
    }

    /// <summary>
    /// 立即收起提示
    /// </summary>
    public void hideTip(TipType type) {
        switch (type) {
            case TipType.IMG_RECEIVE_THE_KICK:
            case TipType.IMG_TOUCH_DOWN:
            case TipType.IMG_PERFECT_TACKLE:
            case TipType.IMG_PERFECT_PASS:
            case TipType.IMG_GREAT_PASS:
            case TipType.IMG_MISS:
            case TipType.IMG_GOOD_KICK:
            case TipType.IMG_FAILED_KICK:
            case TipType.IMG_TURNOVER:
            case TipType.IMG_ITS_GOOD:
            case TipType.IMG_INTERCEPTION:
                // Collapses by seeking rather than stopping: within the first 0.2 s the time is
                // mirrored to the same distance from the end, so 0.15 s of a 2 s clip becomes 1.85
                // s; in the middle it jumps to 0.2 s before the end; in the last 0.2 s it is left
                // alone.
                UnityEngine.Animation animation = allImgAnimations[(int)type];
                // The state is looked up by clip name, so each of these animations needs a clip
                // called info_img_in_out.
                AnimationState state = animation["info_img_in_out"];

                if (state.time < 0.2f) {
                    state.time = state.length - state.time;
                } else if (state.time < state.length - 0.2f) {
                    state.time = state.length - 0.2f;
                }
                break;
            case TipType.IMG_PERFECT_JUKE:
            case TipType.IMG_PERFECT_SPIN:
                UnityEngine.Animation animation1 = allImgAnimations[(int)type];
                // Juke and spin use the quick clip, with the same 0.2 s windows.
                AnimationState state1 = animation1["info_img_in_out_quick"];

                if (state1.time < 0.2f) {
                    state1.time = state1.length - state1.time;
                } else if (state1.time < state1.length - 0.2f) {
                    state1.time = state1.length - 0.2f;
                }
                break;

            case TipType.TOP_NEED_YARD:
            case TipType.TOP_END_DOWN_YARD:
            case TipType.TOP_PAT_ATTEMPT:
            case TipType.TOP_KICK_EXTRA_POINT:
            case TipType.TOP_EXTRA_BONUS:
                // The top banner uses a wider 0.5 s window on its clip.
                AnimationState state2 = animTopInfo["top_info"];
                if (state2.time < 0.5f) {
                    state2.time = state2.length - state2.time;
                } else if (state2.time < state2.length - 0.5f) {
                    state2.time = state2.length - 0.5f;
                }
                break;
            case TipType.OP_TAP_TO_START:
            case TipType.OP_FLICK_TO_THROW:
            case TipType.OP_FLICK_TO_KICK:
            case TipType.OP_TAP_TO_KICKOFF:
                if (isShowOp) {
                    // Fade-in turns into fade-out at the same alpha: 0.2 s into the fade-in (40
                    // percent) maps to 0.3 s into the fade-out, which is also 40 percent. A hint
                    // already fading out is left as is.
                    if (showState == ShowState.SHOW_IN) {
                        showState = ShowState.SHOW_OUT;
                        timeFlag = 0.5f - timeFlag;
                    } else if (showState == ShowState.SHOW) {
                        showState = ShowState.SHOW_OUT;
                        timeFlag = 0f;
                    }
                }
                break;
        }
    }

    private string getOperationTipString(TipType type) {
        switch (type) {
            case TipType.OP_TAP_TO_START:
                return "Tap the screen to start";
            case TipType.OP_FLICK_TO_KICK:
                return "Flick the ball to kick";
            case TipType.OP_FLICK_TO_THROW:
                return "Flick the ball to throw";
            case TipType.OP_TAP_TO_KICKOFF:
                return "Tap the screen to kickoff";
        }
        return string.Empty;
    }

    private string getTopString(TipType type) {
        switch (type) {
            case TipType.TOP_NEED_YARD:
                // Yards to go is the distance between the target and scrimmage lines, converted
                // from meters and rounded. A downCount outside 1 to 4 falls through to the empty
                // string.
                int yard = Mathf.RoundToInt(MathHelper.meter2yard(Mathf.Abs(Stadium.getInstance().targetLine - Stadium.getInstance().scrimmageLine)));
                switch (Stadium.getInstance().downCount) {
                    case 1:
                        return "1st&" + yard;
                    case 2:
                        return "2nd&" + yard;
                    case 3:
                        return "3rd&" + yard;
                    case 4:
                        return "4th&" + yard;
                }
                break;
            case TipType.TOP_END_DOWN_YARD:
                // A kickoff is labelled a return; otherwise the run or pass label is chosen, and
                // any other offensive type gives the empty string.
                if (Stadium.getInstance().gameStep == GameStep.KICK_OFF) {
                    return Mathf.RoundToInt(MathHelper.meter2yard(Stadium.getInstance().currentOffenseMeter)) + " Yards Return";
                } else {
                    if (Stadium.getInstance().offensiveType == OffensiveType.RUN) {
                        return Mathf.RoundToInt(MathHelper.meter2yard(Stadium.getInstance().currentOffenseMeter)) + " Yards Run";
                    } else if (Stadium.getInstance().offensiveType == OffensiveType.PASS) {
                        return Mathf.RoundToInt(MathHelper.meter2yard(Stadium.getInstance().currentOffenseMeter)) + " Yards Pass";
                    }
                }
                break;
            case TipType.TOP_PAT_ATTEMPT:
                return "PAT Attempt";
            case TipType.TOP_KICK_EXTRA_POINT:
                return "Kick Extra Point";
            case TipType.TOP_EXTRA_BONUS:
                return "Extra Bonus";
        }
        return string.Empty;
    }
}
