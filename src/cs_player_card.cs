/// <summary>
/// 玩家卡片的種類.
/// </summary>
public enum cs_player_card
{
	TYPE_IS_HEAD_SHOT_INFO = 0,	// cs_ngui_player_info reads type 0 as the profile (1 is achievements)
}
