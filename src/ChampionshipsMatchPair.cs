/*
 * Holds the two teams of one knockout tie. It can assign them as opponents for a round, simulate
 * the round when neither has played, and report the winner.
 */
using UnityEngine;

public class ChampionshipsMatchPair  {
	public ChampionshipsTeamData team1;
	public ChampionshipsTeamData team2;

	public ChampionshipsMatchPair(){
	}

	public void reset(){
		team1 = null;
		team2 = null;
	}


	public void setOpponent(int matchIndex){
		if(this.team1 == null || this.team2 == null)
			return;

		team1.setOpponent(matchIndex,team2.name);
		team2.setOpponent(matchIndex,team1.name);
	}

	/// <summary>
	/// The second score is redrawn until it differs from the first, so a knockout tie never ends in
	/// a draw.
	/// </summary>
	private void getFakeScore(ChampionshipsTeamData team1, ChampionshipsTeamData team2,ref int fakeSocre1, ref int fakeScore2){
		fakeSocre1 = Random.Range(0,50);
		fakeScore2 = Random.Range(0,50);
		while(fakeSocre1 == fakeScore2){
			fakeScore2 = Random.Range(0,50);
		}

	}
	/// <summary>
	/// Reads only team1's result; any result other than Win, including an unplayed Null, returns
	/// team2.
	/// </summary>
	public ChampionshipsTeamData getPromotionTeam(int matchCount){
		if(team1.getMatch(matchCount).matchResult == MatchReulstType.Win)
			return team1;
		else
			return team2;
	}

	/// <summary>
	/// Both teams must be set. A match that is already completed on either side (for example the
	/// user's own) is not overwritten.
	/// </summary>
	public void fakeVS(int matchCount){

		MatchData match1 = team1.getMatch(matchCount);
		MatchData match2 = team2.getMatch(matchCount);
		if(match1 == null || match2 == null)
			return;

		if(!match1.hasCompleted() && !match2.hasCompleted()){
			int score1 = 0;
			int score2 = 0;
			getFakeScore(team1,team2,ref score1,ref score2);
			
			if(score1 > score2){
				match1.matchResult = MatchReulstType.Win;
				match2.matchResult = MatchReulstType.Lose;
			}else{
				match1.matchResult = MatchReulstType.Lose;
				match2.matchResult = MatchReulstType.Win;
			}
			
			match1.setScore(score1,score2);
			match2.setScore(score2,score1);
			
		}
	}
}
