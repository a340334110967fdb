/*
 * Pairs a source GameObject with an optional array of event parameters.
 */
using UnityEngine;

public class HOTweenAnimEvent{
	public GameObject sourse;
	public object[] param;
	public HOTweenAnimEvent(GameObject go,object[] o = null){
		sourse = go;
		param = o;
	}
}
