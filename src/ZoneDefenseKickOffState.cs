/*
 * Keeps a zone defender idle at kickoff for a regulator period of 0.5 seconds. Whenever the
 * regulator is ready, it checks whether the target has crossed z = 0 in the controlling team's
 * attack direction, positive z for forward and negative otherwise. If so, the defender switches to
 * tackling.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ZoneDefenseKickOffState : State<ZoneDefenseRole> {
	private static ZoneDefenseKickOffState instance;
	private ZoneDefenseKickOffState()
	{	
	}
	public static ZoneDefenseKickOffState getInstance()
	{
		if( instance == null )
		{
			instance = new ZoneDefenseKickOffState();
		}
		return instance;
	}
	
	public override void enter(ZoneDefenseRole owner)
	{
		owner.timeRegulator.setTimePeriod(0.5f);
		owner.timeRegulator.reset();
		owner.animationCtrl.blendIdle();
		
	}
	
	public override void update(ZoneDefenseRole owner,float deltaTime)
	{
		if(owner.timeRegulator.isReady(deltaTime))
		{
			if(Stadium.getInstance().currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
			{
				if(owner.target.transform.position.z > 0)
				{
					owner.player.changeRole(RoleType.TACKLE);
				}
			}
			else 
			{
				if(owner.target.transform.position.z < 0)
				{
					owner.player.changeRole(RoleType.TACKLE);
				}
			}
		}
	}
}
