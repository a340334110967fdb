/*
 * Two horse-racing receive codes, whose values of 98 and 99 hold within this class only.
 */
using UnityEngine;

public class ProtocolHorseRacingRecv
{
	public const int PRT_RACING_PROCESS_DATAS     = 98;
	public const int PRT_RACING_END_DATAS         = 99;
}
