/*
 * Maps the shared GameData.completedMatchCount onto championship phases: three group matches, then
 * one match each in the 8-to-4 round, the 4-to-2 round and the final. The counter lives in
 * GameData, so all instances share it.
 */
using UnityEngine;

public class ChampionshipsSchedule {
	public const int maxMatchCount = 6;
	public const int maxGroupMatchCount = 3;

	public ChampionshipsSchedule(){
		
	}

	private void reset(){
		GameData.completedMatchCount = 0;
	}

	public void completeMatch(){
		GameData.completedMatchCount ++;
		if(GameController.isDebugLog)
			Debug.Log("completedMatchCount: " + GameData.completedMatchCount);
	}

	/// <summary>
	/// True when two matches are done, meaning the next match is the last group match.
	/// </summary>
	public bool isGroupToBeOver(){
		if(GameData.completedMatchCount == 2)
			return true;
		return false;
	}

	public bool isGroupOver(){
		if(GameData.completedMatchCount >= 3){
			return true;
		}
		return false;
	}

	public int getCompletedMatchCount(){
		return GameData.completedMatchCount;
	}

	/// <summary>
	/// Counts 0–2 give Group, 3 gives Knockout_8_in_4, 4 gives Knockout_4_in_2, and 5 or more gives
	/// SuperBowl.
	/// </summary>
	public ScheduleType getCurrentSchedule(){
		if(GameData.completedMatchCount < maxGroupMatchCount){
			return ScheduleType.Group;
		}else if(GameData.completedMatchCount == maxGroupMatchCount){
			return ScheduleType.Knockout_8_in_4;
		}else if(GameData.completedMatchCount == maxGroupMatchCount + 1){
			return ScheduleType.Knockout_4_in_2;
		}else{
			return ScheduleType.SuperBowl;
		}
	}

	public bool isChampionshipsOver(){
		return GameData.completedMatchCount >= maxMatchCount;
	}
}
