// Stand-in for the Unity engine: what a coroutine may yield.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Resumes the coroutine after that many seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float until;
		internal Coroutine wait;
		internal int frame;
	}
}
