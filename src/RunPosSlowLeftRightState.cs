/*
 * Moves a run-position role slowly sideways one way and then the other before handing it back to
 * the main run-position state. On enter it picks the first side from the way the role faces, arms
 * a random 1–2 second timer, starts a walk blend and marks whether the player has reached its
 * run-position rectangle along z. Update flips the direction when the first timer fires. It ends
 * on the second timer or as soon as no green flags remain, then retargets the role and messages
 * its follow target.
 */
using UnityEngine;

public class RunPosSlowLeftRightState : State<RunPosRole>
{
	private static RunPosSlowLeftRightState instance;
	
	private RunPosSlowLeftRightState()
	{
		
	}
	
	public static RunPosSlowLeftRightState getInstance()
	{
		if(instance == null)
		{
			instance = new RunPosSlowLeftRightState();
		}
		
		return instance;
	}
	
	public override void enter (RunPosRole owner)
	{
		owner.speed = 0;
		// A positive dot with world right means the role faces at least partly toward +x, so it
		// slides right first; facing exactly sideways or toward -x gives left first.
		if(Vector3.Dot(Vector3.right, owner.transform.forward) > 0)
		{
			owner.isSlowRightFirst = true;
		}
		else
		{
			owner.isSlowRightFirst = false;
		}
		
		owner.isCompleteOnceSlow = false;
		if(owner.isSlowRightFirst)
		{
			owner.direction = MathHelper.vector3To2(Vector3.right);
		}
		else
		{
			owner.direction = MathHelper.vector3To2(-Vector3.right);
		}
		
		owner.timeRegulator.setTimePeriod(Random.Range(1.0f, 2.0f));
		owner.timeRegulator.reset();
		owner.animationCtrl.blendWalk();
		
		// The rectangle's y edges are compared with world z: a forward attack counts the player
		// inside once z reaches yMin, any other direction once z is at or below yMax.
		if(!owner.player.hasRunPosInRect)
		{
			if(owner.player.getAttackDireciton() == AttackDirection.FORWARD)
			{
				if(owner.transform.position.z >= owner.curRunPosRect.yMin)
				{
					owner.player.hasRunPosInRect = true;
				}
			}
			else
			{
				if(owner.transform.position.z <= owner.curRunPosRect.yMax)
				{
					owner.player.hasRunPosInRect = true;
				}
			}
		}
	}
	
	public override void update (RunPosRole owner, float deltaTime)
	{
		if(!owner.isCompleteOnceSlow)
		{
			if(owner.timeRegulator.isReady(deltaTime))
			{
				owner.timeRegulator.setTimePeriod(Random.Range(1.0f, 2.0f));
				owner.timeRegulator.reset();
				owner.isCompleteOnceSlow = true;
				if(owner.isSlowRightFirst)
				{
					owner.direction = MathHelper.vector3To2(-Vector3.right);
				}
				else
				{
					owner.direction = MathHelper.vector3To2(Vector3.right);
				}
				owner.speed = 0;
			}
		}
		else
		{
			bool isEndSlowLeftRightState = false;
			if(RunPosRole.greenFlagCount == 0)
			{
				isEndSlowLeftRightState = true;
			}
			
			if(owner.timeRegulator.isReady(deltaTime))
			{
				isEndSlowLeftRightState = true;
			}
			
			if(isEndSlowLeftRightState)
			{
				// Far runners keep their existing target; others get a fresh run-position point
				// and restart their path from where they stand.
				if(!owner.isFarRunner)
				{
					owner.targetPos = owner.getRunPosPoint();
					owner.prePathPoint = owner.transform.position;
				}
				
				owner.stateMachine.changeState(RunPosState.getInstance());
				MessageDispatcher.sendMessage(owner.player, owner.target, MessageType.MSG_MID_FOLLOW_RUNPOS);
			}
				
		}
		
		// Speed eases toward 2.5 every frame, in both phases: with deltaTime 0.02 it closes 20% of
		// the gap, so from 0 it reaches 0.5 after one frame.
		owner.speed = Mathf.Lerp(owner.speed, 2.5f, deltaTime * 10);
		owner.smoothFaceCurrentDirection(deltaTime * 10);
	}
}
