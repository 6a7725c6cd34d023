using UnityEngine;

/// <summary>
/// Quarterback-side snap receiver: places itself behind the center and sets the hand-off point and
/// the running back's position.
/// </summary>
public class SnapReceiveRole : BaseRole
{
	// offset from ball to child
	public static Vector3 offsetBallFromRB = new Vector3 (0.057f, 1.003f, 0.642f);

	// offset from center to snap receiver
	public static Vector3 snapReceiverOffsetFromCenter = new Vector3 (0, 0, -1.002f);

	// offset from RB to snaper receiver
	public static Vector3 offsetRBFromSnapReceiver_left = new Vector3 (-0.731f, 0f, -0.909f);
	public static Vector3 offsetRBFromSnapReceiver_right = new Vector3 (0.730f, 0, -0.909f);

	// ffset from ball hand to child
	public static Vector3 offsetBallHandPassFromSnapReceiver_left = new Vector3 (-0.723f, 0, -0.512f);
	public static Vector3 offsetBallHandPassFromSnapReceiver_right = new Vector3 (0.696f, 0, -0.157f);

	// offset from snap receiver go back
	public static Vector3 snapReceiveGoBackOffset = new Vector3 (0, 0, snapReceiverOffsetFromCenter.z - 0.455f);

	public const float goBackTime = 1f;

	public StateMachine<SnapReceiveRole> stateMachine;

	public Regulator timeRegulator = new Regulator (1f);

	// time wait to pick up ball optional
	public float timeToWait = 0;

	public bool isHandReceive = false;

	// set true when the hand pass goes to the right
	public bool isRightPass;

	public Vector3 receivePos;

	public Vector3 receiveDirection;
	
	public override void start (Player owner)
	{
		base.start (owner);
		stateMachine = new StateMachine<SnapReceiveRole> (this);
		stateMachine.setGlobalState(GlobalSnapReceiveState.getInstance());
	}
	
	public override void enter (Player owner)
	{
		base.enter (owner);
		player.team.snapReceiver = player;
		isHandReceive = false;

		// wheather has real center
		if (player.team.isExistCenter) {
			Transform ball = player.getBallHolder ().transform;
			transform.position = ball.position + ball.rotation * snapReceiverOffsetFromCenter;
		}
		// This is set true after the center check, so a hand receive is always used.
		isHandReceive = true;

		stateMachine.initState (SnapReciveReadyState.getInstance());

		setRBReceiveType ();
	}
	
	public override void exit ()
	{
		stateMachine.exitState ();
	}

	public void setRBReceiveType()
	{
		if(Stadium.getInstance ().offensiveType != OffensiveType.RUN)
		{
			return;
		}
		// Only NORMAL plays set up a hand-off. The running back needs a non-empty runPath, because
		// its first point decides the pass side.
		Player RB = player.team.RBReceiver;
		if (RB == null) {
			if(GameController.isDebugLog)
			{
				Debug.LogError ("can't get RB");
			}
			return;
		}
		Vector3 RBPathDir = RB.runPath [0];
		
		// Right and left are in the player's own frame, so the x test flips when attacking
		// backward.
		if (player.getAttackDireciton () == AttackDirection.FORWARD) {
			if (RBPathDir.x > 0) {
				isRightPass = true;
			}else{
				isRightPass = false;
			}
		} else {
			if (RBPathDir.x < 0) {
				isRightPass = true;
			}else{
				isRightPass = false;
			}
		}

		// set hand receive pos according to current position and RB's directone
		Vector3 goBackPos = transform.position + transform.rotation*snapReceiveGoBackOffset;
		if (isRightPass) {
			receivePos = goBackPos + transform.rotation * offsetBallHandPassFromSnapReceiver_right;
		} else {
			receivePos = goBackPos + transform.rotation * offsetBallHandPassFromSnapReceiver_left;
		}

		// set RB position
		float distanceFromSnapReceiver = 4;
		Vector3 directionRBFromSnapReceiver = (RB.transform.position - receivePos).normalized;

		// Puts the running back 4 units from the hand-off point, keeping its current bearing.
		RB.transform.position = receivePos + distanceFromSnapReceiver * directionRBFromSnapReceiver;
	}

	public override void onMessage(Telegram telegram)
	{
		base.onMessage (telegram);
		stateMachine.handleMessage (telegram);
	}

	public override void update (float deltaTime)
	{
		stateMachine.update (deltaTime);
	}
}
