using UnityEngine;

/// <summary>
/// One point of a MyPath; type says what pos is measured from.
/// </summary>
public class PathPoint
{
	public Vector2 pos;
	public PointType type;

	public PathPoint(Vector2 pos, PointType type)
	{
		this.pos = pos;
		this.type = type;
	}
}
