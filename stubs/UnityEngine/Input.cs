// Stand-in for the Unity engine: input as set by the Host (the start or a test).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static Vector3 acceleration { get { return Host.acceleration; } }
		public static int touchCount { get { return Host.touches == null ? 0 : Host.touches.Count; } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }

		/// <summary>
		/// An unset axis reads 0 here; Unity throws for an undefined axis.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return Host.axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// True only the frame after Host.PressKey; in Unity, true while held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetMouseButton(int button) { return Host.mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return Host.mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return Host.mouseUp[button]; }
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}
}
