/*
 * Plays the beGetRidOf reaction for a pushed player and returns it to RESIST once timeRegulator's
 * 1 s period has built up; exit restores animation-driven movement.
 */
using UnityEngine;

/// <summary>
/// 被推挤角色
/// </summary>
public class BePushRole : BaseRole 
{
    public Regulator timeRegulator = new Regulator(1f); // 脱身生效的时间
    public bool isPlayAnimation = false;

	public override void start(Player owner)
	{

		base.start(owner);
	}

	public override void enter(Player owner)
	{

		base.enter(owner);
        timeRegulator.reset();
		animationCtrl.beGetRidOf();
        animationCtrl.blendIdle();
        isPlayAnimation = true;
	}

    public override void exit()
    {
        animationCtrl.recoverFromAnimationMove();
    }

	public override void update(float deltaTime)
	{
        // isPlayAnimation clears on the first update that sees the animation playing, and from
        // then on the 1 s wait runs alongside the animation.
        if(isPlayAnimation && animationCtrl.isPlaying())
        {
            isPlayAnimation = false;
        }
        if(!isPlayAnimation && timeRegulator.isReady(deltaTime))
        {
            player.changeRole(RoleType.RESIST);
        }
	}
}
