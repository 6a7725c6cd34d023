/*
 * Runs a vertical list that scrolls by drag, keeps moving after release, brakes when it passes an
 * edge and then eases back to that edge, using a small state machine. A press inside
 * relativeInputRect starts a drag, and each frame's movement goes through moveAll while per-frame
 * speeds are recorded. On release the averaged speed carries the list in InScreen, where a fixed
 * deceleration slows it. Passing an edge hands off to OutScreen_SlowVelocity for a hard stop, then
 * OutScreen_Return eases the list back and snaps it exactly to the edge. topList and bottomList
 * track the list's edges in pixels alongside the transform, so every move must go through moveAll,
 * and show must run first to reset and measure.
 */
using UnityEngine;

public class UIList : MonoBehaviour {

	public Camera listCamera;
	public GUITexture topItem;
	public GUITexture bottomItem;

	/// <summary>
	/// Edges of the screen and of the list, in pixels; bottomScreen is never assigned, so it stays
	/// 0, the screen's bottom edge.
	/// </summary>
	private float topScreen;
	private float bottomScreen;
	private float topList;
	private float bottomList;

	private const int velocityQueueCount = 8;
	private float realDeltaTime;
	private float lastRealTime;
	private enum ListState{InScreen, Hand, OutScreen_SlowVelocity,OutScreen_Return, CanNotMove}

	private ListState state;
	private Vector2 lastPos;
	private Vector2 offset;
	private float slowAccelerationInScreen = 1500f;
	private float limitSpeed = 2000f;
	private float velocityY;
	/// <summary>
	/// Fling direction (1 or -1) fixed at release; braking stops once velocityY loses this sign, so
	/// deceleration never pushes the list backwards.
	/// </summary>
	private int velocitySign;
	private float slowTimeOutScreen = 0.1f;
	private float startVelocityOutScreen;
	private float returnTimeOutScreen = 0.2f;
	/// <summary>
	/// Signed pixel distance back to the edge: positive when the top has dropped below the screen
	/// top, negative when the bottom has risen above the screen bottom.
	/// </summary>
	private float returnLength;
	private float returnTimeFlag;
	private float preReturnPos;
	private float[] velocityQueue = new float[velocityQueueCount];
	private int velocityQueueIndex;
	private float preAllOfVelocities;

	/// <summary>
	/// Region where a press may start a drag, as fractions of screen width and height.
	/// </summary>
	public Rect relativeInputRect;//0.1~0.9
	
	public GUITexture imgScrollBar;
	public GameObject ojScrollBar;
	
	private float listViewLength;
	private float listScreenLength;
	private float rateScollBar;
	#region FUNCTIONS
	void init()
	{
		// Rebuilds the pixel bookkeeping with the list's bottom at the screen bottom; show zeroes
		// the transform first so these numbers match it.
		topScreen = listCamera.pixelHeight;
		bottomList = bottomScreen;
		//计算列表顶端和底端的纵坐标
		topList = (topItem.transform.position.y - bottomItem.transform.position.y) *listCamera.pixelHeight + topItem.pixelInset.height;
		listScreenLength = topScreen;
		listViewLength = topList - bottomList;
		
		if(topList <= listCamera.pixelHeight)
		{
			setState(ListState.CanNotMove);
		}
		
		// Clears speeds from an earlier drag so they don't leak into the next fling.
		for (int i = 0; i < velocityQueue.Length; i++) {
			velocityQueue[i] = 0;		
		}
		
		velocityQueueIndex = 0;
		
		//滚动条计算
		if(imgScrollBar)
		{
			if(listViewLength <= listScreenLength)
				ojScrollBar.SetActiveRecursively(false);
			else
			{
				// An 800 px screen and a 1600 px list give a rate of 0.5 and a 400 px bar.
				rateScollBar = listScreenLength/listViewLength;
				imgScrollBar.pixelInset = new Rect(0,0,imgScrollBar.pixelInset.width,rateScollBar*listScreenLength);
			}
		}
		forceToTop();
	}
	//-----------------------构造------------------------
	void Start () {
		
	}
	//------------------------开关------------------------
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		if(imgScrollBar != null)
			imgScrollBar.transform.position = MathHelper.setY(imgScrollBar.transform.position, 0);
		
