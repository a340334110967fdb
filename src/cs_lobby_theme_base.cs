/*
 * Empty Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class cs_lobby_theme_base : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
