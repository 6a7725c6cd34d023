/*
 * Runs the player at maxSpeed toward player.targetPos, re-aiming every 0.1 to 0.3 s. It switches
 * to WAIT once isArriveDestination reports arrival for the leg from the entry position startPos to
 * targetPos.
 */
using UnityEngine;

public class MoveToPosRole : BaseRole
{
	public Vector3 startPos;
	public Regulator timeRegulator = new Regulator(1.0f);
	public MoveToPosRole()
	{
	}

	override public void start(Player owner) {
		 
		base.start(owner);
		
	}

	override public void enter(Player owner) 
	{
		base.enter(owner);
		
		animationCtrl.blendRun();
		startPos = transform.position;
		timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
		timeRegulator.forceReady();
	}

	override public void update(float deltaTime)
	{
		if (timeRegulator.isReady(deltaTime)) { 
			speed = player.maxSpeed;
			direction = MathHelper.vector3To2( player.targetPos - transform.position).normalized;
		}
		if (isArriveDestination(startPos, player.targetPos)) {
			player.changeRole(RoleType.WAIT);
		}
		smoothFaceCurrentDirection(deltaTime * 10); 
	}

}
