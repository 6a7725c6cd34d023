/*
 * Holds animation clip names as string constants so callers share one spelling of each clip. The
 * values fall into families by prefix: footballer_ballcarrier_ in the first block, mostly
 * footballer_defender_ after the dashed divider, and Move_footballer_ in the last block. A few
 * values have none of these prefixes. A value plays a clip only if it matches the clip name
 * character for character, including spaces, letter case and any trailing underscore. Nothing in
 * this class checks that.
 */
using UnityEngine;

public class AnimationsName {

	/// <summary>
	/// HOLD_BALL_IDLE_PASS and HOLD_BALL_IDLE differ only by the _s part of the value. Mixing them
	/// up still compiles, so check the clip name when swapping one for the other.
	/// </summary>
	public const string HOLD_BALL_IDLE_PASS = "footballer_ballcarrier_idle";
	public const string HOLD_BALL_IDLE = "footballer_ballcarrier_s_idle";			//(13号也会用到这个动作)半蹲（想冲的时候）
	public const string HOLD_BALL_WALK = "footballer_ballcarrier_walk";
	public const string HOLD_BALL_RUN = "footballer_ballcarrier_run";
	/// <summary>
	/// Shares its value with HOLD_BALL_RUN, so both constants name one clip. Switching between run
	/// and slow run keeps the same animation unless this value changes.
	/// </summary>
	public const string HOLD_BALL_RUN_SLOW = "footballer_ballcarrier_run";
	public const string HOLD_BALL_TRUCK = "footballer_ballcarrier_truck";			//冲刺 拿着球
	public const string HOLD_BALL_JUMP = "footballer_ballcarrier_jump";
	/// <summary>
	/// The space before left is part of the clip name. Writing juke_left instead would give a
	/// different string.
	/// </summary>
	public const string HOLD_BALL_JUKE_LEFT = "footballer_ballcarrier_juke left";   //假动作向左
	public const string HOLD_BALL_JUKE_RIGHT = "footballer_ballcarrier_juke right"; //假动作向右
	public const string HOLD_BALL_SPIN_LEFT = "footballer_ballcarrier_spin left";   //向左转
	public const string HOLD_BALL_SPIN_RIGHT = "footballer_ballcarrier_spin right"; //向右转
	/// <summary>
	/// The run variants below extend this value with _pass_left or _pass_right. The Move_ block has
	/// only one run value, which ends in _pass with no side.
	/// </summary>
	public const string HOLD_BALL_SNAP_RECEIVER_GO_BACK = "footballer_ballcarrier_getballgoback";	//拿球的传球 等球的状态走回去
	public const string HOLD_BALL_SNAP_RECEIVER_GO_BACK_RUN_LEFT = "footballer_ballcarrier_getballgoback_pass_left";		//拿球的传球 往左跑动画等球
	public const string HOLD_BALL_SNAP_RECEIVER_GO_BACK_RUN_RIGHT = "footballer_ballcarrier_getballgoback_pass_right";		//拿球的传球 往右跑动画等球
	/// <summary>
	/// These differ from HOLD_BALL_JUKE_LEFT and HOLD_BALL_JUKE_RIGHT only by the idle_ inserted
	/// before juke.
	/// </summary>
	public const string HOLD_BALL_IDLE_JUKE_LEFT = "footballer_ballcarrier_idle_juke left";	//(15号也会用到这个动作)拿着球站立假动作 过人(13号也会用到 left right)
	public const string HOLD_BALL_IDLE_JUKE_RIGHT = "footballer_ballcarrier_idle_juke right";
	public const string HOLD_BALL_THROWING = "footballer_ballcarrier_throwing";					//扔球
	public const string HOLD_BALL_SNAP = "footballer_ballcarrier_letsgo";					//Snap开球

	/// <summary>
	/// The trailing underscore is part of the value. If code joins a suffix to it, the underscore
	/// is already there; if the value is used alone, the clip name must end with an underscore too.
	/// </summary>
	public const string HOLD_BALL_PUT_BALL_DOWN = "footballer_ballcarrier_put down_";			//场上球员（接住球之后）蹲下来之后 然后站起来

	public const string HOLD_BALL_READY = "footballer_ballcarrier_ready";					    // 传球前 准备动作:拿着球的球员

