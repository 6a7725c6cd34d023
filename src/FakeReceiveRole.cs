/*
 * Makes a player act out catching a pass. It picks a receive animation, predicts where the ball
 * comes down to catch height, runs there and plays the catch. enter falls back to PASSING_SHOW
 * when no animation is usable, or when the user's team controls play and the spot lies more than
 * 90° behind the player. update counts down the ball's remaining flight time and starts the catch
 * once less time is left than the animation lasts. It may then switch to TACKLE, or to
 * AFTER_RECEIVE_SLOW_FOLLOW after MSG_TEAM_GO_TACKLE.
 */
using UnityEngine;

public class FakeReceiveRole : BaseRole 
{
	public float receiveHeight = 2.544394f;
	public float receiveAnimTime = 0.533f ;
	public Vector2 receiveAnimHorizontalOffset = new Vector2(0.084935f, 0.3162384f);
	private ReceiveDirectionType receiveDirectionType;
	private int currentReceiveType;
	private Vector3 destination;
	private float receivingRunTime;
	private float receivingRunDistance;
	private bool isReceiving;
	private Vector3 startReceivePos;
	private float timeLeftBallFly;
	private bool hasPlayReceiveAnim;
	private bool hasReceivedBall;
	private bool hasArriveDestination;
	public FakeReceiveRole() {

	}

	override public void start(Player owner) {
		base.start(owner);

	}

	override public void enter(Player owner) {
		base.enter(owner);
		// getReceiveType returns -1 when no entry of canReceiveList is usable, which leads to the
		// fallback below.
		currentReceiveType = getReceiveType();
		if (currentReceiveType == -1) {
			player.passingShowType = PassingShowType.LOOK_BALL;
			player.changeRole(RoleType.PASSING_SHOW);
			if (GameController.isDebugLog) {
				Debug.LogError("fake receive error");
			}
			return;
		}
		// The field initialisers are replaced by the chosen animation's catch height, duration and
		// hand offset from ReceiveRole's tables, indexed by the same receive type.
		receiveHeight = ReceiveRole.receiveAnimOffsetList[currentReceiveType].y;
		receiveAnimTime = ReceiveRole.receiveAnimTimeList[currentReceiveType];
		receiveAnimHorizontalOffset = MathHelper.vector3To2(ReceiveRole.receiveAnimOffsetList[currentReceiveType]);

		Vector3 ballPos = player.getBall().position;
		Vector3 ballVelocity =player.getBall().velocity;
		// The destination uses the exact flight time to receiveHeight; only afterwards is up to
		// 0.3 s added, so the catch is slightly late.
		timeLeftBallFly = MathHelper.getBallFlyTime(ballVelocity.y, ballPos.y, receiveHeight);
		destination = getDestination(ballPos, ballVelocity, timeLeftBallFly);
		timeLeftBallFly =  randomTime(timeLeftBallFly, 0.3f);
		if (Vector3.Angle(transform.forward, destination - transform.position) > 90f && Stadium.getInstance().currentCtrlTeam.isUserTeam) {
			player.passingShowType = PassingShowType.LOOK_BALL;
			player.changeRole(RoleType.PASSING_SHOW);
			if (GameController.isDebugLog) {
				Debug.LogError("fake receive error");
			}
			return;
		}
		direction = MathHelper.vector3To2(destination - transform.position).normalized;
		// Speed covers the distance in the time left before the catch animation must start, capped
		// at maxSpeed. For example, 6 m with 2.0 s left and a 0.533 s animation gives about 4.09
		// m/s, which selects the run blend.
		speed = Vector3.Distance(destination, transform.position) / (timeLeftBallFly - receiveAnimTime);
		speed = speed > player.maxSpeed ? player.maxSpeed : speed; 
		if (speed > 3.5f) {
			animationCtrl.blendRun();
		} else if (speed > 2.5f) {
			animationCtrl.blendSlowRun();
		} else {
			animationCtrl.blendWalk();
		}
		hasReceivedBall = false;
		hasArriveDestination = false;
		hasPlayReceiveAnim = false;
		isReceiving = true;
		player.disableCollider();
		player.setAsBallHolder();
	}


	override public void exit() {
		player.enableCollider();
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_TEAM_GO_TACKLE) {
			target = player.getBallHolder();
			hasReceivedBall = true;
		}
	}

	override public void update(float deltaTime)
	{
		if (isReceiving) 
		{ 
			timeLeftBallFly -= deltaTime;
			updateToDestination();
			// Started once. Movement stops here even if the destination was not reached.
			if (timeLeftBallFly < receiveAnimTime && !hasPlayReceiveAnim) {
				hasPlayReceiveAnim = true;
				animationCtrl.receive(currentReceiveType);
				hasArriveDestination = true;
				speed = 0;
				animationCtrl.blendIdle();
			}
			if (hasPlayReceiveAnim && !animationCtrl.isPlaying()) {
				isReceiving = false; 
				animationCtrl.blendIdle(); 
				timeLeftBallFly = 0;
				if (!GameData.isInTutorial && MathHelper.isProbabilityTrue(player.getParameter().d_pass_quickTakleReceiverProbabolity)) {
					player.changeRole(RoleType.TACKLE);
				}
			}
		} else if (hasReceivedBall && Vector3.Distance(target.transform.position, transform.position) > 2) {
			player.changeRole(RoleType.AFTER_RECEIVE_SLOW_FOLLOW);
		}
		
	}

	private int getReceiveType() {
		return MathHelper.getRandomIndexByTrue(player.canReceiveList);
	}

	public Vector3 getDestination(Vector3 ballPos, Vector3 ballVelocity, float ballFlyTime) {
		Vector3 destination;
		Vector3 ballStartPosOnGround = MathHelper.setY(ballPos + ballVelocity * ballFlyTime, 0);
		Quaternion rotation;
		// At kickoff the catch facing is taken as against the attack direction; otherwise it is
		// from the player to the landing point. The hand offset is rotated into that facing and
		// subtracted, so the player stands where its hands, not its body, meet the ball.
		if (Stadium.getInstance().gameStep == GameStep.KICK_OFF) {
			rotation = Quaternion.LookRotation( -player.getAttackDirectionVector3());
		} else {
			rotation = Quaternion.LookRotation(ballStartPosOnGround - transform.position);
		}
		destination = ballStartPosOnGround - rotation * MathHelper.vector2To3(receiveAnimHorizontalOffset);
		destination = randomDestination(destination, 1);
		return destination;
	}

	private void updateToDestination() {
		if (hasArriveDestination) {
			return;
		}
		// Speed copies the target's speed each frame, replacing the value from enter; on arrival
		// the player snaps exactly onto destination.
		speed = target.speed;
		
		if(speed > 3.5f ) {
			animationCtrl.blendRun();
		}
		else if (speed > 2.5f) {
			animationCtrl.blendSlowRun();
		} else {
			animationCtrl.blendWalk();
		}
		smoothFaceCurrentDirection(Time.deltaTime * 10);
		if (isArriveDestination(destination, Time.deltaTime)) {
			speed = 0;
			transform.position = destination;
			hasArriveDestination = true;
			animationCtrl.blendIdle();
		}
	}



	public Vector3 randomDestination(Vector3 des, int length) {
		// Adds an offset of at most length, built from a random point inside the unit circle.
		Vector3 randDirection = MathHelper.vector2To3(Random.insideUnitCircle);
		return des += randDirection * length;
	}

	public float randomTime(float time, float offset) {
		return time += Random.Range(0f, offset);
	}

}
