/// <summary>
/// Background music ids of the five-card poker table (cs_audio_manager's music slots).
/// </summary>
public enum audio_effect_ctrl
{
	IN_GAME_BACKGROUND = cs_audio_manager.AUDIO_SLOT_GAME,
}
