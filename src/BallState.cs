/*
 * Detects the end of a play for the ball. It watches for the ball leaving a fixed rectangle,
 * touching the Ground layer, staying at or below height zero for over two seconds, or being
 * reported as a goal, and broadcasts a message for the outcome. The shared hasSendMessage flag
 * lets only the first of these events send. It stays set until reset returns the ball to its start
 * pose, clears the flags and hides the ball. The trail width and time are set separately for user
 * and opponent passes.
 */
using UnityEngine;

public class BallState : MonoInstance < BallState > {

	private const float TAIL_TIME_USER_PASS = 0.4f;
	private const float TAIL_TIME_OPPOENT_PASS = 2f;
	
	private const float TAIL_WIDTH_USER_PASS = 0.05f;
	private const float TAIL_WIDTH_OPPONENT_PASS = 0.2f;
	
	public Vector3 originPos;
	private Quaternion originRotation;
	
	private bool hasOffGround = false;
	private bool hasOutBoundry = false;

	private bool hasSendMessage = false;
	
	private float underGroudStartTime;
	/// <summary>
	/// Built from an origin plus a width of 48.8 and a height of 115, so the rectangle spans x from
	/// -24.4 to 24.4 and y from -57.5 to 57.5.
	/// </summary>
	private Rect boundryForBall = new Rect(-24.4f, -57.5f, 48.8f, 115f);
	
	public TrailRenderer tail1;
	public TrailRenderer tail2;
	
	void Awake() {
		base.Awake ();
		// The scene position and rotation are kept so that reset can put the ball back there.
		this.originPos = this.transform.position;
		this.originRotation = this.transform.rotation;
		this.gameObject.active = false;
	}
	
	public void setTail(bool isOpponentPass) {
		if (isOpponentPass) {
			tail1.time = TAIL_TIME_OPPOENT_PASS;
			tail2.time = TAIL_TIME_OPPOENT_PASS;
			tail1.startWidth = TAIL_WIDTH_OPPONENT_PASS;
			tail2.startWidth = TAIL_WIDTH_OPPONENT_PASS;
		} else {
			tail1.time = TAIL_TIME_USER_PASS;
			tail2.time = TAIL_TIME_USER_PASS;
			tail1.startWidth = TAIL_WIDTH_USER_PASS;
			tail2.startWidth = TAIL_WIDTH_USER_PASS;
		}
	}
	
	public void reset() {
		transform.position = this.originPos;
		transform.rotation = this.originRotation;
		gameObject.active = false;

		GetComponent<DontGoThroughThings>().reset();
		
		this.hasOffGround = false;
		this.hasOutBoundry = false;
		this.hasSendMessage =false;
		GetComponent<DontGoThroughThings>().enabled = true;
		this.collider.enabled = true;
		this.hasOffGround = false;
		underGroudStartTime = Time.time;
	}

	void Update () {
		// hasOutBoundry is kept apart from hasSendMessage. So the collider and gravity come back
		// when the ball leaves the rectangle, even if another message was already sent.
		if (!hasOutBoundry && !MathHelper.isInRect(boundryForBall, transform.position)) {
			hasOutBoundry = true;
			onOutBoundryEnter();
			revertFromNoCollision();
		}
		
		if (!hasOffGround && !hasSendMessage) {

			// The timer restarts on every frame the body is above zero, so only an unbroken
			// stretch at or below zero counts. Example: if y reaches 0 at time 10 and stays there,
			// the message goes out on the first frame after time 12.
			if (this.rigidbody.position.y > 0) {
				underGroudStartTime = Time.time;
			}

			if (Time.time - underGroudStartTime > 2f) {
				
				if (Stadium.getInstance().offensiveType != OffensiveType.FIELD_GOAL) {
					MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_BALL_OFF_GROUND);
				} else {
					MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_NO_GOAL);
				}
				
				hasOffGround = true;	
				hasSendMessage = true;
			}
		}
	}
	
	public void notFallGround() {
		this.GetComponent<DontGoThroughThings>().enabled = false;
		this.collider.enabled = false;
	}
	
	public void setToNoCollisionBall() {
		this.GetComponent<DontGoThroughThings>().enabled = false;
		this.collider.enabled = false;
		// Unlike notFallGround, this also turns gravity off and zeroes both velocities.
		// revertFromNoCollision turns gravity back on but leaves the velocities at zero.
		this.rigidbody.useGravity = false;
		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.angularVelocity = Vector3.zero;
	}

	public void revertFromNoCollision() {
		this.GetComponent<DontGoThroughThings>().enabled = true;
		this.collider.enabled = true;
		this.rigidbody.useGravity = true;
	}

	/// <summary>
	/// Restarting the timer here keeps time spent inactive out of the two-second check.
	/// </summary>
	void OnEnable() {
		underGroudStartTime = Time.time;
	}

	
	void OnDisable() {

	}

	void OnCollisionEnter(Collision collisionInfo) {
		if (hasOffGround) return;
		if (hasSendMessage) return;
		if (collisionInfo.gameObject.layer != LayerMask.NameToLayer("Ground")) return;
		if (Stadium.getInstance().offensiveType != OffensiveType.FIELD_GOAL) {
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_BALL_OFF_GROUND);
		} else {
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_NO_GOAL);
		}
		
		hasOffGround = true;	
		hasSendMessage = true;
	}

	public void onGoal() {
		if (hasSendMessage) return;
		
		if(Stadium.getInstance().offensiveType == OffensiveType.FIELD_GOAL){
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_GOAL);
		}
		
		// Set even when the play is not a field goal, which blocks any later out-of-bounds or
		// ground message for this play.
		hasSendMessage = true;
	}

	public void onOutBoundryEnter() {
		if (hasSendMessage) return;
		
		if(Stadium.getInstance().offensiveType == OffensiveType.FIELD_GOAL){
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_NO_GOAL);
		}else{
			MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL, MessageType.MSG_BALL_OUT_BOUNDRY);
		}
		
		hasSendMessage = true;
	}

}
