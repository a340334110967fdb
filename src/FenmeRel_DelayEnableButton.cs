/*
 * Re-enables a UIButton a set time after FireDelayEnable records a click, and on each re-enable
 * either finishes or resumes that wait using the stored UTC click time.
 */
using UnityEngine;
using System;
using System.Collections;

public class FenmeRel_DelayEnableButton : MonoBehaviour {
	// To handle disabled and enabled again by other component outside.
	private System.DateTime _clickTimeStamp;
	
	public float delaySeconds;
	private UIButton _button; 
	
	void Awake () {
	}
	
	void OnEnable()
	{
		if( _button == null )
		{
			_button = GetComponent<UIButton>();
		}
		
		if( _button == null )
		{
			// Without a UIButton the component switches itself off and does nothing until it is
			// enabled again.
			this.enabled = false;
			return;
		}
		
		if( !_button.isEnabled )
		{
			// Before any click the timestamp is DateTime.MinValue, so the elapsed time is huge and
			// the button is enabled at once. Example: with a 3 s delay, re-enabling 1.2 s after a
			// click waits the remaining 1.8 s.
			float elapsedSeconds = (float)System.DateTime.UtcNow.Subtract(_clickTimeStamp).TotalSeconds;
			if( elapsedSeconds >= delaySeconds ) 
			{
				_button.isEnabled = true;
			}
			else
			{
				StartCoroutine( DelayEnable( delaySeconds - elapsedSeconds ) );
			}
		}
	}
	
	void OnDisable()
	{
	}
	
	public void FireDelayEnable()
	{
		if( _button != null )
		{
			_clickTimeStamp = DateTime.UtcNow;
			StartCoroutine( DelayEnable( delaySeconds ) );
		}
	}
	
	IEnumerator DelayEnable( float seconds )
	{
		while(true)
		{
			yield return new WaitForSeconds( seconds );
			break;
		}
		
		if( _button != null )
		{
			_button.isEnabled = true;
		}
	}
}
