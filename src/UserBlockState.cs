/*
 * Holds the user-controlled player while blocked. Movement stops and the blocked blend plays. The
 * user breaks free by holding a touch longer than a skill-based struggle time. Separately, once a
 * one-second regulator is ready, control passes to a teammate chosen by the team.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UserBlockState : State<UserRole> {
	/// <summary>
	/// This field lives on the shared singleton, so enter resets it for every owner.
	/// </summary>
	private float touchStartTime = 0;
	private static UserBlockState instance;
	private Regulator timeDelayer = new Regulator(1.0f);

	private float struggleTime;
	private UserBlockState()
	{	
	}
	public static UserBlockState getInstance()
	{
		if( instance == null )
		{
			instance = new UserBlockState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	{
		timeDelayer.reset();
		owner.speed = 0;
		owner.animationCtrl.blendBlocked();
		touchStartTime = Time.time;
		// The speed skill's upgrade level is cast to int and used as an index into the
		// struggle-time table, so it must stay within that table's bounds.
		struggleTime = UserRole.struggleTimeList[(int)UserCenter.getSkillUpgradeLevel(SkillType.SPEED)];
	}
	
	public override void exit(UserRole owner)
	{
		owner.animationCtrl.stopBlocked();
	}
	
	public override void update (UserRole owner,float deltaTime)
	{
		if(Input.GetMouseButtonDown(0))
		{
			// A new press restarts the hold timer, so only one continuous hold can reach
			// struggleTime.
			touchStartTime = Time.time;
		}
		else if(Input.GetMouseButton(0) && Time.time - touchStartTime > struggleTime)
		{
			owner.stateMachine.changeState(UserRunState.getInstance());
			// After the user returns to running, the player that was resisting is moved to the
			// role for having been shaken off.
			owner.player.getWhoResistMe().changeRole(RoleType.BE_GOTTEN_RID_OF_RESIST);
		}
		
		if(timeDelayer.isReady(deltaTime))
		{
			Player player = owner.player.team.getUserChangeTo();
			if(player != null)
			{
				owner.player.changeRole(RoleType.BLOCKED);
				player.changeRole(RoleType.USER);
			}
			else if(GameController.isDebugLog)
			{
				Debug.Log("change error");
			}
		}
	}
}
