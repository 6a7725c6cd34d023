/*
 * Drives a paged horizontal swiper whose items sit one world unit apart along x and move together,
 * with headPos tracking their offset so that page k is centred when headPos is -k. Update runs a
 * three-state machine. STOP waits for a drag inside the input rect, HAND_HOLD moves the items with
 * the pointer's horizontal motion clamped near the ends, and ALIGN_MOVE glides to a page chosen by
 * prepareAlignMove or moveTo before returning to STOP. Entering STOP reports the centred index to
 * the registered UIListEventBase, and setTo jumps to a page without animation.
 */
using UnityEngine;

public class UIAchievementsSwiper : MonoBehaviour
{
	public enum SwiperState
	{
		STOP,
		HAND_HOLD,
		ALIGN_MOVE
	}

	public const float space = 1f;

	/// <summary>
	/// Glide speed in units per second; entering ALIGN_MOVE resets it to minAlignMoveSpeed, and
	/// Update raises it while much distance remains.
	/// </summary>
	public float alignMoveSpeed = 1f;

	/// <summary>
	/// Also the release-speed threshold in prepareAlignMove: an average drag speed above it flips
	/// to the next page in the drag direction.
	/// </summary>
	public float minAlignMoveSpeed = 0.5f;

	public UIAchievementsSwiper.SwiperState state;

	public Transform[] swiperItems;

	/// <summary>
	/// World x of the centre; setTo places item i at textureOffset + headPos + i.
	/// </summary>
	public float textureOffset;

	/// <summary>
	/// Receives per-frame drag speeds in units per second during HAND_HOLD; it is cleared on each
	/// new hold, and its avarageValue is read on release.
	/// </summary>
	private FloatQueue speedQueue = new FloatQueue(4);

	private float remainLengthToAlign;

	private bool isMovePositiveDirection;

	/// <summary>
	/// Offset of item 0 from the centre in page units: 0 shows the first page, -(Length - 1) the
	/// last.
	/// </summary>
	public float headPos;

	/// <summary>
	/// Input area in screen fractions (x, y, width, height), tested against the pointer position
	/// divided by the screen size.
	/// </summary>
	public Rect relativeInputRect = new Rect(0f, 10f / 48f, 1f, 31f / 48f);

	private Vector2 prePos;

	public int currentPos;

	public float outLength = 0.125f;

	private float rightBoundry;

	private float leftBoundry;

	private UIListEventBase listEventListener;

	public void registerEventListener(UIListEventBase listener)
	{
		this.listEventListener = listener;
	}

	private void Start()
	{
		// Bounds must exist before any drag: headPos may reach +outLength at the start and go
		// outLength past the last page at the end, e.g. 3 items and 0.125 give -2.125.
		this.rightBoundry = this.outLength;
		this.leftBoundry = -((this.swiperItems.Length - 1) * 1f + this.outLength);
		this.setTo(0);
	}

