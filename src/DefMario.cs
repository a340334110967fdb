/*
 * Constants for a small slot machine game and a second version of it: machine states, spin and
 * gamble results and requests, big-win levels, icon and odds tables, two 24-position board
 * layouts, and cue names for animations, sounds and music. Several groups end with a _NUM constant
 * equal to their entry count, usable as the size of a table indexed by those codes. The only
 * method returns a fresh instance that carries no data.
 */
using UnityEngine;

// 스몰마리오 공통 정의...
internal class DefMario
{
	// 테스트용 머신 타입...
	public const int SMALLMARIO_TYPE_NORMAL				= 1;
	public const int SMALLMARIO_TYPE_SLOT				= 2;
	
	//각종 상수들...
	public const int SMALLMARIO_MAX_SEAT_NUM			= 5;
	public const int SMALLMARIO_SEATID_NO_SEAT			= -1;
	
	public const int SMALLMARIO_MAX_BET_NUM				= 9;
	public const int SMALLMARIO_DEFAULT_BET_NUM			= 1;
	public const int SMALLMARIO_MIN_BET_NUM				= 1;
	public const int SMALLMARIO_BEST_MIN_BET_NUM		= 10;
	
	public const int SMALLMARIO_MAX_GAMBLE_TIMES		= 6;
	public const int SMALLMARIO_MAX_AUTO_SPIN_TIMES			= 10;										// 오토 스핀 횟수...

	//belt ... 모드...
	public const int SMALLMARIO_RQE_TARGAT_PLAYER 		= 0;
	public const int SMALLMARIO_RQE_TARGAT_ALL 			= 1;
	public const int SMALLMARIO_RQE_TARGAT_EXCEPT_PLAYER = 2;
		
	// 스핀 결과뷴류... 
	public const int SMALLMARIO_SPIN_RESULT_NONE					= 0;		// 스핀 결과가 없다...
	public const int SMALLMARIO_SPIN_RESULT_NOTHING					= 1;		// 꽝...
	public const int SMALLMARIO_SPIN_RESULT_NORMAL					= 2;		// 일반 결과...
	public const int SMALLMARIO_SPIN_RESULT_SCATTER					= 3;		// 스캐터 결과...
	public const int SMALLMARIO_SPIN_RESULT_TRAIN						= 4;		// 특수게임 결과...
	public const int SMALLMARIO_SPIN_RESULT_JP						= 5;		// JP 결과...
	
	// 각종 피버게임 코드들 정의...
	public const int SMALLMARIO_GAMBLE_RESULT_NONE					= 0;		// 피버 결과 없다...
	public const int SMALLMARIO_GAMBLE_RESULT_GAMBLE_E				= 1;		// 더블 결과...(이거는 실제 원본 게임도 없는 코드이다..)
	public const int SMALLMARIO_GAMBLE_RESULT_GAMBLE_L				= 2;		// 패배...
	public const int SMALLMARIO_GAMBLE_RESULT_GAMBLE_W				= 3;		// 승리...
	public const int SMALLMARIO_GAMBLE_RESULT_GAMBLE_W_MAX			= 4;		// 최고의 승리...
	
	// 피버게임 요청 방식들...
	public const int SMALLMARIO_GAMBLE_REQ_NONE				= 0;		// 아무것두...
	public const int SMALLMARIO_GAMBLE_REQ_OPEN				= 1;		// 더블 요청...
	public const int SMALLMARIO_GAMBLE_REQ_EXIT				= 2;		// 피버게임 나오기 요청...
	public const int SMALLMARIO_GAMBLE_REQ_SELECT			= 3;		// 선택을 보낸다.
	public const int SMALLMARIO_GAMBLE_REQ_END				= 4;
	
	// 빅윈 레벨들...
	public const int SMALLMARIO_BIG_WIN_LEVEL_NONE			= 0;
	public const int SMALLMARIO_BIG_WIN_LEVEL_NORMAL		= 1;
	public const int SMALLMARIO_BIG_WIN_LEVEL_COPPER		= 2;
	public const int SMALLMARIO_BIG_WIN_LEVEL_SLIVER		= 3;
	public const int SMALLMARIO_BIG_WIN_LEVEL_JP			= 4;
	public const int SMALLMARIO_BIG_WIN_LEVEL_MEGA			= 5;
	
	// 빅윈 배당 기준...
	public const int SMALLMARIO_BIG_WIN_ODDS_COPPER			= 10;
	public const int SMALLMARIO_BIG_WIN_ODDS_SLIVER			= 20;
	
