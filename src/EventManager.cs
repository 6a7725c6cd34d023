/*
 * Fans gameplay events out to StatisticsSystem and AchievementsSystem as static calls. Each
 * handler chooses which systems get the event. Most pass the quick-game flag on to statistics, and
 * some also forward it to achievements. onGameOver also records a non-quick game in GameData's
 * match history.
 */
using UnityEngine;

public class EventManager{

	/// <summary>
	/// Only championship (non-quick) games enter the history. Its four parallel lists are kept at
	/// most 50 long by dropping index 0 from all of them together, which keeps the entries for one
	/// game at the same index in each list.
	/// </summary>
	public static void onGameOver(bool isQuickGame, TeamName opponent, int ourScore, int opponentScore){

		StatisticsSystem.onGameOver(isQuickGame);

		if(!isQuickGame){

			if(GameData.matchOpponentList.Count >= 50){
				GameData.matchUserTeamList.RemoveAt(0);
				GameData.matchOpponentList.RemoveAt(0);
				GameData.matchResultList.RemoveAt(0);
				GameData.matchSeasonList.RemoveAt(0);
			}

			GameData.matchUserTeamList.Add((int)UserCenter.getTeamName());
			GameData.matchOpponentList.Add((int)opponent);
			GameData.matchResultList.Add(ourScore+":"+opponentScore);
			GameData.matchSeasonList.Add(GameData.championshipsSeason);
		}
	}

	public static void onWinGame(bool isQuickGame){
		StatisticsSystem.onWinGame(isQuickGame);
		AchievementsSystem.onWinGame(isQuickGame);
	}

	public static void onGetChampion(){
		StatisticsSystem.onGetChampion();
		AchievementsSystem.onGetChampion();
	}

	public static void onGetCoins(int count){
		StatisticsSystem.onGetCoins(count);
		AchievementsSystem.onGetCoins(count);
	}

	public static void onGetFans(){
		AchievementsSystem.onGetFans();
	}

	public static void onLevelUpdate(){
		AchievementsSystem.onLevelUpdate();
	}

	/// <summary>
	/// Achievements receive the yard count but not the quick-game flag.
	/// </summary>
	public static void onRunYardUpdate(bool isQuickGame, int yard){
		StatisticsSystem.onRunYardUpdate(isQuickGame,yard);
		AchievementsSystem.onRunYardUpdate(yard);
	}
	/// <summary>
	/// Pass yards, tackles and goals go to statistics only.
	/// </summary>
	public static void onPassYardUpdate(bool isQuickGame, int yard){
		StatisticsSystem.onPassYardUpdate(isQuickGame,yard);
	}

	public static void onJuke(bool isQuickGame){
		StatisticsSystem.onJuke(isQuickGame);
		AchievementsSystem.onJuke();
	}

	public static void onSpin(bool isQuickGame){
		StatisticsSystem.onSpin(isQuickGame);
		AchievementsSystem.onSpin();
	}

	public static void onPass(){
		StatisticsSystem.onPass();
		AchievementsSystem.onPass();
	}

	public static void onTackle(bool isQuickGame){		
		StatisticsSystem.onTackle(isQuickGame);
	}

	public static void onGoal(bool isQuickGame, int count){
		StatisticsSystem.onGoal(isQuickGame,count);
	}

	public static void onSkillUpgrade(SkillType type){
		AchievementsSystem.onSkillUpgrade(type);
	}

}
