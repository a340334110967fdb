/*
 * Base type declaring Init and End hooks that take untyped parameter arrays.
 */
using UnityEngine;

public abstract class ABonusGameObjectBase {

	public abstract void Init ( params object[] param);
	public abstract void End ( params object[] param);

}
