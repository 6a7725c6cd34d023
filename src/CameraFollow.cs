using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public Transform objectToFollow;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float distanceDamping = 1.0f;
	public bool isSmoothLookat = false;
	public float lookatDamping = 1.0f;
	
	private Vector3 orignalPos;
	private Quaternion orignalRotation;
	
	// Use this for initialization
	void Start () {
		orignalPos = transform.position;
		orignalRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Only runs between a throw and a catch; LateUpdate lets the ball move first.
		if(isFollow)
	    	follow (false);
	}
	
	private bool isFollow;
	public void onThrowBall()
	{
		isFollow = true;
	}
	
	/// <summary>
	/// Puts the camera back to where it started in Start and stops following.
	/// </summary>
	public void onReceiveBall()
	{
		transform.position = orignalPos;
		transform.rotation = orignalRotation;
		
		isFollow = false;
	}
	
	private void follow( bool isLookat )
	{
		// Early out if we don't have a target
		if(!objectToFollow)
			return;
              
	    // Only the horizontal gap counts; height is damped separately below.
	    float currentDistance = Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(objectToFollow.position.x,objectToFollow.position.z));        
		
		// Each frame the gap moves a fraction of the way toward the set distance, so the camera
		// eases in rather than snapping.
		currentDistance = Mathf.Lerp(currentDistance, distance, Time.deltaTime * distanceDamping);
        float wantedHeight = objectToFollow.position.y + height;
        float currentHeight = transform.position.y;

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, Time.deltaTime * heightDamping);
		
		// Keeps the camera's own yaw, so it trails behind the target along the direction it
		// already faces.
		float currentRotationAngle = transform.eulerAngles.y;

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = objectToFollow.position;
        transform.position -= currentRotation * Vector3.forward * currentDistance;      
		
        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);  
  
        // Always look at the target
		if(isLookat)
		{
			if(isSmoothLookat)
			{
				Vector3 wantedDir =  objectToFollow.position - transform.position;
				Quaternion normalQuat = Quaternion.FromToRotation(Vector3.forward, wantedDir);
				// Drops the roll so the horizon stays level while the camera turns.
				Quaternion targetQuat = Quaternion.Euler(new Vector3(normalQuat.eulerAngles.x, normalQuat.eulerAngles.y, 0f));
				
				transform.rotation = Quaternion.Lerp(transform.rotation, targetQuat, Time.deltaTime * lookatDamping);
			}
			else
			{
				transform.LookAt(objectToFollow, Vector3.up);
			}
		}
	}
}
