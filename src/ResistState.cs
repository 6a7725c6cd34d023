/*
 * Blocker states that work like the extra-blocker ones, with three additions. A team tackle call
 * during pursuit turns the player into a tackler. Pursuit pauses near a target that is attacking
 * or standing up. Reaching resist range sends MSG_RESIST_YOU to the target. ResistingState turns
 * the collider off while it lasts and returns to pursuit if MSG_CAN_RESIST has not come within 0.5
 * s.
 */
using UnityEngine;

public class GlobalResistState : State<ResistRole>
{
    static GlobalResistState instance = null;
    private GlobalResistState()
    {
    }

    public static GlobalResistState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalResistState();
        }

        return instance;
    }

    public override void update(ResistRole owner, float deltaTime)
    {
    }
}

public class ResistPursueState : State<ResistRole>
{
    static ResistPursueState instance = null;
    private ResistPursueState()
    {
    }

    public static ResistPursueState getInstance()
    {
        if (instance == null)
        {
            instance = new ResistPursueState();
        }

        return instance;
    }

    public override void enter(ResistRole owner)
    {
        owner.animationCtrl.stopResist();
        owner.animationCtrl.blendRun();
        owner.timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
        owner.timeRegulator.forceReady();
    }

    public override void onMessage(ResistRole owner, Telegram telegram)
    {
        // Only the pursue state reacts to MSG_TEAM_GO_TACKLE; ResistingState handles only
        // MSG_CAN_RESIST.
        if (telegram.message == MessageType.MSG_TEAM_GO_TACKLE)
        {
            owner.player.changeRole(RoleType.TACKLE);
        }
    }

    public override void update(ResistRole owner, float deltaTime)
    {
        if (owner.timeRegulator.isReady(deltaTime))
        {
            owner.speed = owner.player.maxSpeed;
            owner.direction = MathHelper.vector3To2(owner.caculateDirection());
        }

        // Within 3 units of a target that is attacking or standing up, the player stops and idles.
        // The return skips the run blend, the turning and the resist check for this frame.
        if (Vector3.Distance(owner.target.transform.position, owner.transform.position) < 3.0f)
        {
            if (owner.target.getPlayerState() == PlayerState.ATTACKING || owner.target.getPlayerState() == PlayerState.STAND_UP)
            {
                owner.speed = 0;
                owner.animationCtrl.blendIdle();
                return;
            }
        }

        owner.animationCtrl.blendRun();
        owner.smoothFaceCurrentDirection(deltaTime * 10);

        if (Vector3.Distance(owner.transform.position, owner.target.transform.position)
            < owner.offsetPursueFromTagetForward)
        {
            if (Vector3.Angle(owner.transform.position - owner.target.transform.position, owner.target.transform.forward) < 45f)
            {
                owner.stateMachine.changeState(ResistingState.getInstance());
                // The target is told it is being resisted as this player enters ResistingState.
                MessageDispatcher.sendMessage(owner.player, owner.target, MessageType.MSG_RESIST_YOU);
            }
        }
    }
}

public class ResistingState : State<ResistRole>
{
    static ResistingState instance = null;
    private ResistingState()
    {
    }

    public static ResistingState getInstance()
    {
        if (instance == null)
        {
            instance = new ResistingState();
        }

        return instance;
    }

    public override void enter(ResistRole owner)
    {
        owner.animationCtrl.blendResist();
        owner.speed = 0;
        // canResist waits for MSG_CAN_RESIST, and timeStartResist starts the 0.5 s limit checked
        // in update. targetFacePos is fixed here, once, from getFacePos.
        owner.canResist = false; 
        owner.timeStartResist = Time.time;
        owner.hasFaceTarget = false;
        owner.targetFacePos = owner.getFacePos();
        // The collider is off while resisting; exit turns it back on however the state is left.
        owner.player.disableCollider();
    }

    public override void exit(ResistRole owner)
    {
        owner.animationCtrl.stopResist();
        owner.player.enableCollider();
    }

    public override void onMessage(ResistRole owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_CAN_RESIST)
        {
            owner.canResist = true;
        }
    }

    public override void update(ResistRole owner, float deltaTime)
    {
        if (owner.canResist)
        {
            // The player moves to the face position and turns toward the target until within 0.05
            // units and 1 degree. Once hasFaceTarget is set, update does nothing more.
            if (owner.hasFaceTarget == false)
            {
                owner.transform.position = Vector3.Lerp(owner.transform.position, owner.targetFacePos, deltaTime * 5);

                Vector3 toTargetDirection = owner.target.transform.position - owner.transform.position;
                owner.smoothFaceDirection(toTargetDirection, deltaTime * 10);

                if (Vector3.Distance(owner.transform.position, owner.targetFacePos) < 0.05f && Vector3.Angle(owner.transform.forward, toTargetDirection) < 1f)
                {
                    owner.hasFaceTarget = true;
                }
            }
        }
        else
        {
            // With no MSG_CAN_RESIST within 0.5 s of entering, the player returns to pursuit,
            // whose enter stops the resist animation.
            if (Time.time - owner.timeStartResist > 0.5f)
            {
                owner.stateMachine.changeState(ResistPursueState.getInstance());
            }
        }
    }
}
