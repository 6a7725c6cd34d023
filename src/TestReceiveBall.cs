/*
 * Predicts where a thrown ball will fall to a fixed catch height and, if a run there fits in the
 * flight time, turns toward that spot, runs, plays the catch clip as landing nears and swaps the
 * flying ball for the held one. canReceive only predicts and stores the run distance; onThrowBall
 * repeats the prediction and starts the sequence. When not receiving, a team mate patrols back and
 * forth along x.
 */
using UnityEngine;

public class TestReceiveBall : MonoBehaviour {
	
	private const float MAX_SPEED = 8.0f;
	private float receiveHeight = 2.544394f;
	
	public Transform holder;
	public Transform ballTransform;
	public Transform rightArm;
	public SkinnedMeshRenderer ball_skin;
	public Rigidbody ball_throw;
	
	public TestReceiverController reciverCtrl;
	
	private AnimationState run;
	private AnimationState idle;
	private AnimationState receiveAnim;
	
	private float speed = 4;
	private Vector3 destination;
	
	private float receivingRunTime;
	private float receivingRunDistance;
	
	private bool isReceiving;
	
	private Vector3 startReceivePos;
	
	private float timeFlag;
	
	public bool isTeamMate;
	public bool isMan_Mark;
	public Transform man_Mark_Target;
	
	//receiving anim
	private float receiveAnimTime = 0.533f;
	private Vector2 receiveAnimHorizontalOffset = new Vector2(0.084935f, 0.3162384f);
	
	//turning
	private bool hasTurn;
	private float turnTimeFlag;
	private float turnTime = 0.2f;
	private Quaternion startRotation;
	
	// Use this for initialization
	void Start () {
		
		idle = holder.animation["footballer_defender_idle_02"];
		idle.layer = -2;
		idle.enabled = true;
		idle.weight = 1;
		
		run = holder.animation["footballer_defender_run"];
		run.layer = -1;
		run.weight = 0;
		run.enabled = true;
		
		ball_skin.enabled = false;
		
		if(isTeamMate)
		{
			rigidbody.velocity= Vector3.right * 4;
		}
	}
	
	private bool hasPlayReceiveAnim;
	private bool hasReceivedBall;
	// Update is called once per frame
	void Update () {
	
		if(isReceiving)
		{
			// Counts down from the predicted flight time, going negative when the ball should
			// arrive.
			timeFlag -= Time.deltaTime;
			
			if(!hasTurn)
			{
				if(turnTimeFlag < turnTime)
				{
					// Turn progress advances by the fixed step and lerps from the stored start
					// rotation to the run direction over turnTime.
					turnTimeFlag += Time.fixedDeltaTime;
					
			
					Quaternion targetRotation = Quaternion.FromToRotation(Vector3.forward, destination - startReceivePos);
					transform.rotation = Quaternion.Lerp(startRotation, targetRotation, turnTimeFlag / turnTime);
				}
				else
				{
					//once only
					hasTurn = true;
					transform.rotation = Quaternion.FromToRotation(Vector3.forward, destination - startReceivePos);
					holder.animation.Blend("footballer_defender_run", 1, 0.1f);
				}
			}
			else
			{
				updateToDestination();
			}
			
			if(timeFlag < 0)
			{
				if(!hasReceivedBall)
				{
					hasReceivedBall = true;
					swapBallWhenReceive();
				}
			}
			else if(timeFlag < receiveAnimTime && !hasPlayReceiveAnim)
			{
				// Starts the catch clip once the remaining flight time is shorter than
				// receiveAnimTime, so the clip ends about when the ball lands.
				hasPlayReceiveAnim = true;
				holder.animation.CrossFade("footballer_ballcarrier_receiving_near_01", 0.1f);
			}
						
			//receiveAnim finish
			if(hasPlayReceiveAnim && !holder.animation.IsPlaying("footballer_ballcarrier_receiving_near_01"))
			{
				// When the catch clip has stopped, the sequence ends and the controller resets
				// camera and passer.
				isReceiving = false;
				reciverCtrl.onReceived(this);
				if(isTeamMate)
				{
					rigidbody.velocity = Vector3.right * 4;
				}
			}
		}
		else if(isTeamMate)
		{
			//move
			holder.animation.Blend("footballer_defender_run", 1, 0.1f);
			// Team mates turn around past x = ±12.
			if(transform.position.x > 12)
			{
				rigidbody.velocity = - Vector3.right * 4;
			}
			else if(transform.position.x < -12)
			{
				rigidbody.velocity = Vector3.right * 4;;
			}	
			faceDirection(rigidbody.velocity);
		}
		else if(isMan_Mark)
		{
		}
	}
	
	void swapBallWhenReceive()
	{
		ball_skin.enabled = true;
		ball_throw.gameObject.active = false;
	}
	
