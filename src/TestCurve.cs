/*
 * Builds a one-second clip at runtime and plays it on this object's Animation component: local x
 * position goes from 0 to 1 while local scale on every axis grows from 1 to 2.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class TestCurve : MonoBehaviour {
	
	public AnimationCurve curve1;
	public AnimationCurve curve2;
	
	// Use this for initialization
	void Start () {
	
		AnimationClip clip = new AnimationClip();
		
		curve1 = new AnimationCurve(new Keyframe[]{
														new Keyframe(0, 0),
														new Keyframe(1, 1)
													});
		
		// The empty path binds each curve to this object's own Transform instead of a child's.
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curve1);
		
		curve2 = new AnimationCurve(new Keyframe[]{
														new Keyframe(0, 1),
														new Keyframe(1, 2)
													});
		
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curve2);
		
		curve2 = new AnimationCurve(new Keyframe[]{
														new Keyframe(0, 1),
														new Keyframe(1, 2)
													});
		
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curve2);
		
		curve2 = new AnimationCurve(new Keyframe[]{
														new Keyframe(0, 1),
														new Keyframe(1, 2)
													});
		
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", curve2);
		
		
		// The clip has to be registered under a name before Play can find it.
		animation.AddClip(clip, "test");
		animation.Play("test");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
