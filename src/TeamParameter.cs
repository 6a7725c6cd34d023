/*
 * Holds one team's gameplay tuning values for kickoff, running, passing, kicking and top speeds,
 * and moves them toward fixed per-field targets when a team levels up. TeamParameterFactory builds
 * sixteen preset teams plus a user template on its first lookup, and getTeamParameter always runs
 * init before reading them. The objects it returns are the stored instances, so a teamLevelUp call
 * on one changes what later lookups see. Each level-up call works from the current values, so
 * repeated calls compound.
 */
using UnityEngine;

public class TeamParameter
{
    #region 数值定义

    /// <summary>
    /// Champion count at which leveling saturates: 5 champions give percentage 1 before scaling,
    /// and 7 give the same as 5.
    /// </summary>
    private const int MAX_LEVEL_UP_COUNT = 5;//最多升Level5级，超过不再升
    /// <summary>
    /// Scales the clamped fraction, so even a maxed champion count moves each value only halfway to
    /// its target per teamLevelUp call.
    /// </summary>
    private const float MAX_LEVEL_PERCENTAGE = 0.5f;

    //开球                                  //数据含义                 跟球队强度负相关 跟球员素质正相关
    public float o_kickoff_probabilityResist;            //概率 抗衡         1 2
    public Vector2 o_kickoff_freezeTime;                       //范围 静止时间     1 2
    public Vector2 d_kickoff_getRidOfTime;                      //范围 摆脱时间     1 2
    /// <summary>
    /// Stored as an int even though the constructor takes a float; see the rounding there.
    /// </summary>
    public int d_kickoff_minTackle;         //数值 至少多少次被擒抱    1 0

    //持球跑
    public float o_run_QBMaxSpeed; //概率 持球速度                1 0
    public float o_run_QBProbabilityJuke; //概率 组织进攻晃动          1 0
    public float o_run_QBProbabilityJuke_User; //概率 用户组织进攻晃动      1 0
    public float o_run_QBProbabilityJuke_Last; //概率 组织进攻最后晃动      1 0
    public float d_run_OnlyOneTackleWaveProbability;//概率 擒抱作用判定级数    2 1  
    //传球
    public float o_pass_QBMaxPassDistance;//数值 最远传球距离            1 0
    public float o_pass_QBPassDirectionOffset;//概率 组织进攻离最远目标方向偏离    1 2
    /// <summary>
    /// A range that can be negative or straddle zero in the presets, e.g. (-10,-1) or (-1,6).
    /// </summary>
    public Vector2 o_pass_QBPassDistanceOffset;//距离比例离目标的距离             1 2
    public float pass_maxReceiveSpeed;//概率 接球速度                        1 0
    public float o_pass_probabilityOffenseReceive;//概率 组织进攻接球成功概率  1 0
    public float o_pass_maxSpeedRunPos; //概率 摆脱瞬间速度                    1 0
    public float d_pass_maxSpeedManMark; //概率 成功盯防时的速度             2 1
    public Vector2 d_pass_manMarkMidFollowTime;//范围 成功盯防时间                    2 1
    /// <summary>
    /// A negative x marks a team that cannot defend passes; presets 0, 3, 12, 13 and 15 use
    /// (-1,-1), and teamLevelUp checks only x for this.
    /// </summary>
    public Vector2 d_pass_timeStartTackle;//范围 被防守反应时间                    2 1
    public float d_pass_quickTakleReceiverProbabolity; //概率 防守方瞬间就拉住      2 1
    //普通
    public float o_kick_maxKickSpeed;
    public float o_kick_kickOffset;
    public float o_global_maxSpeedResist;
    public float d_global_maxSpeedTackle;
    #endregion

