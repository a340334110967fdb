/*
 * Deactivates its own GameObject once delaySeconds have passed after each enable, using a
 * coroutine started from OnEnable.
 */
using UnityEngine;
using System.Collections;

public class FenmeRel_DelayDisable : MonoBehaviour {
	public float delaySeconds;
	
	void Awake () {
	}
	
	void OnEnable()
	{
		StartCoroutine( DelayEnable() );
	}
	
	void OnDisable()
	{
		StopCoroutine( DelayEnable() );
	}
	
	IEnumerator DelayEnable()
	{
		while(true)
		{
			yield return new WaitForSeconds( delaySeconds );
			break;
		}
		

		gameObject.SetActive( false );
	}
}
