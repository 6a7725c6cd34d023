/*
 * Loads, holds and saves the game's persistent state as public static fields, backed by the
 * PreviewLabs PlayerPrefs store under the string keys declared here. Each field or array has a
 * read method that pulls its key with a default and a save method that writes it back; readAllData
 * and saveAllData call every pair in turn. Boolean state is stored as the integers 1 and 0. Keyed
 * arrays add an index suffix to the base name, and match slots add team and match indices. init
 * must run once before anything else, because it creates the MatchData objects that the match read
 * and save methods fill in.
 */
using UnityEngine;
using System.Collections.Generic;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Static store for all persisted game state. Each field has a read/save pair keyed by the
/// constants below. Values live in PlayerPrefs until Flush is called, through saveData,
/// saveAllData or clearAllData.
/// </summary>
public class GameData
{
	public const string VERSION_NAME = "version";
	public const int CURRENT_VERSION = 1;
	
	public const int PLAYER_COUNT = 6;
	
	public const string COINS_NAME = "coins";
	public const int COINS_DEFAULT_VALUE = 0;

	public const string FANS_NAME = "fans";
	public const int FANS_DEFAULT_VALUE = 0;
	
	public const string STATISTICS_NAME = "statistics_";
	public const int STATISTICS_DEFAULT_VALUE = 0;
	public const int STATISTICS_TYPE_COUNT = 20;
	
	public const string ACHIVEMENT_NAME = "achivments_";
	public const int ACHIVEMENT_DEFAULT_VALUE = 0;
	public const int ACHIVEMENT_TYPE_COUNT = 30;

	public const string USER_TEAM_NAME = "user_team";
	public const int USER_TEAM_DEFAULT_VALUE = 0;
	
	public const string CHAMPIONSHIPS_SEASON_NAME = "championships_season";
	public const int CHAMPIONSHIPS_SEASON_DEFAULT_VALUE = 1;
	
	public const string HAS_START_CHAMPIONSHIPS_NAME = "has_start_championships";
	public const int HAS_START_CHAMPIONSHIPS_DEFAULT_VALUE = 0;
	
	public const string IS_FIRST_RUN_NAME = "is_first_run";
	public const int IS_FIRST_RUN_DEFAULT_VALUE = 1;

	public const string IS_FIRST_JUKE_NAME = "is_first_juke";
	public const int IS_FIRST_JUKE_DEFAULT_VALUE = 1;

	public const string IS_FIRST_PASS_NAME = "is_first_pass";
	public const int IS_FIRST_PASS_DEFAULT_VALUE = 1;

	public const string IS_FIRST_KICK_NAME = "is_first_kick";
	public const int IS_FIRST_KICK_DEFUALT_VALUE = 1;
	public const string IS_MULT_FAN_EQUIPED_NAME = "is_mult_fan_equiped";
	public const int IS_MULT_FAN_EQUIPED_DEFAULT_VALUE = 0;
	
	public const string IS_SLOW_MOTION_EQUIPED_NAME = "is_slow_motion_equiped";
	public const int IS_SLOW_MOTION_EQUIPED_DEFAULT_VALUE = 0;
	
	public const string MATCH_OPPOENT_NAME = "match_opponent";
	public const int MATCH_OPPOENT_DEFAULT_VALUE = 0;
	
	public const string MATCH_RESULT_NAME = "match_result";
	public const int MATCH_RESULT_DEFAULT_VALUE = -1;
	
	public const string MATCH_HORIZONTAL_POS_Name = "match_horizontal_pos";
	public const int MATCH_HORIZONTAL_POS_DEFAULT_VALUE = 0;
	
	public const string MATCH_VERTICAL_POS_Name = "match_vertical_pos";
	public const int MATCH_VERTICAL_POS_DEFAULT_VALUE = 0;
	
	public const string MATCH_PAIR_POS_Name = "match_pair_pos";
	public const int MATCH_PAIR_POS_DEFAULT_VALUE = 0;
	
	public const string MATCH_MY_SCORE_Name = "match_my_score";
	public const int MATCH_MY_SCORE_DEFAULT_VALUE = 0;
	
	public const string MATCH_OPPOENT_SCORE_Name = "match_opponent_score";
	public const int MATCH_OPPONENT_SCORE_DEFAULT_VALUE = 0;
	
	public const string TEAM_CURRENT_MATCH_NAME = "team_current_match_";
	public const int TEAM_CURRENT_MATCH_DEFAULT_VALUE = 0;

	public const string TEAM_GROUP_TYPE_NAME = "team_group_type_";
	public const int TEAM_GROUP_TYPE_DEFAULT_VALUE = 0;
	
	public const string TEAM_GROUP_RANK_NAME = "team_group_rank_";
	public const int TEAM_GROUP_RANK_DEFAULT_VALUE = 0;
	
	public const string COMPLETED_MATCH_COUNT_NAME = "completed_match_count";
	public const int COMPLETED_MATCH_COUNT_DEFAULT_VALUE = 0;
	
	public const string ITEM_COUNT_NAME = "item_count_";
	public const int ITEM_COUNT_DEFAULT_VALUE = 2;
	
	public const string UPGRADE_LEVEL_NAME = "upgrade_level_";
	public const int UPGRADE_LEVEL_DEFAULT_VALUE = 0;
	
	public const string MUSIC_ON_NAME = "music_on";
	public const int MUSIC_ON_DEFAULT_VALUE = 1;
	
	public const string SOUND_EFFECT_ON_NAME = "sound_effect_on";
	public const int SOUND_EFFECT_ON_DEFAULT_VALUE = 1;
	
	public const string IN_TUTORIAL_NAME = "in_tutorial";
	public const int IN_TUTORIAL_DEFAULT_VALUE = 1;
	
