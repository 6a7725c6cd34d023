// Stand-in for the Unity engine: a blank animation clip of fixed length (1 second) with no motion.
using System;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get { return 1f; } }

		/// <summary>Kept for the callers; a blank clip has no motion.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}
}
