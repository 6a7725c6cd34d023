/*
 * Sends a zone defender on a pass play to a deep spot on the field's center line, then has it wait
 * there facing its target. Enter sets the depth from the line of scrimmage plus the passer's
 * maximum pass distance and ten yards, limited by the controlling team's end-zone center. A
 * will-receive-ball message either gives a user-team defender the user role or, for other teams,
 * shifts the spot sideways toward the reported position. Update stops the run on arrival.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ZoneDefensePassOffenseState : State<ZoneDefenseRole> {
	private static ZoneDefensePassOffenseState instance;
	private ZoneDefensePassOffenseState()
	{	
	}
	public static ZoneDefensePassOffenseState getInstance()
	{
		if( instance == null )
		{
			instance = new ZoneDefensePassOffenseState();
		}
		return instance;
	}
	
	public override void enter(ZoneDefenseRole owner)
	{
		owner.timeRegulator.setTimePeriod(2f);
		owner.timeRegulator.reset();
		owner.isIdle = false;
		float maxPassDistance = Stadium.getInstance().currentCtrlTeam.getEndZone().center.y;
		float passDistance = 0;
		
		float forwardZoneDistance;
		// The passer's range comes from the user's skill table when the opponent is the user team,
		// and from the opponent's quarterback parameter otherwise. Both are converted from yards.
		if(owner.player.team.opponent.isUserTeam)
		{
			forwardZoneDistance = UserRole.maxPassDistanceList[(int)UserCenter.getSkillUpgradeLevel(SkillType.MAX_PASS_DISTANCE)];
		}
		else 
		{
			forwardZoneDistance = owner.player.team.opponent.parameter.o_pass_QBMaxPassDistance;
		}
		
		
		if(Stadium.getInstance().currentCtrlTeam.attackDirection == AttackDirection.FORWARD)
		{
			// A forward attack keeps the smaller of the two values and a backward attack the
			// larger, so the spot never goes past the end-zone center.
			passDistance = Stadium.getInstance().scrimmageLine + MathHelper.yard2meter(forwardZoneDistance + 10);
			if(passDistance > maxPassDistance)
			{
				passDistance = maxPassDistance;
			}
		}
		else 
		{
			passDistance = Stadium.getInstance().scrimmageLine - MathHelper.yard2meter(forwardZoneDistance + 10);
			if(passDistance < maxPassDistance)
			{
				passDistance = maxPassDistance;
			}
		}
		
		// x is 0, so the spot lies on the field's center line.
		owner.targetPos = new Vector3(0,0,passDistance);
		owner.direction = MathHelper.vector3To2(owner.targetPos - owner.transform.position).normalized;
		owner.speed = owner.player.maxSpeed;
		owner.animationCtrl.blendRun();
		
		owner.startPos = owner.transform.position;	
	}
	
	public override void onMessage(ZoneDefenseRole owner,Telegram telegram)
	{
		if(telegram.message == MessageType.MSG_WILL_RECEIVE_BALL)
		{
			if(owner.player.team.isUserTeam)
			{
				owner.player.changeRole(RoleType.USER);
			}
			else 
			{
				// extraInfo must hold a Vector3. Only its x is used; the depth stays at the
				// current spot.
				Vector3 pos = (Vector3)telegram.extraInfo;
				pos = new Vector3(pos.x,0,owner.targetPos.z);
				// Shifts of 2 units or less leave the current run as it is.
				if(Vector3.Distance(pos,owner.targetPos)>2)
				{
					owner.targetPos = pos;
					owner.startPos = owner.transform.position;
					owner.isIdle = false;
					
					owner.direction = MathHelper.vector3To2(owner.targetPos - owner.transform.position).normalized;
					
					owner.speed = owner.player.maxSpeed;
					owner.animationCtrl.blendRun();
				}
			}
		}
	}
	
	public override void update(ZoneDefenseRole owner,float deltaTime)
	{			
		// Arrival is checked only while moving, so speed and blend are set once per leg. onMessage
		// clears isIdle to start a new leg.
		if(owner.isIdle == false && owner.isArriveDestination(owner.startPos,owner.targetPos))
		{
			owner.isIdle = true;
			owner.animationCtrl.blendIdle();
			owner.speed = 0;
		}
		// A waiting defender turns toward the target at rate deltaTime * 5; a moving one turns
		// toward its move direction at rate deltaTime * 10.
		if(owner.isIdle == true)
		{
			owner.smoothFaceDirection(owner.target.transform.position - owner.transform.position,deltaTime * 5);
		}
		else 
		{
			owner.smoothFaceCurrentDirection(deltaTime * 10);
		}
	}
}
