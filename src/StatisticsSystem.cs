/// <summary>
/// Counts game events in the GameData.statistics array. Most per-mode events use a pair of slots
/// chosen by isQuickGame: 0 to 6 for quick games and 7 to 13 for the other mode, in the order game
/// over, win, yards, juke, spin, goal, tackle. Slots 14 to 19 are totals: coins, run yards, jukes,
/// spins, passes and championships. Run and pass yards both add to the per-mode yard slot, but only
/// run yards also add to total slot 15.
/// </summary>
public class StatisticsSystem
{
	public static void onGameOver(bool isQuickGame)
	{
		if(isQuickGame)
		{
			GameData.statistics[0]++;
		}
		else 
		{
			GameData.statistics[7]++;
		}
	}
	
	public static void onWinGame(bool isQuickGame)
	{
		if(isQuickGame)
		{
			GameData.statistics[1]++;
		}
		else 
		{
			GameData.statistics[8]++;
		}
	}

	public static void onGetChampion()
	{
		GameData.statistics[19]++;
	}
	
	public static void onGetCoins(int count)
	{
		GameData.statistics[14] += count;
	}
	
	public static void onRunYardUpdate(bool isQuickGame,int yard)
	{
		GameData.statistics[15] += yard;
		if(isQuickGame)
		{
			GameData.statistics[2] += yard;
		}
		else 
		{
			GameData.statistics[9] += yard;
		}
	}
	
	public static void onPassYardUpdate(bool isQuickGame,int yard)
	{
		if(isQuickGame)
		{
			GameData.statistics[2] += yard;
		}
		else 
		{
			GameData.statistics[9] += yard;
		}
	}
	
	public static void onJuke(bool isQuickGame)
	{
		GameData.statistics[16]++;
		if(isQuickGame)
		{
			GameData.statistics[3]++;
		}
		else 
		{
			GameData.statistics[10]++;
		}
	}
	
	public static void onSpin(bool isQuickGame)
	{
		GameData.statistics[17]++;
		if(isQuickGame)
		{
			GameData.statistics[4]++;
		}
		else 
		{
			GameData.statistics[11]++;
		}
	}
	
	public static void onTackle(bool isQuickGame)
	{
		if(isQuickGame)
		{
			GameData.statistics[6]++;
		}
		else 
		{
			GameData.statistics[13]++;
		}
	}
	
	public static void onGoal(bool isQuickGame,int count)
	{
		if(isQuickGame)
		{
			GameData.statistics[5] += count;
		}
		else 
		{
			GameData.statistics[12] += count;
		}
	}
	
	public static void onPass()
	{
		GameData.statistics[18]++;
	}
}
