/// <summary>
/// State of a bingo room as the lobby shows it (cs_bingo_group_info.State).
/// </summary>
public enum eceBingoState
{
	NONE = 0,		// 解析找不到對應的state
	START = 1,		// 已有人加入倒數時間
	WAITING = 2,	// 人數未滿4開放加入，到了時間
	FINISH = 3,		// 結算等待時間
}
