/*
 * Integer sound IDs for the five-card poker game. Effect sounds take the values 1 through 11, and
 * the single music entry sits apart at 50.
 */
using UnityEngine;


internal class AudioDefFivePoker
{
	public const int SOUND_DEALCARD = 1;
	public const int SOUND_COLLOECTCARD = 2;
	public const int SOUND_FILPCARD = 3;
	public const int SOUND_GE_BTN = 4;
	public const int SOUND_HOLDCARD = 5;
	public const int SOUND_PEEKCARD = 6;
	public const int SOUND_DICEHITFLOOR = 7;
	public const int SOUND_DICEHITTABLE = 8;
	public const int SOUND_DICECALLBACK = 9;
	public const int SOUND_FORTUNEORCHANGE = 10;
	public const int SOUND_JP = 11;
	public const int MUSIC_GAMBLE = 50;
}
