/*
 * PachiSlot settings: a test flag that is set off, five seats, action type codes 1 to 4 and 9, and
 * two string keys for movie data and its version.
 */
using UnityEngine;

internal class DefPachiSlot {
	public const bool IS_TEST = false;
	public const int MAX_SEAT_NUM = 5;
	public const int PACHISLOT_ACT_TYPE_JOIN_GAME = 1;
	public const int PACHISLOT_ACT_TYPE_SITDOWN = 2;
	public const int PACHISLOT_ACT_TYPE_STAND_UP = 3;
	public const int PACHISLOT_ACT_TYPE_FINISH_SPIN = 4;
	public const int PACHISLOT_ACT_TYPE_REQUEST_NEXT_STATE = 9;
	public const string PACHISLOTMOVIEDATA = "pachislotMovieData";
	public const string PACHISLOTMOVIEVER = "pachiSlotVideoVer";
}
