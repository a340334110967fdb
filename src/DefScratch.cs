using UnityEngine;

internal class DefScratch
{
	// 상수값 정의...
	public const int SCRATCH_NONE					= -1;		// 아무삿도 명령된게 없다...
	
	public const int SCRATCH_LOBBY					= 0;		// 서버 요청 환경... 
	public const int SCRATCH_INGAME				= 1;		// 서버 요청 환경... 
	
	public const int SCRATCH_CONTENT_TYPE_LABEL	= 0;		// 라벨button contents... 
	public const int SCRATCH_CONTENT_TYPE_IMAGE	= 1;		// 이미지button contents... 
	
	/// <summary>
	/// Prize codes run from 0 (no prize) through the ranked prizes 1..7 to the special kinds 8..11.
	/// </summary>
	public const int SCRATCH_NO_PRIZE				= 0;
	public const int SCRATCH_SPECIAL_PRIZE			= 1;		// 특상품...
	public const int SCRATCH_FIRST_PRIZE			= 2;
	public const int SCRATCH_SECOND_PRIZE			= 3;
	public const int SCRATCH_THIRD_PRIZE			= 4;
	public const int SCRATCH_FORTH_PRIZE			= 5;
	public const int SCRATCH_FIFTH_PRIZE			= 6;
	public const int SCRATCH_SIXTH_PRIZE			= 7;
	public const int SCRATCH_NORMAL_PRIZE			= 8;		// 보통상품...
	public const int SCRATCH_MUST_PRIZE			= 9;		// 고정상금...
	public const int SCRATCH_SPARE_PRIZE			= 10;		// 보조상금...
	public const int SCRATCH_HIDE_PRIZE			= 11;		// 숨김 상금...
	///////////////////////
	// 주기 체크...
	public const int FRAME_DO_AUTO_SCRATCH			= 20;		// 20프레임에 한번씩 구매가 가능할 때 마다 주밤을 재 시도한다.
	
	public const int FRAME_DO_CHECK_EFFECT_ALIVE	= 10;		// 10프레임에 한번씩 팝업의 존재여부를 체크한다...
	
	/// <summary>
	/// Each coin scroll step adds 10, so for example 5 steps add 50.
	/// </summary>
	public const int COIN_SCROLL_PRIZE_TIME		= 10;		// 코인굴리기 할 때마다 몇 원 추가되는지에 대한 정의...
	
	/// <summary>
	/// This is a delay in frames before the win popup, and the next value is the delay between the
	/// prize message and the win display.
	/// </summary>
	public const int FRAME_WIN_CONG_DELAY			= 100;		// 승리 팝업 발생까지 시간을 조금 늦춘다.
	public const int FRAME_WIN_BETWEEN_FIRST		= 10;		// 상품 멘트와 승리 발현까지 시간을 조금 늦춘다...
	
	// 스크래치 사운드 잭터 값들...
	public const string SOUND_SCR_PAGE				= "effect_page";
	public const string SOUND_SCR_FAIL				= "effect_fail";
	public const string SOUND_SCR_WIN_S			= "effect_win_s";
	public const string SOUND_SCR_WIN_B			= "effect_win_b";
	public const string SOUND_SCR_WIN_M			= "effect_win_m";
	public const string SOUND_SCR_SCRATCH			= "effect_scratch";
	public const string SOUND_SCR_BAR_ADD			= "effect_bar_add";
}
