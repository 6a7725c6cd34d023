/*
 * Adds a debug button that calls recoverFromAnimationMove and reset on the sibling
 * AnimationController, poses its holder at the first frame of a walk clip, and moves this object
 * back to the world origin with no rotation.
 */
using UnityEngine;

public class AnimationSandbox : MonoBehaviour {
	
	private AnimationController animationCtrl;
	
	// Use this for initialization
	void Start () {
		animationCtrl = GetComponent<AnimationController>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 0, 100, 100), "p"))
		{
			animationCtrl.recoverFromAnimationMove();
			animationCtrl.reset();
			animationCtrl.charactorHolder.gameObject.SampleAnimation(
				animationCtrl.charactorHolder.animation.GetClip("footballer_defender_walk"), 0);
			
		    transform.position = Vector3.zero;
			transform.rotation = Quaternion.identity;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
}