    /// <summary>
    /// Arguments are positional and follow the field order: 4 kickoff, 5 run, 6 pass, 4 defensive
    /// pass, then kick speed, kick offset and the two global speeds, 23 in all; the factory tables
    /// must keep exactly this order.
    /// </summary>
    public TeamParameter(
        float kickoff_probabilityResist,
        Vector2 kickoff_freezeTime,
        Vector2 kickoff_getRidOfTime,
        float kickoff_minTackle,
        //持球跑
        float run_QBMaxSpeed,
        float run_QBProbabilityJuke,
        float run_QBProbabilityJuke_User,
        float run_QBProbabilityJuke_Last,
        float run_OnlyOneTackleWaveProbability,
        //传球
        float pass_QBMaxPassDistance,
        float pass_QBPassDirectionOffset,
        Vector2 pass_QBPassDistanceOffset,
        float _pass_maxReceiveSpeed,
        float pass_probabilityOffenseReceive,
        float pass_maxSpeedRunPos,
        float pass_maxSpeedManMark,
        Vector2 pass_manMarkMidFollowTime,
        Vector2 pass_timeStartTackle,
        float pass_quickTakleReceiverProbabolity,
        //普通
        float kick_maxKickSpeed,
        float kick_kickOffset,
        float global_maxSpeedResist,
        float global_maxSpeedTackle
        )
    {
        o_kickoff_probabilityResist = kickoff_probabilityResist;
        o_kickoff_freezeTime = kickoff_freezeTime;
        d_kickoff_getRidOfTime = kickoff_getRidOfTime;
        // Rounded to the nearest int, so the preset 2.8 becomes 3 and 1.45 becomes 1.
        d_kickoff_minTackle = Mathf.RoundToInt(kickoff_minTackle);

        o_run_QBMaxSpeed = run_QBMaxSpeed;
        o_run_QBProbabilityJuke = run_QBProbabilityJuke;
        o_run_QBProbabilityJuke_User = run_QBProbabilityJuke_User;
        o_run_QBProbabilityJuke_Last = run_QBProbabilityJuke_Last;
        d_run_OnlyOneTackleWaveProbability = run_OnlyOneTackleWaveProbability;

        o_pass_QBMaxPassDistance = pass_QBMaxPassDistance;
        o_pass_QBPassDirectionOffset = pass_QBPassDirectionOffset;
        o_pass_QBPassDistanceOffset = pass_QBPassDistanceOffset;
        pass_maxReceiveSpeed = _pass_maxReceiveSpeed;
        o_pass_probabilityOffenseReceive = pass_probabilityOffenseReceive;
        o_pass_maxSpeedRunPos = pass_maxSpeedRunPos;

        d_pass_maxSpeedManMark = pass_maxSpeedManMark;
        d_pass_manMarkMidFollowTime = pass_manMarkMidFollowTime;
        d_pass_timeStartTackle = pass_timeStartTackle;
        d_pass_quickTakleReceiverProbabolity = pass_quickTakleReceiverProbabolity;

        o_kick_maxKickSpeed = kick_maxKickSpeed;
        o_kick_kickOffset = kick_kickOffset;
        o_global_maxSpeedResist = global_maxSpeedResist;
        d_global_maxSpeedTackle = global_maxSpeedTackle;
    }

    #region  最大数值定义
    /// <summary>
    /// Lerp targets shared by every instance, not upper bounds: several sit below the presets, so
    /// leveling lowers those fields. Examples are pass direction offset (target 1 against presets
    /// 1.5–19), kick offset (1 against 1–8) and tackle-wave probability (0.2 against 0.5–1).
    /// </summary>
    private static float o_kickoff_probabilityResist_max = 0.95f;
    private static Vector2 o_kickoff_freezeTime_max = new Vector2(1f, 2f);
    private static Vector2 d_kickoff_getRidOfTime_max = new Vector2(1f, 2f);
    private static int d_kickoff_minTackle_max = 3;


    private static float o_run_QBMaxSpeed_max = 7f;
    private static float o_run_QBProbabilityJuke_max = 1f;
    private static float o_run_QBProbabilityJuke_User_max = 0.8f;
    private static float o_run_QBProbabilityJuke_Last_max = 0.8f;
    private static float d_run_OnlyOneTackleWaveProbability_max = 0.2f;

