// Stand-in for the Unity engine: the playing state of one clip in an Animation component.
namespace UnityEngine
{
	public class AnimationState
	{
		internal string name;
		internal AnimationClip clip;

		public bool enabled { get; set; }
		public int layer { get; set; }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>Kept for the callers; blank clips move no bones.</summary>
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }

		/// <summary>Moves time on by dt*speed; past the clip's end Loop and PingPong wrap, ClampForever holds, others stop.</summary>
		internal void Advance(float dt)
		{
			time += dt * speed;
			if (time >= 0f && time <= length) return;
			if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong)
			{
				time %= length;
				if (time < 0f) time += length;
			}
			else if (wrapMode != WrapMode.ClampForever)
			{
				enabled = false;
				time = 0f;
			}
		}
	}
}
