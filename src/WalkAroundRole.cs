/*
 * Ambient wandering. enter re-enables the collider, stops coroutines and idles. After the first
 * animation ends, random() runs again each time the regulator fires, and each run picks, with even
 * odds, either walking or standing still.
 */
using UnityEngine;

public class WalkAroundRole : BaseRole
{
	public Regulator timeRegulator = new Regulator(1.0f);
	
	public bool hasOnceAnimationOver = false;
	
	public override void start(Player owner)
	{
		base.start(owner);
		
	}
	
	public override void enter(Player owner)
	{
		base.enter(owner);

		player.enableCollider();
		timeRegulator.reset();
		hasOnceAnimationOver = false;
		speed = 0.0f;
		animationCtrl.blendIdle();
		player.StopAllCoroutines();
	}
	
	public override void update(float deltaTime)
	{
		if (hasOnceAnimationOver)
		{
			// The player keeps turning toward its current direction at ten times the frame step.
			smoothFaceCurrentDirection(deltaTime * 10);

			if (timeRegulator.isReady(deltaTime))
			{
				random();
			}
		}
		else
		{
			if (!animationCtrl.isPlaying())
			{
				hasOnceAnimationOver = true;
				random();
			}
		}
	}

	public void random()
	{
		if (MathHelper.isProbabilityTrue(0.5f))
		{
			// A walk uses a speed of 1 to 1.8 and a horizontal direction taken from a random
			// unit-sphere point.
			speed = Random.Range(1.0f, 1.8f);
			direction = MathHelper.vector3To2(Random.onUnitSphere);
			animationCtrl.blendWalk();
		}
		else
		{
			speed = 0;
			animationCtrl.blendIdle();
		}

		// Random.Range with int arguments excludes the upper bound, so the next choice comes after
		// 1, 2 or 3 seconds.
		timeRegulator.setTimePeriod(Random.Range(1, 4));
	}
}
