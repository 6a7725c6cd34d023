/*
 * Stops the player in an idle pose. Non-user players that pass a
 * MathHelper.isProbabilityTrue(0.5f) check switch to WALK_AROUND on their next update. The others
 * replay the sad animation whenever nothing is playing and timeToDelay, given a random period
 * under 1.5 seconds, reports ready.
 */
using UnityEngine;

public class SadRole : BaseRole
{
	public Regulator timeToDelay = new Regulator(1f);
	bool willChangeToWalkAround;

	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{
		base.enter (owner);
		animationCtrl.blendIdle ();
		speed = 0;
		timeToDelay.setTimePeriod (Random.Range(0, 1.5f));
		timeToDelay.reset ();
		player.enableCollider ();
		player.StopAllCoroutines ();
		if(MathHelper.isProbabilityTrue (0.5f) && !player.isUser())
		{
			willChangeToWalkAround = true;
		}else
		{
			willChangeToWalkAround = false;
		}
	}

	public override void update (float deltaTime)
	{
		if(willChangeToWalkAround)
		{
			player.changeRole (RoleType.WALK_AROUND);
			return;
		}
		speed = 0;
		if(!animationCtrl.isPlaying() && timeToDelay.isReady(deltaTime))
		{
			animationCtrl.sad ();
		}
	}
}
