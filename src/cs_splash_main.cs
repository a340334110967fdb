/*
 * Plays the splash screens in order while the _Login scene loads in the background, then lets that
 * scene activate. Awake makes the mask fully opaque and hides every splash, and Start runs
 * coShowSplash. coShowSplash holds back scene activation until coShowSingle has faded each splash
 * in and, except for the last, out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cs_splash_main : MonoBehaviour
{
	public UIRect mask;
	public GameObject[] splashes;
	
	void Awake()
	{
		
		mask.alpha = 1;
		
		for ( int i = 0; i < splashes.Length; ++ i ){
			splashes[i].SetActive( false );
		}
	}
	void Start()
	{
		StartCoroutine( coShowSplash() );
	}
	
	IEnumerator coShowSplash()
	{
		AsyncOperation ao = SceneManager.LoadSceneAsync( "_Login" );
		// With activation held back, loading can go on while the splashes play. The switch to
		// _Login waits until allowSceneActivation is set back to true after the loop.
		ao.allowSceneActivation = false;
		
		yield return null;

		for ( int i = 0; i < splashes.Length; ++ i ){
			
			// Null entries are skipped. If the last entry is null, the splash before it still
			// fades out, because it was passed end = false.
			if ( splashes[i] == null ) continue;
			
			if ( i == splashes.Length - 1 ){
				yield return coShowSingle( splashes[i], true );
			}else{
				yield return coShowSingle( splashes[i], false );
			}
		}

		ao.allowSceneActivation = true;
	}
	
	IEnumerator coShowSingle( GameObject go, bool end = false )
	{
		go.SetActive( true );
		
		// Fades the mask's alpha to 0 over one second to reveal the splash. The loop polls
		// tween.enabled each frame until the tween stops.
		TweenAlpha tween = TweenAlpha.Begin(  mask.gameObject, 1, 0 );
		tween.method = UITweener.Method.Linear;
		tween.steeperCurves = false;
		
		while( tween.enabled ){
			yield return null;
		}
		
		yield return new WaitForSeconds( 1.2f );
		
		// The last splash stays visible under a clear mask, so the login scene replaces it
		// directly.
		if ( end ) yield break;
		
		// Fading the mask back to 1 over 0.3 s covers the splash before it is hidden. Each
		// non-final splash therefore takes about 1 + 1.2 + 0.3 = 2.5 seconds.
		tween = TweenAlpha.Begin(  mask.gameObject, 0.3f, 1 );
		tween.method = UITweener.Method.Linear;
		tween.steeperCurves = false;
		
		while( tween.enabled ){
			yield return null;
		}
		
		go.SetActive( false );
	}
}