	// 배당 타입들...
	public const int SMALLMARIO_ODDS_TYPE_0_0				= 0;
	public const int SMALLMARIO_ODDS_TYPE_0_1				= 1;
	public const int SMALLMARIO_ODDS_TYPE_0_2				= 2;
	public const int SMALLMARIO_ODDS_TYPE_0_3				= 3;
	public const int SMALLMARIO_ODDS_TYPE_1_0				= 4;
	public const int SMALLMARIO_ODDS_TYPE_1_1				= 5;
	public const int SMALLMARIO_ODDS_TYPE_1_2				= 6;
	public const int SMALLMARIO_ODDS_TYPE_1_3				= 7;
	public const int SMALLMARIO_ODDS_TYPE_2_0				= 8;
	public const int SMALLMARIO_ODDS_TYPE_2_1				= 9;
	public const int SMALLMARIO_ODDS_TYPE_2_2				= 10;
	public const int SMALLMARIO_ODDS_TYPE_2_3				= 11;
	public const int SMALLMARIO_ODDS_TYPE_3_0				= 12;
	public const int SMALLMARIO_ODDS_TYPE_3_1				= 13;
	public const int SMALLMARIO_ODDS_TYPE_3_2				= 14;
	public const int SMALLMARIO_ODDS_TYPE_3_3				= 15;
	
	public const int SMALLMARIO_ODDS_TYPE_NUM				= 16;
	public const int SMALLMARIO_ODD_TYPE_NUM				= 4;
	
	public const int SMALLMARIO_TRAIN_LENGTH				= 6;
	public const int SMALLMARIO_SCATTER_NUM_MAX				= 12;
	
	// 머신 상태들...
	public const int SMALLMARIO_MACHINE_STATE_NONE			= 0;
	public const int SMALLMARIO_MACHINE_STATE_WAIT			= 1;
	public const int SMALLMARIO_MACHINE_STATE_WAIT_AFTER_WIN = 2;
	public const int SMALLMARIO_MACHINE_STATE_BET			= 3;
	public const int SMALLMARIO_MACHINE_STATE_SPIN			= 4;
	public const int SMALLMARIO_MACHINE_STATE_GAMBLE		= 5;
	public const int SMALLMARIO_MACHINE_STATE_AUTO_SPIN		= 6;
	
	// 슬롯 아이콘 종류 정의...
	public const int SMALLMARIO_ICON_TYPE_NONE				= 255;
	public const int SMALLMARIO_ICON_TYPE_0					= 0;
	public const int SMALLMARIO_ICON_TYPE_1					= 1;
	public const int SMALLMARIO_ICON_TYPE_2					= 2;
	public const int SMALLMARIO_ICON_TYPE_3					= 3;
	public const int SMALLMARIO_ICON_TYPE_4					= 4;
	public const int SMALLMARIO_ICON_TYPE_5					= 5;
	public const int SMALLMARIO_ICON_TYPE_6					= 6;
	public const int SMALLMARIO_ICON_TYPE_7					= 7;
	public const int SMALLMARIO_ICON_TYPE_8					= 8;
	public const int SMALLMARIO_ICON_TYPE_9					= 9;
	public const int SMALLMARIO_ICON_TYPE_10				= 10;
	public const int SMALLMARIO_ICON_TYPE_EXTRA_L			= 11;					// 왼쪽 대각선 연장 아이콘 타입...
	public const int SMALLMARIO_ICON_TYPE_EXTRA_R			= 12;					// 오른쪽 대각선 연장 아이콘 타입...
	public const int SMALLMARIO_ICON_TYPE_JP				= 13;
	
	public const int SMALLMARIO_ICON_TYPE_NUM				= 14;
	
	// 베트 개수...
	public const int SMALLMARIO_BET_NUM						= 9;
	
	// 배당가 그룹들...
	public const int SMALLMARIO_GROUP_2						= 0;
	public const int SMALLMARIO_GROUP_5						= 1;
	public const int SMALLMARIO_GROUP_R						= 2;
	public const int SMALLMARIO_GROUP_L						= 3;
	public const int SMALLMARIO_GROUP_U						= 4;

	public const int SMALLMARIO_GROUP_NUM					= 5;
	
	// 레이아웃 타입들...
	public const int SMALLMARIO_LAYOUT_TYPE_NORMAL			= 0;
	public const int SMALLMARIO_LAYOUT_TYPE_NUM				= 1;
	
	// 배당가 정의하기...
	public const int SMALLMARIO_ODDS_NONE					= 999;
	public const int SMALLMARIO_ODDS_0						= 2;
	public const int SMALLMARIO_ODDS_1						= 5;
	public const int SMALLMARIO_ODDS_2						= 10;
	public const int SMALLMARIO_ODDS_3						= 15;
	public const int SMALLMARIO_ODDS_4						= 20;
	public const int SMALLMARIO_ODDS_5						= 20;
	public const int SMALLMARIO_ODDS_6						= 30;
	public const int SMALLMARIO_ODDS_7						= 40;
	public const int SMALLMARIO_ODDS_8						= 50;
	public const int SMALLMARIO_ODDS_9						= 100;
	public const int SMALLMARIO_ODDS_10						= 200;