	public const string HAS_START_PLAY_NAME = "has_start_play";
	public const int HAS_START_PLAY_DEFAULT_VALUE = 0;
	
	public const string HAS_SELECT_TEAM_NAME = "has_select_team";
	public const int HAS_SELECT_TEAM_DEFAULT_VALUE = 0;
	
	public const int MAX_SAVED_MATCH = 50;
	public const string STAT_MATHC_USER_TEAM_NAME = "stat_match_user_team_";
	public const int STAT_MATHC_USER_TEAM_DEFAULT_VALUE = 0;
	
	public const string STAT_MATCH_OPPONENT_NAME = "stat_match_opponent_";
	public const int STAT_MATCH_OPPONENT_DEFAULT_VALUE = -1;
	
	public const string STAT_MATCH_RESULT_NAME = "stat_match_result_";
	public const string STAT_MATCH_RESULT_DEFAULT_VALUE = "";
	
	public const string STAT_MATCH_SEASON_NAME = "stat_match_season_";
	public const int STAT_MATCH_SEASON_DEFAULT_VALUE = 0;
	
	public const string HAS_SAVED_PROGRESS_NAME = "has_saved_progress";
	public const int HAS_SAVED_PROGRESS_DEFAULT_VALUE = 0;
	
	public const string IS_GUESS_COIN_QUIT_NAME = "is_guess_coin_quit";
	public const int IS_GUESS_COIN_QUIT_DEFAULT_VALUE = 0;
	
	public const string GUESS_COIN_RESULT_NAME = "guess_coin_result";
	public const int GUESS_COIN_RESULT_DEFAULT_VALUE = 0;
	
	public const string IS_OPPONENT_SELECT_OFFENSIVE_NAME = "is_opponent_select_offensive";
	public const int IS_OPPONENT_SELECT_OFFENSIVE_DEFAULT_VALUE = 0;
	
	public const string CURRENT_TIME_NAME = "current_time";
	public const int CURRENT_TIME_DEFAULT_VALUE = 0;
	
	public const string USER_SCORE_NAME = "user_score";
	public const int USER_SCORE_DEFAULT_VALUE = 0;
	
	public const string OPPONENT_SCORE_NAME = "opponent_score";
	public const int OPPONENT_SCORE_DEFAULT_VALUE = 0;
	
	public const string IS_USER_OFFENSIVE_NAME = "is_user_offensive";
	public const int IS_USER_OFFENSIVE_DEFAULT_VALUE = 0;
	
	public const string DOWN_COUNT_NAME = "down_count";
	public const int DOWN_COUNT_DEFAULT_VALUE = 0;
	
	public const string SCRIMMAGE_LINE_NAME = "scrimmage_line";
	public const int SCRIMMAGE_LINE_DEFAULT_VALUE = 0;
	
	public const string TARGET_LINE_NAME = "targe_line";
	public const int TARGET_LINE_DEFAULT_VALUE = 0;
	
	public const string CURRENT_GAME_STEP_NAME = "current_game_step";
	public const int CURRENT_GAME_STEP_DEFAULT_VALUE = 1;
	
	public const string USER_RUN_YARDS_NAME = "user_run_yards";
	public const int USER_RUN_YARDS_DEFAULT_VALUE = 0;
	
	public const string USER_PASS_YARDS_NAME = "user_pass_yards";
	public const int USER_PASS_YARDS_DEFAULT_VALUE = 0;
	
	public const string USER_1ST_COUNT_NAME = "user_1st_count";
	public const int USER_1ST_COUNT_DEFAULT_VALUE = 0;
	
	public const string USER_PERFECT_COUNT_NAME = "user_perfect_count";
	public const int USER_PERFECT_COUNT_DEFAULT_VALUE = 0;
	
	public const string OPPONENT_RUN_YARDS_NAME = "opponent_run_yards";
	public const int OPPONENT_RUN_YARDS_DEFAULT_VALUE = 0;
	
	public const string OPPONENT_PASS_YARDS_NAME = "opponent_pass_yards";
	public const int OPPONENT_PASS_YARDS_DEFAULT_VALUE = 0;
	
	public const string OPPONENT_1ST_COUNT_NAME = "opponent_1st_count";
	public const int OPPONENT_1ST_COUNT_DEFAULT_VALUE = 0;
	
	public const string OPPONENT_PERFECT_COUNT_NAME = "opponent_perfect_count";
	public const int OPPONENT_PERFECT_COUNT_DEFAULT_VALUE = 0;

	public static int version;
	public static int coins = 0;
	public static int fans;
	/// <summary>
	/// One int per statistic type, persisted under keys such as "statistics_0" up to
	/// "statistics_19" by readStatistics and saveStatistics.
	/// </summary>
	public static int[] statistics = new int[STATISTICS_TYPE_COUNT];
	public static bool[] achivements = new bool[ACHIVEMENT_TYPE_COUNT];

	public static TeamName userTeam;
	public static int championshipsSeason = 1;
	public static bool hasStartChampionships = false;
	public static bool isFirstRun = true;
	public static bool isFirstJuke = true;
	public static bool isFirstPass = true;
	public static bool isFirstKick = true;
	public static bool isMultFanEquiped = false;
	public static bool isSlowMotionEquiped = false;

	/// <summary>
	/// Rows are the 16 team indices and columns are up to 6 match slots per team; the entries stay
	/// null until init allocates them.
	/// </summary>
	public static MatchData[,] teamsMatchesData = new MatchData[16, 6];
	/// <summary>
	/// Per-team index of the current match slot; readTeamsMatchesData and saveTeamsMatchesData use
	/// it to decide how many columns of teamsMatchesData to read or write.
	/// </summary>
	public static int[] teamCurrentMatchIndexList = new int[16];
	public static GroupType[] teamGroupTypeList = new GroupType[16];
	public static int[] teamGroupRankList = new int[16];
	public static int completedMatchCount = 0;

