/*
 * Plays a dash in place and returns the player to WAIT on the first update after the animation
 * stops playing; exit restores animation-driven movement.
 */
using UnityEngine;

public class AttackRole : BaseRole
{
    public const float dashTime = 19.0f / 30.0f;
    public Regulator timeRegulator = new Regulator(1f);

	public override void start(Player owner)
	{

		base.start(owner);
	}

	public override void enter(Player owner)
	{
        base.enter(owner);
        // Speed is zeroed so the player stands while the dash plays, and update only polls
        // isPlaying.
        this.speed = 0f;
        animationCtrl.dash(false);
        animationCtrl.blendIdle();
        MonoInstance<AudioController>.instance.playSound(AudioName.DASH);
	}

    public override void exit()
    {
        animationCtrl.recoverFromAnimationMove();
    }

	public override PlayerState getPlayerState()
	{
		return PlayerState.ATTACKING;
	}

	public override void update(float deltaTime)
	{
        if (!this.animationCtrl.isPlaying())
        {
            player.changeRole(RoleType.WAIT);
        }
	}
}
