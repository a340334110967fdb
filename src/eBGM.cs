/// <summary>
/// 背景音樂.
/// </summary>
public enum eBGM
{
	LOGIN_BGM = cs_audio_manager.AUDIO_LOGIN,
	LOBBY_BGM = cs_audio_manager.AUDIO_LOBBY,
}