	public const string HOLD_BALL_HAND_PASS_LEFT = "footballer_ballcarrier_pass_left";	    // 拿着球的接球手：（左接球）传球动作		
	public const string HOLD_BALL_HAND_PASS_RIGHT = "footballer_ballcarrier_pass_right";	// 拿着球的接球手：（右接球）传球动作

	public const string HOLD_BALL_RB_RECEIVE = "footballer_ballcarrier_run_catchballl";		// 进攻球员接住球之后，一直跑的时候

	/// <summary>
	/// The numbered variants run _01 to _03 for happy and _01 to _02 for sad. Adding another clip
	/// means adding another constant here.
	/// </summary>
	public const string HOLD_BALL_HAPPY1 = "footballer_ballcarrier_happy_01";   // 普通的开心1（拿着球的那个人）
	public const string HOLD_BALL_HAPPY2 = "footballer_ballcarrier_happy_02";   // 普通的开心2（拿着球的那个人）
	public const string HOLD_BALL_HAPPY3 = "footballer_ballcarrier_happy_03";   // 普通的开心3（拿着球的那个人）
	public const string HOLD_BALL_SAD1 = "footballer_ballcarrier_sad_01";		// 拿着球的悲伤的1（持球人）
	public const string HOLD_BALL_SAD2 = "footballer_ballcarrier_sad_02";		// 拿着球的悲伤的2（持球人）

	/// <summary>
	/// This value does not follow the footballer_ballcarrier_ pattern of its neighbours, so a
	/// search by that prefix will not find it.
	/// </summary>
	public const string HOLD_BALL_STUMBLE_LEFT = "bandao";					// （拿着球的）盘带
	/// <summary>
	/// The twelve trip constants form a grid of four directions (back, front, left, right) by three
	/// heights (high, lower, middle). Every one ends with an underscore. The Move_ trip block below
	/// uses the same grid of twelve.
	/// </summary>
	public const string HOLD_BALL_TRIP_BACK_HIGH = "footballer_ballcarrier_trip_back_high_";		// (拿着球的）被高绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_BACK_LOWER = "footballer_ballcarrier_trip_back_lower_";		// (拿着球的）被低绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_BACK_MIDDLE = "footballer_ballcarrier_trip_back_middle_";	// (拿着球的）被中部绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_FRONT_HIGH = "footballer_ballcarrier_trip_front_high_";		// (拿着球的）被高绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_FRONT_LOWER = "footballer_ballcarrier_trip_front_lower_";		// (拿着球的）被低绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_FRONT_MIDDLE = "footballer_ballcarrier_trip_front_middle_";	// (拿着球的）被中部绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_LEFT_HIGH = "footballer_ballcarrier_trip_left_high_";		// (拿着球的）被高绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_LEFT_LOWER = "footballer_ballcarrier_trip_left_lower_";		// (拿着球的）被低绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_LEFT_MIDDLE = "footballer_ballcarrier_trip_left_middle_";	// (拿着球的）被中部绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_RIGHT_HIGH = "footballer_ballcarrier_trip_right_high_";		// (拿着球的）被高绊倒 Trip倒地
	public const string HOLD_BALL_TRIP_RIGHT_LOWER = "footballer_ballcarrier_trip_right_lower_";	// (拿着球的）被低绊倒 Trip倒地			
	public const string HOLD_BALL_TRIP_RIGHT_MIDDLE = "footballer_ballcarrier_trip_right_middle_";	// (拿着球的）被中部绊倒 Trip倒地	

	/// <summary>
	/// The four hold values end in _middle_hold with no trailing underscore, unlike the plain trip
	/// values above.
	/// </summary>
	public const string HOLD_BALL_TRIP_FRONT_HOLD = "footballer_ballcarrier_trip_back_middle_hold";	// (拿着球的球员）被从后面绊倒 摔倒卡住（搂抱住）
	public const string HOLD_BALL_TRIP_BACK_HOLD = "footballer_ballcarrier_trip_front_middle_hold";	// (拿着球的球员）被从前面绊倒 摔倒卡住（搂抱住）
	public const string HOLD_BALL_TRIP_LEFT_HOLD = "footballer_ballcarrier_trip_left_middle_hold";	// (拿着球的球员）被搂抱住 Trip倒地1
	public const string HOLD_BALL_TRIP_RIGHT_HOLD = "footballer_ballcarrier_trip_right_middle_hold";	// (拿着球的球员）被搂抱住 Trip倒地2