	/// <summary>
	/// Two item counters; on a fresh store each reads as ITEM_COUNT_DEFAULT_VALUE, which is 2.
	/// </summary>
	public static int[] itemCountList = new int[2];
	public static UpgradeLevel[] skillLevelList = new UpgradeLevel[6];

	public static bool isMusicOn = true;
	public static bool isSoundEffectOn = true;
	public static bool isInTutorial = false;
	public static bool hasStartPlay = false;
	public static bool hasSelectTeam = false;

	/// <summary>
	/// These four lists are parallel, so position i in each describes the same saved match;
	/// saveStatMatchDatas loops over matchOpponentList.Count and indexes the other three, so all
	/// four must stay the same length.
	/// </summary>
	public static List<int> matchUserTeamList = new List<int>();
	public static List<int> matchOpponentList = new List<int>();
	public static List<string> matchResultList = new List<string>();
	public static List<int> matchSeasonList = new List<int>();
	
	public static bool hasSavedProgress = false;
	public static bool isGuessCoinQuit = false;
	public static bool guessCoinResult = false;
	public static bool isOpponentSelectOffensive = false;
	public static int currentTime = 0;
	public static int userScore = 0;
	public static int opponentScore = 0;
	public static bool isUserOffensive = false;
	public static int downCount = 0;
	public static int scrimmageLine = 0;
	public static int targetLine = 0;
	public static int currentGameStep = 1;
	public static int userRunYards = 0;
	public static int userPassYards = 0;
	public static int user1stCount = 0;
	public static int userPerfectCount = 0;
	public static int opponentRunYards = 0;
	public static int opponentPassYards = 0;
	public static int opponent1stCount = 0;
	public static int opponentPerfectCount = 0;

	/// <summary>
	/// Runs its body only on the first call, guarded by isInit; later calls return without
	/// re-reading the store.
	/// </summary>
	public static void init ()
	{
		if (isInit)
			return;
		isInit = true;
		
		// The MatchData objects must exist before readAllData, because readTeamsMatchesData sets
		// fields on them and does not create them.
		for (int i = 0; i < 16; i++) {
			for (int j = 0; j < 6; j++) {
				teamsMatchesData [i, j] = new MatchData ();
			}
		}
		
		readAllData ();
	}

	/// <summary>
	/// Order matters here: readTeamCurrentMatch must run before readTeamsMatchesData, which uses
	/// the per-team match indices to decide how many slots to load. readStatMatchDatas appends to
	/// its lists, so calling this again without clearing them adds duplicate records.
	/// </summary>
	public static void readAllData ()
	{
		readCoins ();
		readFans ();
		readUserTeam ();
		readChampionshipsSeason ();
		readHasStartChampionships ();
		readTeamCurrentMatch ();
		readTeamGroupType ();
		readTeamGroupRank ();
		readCompletedMatchCount ();
		readTeamsMatchesData ();
		readMusicOn ();
		readSoundEffectOn ();
		readInTutorial ();
		readHasStartPlay ();
		readHasSelectTeam ();
		readItemsCount ();
		readUpgradeLevels ();
		readStatMatchDatas ();
		readAchivements ();
		readStatistics ();
		readProgress ();
		readIsFirstRun ();
		readIsFirstJuke();
		readIsFirstPass();
		readIsFirstKick ();
		readIsMultFanEquiped ();
		readIsSlowMotionEquiped ();
	}

