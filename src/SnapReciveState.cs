/*
 * Catches a snapped ball by playing a receive animation and moving the ball to the hands in step
 * with it. When told the snap is out, it records start and target points and the time left before
 * the catch moment, and switches the ball to no collision; update then moves the ball in a
 * straight line each frame. Once the animation passes the catch time, the player takes the ball,
 * collision is restored and the game start is broadcast. After the animation ends, the player
 * becomes user or QB.
 */
using UnityEngine;

public class SnapReciveState : State<SnapReceiveRole>
{
	/// <summary>
	/// Catch moment in seconds into the receive animation, about 0.467.
	/// </summary>
	private static float receiveDelayTime = 7.0f / 15.0f;
	public static Vector3 receiveAnimOffset = new Vector3(0.098f, 1.561f, 0.622f);
	
	public AnimationState snapReceiveAnim;
	public bool hasRecevied;
	
	public bool isUpdateBall;
	public Vector3 ballStartPos;
	public Vector3 ballTargetPos;
	public float ballMoveTime;
	
	private static SnapReciveState instance;
	
	private SnapReciveState()
	{
		
	}
	
	public static SnapReciveState getInstance()
	{
		if(instance == null)
		{
			instance = new SnapReciveState();
		}
		
		return instance;
	}
	
	public override void enter (SnapReceiveRole owner)
	{
		hasRecevied = false;
		isUpdateBall = false;
		
		snapReceiveAnim = owner.animationCtrl.getAnimationState("footballer_ballcarrier_receiving_near_02");
		owner.animationCtrl.snapReceive();
	}
	
	public override void exit (SnapReceiveRole owner)
	{
		snapReceiveAnim = null;
	}
	
	public override void onMessage (SnapReceiveRole owner, Telegram telegram)
	{
		if(telegram.message == MessageType.MSG_HAS_SNAP_OUT)
		{
			isUpdateBall = true;
			ballStartPos = owner.player.getBall().transform.position;
			ballTargetPos = owner.transform.position + owner.transform.rotation * receiveAnimOffset;
			// Time left until the catch moment: an animation at 0.3 s gives about 0.167 s. It is
			// floored at 0.001 so the division in update never uses zero or a negative time.
			ballMoveTime = receiveDelayTime - snapReceiveAnim.time;
			if(ballMoveTime < 0.001f)
				ballMoveTime = 0.001f;
			
			owner.player.getBall().GetComponent<BallState>().setToNoCollisionBall();
		}
	}
	
	public override void update (SnapReceiveRole owner, float deltaTime)
	{
		if(isUpdateBall && !hasRecevied)
		{
			Transform ballTransform = owner.player.getBall().transform;
			ballTransform.position += (ballTargetPos - ballStartPos) * deltaTime / ballMoveTime;
		}
		
		
		if(!hasRecevied && snapReceiveAnim.time > receiveDelayTime)
		{
			hasRecevied = true;
			owner.swapBallWhenReceive();
			owner.player.getBall().GetComponent<BallState>().revertFromNoCollision();
			owner.player.setAsBallHolder();
			MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.STADIUM, MessageType.MSG_START_GAME);
			MessageDispatcher.broadcastMessage(owner.player, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_START_GAME);
		}
		
		if(hasRecevied && !owner.animationCtrl.isPlaying())
		{
			if(owner.player.team.isUserTeam)
			{
				owner.player.changeRole(RoleType.USER);
			}
			else
			{
				owner.player.changeRole(RoleType.QB);
			}
		}
	}
}
