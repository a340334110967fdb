/// <summary>
/// Music indexes of cs_audio_manager used by the lobby, and the player-setting flag of the first
/// auto-skip hint.
/// </summary>
internal class DefSound
{
	public const int SLOTTABLE_LOBBY_MUSIC = cs_audio_manager.AUDIO_LOBBY;
	// Back from the VIP room to the slot lobby.
	public const int SPIN_BACKMUSIC = cs_audio_manager.AUDIO_LOBBY;
	public const int VIP_ROOM_MUSIC = cs_audio_manager.AUDIO_VIPLOBBY;

	// cs_ngui_diamondstardust_menu saves the same flag as sendClientAction(42, 7, 1).
	public const int AutoSkipFlag = 7;
}
