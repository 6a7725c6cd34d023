/*
 * Slides three horizontal panels and snaps them to the left, middle or right one. middlePos tracks
 * how far the middle panel sits from screen centre: 0 for the middle panel, +space for the left
 * one and -space for the right one. A press inside the input rect enters HAND_HOLD, where drags
 * move every item and record recent speeds. Release enters ALIGN_MOVE, which glides to a snapped
 * position and then enters STOP, and STOP reports the centred panel to
 * UIChampionships.onChangeSwiperPos. moveTo and setTo let the screen's buttons and updateState
 * drive the same positions.
 */
using UnityEngine;

public class UIChampionshipsSwiper : MonoBehaviour {

    #region Contants
    /// <summary>
    /// Distance between neighbouring panels, in the same units as item x. A drag across the full
    /// screen width moves items by 1.
    /// </summary>
    public const float space = 0.4f;

    /// <summary>
    /// The drag limit lets the outer panels overshoot by 0.125 (0.525 - 0.4) before clamping.
    /// </summary>
    private const float rightBoundry = 0.525f;

    private const float leftBoundry = -0.525f;
    #endregion

    /// <summary>
    /// Converts between middle-relative positions and item x, so relative position 0 puts an item
    /// at x 0.5.
    /// </summary>
    public float textureOffset = 0.5f;
    
    public enum SwiperState {
        STOP,
        HAND_HOLD,
        ALIGN_MOVE,
    }

    /// <summary>
    /// Multiplying by -space gives the middlePos of each panel: LEFT is 0.4, MIDDLE is 0 and RIGHT
    /// is -0.4.
    /// </summary>
    public enum ShowPosType {
        LEFT = -1,
        MIDDLE = 0,
        RIGHT = 1,
    }

    public SwiperState state;

    public Transform[] swiperItems;

    #region Move
    /// <summary>
    /// Signed distance still to travel in ALIGN_MOVE. The sign matches isMovePositiveDirection.
    /// </summary>
    private float remainLengthToAlign = 0;
    
    /// <summary>
    /// Holds the four most recent drag speeds, in screen fractions per second. Their average
    /// decides whether a release counts as a flick.
    /// </summary>
    private FloatQueue speedQueue = new FloatQueue(4);

    public float alignMoveSpeed = 1f;

    public float minAlignMoveSpeed = 0.5f;

    private bool isMovePositiveDirection = false;

    public float middlePos = 0;
    #endregion

    #region input
    private Vector2 prePos;

    /// <summary>
    /// Press area as fractions of the screen; for example, y runs from 0.208 to 0.854. Presses
    /// outside it do not start a drag.
    /// </summary>
    public Rect relativeInputRect = new Rect(0f, 0.208f, 1f, 0.6458f);
    /// <summary>
    /// Sub-area where presses are ignored; it is empty by default.
    /// </summary>
    public Rect excludeInputRect = new Rect();

    #endregion

    public ShowPosType currentPosType = ShowPosType.MIDDLE;

    public UIChampionships uiChampionships;

    void Start() {

    }

    void Update() {


        // A press is checked in every state except HAND_HOLD, so a touch can also catch the panels
        // during an alignment glide.
        if (state != SwiperState.HAND_HOLD) {
            if (Application.platform == RuntimePlatform.IPhonePlayer && Input.touchCount > 0) {
                Vector2 touchPos = Input.GetTouch(0).position;
                if (Input.GetTouch(0).phase == TouchPhase.Began && isInInputRect(touchPos) && !isInExcludeRect(touchPos)) {
                    setState(SwiperState.HAND_HOLD);
                }
            } else {
                Vector2 touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (Input.GetMouseButtonDown(0) && isInInputRect(touchPos) && !isInExcludeRect(touchPos)) {
                    setState(SwiperState.HAND_HOLD);
                }
            }
        }


        switch (state) {
            case SwiperState.STOP:
                break;
            case SwiperState.HAND_HOLD:
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    if (Input.GetTouch(0).phase == TouchPhase.Began) {
                        prePos = Input.GetTouch(0).position;
                    } else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {
                        Vector2 _moveVec = Input.GetTouch(0).position - prePos;
                        prePos = Input.GetTouch(0).position;

                        // The horizontal move as a fraction of screen width; for example, 48 px on
                        // a 960 px screen gives 0.05.
                        float deltaPerc = _moveVec.x / Screen.width;
                        
                        //解决边界问题
                        if (middlePos > 0) {
                            // For example, with middlePos 0.5 a delta of 0.05 would reach 0.55, so
                            // it is cut to 0.025.
                            if (middlePos + deltaPerc > rightBoundry) {
                                deltaPerc = rightBoundry - middlePos;
                            }
                        } else {
                            if (middlePos + deltaPerc < leftBoundry) {
                                deltaPerc = leftBoundry - middlePos;
                            }
                        }

                        moveAll(deltaPerc);
                        // The speed is recorded per second so the flick test does not depend on
                        // frame rate.
                        speedQueue.updateQueue(deltaPerc / Time.deltaTime);

                    } else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
                        // The state changes first, resetting alignMoveSpeed to its minimum, and
                        // then prepareAlignMove sets the target and direction.
                        setState(SwiperState.ALIGN_MOVE);
                        prepareAlignMove();
                    }
                } else {
                    if (Input.GetMouseButtonDown(0)) {
                        prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    
                    } else if (Input.GetMouseButton(0)) {
                        Vector2 _moveVec = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - prePos;
                        prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                        float deltaPerc = _moveVec.x / Screen.width;

                        //解决边界问题
                        if (middlePos > 0) {
                            if (middlePos + deltaPerc > rightBoundry) {
                                deltaPerc = rightBoundry - middlePos;
                            }
                        } else {
                            if (middlePos + deltaPerc < leftBoundry) {
                                deltaPerc = leftBoundry - middlePos;
                            }
                        }

                        moveAll(deltaPerc);
                        speedQueue.updateQueue(deltaPerc / Time.deltaTime);

                    } else if(Input.GetMouseButtonUp(0)){
                        setState(SwiperState.ALIGN_MOVE);
                        prepareAlignMove();
                    }
                }
                break;
            case SwiperState.ALIGN_MOVE:
                // Speed is six times the remaining distance while more than 0.1 remains; for
                // example, 0.3 left gives 1.8 per second. In the final stretch the last speed is
                // kept, so the glide does not crawl.
                if (Mathf.Abs(remainLengthToAlign) > 0.1f) {
                    alignMoveSpeed = 6 * Mathf.Abs(remainLengthToAlign);
                }
                
