/*
 * Plays a set of tweens on a target object after a delay, then invokes a callback once the longest
 * tween's duration has passed. Tweens are gathered from the enabled HOTweener subclasses and
 * HOTweenSequence components on a mediator object, passed with the target to
 * GMethod.CopyComponent, and cached; later runs restart the cached tweens instead. showTween and
 * hideTween each store the callback and event, then chain delayShow or delayHide, checkShowTween
 * or checkHideTween, and delayCallback. Without a supplied callback, the default destroys the
 * event's source.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("HOTween/"+ "FenmeRel_HOTweenAnimation")]
public class FenmeRel_HOTweenAnimation : MonoBehaviour
{

	[SerializeField]
	public tween_mediator showTweenMediator;

	[SerializeField]
	public tween_mediator hideTweenMediator;

	[SerializeField]
	public GameObject target;


	/// <summary>
	/// Set once the first loading pass finishes; later calls replay the cached _showTweens instead
	/// of loading again.
	/// </summary>
	private bool 					_isLoadShowTween;

	private bool 					_isLoadHideTween;


	[SerializeField]
	public bool						startRun = true;

	[SerializeField]
	public float					startTweenDelayTime;

	[SerializeField]
	public float					hideTweenDelayTime;

	private List<IHOTweener>		_showTweens = new List<IHOTweener>();

	private List<IHOTweener>		_hideTweens = new List<IHOTweener>();

	/// <summary>
	/// Longest duration seen among loaded show and hide tweens; it only grows, e.g. durations 0.5
	/// and 1.2 give 1.2 seconds before the callback.
	/// </summary>
	private float					callbackDelayTime;



	/// <summary>
	/// Overwritten by each showTween or hideTween call and read only when delayCallback fires, so a
	/// later call replaces the callback and event of a pending one.
	/// </summary>
	private HOTweenCallbackFun 		callback_fun;

	private HOTweenAnimEvent 		_event;


	/// <summary>
	/// The target starts hidden; checkShowTween activates it.
	/// </summary>
	void Awake() {
		if (target == null) {
			Debug.LogError("FenmeRel_HOTweenAnimation target tween is null");
			return;
		}

		target.SetActive(false);
	}

	void Start() {
		if (startRun == true) {
			showTween();
		}
	}

	public void showTween(HOTweenCallbackFun onCallback = null, object[] args = null) {
		if (onCallback == null) {
			callback_fun = new HOTweenCallbackFun(onDestroy);
		}
		else {
			callback_fun = new HOTweenCallbackFun(onCallback);
		}

		_event = new HOTweenAnimEvent (this.gameObject, args);

		StartCoroutine(delayShow());
	}

	public void hideTween(HOTweenCallbackFun onCallback = null, object[] args = null) {
		if (onCallback == null) {
			callback_fun = new HOTweenCallbackFun(onDestroy);
		}
		else {
			callback_fun = new HOTweenCallbackFun(onCallback);
		}

		_event = new HOTweenAnimEvent (this.gameObject, args);

		StartCoroutine(delayHide());
	}


	public bool checkShowTween() {
		if (target == null) {
			return false;
		}
		
		// Activated before the mediator check, so the target is shown even when no tweens are
		// found.
		target.SetActive(true);
		
		if (showTweenMediator == null) {
			return false;
		}

		if (_isLoadShowTween == false) {
			Component[] cs = showTweenMediator.gameObject.GetComponents<Component>();

			if (cs.Length == 0) {
				return false;
			}

			for (int i=0; i<cs.Length; i++) {
				// Only strict subclasses of HOTweener and the exact HOTweenSequence type are
				// taken; disabled components are skipped.
				if (cs[i].GetType().IsSubclassOf(typeof(HOTweener))) {
					HOTweener tween = (cs[i] as HOTweener);

					if (tween.enabled == false) {
						continue;
					}

					HOTweener dest_tween = (GMethod.CopyComponent(cs[i], target) as HOTweener);

					if (callbackDelayTime < dest_tween.duration) {
						callbackDelayTime = dest_tween.duration;
					}

					_showTweens.Add(dest_tween);
				}
				else if (cs[i].GetType().Equals(typeof(HOTweenSequence))) {
					HOTweenSequence tween = (cs[i] as HOTweenSequence);

					if (tween.enabled == false) {
						continue;
					}

					HOTweenSequence dest_tween = (GMethod.CopyComponent(cs[i], target) as HOTweenSequence);

					if (callbackDelayTime < dest_tween.duration) {
						callbackDelayTime = dest_tween.duration;
					}

					_showTweens.Add(dest_tween);
				}
			}

			// Loading is marked done even when nothing was found, so later calls take the restart
			// branch and return false.
			_isLoadShowTween = true;

			return (_showTweens.Count > 0);
		}
		else {
			Debug.Log("Tweens reset");
			
			if (_showTweens.Count == 0) {
				return false;
			}

			// Each cached tween is rewound and then played forward.
			for (int i=0; i<_showTweens.Count; i++) {
				IHOTweener t = _showTweens[i];
				t.restart();
				t.play();
			}

			return true;
		}
	}

	public bool checkHideTween() {
		if (hideTweenMediator == null) {
			return false;
		}

		if (target == null) {
			return false;
		}

		// Same loading and restart logic as checkShowTween, with its own cache, but the target's
		// active state is left unchanged.
		if (_isLoadHideTween == false) {
			Component[] cs = hideTweenMediator.gameObject.GetComponents<Component>();

			if (cs.Length == 0) {
				return false;
			}
			
			for (int i=0; i<cs.Length; i++) {
				if (cs[i].GetType().IsSubclassOf(typeof(HOTweener))) {
					HOTweener tween = (cs[i] as HOTweener);
					
					if (tween.enabled == false) {
						continue;
					}
					
					HOTweener dest_tween = (GMethod.CopyComponent(cs[i], target) as HOTweener);
					
					if (callbackDelayTime < dest_tween.duration) {
						callbackDelayTime = dest_tween.duration;
					}
					
					_hideTweens.Add(dest_tween);
				}
				else if (cs[i].GetType().Equals(typeof(HOTweenSequence))) {
					HOTweenSequence tween = (cs[i] as HOTweenSequence);
					
					if (tween.enabled == false) {
						continue;
					}
					
					HOTweenSequence dest_tween = (GMethod.CopyComponent(cs[i], target) as HOTweenSequence);
					
					if (callbackDelayTime < dest_tween.duration) {
						callbackDelayTime = dest_tween.duration;
					}
					
					_hideTweens.Add(dest_tween);
				}
			}

			_isLoadHideTween = true;
			
			return (_hideTweens.Count > 0);
		}
		else {
			Debug.Log("Tweens reset");
			
			if (_hideTweens.Count == 0) {
				return false;
			}
			
			for (int i=0; i<_hideTweens.Count; i++) {
				IHOTweener t = _hideTweens[i];
				t.restart();
				t.play();
			}
			
			return true;
		}
	}


	private IEnumerator delayShow() {
		yield return new WaitForSeconds(startTweenDelayTime);

		// The return value is ignored; the callback is scheduled whether or not any tween was
		// found.
		checkShowTween();

		StartCoroutine (delayCallback ());
	}

	private IEnumerator delayHide() {
		yield return new WaitForSeconds(hideTweenDelayTime);

		checkHideTween();
		
		StartCoroutine (delayCallback ());
	}

	private IEnumerator delayCallback() {
		// Waits the longest loaded duration, on top of the start or hide delay already waited.
		yield return new WaitForSeconds(callbackDelayTime);

		callback_fun(_event);
	}

	private void onDestroy(HOTweenAnimEvent e) {
		DestroyObject (e.sourse);
	}

}
