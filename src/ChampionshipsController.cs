/*
 * Holds a sixteen-team championship as static state: four groups of four, four first knockout
 * pairs, two second-round pairs and a final pair, with the winner in championTeam.
 * startNewChampionships draws the groups at random and saves; init rebuilds groups and bracket
 * pairs from saved per-team match data, reading the knockout rounds from match indices 3, 4 and 5.
 * After the user's result is recorded, fakeVS simulates the current round, promotes winners into
 * the next round's pairs with position tags, and advances the schedule; once the user is out,
 * fakeVSRemainMatches plays out the rest.
 */
using UnityEngine;

public class ChampionshipsController
{

    public const int TEAM_COUNT                 = 16;
    public const int GROUP_TEAM_COUNT           = 4;
    public const int GROUP_COUNT                = 4;

    public static ChampionshipsSchedule schedule                            = new ChampionshipsSchedule();
                  
    /// <summary>
    /// Indexed by (int)TeamName, so a team's entry is found from its name, as with the user's team.
    /// </summary>
    public static ChampionshipsTeamData[] allTeamsData                = new ChampionshipsTeamData[TEAM_COUNT];
    public static ChampionshipsGroup[] groups                               = new ChampionshipsGroup[GROUP_COUNT];

    /// <summary>
    /// Pair slots are created once in init and refilled by promotion; the position tags on each
    /// promoted match let the read methods find the same slot after a reload.
    /// </summary>
    public static ChampionshipsMatchPair[] knockout8in4Pairs                = new ChampionshipsMatchPair[4];
    public static ChampionshipsMatchPair[] knockout4in2Pairs                = new ChampionshipsMatchPair[2];
    public static ChampionshipsMatchPair superbowlPair                      = null;
    public static ChampionshipsTeamData championTeam                        = null;

    /// <summary>
    /// Makes init run once; later calls return at once.
    /// </summary>
    private static bool isInit = false;

    public static void init()
    {
        if (isInit) return;
        for (int i = 0; i < allTeamsData.GetLength(0); i++)
        {
            allTeamsData[i] = new ChampionshipsTeamData((TeamName)i);
        }

        for (int i = 0; i < groups.Length; i++)
        {
            groups[i] = new ChampionshipsGroup((GroupType)i);
        }

        for (int i = 0; i < knockout8in4Pairs.Length; i++)
        {
            knockout8in4Pairs[i] = new ChampionshipsMatchPair();
        }
        for (int i = 0; i < knockout4in2Pairs.Length; i++)
        {
            knockout4in2Pairs[i] = new ChampionshipsMatchPair();
        }
        superbowlPair = new ChampionshipsMatchPair();
        // Only a started championship has saved matches to rebuild the groups and pairs from.
        if (GameData.hasStartChampionships)
        {
            readGroups();
            read8in4Pairs();
            read4in2Pairs();
            readSuperbowlPair();
        }
        isInit = true;
    }

    public static bool isSesonOver()
    {
        return schedule.isChampionshipsOver();
    }

    public static bool isUserOut()
    {
        return getCurrentUserOpponent() == null; 
    }

