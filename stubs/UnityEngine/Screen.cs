// Stand-in for the Unity engine: a fixed screen of the game's design size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