	/// <summary>
	/// There are five near variants, _01 to _05, against four far variants below.
	/// </summary>
	public const string HOLD_BALL_RECEIVIE_NEAR1 = "footballer_ballcarrier_receiving_near_01";		// 拿着球的接到球（机翼来的）球员站起来的动作1
	public const string HOLD_BALL_RECEIVIE_NEAR2 = "footballer_ballcarrier_receiving_near_02";		// 拿着球的接到球（机翼来的）球员站起来的动作2
	public const string HOLD_BALL_RECEIVIE_NEAR3 = "footballer_ballcarrier_receiving_near_03";		// 拿着球的接到球（机翼来的）球员站起来的动作3
	public const string HOLD_BALL_RECEIVIE_NEAR4 = "footballer_ballcarrier_receiving_near_04";		// 拿着球的接到球（机翼来的）球员站起来的动作4
	public const string HOLD_BALL_RECEIVIE_NEAR5 = "footballer_ballcarrier_receiving_near_05";		// 拿着球的接到球（机翼来的）球员站起来的动作5 
	
	/// <summary>
	/// Among the far variants, 02, 03 and 04 each have a stand up companion value, while 01 has
	/// none.
	/// </summary>
	public const string HOLD_BALL_RECEIVIE_FAR1 = "footballer_ballcarrier_receiving_far_01";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作		
	public const string HOLD_BALL_RECEIVIE_FAR2 = "footballer_ballcarrier_receiving_far_02";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作GGG 
	/// <summary>
	/// Adds a space and stand up to the FAR2 value, so both values share the prefix
	/// footballer_ballcarrier_receiving_far_02.
	/// </summary>
	public const string HOLD_BALL_RECEIVIE_FAR2_STANDUP = "footballer_ballcarrier_receiving_far_02_stand up";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作GGGG
	public const string HOLD_BALL_RECEIVIE_FAR3 = "footballer_ballcarrier_receiving_far_03";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作		
	public const string HOLD_BALL_RECEIVIE_FAR3_STANDUP = "footballer_ballcarrier_receiving_far_03_stand up";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作GGGG
	public const string HOLD_BALL_RECEIVIE_FAR4 = "footballer_ballcarrier_receiving_far_04";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作		
	public const string HOLD_BALL_RECEIVIE_FAR4_STANDUP = "footballer_ballcarrier_receiving_far_04_stand up";		// 拿着球的接到球（隔的比较远的球员传过来）球员站起来的动作GGGG


	//---------------------------------------------------------------------------------------------------
	// 所有球员

	public const string KICK = "footballer_ballcarrier_kick";								// 踢球动作啊

	//passingPlayerIdle
	public const string IDLE_NORMAL = "footballer_defender_idle_02";						//普通站位的球员
	/// <summary>
	/// Both idle values carry the footballer_defender_ prefix and differ only by the number, _01
	/// here and _02 for IDLE_NORMAL.
	/// </summary>
	public const string IDLE_RB = "footballer_defender_idle_01";							//17号的默认动作啊踢球啥的
	public const string IDLE_WR = "footballer_defender_wr_idle";							//接球手
	
