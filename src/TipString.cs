using UnityEngine;

/// <summary>
/// Texts shown in dialogs.
/// </summary>
public class TipString
{
	public const string SURE_SKIP_TUTORIAL = "Are you sure you want to skip the tutorial?";
}