	/// <summary>
	/// Only flushes values already passed to PlayerPrefs. Call the matching save methods first.
	/// </summary>
	public static void saveData ()
	{
		PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// Wipes the whole store and reloads every field from defaults, but keeps the chosen team and
	/// marks the player as past team selection, out of the tutorial and started. It then writes
	/// those four values and flushes.
	/// </summary>
	public static void clearAllData ()
	{
		// The team is copied first because DeleteAll followed by readAllData would set userTeam
		// back to USER_TEAM_DEFAULT_VALUE.
		TeamName team = userTeam;
		PlayerPrefs.DeleteAll ();
		// The match history lists are emptied before readAllData because readStatMatchDatas only
		// appends; without this the old in-memory records would stay.
		matchUserTeamList.Clear ();
		matchOpponentList.Clear ();
		matchResultList.Clear ();
		matchSeasonList.Clear ();
		readAllData ();
		
		// These override the defaults just loaded, which would otherwise give hasSelectTeam false,
		// isInTutorial true and hasStartPlay false.
		hasSelectTeam = true;
		isInTutorial = false;
		hasStartPlay = true;
		userTeam = team;
		
		saveHasSelectTeam ();
		saveUserTeam ();
		saveInTutorial ();
		saveHasStartPlay ();
		
		PlayerPrefs.Flush ();
	}

	/// <summary>
	/// Writes every field back through its save method and then flushes once, so nothing is
	/// persisted until the final Flush.
	/// </summary>
	public static void saveAllData ()
	{
		saveCoins ();
		saveFans ();
		saveUserTeam ();
		saveChampionshipsSeason ();
		saveHasStartChampionships ();
		saveTeamCurrentMatch ();
		saveTeamGroupType ();
		saveTeamGroupRank ();
		saveCompletedMatchCount ();
		saveTeamsMatchesData ();
		saveMusicOn ();
		saveSoundEffectOn ();
		saveInTutorial ();
		saveHasStartPlay ();
		saveHasSelectTeam ();
		saveItemsCount ();
		saveUpgradeLevels ();
		saveStatMatchDatas ();
		saveAchivements ();
		saveStatistics ();
		saveProgress ();
		saveIsFirstRun ();
		saveIsFirstJuke();
		saveIsFirstPass();
		saveIsFirstKick ();
		saveIsMultFanEquiped ();
		saveIsSlowMotionEquiped ();
		PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// Resets match slots and current match indices in memory only; it writes nothing to
	/// PlayerPrefs, and group types, group ranks and hasStartChampionships stay as they were. A
	/// save call is needed to persist the reset.
	/// </summary>
	public static void clearChampionshipsData ()
	{
		for (int i = 0; i < 16; i++) {
			for (int j = 0; j < 6; j++) {
				teamsMatchesData [i, j].reset ();
			}
		}
		
		for (int i = 0; i < teamCurrentMatchIndexList.Length; i++) {
			teamCurrentMatchIndexList [i] = 0;
		}
		completedMatchCount = 0;
	}

	private static bool isInit;
	
	/// <summary>
	/// Coins and fans are read and written through GameController rather than directly through
	/// PlayerPrefs in this class.
	/// </summary>
	public static void readCoins ()
	{
		coins = GameController.readCoins();
	}
	
	public static void saveCoins ()
	{
		GameController.saveCoins(coins);
	}

	public static void readFans ()
	{
		fans = GameController.readFans ();
	}

	public static void saveFans ()
	{
		GameController.saveFans (fans);
	}
	
	public static void readUserTeam ()
	{
		// The stored int is cast straight to TeamName, so the default 0 maps to whichever team has
		// value 0.
		userTeam = (TeamName)PlayerPrefs.GetInt (GameData.USER_TEAM_NAME, GameData.USER_TEAM_DEFAULT_VALUE);
	}

	public static void saveUserTeam ()
	{
		PlayerPrefs.SetInt (GameData.USER_TEAM_NAME, (int)userTeam);
	}
	
	public static void readChampionshipsSeason ()
	{
		championshipsSeason = PlayerPrefs.GetInt (CHAMPIONSHIPS_SEASON_NAME, CHAMPIONSHIPS_SEASON_DEFAULT_VALUE);
	}

	public static void saveChampionshipsSeason ()
	{
		PlayerPrefs.SetInt (CHAMPIONSHIPS_SEASON_NAME, championshipsSeason);
	}
	
	public static void readHasStartChampionships ()
	{
		// Only a stored value of exactly 1 reads as true, so any other integer under this key
		// becomes false.
		hasStartChampionships = PlayerPrefs.GetInt (HAS_START_CHAMPIONSHIPS_NAME, HAS_START_CHAMPIONSHIPS_DEFAULT_VALUE) == 1;
	}
	
	public static void saveHasStartChampionships ()
	{
		PlayerPrefs.SetInt (HAS_START_CHAMPIONSHIPS_NAME, hasStartChampionships ? 1 : 0);
	}
	
	/// <summary>
	/// Keys are the base name plus the team index, from "team_current_match_0" to
	/// "team_current_match_15".
	/// </summary>
	public static void readTeamCurrentMatch ()
	{
		for (int i = 0; i < 16; i++) {
			teamCurrentMatchIndexList [i] = PlayerPrefs.GetInt (TEAM_CURRENT_MATCH_NAME + i, TEAM_CURRENT_MATCH_DEFAULT_VALUE);
		}
	}

	public static void saveTeamCurrentMatch ()
	{
		for (int i = 0; i < 16; i++) {
			PlayerPrefs.SetInt (TEAM_CURRENT_MATCH_NAME + i, teamCurrentMatchIndexList [i]);
		}
	}
	
	public static void readTeamGroupType ()
	{
		for (int i = 0; i < 16; i++) {
			teamGroupTypeList [i] = (GroupType)PlayerPrefs.GetInt (TEAM_GROUP_TYPE_NAME + i, TEAM_GROUP_TYPE_DEFAULT_VALUE);
		}
	}

	public static void saveTeamGroupType ()
	{
		for (int i = 0; i < 16; i++) {
			PlayerPrefs.SetInt (TEAM_GROUP_TYPE_NAME + i, (int)teamGroupTypeList [i]);
		}
	}
	
	public static void readTeamGroupRank ()
	{
		for (int i = 0; i < 16; i++) {
			teamGroupRankList [i] = PlayerPrefs.GetInt (TEAM_GROUP_RANK_NAME + i, TEAM_GROUP_RANK_DEFAULT_VALUE);
		}
	}
	
	public static void saveTeamGroupRank ()
	{
		for (int i = 0; i < 16; i++) {
			PlayerPrefs.SetInt (TEAM_GROUP_RANK_NAME + i, teamGroupRankList [i]);
		}
	}
	
	public static void readCompletedMatchCount ()
	{
		completedMatchCount = PlayerPrefs.GetInt (COMPLETED_MATCH_COUNT_NAME, COMPLETED_MATCH_COUNT_DEFAULT_VALUE);
	}

	public static void saveCompletedMatchCount ()
	{
		PlayerPrefs.SetInt (COMPLETED_MATCH_COUNT_NAME, completedMatchCount);
	}
	
	/// <summary>
	/// Requires teamCurrentMatchIndexList to be loaded already and the MatchData objects to exist.
	/// Opponents are read for slots 0 through max(index, 2), so the first three opponents always
	/// load. Results and scores are read only for slots 0 through index. Slot keys look like
	/// "match_opponent_3_1" for team 3, slot 1.
	/// </summary>
	public static void readTeamsMatchesData ()
	{
		for (int i = 0; i < 16; i++) {
			int index = teamCurrentMatchIndexList [i];
			// Raises the index to at least 2. For example, index 0 still reads opponents for slots
			// 0, 1 and 2, while index 4 reads opponents for slots 0 to 4.
			index = index <= 2 ? 2 : index;
			for (int j = 0; j <= index; j++) {
				teamsMatchesData [i, j].opponent = (TeamName)PlayerPrefs.GetInt (MATCH_OPPOENT_NAME + "_" + i + "_" + j, MATCH_OPPOENT_DEFAULT_VALUE);
			}

			// This loop uses the raw index rather than the raised one, so with index 0 only slot 0
			// gets a result and score.
			for (int j = 0; j <= teamCurrentMatchIndexList [i]; j++) {
				teamsMatchesData [i, j].matchResult = (MatchReulstType)PlayerPrefs.GetInt (MATCH_RESULT_NAME + "_" + i + "_" + j, MATCH_RESULT_DEFAULT_VALUE);
				// Position types are stored only for slots 3 and up; slots 0 to 2 never read or
				// write them. With index 4, positions load for slots 3 and 4.
				if (j >= 3) {
					teamsMatchesData [i, j].horizontalType = (HorizontalPositionType)PlayerPrefs.GetInt (MATCH_HORIZONTAL_POS_Name + "_" + i + "_" + j, MATCH_HORIZONTAL_POS_DEFAULT_VALUE);
					teamsMatchesData [i, j].verticalType = (VerticalPositionType)PlayerPrefs.GetInt (MATCH_VERTICAL_POS_Name + "_" + i + "_" + j, MATCH_VERTICAL_POS_DEFAULT_VALUE);
					teamsMatchesData [i, j].pairPositionType = (PairPositionType)PlayerPrefs.GetInt (MATCH_PAIR_POS_Name + "_" + i + "_" + j, MATCH_PAIR_POS_DEFAULT_VALUE);
				}
				int myScore = PlayerPrefs.GetInt (MATCH_MY_SCORE_Name + "_" + i + "_" + j, MATCH_MY_SCORE_DEFAULT_VALUE);
				int opponentScore = PlayerPrefs.GetInt (MATCH_OPPOENT_SCORE_Name + "_" + i + "_" + j, MATCH_OPPONENT_SCORE_DEFAULT_VALUE);
				// Scores are stored as two separate ints and passed back to MatchData through
				// setScore.
				teamsMatchesData [i, j].setScore (myScore, opponentScore);
			}
		}
	}

	/// <summary>
	/// Mirrors readTeamsMatchesData slot for slot. Opponents are written for slots 0 through
	/// max(index, 2), and results, positions and scores for slots 0 through index, so a reader with
	/// the same indices finds every key it expects.
	/// </summary>
	public static void saveTeamsMatchesData ()
	{
		// Writes the same key and value as saveHasStartChampionships, so saving match data alone
		// also persists that flag.
		PlayerPrefs.SetInt (HAS_START_CHAMPIONSHIPS_NAME, hasStartChampionships ? 1 : 0);
		for (int i = 0; i < 16; i++) {
			int index = teamCurrentMatchIndexList [i];
			index = index <= 2 ? 2 : index;
			for (int j = 0; j <= index; j++) {
				PlayerPrefs.SetInt (MATCH_OPPOENT_NAME + "_" + i + "_" + j, (int)teamsMatchesData [i, j].opponent);
			}
			
			for (int j = 0; j <= teamCurrentMatchIndexList [i]; j++) {
				PlayerPrefs.SetInt (MATCH_RESULT_NAME + "_" + i + "_" + j, (int)teamsMatchesData [i, j].matchResult);
				if (j >= 3) {
					PlayerPrefs.SetInt (MATCH_HORIZONTAL_POS_Name + "_" + i + "_" + j, (int)teamsMatchesData [i, j].horizontalType);
					PlayerPrefs.SetInt (MATCH_VERTICAL_POS_Name + "_" + i + "_" + j, (int)teamsMatchesData [i, j].verticalType);
					PlayerPrefs.SetInt (MATCH_PAIR_POS_Name + "_" + i + "_" + j, (int)teamsMatchesData [i, j].pairPositionType);
				}
				// These literal prefixes are the same strings as MATCH_MY_SCORE_Name and
				// MATCH_OPPOENT_SCORE_Name, which keeps them in line with the keys
				// readTeamsMatchesData uses. The float score is rounded to the nearest int, so
				// 20.6 is stored as 21.
				PlayerPrefs.SetInt ("match_my_score" + "_" + i + "_" + j, Mathf.RoundToInt (teamsMatchesData [i, j].score.x));
				PlayerPrefs.SetInt ("match_opponent_score" + "_" + i + "_" + j, Mathf.RoundToInt (teamsMatchesData [i, j].score.y));
			}

		}
	}
	
	public static void readMusicOn ()
	{
		// The default is 1, so music reads as on when the key has never been written.
		isMusicOn = PlayerPrefs.GetInt (MUSIC_ON_NAME, MUSIC_ON_DEFAULT_VALUE) == 1;
	}
	
	public static void saveMusicOn ()
	{
		PlayerPrefs.SetInt (MUSIC_ON_NAME, isMusicOn ? 1 : 0);
	}

	public static void readSoundEffectOn ()
	{
		isSoundEffectOn = PlayerPrefs.GetInt (SOUND_EFFECT_ON_NAME, SOUND_EFFECT_ON_DEFAULT_VALUE) == 1;
	}
	
	public static void saveSoundEffectOn ()
	{
		PlayerPrefs.SetInt (SOUND_EFFECT_ON_NAME, isSoundEffectOn ? 1 : 0);
	}
	
	public static void readInTutorial ()
	{
		isInTutorial = PlayerPrefs.GetInt (IN_TUTORIAL_NAME, IN_TUTORIAL_DEFAULT_VALUE) == 1;
	}
	
	public static void saveInTutorial ()
	{
		PlayerPrefs.SetInt (IN_TUTORIAL_NAME, isInTutorial ? 1 : 0);
	}
	
	public static void readHasStartPlay ()
	{
		hasStartPlay = PlayerPrefs.GetInt (HAS_START_PLAY_NAME, HAS_START_PLAY_DEFAULT_VALUE) == 1;
	}
	
	public static void saveHasStartPlay ()
	{
		PlayerPrefs.SetInt (HAS_START_PLAY_NAME, hasStartPlay ? 1 : 0);
	}
	
	public static void readIsFirstRun ()
	{
		// IS_FIRST_RUN_DEFAULT_VALUE is 1, so on a fresh store this flag reads as true; the juke,
		// pass and kick flags below work the same way.
		isFirstRun = PlayerPrefs.GetInt (IS_FIRST_RUN_NAME, IS_FIRST_RUN_DEFAULT_VALUE) == 1;
	}
	
	public static void saveIsFirstRun ()
	{
		PlayerPrefs.SetInt (IS_FIRST_RUN_NAME, isFirstRun ? 1 : 0);
	}

	public static void readIsFirstJuke ()
	{
		isFirstJuke = PlayerPrefs.GetInt (IS_FIRST_JUKE_NAME, IS_FIRST_JUKE_DEFAULT_VALUE) == 1;
	}
	
	public static void saveIsFirstJuke ()
	{
		PlayerPrefs.SetInt (IS_FIRST_JUKE_NAME, isFirstJuke ? 1 : 0);
	}

	
	public static void readIsFirstPass ()
	{
		isFirstPass = PlayerPrefs.GetInt (IS_FIRST_PASS_NAME, IS_FIRST_PASS_DEFAULT_VALUE) == 1;
	}
	
	public static void saveIsFirstPass ()
	{
		PlayerPrefs.SetInt (IS_FIRST_PASS_NAME, isFirstPass ? 1 : 0);
	}
	
	public static void readIsFirstKick ()
	{
		isFirstKick = PlayerPrefs.GetInt (IS_FIRST_KICK_NAME, IS_FIRST_KICK_DEFUALT_VALUE) == 1;
	}
	
	public static void saveIsFirstKick ()
	{
		PlayerPrefs.SetInt (IS_FIRST_KICK_NAME, isFirstKick ? 1 : 0);
	}
	
	public static void readIsMultFanEquiped ()
	{
		isMultFanEquiped = PlayerPrefs.GetInt (IS_MULT_FAN_EQUIPED_NAME, IS_MULT_FAN_EQUIPED_DEFAULT_VALUE) == 1;
	}
	
	public static void saveIsMultFanEquiped ()
	{
		PlayerPrefs.SetInt (IS_MULT_FAN_EQUIPED_NAME, isMultFanEquiped ? 1 : 0);
	}
	
	public static void readIsSlowMotionEquiped ()
	{
		isSlowMotionEquiped = PlayerPrefs.GetInt (IS_SLOW_MOTION_EQUIPED_NAME, IS_SLOW_MOTION_EQUIPED_DEFAULT_VALUE) == 1;
	}
	
	public static void saveIsSlowMotionEquiped ()
	{
		PlayerPrefs.SetInt (IS_SLOW_MOTION_EQUIPED_NAME, isSlowMotionEquiped ? 1 : 0);
	}
	public static void readHasSelectTeam ()
	{
		hasSelectTeam = PlayerPrefs.GetInt (HAS_SELECT_TEAM_NAME, HAS_SELECT_TEAM_DEFAULT_VALUE) == 1;
	}
	
	public static void saveHasSelectTeam ()
	{
		PlayerPrefs.SetInt (HAS_SELECT_TEAM_NAME, hasSelectTeam ? 1 : 0);
	}
	
	public static void readItemsCount ()
	{
		// The loop bound of 2 matches the length of itemCountList; keys are "item_count_0" and
		// "item_count_1".
		for (int i = 0; i < 2; i++) {
			itemCountList [i] = PlayerPrefs.GetInt (ITEM_COUNT_NAME + i, ITEM_COUNT_DEFAULT_VALUE);
		}
	}
	
	public static void saveItemsCount ()
	{
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetInt (ITEM_COUNT_NAME + i, itemCountList [i]);
		}
	}
	
	public static void readUpgradeLevels ()
	{
		// The six upgrade levels are stored as ints and cast back to UpgradeLevel; an unset key
		// gives level value 0.
		for (int i = 0; i < 6; i++) {
			skillLevelList [i] = (UpgradeLevel)PlayerPrefs.GetInt (UPGRADE_LEVEL_NAME + i, UPGRADE_LEVEL_DEFAULT_VALUE);
		}
	}
	
	public static void saveUpgradeLevels ()
	{
		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetInt (UPGRADE_LEVEL_NAME + i, (int)skillLevelList [i]);
		}
	}

