/*
 * Walks this object forward along z; the play button instead parents it under an animated helper
 * so a clip drives it, and when playback ends the hierarchy is flipped back so the helpers ride
 * along as children.
 */
using UnityEngine;

public class TestMove : MonoBehaviour {
	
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
		
		if(moveHelper.animation["AnimationMoveHelper2"].time > 0.5f)
		{
			recoverFromAnimationMove();
			startAnimationMove("AnimationMoveHelper");
		}
		
		if(!moveHelper.animation.isPlaying && isHelping)
		{
			isHelping = false;
			recoverFromAnimationMove();			
		}
	}
	
	string currentPlayingAnimation;
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 0, 50, 50), "play") && !isHelping)
		{
			isHelping = true;
			startAnimationMove(currentPlayingAnimation);
		}
	}
	
	void startAnimationMove(string animationName)
	{
		// The fastener is detached first so it stays where the move begins, anchoring the helper
		// whose clip then plays relative to it.
		posFastener.parent = null;
		moveHelper.parent = posFastener;
		transform.parent = moveHelper;
		moveHelper.animation.Play(animationName);
	}
	
	void recoverFromAnimationMove()
	{
		transform.parent = null;
		moveHelper.parent = transform;
		posFastener.parent = transform;
		moveHelper.localPosition = Vector3.zero;
		posFastener.localPosition = Vector3.zero;
	}
}
