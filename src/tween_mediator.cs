/*
 * Empty MonoBehaviour listed under the HOTween/TweenMediator component menu.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;


[AddComponentMenu("HOTween/TweenMediator")]
public class tween_mediator : MonoBehaviour {

	void Start () {
	
	}
}