	/// <summary>
	/// Scans all MAX_SAVED_MATCH (50) slots and appends only those whose opponent is not -1. Since
	/// -1 is the opponent default, unwritten slots are skipped. Records are packed in scan order,
	/// so if slots 0 and 2 hold data, they become list entries 0 and 1.
	/// </summary>
	public static void readStatMatchDatas ()
	{
		for (int i = 0; i < MAX_SAVED_MATCH; i++) {
			int userTeem = PlayerPrefs.GetInt (STAT_MATHC_USER_TEAM_NAME + i, STAT_MATHC_USER_TEAM_DEFAULT_VALUE);
			int opponent = PlayerPrefs.GetInt (STAT_MATCH_OPPONENT_NAME + i, STAT_MATCH_OPPONENT_DEFAULT_VALUE);
			string result = PlayerPrefs.GetString (STAT_MATCH_RESULT_NAME + i, STAT_MATCH_RESULT_DEFAULT_VALUE);
			int season = PlayerPrefs.GetInt (STAT_MATCH_SEASON_NAME + i, STAT_MATCH_SEASON_DEFAULT_VALUE);
			// The opponent value alone decides whether a slot counts; the other three values are
			// read but dropped when it is -1.
			if (opponent != -1) {
				matchUserTeamList.Add (userTeem);
				matchOpponentList.Add (opponent);
				matchResultList.Add (result);
				matchSeasonList.Add (season);
			}
		}
	}
	
