/*
 * Audio keys for the blackjack table. Voice lines are named by string asset names and sound
 * effects by integer IDs.
 */
using UnityEngine;

internal class AudioDefBlackjack{
	// Voices
	public  const string	VOICE_PLACE_YOUR_BETS		= "voice_place_your_bets";
	public  const string	VOICE_NO_MORE_BETS			= "voice_no_more_bets";
	public  const string	VOICE_YOU_WIN				= "voice_you_win";
	public  const string	VOICE_BL_BLACKJACK			= "voice_blackjack";
	public  const string	VOICE_BL_DEALER_HAS			= "voice_dealer_has";
	public  const string	VOICE_PUSH					= "voice_push";
	
	// Sound Efs.
	public  const int		SOUND_GE_BTN				= 1;
	public  const int		SOUND_GE_FLIP				= 2;
	public  const int		SOUND_GE_HINT				= 3;
	public  const int		SOUND_GE_TIME_TICK			= 4;
	public  const int		SOUND_GE_TIME_UP			= 5;
	public  const int		SOUND_SEAT_SIT				= 6;
	public  const int		SOUND_SEAT_LEAVE			= 7;
	public  const int		SOUND_BET_SWITCH			= 8;
	public  const int		SOUND_BET_COLLECT			= 9;
	public  const int		SOUND_BET_FEW				= 10;
	public  const int		SOUND_BET_ALOT				= 11;
	public  const int		SOUND_CARD_DEAL				= 12;
	public  const int		SOUND_CARD_COLLOECT			= 13;
	public  const int		SOUND_CARD_FILP				= 14;
	public  const int		SOUND_CARD_BUST				= 18;
}
