/*
 * Runs one side of the match: it owns that side's six players, the pointers to the players holding
 * special roles, the scores and the pass and run-defense settings, and it drives them through a
 * per-team state machine. The order of calls is init (which creates the players and loads the
 * parameters), then setFormation, then snapPrepare, which needs the roles, targets and paths that
 * setFormation assigns. During a play, completeWave and startPlayerWave move run defenders through
 * staged tackle waves, and onPass decides who ends up with a thrown ball. Many methods read or
 * write fields on the opponent Team, such as ballDestination, passReceiver, isRunRightAttack and
 * the players' target, so both teams must reference each other before a play starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Team : MonoBehaviour
{
    /// <summary>
    /// Splits waveLists in two: entries below this index send one tackler at a time in their first
    /// waves, and entries from here on send two at once. snapPrepare draws from the 13 entries
    /// before it (indices 5 to 17) or from this index to the end.
    /// </summary>
    public const int twoTacklesStartIndex = 18;
    public TeamName teamName;
	public Stadium stadium;
    /// <summary>
    /// Created in Awake with the global team state and ticked from Update; startGame and
    /// handleMessage both go through it.
    /// </summary>
    public StateMachine<Team> stateMachine;
    
    /// <summary>
    /// Must be assigned before play, because formation targets, pass outcomes, ball flight data and
    /// wave decisions all read or write this team's counterpart.
    /// </summary>
    public Team opponent;
	/// <summary>
	/// Six entries are expected: setFormation loops over exactly six, and the wave lists, formation
	/// lists and number tables all index into this array by position, which createPlayers also
	/// stores as indexInTeam.
	/// </summary>
	public Player[] players;
	
	/// <summary>
	/// These role pointers, except passReceiver, are cleared by resetSpecialPlayers and filled
	/// again by setFormation from each player's formation role; passReceiver is set only by onPass.
	/// </summary>
	public Player ballHolder;
    public Player userCtrl;
    public Player ballKicker;
	public Player snapReceiver;
    public Player kickOffReceiver;
    public Player zoneDefender;
    public Player RBReceiver;
    public Player passReceiver;

    /// <summary>
    /// Kept free of duplicates by addTackle and removeTackle; getUserChangeTo picks from it.
    /// ballReceivers feeds wantedPassTo and onPass, and the opponent's onPass reads manMarks. All
    /// three are cleared before each formation.
    /// </summary>
    public List<Player> tackles = new List<Player>();
    public List<Player> ballReceivers = new List<Player>();
    public List<Player> manMarks = new List<Player>();
	
	public AttackDirection attackDirection;
	public bool isExistCenter = false;
	public bool isUserTeam = false;
    public bool isOffensive = false;
    public bool hasRBReceiveBall = false;

    public GameObject playerPrefab;
	
	public int score = 0;
	public float runMeters = 0f;
    public float passMeters = 0f;
    public float downStartMeterLine;
    public int goalCount = 0;
    public int firstDownCount = 0;
    public int perfectCount = 0;
	
	
	public Formation formation;

    #region PASS
    public float receiveDistance = 5f;
    /// <summary>
    /// Overwritten in init from the skill upgrade table for the user team, or from the team
    /// parameter otherwise.
    /// </summary>
    public float receiveMaxSpeed = 6f;
    /// <summary>
    /// Stored in metres: init converts the yard value once, and setCurRunPosRect reads the
    /// converted value.
    /// </summary>
    public float maxPassDistance;
    /// <summary>
    /// The near and far points are the ground positions under the ball when it passes 1.5 and 1
    /// units of height, computed by calculateBallDestination.
    /// </summary>
    public Vector3 ballDestinationNear;
    public Vector3 ballDestinationFar;
    /// <summary>
    /// Written on both teams at once by setBallFlyInfo, so both sides read the same landing point
    /// and time.
    /// </summary>
    public Vector3 ballDestination;
    public float ballFlyTime;
    public float ballFlyTimeNear;
    public float ballFlyTimeFar;
    /// <summary>
    /// Nine slots, one per catch-animation height in ReceiveRole.receiveAnimOffsetList, paired by
    /// index with ballFlyTimeList.
    /// </summary>
    public Vector3[] ballDesinationList = new Vector3[9];
    public float[] ballFlyTimeList = new float[9];
    #endregion

    // run defense - waves
    public TeamParameter parameter = null;
    public bool canPass;
    public bool isRunRightAttack = false;
    public bool isCompleteWave = false;
    /// <summary>
    /// Index of the active wave in waveList. Each wave is an array of player indices that move
    /// together; the default value is four single waves for players 0 to 3 and is replaced by
    /// snapPrepare on run defense.
    /// </summary>
    public int waveIndex = 0;
    public List<int[]> waveList = new List<int[]> { new int[] { 0 }, new int[]{1},new int[]{2},new int[]{3}};
    /// <summary>
    /// Chance of drawing a wave set from the single-tackler group; init copies it from the team
    /// parameter.
    /// </summary>
    public float onlyOneTackleWaveProbability = 1f;
    /// <summary>
    /// Filled once by the static constructor and shared by every Team. Its arrays must not be
    /// changed in place, which is why snapPrepare clones a set before mirroring it.
    /// </summary>
    public static List<List<int[]>> waveLists = new List<List<int[]>>();

    #region RUN POS
    static public MyPath pointsRunPosPreset = new MyPath(new Vector2[] { new Vector2(0f, 10f) }, new PointType[1]);
    /// <summary>
    /// Pool of run-position points that getRunPosPoint draws from and refills.
    /// </summary>
    public List<Vector3> pointsRunPos = new List<Vector3>();
    #endregion;


    #region PASS
    //1# pass recieve   2# man mark   3# pass to rb
    public float[] passResultProbability = new float[] { 0.8f, 0.1f, 0.1f };
    #endregion
    
    /// <summary>
    /// Jersey-number tables, six entries each. setFormation picks one by game step, play type and
    /// possession, and player i gets entry i through setNum.
    /// </summary>
    public static int[] kickOffOffenseNumList = new int[6] { 1, 2, 3, 0, 8, 9 };
    public static int[] kickOffDefenseNumList = new int[6] { 6, 7, 0, 8, 9, 10 };
    public static int[] runOffenseNumList = new int[6] { 1, 3, 5, 0, 4, 2 };
    public static int[] runDefenseNumList = new int[6] { 3, 6, 7, 4, 8, 5 };
    public static int[] passOffenseNumList = new int[6] { 1, 3, 6, 0, 4, 2 };
	public static int[] passDefenseNumList = new int[6] { 3, 6, 10, 4, 7, 5 }; 
	public static int[] fieldGoalOffenseNumList = new int[6] { 6, 7, 8, 9, 0, 1};
	public static int[] fieldGoalDefenseNumList = new int[6] { 6, 7, 8, 9, 3, 4 };
	
	private int[] currentNumList;
    /// <summary>
    /// Field-space band for run positions. x spans -12 to 12, and the y range is rewritten by
    /// setCurRunPosRect along the field's length.
    /// </summary>
    public Rect curRunPosRect = new Rect(-12, 0, 24, 15);

    /// <summary>
    /// Draws a random point without replacement and puts the caller's current position back, so the
    /// pool keeps the same size and a later caller can be sent to the spot this player leaves.
    /// </summary>
    public Vector3 getRunPosPoint(Player player)
    {
        // Random.Range with ints excludes the maximum, so the index lies in [0, Count); the pool
        // must not be empty or the next line throws.
        int index = UnityEngine.Random.Range(0, pointsRunPos.Count);
        Vector3 result = pointsRunPos[index];
        pointsRunPos.RemoveAt(index);
        pointsRunPos.Add(player.transform.position);
        return result;
    }

    /// <summary>
    /// Builds the 28 shared wave sets. Each inner array holds the player indices sent together in
    /// one wave, and the sets are written for a run to the right; convertToLeftWave mirrors them
    /// for the other side.
    /// </summary>
    static Team()
    {
        waveLists.Add(new List<int[]>() { new int[] { 4 },new int[]{3},new int[]{1}});//0
        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 3 }, new int[] { 1 }, new int[] { 0 } });//1
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 3 }, new int[] { 1 }});//2
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 3 }, new int[] { 1 }, new int[] { 0 } });//3
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 3 }, new int[] { 1 }});//4
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 3 }, new int[] { 1 }, new int[] { 0 } });//5

        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 1 }, new int[] { 3 }, new int[] { 0 } });//6
        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 1 }, new int[] { 3 } });//7
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 1 }, new int[] { 3 } });//8
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 1 }, new int[] { 3 }, new int[] { 0 } });//9
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 1 }, new int[] { 3 } });//10
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 1 }, new int[] { 3 }, new int[] { 0 } });//11

        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 3 }, new int[] { 1, 0 }});//12
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 3 }, new int[] { 1, 0 } });//13
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 3 }, new int[] { 1, 0 }});//14

        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 1 }, new int[] { 3, 0 } });//15
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 1 }, new int[] { 3, 0 } });//16
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 1 }, new int[] { 3, 0 } });//17

        // two tackles
        waveLists.Add(new List<int[]>() { new int[] { 2 }, new int[] { 3, 1 }, new int[] { 0 } });//18
        waveLists.Add(new List<int[]>() { new int[] { 5 }, new int[] { 3, 1 }, new int[] { 0 } });//19
        waveLists.Add(new List<int[]>() { new int[] { 4 }, new int[] { 3, 1 }, new int[] { 0 } });//20

        waveLists.Add(new List<int[]>() { new int[] { 2, 3 }, new int[] { 1 }, new int[] { 0 } });//21
        waveLists.Add(new List<int[]>() { new int[] { 4, 3 }, new int[] { 1 }, new int[] { 0 } });//22
        waveLists.Add(new List<int[]>() { new int[] { 5, 3 }, new int[] { 1 }, new int[] { 0 } });//23

        waveLists.Add(new List<int[]>() { new int[] { 5, 1 }, new int[] { 3 }, new int[] { 0 } });//24
        waveLists.Add(new List<int[]>() { new int[] { 4, 1 }, new int[] { 3 }, new int[] { 0 } });//25

        waveLists.Add(new List<int[]>() { new int[] { 3, 1 }, new int[] { 0 } });//26
        waveLists.Add(new List<int[]>() { new int[] { 5, 2 }, new int[] { 3 }, new int[] { 1 },new int[] { 0 } });//27
    }

    /// <summary>
    /// Mirrors a wave set in place by swapping 0 with 5 and 1 with 4 and leaving 2 and 3 as they
    /// are. For example, {5},{3},{1},{0} becomes {0},{3},{4},{5}. Because the arrays are changed in
    /// place, the caller has to pass copies to keep the shared presets intact.
    /// </summary>
    public void convertToLeftWave(List<int[]> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int[] items = list[i];
            for (int j = 0; j < items.Length; j++)
            {
                switch (items[j])
                {
                    case 0:
                        items[j] = 5;
                        break;
                    case 1:
                        items[j] = 4;
                        break;
                    case 4:
                        items[j] = 1;
                        break;
                    case 5:
                        items[j] = 0;
                        break;
                }
            }
        }
    }

	/// <summary>
	/// Sets up the state machine in Awake so it exists before Update first ticks it or any
	/// startGame call changes its state.
	/// </summary>
	private void Awake() {
	    stateMachine = new StateMachine<Team>(this);
        stateMachine.setGlobalState(GlobalTeamState.getInstance());
	}
	
	/// <summary>
	/// Resets the match statistics, makes sure all six players exist, and loads the team parameter
	/// before any of its values are read. In championship modes the parameter is levelled up from a
	/// stored statistic first, so the pass and wave values below reflect the raised level.
	/// </summary>
	public void init(){
        enabled = true;
		
		score = 0;
        runMeters = 0f;
        passMeters = 0f;
        goalCount = 0;
        firstDownCount = 0;

        stadium.downCount = 1;

		createPlayers();
		parameter = TeamParameterFactory.getTeamParameter(teamName);

        if (GameController.gameMode == GameMode.CHAMPIONSHIPS_GROUP || GameController.gameMode == GameMode.CHAMPIONSHIPS_KNOCK_OUT)
        {
            parameter.teamLevelUp(GameData.statistics[19]);
        }


        if (isUserTeam)
        {
            // The user team's receive speed and pass range come from tables indexed by the
            // player's skill upgrade levels; the computer team uses its parameter values.
            receiveMaxSpeed = UserRole.receiverSpeedList[(int)UserCenter.getSkillUpgradeLevel(SkillType.PASS)];
        }
        else
        {
            receiveMaxSpeed = parameter.pass_maxReceiveSpeed;
        }

        if (isUserTeam)
        {
            maxPassDistance = UserRole.maxPassDistanceList[(int)UserCenter.getSkillUpgradeLevel(SkillType.MAX_PASS_DISTANCE)];
        }
        else
        {
            maxPassDistance = parameter.o_pass_QBMaxPassDistance;
        }

        // Both sources hold yards; after this line the field holds metres.
        maxPassDistance = MathHelper.yard2meter(maxPassDistance);

        onlyOneTackleWaveProbability = parameter.d_run_OnlyOneTackleWaveProbability;
	}
	
	/// <summary>
	/// Chooses one of eight team states from the game step and possession; inControl is just
	/// isOffensive. A step outside these four cases leaves the current state unchanged.
	/// </summary>
	public void startGame()
    {
        switch (stadium.gameStep)
        {
            case GameStep.KICK_OFF:
                if (inControl())
                {
                    stateMachine.changeState(TeamReturnState.getInstance());
                }
                else
                {
                    stateMachine.changeState(TeamKickOffState.getInstance());
                }
                break;
            case GameStep.NORMAL:
                if (inControl())
                {
                    stateMachine.changeState(TeamOffensiveState.getInstance());
                }
                else
                {
                    stateMachine.changeState(TeamDefensiveState.getInstance());
                }
                break;
            case GameStep.EXTRA_POINT:
                if (inControl())
                {
                    stateMachine.changeState(TeamExtraOffensiveState.getInstance());
                }
                else
                {
                    stateMachine.changeState(TeamExtraDefensiveState.getInstance());
                }
                break;
            case GameStep.INTERCEPTION:
                if (inControl())
                {
                   stateMachine.changeState(TeamInterceptionOffensiveState.getInstance());
                }
                else
                {
                    stateMachine.changeState(TeamInterceptionDefensiveState.getInstance());
                }
                break;
        }
    }

    public void enablePlayersUpdate()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].enabled = true;
        }
    }

    /// <summary>
    /// Besides stopping updates, it zeroes each player's velocity and blends to idle, so halted
    /// players stand still instead of staying in their last motion.
    /// </summary>
    public void disablePlayersUpdate()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].enabled = false;
            players[i].setMoveVelocity(0f);
            players[i].animationCtrl.blendIdle();
        }
    }

    private void Start()
    {
        // Only reports equal attack directions, and only when debug logging is on; nothing is
        // changed.
        if (opponent.attackDirection == attackDirection)
        {
            if (GameController.isDebugLog)
            {
                Debug.LogError("the two teams' attack direction shouldn't be equal!");
            }
        }
    }

    private void Update()
    {
        // While the stadium is paused the state machine gets no ticks, so team state time does not
        // advance.
        if (!stadium.isGamePause)
        {
            stateMachine.update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Reuses any players already in the array and creates only the missing ones; restart nulls the
    /// entries, so the next init builds fresh players. Team, parent, index and cloth are set again
    /// on every call. The cloth material is looked up by teamName's position in the stadium's name
    /// list.
    /// </summary>
    public void createPlayers()
    {
        if (players == null)
        {
            players = new Player[6];
        }

        Material cloth = Resources.Load(stadium.clothMateiralNames[(int)teamName]) as Material;

        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                players[i] = PlayerFactory.create(playerPrefab);
            }
            players[i].team = this;
            players[i].transform.parent = transform;
            players[i].indexInTeam = i;

            players[i].setCloth(cloth);
        }
    }

    private void resetSpecialPlayers()
    {
        ballHolder = null;
        userCtrl = null;
        ballKicker = null;
        snapReceiver = null;
        kickOffReceiver = null;
        zoneDefender = null;
        RBReceiver = null;

        isExistCenter = false;
        tackles.Clear();
        ballReceivers.Clear();
        manMarks.Clear();

        TackleRole.reset();
    }
	
	/// <summary>
	/// Places the six players for the coming play. It chooses the number table, clears the role
	/// pointers, gets a formation and then, per slot, sets position, roles, targets, special
	/// pointers and staggered tackle delays. Run paths come last, and on offense so does the run
	/// side that the opponent's snapPrepare reads.
	/// </summary>
	public void setFormation()
	{
        // Debug override: forces a normal down and a fixed play type before anything below reads
        // them.
        if(GameController.debug_isOnlyOneMode)
        {
            stadium.gameStep = GameStep.NORMAL;

            if(GameController.debug_isRunMode)
            {
                stadium.offensiveType = OffensiveType.RUN;
            }
            else
            {
                stadium.offensiveType = OffensiveType.PASS;
            }
        }

        // At kick-off the play type is ignored; otherwise RUN and PASS have their own tables and
        // any other play type uses the field-goal tables.
        if (stadium.gameStep == GameStep.KICK_OFF)
		{
            if (isOffensive)
            {
                currentNumList = kickOffOffenseNumList;
            }
            else
            {
                currentNumList = kickOffDefenseNumList;
            }
        }
        else if (stadium.offensiveType == OffensiveType.RUN)
        {
            if (isOffensive)
            {
                currentNumList = runOffenseNumList;
            }
            else
            {
                currentNumList = runDefenseNumList;
            }
        }
        else if (stadium.offensiveType == OffensiveType.PASS)
        {
            if (isOffensive)
            {
                currentNumList = passOffenseNumList;
            }
            else
            {
                currentNumList = passDefenseNumList;
            }
        }
        else
        {
            if (isOffensive)
            {
                currentNumList = fieldGoalOffenseNumList;
            }
            else
            {
                currentNumList = fieldGoalDefenseNumList;
            }
        }

        // Must come before the loop, which only sets pointers for the roles present in this
        // formation; stale pointers from the last play would otherwise survive.
        resetSpecialPlayers();

        // Needs maxPassDistance from init and the current scrimmage line.
        if (stadium.offensiveType == OffensiveType.PASS && isOffensive)
        {
            setCurRunPosRect();
        }

        formation = FormationController.createFormation(isOffensive);

        // Counts pass-defense tackles in slot order so that each waits longer than the one before.
        int tacklesWithArriveTime = 0;
        for (int i = 0; i < 6; i++)
        {
            Player player = players[i];
            player.transform.position = formation.rolePosList[i];
            // Slots 0 and 5 are the outer ends of the line; slots 1 to 4 count as middle.
            if (i == 0 || i == 5)
            {
                player.posType = PosType.SIDE;
            }
            else
            {
                player.posType = PosType.MIDDLE;
            }
            player.originType = formation.roleTypeList[i];
            player.readyIdleType = formation.readyIdleType[i];

            if (player.originType == RoleType.CENTER)
            {
                this.ballHolder = player;
                isExistCenter = true;
            }
            // A target index of -1 means no assigned opponent. Man markers are paired both ways,
            // so the marked opponent's target points back at its marker. A RUN_POSITION player
            // with no index keeps its current target.
            if (formation.targetIndexList[i] != -1)
            {
                player.target = opponent.players[formation.targetIndexList[i]];
                if (player.originType == RoleType.MAN_MARK)
                {
                    opponent.players[formation.targetIndexList[i]].target = player;
                }
            }
            else if (player.originType != RoleType.RUN_POSITION)
            {
                player.target = null;
            }

            if (player.originType == RoleType.KICK)
            {
                ballKicker = player;
            }
            if (player.originType == RoleType.ZONE_DEFENSE)
            {
                zoneDefender = player;
            }
            if (player.originType == RoleType.RB_RECEIVE)
            {
                RBReceiver = player;
            }
            // If more than one slot has SNAP_RECEIVE or HOLDER, the highest slot wins.
            if (player.originType == RoleType.SNAP_RECEIVE || player.originType == RoleType.HOLDER)
            {
                this.snapReceiver = player;
            }

            player.enableCollider();
            player.runPath = null;

            player.setNum(currentNumList[i]);



            // On pass defense each tackle draws a base wait within the parameter's range and
            // multiplies it by its order. For example, draws of 1.2 and 1.0 give the first tackle
            // 1.2 s and the second 2.0 s.
            if (player.originType == RoleType.TACKLE && (stadium.gameStep != GameStep.KICK_OFF) && (stadium.offensiveType == OffensiveType.PASS))
            {
                float passWaitTime = UnityEngine.Random.Range(parameter.d_pass_timeStartTackle.x, parameter.d_pass_timeStartTackle.y);
                tacklesWithArriveTime ++;
                player.passWaitTime = passWaitTime * tacklesWithArriveTime;
            }
        }

        // With no CENTER in the formation, the snap receiver starts with the ball.
        if (isOffensive && this.ballHolder == null)
        {
            this.ballHolder = snapReceiver;
        }
        
        // At kick-off the offensive side's receiver is the formation's user slot, whether or not
        // this is the user team.
        if (stadium.gameStep == GameStep.KICK_OFF && isOffensive)
        {
            kickOffReceiver = players[formation.userIndex];
        }

        // A userIndex of -1 means the formation gives no player to control.
        if (isUserTeam && formation.userIndex != -1)
        {
            userCtrl = players[formation.userIndex];
        }
        
        if (isOffensive)//important
        {
            // Clears the drawn guide lines once per play on the offensive side, before snapPrepare
            // draws the new ones.
            MonoInstance<PathLineFactory>.instance.clear();
            if (formation.pathList != null)
            {
                // Path i belongs to players[i]; a null entry leaves that player with the null
                // runPath set in the loop above.
                for (int i = 0; i < formation.pathList.Length; i++)
                {
                    if (formation.pathList[i] != null)
                    {
                        players[i].runPath = MathHelper.vector2ArrayTo3(formation.pathList[i].ToArray());
                    }
                }
            }

            // Gets the run side from the sign of x at the RB receiver's first path point, flipped
            // when attacking backward. For example, with FORWARD and x = 3 the result is true, and
            // with BACK and x = 3 it is false. The RB must have a path assigned above.
            if(RBReceiver != null)
            {
                Vector3 firstPos = RBReceiver.runPath[0];
                if (attackDirection == AttackDirection.FORWARD)
                {
                    if (firstPos.x > 0)
                    {
                        isRunRightAttack = true;
                    }
                    else
                    {
                        isRunRightAttack = false;
                    }
                }
                else
                {
                    if (firstPos.x < 0)
                    {
                        isRunRightAttack = true;
                    }
                    else
                    {
                        isRunRightAttack = false;
                    }
                }
            }

            if(formation.drawPathList != null && isUserTeam)
            {
                for (int i = 0; i < formation.drawPathList.Length; i++)
                {
                    if (formation.drawPathList[i] != null)
                    {
                    }
                }
            }
        }
        else
        {
            // Defenders get their paths as well, but the shared guide lines are not cleared here.
            if (formation.pathList != null)
            {
                for (int i = 0; i < formation.pathList.Length; i++)
                {
                    if (formation.pathList[i] != null)
                    {
                        players[i].runPath = MathHelper.vector2ArrayTo3(formation.pathList[i].ToArray());
                    }
                }
            }
        }       
	}
	
	/// <summary>
	/// Run after setFormation: it reads the roles, targets and run paths set there. It chooses the
	/// run-defense waves, starts every player's pre-snap role, draws the user team's guide lines
	/// and points the camera.
	/// </summary>
	public void snapPrepare()
	{
        hasRBReceiveBall = false;

        // Only the defending side on a normal run play uses waves; every other case activates all
        // players at once.
        if (!isOffensive && stadium.gameStep == GameStep.NORMAL && stadium.offensiveType == OffensiveType.RUN)
        {
            if (MathHelper.isProbabilityTrue(onlyOneTackleWaveProbability))
            {
                // With twoTacklesStartIndex at 18, the first draw covers indices 5 to 17 and the
                // second covers 18 to the last, because the int maximum is excluded.
                waveList = waveLists[UnityEngine.Random.Range(twoTacklesStartIndex - 13, twoTacklesStartIndex)];
            }
            else
            {
                waveList = waveLists[UnityEngine.Random.Range(twoTacklesStartIndex, waveLists.Count)];
            }

            // The presets are written for a right-side run. A left run is mirrored on a deep copy
            // so that the shared static arrays stay unchanged.
            if (!opponent.isRunRightAttack)
            {
                waveList = waveList.ConvertAll(items => (int[])items.Clone());
                convertToLeftWave(waveList);
            }

            // Only the first wave's players start active; completeWave and startPlayerWave
            // activate the rest later.
            waveIndex = 0;
            isCompleteWave = false;
            for (int i = 0; i < players.Length; i++)
            {
                players[i].isActive = false;
            }
            foreach (int index in waveList[waveIndex])
            {
                players[index].isActive = true;
            }
        }
        else
        {
            for (int i = 0; i < players.Length; i++)
            {
                players[i].isActive = true;
            }
            // Marking the waves complete makes completeWave return at once for these plays.
            isCompleteWave = true;
        }



        for (int i = 0; i < players.Length; i++)
        {
            players[i].reset();
            // Ball-handling roles and the TE start in their formation role at the snap; all other
            // players wait in SNAP_READY.
            if (players[i].originType == RoleType.CENTER
                || players[i].originType == RoleType.KICK
                || players[i].originType == RoleType.HOLDER
                || players[i].originType == RoleType.RB_RECEIVE
                || players[i].originType == RoleType.SNAP_RECEIVE
                || players[i].originType == RoleType.TE)
            {
                players[i].initRole(players[i].originType);
            }
            else
            {
                players[i].initRole(RoleType.SNAP_READY);
            }
        }


        // Draws guide lines for the user team on every play except kick-off.
        if (isUserTeam && stadium.gameStep != GameStep.KICK_OFF)
        {
            List<Vector2> points = new List<Vector2>();
            for (int i = 0; i < players.Length; i++)
            {
                points.Clear();

                // A blocker's line runs from the player to its target and ends in a shield head,
                // so the player must have a target.
                if (players[i].originType == RoleType.RESIST)
                {
                    points.Add(MathHelper.vector3To2(players[i].transform.position));
                    points.Add(MathHelper.vector3To2(players[i].target.transform.position));

                    PathLine pathLine = MonoInstance<PathLineFactory>.instance.createPath(points.ToArray());
                    pathLine.headType = PathHeadType.SHIELD;
                }
                else if (players[i].originType == RoleType.RB_RECEIVE)
                {
                    points.Add(MathHelper.vector3To2(players[i].transform.position));

                    // On an RB path with more than two points, the second point is left out of the
                    // drawn line. For example, a three-point path draws the start, point 0 and
                    // point 2.
                    bool isSpecial = players[i].runPath.Length > 2;

                    for (int j = 0; j < players[i].runPath.Length; j++)
                    {
                        if (isSpecial && j==1)
                        {
                            continue;
                        }
                        points.Add(MathHelper.vector3To2(players[i].runPath[j]));
                    }

                    PathLine pathLine = MonoInstance<PathLineFactory>.instance.createPath(points.ToArray());
                }
                else if (players[i].originType == RoleType.RUN_POSITION)
                {
                    points.Add(MathHelper.vector3To2(players[i].transform.position));
                    for (int j = 0; j < players[i].runPath.Length; j++)
                    {
                        points.Add(MathHelper.vector3To2(players[i].runPath[j]));
                    }

                    PathLine pathLine = MonoInstance<PathLineFactory>.instance.createPath(points.ToArray());
                }
                else if (stadium.offensiveType == OffensiveType.PASS && players[i].originType == RoleType.CENTER)
                {
                    points.Add(MathHelper.vector3To2(players[i].transform.position));

                    for (int j = 0; j < players[i].runPath.Length; j++)
                    {
                        points.Add(MathHelper.vector3To2(players[i].runPath[j]));
                    }

                    PathLine pathLine = MonoInstance<PathLineFactory>.instance.createPath(points.ToArray());
                }
            }
        }
	    
		// At kick-off the non-offensive side, which startGame puts in the kick-off state, aims the
		// camera at its kicker. On other plays the user team aims it at its controlled player, so
		// formation.userIndex must not be -1 there.
		if(stadium.gameStep == GameStep.KICK_OFF)
		{
            if (!isOffensive)
            {
                MonoInstance<CameraController>.instance.changeTarget(ballKicker);
            }
		}
		else
		{
            if (isUserTeam)
            {
                if (stadium.offensiveType == OffensiveType.PASS)
                {
                    // Resets the pass-play counters that RunPosRole keeps before each user pass
                    // play.
                    RunPosRole.greenFlagCount = 0;
                    RunPosRole.runToNotReceivedCount = 0;
                }
                MonoInstance<CameraController>.instance.changeTarget(players[formation.userIndex]);
            }
		}
	}
    #region run wave
    /// <summary>
    /// Deactivates everyone, then activates each player in the chosen wave and sends it
    /// MSG_GO_TACKLE.
    /// </summary>
    private void setWaveActivePlayers(int index)
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].isActive = false;
        }
        foreach (int num in waveList[index])
        {
            players[num].isActive = true;
            MessageDispatcher.sendMessage(null, players[num], MessageType.MSG_GO_TACKLE);
        }
    }

    /// <summary>
    /// Searches every wave, not only the current one.
    /// </summary>
    public bool isPlayerInWaveList(int playerIndex)
    {
        for (int i = 0; i < waveList.Count; i++)
        {
            int[] items = waveList[i];
            foreach (int num in items)
            {
                if (num == playerIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Searches only the waves after the current one and jumps straight to the first that holds the
    /// player, skipping any in between. For example, with {4},{3},{1},{0} at waveIndex 0, player 1
    /// moves waveIndex to 2 and activates only player 1. It returns false if the player appears
    /// only in the current or earlier waves.
    /// </summary>
    public bool startPlayerWave(int playerIndex)
    {
        for (int i = waveIndex+1; i < waveList.Count; i++)
        {
            int[] items = waveList[i];
            foreach (int num in items)
            {
                if (num == playerIndex)
                {
                    waveIndex = i;
                    setWaveActivePlayers(waveIndex);
                    return true;
                }
            }
        }
        return false;
    }

    public bool isPlayerInCurrentWave(int playerIndex)
    {
        int[] items = waveList[waveIndex];
        foreach (int num in items)
        {
            if (num == playerIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves to the next wave. After the last wave it runs a final phase once, guarded by
    /// isCompleteWave: it sends the BLOCKED player nearest the ball holder, other than the caller,
    /// then every player already past the ball holder, and finally broadcasts MSG_COMPLETE_WAVE.
    /// </summary>
    public void completeWave(int playerIndex)
    {
        if (isCompleteWave)
        {
            return;
        }

        waveIndex++;
        if (waveIndex >= waveList.Count)
        {
            isCompleteWave = true;
            
            // If no other player is BLOCKED, index 0 stays selected and is sent.
            float minDist = 1000f;
            int minDistBlockedIndex = 0;
            for (int i = 0; i < this.players.Length; i++)
            {
                if (i != playerIndex)
                {
                    if (players[i].isRole(RoleType.BLOCKED))
                    {
                        float dist = Vector3.Distance(opponent.ballHolder.transform.position, players[i].transform.position);
                        if (dist < minDist)
                        {
                            minDistBlockedIndex = i;
                            minDist = dist;
                        }
                    }
                }
            }

            players[minDistBlockedIndex].isActive = true;
            MessageDispatcher.sendMessage(null, players[minDistBlockedIndex], MessageType.MSG_GO_TACKLE);

            for (int i = 0; i < this.players.Length; i++)
            {
                bool condition = false;
                // Past the ball holder means farther along z in the opponent's attack direction:
                // greater z when the opponent attacks forward, smaller z otherwise.
                if (opponent.attackDirection == AttackDirection.FORWARD)
                {
                    if (this.players[i].transform.position.z > opponent.ballHolder.transform.position.z)
                    {
                        condition = true;
                    }
                }
                else
                {
                    if (this.players[i].transform.position.z < opponent.ballHolder.transform.position.z)
                    {
                        condition = true;
                    }
                }
                if(condition)
                {
                    players[i].isActive = true;
                    MessageDispatcher.sendMessage(null, players[i], MessageType.MSG_GO_TACKLE);
                }
            }

            MessageDispatcher.broadcastMessage(null, MessageSendTarget.ALL_PLAYERS, MessageType.MSG_COMPLETE_WAVE);
        }
        else
        {
            setWaveActivePlayers(waveIndex);
        }
    }
    #endregion

    /// <summary>
    /// Returns every player to the factory and nulls the slots so that the next init creates new
    /// ones, then disables the component so Update stops until init enables it again.
    /// </summary>
    public void restart()
    {
        for (int i = 0; i < this.players.Length; i++)
        {
            PlayerFactory.recycle(players[i]);
            players[i] = null;
        }
        enabled = false;
    }

    public void pause()
    {
		for (int i = 0; i < this.players.Length; i++)
        {
            this.players[i].pause();
        }
    }

    public void exitPause()
    {
        for (int i = 0; i < this.players.Length; i++)
        {
            this.players[i].exitPause();
        }
    }

    public bool inControl()
    {
        return isOffensive;
    }

    public bool isPlayerInTeam(Player player)
    {
        if (player.team == this)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whichever team asks, the answer is the offensive side's flag.
    /// </summary>
    public bool hasRbReceviedBall()
    {
        if (isOffensive)
        {
            return this.hasRBReceiveBall;
        }
        else
        {
            return opponent.hasRBReceiveBall;
        }
    }

    /// <summary>
    /// Returns the end zone this team attacks toward; the Rect's y axis runs along the field's z.
    /// </summary>
    public Rect getEndZone()
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return stadium.endZoneForward;
        }
        else
        {
            return stadium.endZoneBack;
        }

    }

    /// <summary>
    /// The goal line is the near edge of the attacked end zone: its yMin when attacking forward and
    /// its yMax when attacking backward.
    /// </summary>
    public float getGoalLine()
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return stadium.endZoneForward.yMin;
        }
        else
        {
            return stadium.endZoneBack.yMax;
        }
    }

    /// <summary>
    /// Tests against the edge of the team's own end zone. For a forward-attacking team, any z below
    /// endZoneBack.yMax is behind its own goal line.
    /// </summary>
    public bool isBeyongOwnGoalLine(float z)
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return z < stadium.endZoneBack.yMax;
        }
        else
        {
            return z > stadium.endZoneForward.yMin;
        }
    }

    #region BALL FLY
    /// <summary>
    /// Chooses the receiver whose point 2 m ahead of where it faces lies closest to the pass ray;
    /// the tutorial forces its own receiver. If every receiver is 100 or more from the ray, the
    /// first receiver in the list is returned.
    /// </summary>
    public Player wantedPassTo(Vector3 passerPos, Vector3 direction)
    {
        if(GameData.isInTutorial)
        {
            return MonoInstance<Tutorial>.instance.playerReciver;
        }

        const float UNRECEIVE_DIST = 2f;

        float minDist = 100f;
        Player player = null;
        for (int i = 0; i < ballReceivers.Count; i++)
        {
            float dist = MathHelper.pointToRayDistance(passerPos, direction, ballReceivers[i].transform.position + ballReceivers[i].transform.forward*UNRECEIVE_DIST);
            if (dist < minDist)
            {
                minDist = dist;
                player = ballReceivers[i];
            }
        }

        if (player == null)
        {
            return ballReceivers[0];
        }

        if (GameController.isDebugLog)
        {
            Debug.Log(player.currentRole + " :" + player.indexInTeam);
        }


        return player;
    }

    /// <summary>
    /// Writes both teams so that offense and defense read the same landing point and time.
    /// </summary>
    public void setBallFlyInfo(Vector3 destination, float flyTime)
    {
        this.ballDestination = destination;
        this.opponent.ballDestination = destination;
        this.ballFlyTime = flyTime;
        this.opponent.ballFlyTime = flyTime;
    }

    /// <summary>
    /// Uses the ball's current position and velocity. For each of the nine catch heights,
    /// getBallFlyTime gives the time the ball reaches that height, and the landing point is the
    /// start plus velocity times that time with y set to 0. The near and far points repeat this for
    /// heights 1.5 and 1.
    /// </summary>
    public void calculateBallDestination()
    {
        Vector3 ballStartPos = MonoInstance<BallState>.instance.transform.position;
        Vector3 ballStartVelocity = MonoInstance<BallState>.instance.rigidbody.velocity;

        for (int i = 0; i < 9; i++)
        {
            ballFlyTimeList[i] = MathHelper.getBallFlyTime(ballStartVelocity.y, ballStartPos.y, ReceiveRole.receiveAnimOffsetList[i].y);
            ballDesinationList[i] = MathHelper.setY(ballStartPos + ballStartVelocity * ballFlyTimeList[i], 0);
        }

        ballFlyTimeNear = MathHelper.getBallFlyTime(ballStartVelocity.y, ballStartPos.y, 1.5f);
        ballFlyTimeFar = MathHelper.getBallFlyTime(ballStartVelocity.y, ballStartPos.y, 1f);

        ballDestinationNear = MathHelper.setY(ballStartPos + ballStartVelocity * ballFlyTimeNear, 0);
        ballDestinationFar = MathHelper.setY(ballStartPos + ballStartVelocity * ballFlyTimeFar, 0);

    }

    /// <summary>
    /// Decides who catches the pass. It finds the closest eligible receiver on this team and the
    /// closest eligible defender, compares their distances to the near landing point with rules
    /// that depend on whether this is the user team, then assigns RECEIVE and sets the other pairs
    /// into passing-show roles. If nobody qualifies, the ball is sent to the ground.
    /// </summary>
    public void onPass()
    {
        Player destinationPlayer = null;
        Player ballReceiverToBall = null;
        Player destinationPlayerToBall = null;
        float ballReceiverToBallDist = 1000f;
        float destinationPlayerToBallDist = 1000f;

        calculateBallDestination();

        // A receiver counts only if canReceive accepts the computed landing points and times; the
        // distance is measured to the near landing point.
        for (int i = 0; i < ballReceivers.Count; i++)
        {
            if (ballReceivers[i].canReceive(ballDesinationList, ballFlyTimeList))
            {
                float dist = Vector3.Distance(ballDestinationNear, ballReceivers[i].transform.position);
                if (dist < ballReceiverToBallDist)
                {
                    ballReceiverToBall = ballReceivers[i];
                    ballReceiverToBallDist = dist;
                }
            }
        }

        // The opponent's zone defender is the first defender considered. Only on the user's passes
        // can the opponent's man markers replace it by being closer.
        if (opponent.zoneDefender != null && opponent.zoneDefender.canReceive(ballDesinationList, ballFlyTimeList))
        {
            destinationPlayerToBallDist = Vector3.Distance(ballDestinationNear, opponent.zoneDefender.transform.position);
            destinationPlayerToBall = opponent.zoneDefender;
        }

        if (isUserTeam)
        {
            for (int i = 0; i < opponent.manMarks.Count; i++)
            {
                if (opponent.manMarks[i].canReceive(ballDesinationList, ballFlyTimeList))
                {
                    float dist = Vector3.Distance(ballDestinationNear, opponent.manMarks[i].transform.position);
                    if (dist < destinationPlayerToBallDist)
                    {
                        destinationPlayerToBallDist = dist;
                        destinationPlayerToBall = opponent.manMarks[i];
                    }
                }
            }
        }

        if (isUserTeam)
        {
            // Own receiver wins when it is within 2 m of the defender's distance, and the defender
            // wins when it is more than 3 m closer; in between, the skill table decides. Examples:
            // 6 vs 5 gives the receiver, 9 vs 5 gives the defender, and 7.5 vs 5 rolls the dice.
            // With no eligible defender its distance stays 1000, so any eligible receiver wins.
            if (ballReceiverToBallDist <= destinationPlayerToBallDist + 2f)
            {
                destinationPlayer = ballReceiverToBall;
            }
            else if (ballReceiverToBallDist - destinationPlayerToBallDist > 3f)
            {
                destinationPlayer = destinationPlayerToBall;
            }
            else
            {
                float weReceiveProbability = UserRole.weReceiveProbabilityList[(int)UserCenter.getSkillUpgradeLevel(SkillType.PASS)];
                if (MathHelper.isProbabilityTrue(weReceiveProbability))
                {
                    destinationPlayer = ballReceiverToBall;
                }
                else
                {
                    destinationPlayer = destinationPlayerToBall;
                }
            }
        }
        else
        {
            // The computer's receiver needs to be at least 5 m closer than the defender. Example:
            // 3 vs 9 gives the receiver, 5 vs 9 gives the defender. With no eligible defender, any
            // receiver under 995 m qualifies; otherwise the defender, possibly null, is chosen.
            if (ballReceiverToBallDist <= destinationPlayerToBallDist - 5f)
            {
                destinationPlayer = ballReceiverToBall;
            }
            else
            {
                destinationPlayer = destinationPlayerToBall;
            }
        }


        if (destinationPlayer != null)
        {
            // passReceiver is set on the side that owns the catcher and cleared on the other side.
            if (destinationPlayer.isOffensive())
            {
                passReceiver = destinationPlayer;
                opponent.passReceiver = null;
            }
            else
            {
                passReceiver = null;
                opponent.passReceiver = destinationPlayer;
            }

            destinationPlayer.changeRole(RoleType.RECEIVE);
            foreach (Player player in players)
            {
                if (player != destinationPlayer)
                {
                    // Every marker or run-position pair not involved in the catch plays a passing
                    // show. Its kind is random between the first two PassingShowType values,
                    // because the int maximum 2 is excluded, and each player starts after its own
                    // random delay of 0 to 0.5 s.
                    if ((player.isRole(RoleType.MAN_MARK) || player.isRole(RoleType.RUN_POSITION)))
                    {
                        if(player.target != destinationPlayer)
                        {
                            player.passingShowType = (PassingShowType)UnityEngine.Random.Range(0, 2);
                            player.delayChangeRole(RoleType.PASSING_SHOW, UnityEngine.Random.Range(0f, 0.5f));

                            player.target.passingShowType = player.passingShowType;
                            player.target.delayChangeRole(RoleType.PASSING_SHOW, UnityEngine.Random.Range(0f, 0.5f));
                        }
                    }
                }
            }
        }
        else
        {
            // No one can catch: the landing point is recomputed at height 0, shared with both
            // teams, and every pair slow-runs toward the ball.
            Vector3 ballStartPos = MonoInstance<BallState>.instance.transform.position;
            Vector3 ballStartVelocity = MonoInstance<BallState>.instance.rigidbody.velocity;
            float ballFlyTime = MathHelper.getBallFlyTime(ballStartVelocity.y, ballStartPos.y, 0);
            ballDestination = MathHelper.setY(ballStartPos + ballStartVelocity * ballFlyTime, 0);
            setBallFlyInfo(ballDestination, ballFlyTime);
            passReceiver = null;
            opponent.passReceiver = null;
            foreach (Player player in players)
            {
                if ((player.isRole(RoleType.MAN_MARK) || player.isRole(RoleType.RUN_POSITION)))
                {
                    player.passingShowType = PassingShowType.SLOW_RUN_TO_BALL;
                    player.delayChangeRole(RoleType.PASSING_SHOW, UnityEngine.Random.Range(0f, 0.5f));

                    player.target.passingShowType = player.passingShowType;
                    player.target.delayChangeRole(RoleType.PASSING_SHOW, UnityEngine.Random.Range(0f, 0.5f));
                }
            }
        }
    }
    #endregion

    #region tackle count
    public void addTackle(Player tackle)
    {
        // Duplicate adds and missing removes are ignored and only logged when debug logging is on,
        // so each tackle appears at most once.
        if (tackles.Contains(tackle))
        {
            if (GameController.isDebugLog)
            {
                Debug.LogWarning("can't add, has existed this tackle!");
            }
            return;
        }
        tackles.Add(tackle);
    }


    public void removeTackle(Player tackle)
    {
        if (!tackles.Contains(tackle))
        {
            if (GameController.isDebugLog)
            {
                Debug.LogWarning("can't remove, don't exists this tackle");
            }
            return;
        }

        tackles.Remove(tackle);
    }
    #endregion


    public void sendMeesageToOpponent(MessageType type, object extraInfo)
    {
        // Delivers straight to the opponent's state machine with no sender or receiver, stamped
        // with the current time.
        this.opponent.handleMessage(new Telegram(null, null, type, Time.time, extraInfo));
    }

    public void handleMessage(Telegram telegram)
    {
        stateMachine.handleMessage(telegram);
    }

    /// <summary>
    /// Both teams start 30 yards into the half they defend: a forward-attacking team starts at -30
    /// yards and a backward one at +30, converted to metres.
    /// </summary>
    public float getStartScrimmageLine()
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return MathHelper.yard2meter(-30);
        }
        else
        {
            return MathHelper.yard2meter(30);
        }
    }

    /// <summary>
    /// The extra-point line is 47 yards toward the end zone being attacked.
    /// </summary>
    public float getExtraPointScrimmageLine()
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return MathHelper.yard2meter(47);
        }
        else
        {
            return MathHelper.yard2meter(-47);
        }
    }

    /// <summary>
    /// Distance from the current scrimmage line to the attacked goal line.
    /// </summary>
    public float getDistanceFromEndZone()
    {
        if (attackDirection == AttackDirection.FORWARD)
        {
            return Mathf.Abs(stadium.endZoneForward.yMin - stadium.scrimmageLine);
        }
        else
        {
            return Mathf.Abs(stadium.endZoneBack.yMax - stadium.scrimmageLine);
        }
    }

    /// <summary>
    /// Extra points always go to the field goal. On 4th down it is a field goal within 20 yards of
    /// the goal line, otherwise a pass; 3rd down is a coin flip between pass and run, and every
    /// other down is a run.
    /// </summary>
    public OffensiveType decisionOffensiveType()
    {
        if (stadium.gameStep == GameStep.EXTRA_POINT)
        {
            return OffensiveType.FIELD_GOAL;
        }

        if (stadium.downCount == 4)
        {
            if (getDistanceFromEndZone() < MathHelper.yard2meter(20))
            {
                return OffensiveType.FIELD_GOAL;
            }
            else
            {
                return OffensiveType.PASS;
            }
        }
        else if (stadium.downCount == 3)
        {
            if (MathHelper.isProbabilityTrue(0.5f))
            {
                return OffensiveType.PASS;
            }
            else
            {
                return OffensiveType.RUN;
            }
        }
        else
        {
            return OffensiveType.RUN;
        }
    }

    /// <summary>
    /// Returns the tackle nearest the opponent's ball holder, skipping the one the user already
    /// controls, or null if there is none; opponent.ballHolder must be set.
    /// </summary>
    public Player getUserChangeTo()
    {
        float minDist = 1000;
        Player player = null;
        for (int i = 0; i < tackles.Count; i++)
        {
            if (tackles[i] == this.userCtrl)
            {
                continue;
            }

            float dist = Vector3.Distance(tackles[i].transform.position, (opponent.ballHolder.transform.position));
            if (dist < minDist)
            {
                minDist = dist;
                player = tackles[i];
            }
        }

        return player;
    }
    
    public void showPlayers()
	{
		for(int i = 0; i < players.Length; i++)
		{
			players[i].showPlayer();
		}
	}
	
	public void hidePlayers()
	{
		for(int i = 0; i < players.Length; i++)
		{
			players[i].hidePlayer();
		}
	}

    /// <summary>
    /// Sets the lengthwise band ahead of the scrimmage line where run-position receivers go. xyYard
    /// holds the near and far offsets in yards. For the computer, dd = clamp01((maxPassDistance -
    /// 15) / 25); for example, 27.5 gives dd 0.5 and offsets of 10 and 22 yards.
    /// </summary>
    public void setCurRunPosRect()
    {
        Vector2 xyYard;
        float dist = 50f;
        float ratio = 1f;
        if (isUserTeam)
        {
            xyYard = RunPosRole.userTeamRectMinMax[(int)UserCenter.getSkillUpgradeLevel(SkillType.MAX_PASS_DISTANCE)];
        }
        else
        {
            float dd = (maxPassDistance - 15f) / 25f;
            dd = Mathf.Clamp01(dd);
            xyYard = new Vector2(5f + 10f * dd, 12f + 20f * dd);
        }
        if (attackDirection == AttackDirection.FORWARD)
        {
            // The near offset is scaled by the remaining distance to the end zone's centre over 45
            // yards, clamped to 1. At 22.5 yards out the ratio is 0.5, so a 10-yard near edge
            // becomes 5. The far edge is capped at the end zone's centre.
            dist = Stadium.getInstance().endZoneForward.center.y - Stadium.getInstance().scrimmageLine;
            ratio = dist / MathHelper.yard2meter(45f);
            ratio = Mathf.Clamp01(ratio);
            curRunPosRect.yMin = Stadium.getInstance().scrimmageLine + MathHelper.yard2meter(xyYard.x) * ratio;
            curRunPosRect.yMax = Stadium.getInstance().scrimmageLine + MathHelper.yard2meter(xyYard.y);
            if (curRunPosRect.yMax > Stadium.getInstance().endZoneForward.center.y)
            {
                curRunPosRect.yMax = Stadium.getInstance().endZoneForward.center.y;
            }
        }
        else
        {
            // Negated so that the distance is positive when attacking backward; the band then
            // extends toward smaller z, and its far edge is capped at the back end zone's centre.
            dist = -(Stadium.getInstance().endZoneBack.center.y - Stadium.getInstance().scrimmageLine);
            ratio = dist / MathHelper.yard2meter(45f);
            ratio = Mathf.Clamp01(ratio);
            curRunPosRect.yMax = Stadium.getInstance().scrimmageLine - MathHelper.yard2meter(xyYard.x) * ratio;
            curRunPosRect.yMin = Stadium.getInstance().scrimmageLine - MathHelper.yard2meter(xyYard.y);
            if (curRunPosRect.yMin < Stadium.getInstance().endZoneBack.center.y)
            {
                curRunPosRect.yMin = Stadium.getInstance().endZoneBack.center.y;
            }
        }
    }
}