	//passingPlayerMove
	public const string WALK = "footballer_defender_walk";									//步行
	public const string RUN = "footballer_defender_run";									//跑
	/// <summary>
	/// Has the same value as RUN, so both play one clip, as with HOLD_BALL_RUN_SLOW above.
	/// </summary>
	public const string RUN_SLOW = "footballer_defender_run";								//慢跑
	/// <summary>
	/// These turn values end in upper-case _TL and _TR. Case is part of the name, so
	/// footballer_defender_run_tl would be a different string.
	/// </summary>
	public const string RUN_TRUN_LEFT = "footballer_defender_run_TL";						//往左跑
	public const string RUN_TRUN_RIGHT = "footballer_defender_run_TR";						//往右跑
	public const string JUKE_LEFT = "footballer_defender_juke left";						//假动作 往左
	public const string JUKE_RIGHT = "footballer_defender_juke right";						//假动作 往右
	public const string SPIN_LEFT = "footballer_defender_spin left";						//往左转
	public const string SPIN_RIGHT = "footballer_defender_spin right";						//往右转
	/// <summary>
	/// These come as pairs in their values: defend goes with bedefended, and breakloose_left or
	/// breakloose_right goes with missdefend.
	/// </summary>
	public const string RESIST = "footballer_defender_defend";								//防守的球员做出阻挡的样子		
	public const string BE_RESISTED = "footballer_defender_bedefended";						//被防守的球员
	public const string GET_RID_OF_LEFT = "footballer_defender_breakloose_left";			//摆脱，往左的动画
	public const string GET_RID_OF_RIGHT = "footballer_defender_breakloose_right";			//摆脱往右的动画	
	public const string BE_GET_RID_OF = "footballer_defender_missdefend";					//防守失败		
	/// <summary>
	/// DASH_HIGH and DASH_LOWER end with an underscore but DASH_MIDDLE does not, while
	/// MOVE_DASH_MIDDLE below does. Appending fly to DASH_HIGH gives exactly the DASH_HIGH_FLY
	/// value.
	/// </summary>
	public const string DASH_HIGH = "footballer_defender_dash_high_";						//高冲刺
	public const string DASH_HIGH_FLY = "footballer_defender_dash_high_fly";				//高冲刺 飞起的那点儿
	public const string DASH_LOWER = "footballer_defender_dash_lower_";						//低冲刺
	public const string DASH_MIDDLE = "footballer_defender_dash_middle";					//中冲刺
	/// <summary>
	/// DASH_HOLD ends in _hold_up and DASH_HOLD_OVER ends in _hold. The shorter value is a prefix
	/// of the longer, so a prefix search finds both.
	/// </summary>
	public const string DASH_HOLD = "footballer_defender_dash_middle_hold_up";				//冲刺抱住对方往前冲
	public const string DASH_HOLD_OVER = "footballer_defender_dash_middle_hold";	            //冲刺中把对方抱住后赢了，如果失败是下面的idle
	public const string HAPPY1 = "footballer_defender_happy_01";							//开心1
	public const string HAPPY2 = "footballer_defender_happy_02";							//开心2
	public const string SAD1 = "footballer_defender_sad_01";								//失败 
	public const string SAD2 = "footballer_defender_sad_02";								//失败2		
	
	/// <summary>
	/// The two stand up values have no footballer_ prefix, so they sit outside the naming families
	/// used elsewhere in this class.
	/// </summary>
	public const string STAND_UP_DOWN = "chaoxiastandup";									//主角（拿球人）趴下之后站起来（趴着站起来的那哥儿们是不倒翁）
	public const string STAND_UP_UP = "chaoshangstandup";

	/// <summary>
	/// The run stop variants use a single digit, _1 and _2, unlike the two-digit _01 style of the
	/// happy and sad values.
	/// </summary>
	public const string RUN_STOP_1 = "footballer_defender_runstop_1";						//开球（Snap）之后，表演结束状态的，跑的球员
	public const string RUN_STOP_2 = "footballer_defender_runstop_2";
	

	//move
	public const string MOVE_JUMP = "Move_footballer_jump";									//跳起
	public const string MOVE_JUKE_LEFT = "Move_footballer_juke left";						//假动作。往左
	public const string MOVE_JUKE_RIGHT = "Move_footballer_juke right";						//假动作。往右
	public const string MOVE_SPIN_LEFT = "Move_footballer_spin left";						//向左转	
	public const string MOVE_SPIN_RIGHT = "Move_footballer_spin right";						//向右转
	public const string MOVE_TRIP_BACK_HIGH = "Move_footballer_trip_back_high_";			//倒下
	public const string MOVE_TRIP_BACK_LOWER = "Move_footballer_trip_back_lower_";			//倒下
	public const string MOVE_TRIP_BACK_MIDDLE = "Move_footballer_trip_back_middle_";		//倒下
	public const string MOVE_TRIP_FRONT_HIGH = "Move_footballer_trip_front_high_";			//倒下
	public const string MOVE_TRIP_FRONT_LOWER = "Move_footballer_trip_front_lower_";		//倒下
	public const string MOVE_TRIP_FROND_MIDDLE = "Move_footballer_trip_front_middle_";		//倒下
	public const string MOVE_TRIP_LEFT_HIGH = "Move_footballer_trip_left_high_";			//倒下
	public const string MOVE_TRIP_LEFT_LOWER = "Move_footballer_trip_left_lower_";			//倒下
	public const string MOVE_TRIP_LEFT_MIDDLE = "Move_footballer_trip_left_middle_";		//倒下
	public const string MOVE_TRIP_RIGHT_HIGH = "Move_footballer_trip_right_high_";			//倒下
	public const string MOVE_TRIP_RIGHT_LOWER = "Move_footballer_trip_right_lower_";		//倒下
	public const string MOVE_TRIP_RIGHT_MIDDLE = "Move_footballer_trip_right_middle_";		//倒下
	/// <summary>
	/// Like the ball carrier hold values, these end in _middle_hold with no trailing underscore.
	/// </summary>
	public const string MOVE_TRIP_FRONT_HOLD = "Move_footballer_trip_front_middle_hold";	//倒下卡住
	public const string MOVE_TRIP_BACK_HOLD = "Move_footballer_trip_back_middle_hold";		//倒下卡住
	public const string MOVE_TRIP_LEFT_HOLD = "Move_footballer_trip_left_middle_hold";		//倒下卡住
	public const string MOVE_TRIP_RIGHT_HOLD = "Move_footballer_trip_right_middle_hold";	//倒下卡住

