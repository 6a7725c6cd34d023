/*
 * Declares the enums and interfaces the game's other classes share. UI screens implement UIBase,
 * and the enums name states, messages, sounds, layers, teams, skills and upgrade levels. Several
 * enums also serve as array indices, so their member order and count matter beyond the names.
 * Enums that begin with a NULL or Null member at -1 still keep their first real member at 0.
 */
using UnityEngine;

public enum AchievementsType
{
    Achievement01,
	Achievement02,
	Achievement03,
	Achievement04,
	Achievement05,
	Achievement06,
	Achievement07,
	Achievement08,
	Achievement09,
	Achievement10,
	Achievement11,
	Achievement12,
	Achievement13,
	Achievement14,
	Achievement15,
	Achievement16,
	Achievement17,
	Achievement18,
	Achievement19,
	Achievement20,
	Achievement21,
	Achievement22,
	Achievement23,
	Achievement24,
	Achievement25,
	Achievement26,
	Achievement27,
	Achievement28,
	Achievement29,
	Achievement30,
}

public enum AttackDirection
{
    FORWARD,
    BACK,
}

/// <summary>
/// MENU is the track UIWelcome starts when the fake loading screen ends.
/// </summary>
public enum AudioName
{
	MENU,
	GAMEOVER,
	BUTTON_PRESS,
	MATCH_BACK,
	TRUMPET,
	BOOING,
	JUKE,
	DASH,
	TRIP,
	KICK,
	TOUCHDOWN,
	NUM_UP,
	SKILL_UP,
	WHISTLING,
	WHISTLING_2,
	TIPS,
}

/// <summary>
/// NULL is -1, so HALF_BLACK keeps 0; both welcome screen classes report NULL from
/// getBackgroundType.
/// </summary>
public enum BackgroundType
{
	NULL = -1,
	HALF_BLACK,
	STADIUM,
}

public enum BehaviourStateID
{
	NullStateID,
	IDLE,
	RUN,
	PASS,
	RECEIVE,
	RESIST,
	RESISTED,
	GET_RID_OF_RESIST,
	RUN_EMPTY,
	MAN_MARK,
	AREA_DEFENSE,
	DASH,
	TRIP,
}

public enum ButtonActivedType
{
	None,
	ChangeScale,
	ChangeColor,
	ChangeTexture,
	Animated,
	Extend,
}

public enum ButtonState
{
    Normal,
    Disable,
    Actived,
}

public enum CameraState
{
    NULL,
    FOLLOW_PLAYER,
    FOLLOW_BALL,
    FULL_VIEW,
    BALL_OUT_BOUNDRY_SMOOTH_STOP,
    PASS_USER_DEFENSIVE_FULLVIEW,
    LOOK_BALL,
}

public enum DashType
{
	MIDDLE,
	HOLD,
}

public enum EndCameraType
{
    TOUCH_DOWN_HAPPY1,
    TOUCH_DOWN_HAPPY2,
    TOUCH_DOWN_HAPPY3,
    TACKLE_RIGHT,
    TACKLE_LEFT,
    BALL_HOLDER_OUT_BOUNDRY,
}

/// <summary>
/// GameController.showFeatureView stores one of these in featureViewPos, which starts at MIDDLE.
/// </summary>
public enum FeatureViewPosType
{
	MIDDLE,
	LEFT,
	RIGHT,
	MIDDLE_LONG,
}

public enum GameMode
{
	QUICK_GAME,
	CHAMPIONSHIPS_GROUP,
	CHAMPIONSHIPS_KNOCK_OUT,
	TUTORIAL,
}

public enum GameStep
{
	KICK_OFF,
	NORMAL,
	EXTRA_POINT,
	INTERCEPTION,
}

public enum GestureType
{
	Null,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	CIRCLE_CLOCKWISE,
	CIRCLE_ANTICLOCKWISE,
}

public enum GroupType
{
	A,
	B,
    C,
    D
}

public enum HeadTitleType
{
	GAME_NAME,
	QUICK_FIRE,
	CHAMPIONSHIPS,
	STORE,
	ACHIEVEMENTS,
	STATS,
	SETTING,
}

public enum HorizontalPositionType
{
	Left,
	Right,
}

/// <summary>
/// UserCenter.onGameOver gives Win 400 base fans and 100 coins, Planish 200 fans and Lose 100 fans;
/// Null (-1) matches no case and earns no base reward.
/// </summary>
public enum MatchReulstType
{
	Null = -1,
	Win,
	Lose,
	Planish,
}

public enum MessageSendTarget
{
	ALL_PLAYERS,//所有者
    ALL_TEAMMATES,//所有队友
    ALL_OPPONENTS,//所有对手
    BOTH_TEAMS,//两只队伍
    MY_TEAM,//我的队伍
    OPPONENT_TEAM,//对手的队伍
    STADIUM,//足球场
    ALL,//消息广播
}

/// <summary>
/// NULL is -1, so the first real message, MSG_RECEIVED_BALL, is 0.
/// </summary>
public enum MessageType
{
	NULL = -1,
	MSG_RECEIVED_BALL,
	MSG_PASS_TO_ME,
	MSG_PASS_BALL,
	MSG_TOUCH_DOWN,
	
