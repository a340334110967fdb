/*
 * Plays a fever presentation that pops a bell or star prize into the animation anchor and then
 * flashes a background light. playFever grows and moves the prize, and the move's completion calls
 * showLight, which shows the light and starts feverEndDelay. When that 0.8 s tween completes, it
 * runs feverAnimEnd, which hides the light and the object and calls cb_feverFinish. create must
 * run first; it also hides the light and adjusts the render queue of each of its children.
 */
using UnityEngine;

public class cs_ns_fever_luckydiner : cs_ns_fever_base
{
	private GameObject _obj_bg_light;

	public cs_ns_fever_luckydiner()
	{
	
	}

	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find ("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive (true);
		_obj_bg_light = gameObject.transform.Find ("scale/sprite_bg_light").gameObject;
		_obj_bg_light.SetActive (false);
		// Each child of the light gets its render queue set once here, because later the light is
		// only switched on and off.
		for (int i = 0; i < _obj_bg_light.transform.childCount; i++) 
		{
			GameObject item = _obj_bg_light.transform.GetChild(i).gameObject;
			GMethod.SM2AdjustRenderQueue (item, DefNguiOrder.NINESQUARE_FEVERGET, 1);
		}

		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_luckydiner create ==");
		}
	}

	public override void init()
	{
		gameObject.SetActive (false);
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_luckydiner init ==");
		}
	}

	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive (true);
		
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_luckydiner playFever ==");
		}
		GameObject item = null;
		// Only 1 and 2 produce a prize; any other value leaves the object shown with nothing
		// animating and no finish callback.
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
			item.transform.parent = _sm2ObjParent.transform;
			item.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			item.transform.localPosition = new Vector3 (0, -100, 0);
			item.layer = 30;
			GMethod.SM2AdjustRenderQueue (item, DefNguiOrder.NINESQUARE_FEVERGET, 2);
			Holoville.HOTween.HOTween.To(item.gameObject.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop ("localScale", new Vector3(1f , 1f, 1f)));
			// This runs together with the 0.4 s grow: over 0.5 s the prize moves from y -100 to y
			// -10 with a back ease that overshoots, and then showLight runs.
			Holoville.HOTween.HOTween.To(item.gameObject.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop ("localPosition", new Vector3(0 , -10, 0)).Ease (Holoville.HOTween.EaseType.EaseInOutBack).OnComplete(showLight));

		}
	}

	private void showLight()
	{
		_obj_bg_light.SetActive (true);
		feverEndDelay ();
	}

	/// <summary>
	/// The optional SpriteBase parameter lets showLight call this directly with no argument.
	/// </summary>
	private void feverEndDelay(SpriteBase sb = null) 
	{
		Holoville.HOTween.HOTween.To(_obj_bg_light.transform, 0.8f , new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1 , 1, 1)).OnComplete(feverAnimEnd));
	}    
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG) 
		{
			Debug.LogError ("== cs_ns_fever_luckydiner feverAnimEnd ==");
		}	
		_obj_bg_light.SetActive (false);
		gameObject.SetActive (false);
		if (cb_feverFinish != null) 
		{
			cb_feverFinish ();
		}
	}

	public override void playFull(int full_type, GameObject prize_object)
	{
		_isShowFullBg = true;
		base.playFull (full_type, prize_object);
	}
	
}
