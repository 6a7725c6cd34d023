using UnityEngine;

/// <summary>
/// A preset path: point i is posList[i] read as typeList[i] says.
/// </summary>
public class MyPath
{
	public PathPoint[] points;

	public MyPath(Vector2[] posList, PointType[] typeList)
	{
		points = new PathPoint[posList.Length];
		for (int i = 0; i < posList.Length; i++)
			points[i] = new PathPoint(posList[i], typeList[i]);
	}
}