	MSG_TACKLED,
	MSG_TACKLE_YOU,
	MSG_RESIST_YOU,
	MSG_CAN_RESIST,
	
	MSG_BALL_OFF_GROUND, //"禁球"界外允许发送给 裁判
	MSG_START_GAME,
	MSG_SNAP,
	MSG_HAS_SNAP_OUT,
	MSG_KICK_BALL,
	MSG_HAS_KICK_OUT,
	MSG_GOAL,
	MSG_NO_GOAL,
	MSG_BALL_OUT_BOUNDRY,
	MSG_BALL_HOLDER_OUT_BOUNDRY,
	MSG_CHANGE_BALL_HOLDER,
	MSG_UI_CHANGE_ENTER,
	MSG_UI_CHANGE_HALF,
	MSG_UI_CHANGE_EXIT,
	MSG_UI_COUNT_DOWN_OVER,
    MSG_RB_RECEIVE_BALL,
    MSG_TEAM_GO_TACKLE,
    MSG_TEAM_GO_RESIST,
    MSG_TEAM_HAPPY,
    MSG_TEAM_SAD,
    MSG_MID_FOLLOW_RUNPOS,
    MSG_RB_RECEIVED_BALL,
    MSG_GO_TACKLE,
    MSG_COMPLETE_WAVE,
    MSG_START_JUKE,
    MSG_WILL_RECEIVE_BALL,
    MSG_QB_WILL_JUKE,
}

public enum MyLayer
{
	BOUNDRY,
	BALL,
	GROUND,
	PLAYER,

	GOAL,
	POSTS,
	
	COIN,

	CURTAIN,
	LIST_LOGO,
	UI_PLAYER,

	LIST_STATISTICS_DATA,
	LIST_STATISTICS_MATCH,
	
	PHONE,
	SELECT_TEAM_DIALOG,
    
    PLAYER_OUT_SIDE,
}

public enum OffensiveType
{
	RUN,
	PASS,
	FIELD_GOAL,
}

public enum OperationHintType
{
    JUKE,
    SPIN,
    TACKLE,
    STEER,
    FLICK,
    CHANGE_FORMATION,
}

public enum PairPositionType
{
	Forward,
	Back,
}

public enum PassingShowType
{
	LOOK_BALL,
	SLOW_RUN_TO_BALL,
	FOLLOW_RECEIVER,
}

public enum PathHeadType
{
	ARROW,
	SHIELD,
}

public enum PlayerState
{
	MOVING,
	ATTACKING,
	BLOCKED,
	IDLE,
	STAND_UP,
	RUNPOS_LEFT_RIGHT,
	TRIP,
}

public enum PointType
{
	NORMAL,
	RELATIVE_TO_ENDZONE,
	AFTER_ENDZONE,
	NO_IN_ENDZONE,
	NO_AFTER_MIDLLE_ENDZONE,
	RELATIVE_FRONT_RUNPOS_RECT,
	RELATIVE_IN_RUNPOS_RECT,
}

public enum PosType
{
	SIDE,
	MIDDLE,
}

public enum ReceiveDirectionType
{
	FORWARD,
	BACK,
	LEFT,
	RIGHT,
}

public enum ReceiveDistanceType
{
	NEAR,
	FAR,
}

public enum RoleType
{
	WAIT,
	USER,
	TACKLE,
	RUN_POSITION,
	MAN_MARK,
    RECEIVE,
    FAKE_RECEIVE,
	RESIST,
	BLOCKED,
	HAPPY,
	SAD,
	QB,
	GET_RID_OF_RESIST,
	BE_GOTTEN_RID_OF_RESIST,
	SNAP_READY,
	SNAP_RECEIVE,
	KICK,
	CENTER,
	HOLDER,
	ZONE_DEFENSE,
	RB_RECEIVE,
	TOUCH_DOWN_HAPPY,
	LB,
	PURSUE,
	MOVE_TO_POS,
	PUSH,
	BE_PUSHED,
	ATTACK,
	RESIST_EXTRA,
	LB_RUN_TO_POS,
    ZONE_DEFENSE_PURSUE,
    TE,
    BLITZ,
    FAKE_RESIST,
    AFTER_RECEIVE_SLOW_FOLLOW,
    PASSING_SHOW,
    MOVE_TO_FORWARD,
    TRIP,
    PASS_AWAY_FROM_USER,
    WALK_AROUND,
}

public enum RunPosPosType
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
}

public enum ScheduleType
{
	Group,
	Knockout_8_in_4,
	Knockout_4_in_2,
	SuperBowl,
}

/// <summary>
/// Member order is an index: UserCenter uses (int)type as the row of skillUpgradeCoinsList and the
/// slot of GameData.skillLevelList, and its SKILL_TYPE_COUNT of 6 equals the six members here.
/// MAX_PASS_DISTANCE (4) and KICK (5) map to the dearer price rows, so reordering or inserting
/// members would move prices and stored levels onto other skills.
/// </summary>
public enum SkillType
{
	SPIN,
	JUKE,
	SPEED,
	PASS,
    MAX_PASS_DISTANCE,
    KICK,
}

