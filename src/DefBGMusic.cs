/// <summary>
/// Background music ids.
/// </summary>
public enum DefBGMusic
{
	IN_GAME_3 = cs_audio_manager.AUDIO_SLOT_GAME_3,
}
