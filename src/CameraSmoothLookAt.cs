/*
 * An empty MonoBehaviour: Start and Update do nothing.
 */
using UnityEngine;

public class CameraSmoothLookAt : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