    private static float o_pass_QBMaxPassDistance_max = 50f;
    private static float o_pass_QBPassDirectionOffset_max = 1f;
    private static Vector2 o_pass_QBPassDistanceOffset_max = new Vector2(-2f, 2f);
    private static float pass_maxReceiveSpeed_max = 7f;
    private static float o_pass_probabilityOffenseReceive_max = 1f;
    private static float o_pass_maxSpeedRunPos_max = 7f;

    private static float d_pass_maxSpeedManMark_max = 7f;
    private static Vector2 d_pass_manMarkMidFollowTime_max = new Vector2(1f,1.5f);
    /// <summary>
    /// Below every non-negative preset (10–40), so leveling shortens this range.
    /// </summary>
    private static Vector2 d_pass_timeStartTackle_max = new Vector2(5f, 7f);
    private static float d_pass_quickTakleReceiverProbabolity_max = 0.95f;

    private static float o_kick_maxKickSpeed_max = 22f;
    private static float o_kick_kickOffset_max=1f;
    private static float o_global_maxSpeedResist_max = 7f;
    private static float d_global_maxSpeedTackle_max = 7f;

    #endregion 最大数值定义

    //每个队伍可以根据一定的条件修改这些数据
    static Vector2 TIME_START_TACKLE_MIN = new Vector2(30,40);
    /// <summary>
    /// Moves each field a fraction of the way toward its static target: field + (target − field) ×
    /// percentage. With 5 champions the fraction is 0.5, so calling twice covers 75% of the gap.
    /// </summary>
    public void teamLevelUp(int championCount)
    {
        // Negative counts get past this check but clamp to 0 below, which leaves the fields
        // unchanged except a negative d_pass_timeStartTackle; that one is replaced by
        // TIME_START_TACKLE_MIN.
        if (championCount == 0)//没有冠军
            return;
        //冠军数转化为percentage
        float percentage = championCount / (float)MAX_LEVEL_UP_COUNT;
        // Caps large counts: 7 champions give 1.4, clamped to 1, then 0.5 after scaling.
        percentage = Mathf.Clamp01(percentage);//不要超出1
        percentage *= MAX_LEVEL_PERCENTAGE;

        // Example: preset 0 starts at 0.1; with percentage 0.3 it becomes 0.1 + (0.95 − 0.1) × 0.3
        // = 0.355.
        o_kickoff_probabilityResist = Mathf.Lerp(o_kickoff_probabilityResist, o_kickoff_probabilityResist_max, percentage);
        o_kickoff_freezeTime = Vector2.Lerp(o_kickoff_freezeTime, o_kickoff_freezeTime_max, percentage);
        d_kickoff_getRidOfTime = Vector2.Lerp(d_kickoff_getRidOfTime, d_kickoff_getRidOfTime_max, percentage);
        // Lerps on the int and rounds back. From 2 with percentage 0.3 the result 2.3 stays 2, so
        // small level-ups can leave this unchanged. With 0.5 the result 2.5 rounds to the even 2
        // under Mathf.RoundToInt.
        d_kickoff_minTackle = Mathf.RoundToInt(Mathf.Lerp(d_kickoff_minTackle, d_kickoff_minTackle_max, percentage));

        o_run_QBMaxSpeed = Mathf.Lerp(o_run_QBMaxSpeed, o_run_QBMaxSpeed_max, percentage);
        o_run_QBProbabilityJuke = Mathf.Lerp(o_run_QBProbabilityJuke, o_run_QBProbabilityJuke_max, percentage);
        o_run_QBProbabilityJuke_User = Mathf.Lerp(o_run_QBProbabilityJuke_User, o_run_QBProbabilityJuke_User_max, percentage);
        o_run_QBProbabilityJuke_Last = Mathf.Lerp(o_run_QBProbabilityJuke_Last, o_run_QBProbabilityJuke_Last_max, percentage);
        d_run_OnlyOneTackleWaveProbability = Mathf.Lerp(d_run_OnlyOneTackleWaveProbability, d_run_OnlyOneTackleWaveProbability_max, percentage);
        
        o_pass_QBMaxPassDistance = Mathf.Lerp(o_pass_QBMaxPassDistance, o_pass_QBMaxPassDistance_max, percentage);
        o_pass_QBPassDirectionOffset = Mathf.Lerp(o_pass_QBPassDirectionOffset, o_pass_QBPassDirectionOffset_max, percentage);
        // Example: preset 0's (10,19) with percentage 0.5 becomes (4,8.5), halfway to (-2,2).
        o_pass_QBPassDistanceOffset = Vector2.Lerp(o_pass_QBPassDistanceOffset, o_pass_QBPassDistanceOffset_max, percentage);
        pass_maxReceiveSpeed = Mathf.Lerp(pass_maxReceiveSpeed, pass_maxReceiveSpeed_max, percentage);
        o_pass_probabilityOffenseReceive = Mathf.Lerp(o_pass_probabilityOffenseReceive, o_pass_probabilityOffenseReceive_max, percentage);
        o_pass_maxSpeedRunPos = Mathf.Lerp(o_pass_maxSpeedRunPos, o_pass_maxSpeedRunPos_max, percentage);
        
        d_pass_maxSpeedManMark = Mathf.Lerp(d_pass_maxSpeedManMark, d_pass_maxSpeedManMark_max, percentage);
        d_pass_manMarkMidFollowTime = Vector2.Lerp(d_pass_manMarkMidFollowTime, d_pass_manMarkMidFollowTime_max, percentage);
        // Lerping from (-1,-1) would keep a nonsensical range, so the marker is replaced. Example:
        // 1 champion gives 0.1, and Lerp((30,40),(5,7),0.1) = (27.5,36.7). That x is non-negative,
        // so later calls take the normal branch.
        if (d_pass_timeStartTackle.x < 0)//不能防传球
        {
            d_pass_timeStartTackle = Vector2.Lerp(TIME_START_TACKLE_MIN, d_pass_timeStartTackle_max, percentage);
        }
        else
        {
            d_pass_timeStartTackle = Vector2.Lerp(d_pass_timeStartTackle, d_pass_timeStartTackle_max, percentage);
        }
        d_pass_quickTakleReceiverProbabolity = Mathf.Lerp(d_pass_quickTakleReceiverProbabolity, d_pass_quickTakleReceiverProbabolity_max, percentage);
        o_kick_maxKickSpeed = Mathf.Lerp(o_kick_maxKickSpeed, o_kick_maxKickSpeed_max, percentage);
        o_kick_kickOffset = Mathf.Lerp(o_kick_kickOffset, o_kick_kickOffset_max, percentage);
        o_global_maxSpeedResist = Mathf.Lerp(o_global_maxSpeedResist, o_global_maxSpeedResist_max, percentage);
        d_global_maxSpeedTackle = Mathf.Lerp(d_global_maxSpeedTackle, d_global_maxSpeedTackle_max, percentage);
    }

