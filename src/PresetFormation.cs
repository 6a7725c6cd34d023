using UnityEngine;

/// <summary>
/// A formation table as written in FormationController: positions and paths in yards, relative
/// to the scrimmage line. pathList, drawPathList and pointTypeList may be null.
/// </summary>
public class PresetFormation
{
	public int userIndex;
	public string[] roleType;
	public int[] readyIdleType;
	public Vector2[] posList;
	public int[] targetIndexList;
	public MyPath[] pathList;
	public MyPath[] drawPathList;
	public PointType[] pointTypeList;

	public PresetFormation(int userIndex, string[] roleType, int[] readyIdleType, Vector2[] posList, int[] targetIndexList,
	                       MyPath[] pathList, MyPath[] drawPathList, PointType[] pointTypeList)
	{
		this.userIndex = userIndex;
		this.roleType = roleType;
		this.readyIdleType = readyIdleType;
		this.posList = posList;
		this.targetIndexList = targetIndexList;
		this.pathList = pathList;
		this.drawPathList = drawPathList;
		this.pointTypeList = pointTypeList;
	}
}
