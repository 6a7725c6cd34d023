using UnityEngine;

/// <summary>
/// Screen values shared by the GUI. The GUI insets are laid out for a 960x640 screen.
/// </summary>
public class GlobalDefine
{
	public const float DESIGN_WIDTH = 960f;
	public const float DESIGN_HEIGHT = 640f;

	/// <summary>
	/// Screen size over the design size, e.g. (0.5, 0.5) on a 480x320 screen.
	/// </summary>
	public static Vector2 screenScale;

	public static void init ()
	{
		screenScale = new Vector2 (Screen.width / DESIGN_WIDTH, Screen.height / DESIGN_HEIGHT);
	}
}
