/*
 * Plays a push-off animation from a standstill, choosing its variant by coin flip, then hands the
 * player to the tackle role once the animation stops playing.
 */
using UnityEngine;

public class PushRole : BaseRole
{
	/* public var */
	public Regulator timeRegulator = new Regulator(1.0f);
	/* public function */
	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		owner.rigidbody.velocity = Vector3.zero;
		animationCtrl.getRidOf(MathHelper.isProbabilityTrue(0.5f));
	}

	public override void exit()
	{
		animationCtrl.recoverFromAnimationMove();
	}

	public override void update (float deltaTime)
	{
		if(!animationCtrl.isPlaying())
		{
			player.changeRole(RoleType.TACKLE);
		}
	}
}