	public const int SMALLMARIO_ODDS_NUM					= 11;
	
	// 레이아웃 상 아이콘 타입들...
	public const int SMALLMARIO_LAYOUT_ICON_0				= 2;
	public const int SMALLMARIO_LAYOUT_ICON_1				= 4;
	public const int SMALLMARIO_LAYOUT_ICON_2				= 8;
	public const int SMALLMARIO_LAYOUT_ICON_3				= 10;
	public const int SMALLMARIO_LAYOUT_ICON_4				= 9;
	public const int SMALLMARIO_LAYOUT_ICON_5				= 1;
	public const int SMALLMARIO_LAYOUT_ICON_6				= 3;
	public const int SMALLMARIO_LAYOUT_ICON_7				= 5;
	public const int SMALLMARIO_LAYOUT_ICON_8				= 0;
	public const int SMALLMARIO_LAYOUT_ICON_9				= 12;
	public const int SMALLMARIO_LAYOUT_ICON_10				= 1;
	public const int SMALLMARIO_LAYOUT_ICON_11				= 0;
	public const int SMALLMARIO_LAYOUT_ICON_12				= 2;
	public const int SMALLMARIO_LAYOUT_ICON_13				= 4;
	public const int SMALLMARIO_LAYOUT_ICON_14				= 0;
	public const int SMALLMARIO_LAYOUT_ICON_15				= 13;
	public const int SMALLMARIO_LAYOUT_ICON_16				= 7;
	public const int SMALLMARIO_LAYOUT_ICON_17				= 0;
	public const int SMALLMARIO_LAYOUT_ICON_18				= 3;
	public const int SMALLMARIO_LAYOUT_ICON_19				= 6;
	public const int SMALLMARIO_LAYOUT_ICON_20				= 0;
	public const int SMALLMARIO_LAYOUT_ICON_21				= 11;
	public const int SMALLMARIO_LAYOUT_ICON_22				= 1;
	public const int SMALLMARIO_LAYOUT_ICON_23				= 0;
	
	public const int SMALLMARIO_LAYOUT_ICON_NUM				= 24;
	
	public const int SMALLMARIO_LAYOUT_JP_INDEX				= 12;
	
	// 미오 액션 정의...
	public const int MIO_ACTION_WAIT						= 0;		// 기다리기...
	public const int MIO_ACTION_WAKE_UP						= 1;		// 기지개 피기...
	public const int MIO_ACTION_YEAH						= 2;		// 미오 갸우뚱...
	public const int MIO_ACTION_WINK							= 3;		// 윙크...
	public const int MIO_ACTION_EXPECT						= 4;
	public const int MIO_ACTION_CHEER						= 5;		// 응원하기...
	
	// 레인보우 라이트 액션 정의...
	public const int RAINBOW_LIGHT_ACTION_HIDE				= 0;		// 숨기...
	public const int RAINBOW_LIGHT_ACTION_SHINING			= 1;		// 비추는 중...
	public const int RAINBOW_LIGHT_ACTION_SINGLE			= 2;		// 싱글...
	public const int RAINBOW_LIGHT_ACTION_DOUBLE			= 3;		// 더블...
	public const int RAINBOW_LIGHT_ACTION_ANIT_SINGLE		= 4;		// 단일(좁은 버전)
	public const int RAINBOW_LIGHT_ACTION_ANIT_DOUBLE		= 5;		// 더블(좁은 버전)
	
	// 배경색 변화 액션 정의...
	public const int BACKGROUND_ACTION_NONE					= 0;		// 없어여~~~
	public const int BACKGROUND_ACTION_SMALL_WIN			= 1;		// 소승 발생...
	public const int BACKGROUND_ACTION_BIG_WIN				= 2;		// 대승 발생...
		
	// 효과음 그룹들...
	public const string SOUND_MO_LB_RUN							= "effect_slot_running";
	public const string SOUND_MO_LB_WIN							= "bonus_get_monay";
	public const string SOUND_MO_LB_SCATTER_START				= "effect_slot_shoot";
	public const string SOUND_MO_LB_TRAIN						= "effect_slot_train";
	public const string SOUND_MO_LB_LOSE						= "effect_slot_lose";
	public const string SOUND_MO_LB_SCATTER_END					= "effect_slot_specialstop";
	public const string SOUND_MO_LB_ONCEMORE					= "effect_slot_oncemore";
	public const string SOUND_MO_LB_MIO							= "effect_slot_mario";

