/*
 * Defines the states Close, Wait_to_Open and Open; Close is zero, the default.
 */
using UnityEngine;

namespace Game.Play.Gamble{
public enum WHRState{
	Close,
	Wait_to_Open,
	Open
}

}