    //本地测试使用
    public void print()
    {
        Debug.Log(o_kickoff_probabilityResist);
        DebugHelper.logVector2(o_kickoff_freezeTime);
        DebugHelper.logVector2(d_kickoff_getRidOfTime);
        Debug.Log(d_kickoff_minTackle);

        Debug.Log(o_run_QBMaxSpeed);
        Debug.Log(o_run_QBProbabilityJuke);
        Debug.Log(o_run_QBProbabilityJuke_User);
        Debug.Log(o_run_QBProbabilityJuke_Last);
        Debug.Log(d_run_OnlyOneTackleWaveProbability);

        Debug.Log(o_pass_QBMaxPassDistance);
        Debug.Log(o_pass_QBPassDirectionOffset);
        DebugHelper.logVector2(o_pass_QBPassDistanceOffset);
        Debug.Log(pass_maxReceiveSpeed);
        Debug.Log(o_pass_probabilityOffenseReceive);
        Debug.Log(o_pass_maxSpeedRunPos);

        Debug.Log(d_pass_maxSpeedManMark);
        DebugHelper.logVector2(d_pass_manMarkMidFollowTime);
        DebugHelper.logVector2(d_pass_timeStartTackle);
        Debug.Log(d_pass_quickTakleReceiverProbabolity);

        Debug.Log(o_kick_maxKickSpeed);
        Debug.Log(o_kick_kickOffset);

        Debug.Log(o_global_maxSpeedResist);
        Debug.Log(d_global_maxSpeedTackle);
    }

}