	public const string SOUND_MO2_LB_RUN_1						= "effect_run_1";
	public const string SOUND_MO2_LB_RUN_2						= "effect_run_2";
	public const string SOUND_MO2_LB_RUN_3						= "effect_run_3";
	public const string SOUND_MO2_LB_RUN_4						= "effect_run_4";
	public const string SOUND_MO2_LB_RUN_5						= "effect_run_5";
	public const string SOUND_MO2_LB_RUN_6						= "effect_run_6";
	public const string SOUND_MO2_LB_RUN_7						= "effect_run_7";
	public const string SOUND_MO2_LB_RUN_8						= "effect_run_8";
	
	public const string SOUND_MO2_LB_SLOT_WIN						= "effect_slot_win";
	public const string SOUND_MO2_LB_SLOT_TRAIN						= "effect_slot_win_train";
	public const string SOUND_MO2_LB_SLOT_SCATTER					= "effect_slot_win_scatter";
	public const string SOUND_MO2_LB_SLOT_JP						= "effect_slot_win_jp";
	
	// 뮤직 그룹들...
	public const string MUSIC_MO2_LB_TRAIN						= "music_slot_train";
	
	///////////////////
	// 프레임 디파인...
	public const int FRAME_DO_AUTO_SPIN_AFTER_WIN				= 60;
	public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN			= 60;
	
	/////////////////// 마리오2 ////////////////////
	public const int SMALLMARIO2_LAYOUT_ICON_0				= 2;
	public const int SMALLMARIO2_LAYOUT_ICON_1				= 4;
	public const int SMALLMARIO2_LAYOUT_ICON_2				= 8;
	public const int SMALLMARIO2_LAYOUT_ICON_3				= 10;
	public const int SMALLMARIO2_LAYOUT_ICON_4				= 9;
	public const int SMALLMARIO2_LAYOUT_ICON_5				= 1;
	public const int SMALLMARIO2_LAYOUT_ICON_6				= 3;
	public const int SMALLMARIO2_LAYOUT_ICON_7				= 5;
	public const int SMALLMARIO2_LAYOUT_ICON_8				= 0;
	public const int SMALLMARIO2_LAYOUT_ICON_9				= 12;
	public const int SMALLMARIO2_LAYOUT_ICON_10				= 1;
	public const int SMALLMARIO2_LAYOUT_ICON_11				= 0;
	public const int SMALLMARIO2_LAYOUT_ICON_12				= 2;
	public const int SMALLMARIO2_LAYOUT_ICON_13				= 4;
	public const int SMALLMARIO2_LAYOUT_ICON_14				= 0;
	public const int SMALLMARIO2_LAYOUT_ICON_15				= 1;
	public const int SMALLMARIO2_LAYOUT_ICON_16				= 7;
	public const int SMALLMARIO2_LAYOUT_ICON_17				= 0;
	public const int SMALLMARIO2_LAYOUT_ICON_18				= 3;
	public const int SMALLMARIO2_LAYOUT_ICON_19				= 6;
	public const int SMALLMARIO2_LAYOUT_ICON_20				= 0;
	public const int SMALLMARIO2_LAYOUT_ICON_21				= 11;
	public const int SMALLMARIO2_LAYOUT_ICON_22				= 1;
	public const int SMALLMARIO2_LAYOUT_ICON_23				= 0;
	
	public const int SMALLMARIO2_LAYOUT_ICON_NUM				= 24;
	
	public const int SMALLMARIO2_LAYOUT_JP_INDEX				= 12;
	
	// 슬롯 아이콘 명...
	public const int SMALLMARIO2_SLOT_ICON_0					= 0;
	public const int SMALLMARIO2_SLOT_ICON_1					= 1;
	public const int SMALLMARIO2_SLOT_ICON_2					= 2;
	public const int SMALLMARIO2_SLOT_ICON_3					= 3;
	public const int SMALLMARIO2_SLOT_ICON_4					= 4;
	public const int SMALLMARIO2_SLOT_ICON_5					= 5;
	public const int SMALLMARIO2_SLOT_ICON_6					= 6;
	public const int SMALLMARIO2_SLOT_ICON_7					= 7;
	public const int SMALLMARIO2_SLOT_ICON_8					= 8;
	public const int SMALLMARIO2_SLOT_ICON_9					= 9;
	public const int SMALLMARIO2_SLOT_ICON_10				= 10;
	public const int SMALLMARIO2_SLOT_ICON_11				= 11;
	public const int SMALLMARIO2_SLOT_ICON_12				= 12;
	public const int SMALLMARIO2_SLOT_ICON_13				= 13;	// 잭팟...
	
	public const int SMALLMARIO2_SLOT_ICON_NUM				= 14;
	
	public const int SMALLMARIO2_SLOT_NUM					= 3;
	
	/// <summary>
	/// Returns a new DefMario. The class declares no instance fields, so the object holds no data,
	/// and the constants are still reached through the type name.
	/// </summary>
	public static DefMario tempDefMario()
	{
		return new DefMario();
	}
}
