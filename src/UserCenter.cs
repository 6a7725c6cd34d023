/*
 * Reads and changes the player's team, fans, level and skill levels held in GameData. At match end
 * it turns the result and stats into fans and coins, adds them to GameData and records them on the
 * Stadium instance.
 */
using System;
using UnityEngine;


public class UserCenter
{
	public static TeamName getTeamName()
	{
		// With the debug switch on, the team is pinned to Team12 whatever GameData holds.
		if (GameController.debug_isOnlyOneMode)
		{
			return TeamName.Team12;
		}
		return GameData.userTeam;
	}

	public static void setTeamName(TeamName team)
	{
		GameData.userTeam = team;
	}

	public static int getFans()
	{
		return GameData.fans;
	}

	public static void setFans(int newFans)
	{
		GameData.fans = newFans;
	}

    public static void addFans(int count)
    {
        GameData.fans += count;
    }

	/// <summary>
	/// The two slopes meet at 2000 fans: 1000 fans gives 2.0, 2000 gives 4.0 on either branch, and
	/// 6000 gives 6000/2000+3 = 6.0.
	/// </summary>
	public static float getLevel()
	{
		if (GameData.fans <= 2000)
		{
			return GameData.fans / 500f;
		}
		else
		{
			return GameData.fans / 2000f + 3f;
		}
	}

	/// <summary>
	/// Rows follow SkillType, and columns follow the current UpgradeLevel from 0 to 4.
	/// </summary>
	public static int[,] skillUpgradeCoinsList = new int[,] 
	{
		{ 1000, 2500, 5000, 10000, 25000 },
		{ 1000, 2500, 5000, 10000, 25000 },
		{ 1000, 2500, 5000, 10000, 25000 },
		{ 1000, 2500, 5000, 10000, 25000 },
		{ 2500, 5000, 10000, 25000, 50000 },
		{ 2500, 5000, 10000, 25000, 50000 }
	};

	public const int UPGRADE_LEVEL_COUNT = 6;
	public const int SKILL_TYPE_COUNT = 6;

	public static UpgradeLevel getSkillUpgradeLevel(SkillType type)
	{
		return GameData.skillLevelList[(int)type];
	}

	public static UpgradeLevel upgradeSkill(SkillType type)
	{
		int typeIndex = (int)type;
		// The level stays at LEVEL_5 once reached, and this method takes no coins.
		if (GameData.skillLevelList[typeIndex] != UpgradeLevel.LEVEL_5)
		{
			++GameData.skillLevelList[typeIndex];
		}
		return GameData.skillLevelList[typeIndex];
	}

	public static bool isSkillFullUpgrade(SkillType type)
	{
		return GameData.skillLevelList[(int)type] == UpgradeLevel.LEVEL_5;
	}

	public static int getSkillUpgradeCoins(SkillType type)
	{
		int tindex = (int)type;
		UpgradeLevel level = GameData.skillLevelList[tindex];
		// SPEED at LEVEL_2 costs 5000*4 = 20000 and KICK at LEVEL_0 costs 2500*4 = 10000; a maxed
		// skill returns 0.
		if (level != UpgradeLevel.LEVEL_5)
		{
			return skillUpgradeCoinsList[tindex, (int)level] * 4;
		}
		return 0;
	}

	/// <param name="perfectCount">角色操作完美的动作数量</param>
	/// <returns>返回奖励的球迷数</returns>
	public static int onGameOver(MatchReulstType matchResult, int totalYards, int score,
	                       int firstDownCount, int perfectCount)
	{
		// Example: a win with 80 yards, a score of 14, 3 first downs and 5 perfect actions gives
		// coins 100+80+140+15+10 = 345 and fans 400+42+5 = 447. Fans double to 894 only when
		// MORE_FANS is both equipped and owned, and useItem is then called.
		int moreCoins = 0;
		int moreFans = 0;

		switch (matchResult)
		{
			case MatchReulstType.Win:
				{
					moreFans += 400;
					moreCoins += 100;
				}
				break;
			case MatchReulstType.Planish:
				{
					moreFans += 200;
				}
				break;
			case MatchReulstType.Lose:
				{
					moreFans += 100;
				}
				break;
		}

		moreCoins += totalYards * 1;
		moreCoins += score * 10;
		moreCoins += firstDownCount * 5;
		moreCoins += perfectCount * 2;

		moreFans += score * 3;
		moreFans += perfectCount * 1;
		
		//check if has 2x Fans
		if (GameItem.isItemEquiped(GameItem.Type.MORE_FANS) && GameItem.hasItem(GameItem.Type.MORE_FANS))
		{
			moreFans *= 2;
			GameItem.useItem(GameItem.Type.MORE_FANS);
		}

		GameData.fans += moreFans;
		GameData.coins += moreCoins;

		// The totals go to GameData, the Stadium fields get only this match's gains, and only the
		// fans are returned.
		Stadium.getInstance().addFans = moreFans;
		Stadium.getInstance().addCoins = moreCoins;

        return moreFans;
	}
}