/// <summary>
/// Static registry of preset parameters, keyed by the integer value of TeamName.
/// </summary>
public class TeamParameterFactory
{

    #region 各队伍战术参数
    /// <summary>
    /// Sixteen slots indexed by (int)TeamName; init fills every index from 0 to 15.
    /// </summary>
    public static TeamParameter[] teamsParameter = new TeamParameter[16];
    /// <summary>
    /// Returned in place of the array entry whenever the requested team matches the user's team.
    /// </summary>
    public static TeamParameter userTeamParameter;//用户队的参数框架，用于加载时计算用户参数数值
    
    /// <summary>
    /// Calls init first so callers need no setup. The user's team, as reported by
    /// UserCenter.getTeamName(), gets userTeamParameter; any other team indexes the array. A
    /// TeamName whose value falls outside 0–15 throws IndexOutOfRangeException.
    /// </summary>
    public static TeamParameter getTeamParameter(TeamName team)
    {
        init();
        if (team == UserCenter.getTeamName())
            return userTeamParameter;

        return teamsParameter[(int)team];
    }

    #endregion
    /// <summary>
    /// Guards init so the presets are built once; rebuilding would discard level-ups already
    /// applied to the stored instances.
    /// </summary>
    static bool isInit = false;
    public static void init()
    {
        // The flag is set before any construction, so a second call returns at once.
        if (isInit) //不重复初始化
            return;
        isInit = true;

        #region  新框架

        // The rows do not match the parameter groups. The third row holds the six pass values. The
        // fourth row holds the four defensive-pass values, then kick speed, kick offset and global
        // resist speed. The last row is the global tackle speed alone.
        userTeamParameter = new TeamParameter
            (
            0.5f,  new Vector2(2, 3), new Vector2(3, 5), 2,//kick off                                            
            4.5f, 0.7f, 0.3f, 0.3f, 0.85f,//持球跑                      
            15, 11, new Vector2(2f,9f), 5.5f, 0.85f, 5.5f, //传球                                              
            5.5f, new Vector2(3f,4f), new Vector2(8f,11f), 0.55f, 20f, 4.5f, 5.5f,
            5.6f
            );


        // Uses the (-1,-1) tackle-start marker, so this team cannot defend passes until
        // teamLevelUp replaces it.
        teamsParameter[0] = new TeamParameter
          (
          0.1f,  new Vector2(3, 4), new Vector2(5.5f, 8), 1.6f, //金熊
          4, 0.7f, 0.01f, 0.1f, 1,
          15, 19, new Vector2(10, 19), 4, 0.65f, 4,
          4.7f, new Vector2(3.5f, 4.5f), new Vector2(-1f, -1f), 0.4f, 18f, 8f,4f,
          4.8f
          );
        // Slot 15 is filled before slots 1–14; order here does not matter because each slot is
        // independent. It also uses the can't-defend-passes marker and a wholly negative distance
        // offset.
        teamsParameter[15] = new TeamParameter
           (
           0.9f,  new Vector2(1, 2), new Vector2(5, 7.5f), 1.75f,
           6, 1f, 0.5f, 0.5f, 0.5f,
           30, 1.5f, new Vector2(-10f,-1f), 7f, 1f, 7f,
           5f, new Vector2(3.5f, 4.5f), new Vector2(-1f, -1f), 0.5f, 22, 1f,7f,
           5f
           );


        // From slot 1 to 14 the presets mostly rise in kickoff resistance (0.15 to 0.85), QB speed
        // and pass distance (15 to 30). Pass direction offset falls (18 to 2), as does the
        // distance-offset range.
        teamsParameter[1] = new TeamParameter
             (
         0.15f,  new Vector2(2.8f, 4), new Vector2(1, 3), 2.8f, //C-RoyalNavy
          4.2f, 0.7f, 0.05f, 0.15f, 1,
          15, 18, new Vector2(10, 18), 4.2f, 0.68f, 4.2f,
          6.6f, new Vector2(1.5f, 2.5f), new Vector2(10f,15f), 0.8f, 18,8, 4.2f,
          6.7f
             );
        teamsParameter[2] = new TeamParameter
            (
        0.2f,  new Vector2(2.5f, 4), new Vector2(1, 3), 2.8f,  //C-WhiteBear
         4.2f, 0.73f, 0.08f, 0.18f, 1,
         15, 17, new Vector2(9.5f, 17), 4.5f, 0.7f, 4.5f,
         6.7f, new Vector2(1.7f, 2.5f), new Vector2(10f,15f), 0.82f, 18,7.5f,4.5f,
         6.7f
            );
        // Another team with the tackle-start marker; its man-mark speed, 4, is among the lowest of
        // the presets.
        teamsParameter[3] = new TeamParameter
             (
         0.25f,  new Vector2(2.3f, 4), new Vector2(7, 8), 1, //C-SailorBall
          4.3f, 0.75f, 0.1f, 0.2f, 1,
          16, 16, new Vector2(8, 16), 4.8f, 0.73f, 4.7f,
          4, new Vector2(4f, 5f), new Vector2(-1f, -1f), 0.1f, 18.5f, 7,4.8f,
          4
             );
        teamsParameter[4] = new TeamParameter
            (
        0.3f,  new Vector2(2, 4), new Vector2(1, 2), 3, //C-RedIndian
         4.4f, 0.78f, 0.15f, 0.25f, 1,
         17, 15, new Vector2(7, 15), 5, 0.75f, 5,
         7, new Vector2(1f, 2f), new Vector2(10f,15f), 0.9f, 18.5f,6.5f, 5,
         7
            );
        teamsParameter[5] = new TeamParameter
           (
       0.35f,  new Vector2(1.8f, 4), new Vector2(1.5f, 4), 2.45f, //C-LightPower
        4.4f, 0.8f, 0.2f, 0.28f, 0.9f,
        18, 13, new Vector2(6, 14), 5.2f, 0.78f, 5.3f,
        6.3f, new Vector2(2f, 3f), new Vector2(15f,20f), 0.73f, 19,6,5.2f,
        6.5f
           );
        teamsParameter[6] = new TeamParameter
           (
       0.4f,  new Vector2(1.5f, 4), new Vector2(1, 2.5f), 2.9f, //C-SnowCap
        4.6f, 0.82f, 0.25f, 0.31f, 0.8f,
        19, 10, new Vector2(4, 12), 5.8f, 0.8f, 5.6f,
        6.8f, new Vector2(1f, 2f), new Vector2(10f,15f), 0.85f, 19f, 5.5f,5.8f,
        6.8f
           );
        teamsParameter[7] = new TeamParameter
           (
        0.45f,  new Vector2(1.8f, 3.5f), new Vector2(3.5f, 6), 2.15f, //C-ElephantTooth
         4.8f, 0.84f, 0.28f, 0.33f, 0.8f,
         20, 9, new Vector2(3, 10), 6, 0.82f, 5.7f,
         5.7f, new Vector2(2.5f, 3.5f), new Vector2(20f,30f), 0.65f, 19.5f, 5,6,
         6
           );
        teamsParameter[8] = new TeamParameter//大象
           (
        0.55f,  new Vector2(1.8f, 3.3f), new Vector2(2.5f, 5.5f), 2.2f, //G-Mammoth
         5f, 0.86f, 0.33f, 0.35f, 0.8f,
         21, 8, new Vector2(1, 8), 6.3f, 0.85f, 6,
         6, new Vector2(2.5f, 3.5f), new Vector2(20f,30f), 0.68f, 19.5f, 4.5f,6.3f,
         6.3f
           );
        // The first preset whose distance-offset range straddles zero, (-1,6); later slots shift
        // further negative.
        teamsParameter[9] = new TeamParameter
           (
        0.6f,  new Vector2(1.8f, 3), new Vector2(2, 4.5f), 2.3f, //M-AngryNew
         5.2f, 0.88f, 0.35f, 0.38f, 0.7f,
         22, 7, new Vector2(-1f, 6), 6.4f, 0.88f, 6.2f,
         6.2f, new Vector2(2, 3f), new Vector2(15, 20f), 0.7f, 20, 4,6.4f,
         6.4f
           );
        // Its tackle-start range (30,40) matches TIME_START_TACKLE_MIN, so it starts where a
        // leveled marker team would start.
        teamsParameter[10] = new TeamParameter
           (
       0.7f,  new Vector2(1.5f, 3), new Vector2(4.5f, 7), 1.85f, //M-Paint
        5.4f, 0.9f, 0.4f, 0.4f, 0.7f,
        24, 6, new Vector2(-3, 3), 6.5f, 0.9f, 6.3f,
        5.2f, new Vector2(3f, 4f), new Vector2(30f,40f), 0.6f, 20, 3.5f,6.5f,
        5.2f
           );
        teamsParameter[11] = new TeamParameter
           (
       0.75f,  new Vector2(1.3f, 3), new Vector2(1.5f, 3.5f), 2.6f, //M-Cherry
        5.6f, 0.92f, 0.43f, 0.43f, 0.6f,
        26, 5, new Vector2(-5, 2), 6.6f, 0.92f, 6.4f,
        6.4f, new Vector2(1.5f, 2.5f), new Vector2(10f,15f), 0.75f, 21.5f, 3,6.6f,
        6.6f
           );
        // Slots 12 and 13 both carry the tackle-start marker despite high offensive values.
        teamsParameter[12] = new TeamParameter
             (
         0.8f,  new Vector2(1, 3), new Vector2(6.5f, 8), 1.3f, //P-Emerald
          5.8f, 0.94f, 0.45f, 0.45f,0.6f,
          28, 4, new Vector2(-7, 1), 6.7f, 0.95f, 6.6f,
          4.2f, new Vector2(4f, 5f), new Vector2(-1f, -1f), 0.2f, 21.5f,2.5f,6.7f,
          4.2f
             );
        teamsParameter[13] = new TeamParameter
            (
        0.83f,  new Vector2(1, 3), new Vector2(6, 8), 1.45f, //P-Strawberry
         5.9f, 0.96f, 0.46f, 0.46f, 0.6f,
         29, 3, new Vector2(-8, 1), 6.75f, 0.96f, 6.7f,
         4.5f, new Vector2(3.8f, 5f), new Vector2(-1f, -1f), 0.3f, 21.5f,2.5f,6.7f,
         4.5f
            );
        // Close to slot 15 on offense (QB speed 6, pass distance 30), but it can defend passes,
        // with a tackle-start range of (30,40).
        teamsParameter[14] = new TeamParameter
            (
        0.85f,  new Vector2(1, 2.5f), new Vector2(4, 6.5f), 1.95f, //P-Dark
         6f, 0.98f, 0.48f, 0.48f, 0.5f,
         30, 2, new Vector2(-9, -1), 6.8f, 0.98f, 6.8f,
         5.6f, new Vector2(3f, 4f), new Vector2(30f,40f), 0.63f, 22,2, 6.8f,
         5.8f
            );
        #endregion
    }


}
