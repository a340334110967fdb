/*
 * Player animation IDs, plus one-method interfaces for jump and landing behaviors.
 */
using UnityEngine;

namespace PolarAVG.PlayerBehavior{
public enum AnimDef
{
	Idle,
	Jump,
	Victory,
	Landing,
	Shake1,
	Shake2,
	Safe,
	Tumble,
	Freeze
}

internal interface IJumpBehavior
{
	void Jump();
}

internal interface ILandingBehavior
{
	void Play();
}

}