    public static bool isInSuperbow()
    {
        if (schedule.getCurrentSchedule() == ScheduleType.SuperBowl)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A user whose match index lags behind the completed count did not advance to this round, so
    /// null means eliminated; isUserOut relies on that.
    /// </summary>
    public static ChampionshipsTeamData getCurrentUserOpponent()
    {
        int completedMatchCount = schedule.getCompletedMatchCount();
        ChampionshipsTeamData cur = allTeamsData[(int)UserCenter.getTeamName()];
        if (completedMatchCount > cur.getCurrentMatchIndex())
        {
            if (GameController.isDebugLog)
            {
                Debug.LogWarning("user no choice to play at current match");
            }
            return null;
        }
        
        return cur.getOpponent(completedMatchCount);

    }

    /// <summary>
    /// Records the user's result on both teams' match at the user's current index, mirrored, so the
    /// opponent gets the opposite result and the swapped score; a draw gives both Planish. The rest
    /// of the round is then simulated.
    /// </summary>
    public static void userCompelteCurrentMatch(int userScore, int opponentScore, MatchReulstType matchResult)
    {
        int completedMatchCount = schedule.getCompletedMatchCount();
        ChampionshipsTeamData cur = allTeamsData[(int)UserCenter.getTeamName()];
        if (completedMatchCount > cur.getCurrentMatchIndex())
        {
             if (GameController.isDebugLog)
             {
                 Debug.LogWarning("user no choice to play at current match");
             }
             return;
        }

        ChampionshipsTeamData opponent = cur.getOpponent(completedMatchCount);
        MatchData curMatch = cur.getMatch(cur.getCurrentMatchIndex());
        MatchData opponentMatch = opponent.getMatch(cur.getCurrentMatchIndex());

        curMatch.matchResult = matchResult;
        if (matchResult == MatchReulstType.Win)
        {
            opponentMatch.matchResult = MatchReulstType.Lose;
        }
        else if (matchResult == MatchReulstType.Lose)
        {
            opponentMatch.matchResult = MatchReulstType.Win;
        }
        else
        {
            opponentMatch.matchResult = MatchReulstType.Planish;
        }


        curMatch.setScore(userScore, opponentScore);
        opponentMatch.setScore(opponentScore, userScore);

     
        fakeVS();
        if(isUserOut())
        {
             // Once the user is out, every remaining round is simulated in one go.
             fakeVSRemainMatches();
        }        
        
    }

    public static void fakeVSRemainMatches()
    {
        // fakeVS advances the completed count itself, so the loop runs once per remaining round up
        // to six; an early return when the championship is over only ends the loop sooner.
        for (int i = schedule.getCompletedMatchCount(); i < 6; i++)
        {
            fakeVS();
        }
    }

    public static void fakeVS()
    {
        if (schedule.isChampionshipsOver())
		{
			return;
		}
        // The round index read here, before completeMatch, is the round being played; promotions
        // write into index + 1.
        int completedMatchCount = schedule.getCompletedMatchCount();
        switch (schedule.getCurrentSchedule())
        {
            case ScheduleType.Group:

                for (int i = 0; i < groups.Length; i++)
                {
                    groups[i].fakeVS(completedMatchCount);
                    groups[i].updateTeamsRank();
                    // Until the last group round, every group member moves to its next match.
                    // After it, groupOutLine promotes entries 0 and 1 of teamsData, so it runs
                    // after updateTeamsRank in the same pass.
                    if (!schedule.isGroupToBeOver())
                    {
                        groups[i].setAllToNextMatch();
                    }
                    else
                    {
                        groupOutLine(groups[i], completedMatchCount);
                    }
                }      
                break;
            case ScheduleType.Knockout_8_in_4:
                {
                    for (int i = 0; i < knockout8in4Pairs.Length; i++)
                    {
                        // Winners of pairs 0 and 1 meet in second-round pair 0 on the left,
                        // winners of pairs 2 and 3 in pair 1 on the right; Forward fills team1 and
                        // Back fills team2.
                        knockout8in4Pairs[i].fakeVS(completedMatchCount);
                        MatchData promotionTeamMatch = null;
                        switch (i)
                        {
                            case 0:
                                knockout4in2Pairs[0].team1 = knockout8in4Pairs[0].getPromotionTeam(completedMatchCount);
                                knockout4in2Pairs[0].setOpponent(completedMatchCount + 1);

                                //next match
                                knockout4in2Pairs[0].team1.setCurrentMatchIndexToNext();
                                promotionTeamMatch = knockout4in2Pairs[0].team1.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.horizontalType = HorizontalPositionType.Left;
                                promotionTeamMatch.pairPositionType = PairPositionType.Forward;
                                break;
                            case 1:
                                knockout4in2Pairs[0].team2 = knockout8in4Pairs[1].getPromotionTeam(completedMatchCount);
                                knockout4in2Pairs[0].setOpponent(completedMatchCount + 1);

                                knockout4in2Pairs[0].team2.setCurrentMatchIndexToNext();
                                promotionTeamMatch = knockout4in2Pairs[0].team2.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.horizontalType = HorizontalPositionType.Left;
                                promotionTeamMatch.pairPositionType = PairPositionType.Back;
                                break;
                            case 2:
                                knockout4in2Pairs[1].team1 = knockout8in4Pairs[2].getPromotionTeam(completedMatchCount);
                                knockout4in2Pairs[1].setOpponent(completedMatchCount + 1);

                                knockout4in2Pairs[1].team1.setCurrentMatchIndexToNext();
                                promotionTeamMatch = knockout4in2Pairs[1].team1.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.horizontalType = HorizontalPositionType.Right;
                                promotionTeamMatch.pairPositionType = PairPositionType.Forward;
                                break;
                            case 3:
                                knockout4in2Pairs[1].team2 = knockout8in4Pairs[3].getPromotionTeam(completedMatchCount);
                                knockout4in2Pairs[1].setOpponent(completedMatchCount + 1);

                                knockout4in2Pairs[1].team2.setCurrentMatchIndexToNext();
                                promotionTeamMatch = knockout4in2Pairs[1].team2.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.horizontalType = HorizontalPositionType.Right;
                                promotionTeamMatch.pairPositionType = PairPositionType.Back;
                                break;
                        }
                    }
                    break;
                }
            case ScheduleType.Knockout_4_in_2:
                {
                    for (int i = 0; i < knockout4in2Pairs.Length; i++)
                    {
                        knockout4in2Pairs[i].fakeVS(completedMatchCount);
                        MatchData promotionTeamMatch = null;
                        switch (i)
                        {
                            case 0:
                                // The second-round winners fill the final pair, with only the
                                // Forward/Back tag saved, since there is one pair.
                                superbowlPair.team1 = knockout4in2Pairs[0].getPromotionTeam(completedMatchCount);
                                superbowlPair.setOpponent(completedMatchCount + 1);

                                superbowlPair.team1.setCurrentMatchIndexToNext();
                                promotionTeamMatch = superbowlPair.team1.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.pairPositionType = PairPositionType.Forward;
                                break;
                            case 1:
                                superbowlPair.team2 = knockout4in2Pairs[1].getPromotionTeam(completedMatchCount);
                                superbowlPair.setOpponent(completedMatchCount + 1);

                                superbowlPair.team2.setCurrentMatchIndexToNext();
                                promotionTeamMatch = superbowlPair.team2.getMatch(completedMatchCount + 1);
                                promotionTeamMatch.pairPositionType = PairPositionType.Back;
                                break;
                        }
                    }
                    break;
                }
            case ScheduleType.SuperBowl:
                superbowlPair.fakeVS(completedMatchCount);
                // The final's winner is kept; the schedule then advances past the last round.
                championTeam = superbowlPair.getPromotionTeam(completedMatchCount);
                break;
        }
        schedule.completeMatch();
    }

    /// <summary>
    /// Crosses the groups: A's winner meets B's runner-up in pair 0, B's winner meets A's runner-up
    /// in pair 1, and likewise C and D in pairs 2 and 3. The horizontal and vertical tags written
    /// here are what read8in4Pairs passes to getIndexByPos to find each pair again.
    /// </summary>
    private static void groupOutLine(ChampionshipsGroup g, int currentMatchIndex)
    {
        g.teamsData[0].setCurrentMatchIndexToNext();
        g.teamsData[1].setCurrentMatchIndexToNext();
        MatchData knockoutMatch = null;
        switch (g.type)
        {
            case GroupType.A:
                knockout8in4Pairs[0].team1 = g.teamsData[0];
                knockout8in4Pairs[0].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[0].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Left;
                knockoutMatch.verticalType = VerticalPositionType.Up;
                knockoutMatch.pairPositionType = PairPositionType.Forward;

                knockout8in4Pairs[1].team2 = g.teamsData[1];
                knockout8in4Pairs[1].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[1].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Left;
                knockoutMatch.verticalType = VerticalPositionType.Down;
                knockoutMatch.pairPositionType = PairPositionType.Back;
                break;
            case GroupType.B:
                knockout8in4Pairs[1].team1 = g.teamsData[0];
                knockout8in4Pairs[1].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[0].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Left;
                knockoutMatch.verticalType = VerticalPositionType.Down;
                knockoutMatch.pairPositionType = PairPositionType.Forward;

                knockout8in4Pairs[0].team2 = g.teamsData[1];
                knockout8in4Pairs[0].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[1].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Left;
                knockoutMatch.verticalType = VerticalPositionType.Up;
                knockoutMatch.pairPositionType = PairPositionType.Back;
                break;
            case GroupType.C:
                knockout8in4Pairs[2].team1 = g.teamsData[0];
                knockout8in4Pairs[2].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[0].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Right;
                knockoutMatch.verticalType = VerticalPositionType.Up;
                knockoutMatch.pairPositionType = PairPositionType.Forward;

                knockout8in4Pairs[3].team2 = g.teamsData[1];
                knockout8in4Pairs[3].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[1].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Right;
                knockoutMatch.verticalType = VerticalPositionType.Down;
                knockoutMatch.pairPositionType = PairPositionType.Back;
                break;
            case GroupType.D:
                knockout8in4Pairs[3].team1 = g.teamsData[0];
                knockout8in4Pairs[3].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[0].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Right;
                knockoutMatch.verticalType = VerticalPositionType.Down;
                knockoutMatch.pairPositionType = PairPositionType.Forward;

                knockout8in4Pairs[2].team2 = g.teamsData[1];
                knockout8in4Pairs[2].setOpponent(currentMatchIndex + 1);
                knockoutMatch = g.teamsData[1].getMatch(currentMatchIndex + 1);
                knockoutMatch.horizontalType = HorizontalPositionType.Right;
                knockoutMatch.verticalType = VerticalPositionType.Up;
                knockoutMatch.pairPositionType = PairPositionType.Back;
                break;
        }              
    }

    public static void randomDivideGroup()
    {
        // Each team i draws a number n: n / 4 is its group and n % 4 + 1 its rank. Example: n = 9
        // gives group index 2, rank 2. If the numbers don't repeat within 0 to 15, each group gets
        // ranks 1 to 4 exactly once.
        int[] allTeamsNum = MathHelper.getRandomNoRepeatNums(TEAM_COUNT);
        
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            int groupType = allTeamsNum[i] / GROUP_TEAM_COUNT;
            int groupRank = allTeamsNum[i] % GROUP_TEAM_COUNT;

            allTeamsData[i].setGroupType((GroupType)groupType);
            allTeamsData[i].setGroupRank(groupRank + 1);
        }
    }

