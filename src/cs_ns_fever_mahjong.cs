/*
 * Plays a fever presentation that pops a bell or star prize into the animation anchor and runs its
 * sprite animation. playFever scales the clone up, and the scale tween's completion runs
 * playFeverAnim, which plays animation 0 on the clone's PackedSprite. The animation's completion
 * runs feverEndDelay, and that 0.5 s tween's completion runs feverAnimEnd, which hides the object
 * and calls cb_feverFinish. create must run first.
 */
using UnityEngine;

public class cs_ns_fever_mahjong : cs_ns_fever_base
{

	public cs_ns_fever_mahjong()
	{
	
	}

	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find ("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive (true);
		
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_mahjong create ==");
		}
	}

	public override void init()
	{
		gameObject.SetActive (false);

		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_mahjong init ==");
		}
	}

	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive (true);
		GameObject item = null;
		if (fever_type == 1)
		{
			item = (GameObject)Object.Instantiate (prize_object.transform.Find("fever_bell").gameObject);
		}
		else if (fever_type == 2)
		{
			item = (GameObject)Object.Instantiate (prize_object.transform.Find("fever_star").gameObject);
		}
		if (item != null) 
		{
			item .transform.parent = _sm2ObjParent.transform;
			item.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			// This position is replaced just below by one chosen per type: the bell goes to (0, 0,
			// -5) and the star to (0, -70, -5).
			item.transform.localPosition = new Vector3 (0, -90, 0);
			item.layer = 30;
			GMethod.SM2AdjustRenderQueue (item, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			if (fever_type == 1)
			{
				item.transform.localPosition = new Vector3(0 , 0f, -5);
			}
			if (fever_type == 2)
			{
				item.transform.localPosition = new Vector3(0 , -70, -5);
			}
			// After a 0.2 s delay the prize grows from 1% to 1.3 scale in 0.15 s, so its animation
			// starts at 0.35 s.
			Holoville.HOTween.HOTween.To(item.gameObject.transform, 0.15f, new Holoville.HOTween.TweenParms().Prop ("localScale", new Vector3(1.3f , 1.3f, 1.3f)).Delay (0.2f).OnComplete(playFeverAnim));

		}
	}
	
	private void playFeverAnim()
	{
		if (_sm2ObjParent.transform.childCount > 0) 
		{
			// Child 0 of the anchor is taken as the prize, and only the complete delegate carries
			// the chain on to the end.
			GameObject item = _sm2ObjParent.transform.GetChild (0).gameObject;
			PackedSprite sprite = item.GetComponent<PackedSprite> ();
			sprite.PlayAnim (0);
			sprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb) 
	{
		Holoville.HOTween.HOTween.To (_sm2ObjParent.transform, 0.5f, new Holoville.HOTween.TweenParms ().Prop ("localScale", new Vector3 (1f, 1f, 1f)).OnComplete(feverAnimEnd));
	}    

	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_mahjong feverAnimEnd ==");
		}
		gameObject.SetActive (false);
		if (cb_feverFinish != null) 
		{
			cb_feverFinish ();
		}
	}

	public override void playFull(int full_type, GameObject prize_object)
	{
		// _isShowFullBg is not set here, so the base implementation sees whatever value it already
		// holds.
		base.playFull (full_type, prize_object);
		
	}

}
