/*
 * Hands each throw to the active receiver with the shortest possible run and starts the camera
 * follow; on a catch, resets the camera and shows the passer's ball.
 */
using UnityEngine;

public class TestReceiverController : MonoBehaviour {
	
	public TestReceiveBall[] receivers;
	public CameraFollow cameraFollow;
	public TestPassBall passer;
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onThrow(Vector3 v0, Vector3 startPos)
	{
		// Runs of 100 or longer never win; with no candidate, nothing starts.
		float minDistance = 100;
		int minIndex = -1;
		for(int i = 0; i < receivers.Length; i++ )
		{
			if(receivers[i].gameObject.active 
				&& receivers[i].canReceive(v0, startPos) 
				&& receivers[i].getReceivingRunDistance() < minDistance )
			{
				minDistance = receivers[i].getReceivingRunDistance();
				minIndex = i;
			}
		}
		
		if(minIndex != -1)
		{
			receivers[minIndex].onThrowBall(v0, startPos);
			cameraFollow.onThrowBall();
		}
	}
	
	public void onReceived(TestReceiveBall receiver)
	{
		cameraFollow.onReceiveBall();
		
		passer.onReceiveBall();
	}
}
