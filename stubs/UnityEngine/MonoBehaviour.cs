// Stand-in for the Unity engine: base of the game's scripts. The Host calls their messages by reflection.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started; // on: OnEnable was called last (enabled on an active object)

		/// <summary>Calls the named method of this script after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		/// <summary>Runs the routine to its first yield now, then on in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine); }

		public void StopAllCoroutines() { Host.StopRoutines(this, false); }

		public static void print(object message) { Debug.Log(message); }
	}
}