public enum StartUIType
{
	MAIN_MENU,
	CHAMPINSHIPS,
	WELCOM,
	TEAM_VS,
}

public enum StateID
{
	NullStateID,
	ChasingPlayer,
	FollowingPath,
}

public enum StatisticsType
{
	TOTAL_COMPLETED_GAME_QUICK_GAME,
	WIN_COUNT_QUICK_GAME,
	TOTAL_YARDS_QUICK_GAME,
	TOATAL_JUKE_SUCCESS_QUICK_GAME,
	TOATAL_SPIN_SUCCESS_QUICK_GAME,
    TOATAL_GOAL_QUICK_GAME,
    TOATAL_TACKAL_SUCCESS_QUICK_GAME,

    TOTAL_COMPLETED_GAME_CHAMPIONSHIPS,
    WIN_COUNT_CHAMPIONSHIPS,
    TOATAL_YARDS_CHAMPIONSHIPS,
    TOATAL_JUKE_SUCCESS_CHAMPIONSHIPS,
    TOATAL_SPIN_SUCCESS_CHAMPIONSHIPS,
    TOATAL_GOAL_CHAMPIONSHIPS,
    TOATAL_TACKLE_SUCCESS_CHAMPIONSHIPS,

    TOTAL_COINS,

    TOTAL_RUN_YARDS,
    TOTAL_JUKE,
    TOTAL_SPIN,
    TOTAL_PASS,
    CHAMPION_COUNT,
}

/// <summary>
/// ITEM is -1, leaving UPGRADE at 0.
/// </summary>
public enum StoreType
{
	ITEM = -1,
	UPGRADE,
	MORE_COINS,
	MORE_COINS_DIALOG,
}

/// <summary>
/// Sixteen teams with values 0 to 15. GameController.setRandomOpponet draws 0 to 14 and steps past
/// the user's index, so a user on Team05 (4) can meet indices 0-3 and 5-15 but never its own team.
/// A team added here would never be drawn unless that range grows too.
/// </summary>
public enum TeamName
{
	Team01,
	Team02,
	Team03,
	Team04,
	Team05,
	Team06,
	Team07,
	Team08,
	Team09,
	Team10,
	Team11,
	Team12,
    Team13,
    Team14,
    Team15,
    Team16,
}

/// <summary>
/// NULL is -1; the IMG_, TOP_ and OP_ prefixes group the tips into three sets.
/// </summary>
public enum TipType
{
	NULL = -1,
	IMG_RECEIVE_THE_KICK,
	IMG_COUNT_DOWN,
	IMG_TOUCH_DOWN,
	IMG_PERFECT_JUKE,
	IMG_PERFECT_SPIN,
	IMG_PERFECT_TACKLE,
	IMG_PERFECT_PASS,
	IMG_GREAT_PASS,
	IMG_MISS,
	IMG_GOOD_KICK,
	IMG_FAILED_KICK,
	IMG_TURNOVER,
	IMG_ITS_GOOD,
    IMG_INTERCEPTION,

	TOP_NEED_YARD,
	TOP_END_DOWN_YARD,
	TOP_PAT_ATTEMPT,
	TOP_KICK_EXTRA_POINT,
	TOP_EXTRA_BONUS,

	OP_TAP_TO_START,
	OP_FLICK_TO_THROW,
	OP_FLICK_TO_KICK,
	OP_TAP_TO_KICKOFF,
}

public enum Transition
{
	NullTransition,
	SawPlayer,
	LostPlayer,
}

public enum TripType
{
	FORWARD,
	BACK,
	LEFT,
	RIGHT,
}

/// <summary>
/// UIWelcome and UIWelcomeCreator implement this, and the creator forwards show and hide to the
/// screen it builds. The three getters tell a caller which background, head bar and title the
/// screen wants.
/// </summary>
public interface UIBase
{
	void show();
	void hide();

	void enableButtons();
	void disableButtons();

	bool isShowing();

	BackgroundType getBackgroundType();
	UIHeadType getHeadType();
	HeadTitleType getHeadTitleType();
}

public interface UIChangeEvenBase
{
	void onChangeEnter();
	void onChangeHalf();
	void onChangeExit();
}

public enum UIChangeType
{
	NULL = -1,
	FADE,
}

public enum UIHeadState
{
	NORMAL,
	MOVE_IN,
	MOVE_OUT,
}

public enum UIHeadType
{
	NULL,
	COIN,
	VS_SCORE,
}

public interface UIListEventBase
{
	void onListEndMove(int index);
	void onListStartMove();
	void onListMoveChangeCenter(int preIndex, int curIndex);
}

/// <summary>
/// Six levels, matching UserCenter.UPGRADE_LEVEL_COUNT. LEVEL_5 is the cap where upgradeSkill
/// stops, and LEVEL_0 to LEVEL_4 index the five price columns. upgradeSkill advances a level with
/// ++, so the values must stay consecutive.
/// </summary>
public enum UpgradeLevel
{
	LEVEL_0,
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4,
	LEVEL_5,
}

public enum VerticalPositionType
{
	Up,
	Down,
}