		// Assigned directly, not through setState, so a CanNotMove left from an earlier show is
		// cleared before init measures again.
		state = ListState.InScreen;
		init();
		
		velocityY = 0;
		
		forceToTop();
		if(state != ListState.CanNotMove)
			setState(ListState.InScreen);
	}
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	//--------------------------------------------------
	
	//----------------------逻辑----------------------
	void Update () {
		if(state == ListState.CanNotMove)
			return;

		realDeltaTime = Time.deltaTime;
		if(Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
		{
			Vector2 pos = Input.GetTouch (0).position;
			if (Input.GetTouch (0).phase == TouchPhase.Began)
			{
				if (isInInputRect (pos))
					setState (ListState.Hand);
			}
		}else 
		{
			Vector2 pos = new Vector2(Input.mousePosition.x , Input.mousePosition.y);
			if(Input.GetMouseButtonDown(0))
			{
				if(isInInputRect(pos))
					setState(ListState.Hand);
			}
		}

		//update state
		switch(state)
		{
			
		// The press that entered Hand this frame is also seen below as Began or ButtonDown, which
		// seeds lastPos so the first move has no jump.
		case ListState.Hand:
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					lastPos = Input.GetTouch(0).position;
					offset = Vector2.zero;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					offset = Input.GetTouch(0).position - lastPos;
					lastPos = Input.GetTouch(0).position;
					moveAll(offset.y);
					// Speed in pixels per second, kept in a ring of eight slots that overwrites
					// the oldest.
					velocityQueue[velocityQueueIndex] = offset.y/realDeltaTime;
					velocityQueueIndex = (velocityQueueIndex+1)%velocityQueueCount;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					float temp = 0;
					for (int i = 0; i < velocityQueue.Length; i++) {
						temp+=velocityQueue[i];
					}
					// Divides by all eight slots, so unused ones count as zero: three moves at 600
					// px/s give 1800 / 8 = 225 px/s.
					velocityY = temp/velocityQueueCount;
					for (int i = 0; i < velocityQueue.Length; i++) {
						velocityQueue[i] = 0;		
					}
					velocityQueueIndex = 0;
					
					velocityY = Mathf.Clamp(velocityY,-limitSpeed,limitSpeed);
					if(velocityY >= 0)
						velocitySign = 1;
					else
						velocitySign = -1;
					// A release past an edge skips coasting and goes straight to the snap-back.
					setState(getHandNextState());
				}
			}
			else
			{
				if(Input.GetMouseButtonDown(0))
				{
					lastPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					offset = Vector2.zero;
				}
				else if(Input.GetMouseButton(0))
				{
					offset = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - lastPos;
					lastPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					moveAll(offset.y);
					velocityQueue[velocityQueueIndex] = offset.y/realDeltaTime;
					velocityQueueIndex = (velocityQueueIndex+1)%velocityQueueCount;
				}
				else if(Input.GetMouseButtonUp(0))
				{
					float temp = 0;
					for (int i = 0; i < velocityQueue.Length; i++) {
						temp+=velocityQueue[i];
					}
					velocityY = temp/velocityQueueCount;
					for (int i = 0; i < velocityQueue.Length; i++) {
						velocityQueue[i] = 0;		
					}
					velocityQueueIndex = 0;
					velocityY = Mathf.Clamp(velocityY,-limitSpeed,limitSpeed);
					if(velocityY >= 0)
						velocitySign = 1;
					else
						velocitySign = -1;

					setState(getHandNextState());
				}
			}
			break;
		case ListState.InScreen:
			dampMoveInScreen();
			// Coasting past an edge hands the remaining speed to the overscroll brake.
			if(topList < topScreen ||
			   bottomList > bottomScreen)
			{
				setState(ListState.OutScreen_SlowVelocity);
			}
			break;
		case ListState.OutScreen_SlowVelocity:
			if(slowVeloctiyOutScreen())
			{
				setState(ListState.OutScreen_Return);
			}
			break;
		case ListState.OutScreen_Return:
			if(updateReturn())
			{
				// Cleared so InScreen does not resume coasting after the snap-back.
				velocityY = 0;
				setState(ListState.InScreen);
			}
			break;
		}
	}
	
	void moveAll(float deltaY)
	{
		// The transform moves in viewport units (pixels divided by camera height) while the edge
		// trackers move in pixels, keeping both in step.
		transform.position += new Vector3(0,deltaY/listCamera.pixelHeight,0);
		topList += deltaY;
		bottomList += deltaY;
		
		// The bar moves opposite to the list: at rate 0.5 on an 800 px screen, a 100 px list move
		// shifts it 0.0625 of the screen, i.e. 50 px.
		if(imgScrollBar != null)
			imgScrollBar.transform.position -= new Vector3(0,deltaY*rateScollBar/listScreenLength,0);
	}
	
	void dampMoveInScreen()
	{
		// Slows by 1500 px/s² until the speed is tiny or changes sign; 225 px/s stops in about
		// 0.15 s.
		if(Mathf.Abs(velocityY) > 0.01f && velocityY*velocitySign > 0)
		{
			velocityY -= realDeltaTime*(slowAccelerationInScreen*velocitySign) ;
		}
		else
		{
			velocityY = 0;
		}
		moveAll(velocityY*realDeltaTime);
	}
	
	void forceToTop()
	{
		float distance = topScreen - topList;
		moveAll(distance);
	}
	
	void forceToBottom()
	{
		float distance = bottomScreen - bottomList;
		moveAll(distance);
	}
	
	bool slowVeloctiyOutScreen()
	{
		bool res;
		if(Mathf.Abs(velocityY) > 0.01f && velocityY*velocitySign > 0)
		{
			// Removes startVelocityOutScreen at 1/0.1 per second, so any entry speed is gone in
			// about 0.1 s, a much harder stop than in-screen damping.
			velocityY -= (realDeltaTime*startVelocityOutScreen*(1/slowTimeOutScreen));
			res = false;
		}
		else
		{
			velocityY = 0;
			res = true;
		}
		moveAll(velocityY*realDeltaTime);
		return res;
	}
	
	//返回
	bool updateReturn()
	{
		returnTimeFlag += realDeltaTime;
		if(returnTimeFlag < returnTimeOutScreen)
		{
			// Eased curve over 0.2 s: 0.5·(sin(πt/T − π/2)+1) is 0 at t=0, 0.5 at t=0.1 and 1 at
			// t=0.2, scaled by returnLength.
			float delta = returnLength*0.5f*(Mathf.Sin(returnTimeFlag*Mathf.PI/returnTimeOutScreen - Mathf.PI/2) + 1);

			// Only the change since last frame is applied, because moveAll is relative.
			float dis = delta - preReturnPos;
			preReturnPos = delta;
			moveAll(dis);
			return false;
		}
		//精确定位
		if(topList < topScreen)
		{
			forceToTop();
		}
		else if(bottomList > bottomScreen)
		{
			forceToBottom();
		}
		return true;
	}
	
	void setState(ListState newState)
	{
		// Repeating the current state is ignored, so onStateEnter runs only on a real change.
		if(state == newState)
			return;
		state = newState;
		onStateEnter(newState);
	}
	
	void onStateEnter(ListState newState)
	{
		switch(newState)
		{
		case ListState.Hand:
			break;
		case ListState.InScreen:
			break;
		case ListState.OutScreen_SlowVelocity:
			// Speed at the edge becomes the starting point for the linear brake.
			startVelocityOutScreen = velocityY;
			break;
		case ListState.OutScreen_Return:
			if(topList < topScreen)
			{
				returnLength = topScreen - topList;
			}
			else if(bottomList > bottomScreen)
			{
				returnLength = bottomScreen - bottomList;
			}
			// Restarts the easing clock and curve position for each return.
			returnTimeFlag = 0;
			preReturnPos = 0;			
			break;
		}
	}
	
	ListState getHandNextState()
	{
		if(topList < topScreen || bottomList > bottomScreen)
			return ListState.OutScreen_Return;
		else
			return ListState.InScreen;
	}
	bool isInInputRect(Vector2 touchPos)
	{
		// Turns pixels into 0–1 screen fractions to compare with relativeInputRect.
		Vector2 pos = new Vector2(touchPos.x/Screen.width, touchPos.y/Screen.height);
		return MathHelper.isInRect(relativeInputRect,pos);
	}
	#endregion
}
