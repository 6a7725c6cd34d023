/*
 * Extra blocker states that chase a target until in front of it, then hold that spot. Pursuit runs
 * at full speed and re-aims on random ticks of 0.1 to 0.3 s. ResistingExtraState stops the player
 * until MSG_CAN_RESIST, then eases it toward getPursuePos while facing the target.
 * ResistingExtraState changes no state itself.
 */
using UnityEngine;

public class GlobalResistExtraState : State<ResistExtraRole>
{
    static GlobalResistExtraState instance = null;
    private GlobalResistExtraState()
    {
    }

    public static GlobalResistExtraState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalResistExtraState();
        }

        return instance;
    }

    public override void update(ResistExtraRole owner, float deltaTime)
    {
    }
}

public class ResistExtraPursueState : State<ResistExtraRole>
{
    
    static ResistExtraPursueState instance = null;
    private ResistExtraPursueState()
    {
    }

    public static ResistExtraPursueState getInstance()
    {
        if (instance == null)
        {
            instance = new ResistExtraPursueState();
        }

        return instance;
    }

    public override void enter(ResistExtraRole owner)
    {
        owner.animationCtrl.stopResist();
        owner.animationCtrl.blendRun();
        owner.timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
        // forceReady makes the first update set speed and heading at once rather than after the
        // first random period.
        owner.timeRegulator.forceReady();
    }

    public override void update(ResistExtraRole owner, float deltaTime)
    {
        if (owner.timeRegulator.isReady(deltaTime))
        {
            owner.speed = owner.player.maxSpeed;
            owner.direction = MathHelper.vector3To2(owner.caculateDirection());
        }

        owner.smoothFaceCurrentDirection(deltaTime * 10);

        // The switch needs closeness and a position in front: the vector from the target to this
        // player must be within 45 degrees of the target's forward.
        if (Vector3.Distance(owner.transform.position, owner.target.transform.position) 
            < owner.offsetPursueFromTagetForward)
        {
            if (Vector3.Angle(owner.transform.position - owner.target.transform.position, owner.target.transform.forward) < 45f)
            {
                owner.stateMachine.changeState(ResistingExtraState.getInstance());
            }
        }
    }
}

public class ResistingExtraState : State<ResistExtraRole>
{ 
    static ResistingExtraState instance = null;
    private ResistingExtraState()
    {
    }

    public static ResistingExtraState getInstance()
    {
        if (instance == null)
        {
            instance = new ResistingExtraState();
        }

        return instance;
    }
   
    public override void enter(ResistExtraRole owner)
    {
        owner.animationCtrl.blendResist();
        owner.speed = 0;
        // The player stays still until MSG_CAN_RESIST arrives.
        owner.canResist = false;
    }

    public override void exit(ResistExtraRole owner)
    {
        owner.animationCtrl.stopResist();
    }

    public override void onMessage(ResistExtraRole owner, Telegram telegram)
    {
        if (telegram.message == MessageType.MSG_CAN_RESIST)
        {
            owner.canResist = true;
        }
    }

    public override void update(ResistExtraRole owner, float deltaTime)
    {
        if (owner.canResist)
        {
            // Lerping by deltaTime * 10 closes that share of the remaining gap each frame; at
            // deltaTime 0.02 the player covers 20% of the way to getPursuePos.
            owner.transform.position = Vector3.Lerp(owner.transform.position, owner.getPursuePos(), deltaTime * 10);
            owner.smoothFaceDirection(owner.target.transform.position - owner.transform.position, deltaTime * 10);
        }
    }
}
