/// <summary>
/// Whether a bingo room can be joined, as the server answers.
/// </summary>
public enum eceBingoLobbyState
{
	NONE = 0,						// 無法解析id
	CANJOIN = 1,					// 此分組開放加入
	TOOMANY = 2,					// 此分組人數過多不開放加入已進入倒數結算
	WAITING = 3,					// 此分組時間過久，結算過場中
	WAITING_FOR_MORE_PLAYER = 4,	// [準備開始遊戲]該分組人數過少，無法進行遊戲
}
