/*
 * Environment codes 0 to 4, one for each named environment.
 */
using UnityEngine;


internal class DefEnvironment  {
	public const int FCTS = 0;
	public const int BETA = 1;
	public const int RE = 2;
	public const int FC95 = 3;
	public const int FC35 = 4;
}
