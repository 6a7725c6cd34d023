/*
 * Runs a horizontal three-page store (store, upgrade, more coins) that the player drags sideways.
 * After release the pages glide to the nearest page or to the one flung toward. When storeType
 * asks for it, only the more-coins page is shown, as a dialog. All three page transforms move
 * together through moveAll, which keeps middlePos, the logical x of the middle page, in step with
 * them. Update drives a three-state machine: STOP waits for a drag inside relativeInputRect,
 * HAND_HOLD follows the pointer and samples its speed, and ALIGN_MOVE eases toward a page and then
 * returns to STOP. On STOP the centered page is detected again and its title highlighted; state
 * changes go through setState, whose onStateEnter step disables page buttons while dragging and
 * enables them again at rest.
 */
using UnityEngine;

public class UIStoreSwiper : MonoInstance<UIStoreSwiper>, UIBase
{
    /// <summary>
    /// These values double as logical positions: page type p is centered when middlePos equals -p *
    /// space, and p + 1 is the index of its page in swiperItems, uiList, titles and flags.
    /// </summary>
    public enum ShowPosType { LEFT = -1, MIDDLE = 0, RIGHT = 1 };
    public enum SwiperState { STOP = 0, HAND_HOLD = 1, ALIGN_MOVE = 2 }

    /// <summary>
    /// Logical distance between neighbouring pages; page i sits at (i - 1) * space + middlePos.
    /// </summary>
    public const float space = 1.0f;

    /// <summary>
    /// Drag limits for middlePos, 0.125 past the first and last page positions; the drag clamp in
    /// Update uses the same ±1.125 values as literals.
    /// </summary>
    private const float rightBoundry = 1.125f;
    private const float leftBoundry = -1.125f;

	/// <summary>
	/// Set before show. MORE_COINS_DIALOG shows the more-coins page alone as a pop-up; any other
	/// value is cast to ShowPosType to pick the starting page.
	/// </summary>
	public static StoreType storeType ;

    /// <summary>
    /// Page transforms in the fixed order store, upgrade, more coins, filled in Awake; this order
    /// must match ShowPosType + 1.
    /// </summary>
    private Transform[] swiperItems = new Transform[3];
    /// <summary>
    /// The same three pages seen as UIBase, used to switch their buttons off and on when the state
    /// changes.
    /// </summary>
    private UIBase[] uiList = new UIBase[3];

    public UIStore uiStore ;
    public UIUpgrade uiUpgrade;
    public UIMoreCoins uiMoreCoins;

    public GUITexture[] titles;
    public GUITexture[] flags;

    public MyButton btBack;

    /// <summary>
    /// Current swiper phase; change it through setState so that onStateEnter runs.
    /// </summary>
    public SwiperState state;
    /// <summary>
    /// Added to a logical position to get the real transform x, and subtracted again by
    /// getOffsetedPos.
    /// </summary>
    public float textureOffset;
    /// <summary>
    /// Signed logical distance still to travel in ALIGN_MOVE; a positive value moves the pages
    /// right.
    /// </summary>
    private float remainLengthToAlign;
    private bool isMovePositiveDirection;
    /// <summary>
    /// Current glide speed in logical units per second, recomputed each frame as 4 times the
    /// remaining distance while more than 0.25 remains.
    /// </summary>
    public float alignMoveSpeed;
    /// <summary>
    /// Starting glide speed, set when ALIGN_MOVE is entered. It is also the average drag speed a
    /// release must exceed to count as a fling.
    /// </summary>
    public float minAlignMoveSpeed ;
    /// <summary>
    /// Last four drag-speed samples, in screen widths per second; cleared when a hold starts and
    /// averaged on release.
    /// </summary>
    private FloatQueue speedQueue = new FloatQueue(4);
    /// <summary>
    /// Logical x of the upgrade page: 1 shows the store page, 0 the upgrade page, -1 the more-coins
    /// page.
    /// </summary>
    public float middlePos;
    /// <summary>
    /// Pointer position of the previous frame during a drag, in pixels.
    /// </summary>
    Vector2 prePos;
    /// <summary>
    /// Area, in fractions of screen width and height, where a press may start a drag.
    /// </summary>
    public Rect relativeInputRect;
    public ShowPosType currentPosType;

