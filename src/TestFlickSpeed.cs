using UnityEngine;

public class TestFlickSpeed : MonoBehaviour {
	
	private Gesture gesture = new Gesture();
	// Use this for initialization
	void Start () {
		print(Screen.width + " * " + Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		gesture.updateInput();
		if(gesture.isType(GestureType.UP))
		{
			// Divides by screen height so flick speeds can be compared across resolutions.
			print(gesture.getFlickSpeed()/Screen.height);
		}
	}
}
