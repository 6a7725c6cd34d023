// Stand-in for the Unity engine: an animation clip of fixed length (1 second), blank (no motion) unless the scene
// gives it position curves (SetCurve), which Animation.Advance samples. Blank art holds no events: the scene adds
// the ones the game's methods wait for (AddEvent), and Animation.Advance sends each when a playing state's time
// passes it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get { return 1f; } }

		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }

		/// <summary>Art the scene gives (registered as a resource under the clip's name): a curve of the animated
		/// object's own localPosition.x, .y or .z; a blank clip has none and moves nothing.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { curves[propertyName] = curve; }
		readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

		/// <summary>Writes the curves' values at that time into the animated object's local position.</summary>
		internal void Sample(Transform t, float time)
		{
			AnimationCurve x, y, z;
			if (curves.Count == 0) return;
			Vector3 p = t.localPosition;
			if (curves.TryGetValue("localPosition.x", out x)) p.x = x.Evaluate(time);
			if (curves.TryGetValue("localPosition.y", out y)) p.y = y.Evaluate(time);
			if (curves.TryGetValue("localPosition.z", out z)) p.z = z.Evaluate(time);
			t.localPosition = p;
		}
	}

	/// <summary>A call of functionName (with intParameter if it takes one) on the animated object at that time of the clip.</summary>
	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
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
