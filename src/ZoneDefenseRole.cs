/*
 * Zone defender role that hands its behaviour to its own state machine, created in start. On each
 * enter, outside the tutorial, the machine is seeded with a kick-off, run-defence or pass-defence
 * state, chosen from the stadium's game step and offensive type. Telegrams first go through the
 * role switch, which can move the player to WAIT or TACKLE, and are then forwarded to the state
 * machine. getTargetPos gives the states a zone point built from the opposing receivers.
 */
using UnityEngine;

public class ZoneDefenseRole : BaseRole
{
    public StateMachine<ZoneDefenseRole> stateMachine;
    public Regulator timeRegulator = new Regulator(0.5f);
    public Regulator extraTimeRegulator = new Regulator(1.0f);
    public bool isIdle = false;
    public Vector3 targetPos;
    public Vector3 startPos;

    public ZoneDefenseRole()
    {
    }

    public override void start(Player owner)
    {
        base.start(owner);

        stateMachine = new StateMachine<ZoneDefenseRole>(this);
        stateMachine.setGlobalState(GlobalZoneDefenseState.getInstance());

    }

    public override void enter(Player owner)
    {
        base.enter(owner);

        target = player.getBallHolder();

        if (!GameData.isInTutorial)
        {
            if (Stadium.getInstance().gameStep == GameStep.KICK_OFF)
            {
                stateMachine.initState(ZoneDefenseKickOffState.getInstance());
            }
            else if (Stadium.getInstance().offensiveType == OffensiveType.RUN)
            {
                stateMachine.initState(ZoneDefenseRunOffenseState.getInstance());
            }
            else
            {
                stateMachine.initState(ZoneDefensePassOffenseState.getInstance());
            }
        }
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
            case MessageType.MSG_TEAM_GO_RESIST:
                {
                    player.changeRole(RoleType.WAIT);
                    break;
                }
            case MessageType.MSG_TEAM_GO_TACKLE:
                {
                    player.changeRole(RoleType.TACKLE);
                    break;
                }
			case MessageType.MSG_GO_TACKLE:
				{
					player.changeRole(RoleType.TACKLE);
					break;
				}
        }

        // Forwarded even after a changeRole above, so the current state still sees every telegram.
        stateMachine.handleMessage(telegram);
    }

    public override void update(float deltaTime)
    {
        stateMachine.update(deltaTime);
    }


    /// <summary>
    /// With isExtro false, averages the receivers' x and places z one unit past the receiver
    /// farthest from the scrimmage line, clamped to ±40. Example: receivers at x 2 and 6 and z 15
    /// and 25, scrimmage 10, forward attack give (4, 0, 26). With isExtro true, returns the
    /// receivers' centroid. Both cases need at least one receiver.
    /// </summary>
    public Vector3 getTargetPos(bool isExtro)
    {
        if (!isExtro)
        {
            float x = 0.0f;
            float z = 0.0f;
            float length = 0.0f;
            Player farthestBallReceiver = null;
            float scrimmageLine = Stadium.getInstance().scrimmageLine;

            foreach (Player p in player.team.opponent.ballReceivers)
            {
                x += p.transform.position.x;

                if (Mathf.Abs(scrimmageLine - p.transform.position.z) > length)
                {
                    farthestBallReceiver = p;
                    length = Mathf.Abs(scrimmageLine - p.transform.position.z);
                }
            }
            x /= player.team.opponent.ballReceivers.Count;

            if (player.team.opponent.attackDirection == AttackDirection.FORWARD)
            {
                z = farthestBallReceiver.transform.position.z + 1.0f;
            }
            else
            {
                z = farthestBallReceiver.transform.position.z - 1.0f;

            }
            z = Mathf.Clamp(z, -40.0f, 40.0f);

            return new Vector3(x, 0.0f, z);
        }
        else
        {
            Vector3 center = Vector3.zero;
            foreach (Player p in player.team.opponent.ballReceivers)
            {
                center += p.transform.position;
            }
            return center / player.team.opponent.ballReceivers.Count;
        }
    }
}