    public static void initGroups()
    {
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            ChampionshipsTeamData current = allTeamsData[i];
            // The rank is 1-based, so the slot is rank - 1.
            groups[(int)current.getGroupType()].teamsData[current.getGroupRank() - 1] = current;
        }
        for (int i = 0; i < groups.Length; i++)
        {

            groups[i].initGroupOpponent();
        }
    }

    /// <summary>
    /// Same placement as initGroups but without initGroupOpponent, for rebuilding from saved data.
    /// </summary>
    public static void readGroups()
    {
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            ChampionshipsTeamData current = allTeamsData[i];            
            groups[(int)current.getGroupType()].teamsData[current.getGroupRank() - 1] = current;
        }
    }

    public static void read8in4Pairs()
    {
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            ChampionshipsTeamData current = allTeamsData[i];
            // A team without a match at index 3 never reached the knockout stage and is skipped.
            MatchData matchData = current.getMatch(3);
            if (matchData == null) { continue; }

            int pairIndex = getIndexByPos(matchData.horizontalType, matchData.verticalType);
            ChampionshipsMatchPair pair = knockout8in4Pairs[pairIndex];


            if (matchData.pairPositionType == PairPositionType.Forward)
            {
                pair.team1 = current;
            }
            else
            {
                pair.team2 = current;
            }
        }
    }

    public static void read4in2Pairs()
    {
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            ChampionshipsTeamData current = allTeamsData[i];
            MatchData matchData = current.getMatch(4);
            if (matchData == null) { continue; }

            // The horizontal tag alone picks the second-round pair, one per side.
            ChampionshipsMatchPair pair = knockout4in2Pairs[(int)matchData.horizontalType];

            if (matchData.pairPositionType == PairPositionType.Forward)
            {
                pair.team1 = current;
            }
            else
            {
                pair.team2 = current;
            }
        }
    }

    public static void readSuperbowlPair()
    {
        for (int i = 0; i < TEAM_COUNT; i++)
        {
            ChampionshipsTeamData current = allTeamsData[i];
            MatchData matchData = current.getMatch(5);
            if (matchData == null) { continue; }

            if (matchData.pairPositionType == PairPositionType.Forward)
            {
                superbowlPair.team1 = current;
            }
            else
            {
                superbowlPair.team2 = current;
            }
        }
    }

    /// <summary>
    /// The horizontal tag picks a block of two indices and the vertical tag the slot within it.
    /// Example: horizontal 1 and vertical 0 give index 2.
    /// </summary>
    private static int getIndexByPos(HorizontalPositionType horizontalPos, VerticalPositionType verticalPos)
    {
        return (int)horizontalPos * 2 + (int)verticalPos * 1;
    }

    public static void reset()
    {
        for (int i = 0; i < groups.Length; i++)
        {
            groups[i].reset();
        }

        for (int i = 0; i < knockout8in4Pairs.Length; i++)
        {
            knockout8in4Pairs[i].reset();
        }

        for (int i = 0; i < knockout4in2Pairs.Length; i++)
        {
            knockout4in2Pairs[i].reset();
        }
        superbowlPair.reset();
        championTeam = null;
    }

    /// <summary>
    /// Clears the bracket, marks the championship started and raises the season when matches were
    /// already played. The new draw is made after clearChampionshipsData and before saveAllData, so
    /// the saved data holds the new groups.
    /// </summary>
    public static void startNewChampionships()
    {
        reset();
        GameData.hasStartChampionships = true;
        if (GameData.completedMatchCount != 0)
        {
            GameData.championshipsSeason++;
        }
        
        GameData.clearChampionshipsData();
        randomDivideGroup();
        initGroups();
        GameData.saveAllData();
    }
}