	/// <summary>
	/// Writes list entry i to slot i, so packed lists are rewritten from slot 0. Slots at or beyond
	/// the current count are left untouched.
	/// </summary>
	public static void saveStatMatchDatas ()
	{
		for (int i = 0; i < matchOpponentList.Count; i++) {
			PlayerPrefs.SetInt (STAT_MATHC_USER_TEAM_NAME + i, matchUserTeamList [i]);
			PlayerPrefs.SetInt (STAT_MATCH_OPPONENT_NAME + i, matchOpponentList [i]);
			PlayerPrefs.SetString (STAT_MATCH_RESULT_NAME + i, matchResultList [i]);
			PlayerPrefs.SetInt (STAT_MATCH_SEASON_NAME + i, matchSeasonList [i]);
		}
	}

	/// <summary>
	/// Returns the shared static array itself, so changes made by the caller change
	/// GameData.achivements directly.
	/// </summary>
	public static bool[] readAchivements ()
	{
		for (int i = 0; i < GameData.ACHIVEMENT_TYPE_COUNT; i++) {
			// Uses a literal 0 as the default instead of ACHIVEMENT_DEFAULT_VALUE, which has the
			// same value; unset achievements read as false.
			achivements [i] = PlayerPrefs.GetInt (ACHIVEMENT_NAME + i, 0) == 1 ? true : false;
		}
		return GameData.achivements;
	}
	