	public bool canReceive(Vector3 v0, Vector3 startPos)
	{
		startReceivePos = transform.position;
		// s is the launch point's height above the catch height. Horizontal travel is launch
		// velocity times flight time; y is then zeroed to give the ground spot.
		float s = startPos.y - receiveHeight;
		
		float deltaTime = getDeltaTimeY(v0.y, -s);
		
		Vector3 deltaD = v0 * deltaTime;
		
		deltaD = new Vector3(deltaD.x, 0, deltaD.z) + new Vector3(0, -s, 0);
		
		destination = startPos + deltaD;
		
		destination = new Vector3(destination.x, 0, destination.z);
		
		
		Quaternion rotationTmp = Quaternion.FromToRotation(Vector3.forward, destination - startReceivePos);
		
		// The catch clip's horizontal offset, rotated into the run direction, is subtracted so the
		// receiver stops short of the landing spot.
		destination -= rotationTmp * MathHelper.vector2To3(receiveAnimHorizontalOffset);		
		
		// Run time is what is left of the flight after the turn and the catch animation. A short
		// flight can make this zero or negative, and then the run is not possible.
		receivingRunTime = deltaTime - receiveAnimTime - turnTime;
		receivingRunDistance = Vector3.Distance(destination, startReceivePos);
		
		
		// Needed speed plus a 0.5 margin: 10 units in 2 s gives 5.5, under MAX_SPEED, so the catch
		// is possible.
		float speedTmp = receivingRunDistance/ receivingRunTime + 0.5f;
		
		if(receivingRunTime <= 0 || speedTmp > MAX_SPEED)
		{
			return false;
		}
		
		return true;
	}
	
	public float getReceivingRunDistance()
	{
		return receivingRunDistance;
	}
	
	public bool onThrowBall(Vector3 v0, Vector3 startPos)
	{
		startReceivePos = transform.position;
		float s = startPos.y - receiveHeight;
		
		float deltaTime = getDeltaTimeY(v0.y, -s);
		
		Vector3 deltaD = v0 * deltaTime;
		
		deltaD = new Vector3(deltaD.x, 0, deltaD.z) + new Vector3(0, -s, 0);
			
		destination = startPos + deltaD;
		
		destination = new Vector3(destination.x, 0, destination.z);
		
		Quaternion rotationTmp = Quaternion.FromToRotation(Vector3.forward, destination - startReceivePos);
		
		destination -= rotationTmp * MathHelper.vector2To3(receiveAnimHorizontalOffset);		
		
		receivingRunTime = deltaTime - receiveAnimTime - turnTime;
		
		float speedTmp = Vector3.Distance(destination, startReceivePos)/ receivingRunTime + 0.5f;
		print ("receivingRunTime: " + receivingRunTime + "  speedTmp: " + speedTmp);
		
		if(receivingRunTime <= 0 || speedTmp > MAX_SPEED)
		{
			return false;
		}
		
		
		// Runs at MAX_SPEED, above the needed speed, so it reaches the spot early and waits there
		// until the countdown reaches the catch.
		speed = MAX_SPEED;
		isReceiving = true;
		timeFlag = deltaTime;
		
		// Clearing these lets each throw turn, play the catch clip and swap the ball exactly once.
		hasReceivedBall = false;
		hasPlayReceiveAnim = false;
		
		ball_skin.enabled = false;
		
		hasTurn = false;
		turnTimeFlag = 0;
		startRotation = transform.rotation;
		return true;
	}
	
	private bool isArriveDestination()
	{
		// Arrived when the next step would reach the spot, or when the receiver has passed it,
		// shown by the dot product turning negative.
		if(Vector3.Distance(transform.position, destination) < Time.deltaTime * speed
			|| Vector3.Dot(transform.position - destination, startReceivePos - destination) < 0)
		{
			return true;
		}
		
		return false;
	}
	
	private void updateToDestination()
	{
		rigidbody.velocity = (destination - startReceivePos).normalized * speed;
		
		faceDirection(rigidbody.velocity);
		
		if(isArriveDestination())
		{
			rigidbody.velocity = Vector3.zero;
			transform.position = destination;
			
			holder.animation.Blend("footballer_defender_run", 0, 0.1f);
		}
	}
	
	private void faceDirection(Vector3 direction)
	{
		// Only the horizontal part sets facing, so vertical velocity never tilts the body.
		transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
	}
	
	float getDeltaTimeY(float v0, float s)
	{
		if(s > v0 * v0 / (-2 * Physics.gravity.y))
			return 0;
		
		// Same flight-time formula as the passer's getDeltaTimeY.
		return (v0 + Mathf.Sqrt(v0*v0 + 2 * Physics.gravity.y*s))/-Physics.gravity.y;
	}
}