                float deltaDist = alignMoveSpeed * Time.deltaTime;
                if (isMovePositiveDirection) {
                    
                    // If this step would pass the target, it moves by exactly the remaining
                    // distance and stops.
                    if (remainLengthToAlign - deltaDist < 0) {
                        deltaDist = remainLengthToAlign;
                        moveAll(deltaDist);
                        setState(SwiperState.STOP);
                    } else {
                        remainLengthToAlign -= deltaDist;
                        moveAll(deltaDist);
                    }
                    
                } else {
                    // This mirrors the positive case: remainLengthToAlign is negative here, so
                    // deltaDist is its magnitude.
                    if (remainLengthToAlign + deltaDist > 0) {
                        deltaDist = -remainLengthToAlign;
                        moveAll(-deltaDist);
                        setState(SwiperState.STOP);
                    } else {
                        remainLengthToAlign += deltaDist;
                        moveAll(-deltaDist);
                    }
                }
                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Repeated requests for the same state are ignored, so the enter actions run once per change.
    /// </summary>
    void setState(SwiperState newState) {
        if (state == newState) {
            return;
        }

        state = newState;
        onStateEnter(newState);
    }

    void onStateEnter(SwiperState newState) {
        switch (newState) {
            case SwiperState.STOP:

                // The centred item's index minus one matches the enum values: item 0 gives LEFT
                // and item 2 gives RIGHT.
                ShowPosType lastPosType = (ShowPosType)(getCenterItemIndex() - 1);
                if (lastPosType != currentPosType) {
                    currentPosType = lastPosType;
                    uiChampionships.onChangeSwiperPos(currentPosType);
                }
                break;
            case SwiperState.HAND_HOLD:

                // Old speeds are dropped so that a new drag's flick test uses only its own motion.
                speedQueue.clear();

                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    if (Input.touchCount > 0) {
                        prePos = Input.GetTouch(0).position;
                    }
                } else {
                    prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
                break;
            case SwiperState.ALIGN_MOVE:
                alignMoveSpeed = minAlignMoveSpeed;
                break;
            default:
                break;
        }
    }

    private void prepareAlignMove() {
        //根据当前位置和之前的 滑动速度 决定对齐类型
        if (middlePos > 0) {
            // Past the outer panel, the swiper pulls back to it; for example, middlePos 0.45 gives
            // -0.05.
            if (middlePos > UIChampionshipsSwiper.space) {
                this.remainLengthToAlign = -(middlePos - UIChampionshipsSwiper.space);
            } else {
                // When the release was fast enough, it snaps in the direction of the average
                // speed.
                if (Mathf.Abs(speedQueue.avarageValue) > minAlignMoveSpeed) {
                    remainLengthToAlign = getToStandardLengthBySpeedDirection(speedQueue.avarageValue);
                } else {
                    float offPercent = 0.5f;
                    // On a slow release it snaps to the nearer stop. For example, middlePos 0.25
                    // leaves 0.25, which is over 0.2, so it moves +0.15 to 0.4; middlePos 0.15
                    // moves -0.15 to 0.
                    float surPos = middlePos % UIChampionshipsSwiper.space;
                    if (surPos > UIChampionshipsSwiper.space * offPercent) {
                        remainLengthToAlign = UIChampionshipsSwiper.space - surPos;
                    } else {
                        remainLengthToAlign = -surPos;
                    }
                }
            }
        } else {
            if (middlePos < -UIChampionshipsSwiper.space) {
                remainLengthToAlign = -UIChampionshipsSwiper.space - middlePos;
            } else {
                if (Mathf.Abs(speedQueue.avarageValue) > minAlignMoveSpeed) {
                    remainLengthToAlign = getToStandardLengthBySpeedDirection(speedQueue.avarageValue);
                } else {
                    float offPercent = 0.5f;
                    float surPos = middlePos % UIChampionshipsSwiper.space;
                    // The same test on the negative side: for example, -0.3 moves -0.1 to -0.4,
                    // and -0.1 moves back to 0.
                    if (surPos < -UIChampionshipsSwiper.space * offPercent) {
                        remainLengthToAlign = -UIChampionshipsSwiper.space - surPos;
                    } else {
                        remainLengthToAlign = -surPos;
                    }
                }

            }
        }

        //决定滚动方向
        if (remainLengthToAlign > 0) {
            isMovePositiveDirection = true;
        } else {
            isMovePositiveDirection = false;
        }
    }