	/// <summary>
	/// Writes all thirty flags and returns true in every case.
	/// </summary>
	public static bool saveAchivements ()
	{
		for (int i = 0; i < GameData.ACHIVEMENT_TYPE_COUNT; i++) {
			PlayerPrefs.SetInt (ACHIVEMENT_NAME + i, GameData.achivements [i] ? 1 : 0);
		}
		return true;
	}
	
	/// <summary>
	/// Marks one achievement in memory and writes only its key; nothing is flushed, so saveData or
	/// another flush is still needed to persist it.
	/// </summary>
	public static void obtainAchievement (int index)
	{
		achivements [index] = true;
		saveAchivement (index);
	}
	
	/// <summary>
	/// Returns false without writing when the index is ACHIVEMENT_TYPE_COUNT (30) or more;
	/// otherwise it writes that one flag as 1 or 0 and returns true.
	/// </summary>
	public static bool saveAchivement (int index)
	{
		if (index < GameData.ACHIVEMENT_TYPE_COUNT) {
			PlayerPrefs.SetInt (ACHIVEMENT_NAME + index, GameData.achivements [index] ? 1 : 0);
			return true;
		} else {
			return false;
		}
	}

	public static void readStatistics ()
	{
		for (int i = 0; i < GameData.STATISTICS_TYPE_COUNT; i++) {
			// Unset statistics read as 0, which equals STATISTICS_DEFAULT_VALUE.
			statistics [i] = PlayerPrefs.GetInt (STATISTICS_NAME + i, 0);
		}
	}

	public static void saveStatistics ()
	{
		for (int i = 0; i < GameData.STATISTICS_TYPE_COUNT; i++) {
			PlayerPrefs.SetInt (STATISTICS_NAME + i, statistics [i]);
		}
	}
	
