/*
 * IDs run from 1 to 5, so zero, the default, names no member.
 */
using UnityEngine;

namespace PolarAVG{
// BGM ID
public enum MusicDef{
	Score	= 1,
	Jump,
	Crack,
	Freeze,
	Victory,
}

}