    /// <summary>
    /// Picks the target on the same side as middlePos, either 0 or ±space, from the sign of the
    /// speed. For example, middlePos 0.1 with a positive speed returns 0.3, which reaches 0.4.
    /// </summary>
    private float getToStandardLengthBySpeedDirection(float speed) {
        if (middlePos > 0) {
            if (speed > 0) {
                return UIChampionshipsSwiper.space - middlePos;
            } else {
                return -middlePos;
            }
        } else {
            if (speed > 0) {
                return -middlePos;
            } else {
                return -UIChampionshipsSwiper.space - middlePos;
            }
        }
    }

    #region 远程参数操作函数

    /// <summary>
    /// setItemPos places an item at an absolute relative position, while moveItem shifts it by a
    /// delta.
    /// </summary>
    private void setItemPos(Transform item, float pos) {
        item.position = new Vector3(getRealTexturePos(pos), item.position.y, item.position.z);
    }

    private void moveItem(Transform item, float delta) {
        item.position = new Vector3(item.position.x + delta, item.position.y, item.position.z);
    }

    /// <summary>
    /// Every drag and glide step goes through here, which keeps middlePos matching the items'
    /// actual x.
    /// </summary>
    private void moveAll(float delta) {
        this.middlePos += delta;
        for (int i = 0; i < swiperItems.Length; i++) {
            moveItem(swiperItems[i], delta);
        }
    }

    private float getRealTexturePos(float offsetedPos) {
        return offsetedPos + textureOffset;
    }

    private float getOffsetedPos(float realPos) {
        return realPos - textureOffset;
    }

    #endregion

    /// <summary>
    /// Touch pixels are normalised by screen size before the test; for example, (480, 320) on a 960
    /// × 640 screen becomes (0.5, 0.5).
    /// </summary>
    private bool isInInputRect(Vector2 touchPos) {
        //将touchPos转换成屏幕%，并与relativeInputRect比
        Vector2 relativeTouchPos = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
        return MathHelper.isInRect(relativeInputRect, relativeTouchPos);
    }

    private bool isInExcludeRect(Vector2 touchPos) {
        Vector2 relativeTouchPos = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
        return MathHelper.isInRect(excludeInputRect, relativeTouchPos);
    }

    /// <summary>
    /// Starts a glide to a panel without user input. The request is ignored while already aligning
    /// or when that panel is already current. For example, MIDDLE to RIGHT gives a target of -0.4
    /// and a remaining distance of -0.4. The UI is notified only when the glide reaches STOP.
    /// </summary>
    public void moveTo(ShowPosType posType) {

        if (state == SwiperState.ALIGN_MOVE) {
            return;
        }

        if (currentPosType == posType) {
            return;
        }

        float pos = (int)posType * (-space);

        remainLengthToAlign = pos - middlePos;

        //决定滚动方向
        if (remainLengthToAlign > 0) {
            isMovePositiveDirection = true;
        } else {
            isMovePositiveDirection = false;
        }

        setState(SwiperState.ALIGN_MOVE);
    }

    /// <summary>
    /// Jumps straight to a panel and notifies the UI immediately. Item i is placed at (i - 1) *
    /// space + middlePos, so for LEFT, item 0 lands at 0, which is x 0.5.
    /// </summary>
    public void setTo(ShowPosType posType) {

        currentPosType = posType;
        uiChampionships.onChangeSwiperPos(currentPosType);
        middlePos = (int)posType * (-space);

        for (int i = 0; i < swiperItems.Length; i++) {
            setItemPos(swiperItems[i], (i - 1) * space + middlePos);
        }
    }

    /// <summary>
    /// Returns the first item within 0.2 of centre, or -1 when none is close enough.
    /// </summary>
    private int getCenterItemIndex() {
        for (int i = 0; i < swiperItems.Length; i++) {
            float pos = 0;
            pos = getOffsetedPos(swiperItems[i].transform.position.x);

            if (Mathf.Abs(pos) < 0.2f) {
                return i;
            }
        }

        return -1;
    }
}
