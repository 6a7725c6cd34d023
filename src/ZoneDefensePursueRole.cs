/*
 * Zone defender role that chases the ball holder at tackle speed. It re-aims at a random interval
 * set on entry and switches to the TACKLE role once within 3 units. MSG_CHANGE_BALL_HOLDER
 * telegrams retarget the chase to the sender.
 */
using UnityEngine;

public class ZoneDefensePursueRole : BaseRole
{
    public Vector3 startPos;
    public Regulator timeRegulator = new Regulator(1.0f);

    public ZoneDefensePursueRole()
    {

    }

    public override void start(Player owner)
    {
        base.start(owner);
    }

    public override void enter(Player owner)
    {
        base.enter(owner);
        player.maxSpeed = player.getParameter().d_global_maxSpeedTackle;
        animationCtrl.blendRun();

        // Each defender gets a period between 0.1 and 0.3, and is forced ready so the first update
        // steers at once.
        timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
        timeRegulator.forceReady();
        target = player.getBallHolder();
    }

    public override void onMessage(Telegram telegram)
    {
        base.onMessage(telegram);

        switch (telegram.message)
        {
            case MessageType.MSG_CHANGE_BALL_HOLDER:
                {
                    target = telegram.sender;
                    break;
                }
        }
    }

    public override void update(float deltaTime)
    {
        if (timeRegulator.isReady(deltaTime))
        {

            speed = player.maxSpeed;
            // Aims at the target's x while keeping its own z, so the defender closes sideways
            // until the distance check hands over to the tackle.
            Vector3 pos = new Vector3(target.transform.position.x , 0.0f, transform.position.z);

            direction = MathHelper.vector3To2(pos - transform.position).normalized;
        }

        smoothFaceCurrentDirection(deltaTime * 10.0f);  

        if (Vector3.Distance(target.transform.position, transform.position) < 3.0f)
        {
            player.changeRole(RoleType.TACKLE);
        }
    }
}