	private void Update()
	{
		// A new press inside the input rect interrupts a glide and hands control back to the
		// pointer; presses outside leave the glide running.
		if (this.state == UIAchievementsSwiper.SwiperState.ALIGN_MOVE)
		{
			if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
			{
				Vector2 touchPos = Input.GetTouch(0).position;
				if (Input.GetTouch(0).phase == TouchPhase.Began && this.isInInputRect(touchPos))
				{
					this.setState(UIAchievementsSwiper.SwiperState.HAND_HOLD);
				}
			}
			else
			{
				Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (Input.GetMouseButtonDown(0) && this.isInInputRect(mousePos))
				{
					this.setState(UIAchievementsSwiper.SwiperState.HAND_HOLD);
				}
			}
		}
		switch (this.state)
		{
		case UIAchievementsSwiper.SwiperState.STOP:
			// With a mouse, a held button starts a hold only on frames after the press frame.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(0).phase != TouchPhase.Began)
				{
					Vector2 touchPos = Input.GetTouch(0).position;
					if (this.isInInputRect(touchPos))
					{
						this.setState(UIAchievementsSwiper.SwiperState.HAND_HOLD);
					}
				}
			}
			else if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
			{
				Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (this.isInInputRect(mousePos))
				{
					this.setState(UIAchievementsSwiper.SwiperState.HAND_HOLD);
				}
			}
			break;
		case UIAchievementsSwiper.SwiperState.HAND_HOLD:
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					this.prePos = Input.GetTouch(0).position;
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					Vector2 touchMove = Input.GetTouch(0).position - this.prePos;
					this.prePos = Input.GetTouch(0).position;
					// Pixel motion divided by screen width, so a drag across the whole screen
					// moves one page; e.g. 540 px on a 1080 px screen gives 0.5.
					float dragStep = touchMove.x / Screen.width;
					// Clamp the step: while headPos is positive only the right bound is checked,
					// otherwise only the left. E.g. headPos 0.1 with step 0.05 is cut to 0.025
					// when outLength is 0.125.
					if (this.headPos > 0f)
					{
						if (this.headPos + dragStep > this.rightBoundry)
						{
							dragStep = this.rightBoundry - this.headPos;
						}
					}
					else if (this.headPos + dragStep < this.leftBoundry)
					{
						dragStep = this.leftBoundry - this.headPos;
					}
					this.moveAll(dragStep);
					this.speedQueue.updateQueue(dragStep / Time.deltaTime);
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					// Both calls finish before the next Update, which glides over the distance
					// prepareAlignMove computes; entering ALIGN_MOVE also resets alignMoveSpeed.
					this.setState(UIAchievementsSwiper.SwiperState.ALIGN_MOVE);
					this.prepareAlignMove();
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
					Vector2 mouseMove = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - this.prePos;
					this.prePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					float dragStep = mouseMove.x / Screen.width;
					if (this.headPos > 0f)
					{
						if (this.headPos + dragStep > this.rightBoundry)
						{
							dragStep = this.rightBoundry - this.headPos;
						}
					}
					else if (this.headPos + dragStep < this.leftBoundry)
					{
						dragStep = this.leftBoundry - this.headPos;
					}
					this.moveAll(dragStep);
					this.speedQueue.updateQueue(dragStep / Time.deltaTime);
				}
				else if (Input.GetMouseButtonUp(0))
				{
					this.setState(UIAchievementsSwiper.SwiperState.ALIGN_MOVE);
					this.prepareAlignMove();
				}
			}
			break;
		case UIAchievementsSwiper.SwiperState.ALIGN_MOVE:
			// Speed is four times the remaining distance while that exceeds 0.25, so the glide
			// eases out; below that it keeps its last value, which is minAlignMoveSpeed if the
			// glide started within 0.25.
			if (Mathf.Abs(this.remainLengthToAlign) > 0.25f)
			{
				this.alignMoveSpeed = 4f * Mathf.Abs(this.remainLengthToAlign);
			}
			float alignStep = this.alignMoveSpeed * Time.deltaTime;
			if (this.isMovePositiveDirection)
			{
				// If this frame would overshoot, move exactly the remaining distance and stop so
				// the page lands on its slot.
				if (this.remainLengthToAlign - alignStep < 0f)
				{
					alignStep = this.remainLengthToAlign;
					this.moveAll(alignStep);
					this.setState(UIAchievementsSwiper.SwiperState.STOP);
				}
				else
				{
					this.remainLengthToAlign -= alignStep;
					this.moveAll(alignStep);
				}
			}
			else if (this.remainLengthToAlign + alignStep > 0f)
			{
				alignStep = -this.remainLengthToAlign;
				this.moveAll(-alignStep);
				this.setState(UIAchievementsSwiper.SwiperState.STOP);
			}
			else
			{
				this.remainLengthToAlign += alignStep;
				this.moveAll(-alignStep);
			}
			break;
		}
	}

	private void setState(UIAchievementsSwiper.SwiperState newState)
	{
		if (this.state == newState)
		{
			return;
		}
		this.state = newState;
		this.onStateEnter(newState);
	}

	private void onStateEnter(UIAchievementsSwiper.SwiperState newState)
	{
		switch (newState)
		{
		case UIAchievementsSwiper.SwiperState.STOP:
		{
			// The centred page comes from item positions, not headPos; it is -1 when no item is
			// within half a unit of textureOffset, and currentPos takes it before the listener is
			// told.
			int centerItemIndex = this.getCenterItemIndex();
			if (centerItemIndex != this.currentPos)
			{
				this.currentPos = centerItemIndex;
			}
			if (this.listEventListener != null)
			{
				this.listEventListener.onListEndMove(this.currentPos);
			}
			break;
		}
		case UIAchievementsSwiper.SwiperState.HAND_HOLD:
			// The pointer's current position becomes the drag origin, so the next frame's delta is
			// measured from here.
			this.speedQueue.clear();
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
			if (this.listEventListener != null)
			{
				this.listEventListener.onListStartMove();
			}
			break;
		case UIAchievementsSwiper.SwiperState.ALIGN_MOVE:
			this.alignMoveSpeed = this.minAlignMoveSpeed;
			break;
		}
	}

	/// <summary>
	/// Chooses the glide target. Past either end it returns to that end page; otherwise a release
	/// faster than minAlignMoveSpeed goes to the next page in the drag direction, and a slower one
	/// goes to the nearest page. C# % keeps the sign of headPos, e.g. -1.3 % 1 is -0.3.
	/// </summary>
	private void prepareAlignMove()
	{
		if (this.headPos > 0f)
		{
			this.remainLengthToAlign = -this.headPos;
		}
		else if (this.headPos < -(this.swiperItems.Length - 1) * 1f)
		{
			this.remainLengthToAlign = -(this.swiperItems.Length - 1) * 1f - this.headPos;
		}
		else if (Mathf.Abs(this.speedQueue.avarageValue) > this.minAlignMoveSpeed)
		{
			// With headPos -1.3, a positive average gives 0.3 (to page 1 at -1) and a negative one
			// gives -0.7 (to page 2 at -2).
			if (this.speedQueue.avarageValue > 0f)
			{
				this.remainLengthToAlign = -this.headPos % 1f;
			}
			else
			{
				this.remainLengthToAlign = -(1f + this.headPos % 1f);
			}
		}
		else
		{
			// Nearest page: headPos -1.3 leaves -0.3 and moves +0.3 to -1; headPos -1.7 leaves
			// -0.7, below -0.5, and moves -0.3 to -2.
			float halfPage = 0.5f;
			float remainder = this.headPos % 1f;
			if (remainder < -1f * halfPage)
			{
				this.remainLengthToAlign = -1f - remainder;
			}
			else
			{
				this.remainLengthToAlign = -remainder;
			}
		}
		// Zero counts as negative; the negative branch of ALIGN_MOVE then moves zero and stops on
		// its first frame.
		if (this.remainLengthToAlign > 0f)
		{
			this.isMovePositiveDirection = true;
		}
		else
		{
			this.isMovePositiveDirection = false;
		}
	}

	private void setItemPos(Transform item, float pos)
	{
		item.position = new Vector3(this.getRealTexturePos(pos), item.position.y, item.position.z);
	}

	private void moveItem(Transform item, float delta)
	{
		item.position = new Vector3(item.position.x + delta, item.position.y, item.position.z);
	}

	private void moveAll(float delta)
	{
		this.headPos += delta;
		for (int i = 0; i < this.swiperItems.Length; i++)
		{
			Transform item = this.swiperItems[i];
			this.moveItem(item, delta);
		}
	}

	private float getRealTexturePos(float offsetedPos)
	{
		return offsetedPos + this.textureOffset;
	}

	private float getOffsetedPos(float realPos)
	{
		return realPos - this.textureOffset;
	}

	private bool isInInputRect(Vector2 touchPos)
	{
		Vector2 posRelative = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
		return MathHelper.isInRect(this.relativeInputRect, posRelative);
	}

	/// <summary>
	/// Starts an animated glide to page pos; it is ignored past the last page, during a glide, or
	/// when pos is already current. Update ends the glide in STOP, which reports the page.
	/// </summary>
	public void moveTo(int pos)
	{
		if (pos > this.swiperItems.Length - 1)
		{
			return;
		}
		if (this.state == UIAchievementsSwiper.SwiperState.ALIGN_MOVE)
		{
			return;
		}
		if (this.currentPos == pos)
		{
			return;
		}
		// The target is -pos, matching the negative headPos values at which pages sit in setTo and
		// prepareAlignMove.
		float pagePos = -pos * 1f;
		this.remainLengthToAlign = pagePos - this.headPos;
		if (this.remainLengthToAlign > 0f)
		{
			this.isMovePositiveDirection = true;
		}
		else
		{
			this.isMovePositiveDirection = false;
		}
		this.setState(UIAchievementsSwiper.SwiperState.ALIGN_MOVE);
	}

	/// <summary>
	/// Jumps straight to page pos: reports it, then places every item absolutely at index +
	/// headPos, discarding any drift from relative moves.
	/// </summary>
	public void setTo(int pos)
	{
		if (pos > this.swiperItems.Length - 1)
		{
			return;
		}
		this.currentPos = pos;
		if (this.listEventListener != null)
		{
			this.listEventListener.onListEndMove(this.currentPos);
		}
		this.headPos = -this.currentPos * 1f;
		for (int i = 0; i < this.swiperItems.Length; i++)
		{
			Transform item = this.swiperItems[i];
			this.setItemPos(item, i * 1f + this.headPos);
		}
	}

	/// <summary>
	/// Returns the first item whose world x is within half a unit of textureOffset, or -1.
	/// </summary>
	private int getCenterItemIndex()
	{
		for (int i = 0; i < this.swiperItems.Length; i++)
		{
			float offsetedPos = this.getOffsetedPos(this.swiperItems[i].transform.position.x);
			if (Mathf.Abs(offsetedPos) < 0.5f)
			{
				return i;
			}
		}
		return -1;
	}
}
