/*
 * Grants achievements by checking running totals against fixed thresholds after game events. Each
 * on... handler reads a total from GameData.statistics or UserCenter and, for every threshold
 * already reached, calls obtainAchievement. That method uses the AchievementsType value as an
 * index into both achievementsContents and GameData.achivements. Because it returns early for
 * flags already set, a handler can run again and again, and tiers already held are skipped. The
 * handlers only read the counters and never change them, so a counter must already include the new
 * event before its handler is called.
 */
using UnityEngine;

public class AchievementsSystem
	{
		static bool isPassCar = false;
		static bool isCollideSide = false;
		static bool isCollideRoadBlock = false;
		static bool isInHide = false;
		static float topSpeedTimeCount = 0;
		static int oneGameGoldCount = 0;

		/// <summary>
		/// Entries are found by position through (int)type in obtainAchievement. Position, not
		/// name, ties each entry to an achievement type and to its flag in GameData.achivements, so
		/// reordering entries changes the name and bonus a type shows. Constructor arguments are
		/// name, bonus, then description.
		/// </summary>
		public static AchievementsContent[] achievementsContents = new AchievementsContent[]
		{
			new AchievementsContent("Rookie",50,"Win 5 matches in \nquicktime mode."),
			new AchievementsContent("Skilled",500,"Win 50 matches in \nquicktime mode."),
			new AchievementsContent("Simply Spectacular",1000,"Win 100 matches in \nquicktime mode."),
			new AchievementsContent("Starlet",50,"Win 5 matches in \nchampionship mode."),
			new AchievementsContent("Never Say Die",100,"Win 10 matches in \nchampionship mode."),
			new AchievementsContent("A Stunning Feat",500,"Win 50 matches in \nchampionship mode."),
			new AchievementsContent("Legendary ",1000,"Win 100 matches in \nchampionship mode."),
			new AchievementsContent("1 Fanatical Bowl",100,"Win 1 Fanatical Bowl."),
			new AchievementsContent("5 Fanatical Bowls",300,"Win 5 Fanatical Bowls."),
			new AchievementsContent("10 Fanatical Bowls",500,"Win 10 Fanatical Bowls."),
			new AchievementsContent("50 Fanatical Bowls",1000,"Win 50 Fanatical Bowls."),
			new AchievementsContent("Mad Skills",1000,"Max out all the skills."),
			new AchievementsContent("Economical",100,"Get 10000 coins."),
			new AchievementsContent("Strive",300,"Get 50000 coins."),
			new AchievementsContent("Arduous task",500,"Get 100000 coins."),

			new AchievementsContent("Proud Millionaire",1000,"Get 1000000 coins."),
			new AchievementsContent("Easy Does It",50,"Get 1000 fans."),
			new AchievementsContent("Stunner",100,"Get 10000 fans."),
			new AchievementsContent("So fascinated",300,"Get 100000 fans."),
			new AchievementsContent("Respect",100,"Popularity reaches \nLevel 10."),
			new AchievementsContent("Incredible",300,"Popularity reaches \nLevel 20."),
			new AchievementsContent("A Throne of Glory",500,"Popularity reaches \nLevel 50."),
			new AchievementsContent("Done and done",100,"Run for over 10000 \nyards."),
			new AchievementsContent("Can not stop",500,"Run for over 1000000 \nyards."),
			new AchievementsContent("Skill Collector A",50,"Perform 100 jukes."),
			new AchievementsContent("Skill Collector B",100,"Perform 500 jukes."),
			new AchievementsContent("Skill Collector C",50,"Perform 100 spins."),
			new AchievementsContent("Skill Collector D",100,"Perform 500 spins."),
			new AchievementsContent("Skill Collector E",50,"Perform 100 pass."),
			new AchievementsContent("Skill Collector F",100,"Perform 500 pass.")

		};

		/// <summary>
		/// Converts the type to an array index and exits at once if that achievement is already
		/// flagged. Without this check the log, GameData.obtainAchievement and the hint would all
		/// fire again for an achievement already held.
		/// </summary>
		public static void obtainAchievement(AchievementsType type)
		{
			int index = (int)type;
			if (GameData.achivements[index])
				return;
			
			if (GameController.isDebugLog)
				Debug.LogWarning ("------->>>>>>Obtain achievement:" + achievementsContents[index].name);

			GameData.obtainAchievement(index);
			AchievementsHint.onObtainAchievement(type);
		}

		/// <summary>
		/// isQuickFire chooses which win counter and which tier set are checked. The other mode's
		/// tiers are not touched. Example: with 50 quick-game wins, the 5 and 50 thresholds pass
		/// and 100 does not, so Achievement01 (if not yet held) and Achievement02 are granted in
		/// one call.
		/// </summary>
		public static void onWinGame(bool isQuickFire)
		{
			if(isQuickFire)
			{
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_QUICK_GAME]>=5)
				{
					obtainAchievement(AchievementsType.Achievement01);
				}
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_QUICK_GAME]>=50)
				{
					obtainAchievement(AchievementsType.Achievement02);
				}
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_QUICK_GAME]>=100)
				{
					obtainAchievement(AchievementsType.Achievement03);
				}
			}
			else
			{
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_CHAMPIONSHIPS]>=5)
				{
					obtainAchievement(AchievementsType.Achievement04);
				}
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_CHAMPIONSHIPS]>=10)
				{
					obtainAchievement(AchievementsType.Achievement05);
				}
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_CHAMPIONSHIPS]>=50)
				{
					obtainAchievement(AchievementsType.Achievement06);
				}
				if(GameData.statistics[(int)StatisticsType.WIN_COUNT_CHAMPIONSHIPS]>=100)
				{
					obtainAchievement(AchievementsType.Achievement07);
				}
			}
		}

		/// <summary>
		/// Checks four tiers of CHAMPION_COUNT. The first champion win is enough for Achievement08,
		/// and every later call only adds tiers not yet held.
		/// </summary>
		public static void onGetChampion()
		{
			if(GameData.statistics[(int)StatisticsType.CHAMPION_COUNT]>=1)
			{
				obtainAchievement(AchievementsType.Achievement08);
			}
			
			if(GameData.statistics[(int)StatisticsType.CHAMPION_COUNT]>=5)
			{
				obtainAchievement(AchievementsType.Achievement09);
			}
			
			if(GameData.statistics[(int)StatisticsType.CHAMPION_COUNT]>=10)
			{
				obtainAchievement(AchievementsType.Achievement10);
			}
			
			if(GameData.statistics[(int)StatisticsType.CHAMPION_COUNT]>=50)
			{
				obtainAchievement(AchievementsType.Achievement11);
			}
		}

		/// <summary>
		/// The count argument is not read. Tiers compare the stored TOTAL_COINS, so that total must
		/// already include the new coins. Example: a total of 120000 grants Achievement13 through
		/// Achievement15, but not the 1000000 tier.
		/// </summary>
		public static void onGetCoins(int count)
		{
			if(GameData.statistics[(int)StatisticsType.TOTAL_COINS]>=10000)
			{
				obtainAchievement(AchievementsType.Achievement13);
			}
			
			if(GameData.statistics[(int)StatisticsType.TOTAL_COINS]>=50000)
			{
				obtainAchievement(AchievementsType.Achievement14);
			}
			
			if(GameData.statistics[(int)StatisticsType.TOTAL_COINS]>=100000)
			{
				obtainAchievement(AchievementsType.Achievement15);
			}

			if(GameData.statistics[(int)StatisticsType.TOTAL_COINS]>=1000000)
			{
				obtainAchievement(AchievementsType.Achievement16);
			}
		}

		/// <summary>
		/// 达成获得粉丝数就达成
		/// </summary>
		public static void onGetFans()
		{
			// The fan total comes from UserCenter, not GameData.statistics, and getFans is called
			// again for each tier.
			if(UserCenter.getFans()>=1000)
			{
				obtainAchievement(AchievementsType.Achievement17);
			}

			if(UserCenter.getFans()>=10000)
			{
				obtainAchievement(AchievementsType.Achievement18);
			}
			
			if(UserCenter.getFans()>=100000)
			{
				obtainAchievement(AchievementsType.Achievement19);
			}
		}

		/// <summary>
		/// Level tiers are 10, 20 and 50. A jump from level 9 to level 21 grants both lower tiers
		/// in the same call.
		/// </summary>
		public static void onLevelUpdate()
		{
			if(UserCenter.getLevel()>=10)
			{
				obtainAchievement(AchievementsType.Achievement20);
			}
			
			if(UserCenter.getLevel()>=20)
			{
				obtainAchievement(AchievementsType.Achievement21);
			}
			
			if(UserCenter.getLevel()>=50)
			{
				obtainAchievement(AchievementsType.Achievement22);
			}
		}

		/// <summary>
		/// As in onGetCoins, the yard argument is ignored. Only the stored TOTAL_RUN_YARDS is
		/// compared.
		/// </summary>
		public static void onRunYardUpdate(int yard)
		{
			if(GameData.statistics[(int)StatisticsType.TOTAL_RUN_YARDS]>=10000)
			{
				obtainAchievement(AchievementsType.Achievement23);
			}

			if(GameData.statistics[(int)StatisticsType.TOTAL_RUN_YARDS]>=1000000)
			{
				obtainAchievement(AchievementsType.Achievement24);
			}
		}

		/// <summary>
		/// Reads the stored TOTAL_JUKE total, which must already include this juke.
		/// </summary>
		public static void onJuke()
		{
			if(GameData.statistics[(int)StatisticsType.TOTAL_JUKE]>=100)
			{
				obtainAchievement(AchievementsType.Achievement25);
			}
			
			if(GameData.statistics[(int)StatisticsType.TOTAL_JUKE]>=500)
			{
				obtainAchievement(AchievementsType.Achievement26);
			}
		}

		/// <summary>
		/// Reads the stored TOTAL_SPIN total, which must already include this spin.
		/// </summary>
		public static void onSpin()
		{
			if(GameData.statistics[(int)StatisticsType.TOTAL_SPIN]>=100)
			{
				obtainAchievement(AchievementsType.Achievement27);
			}
			
			if(GameData.statistics[(int)StatisticsType.TOTAL_SPIN]>=500)
			{
				obtainAchievement(AchievementsType.Achievement28);
			}
		}

		/// <summary>
		/// Reads the stored TOTAL_PASS total, which must already include this pass.
		/// </summary>
		public static void onPass()
		{
			if(GameData.statistics[(int)StatisticsType.TOTAL_PASS]>=100)
			{
				obtainAchievement(AchievementsType.Achievement29);
			}
			
			if(GameData.statistics[(int)StatisticsType.TOTAL_PASS]>=500)
			{
				obtainAchievement(AchievementsType.Achievement30);
			}
		}

		/// <summary>
		/// The type argument is ignored, so every upgrade checks all skills again. The loop casts 0
		/// through 5 to SkillType and returns at the first skill below LEVEL_5. Achievement12 is
		/// granted only when all six report LEVEL_5.
		/// </summary>
		public static void onSkillUpgrade(SkillType type)
		{
			for(int i=0;i<6;i++)
			{
				if(UserCenter.getSkillUpgradeLevel((SkillType)i) != UpgradeLevel.LEVEL_5)
					return;
			}
			obtainAchievement(AchievementsType.Achievement12);
		}

		/// <summary>
		/// Display data for one achievement: the name shown to the player, the description text
		/// (which may contain line breaks), and the bonus value.
		/// </summary>
		public struct AchievementsContent
		{
			public string name;
			public string describe;
			public int bonus;

			/// <summary>
			/// Takes bonus before description, which differs from the field order. The table above
			/// relies on this argument order.
			/// </summary>
			public AchievementsContent(string _name,int _bonus,string _describe)
			{
				name = _name;
				describe = _describe;
				bonus = _bonus;
			}
	   }
}
