/*
 * Plays one variant's fever presentation. playFever clones a bell or star prize from prize_object
 * into the anchor and clones the prize's word image into the label. It then grows the stage and
 * bounces the prize, and completion callbacks carry control onward. The last step of that tween
 * chain runs playFeverAnim, which plays the prize's sprite animation. That animation's completion
 * runs feverEndDelay, and its tween's completion runs feverAnimEnd, which removes the word clone,
 * hides the object and calls cb_feverFinish. create must run first because every handler uses the
 * children it looks up, and init hides the object until a fever is played.
 */
using UnityEngine;

public class cs_ns_fever_fruit : cs_ns_fever_base
{
	private GameObject _obj_fever_stage;
	private GameObject _obj_fever_blueCircle;
	private GameObject _obj_fever_feverImg;
	private GameObject _obj_fever_label;
	

	public cs_ns_fever_fruit()
	{
	
	}

	public override void create()
	{
		// Paths are relative to this object and Find returns null for a missing child, so a
		// changed hierarchy throws here on .gameObject instead of partway through a fever.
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
		// Stays hidden until playFever activates it again.
		gameObject.SetActive (false);
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_fruit init ==");
		}
	}

	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive (true);
		
		// The stage starts at 1% scale, and the first step of sequence1 grows it back to 1.
		_obj_fever_stage.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_fruit playFever ==");
		}	
		GameObject item = null;
		GameObject word_item = null;
		// Only 1 (bell) and 2 (star) produce a clone; any other value leaves item null, so nothing
		// animates, the object stays active and cb_feverFinish is not called.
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
			// The clone must sit under the anchor, because playFeverAnim later looks it up as the
			// anchor's first child.
			item.transform.parent = _sm2ObjParent.transform;
			item.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			item.transform.localPosition = new Vector3 (0, -90, 0);
			item.layer = 30;
			GMethod.SM2AdjustRenderQueue (item, DefNguiOrder.NINESQUARE_FEVERGET, 1);

            PackedSprite prizeItem = item.transform.GetComponent<PackedSprite>();
            // A zero-duration tween makes the sprite fully transparent at once, so the fade-in at
            // 0.8 s starts from alpha 0.
            Holoville.HOTween.HOTween.To(prizeItem , 0 , new Holoville.HOTween.TweenParms().Prop("Color", new Color(1,1,1,0)));
			
			// The word sprite is cloned from the prize clone's own wordImg child and moved under
			// the label, where feverAnimEnd destroys it as the label's first child.
			word_item = (GameObject)Object.Instantiate(item.transform.Find("wordImg").gameObject);			
			word_item.transform.parent = _obj_fever_label.transform;
			word_item.transform.localScale = new Vector3(1 , 1 , 1);
			word_item.transform.localPosition = Vector3.zero;
			word_item.layer = 30;
			GMethod.SM2AdjustRenderQueue (word_item, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			PackedSprite prizeWordItem = word_item.transform.GetComponent<PackedSprite>();
			Holoville.HOTween.HOTween.To(prizeWordItem , 0 , new Holoville.HOTween.TweenParms().Prop("Color", new Color(1,1,1,0)));
			
			// These two run alongside sequence1: from 0.8 s to 0.95 s the prize fades to opaque
			// and grows from 1% to full scale.
			Holoville.HOTween.HOTween.To (prizeItem, 0.15f, new Holoville.HOTween.TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)).Delay (0.8f));
			Holoville.HOTween.HOTween.To (item.transform, 0.15f, new Holoville.HOTween.TweenParms ().Prop ("localScale", new Vector3 (1f, 1f, 1f)).Delay (0.8f));

			// Trace: the stage grows from 0 to 0.6 s, then after a 0.1 s gap the prize rises to y
			// 100 by 0.95 s and drops to y 0 by 1.1 s, when playFeverAnim runs.
			Holoville.HOTween.Sequence sequence1 = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
			sequence1.Append (Holoville.HOTween.HOTween.To (_obj_fever_stage.gameObject.transform, 0.6f, new Holoville.HOTween.TweenParms ().Prop ("localScale", new Vector3(1f , 1f, 1f))));
			sequence1.Append (Holoville.HOTween.HOTween.To (item.gameObject.transform, 0.25f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", new Vector3(0 , 100 , 0)).Ease (Holoville.HOTween.EaseType.EaseOutCubic).Delay(0.1f)));
			sequence1.Append (Holoville.HOTween.HOTween.To (item.gameObject.transform, 0.15f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 0)).Ease (Holoville.HOTween.EaseType.EaseInCubic).OnComplete(playFeverAnim)));
			sequence1.Play ();


            // Independent of sequence1: after its 1 s delay the fever image moves to y -65,
            // settles at y -90, and then the word fades in, so it ends about 1.5 s in.
            Holoville.HOTween.Sequence sequence3 = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
			sequence3.Append (Holoville.HOTween.HOTween.To (_obj_fever_feverImg.gameObject.transform, 0.25f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", new Vector3 (-90, -65, -10)).Delay (1f)));
			sequence3.Append (Holoville.HOTween.HOTween.To (_obj_fever_feverImg.gameObject.transform, 0.15f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", new Vector3 (-90, -90, -10))));
			sequence3.Append (Holoville.HOTween.HOTween.To (prizeWordItem, 0.1f, new Holoville.HOTween.TweenParms ().Prop ("Color", new Color (1, 1, 1, 1))));
			sequence3.Play ();
		}
	}


	private void playFeverAnim()
	{
		_obj_fever_blueCircle.SetActive (true);
		if (_sm2ObjParent.transform.childCount > 0) 
		{
			// Child 0 of the anchor is taken as the prize, and the anim-complete delegate is the
			// only thing that carries the chain on to feverEndDelay.
			GameObject item = _sm2ObjParent.transform.GetChild (0).gameObject;
			PackedSprite sprite = item.GetComponent<PackedSprite> ();
			sprite.PlayAnim (0);
            sprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}

    private void feverEndDelay(SpriteBase sb) 
    {
        // The stage already reached scale 1 in sequence1, so this tween only waits 0.5 s before
        // feverAnimEnd runs.
        Holoville.HOTween.HOTween.To(_obj_fever_stage.transform, 0.5f , new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1 , 1, 1)).OnComplete(feverAnimEnd));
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
			// Detaching first removes the clone from the label at once, because Destroy only takes
			// effect at the end of the frame.
			item.transform.parent = null;
			Object.Destroy (item.gameObject);
		}
		gameObject.SetActive (false);

		if (cb_feverFinish != null) 
		{
			cb_feverFinish ();
		}
	}

	public override void playFull(int full_type, GameObject prize_object)
	{
		// The flag is set before delegating, so the base implementation sees true for this
		// variant.
		_isShowFullBg = true;
		base.playFull (full_type, prize_object);
	}


}
