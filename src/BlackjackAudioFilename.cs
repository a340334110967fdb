namespace blackjackData
{
	/// <summary>
	/// Effect ids played as "bonus_{id}"; the numbers are the sound effect ids of AudioDefBlackjack.
	/// </summary>
	public enum BlackjackAudioFilename
	{
		SIT_DOWN = AudioDefBlackjack.SOUND_SEAT_SIT,
		LEAVE = AudioDefBlackjack.SOUND_SEAT_LEAVE,
		SELECT_BET = AudioDefBlackjack.SOUND_BET_SWITCH,
		CLEAN_BET = AudioDefBlackjack.SOUND_BET_COLLECT,
		HIT_AREA = AudioDefBlackjack.SOUND_BET_FEW,
		INSUER_ALL = AudioDefBlackjack.SOUND_BET_ALOT,
	}
}
