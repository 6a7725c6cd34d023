// Stand-in for the Unity engine: level loading, quitting and the platform (the editor on Windows).
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void Quit() { Host.quitRequested = true; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11
	}
}
