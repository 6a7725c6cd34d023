/*
 * Hands out role objects and pools them, with one list per RoleType index. createRole maps a type
 * to its class and takes a pooled instance if there is one; otherwise it builds a new one and
 * calls start(owner) on it once. recycle puts a role back in the list for its type, and clear
 * empties all lists. initFactory creates the lists the first time createRole or recycle runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色工厂
/// </summary>
public class RoleFactory
{

    // 数量，应该和RoleType的数量一致
    private const int ROLE_COUNT = 40;
    /// <summary>
    /// Since clear does not reset this flag, the lists are created only once and then stay
    /// allocated.
    /// </summary>
    private static bool isInit = false;

    // 每种role的列表
    private static List<BaseRole>[] roleList = new List<BaseRole>[ROLE_COUNT];

	private static void initFactory()
	{

        if(isInit)
        {
            return;
        }

        for(int i = 0 ; i < roleList.Length ; i ++)
        {
            roleList[i] = new List<BaseRole>();
        }
        isInit = true;
	}

	/// <summary>
	/// Returns null when owner is null or the type has no case below.
	/// </summary>
	public static BaseRole createRole(RoleType type, Player owner)
	{

        initFactory();
		switch(type)
		{
			case RoleType.WAIT:
				return createRole<WaitRole>(type, owner);
			case RoleType.USER:
				return createRole<UserRole>(type, owner);
			case RoleType.TACKLE:
                return createRole<TackleRole>(type, owner);
			case RoleType.RUN_POSITION:
				return createRole<RunPosRole>(type, owner);
			case RoleType.MAN_MARK:
				return createRole<ManMarkRole> (type, owner);
			case RoleType.RECEIVE:
				return createRole<ReceiveRole>(type, owner);
			case RoleType.FAKE_RECEIVE:
				return createRole<FakeReceiveRole>(type, owner);
			case RoleType.RESIST:
				return createRole<ResistRole>(type, owner);
			case RoleType.BLOCKED:
				return createRole<BlockedRole>(type, owner);
			case RoleType.HAPPY:
				return createRole<HappyRole>(type, owner);
			case RoleType.SAD:
				return createRole<SadRole>(type, owner);
			case RoleType.QB:
				return createRole<QBRole>(type, owner);
			case RoleType.GET_RID_OF_RESIST:
				return createRole<GetRidOfResistRole>(type, owner);
			case RoleType.BE_GOTTEN_RID_OF_RESIST:
				return createRole<BeGottenRidOfResistRole>(type, owner);
			case RoleType.SNAP_READY:
				return createRole<SnapReadyRole>(type, owner);
			case RoleType.SNAP_RECEIVE:
				return createRole<SnapReceiveRole>(type, owner);
			case RoleType.KICK:
				return createRole<KickRole>(type, owner);
			case RoleType.CENTER:
				return createRole<CenterRole>(type, owner);
			case RoleType.HOLDER:
				return createRole<HolderRole>(type, owner);
			case RoleType.ZONE_DEFENSE:
				return createRole<ZoneDefenseRole>(type, owner);
			case RoleType.RB_RECEIVE:
				return createRole<RBReceiveRole>(type, owner);
			case RoleType.TOUCH_DOWN_HAPPY:
				return createRole<TouchDownHappyRole>(type, owner);
			case RoleType.LB:
				return createRole<LBRole>(type, owner);
			case RoleType.PURSUE:
				return createRole<PursueRole>(type, owner);
			case RoleType.MOVE_TO_POS:
				return createRole<MoveToPosRole>(type, owner);
			case RoleType.PUSH:
				return createRole<PushRole>(type, owner);
			case RoleType.BE_PUSHED:
				return createRole<BePushRole>(type, owner);
			case RoleType.ATTACK:
				return createRole<AttackRole>(type, owner);
			case RoleType.RESIST_EXTRA:
				return createRole<ResistExtraRole>(type, owner);
			case RoleType.LB_RUN_TO_POS:
				return createRole<LBRunToPosRole>(type, owner);
			case RoleType.ZONE_DEFENSE_PURSUE:
				return createRole<ZoneDefensePursueRole>(type, owner);
			case RoleType.TE:
				return createRole<TERole>(type, owner);
			case RoleType.BLITZ:
				return createRole<BlitzRole>(type, owner);
			case RoleType.FAKE_RESIST:
				return createRole<FakeResistRole>(type, owner);
            case RoleType.AFTER_RECEIVE_SLOW_FOLLOW:
                return createRole<AfterReceivedSlowFollowRole>(type, owner);
            case RoleType.PASSING_SHOW:
                return createRole<PassingShowRole>(type, owner);
            case RoleType.MOVE_TO_FORWARD:
                return createRole<MoveToForwardRole>(type, owner);
            case RoleType.TRIP:
                return createRole<TripRole>(type, owner);
            case RoleType.PASS_AWAY_FROM_USER:
                return createRole<PassAwayFromUserRole>(type, owner);
            case RoleType.WALK_AROUND:
                return createRole<WalkAroundRole>(type, owner);
		}

        if(GameController.isDebugLog)
        {
            Debug.LogError("forget to instantiate the role");
        }
		return null;
	}

	private static T createRole<T>(RoleType type , Player owner) where T : BaseRole, new()
	{

        if(owner == null)
        {
            return null;
        }

        // Using (int)type as the index requires each RoleType value to be below ROLE_COUNT.
        List<BaseRole> roleList = RoleFactory.roleList[(int)type];
        BaseRole role = null;

        if(roleList.Count == 0)
        {
            // Only a newly built role gets its type and start(owner); a pooled role keeps the
            // owner it was started with, so setup for each use belongs in enter, which takes the
            // owner again.
            role = (T)new T();
            role.type = type;
            role.start(owner);

            return (T)role;
        }
        else
        {
            // The oldest recycled role is taken first; RemoveAt(0) shifts the rest of the list
            // down.
            role = roleList[0];
            roleList.RemoveAt(0);
            return (T)role;
        }
	}

	public static void recycle(BaseRole role)
	{
        initFactory();
        if(role == null)
        {
            return;
        }
        // The type set at creation picks the list. A role recycled twice is listed twice and can
        // be handed out twice.
        List<BaseRole> roleList = RoleFactory.roleList[(int)role.type];
        roleList.Add(role);
	}

	public static void clear()
	{
        // Null lists are skipped, so clear also works before initFactory has run.
        foreach(List<BaseRole> roleList in RoleFactory.roleList)
        {
            if(roleList != null)
            {
                roleList.Clear();
            }
        }
	}

    public static void print()
    {
        // This assumes initFactory has run; before that every list is null.
        for(int i = 0 ; i < ROLE_COUNT ; i ++)
        {
            List<BaseRole> roleList = RoleFactory.roleList[i];
            // Casting i to RoleType prints the enum name, or just the number for an index that has
            // no defined value.
            string str = ((RoleType)i).ToString() + " " + roleList.Count;
            Debug.Log(str);
        }
    }
}
