using UnityEngine;

// NEW メッセージキューのサブジェクト種別　を定義>>
public enum SubjectKind
{
	/// <summary>
	/// Values are explicit from 1 upward, so a new kind must take an unused number, and existing
	/// numbers must not be renumbered.
	/// </summary>
	COMMON						= 1		,
	PLAYER_INFO					= 2		,	// プレイヤー情報変更
	SNS_INFO					= 3		,	// SNS情報変更
	FRIENDS_INFO				= 4		,	// フレンド情報変更
	TOURNAMENT					= 5		,
	GIFT						= 6		,	// プレゼント
	RANK						= 7		,
	COLLECT_BONUS				= 8		,
	DAILYQUEST					= 9		,
	DAILYLOGIN					= 10	,
	NEWS						= 11	,	// アプリ内ニュース
	HINT						= 12	,	// ヒント
	ACTIVITY					= 13	,	// アクティビティ
	LOBBY_TABLE					= 14	,	// Lobbyのテーブル
	IN_GAME_TABLE				= 15	,	// In-GameのテーブルUI情報
	GAME_STATE					= 16	,	// ゲーム毎の状態
	EMOTION						= 17	,	// エモーション
	PAY_MENT					= 18	,	// Pay-ment情報
	RENAME						= 19	,	// Rename情報
	CLUB						= 20	,	// クラブ情報
	CHAT						= 21	,	// チャット情報
	PACHISLOT					= 22	,
}
// NEW メッセージキューのサブジェクト種別　を定義<<

// delegateステートメントのプロトタイプ＞＞
public delegate void	SushiEvent					();
// delegateステートメントのプロトタイプ＜＜
