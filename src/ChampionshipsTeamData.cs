/*
 * Describes per-team championship progress. MatchData stores one fixture's opponent, positions,
 * result and score. ChampionshipsTeamData reads a team's match slots and its group type, current
 * match index and group rank from GameData arrays indexed by (int)name, so separate instances for
 * the same team share that state. It also derives group points, goal difference and goals scored
 * from the group matches reached so far.
 */
using UnityEngine;

/// <summary>
/// A result of Null marks the match as unplayed.
/// </summary>
public class MatchData{
	public TeamName opponent;
	public HorizontalPositionType horizontalType;
	public VerticalPositionType verticalType;
	public PairPositionType pairPositionType;
	public MatchReulstType matchResult = MatchReulstType.Null;
	/// <summary>
	/// x is this team's score and y is the opponent's score; setScore writes them in that order.
	/// </summary>
	public Vector2 score;

	public MatchData(){

	}

	public void setScore(int myScore, int opponentScore){
		score = new Vector2(myScore,opponentScore);
	}

	public bool hasCompleted(){
		return matchResult != MatchReulstType.Null;
	}

	public void reset(){
		this.matchResult = MatchReulstType.Null;
		score = Vector2.zero;
	}

	public int getGoalDifference(){
		return Mathf.RoundToInt(score.x-score.y);
	}

	public int getScore(){
		return Mathf.RoundToInt(score.x);
	}
}

public class ChampionshipsTeamData {
	public TeamName name;
	/// <summary>
	/// Each slot is taken from GameData.teamsMatchesData row (int)name once, in the constructor.
	/// </summary>
	public MatchData[] matchDatas = new MatchData[ChampionshipsSchedule.maxMatchCount];

	public ChampionshipsTeamData(TeamName _name){
		name = _name;
		for(int i = 0; i < matchDatas.Length; i++){
			matchDatas[i] = GameData.teamsMatchesData[(int)name,i];
		}
	}

	public void setGroupType(GroupType type){
		GameData.teamGroupTypeList[(int)name] = type;
	}

	public  GroupType getGroupType(){
		return  GameData.teamGroupTypeList[(int)name];
	}

	/// <summary>
	/// Returns null for matches beyond the team's current index, so callers cannot touch future
	/// rounds.
	/// </summary>
	public MatchData getMatch(int matchIndex){
		if(matchIndex < 0 || matchIndex > getCurrentMatchIndex())
			return null;

		return matchDatas[matchIndex];
	}
	
	public void setCurrentMatchIndexToNext(){
		GameData.teamCurrentMatchIndexList[(int)name] ++;
	}

	public int getCurrentMatchIndex(){
		return GameData.teamCurrentMatchIndexList[(int)name];
	}

	/// <summary>
	/// Uses this team's own index: 0–2 gives Group, 3 gives 8-in-4, 4 gives 4-in-2, and 5 or more
	/// gives SuperBowl.
	/// </summary>
	public ScheduleType getCurrentSchedule(){
		int matchIndex = getCurrentMatchIndex();

		if(matchIndex <= 2){
			return ScheduleType.Group;
		}else if(matchIndex == 3){
			return ScheduleType.Knockout_8_in_4;
		}else if(matchIndex == 4){
			return ScheduleType.Knockout_4_in_2;
		}else{
			return ScheduleType.SuperBowl;
		}
	}

	public void setOpponent(int matchIndex, TeamName opponetName){
		if(matchIndex < 0 || matchIndex >= ChampionshipsSchedule.maxMatchCount)
			return;

		matchDatas[matchIndex].opponent = opponetName;
	}

	/// <summary>
	/// Resolves the stored opponent name through ChampionshipsController.allTeamsData, indexed by
	/// the enum value.
	/// </summary>
	public ChampionshipsTeamData getOpponent(int matchIndex){
		if(matchIndex < 0 || matchIndex >= ChampionshipsSchedule.maxMatchCount)
			return null;
		return ChampionshipsController.allTeamsData[(int)matchDatas[matchIndex].opponent];
	}

	/// <summary>
	/// Win scores 3, Planish (draw) 1, and Lose or Null 0.
	/// </summary>
	public static int getPointsByResultType(MatchReulstType type){
		int result = 0;
		if(type == MatchReulstType.Win){
			result = 3;
		}else if(type == MatchReulstType.Lose){
			result = 0;
		}else if(type == MatchReulstType.Planish){
			result = 1;
		}
		return result;
	}

	public void setGroupRank(int rank){
		GameData.teamGroupRankList[(int)name] = rank;
	}

	public int getGroupRank(){
		return GameData.teamGroupRankList[(int)name];
	}

	/// <summary>
	/// Sums matches 0 through min(current index, 2), so only group games count even after the
	/// knockouts start. For example, index 4 sums matches 0–2. An unplayed current match adds 0.
	/// </summary>
	public int getGroupPoints(){

		int result = 0;

		int matchCount = getCurrentMatchIndex();
		if(matchCount > 2)
			matchCount = 2;

		for(int i = 0; i <= matchCount; i++){
			result += getPointsByResultType(matchDatas[i].matchResult);
		}
		return result;

	}

	/// <summary>
	/// Uses the same capped range as getGroupPoints and adds each match's rounded x − y.
	/// </summary>
	public int getGroupTotalGoalDifference(){
		int result = 0;		
		int matchCount = getCurrentMatchIndex();
		if(matchCount > 2)
			matchCount = 2;
		
		for(int i = 0; i <= matchCount; i++){
			result += matchDatas[i].getGoalDifference();
		}
		return result;
	}

	/// <summary>
	/// Uses the same capped range and adds only this team's own goals.
	/// </summary>
	public int getGroupTotalScore(){
		int result = 0;		
		int matchCount = getCurrentMatchIndex();
		if(matchCount > 2)
			matchCount = 2;
		
		for(int i = 0; i <= matchCount; i++){
			result += matchDatas[i].getScore();
		}
		return result;
	}


}
