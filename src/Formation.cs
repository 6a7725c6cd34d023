using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One team's formation for one play, built by FormationController from a PresetFormation: per
/// slot role, world position (meters) and ready idle type, plus paths as (x, z) on the ground.
/// </summary>
public class Formation
{
	public int userIndex;
	public int[] targetIndexList;
	public int[] readyIdleType;
	public RoleType[] roleTypeList = new RoleType[GameData.PLAYER_COUNT];
	public Vector3[] rolePosList = new Vector3[GameData.PLAYER_COUNT];
	/// <summary>
	/// Null when the preset has no paths; a null slot has no path.
	/// </summary>
	public List<Vector2>[] pathList;
	public List<Vector2>[] drawPathList;
}
