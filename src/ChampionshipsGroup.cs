/*
 * Runs one four-team championship group: pairing teams over three rounds, simulating results for
 * matches not yet played, and ranking teams by points. Ties on points are broken by goal
 * difference, then by goals scored, then by random numbers. Team state lives in the
 * ChampionshipsTeamData objects, which write through to GameData. initGroupOpponent needs all four
 * slots filled first. Ranking reorders teamsData in place, so after updateTeamsRank a team's array
 * index is its rank minus one.
 */
using UnityEngine;

public class ChampionshipsGroup  {
	public GroupType type;
	/// <summary>
	/// Fixed at four slots; getVSIndexList, initGroupOpponent and the random tiebreak all assume
	/// exactly four teams.
	/// </summary>
	public ChampionshipsTeamData[] teamsData = new ChampionshipsTeamData[4];
	
	public ChampionshipsGroup(GroupType _type){
		type = _type;
	}

	public void reset(){
		for(int i = 0; i < teamsData.Length; i++){
			teamsData[i] = null;
		}
	}


	/// <summary>
	/// Each of the three rounds pairs slot indexList[0] with indexList[1] and indexList[2] with
	/// indexList[3]. Every non-null slot must hold a team, or this throws.
	/// </summary>
	public void initGroupOpponent(){
		for(int matchIndex = 0; matchIndex < 3; matchIndex++){
			int[] indexList = getVSIndexList(matchIndex);
			teamsData[indexList[0]].setOpponent(matchIndex,teamsData[indexList[1]].name);
			teamsData[indexList[1]].setOpponent(matchIndex,teamsData[indexList[0]].name);
			teamsData[indexList[2]].setOpponent(matchIndex,teamsData[indexList[3]].name);
			teamsData[indexList[3]].setOpponent(matchIndex,teamsData[indexList[2]].name);
		}
	}

	/// <summary>
	/// Round-robin table: round 0 gives 0v1 and 2v3, round 1 gives 0v2 and 1v3, round 2 gives 0v3
	/// and 1v2, so each team meets each other team once. Any other matchCount leaves indices 2 and
	/// 3 at zero.
	/// </summary>
	private int[] getVSIndexList(int matchCount){
		int[] result = new int[4];
		result[0] = 0;
		result[1] = matchCount + 1;

		switch(result[1]){
			case 1:
				result[2] = 2;
				result[3] = 3;
				break;
			case 2:
				result[2] = 1;
				result[3] = 3;
				break;
			case 3:
				result[2] = 1;
				result[3] = 2;
				break;
		}
		return result;
	}

	/// <summary>
	/// Builds a combined weight per team in tiers and stops at the first tier with no ties. Points
	/// are scaled by 1000, goal difference by 100 and goals scored by 10, so a lower tier can never
	/// outweigh a higher one. For example, points 9,6,6,0 give weights 3000,2000,2000,0, which tie.
	/// Goal differences 5,2,-1,-6 then add 300,200,100,0, giving 3300,2200,2100,0, which are
	/// distinct, so the teams are sorted and ranked 1 to 4.
	/// </summary>
	public void updateTeamsRank(){
		int[] points = new int[teamsData.Length];
		for(int i = 0; i < points.Length; i++){
			points[i] = (int)teamsData[i].getGroupPoints();
		}

		int[] pointsWeight = getWeight(points,1000);

		if(!isRepeat(pointsWeight)){
			sortByWeight(pointsWeight);
			for(int i = 0; i < teamsData.Length;i++){
				teamsData[i].setGroupRank(i+1);
				if(GameController.isDebugLog)
					Debug.Log(teamsData[i].name + " weight:" + pointsWeight[i]);
			}
			return;
		}

		for(int i = 0; i < points.Length; i++){
			points[i] = (int)teamsData[i].getGroupTotalGoalDifference();
		}

		int[] diffWeight = getWeight(points,100);
		for(int i = 0; i < pointsWeight.Length; i++){
			pointsWeight[i] += diffWeight[i];
		}

		if(!isRepeat(pointsWeight)){
			sortByWeight(pointsWeight);
			for(int i = 0; i < teamsData.Length;i++){
				teamsData[i].setGroupRank(i+1);
				if(GameController.isDebugLog)
					Debug.Log(teamsData[i].name + " weight:" + pointsWeight[i]);
			}
			return;
		}

		for(int i = 0; i < points.Length; i++){
			points[i] = (int)teamsData[i].getGroupTotalScore();
		}

		 diffWeight = getWeight(points,10);
		for(int i = 0; i < pointsWeight.Length; i++){
			pointsWeight[i] += diffWeight[i];
		}

		if(!isRepeat(pointsWeight)){
			sortByWeight(pointsWeight);
			for(int i = 0; i < teamsData.Length;i++){
				teamsData[i].setGroupRank(i+1);
				if(GameController.isDebugLog)
					Debug.Log(teamsData[i].name + " weight:" + pointsWeight[i]);
			}
			return;
		}

		// Last resort: adds MathHelper.getRandomNoRepeatNums(4) to the tied weights, then sorts
		// and ranks without another repeat check.
		points = MathHelper.getRandomNoRepeatNums(4);

		for(int i = 0; i < pointsWeight.Length; i++){
			pointsWeight[i] += points[i];
		}
		
		sortByWeight(pointsWeight);

		for(int i = 0; i < teamsData.Length;i++){
			teamsData[i].setGroupRank(i+1);
			if(GameController.isDebugLog)
				Debug.Log(teamsData[i].name + " weight:" + pointsWeight[i]);
		}
	}

