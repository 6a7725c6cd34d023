/*
 * Runs screen transitions for UIBase screens behind a shared curtain overlay. changeUI, showPopUp,
 * hidePopUp and fadeToNextScene record what is changing. Unless the change type is NULL, they also
 * set isChangingUI, and Update then drives the curtain: alpha rises to 0.5, the outgoing screen is
 * hidden, the next frame shows the incoming one, then alpha falls to 0 and the curtain camera is
 * switched off. onChangeEnter, onChangeHalf and onChangeExit run at those three points, moving the
 * coin and VS head bars and notifying the registered listener. The background texture and head
 * bars follow whichever screen is shown.
 */
using UnityEngine;

public class UIController : MonoInstance<UIController> {

	/// <summary>
	/// Scene indices for fadeToNextScene, as int constants so they pass without a cast.
	/// </summary>
	public static class SceneID
	{
		public const int UI = 0;
	}

	/// <summary>
	/// Alpha moves by deltaTime / halfCurtainTime each frame, which is 1.0 per second, so rising
	/// from 0 to the 0.5 midpoint takes about 0.5 s and fading back out takes about another 0.5 s.
	/// </summary>
	private const float halfCurtainTime = 1.0f;
	public UIBase lastUI; //前一个界面
	public UIBase currentUI;//当前界面
	public UIBase uiPopUp;
	public bool isChangingUI;//是否正在切换界面
	public bool isShowingPopUp;
	private bool isPopUpShow;
	private bool isChangingPopUp;
	public UIChangeType uiChangeType;
	public GUITexture background;
	public Texture[] backgroudTextures;
	public UIHeadCoin uiHeadCoin;
	public UIHeadVS uiHeadVS;
	public GUITexture curtain;
	public GameObject curtainCameraObject;
	private bool isHiding;
	/// <summary>
	/// Opened by Start when not null. Being static it outlives this object, which is why OnDestroy
	/// sets it back to null.
	/// </summary>
	public static UIBase startUI;
	public Texture originCurtainTexture;
	public float changingTime;
	public GUITexture cankao;
	
	private UIChangeEvenBase eventListener;
	
	public void registerEventListener(UIChangeEvenBase listener)
	{
		eventListener = listener;
	}

	void Awake()
	{
		base.Awake();
		cankao.gameObject.active = false;
	}
	
	public void OnDestroy()
	{
		base.OnDestroy();
		startUI = null;
	}

	// Use this for initialization
	void Start () {
		originCurtainTexture = curtain.texture;
		// The first transition, started just below, uses the half-black background as its curtain;
		// onChangeExit puts the saved texture back afterwards.
		curtain.texture = backgroudTextures[(int)BackgroundType.HALF_BLACK];
		if (startUI != null)
		{
			initUI(startUI,UIChangeType.FADE);
		}
	}
	
	public void initUI(UIBase uiInit,UIChangeType changeType)
	{
		lastUI = null;
		currentUI = null;
		changeUI(uiInit,changeType);
		// For an animated change, changeUI has just zeroed alpha and entered the hiding phase. At
		// 0.51 the first Update is already past 0.5, so the first screen appears under a half-dark
		// curtain with no fade-in, and then the curtain fades out.
		curtain.color = new Color(curtain.color.r,curtain.color.g,curtain.color.b,0.51f);
	}
	
