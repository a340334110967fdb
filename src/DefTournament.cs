using UnityEngine;

// 칩랭킹 대회의 각종 상수값들을 정의한다.
/// <summary>
/// 幸运牌 1.5版是第一次出现幸运牌的功能,是match模式表达各种状态的常数
/// 
/// 
/// </summary>
internal class DefTournament
{
	/// <summary>
	/// ACT codes and DATA codes both use 0 and 1, so a value only means something next to its own
	/// field.
	/// </summary>
	public const int TOURNAMENT_ACT_CLOSE					= 0;
	public const int TOURNAMENT_ACT_OPEN					= 1;

	public const int TOURNAMENT_DATA_CLUB					= 0;
	public const int TOURNAMENT_DATA_PERSON					= 1;

	// 받아온 데이타 컨텐츠 타입...
	public const int TOURNAMENT_REQ_INFO						= 0;		// 대회 정보 요청.
	public const int TOURNAMENT_REQ_INFO_SELF					= 1;		// 대회 정보 요청(자신 정보)
	public const int TOURNAMENT_REQ_OVERALL_RANK				= 2;		// 종합 랭킹 요청.
	public const int TOURNAMENT_REQ_CLUB_RANK					= 3;		// 클럽 랭킹 요청.
	public const int TOURNAMENT_REQ_RANK_LIST					= 4;		// 개인 랭킹 요청.
	
	// 대회 타입 정의...
	public const int TOURNAMENT_MATCH_TYPE_CLUB					= 0;		// 클럽 대항전...
	public const int TOURNAMENT_MATCH_TYPE_PERSON				= 1;		// 개인 대항전..
	
	//--------------------------------- 幸运星版本的常数开始处----------------------------------------------
	/// <summary>
	/// 这是一个幸运星状态的常数,通过 et_lucky_end 的start事件开始起作用.
	/// </summary>
	public const int ETLUCKYSTAR_STATE_NONEINFO				= 0;		// 幸运星信息为空
	/// <summary>
	/// 等待状态,此时一般是图标显示的状态,并且等待来幸运星升级或幸运星快没的时候显示预备
	/// </summary>
	public const int ETLUCKYSTAR_STATE_IDLE					= 1;
	/// <summary>
	/// 发生的时间点,如果幸运卡暂时用完,就发生这个事件
	/// </summary>
	public const int ETLUCKYSTAR_STATE_PREPARE				= 2;
	/// <summary>
	/// 已经进行使用的状态
	/// </summary>
	public const int ETLUCKYSTAR_STATE_TAKE_EFFECT			= 3;

	/// <summary>
	/// These are icon display states, separate from the ETLUCKYSTAR_STATE codes, even though both
	/// start at 0.
	/// </summary>
	public const int LUCKYSTAR_ICON_STATE_EXP				= 0;		// 프레그번 도형 활성화...
	public const int LUCKYSTAR_ICON_STATE_STAR				= 1;		// 별 도형 활성화....
	
	// 토너머트 타입 정의...
	public const int TOURNAMENT_TYPE_SLOT					= 0;		// 슬롯 대항전... 
	public const int TOURNAMENT_TYPE_BINGO					= 1;		// 빙고 대항전...
	public const int TOURNAMENT_TYPE_HORSE					= 2;		// 말그림 대항전...
	public const int TOURNAMENT_TYPE_SCRATCH				= 3;		// 스크래치 대항전..
}
