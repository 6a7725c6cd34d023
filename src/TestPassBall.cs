/*
 * Turns an upward mouse flick or the throw button into a pass: the holder crossfades to the
 * throwing clip, and once that clip passes a set time the held ball is hidden and a physics ball
 * is launched. Launch speed comes from a curve over flick speed, a flag marks where the ball will
 * drop to a fixed height, and the receiver controller is handed the launch velocity and position.
 */
using UnityEngine;

public class TestPassBall : MonoBehaviour {
	
	public Transform holder;
	public Transform ballTransform;
	public Transform rightArm;
	public SkinnedMeshRenderer ball_skin;
	public Rigidbody ball_throw;
	
	public TestReceiveBall receiver;
	
	public Transform flag;
	
	private AnimationState idleAnim;
	private AnimationState throwAnim;
	
	public AnimationCurve curve;
	
	public float speed = 8;
	public TestReceiverController reciverCtrl;
	
	private Vector2 flick_startPos;
	private float flick_deltaTime;
	
	private Vector3 throwDirection;
	private float throwTimeDelay = 0.2331f;
	
	private bool isThrowing;
	private bool hasThrowOut;

	// Use this for initialization
	void Start () {
		
		idleAnim = holder.animation["footballer_defender_idle_02"];
		throwAnim = holder.animation["footballer_ballcarrier_throwing"];
		
		idleAnim.enabled = true;
		idleAnim.weight = 1;
		idleAnim.layer = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			flick_startPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			flick_deltaTime = 0;
		}
		else if(Input.GetMouseButton(0)) 
		{
			flick_deltaTime += Time.deltaTime;
		}
		else if(Input.GetMouseButtonUp(0)) 
		{
			Vector2 dir = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - flick_startPos;
			
			Vector3 convertDir = MathHelper.vector2To3(dir);
			
			float flickSpeed = (dir / flick_deltaTime).magnitude;
			
			// Only upward drags longer than 20 pixels throw; the drag is turned by this object's
			// rotation into a world heading.
			if(dir.y > 0 && dir.magnitude > 20)
			{
				throwDirection = (transform.rotation * convertDir).normalized;
				
				speed = curve.Evaluate(flickSpeed);
				
				holder.animation.CrossFade("footballer_ballcarrier_throwing", 0.1f);
			
				hasThrowOut = false;
			}
		}
		
		updateWhenThrowing();
	}
	
	void updateWhenThrowing()
	{	
		// Fires once per throw: hasThrowOut is cleared when a throw starts and set here as soon as
		// the clip time passes the delay.
		if(!hasThrowOut && throwAnim.time > throwTimeDelay)
		{
			hasThrowOut = true;
				
			throwBall(throwDirection);
		}
	}
	
	public void onReceiveBall()
	{
		ball_skin.enabled = true;
	}
	
	void throwBall(Vector3 direction)
	{
		swapBallWhenThrow();
		
		ball_throw.velocity = new Vector3(direction.x, Mathf.Sqrt(2)/2.0f, direction.z) * speed;
			
		setFlag();
		
		reciverCtrl.onThrow(ball_throw.velocity, ball_throw.position);
		
		ball_throw.rotation = Quaternion.LookRotation(new Vector3(ball_throw.velocity.x, 0, ball_throw.velocity.z));
		ball_throw.angularVelocity = new Vector3(ball_throw.velocity.x, 0, ball_throw.velocity.z).normalized * (-12);
	}
	
	void swapBallWhenThrow()
	{
		ball_throw.gameObject.active = true;
		ball_throw.transform.position =  ballTransform.position;
		ball_skin.enabled = false;
	}
	
	void setFlag()
	{
		float s = ball_throw.position.y - 2.54f;
				
		float deltaTime = getDeltaTimeY(ball_throw.velocity.y, -s);
		
		Vector3 deltaD = ball_throw.velocity * deltaTime;
			
		
		deltaD = new Vector3(deltaD.x, 0, deltaD.z);
		
		flag.position = ball_throw.position + deltaD + new Vector3(0, -s, 0);
	}
	
	float getDeltaTimeY(float v0, float s)
	{
		// Solves s = v0 t + g t²/2 for the later root; if s is above the peak height v0²/(-2g) the
		// height is never reached and 0 is returned. With g = -9.81, v0 = 5, s = -1: (5 + √44.62)
		// / 9.81 ≈ 1.19 s.
		if(s > v0*v0 / (-2 * Physics.gravity.y))
			return 0;
		
		return (v0 + Mathf.Sqrt(v0*v0 + 2 * Physics.gravity.y * s))/ -Physics.gravity.y;
	}
	
	void OnGUI() {
		if(GUI.Button(new Rect(0, 0, 50, 50), "throw"))
		{
			throwDirection = transform.forward;

			holder.animation.CrossFade("footballer_ballcarrier_throwing", 0.1f);
			hasThrowOut = false;
		}
	}
}
