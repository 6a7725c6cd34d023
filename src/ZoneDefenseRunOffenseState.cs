/*
 * Keeps a zone defender level with its target across the field on a run play, then releases it to
 * tackle. During the extra-point step it only waits for a separate regulator before tackling.
 * Otherwise an active defender tackles at once; if not, each 0.2-second tick sets a sideways speed
 * toward the target's x. Once the defender is close, it asks the team to start a wave, and tackles
 * itself if that fails.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ZoneDefenseRunOffenseState : State<ZoneDefenseRole> {
	private static ZoneDefenseRunOffenseState instance;
	
	private ZoneDefenseRunOffenseState()
	{	
	}
	public static ZoneDefenseRunOffenseState getInstance()
	{
		if( instance == null )
		{
			instance = new ZoneDefenseRunOffenseState();
		}
		return instance;
	}
	
	public override void enter(ZoneDefenseRole owner)
	{
		owner.timeRegulator.setTimePeriod(0.2f);
		owner.timeRegulator.reset();
		owner.animationCtrl.blendIdle();
		owner.extraTimeRegulator.reset();
	}
	
	public override void update(ZoneDefenseRole owner,float deltaTime)
	{	
		if(Stadium.getInstance().gameStep == GameStep.EXTRA_POINT)
		{
			if(owner.extraTimeRegulator.isReady(deltaTime))
			{
				owner.player.changeRole(RoleType.TACKLE);
			}
		}
		else 
		{
			if(owner.player.isActive)
			{
				owner.player.changeRole(RoleType.TACKLE);
				return;
			}
			if(owner.timeRegulator.isReady(deltaTime))
			{
				// The goal point keeps this defender's z and takes the target's x. Speed is
				// distance / 0.2, clamped to maxSpeed; for example, 1.5 units apart gives 7.5
				// unless maxSpeed is lower.
				Vector3 pos = new Vector3(owner.target.transform.position.x, 0,owner.transform.position.z);
				float distanceScale = Vector3.Distance(pos,owner.transform.position);
				owner.speed = distanceScale / 0.2f ;
				owner.speed = Mathf.Clamp(owner.speed,0,owner.player.maxSpeed);
				// Below a speed of 0.5 the previous direction is kept. Above it, the blend is
				// chosen by speed: over 4 run, over 2 slow run, over 0.1 walk, else idle.
				if(owner.speed > 0.5f)
				{
					owner.direction = MathHelper.vector3To2(pos - owner.transform.position).normalized;
				}
				if(owner.speed > 4)
				{
					owner.animationCtrl.blendRun();
				}
				else if(owner.speed > 2)
				{
					owner.animationCtrl.blendSlowRun();
				}
				else if(owner.speed > 0.1f)
				{
					owner.animationCtrl.blendWalk();
				}
				else 
				{
					owner.animationCtrl.blendIdle();
				}
			}
			owner.smoothFaceCurrentDirection(deltaTime * 10);
			
			// This closeness test runs every frame, not only on regulator ticks. It passes within
			// 8 units overall or within 1 unit in z.
			if((Vector3.Distance(owner.target.transform.position,owner.transform.position) < 8 || Mathf.Abs(owner.target.transform.position.z - owner.transform.position.z) < 1))
			{
				if(GameController.isDebugLog)
				{
					Debug.Log("start player wave");
				}
				
				// If startPlayerWave returns false, this defender takes the tackle role itself.
				if(owner.player.team.startPlayerWave(owner.player.indexInTeam) == false)
				{
					if(GameController.isDebugLog)
					{
						Debug.LogError("no defense in wave???");
					}
					owner.player.changeRole(RoleType.TACKLE);
				}
			}
		}
	}
}
