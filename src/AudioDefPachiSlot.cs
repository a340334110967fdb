/*
 * Audio clip names for the PachiSlot game, kept as string keys. There are six numbered sound
 * effects and four music tracks, and each key is a fixed asset name.
 */
using UnityEngine;


internal class AudioDefPachiSlot
{
	public const string SOUND_ONE = "au_ge_01";
	public const string SOUND_TWO = "au_ge_16";
	public const string SOUND_THREE = "au_sl_01";
	public const string SOUND_FOUR = "au_ge_05";
	public const string SOUND_FIVE = "au_sl_02";
	public const string SOUND_SIX = "au_sl_xy_s03";

	public const string MUSIC_OPENING = "music_opening";
	public const string MUSIC_ST_1 = "music_st_1";	
	public const string MUSIC_BONUS = "music_bonus";	
	public const string MUSIC_SBONUS = "music_sbonus";
}
