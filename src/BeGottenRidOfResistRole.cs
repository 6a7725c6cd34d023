/*
 * Freezes a player who has been shaken off, then sends them back to RESIST. There are two phases:
 * first the one-off beGetRidOf animation plays, capped at 1.1 s by animRegulatorHelper, which
 * stops it when it fires; then timeRegulator counts a random freeze time. isPlayAnimation
 * separates the phases and isTimeOut records that the cap fired.
 */
using UnityEngine;


/// <summary>
/// 被脱身的角色
/// </summary>
public class BeGottenRidOfResistRole : BaseRole 
{
    public Regulator timeRegulator = new Regulator(1f); // 脱身生效的时间
    public Regulator animRegulatorHelper = new Regulator(1f); // 基本是永=永远不会清0，用于强制结束动画
    public bool isTimeOut = false;
    public bool isPlayAnimation = false;

	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{

		base.enter(owner);
        var time = player.getParameter().o_kickoff_freezeTime;
        // Random.Range on two floats picks a value between the x and y of o_kickoff_freezeTime; if
        // the target is the user, the period becomes a fixed 5 s instead.
        timeRegulator.setTimePeriod(Random.Range(time.x, time.y));
        if(target.isUser())
        {
            timeRegulator.setTimePeriod(5);
        }
        timeRegulator.reset();
		animationCtrl.beGetRidOf();
        animationCtrl.blendIdle();
        animRegulatorHelper.setTimePeriod(1.1f);
        animRegulatorHelper.reset();
        isPlayAnimation = true;
        isTimeOut = false;
		speed = 0f;
	}

    public override void exit()
    {
        animationCtrl.recoverFromAnimationMove();
    }

	public override void update(float deltaTime)
	{
        if(isPlayAnimation)
        {
            // 判动画
            if(animRegulatorHelper.isReady(deltaTime))
            {
                isTimeOut = true;
                animationCtrl.stopOnceAnim();
            }
            if(!animationCtrl.isPlaying() || isTimeOut)
            {
                isPlayAnimation = false;
            }
        }
        // Because && short-circuits, timeRegulator only builds up time once the animation phase
        // has ended, so the total freeze is the animation time plus the period.
        if(!isPlayAnimation && timeRegulator.isReady(deltaTime))
        {
            player.changeRole(RoleType.RESIST);
        }
	}
}
