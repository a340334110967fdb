/*
 * Shows two overlays for this table: a fever background cloned from cs_slot_main's feverObject,
 * and a single wild banner cloned from a show child of prize_object. Each overlay is held in one
 * field so that its hide method can destroy it and reset the field. The hide calls therefore do
 * nothing when no overlay is shown.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class cs_slot_prize_manager_poseidon : cs_slot_prize_manager {

	/// <summary>
	/// The only live wild banner; showOtherShow destroys it before making another, so at most one
	/// exists.
	/// </summary>
	GameObject _obj_wildshow;

	/// <summary>
	/// 在滾輪layer下新增一個背景用來靠齊位置.
	/// </summary>
	public override void showOtherOverall(){
		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;

		// spin圖
		_obj_overall = UnityEngine.Object.Instantiate(cs_slot_main.getInstance.feverObject) as GameObject;
		_obj_overall.transform.parent = gameObject.transform;
		_obj_overall.transform.localScale = new Vector3(1F,1F,1F);
		_obj_overall.transform.localPosition = Vector3.zero;
		// The first child of the clone must carry the PackedSprite that plays the intro.
		GameObject sprite = _obj_overall.transform.GetChild(0).gameObject;
		PackedSprite packed = sprite.GetComponent("PackedSprite") as PackedSprite;
		packed.PlayAnim(0);
	}
	/// <summary>
	/// 移除背景.
	/// </summary>
	public override void hideOtherOverall(){
		if(_obj_overall==null) {
			return ; 
		}
		UnityEngine.Object.Destroy(_obj_overall);
		_obj_overall = null;
	}

	/// <summary>
	/// 創造wild出現動畫.
	/// </summary>
	/// <param name="Param">符號.</param>
	/// <param name="shownumber">prefab是用一個符號創造，若是連線大於一顆看要加幾顆文字.</param>
	public override void showOtherShow(float col , int shownumber){
		if(_obj_wildshow != null){
			hideOtherShow();
		}

		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;

		GameObject prizeResource = GameObject.Find("prize_object");
		// shownumber selects the template show{shownumber}; a value of 1 is placed at x -45, and
		// any other value at x -35.
		GameObject plate = prizeResource.transform.Find(string.Format("show{0}",shownumber)).gameObject;

		_obj_wildshow = UnityEngine.Object.Instantiate(plate) as GameObject;
		_obj_wildshow.transform.parent = gameObject.transform;
		_obj_wildshow.SetActive(true);
		_obj_wildshow.transform.localScale = new Vector3(1F,1F,1F);
		if (shownumber == 1) {
			_obj_wildshow.transform.localPosition = new Vector3(-45, 310, 0);
		} else {
			_obj_wildshow.transform.localPosition = new Vector3(-35, 310, 0);
		}
		PackedSprite _ps = _obj_wildshow.GetComponent("PackedSprite") as PackedSprite;
		_ps.PlayAnim(1);
	}
	/// <summary>
	/// 消失wild動畫.
	/// </summary>
	public override void hideOtherShow(){

		if(_obj_wildshow==null) {
			return ; 
		}
		UnityEngine.Object.Destroy(_obj_wildshow);
		_obj_wildshow = null;
	}
}