    /// <summary>
    /// Size fraction for titles that are not selected; init turns it into minTextureScale.
    /// </summary>
    public float minScale;
    public Vector2 minTextureScale;

    public GameObject ojCoinTileWhenDialog;
    public GameObject ojTitles;
    public GameObject ojFlags;

    

    private bool isInit = false;
    /// <summary>
    /// Runs once, because minTextureScale depends on the title's pixel size and on the screen size.
    /// show calls it before setTo, whose title restyling reads minTextureScale.
    /// </summary>
    private void init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        float scrW = Screen.width;
        float scrH = Screen.height;
        // A GUITexture's size is its pixelInset plus its scale times the screen size, so a
        // negative scale of this amount shrinks it to minScale of its size. Example: width 200 px,
        // minScale 0.8 and a 1000 px screen give -0.04, which takes off 40 px and leaves 160 px.
        float width = titles[0].pixelInset.width * (1f - minScale) / scrW;
        float height = titles[0].pixelInset.height * (1f -minScale) / scrH; ;
        minTextureScale = new Vector2(-width, -height);
    }

	void Awake () 
	{
        base.Awake();

        // The three arrays share the index order store, upgrade, more coins, which setTo's (i - 1)
        // * space placement and onChangeSwiperPos's posType + 1 lookup rely on.
        uiList[0] = uiStore;
        uiList[1] = uiUpgrade;
        uiList[2] = uiMoreCoins;

        swiperItems[0] = uiStore.transform;
        swiperItems[1] = uiUpgrade.transform;
        swiperItems[2] = uiMoreCoins.transform;

    }

	void Start () 
	{	
	}

    public void show()
    {
        GameController.showFeatureView (FeatureViewPosType.RIGHT);
        gameObject.SetActiveRecursively(true);
        // In swiper mode all three pages are shown and snapped to the page chosen by storeType.
        // init must run before setTo so that unselected titles get the computed shrink scale.
        if (storeType != StoreType.MORE_COINS_DIALOG)
        {
            uiStore.show();
            uiUpgrade.show();
            uiMoreCoins.show();

            init();
            setTo((ShowPosType)storeType);
            ojCoinTileWhenDialog.active = false;
        }
        else
        {
            // Dialog mode shows only the more-coins page, at the origin, and hides titles and
            // flags; Update skips the swipe logic in this mode.
            uiMoreCoins.show();
            uiStore.hide();
            uiUpgrade.hide();            
            uiMoreCoins.transform.position = Vector3.zero;

            
            ojTitles.SetActiveRecursively (false);
            ojFlags.SetActiveRecursively (false);
        }
    }

    public void hide()
    {        
        // Hiding writes coins, item counts and upgrade levels to storage, so changes made on any
        // page are persisted here.
        gameObject.SetActiveRecursively(false);
        uiStore.hide();
        uiUpgrade.hide();
        uiMoreCoins.hide();

        GameData.saveCoins();
        GameData.saveItemsCount();
        GameData.saveUpgradeLevels();
        GameData.saveData();
    }

    public bool isShowing()
    {
        return this.gameObject.active;
    }

    public BackgroundType getBackgroundType()
    {
        return BackgroundType.STADIUM;
    }

    public UIHeadType getHeadType()
    {
        return UIHeadType.COIN;
    }

    public HeadTitleType getHeadTitleType()
    {
        return HeadTitleType.STORE;
    }

    public void enableButtons()
    {
        
    }

    public void disableButtons()
    {
        
    }

    /// <summary>
    /// Highlights the title and flag at index posType + 1 with alpha 0.5 and full size, because a
    /// zero scale leaves only the pixel inset. Every other title and flag is dimmed to alpha 0.25,
    /// and the other titles shrink to minTextureScale.
    /// </summary>
    private void onChangeSwiperPos(ShowPosType posType)
    {
        for (int i = 0; i < titles.Length; i++)
        {
            if ((int)posType + 1 == i)
            {
                titles[i].color = new Color(titles[i].color.r, titles[i].color.g, titles[i].color.b, 0.5f);
                titles[i].transform.localScale = Vector3.zero;
                flags[i].color = new Color(flags[i].color.r, flags[i].color.g, flags[i].color.b, 0.5f);
            }
            else
            {
                titles[i].color = new Color(titles[i].color.r, titles[i].color.g, titles[i].color.b, 0.25f);
                titles[i].transform.localScale = minTextureScale;
                flags[i].color = new Color(flags[i].color.r, flags[i].color.g, flags[i].color.b, 0.25f);
            }
        }
    }


    
    void Update()
    {
        // Nothing runs while the UI controller is in a screen transition.
        if (MonoInstance<UIController>.instance.isChangingUI)
        {
            return;
        }

        // In dialog mode, Escape and the back button close the pop-up and no swiping happens.
        if (storeType == StoreType.MORE_COINS_DIALOG)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                MonoInstance<UIController>.instance.hidePopUp(this, UIChangeType.FADE);
            }
            else if (btBack.isClick)
            {
                // The click flag is cleared here so the same click is not handled again in the
                // next frame.
                btBack.isClick = false;
                MonoInstance<UIController>.instance.hidePopUp(this, UIChangeType.FADE);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // In swiper mode, leaving marks the store creator's object for destruction before
                // going back to the previous screen.
                MonoInstance<UIStoreCreator>.instance.creator.willDestroy = true;
                MonoInstance<UIController>.instance.backToPreUI();
            }
            else if (btBack.isClick)
            {
                btBack.isClick = false;
                MonoInstance<UIStoreCreator>.instance.creator.willDestroy = true;
                MonoInstance<UIController>.instance.backToPreUI();
            }
            else
            {
                // A new press inside the input area interrupts a glide and starts a hold at once.
                // If the centered page has a button in the Actived state, the press is left to
                // that button instead.
                if (this.state == SwiperState.ALIGN_MOVE)
                {
                    if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
                    {
                        Vector2 beganPos = Input.GetTouch(0).position;
                        if (Input.GetTouch(0).phase == TouchPhase.Began && isInInputRect(beganPos))
                        {
                            if ((this.currentPosType == ShowPosType.LEFT && !uiStore.isButtonActived()) || (this.currentPosType == ShowPosType.MIDDLE && !uiUpgrade.isButtonActived()) || (this.currentPosType == ShowPosType.RIGHT && !uiMoreCoins.isButtonActived()))
                            {
                                setState(SwiperState.HAND_HOLD);
                            }
                        }
                    }
                    else
                    {
                        Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        if (Input.GetMouseButtonDown(0) && isInInputRect(mousePos))
                        {
                            if ((this.currentPosType == ShowPosType.LEFT && !uiStore.isButtonActived()) || (this.currentPosType == ShowPosType.MIDDLE && !uiUpgrade.isButtonActived()) || (this.currentPosType == ShowPosType.RIGHT && !uiMoreCoins.isButtonActived()))
                            {
                                setState(SwiperState.HAND_HOLD);
                            }
                        }
                    }
                }

                switch (state)
                {
                    // From rest, a hold starts only once the pointer is already moving or held
                    // past its first frame, so a plain tap goes to the page's buttons and not to
                    // the swiper.
                    case SwiperState.STOP:
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (Input.touchCount > 0)
                            {
                                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                                {

                                    if (Input.GetTouch(0).phase != TouchPhase.Began)
                                    {
                                        Vector2 beganPos = Input.GetTouch(0).position;
                                        if (isInInputRect(beganPos))
                                        {
                                            if ((this.currentPosType == ShowPosType.LEFT && !uiStore.isButtonActived()) || (this.currentPosType == ShowPosType.MIDDLE && !uiUpgrade.isButtonActived()) || (this.currentPosType == ShowPosType.RIGHT && !uiMoreCoins.isButtonActived()))
                                            {
                                                setState(SwiperState.HAND_HOLD);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
                            {
                                Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                if (isInInputRect(mousePos))
                                {
                                    if ((this.currentPosType == ShowPosType.LEFT && !uiStore.isButtonActived()) || (this.currentPosType == ShowPosType.MIDDLE && !uiUpgrade.isButtonActived()) || (this.currentPosType == ShowPosType.RIGHT && !uiMoreCoins.isButtonActived()))
                                    {
                                        setState(SwiperState.HAND_HOLD);
                                    }
                                }
                            }
                        }
                        break;
                    case SwiperState.HAND_HOLD:
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Began)
                            {
                                prePos = Input.GetTouch(0).position;
                            }
                            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
                            {
                                Vector2 delta = Input.GetTouch(0).position - prePos;
                                prePos = Input.GetTouch(0).position;
                                // The horizontal move since the last frame becomes a fraction of
                                // the screen width and is then clamped so middlePos stays within
                                // ±1.125; the side checked follows the sign of middlePos. Example:
                                // middlePos 1.1 plus diff 0.05 would give 1.15, so diff becomes
                                // 0.025.
                                float diff = (delta.x / Screen.width);
                                if (middlePos > 0)
                                {
                                    if (middlePos + diff > 1.125f)
                                    {
                                        diff = 1.125f - middlePos;
                                    }
                                }
                                else if (middlePos + diff < -1.125f)
                                {
                                    diff = -1.125f - middlePos;
                                }
                                moveAll(diff);
                                // The speed samples are in screen widths per second; their average
                                // decides between a fling and a snap to the nearest page on
                                // release.
                                speedQueue.updateQueue(diff / Time.deltaTime);
                            }
                            else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                            {
                                // Entering ALIGN_MOVE resets the glide speed, and prepareAlignMove
                                // then sets the target distance and direction.
                                setState(SwiperState.ALIGN_MOVE);
                                prepareAlignMove();
                            }
                        }
                        else
                        {
                            // Mouse drags follow the same steps as touch, using the button's down,
                            // held and up frames.
                            if (Input.GetMouseButtonDown(0))
                            {
                                prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                            }
                            else if (Input.GetMouseButton(0))
                            {
                                Vector2 delta = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - prePos;
                                prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                                float diff = (delta.x / Screen.width);
                                if (middlePos > 0)
                                {
                                    if (middlePos + diff > 1.125f)
                                    {
                                        diff = 1.125f - middlePos;
                                    }
                                }
                                else if (middlePos + diff < -1.125f)
                                {
                                    diff = -1.125f - middlePos;
                                }
                                moveAll(diff);
                                speedQueue.updateQueue(diff / Time.deltaTime);
                            }
                            else if (Input.GetMouseButtonUp(0))
                            {
                                setState(SwiperState.ALIGN_MOVE);
                                prepareAlignMove();
                            }                            
                        }
                        break;
                    case SwiperState.ALIGN_MOVE:
                        // While more than 0.25 remains, the speed is proportional to the distance,
                        // so the glide slows as it closes in. Below that, the speed set earlier is
                        // kept, or minAlignMoveSpeed if the glide began that close. Example: 0.8
                        // left gives 3.2 units per second, about 0.053 per frame at 60 fps.
                        if (Mathf.Abs(remainLengthToAlign) > 0.25f)
                        {
                            alignMoveSpeed = 4f * Mathf.Abs(remainLengthToAlign);
                        }
                        float movingDistance = alignMoveSpeed * Time.deltaTime;
                        if (isMovePositiveDirection)
                        {
                            // A step that would pass the target is cut to the exact remainder and
                            // the swiper stops, so the pages end exactly on a page position.
                            if (remainLengthToAlign - movingDistance < 0)
                            {
                                movingDistance = remainLengthToAlign;
                                moveAll(movingDistance);
                                setState(SwiperState.STOP);
                            }
                            else
                            {
                                remainLengthToAlign -= movingDistance;
                                moveAll(movingDistance);
                            }
                        }
                        else
                        {
                            // Here remainLengthToAlign is negative, and moveAll(-movingDistance)
                            // moves by exactly that negative remainder. A zero remainder also
                            // lands here and stops at once without moving.
                            if (remainLengthToAlign + movingDistance > 0)
                            {
                                movingDistance = -remainLengthToAlign;
                                moveAll(-movingDistance);
                                setState(SwiperState.STOP);

                            }
                            else
                            {
                                remainLengthToAlign += movingDistance;
                                moveAll(-movingDistance);
                            }
                        }
                        break;
                }
            }
        }
    }

    private void setState(SwiperState newState)
    {
        // A switch to the current state is ignored, so entry actions such as clearing the speed
        // queue run once per real change.
        if (state == newState)
        {
            return;
        }
        state = newState;
        onStateEnter(newState);
    }

    private void onStateEnter(SwiperState newState)
    {
        switch (newState)
        {
            case SwiperState.STOP:
                // getCenterItemIndex gives the index of the page within half a unit of the center,
                // and subtracting 1 turns it into a ShowPosType. Titles are restyled only when the
                // page changed.
                ShowPosType newPosType = (ShowPosType)(getCenterItemIndex() - 1);
                if (newPosType != currentPosType)
                {
                    currentPosType = newPosType;
                    onChangeSwiperPos(currentPosType);
                }

                // Page buttons come back only once the swiper is at rest.
                for (int i = 0; i < uiList.Length; i++)
                {
                    uiList[i].enableButtons();
                }
                break;
            case SwiperState.HAND_HOLD:
                // A new hold starts with no speed samples and with prePos at the current pointer,
                // so the first frame's delta is not a jump from an old position.
                speedQueue.clear();
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (Input.touchCount > 0)
                    {
                        prePos = (Input.GetTouch(0).position);
                    }
                }
                else
                {
                    prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
                for (int i = 0; i < uiList.Length; i++)
                {
                    uiList[i].disableButtons();
                }
                break;
            case SwiperState.ALIGN_MOVE:

                // Glides start at minAlignMoveSpeed, and Update raises the speed while the target
                // is far.
                alignMoveSpeed = minAlignMoveSpeed;
                break;
        }
    }

    /// <summary>
    /// Picks the signed distance to a page position from middlePos and the average release speed.
    /// Past an end page it pulls back to that page; a fast enough release flings to the neighbour
    /// in the speed's direction; a slow one snaps to the nearer page. The sign of the result then
    /// sets the glide direction.
    /// </summary>
    private void prepareAlignMove()
    {
        if (middlePos > 0)
        {
            if (middlePos > 1f)
            {
                // Past the store page, where middlePos is above 1: for example 1.1 gives -0.1,
                // back to 1.
                remainLengthToAlign = -(middlePos - 1f);
            }
            else
            {
                if (Mathf.Abs(speedQueue.avarageValue) > minAlignMoveSpeed)
                {
                    remainLengthToAlign = getToStandardLengthBySpeedDirection(speedQueue.avarageValue);
                }
                else
                {
                    float t = 0.5f;
                    // For 0 < middlePos < 1 the remainder equals middlePos. So 0.3 gives -0.3,
                    // back to the upgrade page at 0, while 0.7 gives +0.3, on to the store page at
                    // 1.
                    float lengthToCrossLine = middlePos % (1f);
                    if (lengthToCrossLine <= ((1f) * t))
                    {
                        remainLengthToAlign = -(lengthToCrossLine);
                    }
                    else
                    {
                        remainLengthToAlign = 1 - lengthToCrossLine;
                    }
                }
            }
        }
        else
        {
            if (middlePos < -1f)
            {
                // Past the more-coins page: -1.1 gives +0.1, back to -1.
                remainLengthToAlign = -(1f + middlePos);
            }
            else
            {
                if (Mathf.Abs(speedQueue.avarageValue) > minAlignMoveSpeed)
                {
                    remainLengthToAlign = getToStandardLengthBySpeedDirection(speedQueue.avarageValue);
                }
                else
                {
                    float t = 0.5f;
                    // In C# the remainder keeps the sign of middlePos, so for -1 < middlePos <= 0
                    // it equals middlePos. So -0.3 gives +0.3 to 0, while -0.7 gives -0.3 to -1.
                    float lengthToCrossLine = middlePos % (1f);
                    if (lengthToCrossLine >= (-(1f) * t))
                    {
                        remainLengthToAlign = -lengthToCrossLine;
                    }
                    else
                    {
                        remainLengthToAlign = -1 - lengthToCrossLine;
                    }
                }
            }
        }

        // A zero distance takes the negative branch, which ALIGN_MOVE handles by stopping at once.
        if (remainLengthToAlign > 0)
        {
            isMovePositiveDirection = true;
        }
        else
        {
            isMovePositiveDirection = false;
        }
    }

    /// <summary>
    /// Returns the distance to whichever of the two pages around middlePos lies on the side of the
    /// speed's sign. So 0.3 with positive speed gives 0.7, to the store page, and with negative
    /// speed -0.3, to 0. Likewise -0.4 gives 0.4 to 0 for positive speed and -0.6 to -1 for
    /// negative speed.
    /// </summary>
    private float getToStandardLengthBySpeedDirection(float speed)
    {
        if (middlePos > 0)
        {
            if (speed > 0)
            {
                return (1f - middlePos);
            }
            else
            {
                return (-middlePos);
            }
        }
        else
        {
            if (speed > 0)
            {
                return (-middlePos);
            }
            else
            {
                return (-(middlePos + 1f));
            }
        }
    }

    private void setItemPos(Transform item, float pos)
    {
        // Places a page at an absolute logical position through textureOffset, keeping its y and
        // z.
        item.position = new Vector3(getRealTexturePos(pos), item.position.y, item.position.z);
    }

    private void moveItem(Transform item, float delta)
    {
        item.position = new Vector3(item.position.x + delta, item.position.y, item.position.z);
    }

    /// <summary>
    /// Moves every page and middlePos by the same delta, so middlePos keeps tracking the middle
    /// page.
    /// </summary>
    private void moveAll(float delta)
    {
        middlePos += delta;
        for (int i = 0; i < swiperItems.Length; i++)
        {
            moveItem(swiperItems[i], delta);
        }
    }

    private float getRealTexturePos(float offsetedPos)
    {
        return offsetedPos + textureOffset;
    }

    private float getOffsetedPos(float realPos)
    {
        return realPos - textureOffset;
    }

    private bool isInInputRect(Vector2 touchPos)
    {
        // Converts pixel coordinates to fractions of the screen before testing them against
        // relativeInputRect.
        Vector2 relativeTouchPos = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
        return MathHelper.isInRect(relativeInputRect, relativeTouchPos);
    }        

    /// <summary>
    /// Starts a glide to a page from code; the upgrade page uses it to send the player to RIGHT
    /// when coins are short. It is ignored during a glide or when that page is already current.
    /// From the upgrade page (middlePos 0) to RIGHT the target is -1, so the distance is -1 and the
    /// direction negative.
    /// </summary>
    public void moveTo(ShowPosType posType)
    {
        if (state == SwiperState.ALIGN_MOVE) { return; }
        if (currentPosType == posType) { return; }
        float standardPos = ((int)posType * space) * -1;
        remainLengthToAlign = (standardPos - middlePos);
        if (remainLengthToAlign > 0)
        {
            isMovePositiveDirection = true;
        }
        else
        {
            isMovePositiveDirection = false;
        }
        setState(SwiperState.ALIGN_MOVE);
    }

    /// <summary>
    /// Snaps straight to a page with no glide and restyles the titles, without changing the state.
    /// For LEFT, middlePos becomes 1 and the pages land at 0, 1 and 2, so the store page is
    /// centered.
    /// </summary>
    public void setTo(ShowPosType posType)
    {
        currentPosType = posType;
        onChangeSwiperPos(currentPosType);

        middlePos = (((int)posType * space) * -1);
        for (int i = 0; i < swiperItems.Length; i++ )
        {
            setItemPos(swiperItems[i], ((i - 1) * space + middlePos));
        }
    }

    /// <summary>
    /// Returns the first page whose logical x is within 0.5 of the center, or -1 if none is.
    /// </summary>
    private int getCenterItemIndex()
    {
        for (int i = 0; i < swiperItems.Length; i++)
        {
            float pos = 0f;
            pos = getOffsetedPos(swiperItems[i].transform.position.x);
            if (Mathf.Abs(pos) < 0.5f)
            {
                return i;
            }
        }
        return -1;
    }
}
