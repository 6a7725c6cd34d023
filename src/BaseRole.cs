public class BaseRole
{
	public const int ROLE_COUNT = 40;
	public RoleType type;
	public Player player;

	public AnimationController animationCtrl {
		get {
			return player.animationCtrl;
		}
	}
	public UnityEngine.Transform transform {
		get {
			return player.transform;
		}
	}
	public float speed {
		get {
			return player.speed;
		}

		set {
			player.speed = value;
		}
	}

	public UnityEngine.Vector2 direction {
		get {
			return player.direction;
		}

		set {
			player.direction = value;
		}
	}

	public Player target {
		get {
			return player.target;
		}

		set {
			player.target = value;
		}
	}

	/// <summary>
	/// Called once. Use this function for initialization
	/// 角色初始话方法,在角色构造函数后调用
	/// </summary>
	/// <param name="owner">Owner.</param>
	public virtual void start(Player owner)
	{
		player = owner;
	}

	/// <summary>
	/// Called every time this instance is switched this role
	/// 每次进入角色时调用
	/// </summary>
	public virtual void enter(Player owner)
	{
		player = owner;
	}

	/// <summary>
	/// Called every time you switch out from this role
	/// 每次离开当前角色时调用
	/// </summary>
	public virtual void exit()
	{

	}

	public virtual void update(float deltaTime)
	{

	}

	/// <summary>
	/// 角色从全局消息系统中收到消息会通知到给方法. 再根据消息类型进行相应的操作处理
	/// </summary>
	/// <param name="telegram">Telegram.</param>
	public virtual void onMessage(Telegram telegram)
	{
		switch (telegram.message) {

		// 当球落地时
		case MessageType.MSG_BALL_OFF_GROUND:
			// On a ball off the ground, the offense is sad and the defense happy.
			if (player.isOffensive()) {
				player.changeRole(RoleType.SAD);
			} else {
				player.changeRole(RoleType.HAPPY);
			}

			break;

		// 当角色被铲球 
		case MessageType.MSG_TACKLED:

			if (player.isRole(RoleType.TACKLE)) {
				if (((TackleRole)this).stateMachine.isInState(TackleState.getInstance())) {
					if (!player.animationCtrl.isOnceAnimClampForever()) {
						player.delayChangeRole(RoleType.HAPPY, 1.0f);
					}
				} else {
					player.changeRole(RoleType.HAPPY);
				}
			} else if (player.isRole(RoleType.USER)) {
                if (!player.isOffensive()) {
                    // Same pattern as the tackle branch: the cast depends on the USER check above.
                    // Offensive user players keep their role when tackled.
                    if (((UserRole)this).stateMachine.isInState(UserDashState.getInstance()))
                    {
                        if (!player.animationCtrl.isOnceAnimClampForever())
                        {
                            player.delayChangeRole(RoleType.HAPPY, 1.0f);
					}
				} else {
						player.changeRole(RoleType.HAPPY);
					}
				}
			} else if (!player.isRole(RoleType.QB)) {
				if (player.isOffensive()) {
					player.changeRole(RoleType.SAD);
				} else {
					player.changeRole(RoleType.HAPPY);
				}
			}
			break;

		// 当达阵时
		case MessageType.MSG_TOUCH_DOWN:
			if (player.isOffensive()) {
				if (player.isRole(RoleType.USER) || player.isRole(RoleType.QB)) {
					// A tripped USER or QB keeps its current role on a touchdown instead of
					// celebrating.
					if (player.getPlayerState() != PlayerState.TRIP) {
						player.changeRole(RoleType.TOUCH_DOWN_HAPPY);
					}

				} else {
					player.changeRole(RoleType.HAPPY);
				}
			} else {
				player.changeRole(RoleType.SAD);
			}
			break;

		// 当持球跑出边界
		case MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY:
			if (player.isOffensive()) {
				player.changeRole(RoleType.SAD);
			} else {
				player.changeRole(RoleType.HAPPY);
			}
			break;

		// 当进球时
		case MessageType.MSG_GOAL:
			// A goal is the one event here where the offense is happy.
			if (player.isOffensive()) {
				player.changeRole(RoleType.HAPPY);
			} else {
				player.changeRole(RoleType.SAD);
			}
			break;

		// 当未进球时
		case MessageType.MSG_NO_GOAL:
			if (player.isOffensive()) {
				player.changeRole(RoleType.SAD);
			} else {
				player.changeRole(RoleType.HAPPY);
			}
			break;

		// 当球飞出边界 
		case MessageType.MSG_BALL_OUT_BOUNDRY:
			if (player.isOffensive()) {
				player.changeRole(RoleType.SAD);
			} else {
				player.changeRole(RoleType.HAPPY);
			}
			break;

		// 当队伍全体高兴 
		case MessageType.MSG_TEAM_HAPPY:
			player.changeRole(RoleType.HAPPY);
			break;

		// 当队伍全体失意 
		case MessageType.MSG_TEAM_SAD:
			player.changeRole(RoleType.SAD);
			break;
		}
	}

	/// <summary>
	/// 角色接触到触发区域会调用.用于处理角色和触发区域的物理交互
	/// </summary>
	/// <param name="other">Other.</param>
	public virtual void onTriggerEnter(UnityEngine.Collider other)
	{

	}

	public virtual void onCollisionEnter(UnityEngine.Collision collision)
	{

	}

	public bool isFree()
	{
		return true;
	}

	public virtual int getRoleState()
	{
		return 0;
	}

	/// <summary>
	/// Gets the move animation velocity.
	/// </summary>
	/// <returns>The move animation velocity.</returns>
	public virtual UnityEngine.Vector3 getMoveAnimationVelocity()
	{
		return player.velocity;
	}

	/// <summary>
	/// 获取角色当前状态
	/// </summary>
	/// <returns>角色状态</returns>
	public virtual PlayerState getPlayerState()
	{
		return PlayerState.MOVING;
	}

	/// <summary>
	/// Set the face direction.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void faceDirection(UnityEngine.Vector2 direction)
	{
		// A zero vector would give LookRotation no direction, so the current rotation is kept.
		if (direction == UnityEngine.Vector2.zero) {
			return;
		}

		// Only the horizontal plane is used; the 2D y maps to world z, so the player never
		// pitches.
		transform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(direction.x, 0, direction.y));

	}

	// 让角色面部朝向某个方向 
	public void faceDirection(UnityEngine.Vector3 direction)
	{
		if (direction == UnityEngine.Vector3.zero) {
			return;
		}

		transform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(direction.x, 0, direction.z));

	}

	/// <summary>
	/// Faces the player.
	/// </summary>
	/// <param name="otherPlayer">Other player.</param>
	public void facePlayer(Player otherPlayer)
	{
		faceDirection(otherPlayer.transform.position - transform.position);
	}

	/// <summary>
	/// Faces the transform.
	/// </summary>
	/// <param name="otherTransform">Other transform.</param>
	public void faceTransform(UnityEngine.Transform otherTransform)
	{
		faceDirection(otherTransform.position - transform.position);
	}

	/// <summary>
	/// 角色平滑转向
	/// </summary>
	/// <param name="direction">Direction.</param>
	/// <param name="time">Time.</param>
	public void smoothFaceDirection(UnityEngine.Vector3 direction, float time)
	{
		if (direction == UnityEngine.Vector3.zero) {
			return;
		}

		// 插值算法开始 
		UnityEngine.Quaternion targetRot = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(direction.x, 0, direction.z));

		if (GameController.isSampleProfiler) {
			UnityEngine.Profiling.Profiler.BeginSample("smoothFaceDirection");
		}

		// time is the Lerp fraction clamped to 0..1, not seconds; calling this each frame with a
		// small value eases toward the target.
		transform.rotation = UnityEngine.Quaternion.Lerp(transform.rotation, targetRot, time);

		if (GameController.isSampleProfiler) {
			UnityEngine.Profiling.Profiler.EndSample();
		}
	}

	/// <summary>
	/// Smooths the face current direction.
	/// </summary>
	/// <param name="time">Time.</param>
	public void smoothFaceCurrentDirection(float time)
	{
		if (direction == UnityEngine.Vector2.zero) {
			return;
		}

		// 插值算法开始 
		UnityEngine.Quaternion targetRot = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(direction.x, 0, direction.y));

		// 插值算法开始 
		UnityEngine.Quaternion newRot = UnityEngine.Quaternion.Lerp(transform.rotation, targetRot, time);

		if (GameController.isSampleProfiler) {
			UnityEngine.Profiling.Profiler.BeginSample("smoothFaceCurrentDirection");
		}

		transform.rotation = newRot;

		if (GameController.isSampleProfiler) {
			UnityEngine.Profiling.Profiler.EndSample();
		}
	}


	/// <summary>
	/// Determines whether this instance is arrive destination.
	/// </summary>
	/// <returns><c>true</c> if this instance is arrive destination; otherwise, <c>false</c>.</returns>
	/// <param name="destination">Destination.</param>
	/// <param name="deltaTime">Delta time.</param>
	public bool isArriveDestination(UnityEngine.Vector3 destination, float deltaTime)
	{
		// Arrival means being closer than one frame's travel. With speed 0 or deltaTime 0 this is
		// never true.
		if (UnityEngine.Vector3.Distance(transform.position, destination) < deltaTime * speed) {

			return true;
		}
		return false;
	}

	/// <summary>
	/// 判断是否到达目的地
	/// </summary>
	/// <returns><c>true</c> if this instance is arrive destination; otherwise, <c>false</c>.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="desitination">Desitination.</param>
	public bool isArriveDestination(UnityEngine.Vector3 startPos, UnityEngine.Vector3 desitination)
	{
		// True once the player has passed the destination: the vectors from the destination to the
		// player and to the start point opposite ways. Standing exactly on the destination gives
		// 0, which is not counted as arrived.
		return UnityEngine.Vector3.Dot(this.transform.position - desitination, startPos - desitination) < 0;
	}

	/// <summary>
	/// 判断角色是否在体育场运动范围内
	/// </summary>
	/// <returns><c>true</c>, if in stadium was ised, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	public bool isInStadium(UnityEngine.Vector3 pos)
	{
		return player.team.stadium.isInStadium(pos);
	}

	/// <summary>
	/// 判断角色是否在终点区范围内
	/// </summary>
	/// <returns><c>true</c>, if in end zone was ised, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	public bool isInEndZone(UnityEngine.Vector3 pos)
	{
		return player.team.stadium.isInEndZone(player.team.getEndZone(), pos);
	}

    /// <summary>
    /// 交换球. 出手时隐藏角色手中的球，显示独立的球并放到手的位置
    /// </summary>
    public void swapBallWhenThrow()
    {
        // The free ball is activated and moved to the hand before the held ball's renderer is
        // hidden, so exactly one ball is visible.
        player.getBall().gameObject.active = true;
        player.getBall().transform.position = player.ballTransform.position;
        player.ballRender.enabled = false;
    }

    /// <summary>
    /// Swaps the ball when receive.
    /// </summary>
    public void swapBallWhenReceive()
    {
        // Reverse of swapBallWhenThrow: show the held ball and deactivate the free ball.
        player.ballRender.enabled = true;
        player.getBall().gameObject.active = false;
    }

    /// <summary>
    /// 扔出足球
    /// </summary>
    /// <param name="direction">Direction.</param>
    /// <param name="speed">Speed.</param>
    public void throwBall(UnityEngine.Vector3 direction, float speed)
    {
        UnityEngine.Rigidbody ball = player.getBall();
        // The vertical component is fixed at sqrt(2)/2 (about 0.707) while x and z come from the
        // normalized direction, so for a level direction the launch is about 35 degrees up and the
        // resulting speed is about 1.22 times the given speed, not exactly speed.
        ball.velocity = new UnityEngine.Vector3(direction.normalized.x, UnityEngine.Mathf.Sqrt(2) / 2, direction.normalized.z) * speed;
        // The ball is aligned with its horizontal travel; if velocity has no horizontal part,
        // LookRotation gets a zero vector.
        ball.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(ball.velocity.x, 0, ball.velocity.z));
        // The spin axis is the horizontal flight direction, negated; a purely vertical velocity
        // normalizes a zero vector and gives no spin.
        ball.angularVelocity = new UnityEngine.Vector3(ball.velocity.x, 0, ball.velocity.z).normalized * -5120f;
    }

    /// <summary>
    /// Kicks the ball.
    /// </summary>
    /// <param name="direction">Direction.</param>
    /// <param name="speed">Speed.</param>
    /// <param name="angle">Angle.</param>
    public void kickBall(UnityEngine.Vector3 direction, float speed, float angle)
    {
        UnityEngine.Rigidbody ball = player.getBall();
        // The angle is in degrees. With angle 30, y is 0.5, so the launch is about 26.6 degrees
        // and the speed is about 1.12 times speed; the same scaling as throwBall applies.
        ball.velocity = new UnityEngine.Vector3(direction.normalized.x, UnityEngine.Mathf.Sin(angle * UnityEngine.Mathf.Deg2Rad), direction.normalized.z) * speed;
        ball.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(ball.velocity.x, 0, ball.velocity.z));
        ball.angularVelocity = new UnityEngine.Vector3(ball.velocity.x, 0, ball.velocity.z).normalized * -12;
    }
}
