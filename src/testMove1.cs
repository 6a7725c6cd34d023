using UnityEngine;

public class testMove1 : MonoBehaviour {
	
	public bool isForward = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( isForward )
		{
			// Moves 4 units per second along local z, forward or back, by transform and not by
			// physics.
			transform.Translate(0, 0, Time.deltaTime * 4);
		}
		else
		{
			transform.Translate(0, 0, -Time.deltaTime * 4);
		}
	}
	
	
	void FixedUpdate() {
	}
	
	void OnCollisionEnter( Collision collision )
	{
		Debug.Log("OnCollisionEnter");
	}
}
