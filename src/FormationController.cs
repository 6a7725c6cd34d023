/*
 * Turns hard-coded six-entry formation tables into per-play Formation objects. The tables cover
 * kickoff, field goal, five pass plays and five run plays, each with an offensive and a defensive
 * side, plus six blitz path sets. createFormation(bool) first builds PresetFormation objects once
 * through init. It then picks one by game step, offensive type and the shared run or pass index,
 * and converts its yard offsets into world positions and paths around the scrimmage and goal
 * lines. changeFormationToLast, changeFormationToNext, setFormation and setProperFormation move
 * that index and must run before createFormation for a play; offensive calls also update
 * repeatCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only static members, so every caller shares one set of tables, one pair of chosen indices
/// and one repeat-tracking state; nothing here is per instance.
/// </summary>
public class FormationController
{	
	/// <summary>
	/// Number of run presets. changeFormationToLast and changeFormationToNext wrap the run index
	/// modulo this value, and setProperFormation draws it from 0 to FORMATION_COUNT_RUN - 1, so it
	/// must not exceed the length of the run preset arrays, which init fills at indices 0 to 4.
	/// </summary>
	public const int FORMATION_COUNT_RUN = 5;
	/// <summary>
	/// Pass counterpart of FORMATION_COUNT_RUN. The pass preset arrays below are allocated with
	/// FORMATION_COUNT_RUN, so their length must stay at least this value for
	/// choosedFormationIndex_pass lookups to stay in range.
	/// </summary>
	public const int FORMATION_COUNT_PASS = 5;

	/// <summary>
	/// Chance handed to MathHelper.isProbabilityTrue before a blitz path set is applied to a
	/// run-play formation whose preset has no movement path list. Being a const, it is fixed at
	/// compile time and cannot be tuned at run time.
	/// </summary>
	public const float probabilityBlitz = 0.0f;
	
	/// <summary>
	/// Equals both the number of blitz path sets init appends to blitzPathList and the number of
	/// weights in probabilityBlitzList.
	/// </summary>
	public const int BLITZ_COUNT = 6;

	/// <summary>
	/// Counts how many offensive createFormation calls in a row reused the same team, offensive
	/// type and formation index. The first call of a streak leaves it at 0, so three identical run
	/// plays give 0, 1, 2. Kickoff calls and defensive calls never touch it.
	/// </summary>
	public static int repeatCount;
	
	//如果是玩家控制的则每次进攻展示固定的进攻阵型//当展示格式与记录的阵型编号不同时从零开始重新计数
	private static Team preCtrlTeam; //判断是不是我方控制的前一个回合
	/// <summary>
	/// Starts at FIELD_GOAL, a type the repeat check refuses to match, so the very first offensive
	/// call always takes the reset branch, even when preCtrlTeam and currentCtrlTeam are both null.
	/// </summary>
	private static OffensiveType preOffensiveType = OffensiveType.FIELD_GOAL;
	/// <summary>
	/// Written only when the run index changes inside a streak or when a reset happens during a run
	/// play; comparing it with choosedFormationIndex_run decides whether repeatCount grows or
	/// restarts at 0.
	/// </summary>
	private static int preIndex_run; //判断两次选的进攻阵型编号是否一样
	/// <summary>
	/// Pass counterpart of preIndex_run, written only during pass plays, so each offensive type
	/// keeps its own last index.
	/// </summary>
	private static int preIndex_pass;
	/// <summary>
	/// Index of the run preset for the next run play, 0 to FORMATION_COUNT_RUN - 1. Both the
	/// offensive and the defensive createFormation calls read it, so the two sides get the presets
	/// stored at the same position.
	/// </summary>
	private static int choosedFormationIndex_run; //选择的进攻阵型编号
	/// <summary>
	/// Pass counterpart of choosedFormationIndex_run. changeFormationToLast, changeFormationToNext
	/// and setFormation change it whenever the current offensive type is anything other than RUN,
	/// field goal included.
	/// </summary>
	private static int choosedFormationIndex_pass;
	
	/// <summary>
	/// Built once by init and null until then; these fields are private, and their only readers go
	/// through createFormation(bool), which calls init first.
	/// </summary>
	private static PresetFormation kickoffOffensiveFormation;
	private static PresetFormation kickoffDefensiveFormation;
	private static PresetFormation fieldGoalOffensiveFormation;
	private static PresetFormation fieldGoalDefensiveFormation;
	/// <summary>
	/// Indexed by choosedFormationIndex_pass. Slot k holds the offense of pass table k+1, and
	/// passDefensiveFormationList holds the matching defense at the same slot.
	/// </summary>
	private static PresetFormation[] passOffensiveFormationList = new PresetFormation[FORMATION_COUNT_RUN];
	private static PresetFormation[] passDefensiveFormationList = new PresetFormation[FORMATION_COUNT_RUN];
	/// <summary>
	/// Indexed by choosedFormationIndex_run. Slot k holds the offense of run table k+1, and
	/// runDefensiveFormationList keeps the matching defense at the same slot.
	/// </summary>
	private static PresetFormation[] runOffensiveFormationList = new PresetFormation[FORMATION_COUNT_RUN];
	private static PresetFormation[] runDefensiveFormationList = new PresetFormation[FORMATION_COUNT_RUN];
	/// <summary>
	/// Filled by init in the order blitz_pathList1 to blitz_pathList6, so position k here is the
	/// set chosen when the weighted pick over probabilityBlitzList returns k.
	/// </summary>
	private static List<MyPath[]> blitzPathList = new List<MyPath[]>();
	
	/// <summary>
	/// Guards init so it builds the presets and appends to blitzPathList only once. Nothing in this
	/// class clears it, and setStaticToNull leaves it set.
	/// </summary>
	private static bool isInit;
	
	#region Kick Off
	/// <summary>
	/// Kickoff tables, copied into the kickoff PresetFormations with no paths and no point types.
	/// Each array has six entries, and createKickOffFormation reads them by slot index up to
	/// GameData.PLAYER_COUNT, so none may be shorter than that count.
	/// </summary>
	public static int kickoff_userIndex_offensive = 3;
	public static int kickoff_userIndex_defensive = 3;
	/// <summary>
	/// Role codes are turned into RoleType by covertStringToRole. Every slot of the offensive
	/// kickoff side is R, which maps to RESIST.
	/// </summary>
	public static string[] kickoff_roleType_offensive = 
		new string[]{"R", "R", "R", "R", "R", "R"};
	/// <summary>
	/// The defensive kickoff side has K (KICK) at slot 2 and T (TACKLE) in every other slot.
	/// </summary>
	public static string[] kickoff_roleType_defensive =
		new string[]{"T", "T", "K", "T", "T", "T"};
	/// <summary>
	/// Copied unchanged into Formation.targetIndexList. The offensive -1 sits at slot 3, the same
	/// slot as kickoff_userIndex_offensive, and every defensive entry names that same slot 3.
	/// </summary>
	public static int[] kickoff_TargetIndexList_offensive = new int[] {0, 1, 3, -1, 4, 5};
	public static int[] kickoff_TargetIndexList_defensive = new int[] {3, 3, 3, 3, 3, 3};
	/// <summary>
	/// Copied unchanged into Formation.readyIdleType. The 0 sits at the user slot on offense (3)
	/// and at the K slot on defense (2).
	/// </summary>
	public static int[] kickoff_readyIdleType_offensive = new int[] {2, 2, 2, 0, 2, 2};
	public static int[] kickoff_readyIdleType_defensive = new int[] {2, 2, 0, 2, 2, 2};
	/// <summary>
	/// Kickoff positions in yards. x becomes world x through yard2meter, and y is measured from z =
	/// 0, not from the scrimmage line; createKickOffFormation flips its sign by attack direction.
	/// Offense sits at positive y up to 40 and defense at -25 to -30, so the two sides start on
	/// opposite sides of z = 0.
	/// </summary>
	public static Vector2[] kickoff_posList_offensive = new Vector2[] 
	{
		new Vector2(-20, 10),
		new Vector2(-14, 20),
		new Vector2(0, 10),
		new Vector2(0, 40),
		new Vector2(14, 20),
		new Vector2(22, 10)
	};
	/// <summary>
	/// Slot 2, the K, stands 5 yards deeper than the other defensive slots (-30 against -25).
	/// </summary>
	public static Vector2[] kickoff_posList_defensive = new Vector2[] 
	{
		new Vector2(-20, -25),
		new Vector2(-10, -25),
		new Vector2(-4, -30),
		new Vector2(6, -25),
		new Vector2(12, -25),
		new Vector2(22, -25)
	};
	#endregion
	
	#region Field Goal
	/// <summary>
	/// Field goal tables, used for OffensiveType.FIELD_GOAL and for any offensive type that is
	/// neither PASS nor RUN. Positions are yard offsets from the scrimmage line; a negative y lies
	/// on the opposite side from the attack direction.
	/// </summary>
	public static int fieldGoal_userIndex_offensive = 4;
	public static int fieldGoal_userIndex_defensive = 5;
	/// <summary>
	/// The offense puts slots 0 to 3 one yard back from the line, K at slot 4 (the user slot) and H
	/// at slot 5. C maps to CENTER and H to HOLDER.
	/// </summary>
	public static string[] fieldGoal_roleType_offensive = new string[]
	{
		"R",  
		"R", 
		"C",
		"R",
		"K",
		"H"
	};
	public static string[] fieldGoal_roleType_defensive = new string[]
	{
		"T", 
		"T", 
		"T",
		"T",
		"T",
		"T"
	};
	/// <summary>
	/// Both the K and H slots get -1 on offense. Every defensive slot targets slot 5, the H slot,
	/// not the user slot 4.
	/// </summary>
	public static int[] fieldGoal_TargetIndexList_offensive = new int[] {0, 1, 2, 3, -1, -1};
	public static int[] fieldGoal_TargetIndexList_defensive = new int[] {5, 5, 5, 5, 5, 5};
	public static int[] fieldGoal_readyIdleType_offensive = new int[] {3, 3, 3, 3, 0, 0};
	public static int[] fieldGoal_readyIdleType_defensive = new int[] {3, 3, 3, 3, 0, 0};
	public static Vector2[] fieldGoal_posList_offensive = new Vector2[] 
	{
		new Vector2(-4, -1),
		new Vector2(-2, -1),
		new Vector2(0, -1),
		new Vector2(2, -1),
		new Vector2(-4, -12),
		new Vector2(0, -10)
	};
	/// <summary>
	/// The defense mirrors the offense across the line: slots 0 to 3 stand one yard ahead and slots
	/// 4 and 5 six yards ahead.
	/// </summary>
	public static Vector2[] fieldGoal_posList_defensive = new Vector2[] 
	{
		new Vector2(-4 ,1),
		new Vector2(-2, 1),
		new Vector2(0, 1),
		new Vector2(2, 1),
		new Vector2(-4, 6),
		new Vector2(0, 6)
	};
	#endregion

	#region Pass
	#region 短传
	/// <summary>
	/// Pass play 1. Each pass table adds a movement PathList and a separate drawPathList for the
	/// offensive side. The defensive pass presets get neither list, which keeps the run-position
	/// refill at the end of createFormation tied to the offensive call.
	/// </summary>
	public static int pass1_userIndex_offensive = 3;
	public static int pass1_userIndex_defensive = 3;
	/// <summary>
	/// Offense codes: R is RESIST, RP is RUN_POSITION, C is CENTER and SR is SNAP_RECEIVE. The SR
	/// at slot 3 is the user slot, and it has no target (-1) and no paths.
	/// </summary>
	public static string[] pass1_roleType_offensive = new string[]{"R", "RP", "C", "SR", "RP", "R"};
	/// <summary>
	/// The defense pairs with the offense slot by slot: targets run 0 to 5 in order, so each
	/// defender is given the offensive slot with the same index. MM maps to MAN_MARK and ZD to
	/// ZONE_DEFENSE.
	/// </summary>
	public static string[] pass1_roleType_defensive = new string[]{"T", "MM", "MM", "ZD", "MM", "T"};
	public static int[] pass1_TargetIndexList_offensive = new int[]{0, 1, 2, -1, 4, 5};
	public static int[] pass1_TargetIndexList_defensive = new int[]{0, 1, 2, 3, 4, 5};
	public static int[] pass1_readyIdleType_offensive = new int[]{2, 2, 3, 0, 2, 2};
	public static int[] pass1_readyIdleType_defensive = new int[]{2, 2, 3, 0, 2, 2};
	/// <summary>
	/// The two R slots spread wide at x -14 and 18, while C stands one yard behind the line and SR
	/// three yards behind it.
	/// </summary>
	public static Vector2[] pass1_posList_offensive = new Vector2[] 
	{
		new Vector2(-14, 0),
		new Vector2(-4, -6),
		new Vector2(0, -1),
		new Vector2(0, -3),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] pass1_posList_defensive = new Vector2[] 
	{
		new Vector2(-14 ,2),
		new Vector2(-6, 4),
		new Vector2(0, 1),
		new Vector2(0, 10),
		new Vector2(6, 4),
		new Vector2(18, 2)
	};
	/// <summary>
	/// Per-slot movement paths. Each position is listed with a PointType in a parallel array of
	/// equal length, and that type picks the reference used in createFormation. NORMAL means yards
	/// from the scrimmage line; the RUNPOS types treat y as a 0 to 1 fraction toward or inside the
	/// team's curRunPosRect. Null entries, such as the user slot 3, leave that slot's path null.
	/// </summary>
	public static MyPath[] pass1_PathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-14 ,0.8f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(-8 ,0.5f), new Vector2(-8 ,0.6f), new Vector2(-14 ,0.6f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(0 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(8 ,4), new Vector2(16 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0.8f), new Vector2(-8 ,0.8f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT})
	};
	/// <summary>
	/// Draw paths here use only NORMAL points, so every y is yards from the scrimmage line. Slot 0
	/// starts at (-14, 0), goes 12 yards upfield and then crosses to x = 0. C and SR get no draw
	/// path.
	/// </summary>
	public static MyPath[] pass1_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-14 ,0), new Vector2(-14 ,12), new Vector2(0 ,12)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(-8 ,5), new Vector2(4 ,5)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(12 ,8), new Vector2(-4 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,10), new Vector2(0 ,10)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	#region 线传
	/// <summary>
	/// Pass play 2 shares pass 1's roles, targets and idle types; only positions and paths differ,
	/// with both outer R slots at x = ±12.
	/// </summary>
	public static int pass2_userIndex_offensive = 3;
	public static int pass2_userIndex_defensive = 3;
	public static string[] pass2_roleType_offensive = new string[]{"R", "RP", "C", "SR", "RP", "R"};
	public static string[] pass2_roleType_defensive = new string[]{"T", "MM", "MM", "ZD", "MM", "T"};
	public static int[] pass2_TargetIndexList_offensive = new int[]{0, 1, 2, -1, 4, 5};
	public static int[] pass2_TargetIndexList_defensive = new int[]{0, 1, 2, 3, 4, 5};
	public static int[] pass2_readyIdleType_offensive = new int[]{2, 2, 3, 0, 2, 2};
	public static int[] pass2_readyIdleType_defensive = new int[]{2, 2, 3, 0, 2, 2};
	public static Vector2[] pass2_posList_offensive = new Vector2[] 
	{
		new Vector2(-12, 0),
		new Vector2(-4, -6),
		new Vector2(0, -1),
		new Vector2(0, -3),
		new Vector2(4, -6),
		new Vector2(12, 0)
	};
	public static Vector2[] pass2_posList_defensive = new Vector2[] 
	{
		new Vector2(-12 ,2),
		new Vector2(-6, 4),
		new Vector2(0, 1),
		new Vector2(0, 10),
		new Vector2(6, 4),
		new Vector2(12, 2)
	};
	/// <summary>
	/// The outer R slots use RELATIVE_IN_RUNPOS_RECT twice, staying at the rect's midpoint (0.5)
	/// while moving outward from x ±12 to ±16. The RP slots use NORMAL points 4 yards ahead of the
	/// line.
	/// </summary>
	public static MyPath[] pass2_PathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-12 ,0.5f), new Vector2(-16 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(-8 ,4), new Vector2(-16 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(0 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(8 ,4), new Vector2(16 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(12 ,0.5f), new Vector2(16 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT})
	};
	/// <summary>
	/// The draw routes reach farther out (x -22 and 24) than the movement paths, which end at ±16.
	/// The two lists are converted independently, so they need not agree.
	/// </summary>
	public static MyPath[] pass2_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-12 ,0), new Vector2(-12 ,8), new Vector2(-22 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(-8 ,4), new Vector2(-22 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(8 ,4), new Vector2(24 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(12,0), new Vector2(12,8), new Vector2(24,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	#region ~接员→中传
	/// <summary>
	/// Pass play 3 reuses pass 1's positions and tables and changes only the paths.
	/// </summary>
	public static int pass3_userIndex_offensive = 3;
	public static int pass3_userIndex_defensive = 3;
	public static string[] pass3_roleType_offensive = new string[]{"R", "RP", "C", "SR", "RP", "R"};
	public static string[] pass3_roleType_defensive = new string[]{"T", "MM", "MM", "ZD", "MM", "T"};
	public static int[] pass3_TargetIndexList_offensive = new int[]{0, 1, 2, -1, 4, 5};
	public static int[] pass3_TargetIndexList_defensive = new int[]{0, 1, 2, 3, 4, 5};
	public static int[] pass3_readyIdleType_offensive = new int[]{2, 2, 3, 0, 2, 2};
	public static int[] pass3_readyIdleType_defensive = new int[]{2, 2, 3, 0, 2, 2};
	public static Vector2[] pass3_posList_offensive = new Vector2[] 
	{
		new Vector2(-14, 0),
		new Vector2(-4, -6),
		new Vector2(0, -1),
		new Vector2(0, -3),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] pass3_posList_defensive = new Vector2[] 
	{
		new Vector2(-14 ,2),
		new Vector2(-6, 4),
		new Vector2(0, 1),
		new Vector2(0, 10),
		new Vector2(6, 4),
		new Vector2(18, 2)
	};
	/// <summary>
	/// Slot 0 first aims at 0.8 of the distance from the scrimmage line to the rect's front edge,
	/// then moves inside the rect at fraction 0.8 while crossing to x = 2.
	/// </summary>
	public static MyPath[] pass3_PathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-14 ,0.8f), new Vector2(2 ,0.8f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(-8 ,4), new Vector2(-16 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(0 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(10 ,0), new Vector2(16 ,0)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0.5f), new Vector2(-8 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT})
	};
	/// <summary>
	/// RELATIVE_TO_ENDZONE points have their y scaled by the scrimmage-to-goal ratio computed in
	/// createFormation. With the goal line close, the upfield legs shrink; once the ratio is capped
	/// at 1, they keep the listed yards.
	/// </summary>
	public static MyPath[] pass3_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-14 ,0), new Vector2(-14 ,10), new Vector2(-10 ,16)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE, PointType.RELATIVE_TO_ENDZONE}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(-8 ,4), new Vector2(-22 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(10 ,0), new Vector2(24 ,0)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,16)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE})
	};
	#endregion
	#region 两翼空当
	/// <summary>
	/// Pass play 4 moves the RP slots to x ±8, two yards back, and the SR six yards back; roles and
	/// targets match pass 1.
	/// </summary>
	public static int pass4_userIndex_offensive = 3;
	public static int pass4_userIndex_defensive = 3;
	public static string[] pass4_roleType_offensive = new string[]{"R", "RP", "C", "SR", "RP", "R"};
	public static string[] pass4_roleType_defensive = new string[]{"T", "MM", "MM", "ZD", "MM", "T"};
	public static int[] pass4_TargetIndexList_offensive = new int[]{0, 1, 2, -1, 4, 5};
	public static int[] pass4_TargetIndexList_defensive = new int[]{0, 1, 2, 3, 4, 5};
	public static int[] pass4_readyIdleType_offensive = new int[]{2, 2, 3, 0, 2, 2};
	public static int[] pass4_readyIdleType_defensive = new int[]{2, 2, 3, 0, 2, 2};
	public static Vector2[] pass4_posList_offensive = new Vector2[] 
	{
		new Vector2(-16, 0),
		new Vector2(-8, -2),
		new Vector2(0, -1),
		new Vector2(0, -6),
		new Vector2(8, -2),
		new Vector2(16, 0)
	};
	public static Vector2[] pass4_posList_defensive = new Vector2[] 
	{
		new Vector2(-16 ,2),
		new Vector2(-8, 2),
		new Vector2(0, 1),
		new Vector2(0, 10),
		new Vector2(8, 2),
		new Vector2(16, 2)
	};
	/// <summary>
	/// Every receiving slot first heads toward the rect's front edge, then moves into the rect. The
	/// outer R slots go to fraction 0.8 and cross inward to x ±6; the RP slots go to fraction 0.5
	/// and move outward to x ±16.
	/// </summary>
	public static MyPath[] pass4_PathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-16 ,0.8f), new Vector2(-6 ,0.8f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(-8 ,0.5f), new Vector2(-16 ,0.5f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(0 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(8 ,0.5f), new Vector2(16 ,0.5f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(16 ,0.8f), new Vector2(6 ,0.8f)}, new PointType[]{PointType.RELATIVE_FRONT_RUNPOS_RECT, PointType.RELATIVE_IN_RUNPOS_RECT})
	};
	public static MyPath[] pass4_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-16 ,0), new Vector2(-16 ,10), new Vector2(-20 ,26)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE, PointType.RELATIVE_TO_ENDZONE}), 
		new MyPath(new Vector2[]{new Vector2(-8 ,-2), new Vector2(-8 ,6), new Vector2(-24 ,24)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE, PointType.RELATIVE_TO_ENDZONE}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(8 ,-2), new Vector2(8 ,6), new Vector2(24 ,24)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE, PointType.RELATIVE_TO_ENDZONE}), 
		new MyPath(new Vector2[]{new Vector2(16 ,0), new Vector2(16 ,10), new Vector2(20 ,26)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE, PointType.RELATIVE_TO_ENDZONE})
	};
	#endregion
	#region 横传
	/// <summary>
	/// Pass play 5 gives four receivers single-point paths, each at a different depth inside the
	/// run-position rect.
	/// </summary>
	public static int pass5_userIndex_offensive = 3;
	public static int pass5_userIndex_defensive = 3;
	public static string[] pass5_roleType_offensive = new string[]{"R", "RP", "C", "SR", "RP", "R"};
	public static string[] pass5_roleType_defensive = new string[]{"T", "MM", "MM", "ZD", "MM", "T"};
	public static int[] pass5_TargetIndexList_offensive = new int[]{0, 1, 2, -1, 4, 5};
	public static int[] pass5_TargetIndexList_defensive = new int[]{0, 1, 2, 3, 4, 5};
	public static int[] pass5_readyIdleType_offensive = new int[]{2, 2, 3, 0, 2, 2};
	public static int[] pass5_readyIdleType_defensive = new int[]{2, 2, 3, 0, 2, 2};
	public static Vector2[] pass5_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(-10, -2),
		new Vector2(0, -1),
		new Vector2(0, -6),
		new Vector2(10, -2),
		new Vector2(18, 0)
	};
	public static Vector2[] pass5_posList_defensive = new Vector2[] 
	{
		new Vector2(-18 ,4),
		new Vector2(-10, 4),
		new Vector2(0, 1),
		new Vector2(0, 12),
		new Vector2(10, 4),
		new Vector2(18, 4)
	};
	/// <summary>
	/// Single RELATIVE_IN_RUNPOS_RECT points at fractions 0.8, 0.2, 0.5, 0.4 and 0.6 put each slot
	/// at a different depth. Example with the rect spanning z 10 to 20 and the attack not BACK:
	/// fraction 0.2 gives z = 20 + (10 - 20) * 0.2 = 18.
	/// </summary>
	public static MyPath[] pass5_PathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0.8f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(-10 ,0.2f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(0 ,0.5f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(10 ,0.4f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0.6f)}, new PointType[]{PointType.RELATIVE_IN_RUNPOS_RECT})
	};
	/// <summary>
	/// Straight upfield draw lines from y 0 to 24 or 20 yards; the upper point of each is scaled by
	/// the endzone ratio.
	/// </summary>
	public static MyPath[] pass5_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,24)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE}), 
		new MyPath(new Vector2[]{new Vector2(-10 ,0), new Vector2(-10 ,20)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(10 ,0), new Vector2(10 ,20)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,24)}, new PointType[]{PointType.NORMAL, PointType.RELATIVE_TO_ENDZONE})
	};
	#endregion
	#endregion
		
	#region Run
	#region 内线左中跑或右中跑
	/// <summary>
	/// Run play 1. User slot 1 is the RB (RB_RECEIVE) and is the only slot with a movement path,
	/// and every defensive entry targets slot 1.
	/// </summary>
	public static int run1_userIndex_offensive = 1;
	public static int run1_userIndex_defensive = 3;
	/// <summary>
	/// TE maps to RoleType.TE, and the defensive LB maps to RoleType.LB.
	/// </summary>
	public static string[] run1_roleType_offensive = new string[]{"R", "RB", "TE", "SR", "R", "R"};
	public static string[] run1_roleType_defensive = new string[]{"T", "LB", "LB", "ZD", "LB", "T"};
	public static int[] run1_TargetIndexList_offensive = new int[]{0, -1, 2, -1, 4, 5};
	public static int[] run1_TargetIndexList_defensive = new int[]{1, 1, 1, 1, 1, 1};
	/// <summary>
	/// Offense uses 1 for the R and RB slots, 3 for the TE at slot 2 and 0 for the SR at slot 3;
	/// the defense uses 1 in every slot.
	/// </summary>
	public static int[] run1_readyIdleType_offensive = new int[]{1, 1, 3, 0, 1, 1};
	public static int[] run1_readyIdleType_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static Vector2[] run1_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(-4, -6),
		new Vector2(8, -2),
		new Vector2(0, -1),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	/// <summary>
	/// Defenders start 5, 15 and 28 yards ahead of the scrimmage line, which near the endzone can
	/// pass the goal line; run1_pointType_defensive limits how far they go.
	/// </summary>
	public static Vector2[] run1_posList_defensive = new Vector2[] 
	{
		new Vector2(-18 ,5),
		new Vector2(-9, 15),
		new Vector2(0, 15),
		new Vector2(0, 28),
		new Vector2(9, 15),
		new Vector2(18, 5)
	};
	public static PointType[] run1_pointType_defensive = new PointType[]{PointType.NORMAL, PointType.NO_IN_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NO_AFTER_MIDLLE_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NORMAL};
	/// <summary>
	/// The RB moves from its start at (-4, -6) through (2, -5) and (3, 0) to (4, 8), ending 8 yards
	/// past the line at x = 4.
	/// </summary>
	public static MyPath[] run1_PathList_offensive = new MyPath[6]
	{
		null, 
		new MyPath(new Vector2[]{new Vector2(2 ,-5), new Vector2(3 ,0), new Vector2(4 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		null, 
		null
	};
	/// <summary>
	/// The draw list adds short 2-yard lines for the outer R slots and a line for slot 4, though
	/// only the RB has a movement path. The RB's draw route begins at its own start (-4, -6).
	/// </summary>
	public static MyPath[] run1_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(2 ,-6), new Vector2(4 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(6 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	
	#region 内线右中跑或左中跑
	/// <summary>
	/// Run play 2 mirrors play 1: the RB moves to slot 4 and becomes the user slot, and every
	/// defender targets slot 4.
	/// </summary>
	public static int run2_userIndex_offensive = 4;
	public static int run2_userIndex_defensive = 3;
	public static string[] run2_roleType_offensive = new string[]{"R", "R", "TE", "SR", "RB", "R"};
	public static string[] run2_roleType_defensive = new string[]{"T", "LB", "LB", "ZD", "LB", "T"};
	/// <summary>
	/// Here slot 3, the SR, has target 4 rather than -1, so the RB slot is the only -1.
	/// </summary>
	public static int[] run2_TargetIndexList_offensive = new int[]{0, 1, 2, 4, -1, 5};
	public static int[] run2_TargetIndexList_defensive = new int[]{4, 4, 4, 4, 4, 4};
	public static int[] run2_readyIdleType_offensive = new int[]{1, 1, 3, 0, 1, 1};
	public static int[] run2_readyIdleType_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static Vector2[] run2_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(-4, -6),
		new Vector2(8, -2),
		new Vector2(0, -1),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] run2_posList_defensive = new Vector2[] 
	{
		new Vector2(-18, 5),
		new Vector2(-9, 15),
		new Vector2(0, 15),
		new Vector2(0, 28),
		new Vector2(9, 15),
		new Vector2(18, 5)
	};
	public static PointType[] run2_pointType_defensive = new PointType[]{PointType.NORMAL, PointType.NO_IN_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NO_AFTER_MIDLLE_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NORMAL};
	/// <summary>
	/// The RB path is run 1's RB path mirrored in x.
	/// </summary>
	public static MyPath[] run2_PathList_offensive = new MyPath[6]
	{
		null, 
		null, 
		null,
		null, 
		new MyPath(new Vector2[]{new Vector2(-2 ,-5), new Vector2(-3 ,0), new Vector2(-4 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null
	};
	public static MyPath[] run2_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(-6 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}),  
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(-2 ,-6), new Vector2(-4 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	
	#region 左右边锋跑
	/// <summary>
	/// Run play 3 repeats run 1's tables, with a wider RB path shown below.
	/// </summary>
	public static int run3_userIndex_offensive = 1;
	public static int run3_userIndex_defensive = 3;
	public static string[] run3_roleType_offensive = new string[]{"R", "RB", "TE", "SR", "R", "R"};
	public static string[] run3_roleType_defensive = new string[]{"T", "LB", "LB", "ZD", "LB", "T"};
	public static int[] run3_TargetIndexList_offensive = new int[]{0, -1, 2, -1, 4, 5};
	public static int[] run3_TargetIndexList_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static int[] run3_readyIdleType_offensive = new int[]{1, 1, 3, 0, 1, 1};
	public static int[] run3_readyIdleType_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static Vector2[] run3_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(-4, -6),
		new Vector2(8, -2),
		new Vector2(0, -1),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] run3_posList_defensive = new Vector2[] 
	{
		new Vector2(-18 ,5),
		new Vector2(-9, 15),
		new Vector2(0, 15),
		new Vector2(0, 28),
		new Vector2(9, 15),
		new Vector2(18, 5)
	};
	public static PointType[] run3_pointType_defensive = new PointType[]{PointType.NORMAL, PointType.NO_IN_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NO_AFTER_MIDLLE_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NORMAL};
	/// <summary>
	/// The RB moves through (8, -4) and (9, 0) to (12, 8), wider than run 1's cut to x = 4.
	/// </summary>
	public static MyPath[] run3_PathList_offensive = new MyPath[6]
	{
		null, 
		new MyPath(new Vector2[]{new Vector2(8 ,-4), new Vector2(9 ,0), new Vector2(12 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		null, 
		null
	};
	public static MyPath[] run3_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(8 ,-4), new Vector2(12 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(6 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	
	#region 左右边锋跑
	/// <summary>
	/// Run play 4 mirrors run 3 to negative x with the RB at slot 4. Unlike run 2, slot 3 keeps
	/// target -1.
	/// </summary>
	public static int run4_userIndex_offensive = 4;
	public static int run4_userIndex_defensive = 3;
	public static string[] run4_roleType_offensive = new string[]{"R", "R", "TE", "SR", "RB", "R"};
	public static string[] run4_roleType_defensive = new string[]{"T", "LB", "LB", "ZD", "LB", "T"};
	public static int[] run4_TargetIndexList_offensive = new int[]{0, 1, 2, -1, -1, 5};
	public static int[] run4_TargetIndexList_defensive = new int[]{4, 4, 4, 4, 4, 4};
	public static int[] run4_readyIdleType_offensive = new int[]{1, 1, 3, 0, 1, 1};
	public static int[] run4_readyIdleType_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static Vector2[] run4_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(-4, -6),
		new Vector2(8, -2),
		new Vector2(0, -1),
		new Vector2(4, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] run4_posList_defensive = new Vector2[] 
	{
		new Vector2(-18 ,5),
		new Vector2(-9, 15),
		new Vector2(0, 15),
		new Vector2(0, 28),
		new Vector2(9, 15),
		new Vector2(18, 5)
	};
	public static PointType[] run4_pointType_defensive = new PointType[]{PointType.NORMAL, PointType.NO_IN_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NO_AFTER_MIDLLE_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NORMAL};
	public static MyPath[] run4_PathList_offensive = new MyPath[6]
	{
		null, 
		null, 
		null,
		null, 
		new MyPath(new Vector2[]{new Vector2(-8 ,-4), new Vector2(-9 ,0), new Vector2(-12 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		null
	};
	public static MyPath[] run4_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4 ,-6), new Vector2(-6 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4 ,-6), new Vector2(-8 ,-4), new Vector2(-12 ,8)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	
	#region 左右跑
	/// <summary>
	/// Run play 5 stacks SR, an R and the RB on x = 0 at 1, 4 and 6 yards behind the line, with TE
	/// at slot 1.
	/// </summary>
	public static int run5_userIndex_offensive = 4;
	public static int run5_userIndex_defensive = 3;
	public static string[] run5_roleType_offensive = new string[]{"R", "TE", "SR", "R", "RB", "R"};
	public static string[] run5_roleType_defensive = new string[]{"T", "LB", "LB", "ZD", "LB", "T"};
	/// <summary>
	/// The SR at slot 2 and the RB at slot 4 both have -1, and every defender targets slot 4.
	/// </summary>
	public static int[] run5_TargetIndexList_offensive = new int[]{0, 2, -1, 4, -1, 5};
	public static int[] run5_TargetIndexList_defensive = new int[]{4, 4, 4, 4, 4, 4};
	public static int[] run5_readyIdleType_offensive = new int[]{1, 3, 0, 0, 1, 1};
	public static int[] run5_readyIdleType_defensive = new int[]{1, 1, 1, 1, 1, 1};
	public static Vector2[] run5_posList_offensive = new Vector2[] 
	{
		new Vector2(-18, 0),
		new Vector2(8, -2),
		new Vector2(0, -1),
		new Vector2(0, -4),
		new Vector2(0, -6),
		new Vector2(18, 0)
	};
	public static Vector2[] run5_posList_defensive = new Vector2[] 
	{
		new Vector2(-18, 5),
		new Vector2(-9, 15),
		new Vector2(0, 15),
		new Vector2(0, 28),
		new Vector2(9, 15),
		new Vector2(18, 5)
	};
	public static PointType[] run5_pointType_defensive = new PointType[]{PointType.NORMAL, PointType.NO_IN_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NO_AFTER_MIDLLE_ENDZONE, PointType.NO_IN_ENDZONE, PointType.NORMAL};
	/// <summary>
	/// The RB steps to (2, -4), then runs straight to (2, 4).
	/// </summary>
	public static MyPath[] run5_PathList_offensive = new MyPath[6]
	{
		null, 
		null, 
		null,
		null, 
		new MyPath(new Vector2[]{new Vector2(2 ,-4), new Vector2(2 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		null
	};
	/// <summary>
	/// Slot 3's draw line from (0, -4) to (4, 2) has no matching movement path.
	/// </summary>
	public static MyPath[] run5_drawPathList_offensive = new MyPath[6]
	{
		new MyPath(new Vector2[]{new Vector2(-18 ,0), new Vector2(-18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(0 ,-4), new Vector2(4 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(0 ,-6), new Vector2(2 ,-4), new Vector2(2 ,4)}, new PointType[]{PointType.NORMAL, PointType.NORMAL, PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(18 ,0), new Vector2(18 ,2)}, new PointType[]{PointType.NORMAL, PointType.NORMAL})
	};
	#endregion
	#endregion

	#region blitz
	/// <summary>
	/// Blitz path sets. Each gives one or two defensive slots a single point, and createFormation
	/// converts these points as NORMAL whatever their type. (-4, -1) lies one yard from the
	/// scrimmage line on the side opposite the attack direction.
	/// </summary>
	public static MyPath[] blitz_pathList1 = new MyPath[6]
	{
		null, 
		new MyPath(new Vector2[]{new Vector2(-4, -1)}, new PointType[]{PointType.NORMAL}), 
		null, 
		null, 
		null, 
		null
	};
	
	public static MyPath[] blitz_pathList2 = new MyPath[6]
	{
		null, 
		null, 
		null,
		null, 
		new MyPath(new Vector2[]{new Vector2(4, -1)}, new PointType[]{PointType.NORMAL}), 
		null
	};
	
	/// <summary>
	/// Sets 3 and 4 each send two slots on crossing routes: the lower-numbered slot goes to x = 4
	/// and the other to x = -4.
	/// </summary>
	public static MyPath[] blitz_pathList3 = new MyPath[6]
	{
		null, 
		new MyPath(new Vector2[]{new Vector2(4, -1)}, new PointType[]{PointType.NORMAL}), 
		new MyPath(new Vector2[]{new Vector2(-4, -1)}, new PointType[]{PointType.NORMAL}), 
		null, 
		null, 
		null
	};
	
	public static MyPath[] blitz_pathList4 = new MyPath[6]
	{
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4, -1)}, new PointType[]{PointType.NORMAL}), 
		null, 
		new MyPath(new Vector2[]{new Vector2(-4, -1)}, new PointType[]{PointType.NORMAL}), 
		null
	};
	
	public static MyPath[] blitz_pathList5 = new MyPath[6]
	{
		null, 
		null, 
		new MyPath(new Vector2[]{new Vector2(4, -1)}, new PointType[]{PointType.NORMAL}), 
		null, 
		null, 
		null
	};

	/// <summary>
	/// Set 6 is the only set that moves slot 3, the ZD slot in the run tables, and it has the
	/// lowest weight in probabilityBlitzList.
	/// </summary>
	public static MyPath[] blitz_pathList6 = new MyPath[6]
	{
		null, 
		null, 
		null,
		new MyPath(new Vector2[]{new Vector2(4, -1)}, new PointType[]{PointType.NORMAL}), 
		null, 
		null
	};
	#endregion
	
	/// <summary>
	/// Weights for picking a blitz set, one per blitzPathList entry in the same order. They sum to
	/// 1.0 (5 × 0.18 + 0.1).
	/// </summary>
	public static float[] probabilityBlitzList = new float[]{0.18f, 0.18f, 0.18f, 0.18f, 0.18f, 0.1f};
	
	/// <summary>
	/// Clears only preCtrlTeam. The chosen indices, the preIndex values, repeatCount and the built
	/// presets all stay. After this call, the next offensive createFormation with a non-null
	/// control team fails the team match and resets repeatCount to 0.
	/// </summary>
	public static void setStaticToNull()
	{
		preCtrlTeam = null;  // 有可能这一局的当前控制方和上一局相同且进攻类型相同，主要针对PVP，虽然player是玩家控制，但存储的进攻阵型时preCtrlTeam是AI的playerTeam
	}
	
	/// <summary>
	/// Builds every PresetFormation from the public tables, guarded by isInit. Kickoff and field
	/// goal presets get no path lists and no point types. Offensive pass and run presets get both
	/// path lists, and only defensive run presets get a point-type list.
	/// </summary>
	private static void init()
	{
		if (isInit)
			return;
		
		kickoffOffensiveFormation = new PresetFormation(kickoff_userIndex_offensive, kickoff_roleType_offensive,
		                                                   kickoff_readyIdleType_offensive, kickoff_posList_offensive, kickoff_TargetIndexList_offensive, null, null, null);

		kickoffDefensiveFormation = new PresetFormation(kickoff_userIndex_defensive, kickoff_roleType_defensive,
		                                                   kickoff_readyIdleType_defensive, kickoff_posList_defensive, kickoff_TargetIndexList_defensive, null, null, null);
		
		fieldGoalOffensiveFormation = new PresetFormation(fieldGoal_userIndex_offensive, fieldGoal_roleType_offensive,
		                                                  fieldGoal_readyIdleType_offensive, fieldGoal_posList_offensive, fieldGoal_TargetIndexList_offensive, null, null, null);
		
		fieldGoalDefensiveFormation = new PresetFormation(fieldGoal_userIndex_defensive, fieldGoal_roleType_defensive,
		                                                  fieldGoal_readyIdleType_defensive, fieldGoal_posList_defensive, fieldGoal_TargetIndexList_defensive, null, null, null);


		// Pass arrays are filled in table order, so list index k is pass table k+1, and
		// choosedFormationIndex_pass selects the same index for both sides.
		passOffensiveFormationList[0] = new PresetFormation(pass1_userIndex_offensive, pass1_roleType_offensive,
		                                                   pass1_readyIdleType_offensive, pass1_posList_offensive, pass1_TargetIndexList_offensive, pass1_PathList_offensive, pass1_drawPathList_offensive, null);

		passDefensiveFormationList[0] = new PresetFormation(pass1_userIndex_defensive, pass1_roleType_defensive,
		                                                   pass1_readyIdleType_defensive, pass1_posList_defensive, pass1_TargetIndexList_defensive, null, null, null);
		
		passOffensiveFormationList[1] = new PresetFormation(pass2_userIndex_offensive, pass2_roleType_offensive,
		                                                   pass2_readyIdleType_offensive, pass2_posList_offensive, pass2_TargetIndexList_offensive, pass2_PathList_offensive, pass2_drawPathList_offensive, null);

		passDefensiveFormationList[1] = new PresetFormation(pass2_userIndex_defensive, pass2_roleType_defensive,
		                                                   pass2_readyIdleType_defensive, pass2_posList_defensive, pass2_TargetIndexList_defensive, null, null, null);
		
		passOffensiveFormationList[2] = new PresetFormation(pass3_userIndex_offensive, pass3_roleType_offensive,
		                                                   pass3_readyIdleType_offensive, pass3_posList_offensive, pass3_TargetIndexList_offensive, pass3_PathList_offensive, pass3_drawPathList_offensive, null);

		passDefensiveFormationList[2] = new PresetFormation(pass3_userIndex_defensive, pass3_roleType_defensive,
		                                                   pass3_readyIdleType_defensive, pass3_posList_defensive, pass3_TargetIndexList_defensive, null, null, null);
		
		passOffensiveFormationList[3] = new PresetFormation(pass4_userIndex_offensive, pass4_roleType_offensive, 	
		                                                   pass4_readyIdleType_offensive, pass4_posList_offensive, pass4_TargetIndexList_offensive, pass4_PathList_offensive, pass4_drawPathList_offensive, null);

		passDefensiveFormationList[3] = new PresetFormation(pass4_userIndex_defensive, pass4_roleType_defensive,
		                                                   pass4_readyIdleType_defensive, pass4_posList_defensive, pass4_TargetIndexList_defensive, null, null, null);
		
		passOffensiveFormationList[4] = new PresetFormation(pass5_userIndex_offensive, pass5_roleType_offensive,
		                                                   pass5_readyIdleType_offensive, pass5_posList_offensive, pass5_TargetIndexList_offensive, pass5_PathList_offensive, pass5_drawPathList_offensive, null);

		passDefensiveFormationList[4] = new PresetFormation(pass5_userIndex_defensive, pass5_roleType_defensive,
		                                                   pass5_readyIdleType_defensive, pass5_posList_defensive, pass5_TargetIndexList_defensive, null, null, null);
		
		
		// Run presets: offensive sides get both path lists, while defensive sides get only the
		// clamp types. That leaves the defensive pathList null, which is the condition
		// createFormation checks before applying a blitz.
		runOffensiveFormationList[0] = new PresetFormation(run1_userIndex_offensive, run1_roleType_offensive, 	
		                                                   run1_readyIdleType_offensive, run1_posList_offensive, run1_TargetIndexList_offensive, run1_PathList_offensive, run1_drawPathList_offensive, null);

		runDefensiveFormationList[0] = new PresetFormation(run1_userIndex_defensive, run1_roleType_defensive, 	
		                                                   run1_readyIdleType_defensive, run1_posList_defensive, run1_TargetIndexList_defensive, null, null, run1_pointType_defensive);
		
		runOffensiveFormationList[1] = new PresetFormation(run2_userIndex_offensive, run2_roleType_offensive,
		                                                   run2_readyIdleType_offensive, run2_posList_offensive, run2_TargetIndexList_offensive, run2_PathList_offensive, run2_drawPathList_offensive, null);

		runDefensiveFormationList[1] = new PresetFormation(run2_userIndex_defensive, run2_roleType_defensive,
		                                                   run2_readyIdleType_defensive, run2_posList_defensive, run2_TargetIndexList_defensive, null, null, run2_pointType_defensive);
		
		runOffensiveFormationList[2] = new PresetFormation(run3_userIndex_offensive, run3_roleType_offensive,
		                                                   run3_readyIdleType_offensive, run3_posList_offensive, run3_TargetIndexList_offensive, run3_PathList_offensive, run3_drawPathList_offensive, null);

		runDefensiveFormationList[2] = new PresetFormation(run3_userIndex_defensive, run3_roleType_defensive,
		                                                   run3_readyIdleType_defensive, run3_posList_defensive, run3_TargetIndexList_defensive, null, null, run3_pointType_defensive);
		
		runOffensiveFormationList[3] = new PresetFormation(run4_userIndex_offensive, run4_roleType_offensive,
		                                                   run4_readyIdleType_offensive, run4_posList_offensive, run4_TargetIndexList_offensive, run4_PathList_offensive, run4_drawPathList_offensive, null);

		runDefensiveFormationList[3] = new PresetFormation(run4_userIndex_defensive, run4_roleType_defensive,
		                                                   run4_readyIdleType_defensive, run4_posList_defensive, run4_TargetIndexList_defensive, null, null, run4_pointType_defensive);
		
		runOffensiveFormationList[4] = new PresetFormation(run5_userIndex_offensive, run5_roleType_offensive,
		                                                   run5_readyIdleType_offensive, run5_posList_offensive, run5_TargetIndexList_offensive, run5_PathList_offensive, run5_drawPathList_offensive, null);

		runDefensiveFormationList[4] = new PresetFormation(run5_userIndex_defensive, run5_roleType_defensive,
		                                                   run5_readyIdleType_defensive, run5_posList_defensive, run5_TargetIndexList_defensive, null, null, run5_pointType_defensive);
		
		// The order of these Add calls must match probabilityBlitzList, because the weighted pick
		// returns an index used directly as a list position. Without the isInit guard, a second
		// run would append six more sets.
		blitzPathList.Add(blitz_pathList1);
		blitzPathList.Add(blitz_pathList2);
		blitzPathList.Add(blitz_pathList3);
		blitzPathList.Add(blitz_pathList4);
		blitzPathList.Add(blitz_pathList5);
		blitzPathList.Add(blitz_pathList6);

		// Set last, so the flag is true only after every preset has been assigned.
		isInit = true;
	}
	
	/// <summary>
	/// Maps a role code to RoleType with a switch. Matching is exact and case-sensitive, and any
	/// code not listed, null included, matches no case and returns WAIT.
	/// </summary>
	private static RoleType covertStringToRole(string s)
	{
		RoleType res = RoleType.WAIT;
		
		switch(s)
		{
		case "T":
			res = RoleType.TACKLE;
			break;
		case "MM":
			res = RoleType.MAN_MARK;
			break;
		case "RP":
			res = RoleType.RUN_POSITION;
			break;
		case "R":
			res = RoleType.RESIST;
			break;
		case "K":
			res = RoleType.KICK;
			break;
		case "C":
			res = RoleType.CENTER;
			break;
		case "H":
			res = RoleType.HOLDER;
			break;
		case "ZD":
			res = RoleType.ZONE_DEFENSE;
			break;
		case "RB":
			res = RoleType.RB_RECEIVE;
			break;
		case "SR":
			res = RoleType.SNAP_RECEIVE;
			break;
		case "LB":
			res = RoleType.LB;
			break;
		case "TE":
			res = RoleType.TE;
			break;
		}
		
		return res;
	}
	
	/// <summary>
	/// Steps the current type's index back by one with wrap-around. Adding the count before the
	/// modulo keeps the result non-negative: run index 0 gives (0 - 1 + 5) % 5 = 4. Any type other
	/// than RUN moves the pass index.
	/// </summary>
	public static void changeFormationToLast()
	{		
		if(Stadium.getInstance().offensiveType == OffensiveType.RUN)
		{
			choosedFormationIndex_run = (choosedFormationIndex_run - 1 + FORMATION_COUNT_RUN) % FORMATION_COUNT_RUN;
		}
		else
		{
			choosedFormationIndex_pass = (choosedFormationIndex_pass - 1 + FORMATION_COUNT_PASS) % FORMATION_COUNT_PASS;
		}
	}
	
	/// <summary>
	/// Steps the index forward with wrap-around: 4 gives (4 + 1) % 5 = 0.
	/// </summary>
	public static void changeFormationToNext()
	{		
		if(Stadium.getInstance().offensiveType == OffensiveType.RUN)
		{
			choosedFormationIndex_run = (choosedFormationIndex_run + 1) % FORMATION_COUNT_RUN;
		}
		else
		{
			choosedFormationIndex_pass = (choosedFormationIndex_pass + 1) % FORMATION_COUNT_PASS;
		}
	}
	
	/// <summary>
	/// Stores index for the current type without a range check. createFormation uses it directly as
	/// an array index, so it must lie in 0 to count - 1, or that later call throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static void setFormation(int index)
	{		
		if(Stadium.getInstance().offensiveType == OffensiveType.RUN)
		{
			choosedFormationIndex_run = index;
		}
		else
		{
			choosedFormationIndex_pass = index;
		}
	}
	
	/// <summary>
	/// Draws a random index for pass or run plays; UnityEngine.Random.Range with int bounds
	/// excludes the upper bound, giving 0 to 4. Kickoffs and field goals leave both indices
	/// unchanged.
	/// </summary>
	public static void setProperFormation()
	{
		Stadium stadium = Stadium.getInstance();
		if (stadium.gameStep != GameStep.KICK_OFF)
		{
			if(stadium.offensiveType == OffensiveType.PASS)
			{
				choosedFormationIndex_pass = UnityEngine.Random.Range(0, FORMATION_COUNT_PASS);
			}
			else if(stadium.offensiveType == OffensiveType.RUN)
			{
				choosedFormationIndex_run = UnityEngine.Random.Range(0, FORMATION_COUNT_RUN);
				
				// In the tutorial, run plays always use run table 1, overriding the random draw;
				// pass plays are not forced.
				if(GameData.isInTutorial)
				{
					choosedFormationIndex_run = 0;
				}
			}
		}
	}

	/// <summary>
	/// 创建对阵形的描述，包含每个队员要执行的角色、每个队员的目标、每个队员的起始点等信息，这些信息之前被捆绑到了Formation类里，现在分别由PresetFormation和Formation描述
	/// </summary>
	/// <returns>The formation.</returns>
	/// <param name="isOffensive">If set to <c>true</c> is offensive.</param>
	public static Formation createFormation(bool isOffensive)
	{	
		// init must come before the lookups below because the preset fields stay null until it
		// runs; after the first call it returns at once.
		init();
		
		// 开球
		if (Stadium.getInstance().gameStep == GameStep.KICK_OFF)
		{
			// Kickoff returns before the repeat tracking, so kickoffs neither count toward nor
			// reset repeatCount and the pre* fields.
			if (isOffensive)
				return createKickOffFormation(kickoffOffensiveFormation);
			else
				return createKickOffFormation(kickoffDefensiveFormation);
		}
		
		// 进攻方控制方被改变了，或临时控制方进攻类型改变了，重置连续进攻方式和阵型重复次数
		if (isOffensive)
		{
			// Tracking runs only for the offensive call. The same team and the same non-field-goal
			// type keep the streak; within it, an unchanged index increments repeatCount, and a
			// changed one records the new index and restarts at 0. Example: one team running
			// indices 2, 2, 3 gets 0, 1, 0.
			if (preCtrlTeam == Stadium.getInstance().currentCtrlTeam && 
				preOffensiveType == Stadium.getInstance().offensiveType &&
				Stadium.getInstance().offensiveType != OffensiveType.FIELD_GOAL)  // 连续进攻类型相同，计算阵型重复次数
			{
				if(Stadium.getInstance().offensiveType == OffensiveType.RUN)
				{
					if (preIndex_run == choosedFormationIndex_run)
						repeatCount++;
					else
					{
						preIndex_run = choosedFormationIndex_run;
						repeatCount = 0;
					}
				}
				else
				{
					if (preIndex_pass == choosedFormationIndex_pass)
						repeatCount++;
					else 
					{
						preIndex_pass = choosedFormationIndex_pass;
						repeatCount = 0;
					}
						
				}
			}
			else
			{
				// Reset branch for a new team, a new type or any field goal. It records the team
				// and type and, for pass or run, the current index, so the next identical play
				// counts as the first repeat.
				repeatCount = 0;
				preCtrlTeam = Stadium.getInstance().currentCtrlTeam;
				preOffensiveType = Stadium.getInstance().offensiveType;
				
				if (Stadium.getInstance().offensiveType == OffensiveType.PASS)
					preIndex_pass = choosedFormationIndex_pass;
				else if (Stadium.getInstance().offensiveType == OffensiveType.RUN)
					preIndex_run = choosedFormationIndex_run;
			}
		}
		
		// The defensive call reads the same chosen index, so the two sides of a play match only if
		// the index does not change between the two calls.
		if(Stadium.getInstance().offensiveType == OffensiveType.PASS)
		{
			if (isOffensive)
				return createFormation(passOffensiveFormationList[choosedFormationIndex_pass]);
			else
				return createFormation(passDefensiveFormationList[choosedFormationIndex_pass]);
		}
		else if (Stadium.getInstance().offensiveType == OffensiveType.RUN)
		{
			if (isOffensive)
				return createFormation(runOffensiveFormationList[choosedFormationIndex_run]);
			else
				return createFormation(runDefensiveFormationList[choosedFormationIndex_run]);
		}
		else
		{
			// Any type other than PASS or RUN, field goals included, gets the field goal presets.
			if (isOffensive)
				return createFormation(fieldGoalOffensiveFormation);
			else
				return createFormation(fieldGoalDefensiveFormation);
		}
	}
	
	/// <summary>
	/// Converts one preset into world coordinates. x is yard2meter of the table x, and z is the
	/// scrimmage line plus getPosZ of the table y, signed by the attacking team's direction.
	/// Defensive presets are laid out by that same attacking team's direction.
	/// </summary>
	private static Formation createFormation(PresetFormation presetFormation)
	{
		Stadium stadium = Stadium.getInstance();
		Team attackTeam = stadium.currentCtrlTeam;
		// With no team in control, the blue team's goal line and direction are used. The
		// run-position refill near the end still reads currentCtrlTeam directly, so pass plays
		// need a control team.
		if (attackTeam == null)
			attackTeam = stadium.blueTeam;
		AttackDirection attackDirection = attackTeam.attackDirection;
		
		Formation formation = new Formation();

		// The attacking team's goal line serves both as the NO_IN_ENDZONE clamp and as the base
		// for AFTER_ENDZONE points.
		float line = attackTeam.getGoalLine();
		// afterEndzoneLine lies 5 yards beyond the goal line in the attack direction. That is -z
		// when attacking BACK and +z otherwise, matching getPosZ.
		float afterEndzoneLine;
		if (attackDirection == AttackDirection.BACK)
			afterEndzoneLine = line - MathHelper.yard2meter(5f);
		else
			afterEndzoneLine = line + MathHelper.yard2meter(5f);
		
		formation.userIndex = presetFormation.userIndex;
		formation.targetIndexList = presetFormation.targetIndexList;
		formation.readyIdleType = presetFormation.readyIdleType;
		// Allocated only when the preset has a path list; slots whose preset path is null stay
		// null in the new array.
		if (presetFormation.pathList != null)
			formation.pathList = new List<Vector2>[GameData.PLAYER_COUNT];
		if (presetFormation.drawPathList != null)
			formation.drawPathList = new List<Vector2>[GameData.PLAYER_COUNT];

		// Distance from the scrimmage line to the goal line divided by 45.75, capped at 1; it
		// scales RELATIVE_TO_ENDZONE y values. Example: 20 m to go gives 0.437, so a 24-yard point
		// lands about 10.5 yards upfield; at 60 m the ratio caps at 1 and the point stays at 24
		// yards.
		float endzoneAfterScrimmageDistance = Mathf.Abs((line - stadium.scrimmageLine) / 45.75f);
		endzoneAfterScrimmageDistance = endzoneAfterScrimmageDistance > 1f ? 1f : endzoneAfterScrimmageDistance;
		
		for (int i = 0; i < GameData.PLAYER_COUNT; i++)
		{
			// Tables are read by slot up to GameData.PLAYER_COUNT, so every roleType and posList
			// must have at least that many entries.
			string role = presetFormation.roleType[i];
			
			formation.roleTypeList[i] = covertStringToRole(role);
			
			// Example: with the scrimmage line at z = 30 and the team attacking BACK, table y = -6
			// gives posZ = 30 + yard2meter(6), which lies behind the line as seen from the attack
			// direction.
			float posZ = stadium.scrimmageLine + getPosZ(attackDirection, presetFormation.posList[i].y);
			// 检查pos是否在禁区内，若在则将pos移到边界线上
			if (presetFormation.pointTypeList != null)
			{
				// Clamps act on the posZ just computed. Only run defensive presets have a
				// pointTypeList, so every other preset keeps its raw position even past the goal
				// line.
				if (presetFormation.pointTypeList[i] == PointType.NO_IN_ENDZONE)
				{
					if (isBeyondLine(attackDirection, line, posZ))
					{
						posZ = line;
					}
				}
				else if (presetFormation.pointTypeList[i] == PointType.NO_AFTER_MIDLLE_ENDZONE)
				{
					if (isBeyondLine(attackDirection, afterEndzoneLine, posZ))
					{
						posZ = afterEndzoneLine;
					}	
				}
			}
			
			// x is only converted, never mirrored, so lateral positions keep their side whichever
			// way the team attacks; the world height is 0.
			formation.rolePosList[i] = new Vector3(MathHelper.yard2meter(presetFormation.posList[i].x), 
			                                       0,
			                                       posZ);
			
			if (presetFormation.pathList != null && presetFormation.pathList[i] != null)
			{
				formation.pathList[i] = new List<Vector2>();
				// Each point becomes (world x, world z) according to its type. Types with no
				// branch here, such as the clamp types, add no point.
				foreach (PathPoint pathPoint in presetFormation.pathList[i].points)
				{
					if (pathPoint.type == PointType.NORMAL)
					{
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y)));
					}
					else if (pathPoint.type == PointType.RELATIVE_TO_ENDZONE)
					{
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y * endzoneAfterScrimmageDistance)));
					}
					else if (pathPoint.type == PointType.AFTER_ENDZONE)
					{
						// AFTER_ENDZONE measures y from the goal line instead of the scrimmage
						// line; none of the tables in this class use it in a movement path.
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      line + getPosZ(attackDirection, pathPoint.pos.y)));
					}
					else if (pathPoint.type == PointType.RELATIVE_FRONT_RUNPOS_RECT)
					{
						// lineZ is the rect's front edge in the attack direction: yMin when
						// attacking BACK, yMax otherwise. y is a fraction of the distance from the
						// scrimmage line to that edge: with the line at 0 and the edge at 20, y =
						// 0.8 gives z = 16. curRunPosRect must already hold this play's rect.
						float lineZ;
						if (attackDirection == AttackDirection.BACK)
							lineZ = attackTeam.curRunPosRect.yMin;
						else
							lineZ = attackTeam.curRunPosRect.yMax;
						
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      stadium.scrimmageLine + (lineZ - stadium.scrimmageLine) * pathPoint.pos.y));
					}
					else if (pathPoint.type == PointType.RELATIVE_IN_RUNPOS_RECT)
					{
						// In both directions zMin ends up as the front edge and zMax as the rear
						// edge, so y = 0 sits on the front edge and y = 1 on the rear. Example
						// with yMin 10, yMax 20 and the attack not BACK, y = 0.8: 20 + (10 - 20) *
						// 0.8 = 12.
						float zMin;
						float zMax;
						if (attackDirection == AttackDirection.BACK)
						{
							zMin = attackTeam.curRunPosRect.yMin;
							zMax = attackTeam.curRunPosRect.yMax;
						}
						else
						{
							zMin = attackTeam.curRunPosRect.yMax;
							zMax = attackTeam.curRunPosRect.yMin;
						}
							
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      zMin + (zMax - zMin) * pathPoint.pos.y));
					}
				}
			}
			
			// Draw paths convert only NORMAL and RELATIVE_TO_ENDZONE against the scrimmage line.
			if (presetFormation.drawPathList != null && presetFormation.drawPathList[i] != null)
			{
				formation.drawPathList[i] = new List<Vector2>();
				foreach (PathPoint pathPoint in presetFormation.drawPathList[i].points)
				{
					if (pathPoint.type == PointType.NORMAL)
					{
						formation.drawPathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                          stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y)));
					}
					else if (pathPoint.type == PointType.RELATIVE_TO_ENDZONE)
					{
						formation.drawPathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                          stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y * endzoneAfterScrimmageDistance)));
					}
					else 
					{
						// Every other type, the RUNPOS ones included, is placed relative to the
						// goal line, as AFTER_ENDZONE is in movement paths.
						formation.drawPathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                          line + getPosZ(attackDirection, pathPoint.pos.y)));
					}
				}
			}
		}
		
		// 混战阵型
		if (stadium.gameStep != GameStep.KICK_OFF && stadium.offensiveType == OffensiveType.RUN && presetFormation.pathList == null && 
			MathHelper.isProbabilityTrue(probabilityBlitz))
		{
			// Reached only for run presets without a movement path, which among these tables are
			// the defensive run presets. The weighted pick indexes blitzPathList, and the new
			// array replaces formation.pathList, which stayed null above because the preset had
			// none.
			MyPath[] myPathList = blitzPathList[MathHelper.getRandomByProbalility(probabilityBlitzList)];
			formation.pathList = new List<Vector2>[GameData.PLAYER_COUNT];
			
			for (int i = 0; i < GameData.PLAYER_COUNT; i++)
			{
				// Null entries leave that slot without a path, and every point is converted as
				// NORMAL without checking its type.
				if (myPathList[i] != null)
				{
					formation.pathList[i] = new List<Vector2>();
					foreach (PathPoint pathPoint in myPathList[i].points)
					{
						formation.pathList[i].Add(new Vector2(MathHelper.yard2meter(pathPoint.pos.x), 
						                                      stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y)));
					}
				}
			}
		}
		
		// 被动接球员方格
		if (stadium.gameStep != GameStep.KICK_OFF && stadium.offensiveType == OffensiveType.PASS && presetFormation.pathList != null)
		{
			// In pass plays only the offensive presets have a path list, so this refill runs on
			// the offensive call. The control team's pointsRunPos is cleared and rebuilt from
			// Team.pointsRunPosPreset with the same type rules as draw paths, and every point gets
			// height 0.
			List<Vector3> pointsRunPos = stadium.currentCtrlTeam.pointsRunPos;
			pointsRunPos.Clear();
			foreach (PathPoint pathPoint in Team.pointsRunPosPreset.points)
			{
				if (pathPoint.type == PointType.NORMAL)
				{
					pointsRunPos.Add(new Vector3(MathHelper.yard2meter(pathPoint.pos.x), 
					                             0,
					                             stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y)));
				}
				else if (pathPoint.type == PointType.RELATIVE_TO_ENDZONE)
				{
					pointsRunPos.Add(new Vector3(MathHelper.yard2meter(pathPoint.pos.x), 
					                             0,
					                             stadium.scrimmageLine + getPosZ(attackDirection, pathPoint.pos.y * endzoneAfterScrimmageDistance)));
				}
				else 
				{
					pointsRunPos.Add(new Vector3(MathHelper.yard2meter(pathPoint.pos.x), 
					                             0,
					                             line + getPosZ(attackDirection, pathPoint.pos.y)));
				}
			}
		}
		
		return formation;
	}
	
	/// <summary>
	/// True when y lies past line in the attack direction: smaller when attacking BACK, greater
	/// otherwise. A point exactly on the line is not beyond it.
	/// </summary>
	private static bool isBeyondLine(AttackDirection attackDirection, float line, float y)
	{
		if (attackDirection == AttackDirection.BACK)
			return y < line;
		else
			return y > line;
	}
	
	/// <summary>
	/// Turns yards forward from a reference line into a signed meter offset: negative z when
	/// attacking BACK, positive otherwise.
	/// </summary>
	private static float getPosZ(AttackDirection attackDirection, float y)
	{
		if (attackDirection == AttackDirection.BACK)
			return -MathHelper.yard2meter(y);
		else
			return MathHelper.yard2meter(y);
	}
	
	/// <summary>
	/// Lays out kickoff presets around z = 0 rather than the scrimmage line, and ignores paths and
	/// point types. The sign is the reverse of getPosZ: when attacking BACK, table y becomes
	/// +yard2meter(y), so slot 3 at y = 40 stands at yard2meter(40) and a defender at y = -25 at
	/// yard2meter(-25).
	/// </summary>
	public static Formation createKickOffFormation(PresetFormation presetFormation)
	{
		Stadium stadium = Stadium.getInstance();
		Team attackTeam = stadium.currentCtrlTeam;
		// Falls back to the blue team when no team is in control, as the other createFormation
		// overload does.
		if (attackTeam == null)
			attackTeam = stadium.blueTeam;
		AttackDirection attackDirection = attackTeam.attackDirection;
		
		Formation formation = new Formation();
		formation.userIndex = presetFormation.userIndex;
		formation.targetIndexList = presetFormation.targetIndexList;
		formation.readyIdleType = presetFormation.readyIdleType;
		for (int i = 0; i < GameData.PLAYER_COUNT; i++)
		{
			string role = presetFormation.roleType[i];
			formation.roleTypeList[i] = covertStringToRole(role);
			if (attackTeam.attackDirection == AttackDirection.BACK)
			{
				formation.rolePosList[i] = new Vector3(MathHelper.yard2meter(presetFormation.posList[i].x), 
				                                       0,
				                                       MathHelper.yard2meter(presetFormation.posList[i].y));
			}
			else
			{
				formation.rolePosList[i] = new Vector3(MathHelper.yard2meter(presetFormation.posList[i].x), 
				                                       0,
				                                       -MathHelper.yard2meter(presetFormation.posList[i].y));
			}
		}
		
		return formation;
	}
}