	/// <summary>
	/// The other progress fields are loaded only when the saved-progress flag is 1. When it is 0,
	/// they keep their current in-memory values rather than being reset to defaults.
	/// </summary>
	public static void readProgress ()
	{
		hasSavedProgress = PlayerPrefs.GetInt (HAS_SAVED_PROGRESS_NAME, 0) == 1;
		if (hasSavedProgress) {
			isGuessCoinQuit = PlayerPrefs.GetInt (IS_GUESS_COIN_QUIT_NAME, IS_GUESS_COIN_QUIT_DEFAULT_VALUE) == 1;
			guessCoinResult = PlayerPrefs.GetInt (GUESS_COIN_RESULT_NAME, GUESS_COIN_RESULT_DEFAULT_VALUE) == 1;
			isOpponentSelectOffensive = PlayerPrefs.GetInt (IS_OPPONENT_SELECT_OFFENSIVE_NAME, IS_OPPONENT_SELECT_OFFENSIVE_DEFAULT_VALUE) == 1;
			currentTime = PlayerPrefs.GetInt (CURRENT_TIME_NAME, CURRENT_TIME_DEFAULT_VALUE);
			userScore = PlayerPrefs.GetInt (USER_SCORE_NAME, USER_SCORE_DEFAULT_VALUE);
			opponentScore = PlayerPrefs.GetInt (OPPONENT_SCORE_NAME, OPPONENT_SCORE_DEFAULT_VALUE);
			isUserOffensive = PlayerPrefs.GetInt (IS_USER_OFFENSIVE_NAME, IS_USER_OFFENSIVE_DEFAULT_VALUE) == 1;
			downCount = PlayerPrefs.GetInt (DOWN_COUNT_NAME, DOWN_COUNT_DEFAULT_VALUE);
			scrimmageLine = PlayerPrefs.GetInt (SCRIMMAGE_LINE_NAME, SCRIMMAGE_LINE_DEFAULT_VALUE);
			targetLine = PlayerPrefs.GetInt (TARGET_LINE_NAME, TARGET_LINE_DEFAULT_VALUE);
			// CURRENT_GAME_STEP_DEFAULT_VALUE is 1, so a missing key gives step 1, unlike the
			// other progress counters, which default to 0.
			currentGameStep = PlayerPrefs.GetInt (CURRENT_GAME_STEP_NAME, CURRENT_GAME_STEP_DEFAULT_VALUE);
			userRunYards = PlayerPrefs.GetInt (USER_RUN_YARDS_NAME, USER_RUN_YARDS_DEFAULT_VALUE);
			userPassYards = PlayerPrefs.GetInt (USER_PASS_YARDS_NAME, USER_PASS_YARDS_DEFAULT_VALUE);
			user1stCount = PlayerPrefs.GetInt (USER_1ST_COUNT_NAME, USER_1ST_COUNT_DEFAULT_VALUE);
			userPerfectCount = PlayerPrefs.GetInt (USER_PERFECT_COUNT_NAME, USER_PERFECT_COUNT_DEFAULT_VALUE);
			opponentRunYards = PlayerPrefs.GetInt (OPPONENT_RUN_YARDS_NAME, OPPONENT_RUN_YARDS_DEFAULT_VALUE);
			opponentPassYards = PlayerPrefs.GetInt (OPPONENT_PASS_YARDS_NAME, OPPONENT_PASS_YARDS_DEFAULT_VALUE);
			opponent1stCount = PlayerPrefs.GetInt (OPPONENT_1ST_COUNT_NAME, OPPONENT_1ST_COUNT_DEFAULT_VALUE);
			opponentPerfectCount = PlayerPrefs.GetInt (OPPONENT_PERFECT_COUNT_NAME, OPPONENT_PERFECT_COUNT_DEFAULT_VALUE);
		}
	}

	/// <summary>
	/// The flag is always written, but the progress values are written only while it is true.
	/// Clearing the flag leaves the earlier values in the store, and readProgress then ignores
	/// them.
	/// </summary>
	public static void saveProgress ()
	{
		PlayerPrefs.SetInt (HAS_SAVED_PROGRESS_NAME, hasSavedProgress ? 1 : 0);
		if (hasSavedProgress) {
			PlayerPrefs.SetInt (IS_GUESS_COIN_QUIT_NAME, isGuessCoinQuit ? 1 : 0);
			PlayerPrefs.SetInt (GUESS_COIN_RESULT_NAME, guessCoinResult ? 1 : 0);
			PlayerPrefs.SetInt (IS_OPPONENT_SELECT_OFFENSIVE_NAME, isOpponentSelectOffensive ? 1 : 0);
			PlayerPrefs.SetInt (CURRENT_TIME_NAME, currentTime);
			PlayerPrefs.SetInt (USER_SCORE_NAME, userScore);
			PlayerPrefs.SetInt (OPPONENT_SCORE_NAME, opponentScore);
			PlayerPrefs.SetInt (IS_USER_OFFENSIVE_NAME, isUserOffensive ? 1 : 0);
			PlayerPrefs.SetInt (DOWN_COUNT_NAME, downCount);
			PlayerPrefs.SetInt (SCRIMMAGE_LINE_NAME, scrimmageLine);
			PlayerPrefs.SetInt (TARGET_LINE_NAME, targetLine);
			PlayerPrefs.SetInt (CURRENT_GAME_STEP_NAME, currentGameStep);
			PlayerPrefs.SetInt (USER_RUN_YARDS_NAME, userRunYards);
			PlayerPrefs.SetInt (USER_PASS_YARDS_NAME, userPassYards);
			PlayerPrefs.SetInt (USER_1ST_COUNT_NAME, user1stCount);
			PlayerPrefs.SetInt (USER_PERFECT_COUNT_NAME, userPerfectCount);
			PlayerPrefs.SetInt (OPPONENT_RUN_YARDS_NAME, opponentRunYards);
			PlayerPrefs.SetInt (OPPONENT_PASS_YARDS_NAME, opponentPassYards);
			PlayerPrefs.SetInt (OPPONENT_1ST_COUNT_NAME, opponent1stCount);
			PlayerPrefs.SetInt (OPPONENT_PERFECT_COUNT_NAME, opponentPerfectCount);
		}
	}
	

	/// <summary>
	/// The key string is the same text as the constant's name; it defaults to 1, so the rating
	/// prompt flag reads as true until saved as 0.
	/// </summary>
	public const string SHOULD_SHOW_RATING_NAME = "SHOULD_SHOW_RATING_NAME";
	public const int SHOULD_SHOW_RATING_VALUE = 1;
	
	
	/// <summary>
	/// Reads the stored flag directly each time rather than caching it in a static field.
	/// </summary>
	public static bool ReadShouldShowRating() {
		return PlayerPrefs.GetInt(SHOULD_SHOW_RATING_NAME,SHOULD_SHOW_RATING_VALUE) == 1;
	}
	
	/// <summary>
	/// Stores 1 when the argument is true and 0 otherwise; like the other save methods, it does not
	/// flush.
	/// </summary>
	public static void SaveShouldShowRating(bool isFirstTime) {
		if (isFirstTime) {
			PlayerPrefs.SetInt(SHOULD_SHOW_RATING_NAME,1);
			
		}else {
			
			PlayerPrefs.SetInt(SHOULD_SHOW_RATING_NAME,0);
			
		}
	}
}
