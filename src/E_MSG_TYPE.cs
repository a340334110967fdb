/// <summary>
/// 競賽視窗收到的通知參數位置: the lobby table download notices (index, progress, downloaded) and
/// the player's score update (TournamentSubjectMsg.UPDATE_PLAYER_DATA).
/// </summary>
public enum E_MSG_TYPE
{
	index = 0,
	progress = 1,
	check_downloaded = 2,

	score = 0,
	spin = 1,
	total_spin = 2,
	club_score = 3,
	club_user_spin = 4,
	club_user_total_spin = 5,
	luckyTsatus = 6,
	luckyTsatus_flash = 7,
}
