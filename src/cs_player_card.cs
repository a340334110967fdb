/// <summary>
/// 玩家卡片的種類.
/// </summary>
public enum cs_player_card
{
	TYPE_IS_HEAD_SHOT_INFO = 1,
}
