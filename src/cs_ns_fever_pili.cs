/*
 * Plays a fever presentation that pops a bell or star prize into the anchor and runs its sprite
 * animation. playFever enlarges the anchor's parent, then scales the clone up, and the scale
 * tween's completion runs playFeverAnim. That method plays animation 0, and the animation's
 * completion runs feverEndDelay. After 0.5 s feverEndDelay runs feverAnimEnd, which hides the
 * object and calls cb_feverFinish. create must run first.
 */
using UnityEngine;

public class cs_ns_fever_pili : cs_ns_fever_base
{

	public cs_ns_fever_pili()
	{
	
	}

	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find ("scale/obj_sm2Anchor ").gameObject;
		_sm2ObjParent.SetActive (true);
		
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_pili create ==");
		}
	}

	public override void init()
	{
		gameObject.SetActive (false);

		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_pili init ==");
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
			// Scaling the anchor's parent to 1.5 makes everything under the anchor, including the
			// prize, show 1.5 times larger.
			_sm2ObjParent.transform.parent.localScale = new Vector3(1.5f , 1.5f, 1.5f );
			item.transform.parent = _sm2ObjParent.transform;
			item.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			item.transform.localPosition = new Vector3 (20, 0, -5);
			item.layer = 30;
			GMethod.SM2AdjustRenderQueue (item, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			float scaleValue = 1f;
			// After 0.2 s the prize grows from 1% to scale 1 in 0.15 s, which the parent's 1.5
			// turns into 1.5 times its own size, and then playFeverAnim starts.
			Holoville.HOTween.HOTween.To(item.gameObject.transform, 0.15f, new Holoville.HOTween.TweenParms().Prop ("localScale", new Vector3(scaleValue , scaleValue, scaleValue)).Delay (0.2f).OnComplete(playFeverAnim));

		}
	}
	
	private void playFeverAnim()
	{
		if (_sm2ObjParent.transform.childCount > 0) 
		{
			// Child 0 of the anchor is taken as the prize, and its complete delegate carries the
			// chain on to feverEndDelay.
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
			Debug.LogError ("== cs_ns_fever_pili feverAnimEnd ==");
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
