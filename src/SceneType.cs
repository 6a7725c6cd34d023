/// <summary>
/// Scene indices: the start/menu scene, the match, and the loading scene that loads
/// GameController.nextLevel.
/// </summary>
public enum SceneType
{
	START = 0,
	GAME = 1,
	LOADING = 2,
}