	// Update is called once per frame
	private bool isDelayOneFrame;
	private bool isFadeToNextScene;
	void Update () {
		if (isChangingUI)
		{
			// Scene-change path: it only fades in, pins alpha at 0.5 and loads the LOADING scene;
			// the return skips all screen swapping below.
			if (isFadeToNextScene)
			{
				float curtainAplha = curtain.color.a;
				curtainAplha += Time.deltaTime/halfCurtainTime;
				if (curtainAplha < 0.5f)
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtainAplha);
				}
				else
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, 0.5f);
					Application.LoadLevel((int)SceneType.LOADING);
				}
				return;
			}
			
			UIBase onChangeLeft = lastUI;
			UIBase onChangeRight = currentUI;
			// For pop-ups the pair is the screen being covered and the screen revealed: showing
			// goes from current to pop-up, hiding goes from pop-up to current. Otherwise the pair
			// is lastUI to currentUI.
			if (isChangingPopUp)
			{
				if (isPopUpShow)
				{
					onChangeLeft = currentUI;
					onChangeRight=  uiPopUp;
				}
				else
				{
					onChangeLeft = uiPopUp;
					onChangeRight = currentUI;
				}
			}
			
			// Midpoint frame, one frame after the old screen was hidden at the 0.5 curtain. The
			// new screen is shown here and onChangeHalf runs, with no alpha change on this frame.
			if (isDelayOneFrame)
			{
				isDelayOneFrame = false;
				if (isChangingPopUp)
				{
					changeUIImp(null,onChangeRight);
				}
				else
				{
					showCurrent();
				}
				onChangeHalf(onChangeLeft,onChangeRight);
			}
			else if (isHiding)
			{
				float curtainAplha = curtain.color.a;
				curtainAplha += Time.deltaTime/halfCurtainTime;
				if (curtainAplha < 0.5f)
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtainAplha);
				}
				else
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, 0.5f);
					isHiding = false;
					isDelayOneFrame = true;
					if (isChangingPopUp)
					{
						if (onChangeLeft != null)
						{
							onChangeLeft.hide();
						}
					}
					else
					{
						hideLast();
					}
				}
			}
			else
			{
				float curtainAplha = curtain.color.a;
				curtainAplha -= Time.deltaTime/halfCurtainTime;
				if (curtainAplha > 0.0f)
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtainAplha);
				}
				else
				{
					curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, 0.0f);
					curtainCameraObject.SetActiveRecursively(false);
					isChangingUI = false;
					onChangeExit(onChangeLeft,onChangeRight);
				}
			}
		}	
	}
	
	public void backToPreUI()
	{
		// Needs both a previous and a current screen, and reuses the last change type. Because
		// changeUI moves currentUI into lastUI, two calls in a row flip between the same two
		// screens.
		if (lastUI != null && currentUI != null)
		{
			changeUI(lastUI,uiChangeType);
		}
	}
	
	public void changeUI(UIBase next,UIChangeType changeType)
	{
		if (next == null) Debug.LogWarning("change to null UI");
		lastUI = currentUI;
		currentUI = next;
		uiChangeType = changeType;
		isChangingUI = true;
		isChangingPopUp = false;
		isDelayOneFrame = false;
		// A NULL change swaps screens at once and only sends onChangeExit to the listener.
		// onChangeEnter, onChangeHalf and the button toggling in this class are skipped.
		if (uiChangeType == UIChangeType.NULL)
		{
			changeUIImp(lastUI,currentUI);
			isChangingUI = false;
			if (eventListener != null)
			{
				eventListener.onChangeExit();
			}
		}
		else
		{
			onChangeEnter(lastUI,currentUI);
		}
	}
	
	private void hideLast()
	{
		if (lastUI != null)
		{
			lastUI.hide();
		}
	}
	
	private void showCurrent()
	{
		UIBase ui = currentUI;
		if (ui != null)
		{
			ui.show();
			if (ui.getBackgroundType() == BackgroundType.NULL)
			{
				background.gameObject.active = false;
			}
			else
			{
				background.gameObject.active = true;
				// BackgroundType values are used as indices into backgroudTextures, so the array
				// order must match the enum.
				background.texture = backgroudTextures[(int)ui.getBackgroundType()];
			}
			
			if (ui.getHeadType() == UIHeadType.COIN)
			{
				uiHeadCoin.titleType = ui.getHeadTitleType();
				uiHeadCoin.show();
				uiHeadVS.hide();
			}
			else if (ui.getHeadType() == UIHeadType.VS_SCORE)
			{
				uiHeadCoin.hide();
				uiHeadVS.show();
			}
			else
			{
				uiHeadCoin.hide();
				uiHeadVS.hide();
			}
		}
		else
		{
			background.gameObject.active = false;
			uiHeadCoin.hide();
			uiHeadVS.hide();
		}
	}
	
	private void changeUIImp(UIBase current,UIBase next)
	{
		if (current != null)
		{
			current.hide();
		}
		if (next != null)
		{
			next.show();
			if (next.getBackgroundType() == BackgroundType.NULL)
			{
				background.gameObject.active = false;
			}
			else
			{
				background.gameObject.active = true;
				background.texture = backgroudTextures[(int)next.getBackgroundType()];
			}
			
			if (next.getHeadType() == UIHeadType.COIN)
			{
				uiHeadCoin.titleType = next.getHeadTitleType();
				uiHeadCoin.show();
				uiHeadVS.hide();
			}
			else if (next.getHeadType() == UIHeadType.VS_SCORE)
			{
				uiHeadCoin.hide();
				uiHeadVS.show();
			}
			else
			{
				uiHeadCoin.hide();
				uiHeadVS.hide();
			}
		}
		else
		{
			background.gameObject.active = false;
			uiHeadCoin.hide();
			uiHeadVS.hide();
		}
	}
	
	private void onChangeEnter(UIBase current,UIBase next)
	{
		if (current != null)
		{
			current.disableButtons();
		}
		curtainCameraObject.SetActiveRecursively(true);
		curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, 0.0f);
		isHiding = true;
		
		if (current != null)
		{
			// A head bar moves out only if the outgoing screen has one and the next screen has
			// none, has another type, or has a COIN head with a different title. For example,
			// COIN/QUICK_FIRE to COIN/CHAMPIONSHIPS moves the coin bar out here and back in at
			// onChangeHalf, while VS_SCORE to VS_SCORE leaves it in place.
			bool isNextDifferentHead = false;
			if (current.getHeadType() == UIHeadType.NULL)
			{
				isNextDifferentHead = false;
			}
			else if (next == null)
			{
				isNextDifferentHead = true;
			}
			else if (next.getHeadType() != current.getHeadType())
			{
				isNextDifferentHead = true;
			}
			else if (current.getHeadType() == UIHeadType.COIN && next.getHeadType() == UIHeadType.COIN)
			{
				if (current.getHeadTitleType() != next.getHeadTitleType())
				{
					isNextDifferentHead = true;
				}
			}
			
			if (isNextDifferentHead)
			{
				if (current.getHeadType() == UIHeadType.COIN)
				{
					uiHeadCoin.startMoveOut(1.0f);
				}
				else 
				{
					uiHeadVS.startMoveOut(1.0f);
				}
			}
		}
		
		if (eventListener != null)
		{
			eventListener.onChangeEnter();
		}
	}
	
	private void onChangeHalf(UIBase current,UIBase next)
	{
		// Uses the fields, not the arguments. lastUI, whose buttons were disabled in onChangeEnter
		// and which is now hidden, gets its buttons back; the just-shown currentUI stays disabled
		// until onChangeExit.
		if (lastUI != null)
		{
			lastUI.enableButtons();
		}
		if (currentUI != null)
		{
			currentUI.disableButtons();
		}
		
		if (next != null)
		{
			bool isNextDifferentHead = false;
			if (next.getHeadType() == UIHeadType.NULL)
			{
				isNextDifferentHead = false;
			}
			else if (current == null)
			{
				isNextDifferentHead = true;
			}
			else if (next.getHeadType() != current.getHeadType())
			{
				isNextDifferentHead = true;
			}
			else if (current.getHeadType() == UIHeadType.COIN && next.getHeadType() == UIHeadType.COIN)
			{
				if (current.getHeadTitleType() != next.getHeadTitleType())
				{
					isNextDifferentHead = true;
				}
			}
			
			if (isNextDifferentHead)
			{
				if (next.getHeadType() == UIHeadType.COIN)
				{
					uiHeadCoin.startMoveIn(1.0f);
				}
				else 
				{
					uiHeadVS.startMoveIn(1.0f);
				}
			}
		}
		
		if (eventListener != null)
		{
			eventListener.onChangeHalf();
		}
	}
	
	private void onChangeExit(UIBase current,UIBase next)
	{
		if (currentUI != null)
		{
			currentUI.enableButtons();
		}
		
		if (isChangingPopUp && !isPopUpShow)
		{
			isShowingPopUp = false;
		}
		
		if (eventListener != null)
		{
			eventListener.onChangeExit();
		}

		curtain.texture = originCurtainTexture;
	}
	
	public void showPopUp(UIBase _uiPopUp,bool isHideCurrentUI,UIChangeType changeType)
	{
		isShowingPopUp = true;
		// With a NULL change, isHideCurrentUI chooses between a full swap, where background and
		// heads follow the pop-up, and an overlay that only disables the current screen's buttons.
		if (changeType == UIChangeType.NULL)
		{
			if (isHideCurrentUI)
			{
				changeUIImp(currentUI,_uiPopUp);
			}
			else
			{
				currentUI.disableButtons();
				_uiPopUp.show();
			}
		}
		else
		{	
			// Animated path: isHideCurrentUI is not consulted, the current screen is hidden at the
			// midpoint, and currentUI and lastUI keep their values.
			uiPopUp = _uiPopUp;
			isChangingUI = true;
			isChangingPopUp = true;
			isPopUpShow = true;
			onChangeEnter(currentUI,_uiPopUp);
		}
	}
	
	public void hidePopUp(UIBase _uiPopUp,UIChangeType changeType)
	{
		if (changeType == UIChangeType.NULL)
		{
			isShowingPopUp = false;
			// If the screen under the pop-up is still shown, it was only overlaid, so just its
			// buttons are restored. Otherwise the screens are swapped back so background and heads
			// follow it again.
			if (currentUI.isShowing())
			{
				currentUI.enableButtons();
				_uiPopUp.hide();
			}
			else
			{
				changeUIImp(_uiPopUp,currentUI);
			}
		}
		else
		{
			uiPopUp = _uiPopUp;
			isChangingUI = true;
			isChangingPopUp = true;
			isPopUpShow = false;
			onChangeEnter(_uiPopUp,currentUI);
		}
	}

	public void fadeToNextScene(int nextLevel)
	{
		GameController.nextLevel = nextLevel;
		isChangingUI = true;
		isFadeToNextScene = true;
		curtain.color = MathHelper.setAlpha(curtain.color, 0.0f);
		curtainCameraObject.SetActiveRecursively(true);

		uiHeadCoin.startMoveOut(1.0f);
		uiHeadVS.startMoveOut(1.0f);
		curtain.texture = backgroudTextures[(int)BackgroundType.HALF_BLACK];

		GameController.hideFeatureView();
	}
}
