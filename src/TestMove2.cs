/*
 * Variant of the move test where the fastener carries the clip: the object is parented to the
 * helper while the fastener's default clip plays, and once it stops the fastener is reattached
 * under the object.
 */
using UnityEngine;

public class TestMove2 : MonoBehaviour {
	
	public Transform moveHelper;
	public Transform posFastener;
	
	private bool isHelping;
	
	// Use this for initialization
	void Start () {
	
		currentPlayingAnimation = "AnimationMoveHelper2";
	}
	
	// Update is called once per frame
	void Update () {
		if(!isHelping)
			transform.position += new Vector3(0, 0, 1) * Time.deltaTime * 4;
		
		if(!posFastener.animation.isPlaying && isHelping)
		{
			isHelping = false;
			recoverFromAnimationMove();			
		}
	}
	
	string currentPlayingAnimation;
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 100, 50, 50), "play") && !isHelping)
		{
			isHelping = true;
			startAnimationMove(currentPlayingAnimation);
		}
	}
	
	void startAnimationMove(string animationName)
	{
		posFastener.parent = null;

		transform.parent = moveHelper;
		// Play with no name runs the default clip, so animationName does not choose what plays.
		posFastener.animation.Play();
	}
	
	void recoverFromAnimationMove()
	{
		transform.parent = null;
		posFastener.parent = transform;
		moveHelper.localPosition = Vector3.zero;
		posFastener.localPosition = Vector3.zero;
	}
}
