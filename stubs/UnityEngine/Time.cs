// Stand-in for the Unity engine: frame time, advanced by Host.Frame.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled seconds of this frame (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>Unscaled seconds since the start.</summary>
		public static float realtimeSinceStartup { get; internal set; }
		internal static int frameCount;
	}
}
