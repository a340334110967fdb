/// <summary>
/// 競賽中的遊戲種類 (DefGameID).
/// </summary>
public enum E_GameKind
{
	GAME_KIND_ID_LIMITED = DefGameID.SLOT,			// 老虎機 (限轉數)
	GAME_KIND_ID_HORSERACE = DefGameID.HORSERACING,	// 賽馬
}
