/*
 * Drives a looping carousel of UIAlignListItem entries along x or y, spaced space apart around
 * textureOffset, each drawn smaller and fainter by distance from the centre. Update runs a state
 * machine. STOP waits for a drag that began inside the input rect, HAND_HOLD moves items with the
 * pointer, SLOW_DOWN coasts a fast release down, and ALIGN_MOVE snaps to a slot before returning
 * to STOP. moveAll wraps entries that pass boundryForReturn to the far end and reports centre
 * changes. Entering STOP snaps every item to its slot, enables the centred button and reports the
 * centred index. With isDynamicAddItem clear, Start lays the items out; otherwise addItem is
 * followed by postAddItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIAlignList : MonoBehaviour
{
	public enum ListState
	{
		STOP,
		HAND_HOLD,
		SLOW_DOWN,
		ALIGN_MOVE
	}

	public enum MoveType
	{
		HORIZONTAL,
		VERTICAL
	}

	public UIAlignList.ListState state;

	public UIAlignList.MoveType moveType;

	public bool isDynamicAddItem;

	public List<UIAlignListItem> items;

	/// <summary>
	/// Distance between neighbouring slots in world units along the move axis; it also sets the
	/// scale and alpha falloff.
	/// </summary>
	public float space = 0.3555f;

	/// <summary>
	/// World coordinate of the centre slot on the move axis.
	/// </summary>
	public float textureOffset = 0.3335f;

	/// <summary>
	/// Both the speed of the final snap and the release-speed threshold below which a release skips
	/// SLOW_DOWN.
	/// </summary>
	public float alignMoveSpeed = 0.5f;

	private FloatQueue speedQueue = new FloatQueue(4);

	/// <summary>
	/// Distance moved since the list last stopped; it is reset to 0 on STOP and in setItemToCenter,
	/// so its remainder modulo space tells how far items are from their slots.
	/// </summary>
	private float headPos;

	private Vector2 prePos;

	private float remainLengthToAlign;

	private bool isMovePositiveDirection;

	private float speed;

	private int speedSign;

	/// <summary>
	/// Kept between releases: SLOW_DOWN sets it to twice the speed while the speed exceeds 1,
	/// otherwise the previous value stays, starting at 2.
	/// </summary>
	private float deceleration = 2f;

	public float minScale = 0.2f;

	/// <summary>
	/// Set by init to negated texture-size fractions; updateItemFace multiplies it by a 0..1 scale.
	/// </summary>
	public Vector2 minTextureScale;

	public Rect relativeInputRect = new Rect(0f, 10f / 48f, 1f, 31f / 48f);

	private bool isTouchEnterInInputRect;

	private Vector2 touchStartPos;

	/// <summary>
	/// Set on entering SLOW_DOWN; ALIGN_MOVE then snaps forward unless within a tenth of space of
	/// the slot behind.
	/// </summary>
	private bool hasThroughSlowDown;

	/// <summary>
	/// Set by init to (Count / 2 + 1) slots from the centre, e.g. 1.24425 for 5 items at 0.3555; an
	/// item beyond it jumps Count * space to the other end.
	/// </summary>
	private float boundryForReturn;

	public Camera renderCamera;

	private UIListEventBase listEventListener;

	/// <summary>
	/// Pixels the pointer must travel from its start before a drag that began on a pressed centre
	/// button turns into scrolling.
	/// </summary>
	private float minDistanceForTouchBtToMove = 20f;

	public int currentCenterIndex;

	/// <summary>
	/// When set, Update returns at once, so dragging, coasting and snapping all pause.
	/// </summary>
	public bool isIgnoreInput;

	private bool isInit;

	/// <summary>
	/// Written only by getCenterItem; entering STOP reports it after fixItems and getCenterItem
	/// refresh it.
	/// </summary>
	private int centerIndex;

	public void registerEventListener(UIListEventBase listener)
	{
		this.listEventListener = listener;
	}

	/// <summary>
	/// Clearing isInit lets the next postAddItems measure and lay out the new items.
	/// </summary>
	public void clearItems()
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			UnityEngine.Object.Destroy(this.items[i].gameObject);
		}
		this.items.Clear();
		this.isInit = false;
	}

	/// <summary>
	/// Only appends and reparents; positions come from postAddItems.
	/// </summary>
	public void addItem(UIAlignListItem item)
	{
		this.items.Add(item);
		item.transform.parent = base.transform;
	}

	/// <summary>
	/// Places index Count / 2 at the centre: with 5 items and space 0.3555 the offsets are -0.711,
	/// -0.3555, 0, 0.3555 and 0.711. Afterwards only the centred item's button is enabled.
	/// </summary>
	private void initPos()
	{
		float startPos = -this.space * (float)(this.items.Count / 2);
		for (int i = 0; i < this.items.Count; i++)
		{
			Transform t = this.items[i].transform;
			this.setItemPos(t, startPos + i * this.space);
			this.updateItemFace(this.items[i]);
			this.items[i].disableButton();
		}
		this.getCenterItem().enableButton();
	}

	/// <summary>
	/// init does nothing after its first run, so initPos re-applies the layout for items added
	/// since.
	/// </summary>
	public void postAddItems()
	{
		this.init();
		this.initPos();
	}

	/// <summary>
	/// Moves all items until the given item's offset is 0, going through moveAll so wrapping and
	/// centre-change events apply. That position becomes the new rest: headPos 0, the listener gets
	/// the index, and only the centred button is enabled.
	/// </summary>
	public void setItemToCenter(int index)
	{
		this.init();
		float offsetedPos = this.getOffsetedPos(this.items[index].transform.position);
		this.moveAll(-offsetedPos);
		this.headPos = 0f;
		if (this.listEventListener != null)
		{
			this.listEventListener.onListEndMove(index);
		}
		for (int i = 0; i < this.items.Count; i++)
		{
			this.items[i].disableButton();
		}
		this.getCenterItem().enableButton();
	}

	private void init()
	{
		if (this.isInit)
		{
			return;
		}
		this.isInit = true;
		// An empty list still marks the list initialised, so later calls return early until
		// clearItems resets the flag.
		if (this.items.Count == 0)
		{
			if (GameController.isDebugLog)
			{
				Debug.LogError("forget to Add item to this list");
			}
			return;
		}
		// Sizes come from renderCamera's pixel rectangle when one is set, else from the full
		// screen.
		float viewWidth = Screen.width;
		float viewHeight = Screen.height;
		if (this.renderCamera != null)
		{
			viewWidth = this.renderCamera.pixelWidth;
			viewHeight = this.renderCamera.pixelHeight;
		}
		// For a 200 px wide texture, minScale 0.2 and a 1000 px view this is 0.16, stored below as
		// -0.16.
		float textureScaleX = this.items[0].getTextureWeight() * (1f - this.minScale) / viewWidth;
		float textureScaleY = this.items[0].getTextureHeight() * (1f - this.minScale) / viewHeight;
		this.minTextureScale = new Vector2(-textureScaleX, -textureScaleY);
		this.boundryForReturn = (this.items.Count * 0.5f + 1f) * this.space;
		float startPos = -this.space * (float)(this.items.Count / 2);
		for (int i = 0; i < this.items.Count; i++)
		{
			Transform t = this.items[i].transform;
			this.setItemPos(t, startPos + i * this.space);
			this.updateItemFace(this.items[i]);
			this.items[i].disableButton();
		}
		this.getCenterItem().enableButton();
	}

	private void Start()
	{
		if (!this.isDynamicAddItem)
		{
			this.init();
		}
	}

	private void Update()
	{
		if (this.isIgnoreInput)
		{
			return;
		}
		// While not stopped, a new press inside the input rect takes over at once, interrupting
		// coasting or snapping.
		if (this.state != UIAlignList.ListState.STOP)
		{
			if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
			{
				Vector2 touchPos = Input.GetTouch(0).position;
				if (Input.GetTouch(0).phase == TouchPhase.Began && this.isInInputRect(touchPos))
				{
					this.setState(UIAlignList.ListState.HAND_HOLD);
				}
			}
			else
			{
				Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (Input.GetMouseButtonDown(0) && this.isInInputRect(mousePos))
				{
					this.setState(UIAlignList.ListState.HAND_HOLD);
				}
			}
		}
		switch (this.state)
		{
		case UIAlignList.ListState.STOP:
			// A drag counts only if its press began inside the input rect. If the centred button
			// is not Actived, holding starts at the first move. If it is, the pointer must first
			// move more than minDistanceForTouchBtToMove pixels, and the button returns to Normal
			// before scrolling.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						Vector2 touchPos = Input.GetTouch(0).position;
						if (this.isInInputRect(touchPos))
						{
							this.isTouchEnterInInputRect = true;
						}
						else
						{
							this.isTouchEnterInInputRect = false;
						}
						this.touchStartPos = touchPos;
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						Vector2 touchPos = Input.GetTouch(0).position;
						if (this.isTouchEnterInInputRect)
						{
							if (!this.getCenterItem().isButtonActived())
							{
								this.setState(UIAlignList.ListState.HAND_HOLD);
							}
							else if (Vector2.Distance(this.touchStartPos, touchPos) > this.minDistanceForTouchBtToMove)
							{
								this.getCenterItem().enableButton();
								this.setState(UIAlignList.ListState.HAND_HOLD);
							}
						}
					}
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (this.isInInputRect(mousePos))
				{
					this.isTouchEnterInInputRect = true;
				}
				else
				{
					this.isTouchEnterInInputRect = false;
				}
				this.touchStartPos = mousePos;
			}
			else if (Input.GetMouseButton(0))
			{
				Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (this.isTouchEnterInInputRect)
				{
					if (!this.getCenterItem().isButtonActived())
					{
						this.setState(UIAlignList.ListState.HAND_HOLD);
					}
					else if (Vector2.Distance(this.touchStartPos, mousePos) > this.minDistanceForTouchBtToMove)
					{
						this.getCenterItem().enableButton();
						this.setState(UIAlignList.ListState.HAND_HOLD);
					}
				}
			}
			break;
		case UIAlignList.ListState.HAND_HOLD:
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					this.prePos = Input.GetTouch(0).position;
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					Vector2 touchDelta = Input.GetTouch(0).position - this.prePos;
					this.prePos = Input.GetTouch(0).position;
					if (this.moveType == UIAlignList.MoveType.HORIZONTAL)
					{
						// Pixel motion as a fraction of the screen width (or height below), so a
						// full-screen drag moves one world unit.
						float dragStep = touchDelta.x / Screen.width;
						this.moveAll(dragStep);
						this.speedQueue.updateQueue(dragStep / Time.deltaTime);
					}
					else
					{
						float dragStep = touchDelta.y / Screen.height;
						this.moveAll(dragStep);
						this.speedQueue.updateQueue(dragStep / Time.deltaTime);
					}
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					// The averaged speed decides between snapping at once (at most alignMoveSpeed)
					// and coasting in SLOW_DOWN; speedSign keeps the direction for deceleration.
					this.speed = this.speedQueue.avarageValue;
					if (this.speed >= 0f)
					{
						this.speedSign = 1;
					}
					else
					{
						this.speedSign = -1;
					}
					if (Mathf.Abs(this.speed) <= this.alignMoveSpeed)
					{
						this.setState(UIAlignList.ListState.ALIGN_MOVE);
					}
					else
					{
						this.setState(UIAlignList.ListState.SLOW_DOWN);
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonDown(0))
				{
					this.prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
				else if (Input.GetMouseButton(0))
				{
					Vector2 mouseDelta = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - this.prePos;
					this.prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					if (this.moveType == UIAlignList.MoveType.HORIZONTAL)
					{
						float dragStep = mouseDelta.x / Screen.width;
						this.moveAll(dragStep);
						this.speedQueue.updateQueue(dragStep / Time.deltaTime);
					}
					else
					{
						float dragStep = mouseDelta.y / Screen.height;
						this.moveAll(dragStep);
						this.speedQueue.updateQueue(dragStep / Time.deltaTime);
					}
				}
				else if (Input.GetMouseButtonUp(0))
				{
					this.speed = this.speedQueue.avarageValue;
					if (GameController.isDebugLog)
					{
						MonoBehaviour.print(this.speed);
					}
					if (this.speed >= 0f)
					{
						this.speedSign = 1;
					}
					else
					{
						this.speedSign = -1;
					}
					if (Mathf.Abs(this.speed) <= this.alignMoveSpeed)
					{
						this.setState(UIAlignList.ListState.ALIGN_MOVE);
					}
					else
					{
						this.setState(UIAlignList.ListState.SLOW_DOWN);
					}
				}
			}
			break;
		case UIAlignList.ListState.SLOW_DOWN:
		{
			// Coasts at speed while shrinking its magnitude by deceleration per second; e.g. speed
			// 3 sets deceleration 6, leaving 2.4 after 0.1 s. At alignMoveSpeed or below it hands
			// over to ALIGN_MOVE.
			float delta = this.speed * Time.deltaTime;
			this.moveAll(delta);
			if (Mathf.Abs(this.speed) > 1f)
			{
				this.deceleration = Mathf.Abs(this.speed) * 2f;
			}
			if (Mathf.Abs(this.speed) > this.alignMoveSpeed)
			{
				this.speed -= Time.deltaTime * (this.deceleration * this.speedSign);
			}
			else
			{
				this.setState(UIAlignList.ListState.ALIGN_MOVE);
			}
			break;
		}
		case UIAlignList.ListState.ALIGN_MOVE:
		{
			float alignStep = this.alignMoveSpeed * Time.deltaTime;
			if (this.isMovePositiveDirection)
			{
				// The last step moves by the centred item's distance from the centre rather than
				// the stored remainder, so that item lands on the centre; with no centred item it
				// uses the remainder.
				if (this.remainLengthToAlign - alignStep < 0f)
				{
					UIAlignListItem centerItem = this.getCenterItem();
					if (centerItem == null)
					{
						alignStep = this.remainLengthToAlign;
					}
					else
					{
						alignStep = Mathf.Abs(this.getOffsetedPos(centerItem.transform.position));
					}
					this.moveAll(alignStep);
					this.setState(UIAlignList.ListState.STOP);
				}
				else
				{
					this.remainLengthToAlign -= alignStep;
					this.moveAll(alignStep);
				}
			}
			else if (this.remainLengthToAlign + alignStep > 0f)
			{
				UIAlignListItem centerItem = this.getCenterItem();
				if (centerItem == null)
				{
					alignStep = -this.remainLengthToAlign;
				}
				else
				{
					alignStep = Mathf.Abs(this.getOffsetedPos(centerItem.transform.position));
				}
				this.moveAll(-alignStep);
				this.setState(UIAlignList.ListState.STOP);
			}
			else
			{
				this.remainLengthToAlign += alignStep;
				this.moveAll(-alignStep);
			}
			break;
		}
		}
	}

	private void setState(UIAlignList.ListState newState)
	{
		if (this.state == newState)
		{
			return;
		}
		this.state = newState;
		this.onStateEnter(newState);
	}

	private void onStateEnter(UIAlignList.ListState newState)
	{
		switch (newState)
		{
		case UIAlignList.ListState.STOP:
			// fixItems runs first, so getCenterItem finds the centred item on an exact slot and
			// centerIndex is current when the listener is told.
			this.fixItems();
			this.getCenterItem().enableButton();
			this.headPos = 0f;
			this.isTouchEnterInInputRect = false;
			if (this.listEventListener != null)
			{
				this.listEventListener.onListEndMove(this.centerIndex);
			}
			break;
		case UIAlignList.ListState.HAND_HOLD:
			if (this.listEventListener != null)
			{
				this.listEventListener.onListStartMove();
			}
			this.hasThroughSlowDown = false;
			// No button stays enabled while the list moves; STOP re-enables only the centred one.
			this.disableItems();
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.touchCount > 0)
				{
					this.prePos = Input.GetTouch(0).position;
				}
			}
			else
			{
				this.prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			this.speedQueue.clear();
			break;
		case UIAlignList.ListState.SLOW_DOWN:
			this.hasThroughSlowDown = true;
			break;
		case UIAlignList.ListState.ALIGN_MOVE:
			// Picks a slot from headPos modulo space; after coasting, the snap point drops to a
			// tenth of space. E.g. space 0.3555 and headPos 0.1: after coasting, 0.1 exceeds
			// 0.03555 and the list moves 0.2555 forward, otherwise 0.1 back.
			if (this.headPos > 0f)
			{
				float remainder = this.headPos % this.space;
				float snapFraction = 0.5f;
				if (this.hasThroughSlowDown)
				{
					snapFraction = 0.1f;
				}
				if (remainder > this.space * snapFraction)
				{
					this.remainLengthToAlign = this.space - remainder;
				}
				else
				{
					this.remainLengthToAlign = -remainder;
				}
			}
			else
			{
				float remainder = this.headPos % this.space;
				float snapFraction = 0.5f;
				if (this.hasThroughSlowDown)
				{
					snapFraction = 0.1f;
				}
				if (remainder < -this.space * snapFraction)
				{
					// Same as -space - remainder: for headPos -0.3 at space 0.3555 this moves -0.0555
					// to one full slot back.
					this.remainLengthToAlign = -this.space - this.headPos % this.space;
				}
				else
				{
					this.remainLengthToAlign = -remainder;
				}
			}
			// Zero takes the negative branch, which finishes on the next frame.
			if (this.remainLengthToAlign > 0f)
			{
				this.isMovePositiveDirection = true;
			}
			else
			{
				this.isMovePositiveDirection = false;
			}
			break;
		}
	}

	/// <summary>
	/// Moves each item, wraps it by Count * space past boundryForReturn (1.7775 for 5 items at
	/// 0.3555), refreshes its look, and reports a new centre when an item lies within half a space.
	/// The centre test uses the position before wrapping.
	/// </summary>
	private void moveAll(float delta)
	{
		this.headPos += delta;
		for (int i = 0; i < this.items.Count; i++)
		{
			Transform transform = this.items[i].transform;
			this.moveItem(transform, delta);
			float offsetedPos = this.getOffsetedPos(transform.position);
			if (offsetedPos > this.boundryForReturn)
			{
				this.moveItem(transform, -(float)this.items.Count * this.space);
			}
			else if (offsetedPos < -this.boundryForReturn)
			{
				this.moveItem(transform, this.items.Count * this.space);
			}
			this.updateItemFace(this.items[i]);
			if (this.listEventListener != null && Mathf.Abs(offsetedPos) < this.space * 0.5f && i != this.currentCenterIndex)
			{
				this.listEventListener.onListMoveChangeCenter(this.currentCenterIndex, i);
				this.currentCenterIndex = i;
			}
		}
	}

	private void setItemPos(Transform item, float pos)
	{
		if (this.moveType == UIAlignList.MoveType.HORIZONTAL)
		{
			item.position = new Vector3(this.getRealTexturePos(pos), item.position.y, item.position.z);
		}
		else
		{
			item.position = new Vector3(item.position.x, this.getRealTexturePos(pos), item.position.z);
		}
	}

	private void moveItem(Transform item, float delta)
	{
		if (this.moveType == UIAlignList.MoveType.HORIZONTAL)
		{
			item.position = new Vector3(item.position.x + delta, item.position.y, item.position.z);
		}
		else
		{
			item.position = new Vector3(item.position.x, item.position.y + delta, item.position.z);
		}
	}

	private float getRealTexturePos(float offsetedPos)
	{
		return offsetedPos + this.textureOffset;
	}

	private float getOffsetedPos(Vector3 realPos)
	{
		if (this.moveType == UIAlignList.MoveType.HORIZONTAL)
		{
			return realPos.x - this.textureOffset;
		}
		return realPos.y - this.textureOffset;
	}

	/// <summary>
	/// Returns the first item within half a space of the centre, or null, and records its index in
	/// centerIndex and currentCenterIndex.
	/// </summary>
	private UIAlignListItem getCenterItem()
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			float offsetedPos = this.getOffsetedPos(this.items[i].transform.position);
			if (Mathf.Abs(offsetedPos) < this.space * 0.5f)
			{
				this.centerIndex = i;
				this.currentCenterIndex = i;
				return this.items[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Snaps each item to the nearest multiple of space. With space 0.3555, offset 0.4 leaves
	/// 0.0445 and moves back to 0.3555; offset -0.3 leaves -0.3, over half a space, and moves
	/// -0.0555 to -0.3555.
	/// </summary>
	private void fixItems()
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			float offsetedPos = this.getOffsetedPos(this.items[i].transform.position);
			float remainder = offsetedPos % this.space;
			float delta = 0f;
			if (Mathf.Abs(remainder) > this.space * 0.5f)
			{
				delta = Mathf.Sign(remainder) * (this.space - Mathf.Abs(remainder));
			}
			else
			{
				delta = -remainder;
			}
			this.moveItem(this.items[i].transform, delta);
			this.updateItemFace(this.items[i]);
		}
	}

	/// <summary>
	/// localScale runs from zero at the centre to minTextureScale two spaces out; alpha runs from
	/// 0.5 at the centre to 0.25 one space out and beyond.
	/// </summary>
	private void updateItemFace(UIAlignListItem item)
	{
		float offsetedPos = this.getOffsetedPos(item.transform.position);
		float scale = this.getScale(offsetedPos);
		float alpha = this.getAlpha(offsetedPos);
		item.transform.localScale = new Vector3(scale * this.minTextureScale.x, scale * this.minTextureScale.y, 0f);
		float textureAlpha = alpha * 0.25f + 0.25f;
		item.guiTexture.color = new Color(item.guiTexture.color.r, item.guiTexture.color.g, item.guiTexture.color.b, textureAlpha);
	}

	private float getScale(float offsetedPos)
	{
		float scale = Mathf.Abs(offsetedPos) / (this.space * 2f);
		scale = Mathf.Clamp01(scale);
		return scale;
	}

	private float getAlpha(float offsetedPos)
	{
		float distanceRatio = Mathf.Abs(offsetedPos) / this.space;
		distanceRatio = Mathf.Clamp01(distanceRatio);
		return 1f - distanceRatio;
	}

	private void disableItems()
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			this.items[i].disableButton();
		}
	}

	/// <summary>
	/// The pointer is divided by the screen size even when renderCamera is set, so the rect is
	/// always in screen fractions.
	/// </summary>
	private bool isInInputRect(Vector2 touchPos)
	{
		Vector2 posRelative = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
		return MathHelper.isInRect(this.relativeInputRect, posRelative);
	}
}
