/*
 * Catches the snapped ball. On MSG_HAS_SNAP_OUT it records a straight path from the ball to a
 * catch point offset from the holder and turns off the ball's collision. Update then moves the
 * ball along that path for ballMoveTime seconds. Once the time is used up, the ball is swapped
 * into the holder's hand and collision returns. The holder then becomes ball holder, start-game is
 * broadcast, and the holder moves to the put-down state.
 */
using UnityEngine;

public class HolderReciveState : State<HolderRole>
{
	public static Vector3 receiveAnimOffset = new Vector3 (0.492f, 0.874f, 0.006f);

	static HolderReciveState instance;

	/// <summary>
	/// These fields live on the single shared instance, so only one ball transfer is tracked at a
	/// time.
	/// </summary>
	public bool isUpdateBall;
	public Vector3 ballStartPos;
	public Vector3 ballTargetPos;
	public float ballMoveTime;
	public float ballMoveTimeStep;

	HolderReciveState ()
	{
	}

	public static HolderReciveState getInstance ()
	{
		if (instance == null) {
			instance = new HolderReciveState ();
		}
		
		return instance;
	}
	
	public override void onMessage (HolderRole owner, Telegram telegram)
	{
		if (telegram.message == MessageType.MSG_HAS_SNAP_OUT) {
			Debug.Log ("holder: MSG_HAS_SNAP_OUT");
			
			isUpdateBall = true;
			
			ballStartPos = owner.player.getBall ().transform.position;
			// The offset is rotated by the holder's rotation, so the catch point turns with the
			// holder.
			ballTargetPos = owner.transform.position + (owner.transform.rotation * receiveAnimOffset);
			ballMoveTime = 0.2f;
			ballMoveTimeStep = 0f;
			owner.player.getBall().GetComponent<BallState>().setToNoCollisionBall();
		}
	}
	
	public override void enter (HolderRole owner)
	{
		isUpdateBall = false;
	}
	
	public override void update (HolderRole owner, float deltaTime)
	{
		if (isUpdateBall) {
			Transform ballTrans = owner.player.getBall().transform;
			// Each frame adds the fraction deltaTime / ballMoveTime of the full path. For example,
			// a 0.05 s frame out of 0.2 s moves the ball a quarter of the way.
			ballTrans.position += (ballTargetPos - ballStartPos) * deltaTime / ballMoveTime;
			
			ballMoveTimeStep += deltaTime;
			
			if (ballMoveTimeStep > ballMoveTime) {
				owner.swapBallWhenReceive ();
				owner.player.getBall().GetComponent<BallState>().revertFromNoCollision();
				owner.player.setAsBallHolder ();
				MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_START_GAME);
                MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_START_GAME);
				owner.stateMachine.changeState(HolderPutDownState.getInstance());
			}
		}
	}
}
