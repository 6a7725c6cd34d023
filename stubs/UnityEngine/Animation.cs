// Stand-in for the Unity engine: the Animation component. Every clip asked for exists: the clip registered as a
// resource under its name (art the scene gives), else a blank clip; states are made on first use and
// Animation.Advance moves their time each frame.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		// Kept outside the component's fields, so a cloned component starts with states of its own.
		static ConditionalWeakTable<Animation, List<AnimationState>> table = new ConditionalWeakTable<Animation, List<AnimationState>>();

		List<AnimationState> states { get { return table.GetValue(this, a => new List<AnimationState>()); } }

		WrapMode mode;
		/// <summary>The wrap mode of every state, and of the states made later.</summary>
		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; }
		}
		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == name) return s;
				Object art;
				return AddState(Host.resources.TryGetValue(name, out art) && art is AnimationClip ? (AnimationClip)art : new AnimationClip { name = name }, name);
			}
		}

		AnimationState AddState(AnimationClip clip, string name)
		{
			AnimationState s = new AnimationState { name = name, clip = clip, wrapMode = mode };
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			foreach (AnimationState s in states) if (s.name == newName) { s.clip = clip; return; }
			AddState(clip, newName);
		}

		public AnimationClip GetClip(string name) { return this[name].clip; }

		/// <summary>Plays the first state (made as a blank one named "default" when there is none).</summary>
		public bool Play() { return Play(states.Count > 0 ? states[0].name : "default"); }

		/// <summary>Stops the other states of its layer and plays this one at full weight (from the start unless it already plays).</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer) Stop(s);
			return Blend(state, 1f);
		}

		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

		/// <summary>Plays this state at the target weight, leaving the others as they are.</summary>
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { Blend(this[animation], targetWeight); }

		bool Blend(AnimationState state, float weight)
		{
			if (!state.enabled) state.time = 0f;
			state.enabled = true;
			state.weight = weight;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { Stop(this[name]); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s.enabled;
			return false;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states) if (s.enabled) return true;
				return false;
			}
		}

		/// <summary>Kept for the callers; blank clips need no syncing.</summary>
		public void SyncLayer(int layer) { }

		/// <summary>Advances every enabled state of every enabled Animation on an active object, sending the clip events
		/// its time passes; run by the frame loop each frame.</summary>
		internal static void Advance(float dt)
		{
			foreach (Animation a in new List<Animation>(Host.Live<Animation>()))
			{
				if (!a.enabled) continue;
				List<AnimationState> states = a.states;
				for (int i = 0; i < states.Count; i++)
				{
					AnimationState s = states[i];
					if (!s.enabled) continue;
					float from = s.time, to = from + dt * s.speed;
					s.Advance(dt);
					s.clip.Sample(a.transform, s.enabled ? s.time : to);
					foreach (AnimationEvent e in s.clip.events)
						if (e.time > from && e.time <= to) Host.Send(a.gameObject, e.functionName, e.intParameter);
				}
			}
		}
	}
}