	/// <summary>
	/// Selection sort, highest weight first. It swaps teams and weights together so that weights[i]
	/// keeps belonging to teamsData[i] for the debug log. weights needs the same length as
	/// teamsData.
	/// </summary>
	public void sortByWeight(int[] weights){
		for(int i = 0; i < teamsData.Length - 1; i++){
			int index = i;
			for(int j = i + 1; j < teamsData.Length; j++){
				if(weights[index] < weights[j])
					index = j;
			}

			if(index != i){
				ChampionshipsTeamData tempTeam = teamsData[i];
				teamsData[i] = teamsData[index];
				teamsData[index] = tempTeam;
				
				int tempWeight =  weights[i];
				weights[i] = weights[index];
				weights[index] = tempWeight;
			}
		}
	}
		


	/// <summary>
	/// Reports whether any two entries are equal, checking every pair.
	/// </summary>
	private bool isRepeat(int[] weights){
		for(int i = 0; i < weights.Length-1; i++){
			for(int j = i+1; j < weights.Length; j++){
				if(weights[i] == weights[j])
					return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Competition ranking: each value's rank is 1 plus the number of strictly greater values, so
	/// ties share a rank and the next rank is skipped. For example, 9,6,6,0 becomes 1,2,2,4.
	/// </summary>
	private int[] getParallelingRank(int[] points){
		int[] result = new int[points.Length];
		for(int i = 0; i <  points.Length; i++){
			int rank = 1;
			for(int j = 0; j < points.Length; j++){
				if(points[j] > points[i]){
					rank ++;
				}
			}
			result[i] = rank;
		}
		return result;
	}
	/// <summary>
	/// Weight is (count − rank) × baseWeight. With four teams the top team gets 3×base and the
	/// bottom team gets 0.
	/// </summary>
	private int[] getWeight(int[] points,int baseWeight){
		int[] rank = getParallelingRank(points);
		int[] result = new int[points.Length];
		for(int i = 0; i < points.Length; i++){
			result[i] = ((int)points.Length - (int)rank[i]) * (int)baseWeight;
		}
		return result;
	}

	/// <summary>
	/// Each side scores 0–49 (Unity's integer Random.Range excludes the max), and a draw is
	/// possible in the group stage.
	/// </summary>
	private void getFakeScore(ChampionshipsTeamData team1, ChampionshipsTeamData team2,ref int fakeSocre1, ref int fakeScore2){
		fakeSocre1 = Random.Range(0,50);
		fakeScore2 = Random.Range(0,50);
	}

	/// <summary>
	/// Walks every team and simulates its match for this round only if neither side's match is
	/// completed yet. Once the first team of a pair writes both results, the opponent's turn finds
	/// them completed and skips, so each pair is simulated once. getMatch returns null for rounds a
	/// team has not reached.
	/// </summary>
	public void fakeVS(int matchCount){
		for(int i = 0; i < teamsData.Length; i++){
			ChampionshipsTeamData curretnTeam = teamsData[i];
			ChampionshipsTeamData opponentTeam = curretnTeam.getOpponent(matchCount);
			if (opponentTeam == null){
				if(GameController.isDebugLog)
					Debug.LogError(curretnTeam.name + " getOpponent fail at " + matchCount + "match");
				continue;
			}

			MatchData currentMatch = curretnTeam.getMatch(matchCount);
			MatchData opponentMatch = opponentTeam.getMatch(matchCount);
			if(currentMatch == null || opponentMatch == null)
				continue;

			if(!currentMatch.hasCompleted() && !opponentMatch.hasCompleted()){
				int currentScore = 0;
				int opponentScore = 0;
				getFakeScore(curretnTeam,opponentTeam,ref currentScore,ref opponentScore);

				if(currentScore > opponentScore){
					currentMatch.matchResult = MatchReulstType.Win;
					opponentMatch.matchResult = MatchReulstType.Lose;
				}else if (currentScore == opponentScore){
					currentMatch.matchResult = MatchReulstType.Planish;
					opponentMatch.matchResult = MatchReulstType.Planish;
				}else{
					currentMatch.matchResult = MatchReulstType.Lose;
					opponentMatch.matchResult = MatchReulstType.Win;
				}
				currentMatch.setScore(currentScore,opponentScore);
				opponentMatch.setScore(opponentScore,currentScore);
			}
		}
	}

	/// <summary>
	/// Advances each team's match index stored in GameData; all four slots must be non-null.
	/// </summary>
	public void setAllToNextMatch(){
		for(int i = 0; i < teamsData.Length; i++){
			teamsData[i].setCurrentMatchIndexToNext();
		}
	}
}
