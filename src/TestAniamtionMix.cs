using UnityEngine;

public class TestAniamtionMix : MonoBehaviour {
	
	public Transform leftArm;
	
	private AnimationState run;
	private AnimationState jump;
	
	// Use this for initialization
	void Start () {
	
		run = animation["defender_run"];
		jump = animation["defender_junk_left"];
		
		// A layer below zero lets clips played on the default layer take priority over the run.
		run.layer = -1;
		run.weight = 1;
		run.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	void OnGUI()
	{
	}
}
