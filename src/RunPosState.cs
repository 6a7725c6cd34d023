/*
 * Route-runner states. On each regulator tick the global state colours this runner's scene flag:
 * green when no opposing man-marker is within 2 units, otherwise not. It also keeps
 * RunPosRole.greenFlagCount, a static count shared by all runners, in step. The run state eases
 * speed toward maximum and re-aims only on random 0.1 to 0.3 s ticks. It follows the preset path
 * point by point, or heads for targetPos once the path is over, and moves to
 * RunPosSlowLeftRightState when done.
 */
using UnityEngine;

public class GlobalRunPosState : State<RunPosRole>
{
    static GlobalRunPosState instance = null;
    private GlobalRunPosState()
    {
    }

    public static GlobalRunPosState getInstance()
    {
        if (instance == null)
        {
            instance = new GlobalRunPosState();
        }

        return instance;
    }

    public override void update(RunPosRole owner, float deltaTime)
    {
        if (owner.timeRegulatorForFlag.isReady(deltaTime))
        {
            if (owner.target != null)
            {
                // One man-marker within 2 units is enough to mark the flag not green; the loop
                // stops at the first one found.
                bool goodFlag = true;
                foreach (Player manMark in owner.player.team.opponent.manMarks)
                {
                    if (Vector3.Distance(manMark.transform.position, owner.transform.position) < 2)
                    {
                        goodFlag = false;
                        break;
                    }
                }

                if (goodFlag == false)
                {
                    MonoInstance<SceneFlag>.instance.setRunPosFlagState(owner.flagIndex, false);
                    // isPreGreen remembers the last colour, so the count changes only when the
                    // colour changes and each runner adds at most one. Example: three green
                    // runners give 3; one getting marked drops it to 2, and later ticks while
                    // still marked leave it at 2.
                    if (owner.isPreGreen)
                    {
                        RunPosRole.greenFlagCount--;
                        owner.isPreGreen = false;
                    }
                }
                else
                {
                    MonoInstance<SceneFlag>.instance.setRunPosFlagState(owner.flagIndex, true);
                    if (!owner.isPreGreen)
                    {
                        RunPosRole.greenFlagCount++;
                        owner.isPreGreen = true;
                    }
                }
            }
            else {
                // With no target the flag shows green and the count is left alone.
                MonoInstance<SceneFlag>.instance.setRunPosFlagState(owner.flagIndex, true);
            }
 
        }
    }
}

public class RunPosState : State<RunPosRole>
{
    static RunPosState instance = null;
    private RunPosState()
    {
    }

    public static RunPosState getInstance()
    {
        if (instance == null)
        {
            instance = new RunPosState();
        }

        return instance;
    }

    public override void enter(RunPosRole owner)
    {
        owner.animationCtrl.blendRun();

        owner.timeRegulator.setTimePeriod(Random.Range(0.1f, 0.3f));
        // forceReady lets the first update aim at once.
        owner.timeRegulator.forceReady();
        owner.timeCount.setTimePeriod(Random.Range(owner.runPosFreedomTime.x, owner.runPosFreedomTime.y));
        owner.timeCount.reset();
    }

    /// <summary>
    /// 点组间的状态切换，不是每次都切换，而是每个点都切换
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="deltaTime"></param>
    public override void update(RunPosRole owner, float deltaTime)
    {
        // Each frame speed closes deltaTime * 10 of its gap to maxSpeed, so it ramps up from
        // whatever speed the previous state left.
        owner.speed = Mathf.Lerp(owner.speed, owner.player.maxSpeed, deltaTime * 10);
        owner.smoothFaceCurrentDirection(deltaTime * 10);
                
                if (owner.timeRegulator.isReady(deltaTime))
                {
                    // A far runner keeps using path points after the preset path is over; other
                    // runners then head straight for targetPos.
                    if (owner.isPresetPathRunOver == false || owner.isFarRunner)
                    {
                        if (owner.isArrivePathPoint())
                        {
                            bool isAllComplete = owner.setNextPathPoint();
                            if (isAllComplete == false)
                            {
                                owner.direction = MathHelper.vector3To2(owner.getTargetDirection());
                            }
                            // The state ends after the last point, or at any arrival once the path
                            // is already over, so a far runner whose path was over leaves at its
                            // next arrival.
                            if (isAllComplete || owner.isPresetPathRunOver)
                            {
                                owner.isPresetPathRunOver = true;
                                owner.stateMachine.changeState(RunPosSlowLeftRightState.getInstance());
                            }
                        }
                        else {
                            owner.direction = MathHelper.vector3To2(owner.getTargetDirection());
                        }
                    }
                    else
                    {
                        // Reaching targetPos ends the run; until then the heading is re-aimed at
                        // it on each tick.
                        if (owner.isArrivePos(owner.targetPos))
                        {
                            owner.stateMachine.changeState(RunPosSlowLeftRightState.getInstance());
                        }
                        else
                        {
                            owner.direction = MathHelper.vector3To2(owner.targetPos - owner.transform.position).normalized;
                        }
                    }
                }

    }
}
