/*
 * Plays a fever presentation that shows a newspaper and slides a magnifier instead of cloning a
 * prize. playFever finds both objects by absolute scene path on first use, hides this object,
 * shows them and moves the magnifier up and right over 0.7 s. It also starts a 1.5 s stage tween
 * whose completion runs feverAnimEnd. feverAnimEnd hides this object and both scene objects, moves
 * the magnifier back by the same offset and calls cb_feverFinish. create must run first because
 * the stage and label come from it.
 */
using UnityEngine;

public class cs_ns_fever_sherlock : cs_ns_fever_base
{
	private GameObject _obj_fever_stage;
	private GameObject _obj_fever_blueCircle;
	private GameObject _obj_fever_feverImg;
	private GameObject _obj_fever_label;
	private GameObject _obj_newspaper;
	private GameObject _obj_magnifier;

	public cs_ns_fever_sherlock()
	{
	
	}

	public override void create()
	{
		_obj_fever_stage = gameObject.transform.Find("scale/bg_stage").gameObject;
		_obj_fever_blueCircle = gameObject.transform.Find("scale/bg_circle").gameObject;
		_obj_fever_feverImg = gameObject.transform.Find("scale/sprite_fever").gameObject;
		_obj_fever_label = gameObject.transform.Find("scale/obj_label").gameObject;
		_sm2ObjParent = gameObject.transform.Find ("scale/obj_sm2Anchor").gameObject;
		_sm2ObjParent.SetActive (true);
		
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_fruit create ==");
		}
	}

	public override void init()
	{
		gameObject.SetActive (false);
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_fruit init ==");
		}
	}

	public override void playFever(int fever_type, GameObject prize_object)
	{
		// Both objects are looked up by full scene path when not yet known. They must exist under
		// slot_game_0's panel_sherlock_kind(Clone).
		if (_obj_newspaper == null)
			_obj_newspaper = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/nineSquare_main_game/slot_game_0/panel_sherlock_kind(Clone)/newspaper");
		if (_obj_magnifier == null)
			_obj_magnifier = GameObject.Find ("SpriteLayer_Root/SpriteLayer_Camera/nineSquare_main_game/slot_game_0/panel_sherlock_kind(Clone)/Magnifier_sm2");
		// This object is hidden here, while the newspaper and magnifier shown next live elsewhere
		// in the scene.
		gameObject.SetActive (false);
		_obj_newspaper.SetActive (true);
		_obj_magnifier.SetActive (true);

		// The target is +90 in x and +224 in y from the current position; for example, a magnifier
		// at (10, -200) ends at (100, 24).
		Vector3 magPosition = new Vector3 (_obj_magnifier.transform.localPosition.x + 90, _obj_magnifier.transform.localPosition.y + 224, _obj_magnifier.transform.localPosition.z);
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localPosition", magPosition);
		tweenParms.Ease (Holoville.HOTween.EaseType.Linear);
		Holoville.HOTween.HOTween.To(_obj_magnifier.transform, 0.7f, tweenParms);
		// This stage tween paces the fever: when it completes at 1.5 s it runs feverAnimEnd, after
		// the 0.7 s magnifier move has ended.
		Holoville.HOTween.HOTween.To (_obj_fever_stage.transform, 1.5f, new Holoville.HOTween.TweenParms ().Prop ("localScale", new Vector3(1f , 1f, 1f)).OnComplete(feverAnimEnd));
	}
	
	
	private void playFeverAnim()
	{
		// Plays animation 0 on the anchor's first child, and its completion leads through
		// feverEndDelay to feverAnimEnd after a further 1 s.
		if (_sm2ObjParent.transform.childCount > 0) 
		{
			GameObject item = _sm2ObjParent.transform.GetChild (0).gameObject;
			PackedSprite sprite = item.GetComponent<PackedSprite> ();
			sprite.PlayAnim (0);
			sprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb) 
	{
		Holoville.HOTween.HOTween.To(_obj_fever_stage.transform, 1f , new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1 , 1, 1)).OnComplete(feverAnimEnd));
	}    
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_fruit feverAnimEnd ==");
		}	
		if (_obj_fever_label.transform.childCount > 0) 
		{
			GameObject item = _obj_fever_label.transform.GetChild (0).gameObject;
			item.transform.parent = null;
			Object.Destroy (item.gameObject);
		}
		gameObject.SetActive (false);
		_obj_newspaper.SetActive (false);
		_obj_magnifier.SetActive (false);
		// Subtracting the same +90, +224 offset returns the magnifier to where playFever found it,
		// because the 0.7 s move is done before this runs at 1.5 s, so the next play starts from
		// the same spot.
		Vector3 magPosition = new Vector3 (_obj_magnifier.transform.localPosition.x - 90, _obj_magnifier.transform.localPosition.y - 224, _obj_magnifier.transform.localPosition.z);
		_obj_magnifier.transform.localPosition = magPosition;
		
		if (cb_feverFinish != null) 
		{
			cb_feverFinish ();
		}
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		// The flag is set before delegating, so the base implementation sees false for this
		// variant.
		_isShowFullBg = false;
		base.playFull (full_type, prize_object);
	}
}
