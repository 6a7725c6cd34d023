/// <summary>
/// Scene index constants for fadeToNextScene. FORM_HALF is the match scene.
/// </summary>
// A static class of int constants, not an enum: fadeToNextScene takes an int and UITeamVS passes FORM_HALF without a cast.
public static class FORM_TYPE
{
	public const int FORM_HALF = 1;
}
