/*
 * Plays the full-screen fever "overall" animation for the local player. V_Create builds the fever
 * prefab from the asset bundle manager, keeps its PackedSprite and hides it. A fever start on the
 * player's own seat shows the black background and replays the animation. A separate gate
 * notification switches only the background, and fullAnimEnd hides both.
 */
using UnityEngine;
using System.Collections;
using System.Linq.Expressions;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class cs_ngui_slot_overall : cs_ngui_base
{
	GameObject	 			 _obj_blackBg;
	GameObject				 _obj_overall;
	GameObject 				 _obj_overall_root;
	cs_ns_fever_base 		 _feverCrl;
	PackedSprite 			 _sprite_overall;


	public cs_ngui_slot_overall() : base(false, false)
	{
		_prefabName = "inGame/panel_slot_overall";
		_pixelPerfect = false;
		
		attachObesrvCb(GameStateObs.Instance);
	}
	
	
	// ---------------------------------
	// base からのキャールバックメソッド 
	// ---------------------------------
	protected override void V_Create()
	{

		@_obj_overall_root = bindGameObject("obj_fullAnchor");
		
		_obj_blackBg = bindGameObject("black_bg");
		_obj_blackBg.SetActive(false);

		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;
		// Without an asset bundle manager no fever object is created and _sprite_overall stays
		// null.
		if(am != null)
		{
			GameObject Fever = GameObject.Instantiate(am.data_buffer.getFever) as GameObject;
			Fever.transform.parent = @_obj_overall_root.transform;
			Fever.transform.localPosition = new Vector3(-150, 50, -10);
			Fever.transform.localScale = Vector3.one;

			GameObject obj_overall = Fever.transform.Find("overall").gameObject;
			_sprite_overall = obj_overall.GetComponent<PackedSprite>();

			// Runs while the root is still active. GetComponentsInChildren without includeInactive
			// skips inactive objects, so the order matters.
			setFullSM2ToNgui();

			@_obj_overall_root.SetActive(false);
		}


		setOrder(DefNguiOrder.NINESQUARE_FEVERGET);
	}
	
	// Subjectから監視されたSubjectの情報を取得する
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		// Only GameStateObs is attached, so notify_kind is checked and the subject kind is not.
		switch (notify_kind)
		{
			case DefNotifyType.GAMESTATE_OBS__DIGITPANEL_FEVER_BEGIN:
			{
				int seat_id = (int)args[0];
				if (seat_id == cs_player_self_data.getInstance.SeatID)
				{
					_obj_blackBg.SetActive(true);
					@_obj_overall_root.gameObject.SetActive(true);
					
					// Runs again after the root is turned back on, so every child gets the layer
					// and render queue before play starts.
					setFullSM2ToNgui();
					_sprite_overall.PlayAnim(0);	
				}
				break;
			}
			
			case DefNotifyType.GAMESTATE_OBS__DIGITPANEL_FEVER_BG_BLACK_GATE:
			{
				// 背景を表示するゲート
				bool show_black_bg = (bool)args[0];
				_obj_blackBg.SetActive(show_black_bg);
				break;
			}
		}
	}

	public void fullAnimEnd()
	{
		if (_obj_blackBg && _obj_blackBg.activeSelf)
		{
			_obj_blackBg.SetActive(false);
		}
		if (@_obj_overall_root && @_obj_overall_root.activeSelf)
		{
			@_obj_overall_root.SetActive(false);
		}
	}
	
	/// <summary>
	/// Full mode uses scale 1 at (177, -38). Normal mode uses scale 0.89 at the origin. Both keep
	/// the current z.
	/// </summary>
	public void changeMode(bool isFull)
	{
		if (isFull)
		{
			_panelGameObj.transform.localScale = new Vector3(1, 1, 1);
			_panelGameObj.transform.localPosition = new Vector3(177, -38, _panelGameObj.transform.localPosition.z);
		}
		else
		{
			_panelGameObj.transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
			_panelGameObj.transform.localPosition = new Vector3(0, 0, _panelGameObj.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Puts the root and its active children on the other-player UI layer and sets their render
	/// queue from the fever order.
	/// </summary>
	protected void setFullSM2ToNgui()
	{
		Transform[] trs = @_obj_overall_root.GetComponentsInChildren<Transform>();
		
		for(int i = 0; i < trs.Length; i++)
		{
			trs[i].gameObject.layer = DefCamera.OTHER_UI_PLAYER_LAYER;
			GMethod.SM2AdjustRenderQueue(trs[i].gameObject, DefNguiOrder.NINESQUARE_FEVERGET, 1);
		}
	}
}
