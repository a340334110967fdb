/*
 * Plays this object's UIPlayTween forward when it enters a collider whose GameObject is named
 * "Trigger".
 */
using UnityEngine;

public class cs_ngui_dailylogin_move : MonoBehaviour {
	private void Start () {
	
	}

	private void Update () {
	
	}

	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "Trigger"){
			gameObject.GetComponent<UIPlayTween>().Play(true);
		}
	}
}