	public const string MOVE_DASH_HIGH = "Move_footballer_dash_high_";						//冲刺高
	public const string MOVE_DASH_LOWER = "Move_footballer_dash_lower_";					//冲刺低
	public const string MOVE_DASH_MIDDLE = "Move_footballer_dash_middle_";					//冲刺中
	/// <summary>
	/// Ends in _middle_hold, while DASH_HOLD above ends in _middle_hold_up; this block has no _up
	/// variant.
	/// </summary>
	public const string MOVE_DASH_HOLD = "Move_footballer_dash_middle_hold";				//冲刺对方卡住

	public const string MOVE_STUMBLE_LEFT = "Move_footballer_stumble_left";					//盘带  
	/// <summary>
	/// Ends with an underscore, while KICK above does not.
	/// </summary>
	public const string MOVE_KICK = "Move_footballer_kick_";								//场内人员开球动作

	public const string MOVE_IDLE_JUKE_LEFT = "Move_footballer_idle_juke left_";			//站立假动作 过人 往左
	public const string MOVE_IDLE_JUKE_RIGHT = "Move_footballer_idle_juke right_";			//站立假动作 过人 往右

	public const string MOVE_SNAP_RECEIVER_GO_BACK = "Move_footballer_getballgoback";		//传球之后 等球的状态
	public const string MOVE_SNAP_RECEIVER_GO_BACK_RUN = "Move_footballer_getballgoback_pass";		//传球之后 跑动等球的状态

	public const string MOVE_GET_RID_OF_LEFT = "Move_footballer_breakloose_left_";			//摆脱防守 左
	public const string MOVE_GET_RID_OF_RIGHT = "Move_footballer_breakloose_right_";		//摆脱防守 右
	public const string MOVE_BE_GET_RID_OF = "Move_footballer_missdefend";					//摆脱防守失败 被干掉
	/// <summary>
	/// Only the left hand pass has a Move_ value; HOLD_BALL_HAND_PASS_RIGHT has no counterpart in
	/// this class.
	/// </summary>
	public const string MOVE_HAND_PASS_LEFT = "Move_footballer_pass_left";					//接到球以后手递过去
	
	/// <summary>
	/// The receive values map only to the far receiving clips, and each ends with an underscore
	/// while its stand up companion does not. This class has no Move_ value for the near set.
	/// </summary>
	public const string MOVE_RECEIVE_1 = "Move_footballer_receiving_far_01_";				//站起来的动作1 不同的起伏
	public const string MOVE_RECEIVE_2 = "Move_footballer_receiving_far_02_";				//站起来的动作2
	public const string MOVE_RECEIVE_2_STAND_UP = "Move_footballer_receiving_far_02_stand up";	//站起来的动作2_2
	public const string MOVE_RECEIVE_3 = "Move_footballer_receiving_far_03_";				//站起来的动作3
	public const string MOVE_RECEIVE_3_STAND_UP = "Move_footballer_receiving_far_03_stand up";	//站起来的动作3_2
	public const string MOVE_RECEIVE_4 = "Move_footballer_receiving_far_04_";				//站起来的动作4
	public const string MOVE_RECEIVE_4_STAND_UP = "Move_footballer_receiving_far_04_stand up";	//站起来的动作4_2

	/// <summary>
	/// Ends with an underscore, while HOLD_BALL_THROWING does not.
	/// </summary>
	public const string MOVE_THROWING = "Move_footballer_throwing_";						//扔出去的动作

}
