/*
 * Moves a linebacker to a spot ahead of the team's zoneDefender and holds it there, re-aiming
 * every 0.1 to 0.3 s until MSG_GO_TACKLE sends it to TACKLE.
 */
using UnityEngine;

public class LBRunToPosRole : BaseRole 
{
	public float offsetX;
	public Regulator timeRegulator = new Regulator(1.0f);
	public float offsetZ = 15;
	public LBRunToPosRole()
	{ 
	}

	override public void start(Player owner)
	{
		base.start(owner); 		
	}

	override public void enter(Player owner) 
	{
		
		base.enter(owner);
		timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
		timeRegulator.forceReady();
		// Players at team index 0 or 5 switch their blocker to FAKE_RESIST and later use a
		// different destination.
		if (player.indexInTeam == 0 || player.indexInTeam == 5) {
			Player whoResistMe = player.getWhoResistMe();
			whoResistMe.changeRole(RoleType.FAKE_RESIST);
		}
		offsetX = Random.Range(-3f, 3f);
	}

	override public void onMessage(Telegram telegram) {
		base.onMessage(telegram);
		if (telegram.message == MessageType.MSG_GO_TACKLE) {
			player.changeRole(RoleType.TACKLE);
		}
	}

	override public void update(float deltaTime)
	{
		if (timeRegulator.isReady(deltaTime)) { 
			Vector3 destination = player.team.zoneDefender.transform.position + Vector3.forward * offsetZ+ Vector3.right* offsetX;
			if (player.indexInTeam == 0 || player.indexInTeam == 5) {
				// For index 0 or 5 the spot moves a further offsetZ ahead, 30 units past the zone
				// defender in z, capped at the opponent's goal line and centred on x = offsetX.
				float tempZ = destination.z + offsetZ;
				if (tempZ > player.team.opponent.getGoalLine()) {
					tempZ = player.team.opponent.getGoalLine();
				}
				destination = new Vector3(offsetX, 0, tempZ);
			}
			float distance = Vector3.Distance(destination, transform.position);
			// Speed aims to close the gap in 0.2 s and is clamped to 0..maxSpeed. For example, 1
			// unit away gives 5, so the player eases in near the spot.
			speed = distance / 0.2f;
			speed = Mathf.Clamp(speed, 0, player.maxSpeed);
			direction = MathHelper.vector3To2(destination - transform.position).normalized;
			if(speed > 4) {
				animationCtrl.blendRun( );
			} else if(speed > 2)
			{
				animationCtrl.blendSlowRun();
			}else if (speed > 0.1f) {
				animationCtrl.blendWalk();
			} else {
				animationCtrl.blendIdle();
			}
		}
		
		smoothFaceCurrentDirection(deltaTime * 10); 
	}
}
