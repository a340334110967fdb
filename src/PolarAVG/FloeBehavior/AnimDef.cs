/*
 * Lists three animation IDs; Idle is 0, so it is the default value.
 */
using UnityEngine;

namespace PolarAVG.FloeBehavior{
public enum AnimDef
{
	Idle,
	Shake,
	Crack
}

}
