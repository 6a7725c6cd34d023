// Stand-in for the Unity engine: profiler samples, which do nothing here.
namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static void BeginSample(string name) { }
		public static void EndSample() { }
	}
}
