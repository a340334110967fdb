/*
 * A scatter game that fades its background and buttons in on start and out on end. It accepts one
 * touch per round, then calls End after the touch's waiting time plus one second. OnReset clears
 * the lock so the next round can take a touch again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_ScatterGameBabylon : cs_AbstructScatterGame
{
	GameObject music;

	private bool locked;

	protected override void OnInit()
	{
	}

	protected override void OnCreate()
	{
	}

	/// <summary>
	/// Each sprite is made fully transparent first and then tweened to opaque over one second; the
	/// one-second wait keeps the start coroutine running until those tweens finish.
	/// </summary>
	protected override IEnumerator OnStarGame()
	{		
		PackedSprite ps = _background.GetComponentInChildren<PackedSprite>();
		ps.SetColor(new Color(1f, 1f, 1f, 0f));
		HOTween.To(ps, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
		
		PackedSprite[] btnSprits = _btnManager.buttonSprite;
		for (int i = 0; i < btnSprits.Length; i++)
		{
			btnSprits[i].SetColor(new Color(1f, 1f, 1f, 0f));
			HOTween.To(btnSprits[i], 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
		}
		
		yield return new WaitForSeconds(1f);
	}

	protected override void OnPlay() { }

	protected override void OnClose() { }

	/// <summary>
	/// The locked flag lets only the first touch through until OnReset. End runs WaitingTime + 1
	/// seconds later, so a WaitingTime of 0.5 ends the game after 1.5 seconds.
	/// </summary>
	protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
	{
		if (locked) return;
		locked = true;
		
		base.OnTouchActionDown(obj, e);
		DelayCall(e.WaitingTime + 1f, () =>
		{
			End();
		});
	}

	protected override IEnumerator OnSkip()
	{
		yield break;
	}

	/// <summary>
	/// Reverses the start fade: background and buttons tween to alpha 0 over one second, and the
	/// coroutine waits that same second.
	/// </summary>
	protected override IEnumerator OnEnd(ScatterGameResult gameScript)
	{
		PackedSprite ps = _background.GetComponentInChildren<PackedSprite>();
		HOTween.To(ps, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
		
		PackedSprite[] btnSprits = _btnManager.buttonSprite;
		for (int i = 0; i < btnSprits.Length; i++)
		{
			HOTween.To(btnSprits[i], 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
		}
		
		yield return new WaitForSeconds(1f);
	}

	protected override void OnReset()
	{
		locked = false;
	}
	
	protected override ScatterGameResult GetDefaultGameResult()
	{
		return GetGameResult(DefaultResultOrder);
	}
}
