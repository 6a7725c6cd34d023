/*
 * Plays the celebration after a touchdown. On enter it records the arrival speed. update then
 * slows the player to a stop while blending run, slow-run, walk and idle, and fires a random happy
 * animation once the current animation has ended and the regulator is ready. For the user's team
 * it also opens the end camera chosen by that animation index.
 */
using UnityEngine;

/**
	这是touchdown之后的欢呼动作
 */
public class TouchDownHappyRole : BaseRole
{
	public float enterSpeed;
	public Regulator timeRegulator = new Regulator(1.0f);

	public bool hasPlayHappy = false;
	public int happyType;

	public override void start(Player owner)
	{
		base.start(owner);

	}

	public override void enter(Player owner)
	{
		base.enter(owner);

		enterSpeed = speed;
		// A player arriving almost still (under 0.5) is forced ready, so it celebrates as soon as
		// its animation ends.
		if (enterSpeed < 0.5f)
		{
			timeRegulator.forceReady();
		}
		else
		{
			timeRegulator.reset();
		}
		
		hasPlayHappy = false;

		player.enableCollider();
		player.StopAllCoroutines();
	}

	public override void update(float deltaTime)
	{
		if (!hasPlayHappy)
		{
			// Speed falls by enterSpeed per second, so any arrival speed reaches zero in about one
			// second. For example, 6 reaches 0 after 1 s.
			speed -= deltaTime * enterSpeed;
			
			if (speed > 3)
			{
				animationCtrl.blendRun();
			}
			else if (speed > 2)
			{
				animationCtrl.blendSlowRun();
			}
			else if (speed > 0.5f)
			{
				animationCtrl.blendWalk();
			}
			else
			{
				animationCtrl.blendIdle();
			}
			
			if (!animationCtrl.isPlaying())
				if (timeRegulator.isReady(deltaTime))
			{
				happyType = animationCtrl.happy();
				hasPlayHappy = true;
				
				speed = 0.0f;
				animationCtrl.blendIdle();

				if (player.team.isUserTeam)
				{
					MonoInstance<CameraController>.instance.openEndCamera((EndCameraType)happyType, player.transform);
				}
			}
		}
		else
		{
			// After happy animation 1 finishes, the ball render is hidden and the player idles.
			if (happyType == 1)
			{
				if (!animationCtrl.isPlaying())
				{
					player.ballRender.enabled = false;
					animationCtrl.blendIdle();
				}
			}
		}
	}
}
