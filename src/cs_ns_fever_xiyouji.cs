/*
 * Plays this theme's fever effect by chaining completion callbacks. playFever clones a bell or
 * star sprite under the sm2 anchor and scales it up, then playFeverAnim runs its sprite animation.
 * When that ends, feverEndDelay starts a half-second tween on the anchor, and feverAnimEnd hides
 * this object and calls cb_feverFinish. playFull handles type 1 itself and passes other types to
 * the base class.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using DataTable;

public class cs_ns_fever_xiyouji : cs_ns_fever_base
{
	public override void create (){

		// The anchor found here is the parent playFever uses for its clones, so create must run
		// first.
		_sm2ObjParent = gameObject.transform.Find( "scale/obj_sm2Anchor " ).gameObject;
		_sm2ObjParent.SetActive( true );

		if( GameConfig.DEBUG )
			Debug.LogWarning( "== cs_ns_fever_xiyouji create ==" );
		
	}
	
	public override void init(){
		gameObject.SetActive( false );
		if( GameConfig.DEBUG )
			Debug.LogWarning( "== cs_ns_fever_xiyouji init ==" );
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
		
		gameObject.SetActive(true);
		
		GameObject feverAnimOb = null;
		
		// Fever types other than 1 or 2 clone nothing, so no later step runs and cb_feverFinish is
		// not called.
		if(fever_type == 1)
		{
			feverAnimOb = MonoBehaviour.Instantiate(prize_object.transform.Find("fever_bell").gameObject) as GameObject;
		}
		else if(fever_type == 2)
		{
			feverAnimOb = MonoBehaviour.Instantiate(prize_object.transform.Find("fever_star").gameObject) as GameObject;
		}
		
		if(feverAnimOb != null)
		{
			feverAnimOb.transform.parent = _sm2ObjParent.transform;
			// The clone starts at 0.01 scale, then after 0.2s grows over 0.15s to 1.3 (bell) or
			// 1.15 (star).
			feverAnimOb.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			feverAnimOb.transform.localPosition = new Vector3(0, 0, -5.0f);
			
			feverAnimOb.layer = (int)Def_Layer.PACHI_LIGHT;
			
			GMethod.SM2AdjustRenderQueue(feverAnimOb, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			
			float newScale = 1.3f;
			
			if(fever_type == 2){
				newScale = 1.15f;
			}
			
			TweenParms tw_2 = new TweenParms().Prop("localScale", new Vector3(newScale, newScale, newScale)).Delay(0.2f).OnComplete(playFeverAnim);
			HOTween.To(feverAnimOb.gameObject.transform, 0.15f, tw_2);
			
		}
	}
	
	private void playFeverAnim()
	{
		// Plays the anchor's first child, taking it to be the clone made by playFever.
		if(_sm2ObjParent.transform.childCount > 0)
		{
			GameObject feverAnim = _sm2ObjParent.transform.GetChild(0).gameObject;
			
			PackedSprite sps_feverAnim = feverAnim.GetComponent<PackedSprite>();
			sps_feverAnim.PlayAnim(0);
			
			sps_feverAnim.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb)
	{
		// Tweens the anchor, not the clone, to unit scale before finishing.
		TweenParms tw = new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).OnComplete(feverAnimEnd);
		
		HOTween.To(_sm2ObjParent.transform, 0.5f, tw);
	}
	
	private void feverAnimEnd()
	{
		
		if( GameConfig.DEBUG )
			Debug.LogWarning( "== cs_ns_fever_xiyouji feverAnimEnd ==" );
		
		gameObject.SetActive(false);
		
		if(cb_feverFinish != null)
			cb_feverFinish();
		
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		if(full_type == 1)
		{
			playFull_SM2Anim(prize_object.transform.Find("normal_fruitSelf").gameObject);
		}
		else
		{
			base.playFull(full_type, prize_object);
		}
	}
}
