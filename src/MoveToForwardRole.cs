/*
 * Chases the target at maxSpeed, steering toward a point ahead of it, and switches to TACKLE once
 * within 2 units.
 */
using UnityEngine;

public class MoveToForwardRole : BaseRole
{
	public MoveToForwardRole()
	{
	}

	override public void start(Player owner)
	{
		base.start(owner);
	}

	override public void enter(Player owner) 
	{
		base.enter(owner);
		animationCtrl.blendRun();
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
	}

	override public void update(float deltaTime)
	{
		float distanceToTarget = Vector3.Distance(target.transform.position, transform.position);
		direction = MathHelper.vector3To2(getTargetDirection(distanceToTarget));
		speed = player.maxSpeed;
		
		if (distanceToTarget < 2) {
			player.changeRole(RoleType.TACKLE);
		}
		smoothFaceCurrentDirection(deltaTime * 10); 
	}
 
	public Vector3 getTargetDirection(float distance) {
		// After clamping to 7..8, the lead is 7 × (distance - 7). At 7 units or less it aims
		// straight at the target, and at 8 or more it aims 7 units ahead. Whenever the player is
		// over 30° off the target's forward, the full 7-unit lead is used.
		distance = Mathf.Clamp(distance, 7, 8);
		float distanceRate = distance - 7;
		if (Vector3.Angle(target.transform.forward, transform.position - target.transform.position) > 30) {
			distanceRate = 1;
		}
		float distanceForTarget = distance < 7 ? distance : 7; 
		
		Vector3 ideal = target.transform.position + target.transform.forward * distanceForTarget * distanceRate;  
		return (ideal - transform.position).normalized;
	}
}
