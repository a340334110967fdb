/*
 * Builds and plays a VIP animation for one slot machine. initData collects the plate animation
 * templates and the symbol index to watch. registerVipShow compares each cell's first and final
 * symbol types, records in _replaceSymbol which template replaces the cell, and then clones one
 * template per replaced cell into the plate layer, plus a prize symbol copy into the symbol layer.
 * initShow must run before playMainShow, which shows the main layer and plays the medusa sprite.
 * playPlateShow later plays every plate clone once, destroys it after one second and hides the
 * main layer.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_vipShow_medusa : cs_vipShow_base {
	private GameObject _mainMedusa;
	private PackedSprite _mainMedusaScript;
	/// <summary>
	/// Plate clones keyed by grid cell index; createSymbolAnimObj refills it and playPlateShow
	/// reads it to restore positions.
	/// </summary>
	private Dictionary<int, GameObject> _aniDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Tween callback whose parms are {GameObject, float target x, float seconds}. It restores full
	/// alpha, slides the object linearly to that x at y -280 and z -30, and calls hide on every
	/// update.
	/// </summary>
	private void playAnim_Run(TweenEvent data){

		GameObject obj = (GameObject)(((object[])data.parms)[0]);
		obj.SetActive(true);
		obj.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,1f);
		float pos_x = (float)(((object[])data.parms)[1]);
		float move_sec =(float)(((object[])data.parms)[2]);
		PackedSprite ps = obj.GetComponent<PackedSprite>();

		TweenParms parms_0 = new TweenParms();
		parms_0.Prop("localPosition", new Vector3(pos_x, -280f, -30f)); 
		parms_0.Ease(EaseType.Linear);
		parms_0.OnUpdate(hide, new object[]{obj, ps});
		HOTween.To(obj.transform, move_sec, parms_0);
	}

	private void hide(TweenEvent data){
		GameObject obj = (GameObject)(((object[])data.parms)[0]);
		PackedSprite ps = (PackedSprite)(((object[])data.parms)[1]);
		// Alpha exactly 1 means the fade has not started. Once the 0.2 s fade begins, alpha drops,
		// so later updates past x 380 don't start the fade again.
		if (ps.Color.a == 1f) {
			if (obj.transform.localPosition.x >= 380f) {
				TweenParms parms_3 = new TweenParms();
				parms_3.Prop("Color", new Color(1f,1f,1f,0f)); 
				parms_3.Ease(EaseType.Linear);
				HOTween.To(ps, 0.2f, parms_3);
			}
		}
	}

	/// <summary>
	/// Tween callback whose parms are {PackedSprite, int animation index}.
	/// </summary>
	private void playPackedSpriteAni(TweenEvent data){
		PackedSprite ps = (PackedSprite)(((object[])data.parms)[0]);
		int _anim = (int)(((object[])data.parms)[1]);
		ps.PlayAnim(_anim);
	}
	private void stopPackedSpriteAni(TweenEvent data){
		PackedSprite ps = (PackedSprite)(((object[])data.parms)[0]);
		ps.StopAnim();
	}
	private void playEffectSound(TweenEvent data){
		int _index = (int)(((object[])data.parms)[0]);
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("vipAnim_{0}", _index), false);
	}
	private void destoryAnimObj(TweenEvent data){
		GameObject anim = (GameObject)(((object[])data.parms)[0]);
		GameObject.DestroyImmediate(anim);
	}
	/// <summary>
	/// Reached once per plate clone from playPlateShow; the activeSelf check turns repeat calls
	/// into no-ops.
	/// </summary>
	private void stopMedusa(){
		if(_mainShowLayer.activeSelf){
			_mainShowLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Runs after _replaceSymbol is filled. Each cell not -1 gets a clone of _plateAnimList[value]
	/// at _animPos[cell], named symbolLoc_&lt;cell&gt; and hidden, plus a copy of prize0 at the
	/// same spot that is added to _trueSymbolList.
	/// </summary>
	protected override void createSymbolAnimObj(){
		//初始化鎖定紋路動畫位置
		_aniDic.Clear();
		// Cleared first so that a repeated registration doesn't throw on Add for a cell that is
		// already keyed.
		GameObject symbol = GameObject.Find("prize_object");
		int symbolID = 1;
		// symbolID 1 selects the child prize0.
		GameObject symbol_copy = symbol.transform.Find( "prize"+(symbolID-1).ToString() ).gameObject;

		for (int i=0; i<_replaceSymbol.Length; i++) {
			int _replace_symbol = _replaceSymbol[i];
			//初始化替換的紋路動畫物件
			if(_replace_symbol != -1){
				GameObject anim = GameObject.Instantiate(_plateAnimList[_replace_symbol]) as GameObject;
				if(anim == null){
					Debug.LogError("anim is Null");
					// Stops at the first failed clone, so the cells after it get neither an
					// animation nor a prize copy.
					return;
				}
				anim.name = "symbolLoc_"+i;
				anim.transform.parent = _plateShowLayer.transform;
				anim.transform.localScale = new Vector3(1f, 1f, 1f);
				anim.transform.localPosition = _animPos[i];
				_aniDic.Add(i, anim);
				anim.SetActive(false);

				GameObject symbol_copyObj = GameObject.Instantiate(symbol_copy) as GameObject;
				symbol_copyObj.transform.parent = _symbolLayer.transform;
				symbol_copyObj.transform.localScale = new Vector3(1f,1f,1f);
				symbol_copyObj.transform.localPosition = _animPos[i];
				_trueSymbolList.Add(symbol_copyObj);
			}
		}
	}

	public override void initData(int slotID){
		_slotId = slotID;

		//Get AnimModle
		foreach(int _index in new int[]{1,8}){
			string _objName = string.Format("BaseGameObject/plateObject/anim_symbol_{0}",_index);
			if(transform.Find(_objName) != null){
				GameObject symbol = (GameObject)transform.Find(_objName).gameObject;
				_plateAnimList.Add(symbol);
			}
		}

		// This 5 is compared with the first type minus one, so only a first type of 6 can be
		// replaced.
		_symbolIndexList.Add(5);
		changeShowData = cs_xml_data.getInstance.getVipShowDataBySlot(slotID);
	}

	public override void registerVipShow(cs_slots_result_data slots_result_data){
		CurrentVIPAnimID = slots_result_data.vipAnim;
		// Cleared so that a result without a VIP animation leaves no stale result behind.
		slot_result = null;

		if(slots_result_data.vipAnim > 0){
			slot_result = slots_result_data;

			if(slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL){
				int[] _first_symbol_type = new int[slots_result_data.source_symbol_types_first.Length];
				int[] _final_symbol_type = new int[slots_result_data.source_symbol_types.Length];
				// Fixed at 20 cells; playPlateShow scans the same 20 indices.
				_replaceSymbol = new int[20];

				string _logFirst = "first = ";
				string _logFinal = "final = ";

				for (int i=0; i<slots_result_data.source_symbol_types.Length; i++) {
					_first_symbol_type[i] = slots_result_data.source_symbol_types_first[i];
					_final_symbol_type[i] = slots_result_data.source_symbol_types[i];

					//showLoglist
					_logFirst += " "+_first_symbol_type[i];
					_logFinal += " "+_final_symbol_type[i];

					int _replace_animID = -1;
					// Example: first 6 and final 8 give 5, which equals _symbolIndexList[0], and
					// the type changed, so the cell gets template 1. First 6 and final 3 pass this
					// test but stay -1, because only finals 1 and 8 map to a template.
					if (_first_symbol_type[i] - 1 != _final_symbol_type[i] - 1 && _first_symbol_type[i] - 1 == _symbolIndexList[0]){
						if(_final_symbol_type[i] == 1){
							_replace_animID = (int)(0);
						}
						if(_final_symbol_type[i] == 8){
							_replace_animID = (int)(1);
						}
					}
					_replaceSymbol[i]=_replace_animID;
					if(GameConfig.DEBUG){
						Debug.Log("_replace_symbol[i] = "+_replaceSymbol[i]);
					}
				}
				if(GameConfig.DEBUG){
					Debug.Log(_logFirst);
					Debug.Log(_logFinal);
				}

				// createSymbolAnimObj reads the _replaceSymbol filled above, so it has to come
				// after the loop.
				createSymbolAnimObj();
				createGenericPrize();	
			}
		}
	}

	#region interface method
	public override void initShow(){
		if(GameConfig.DEBUG){
			Debug.LogError("=== initShow ===");
		}
		// Caches the medusa sprite. playMainShow dereferences it, so initShow must run first.
		_mainMedusa = _mainShowLayer.transform.Find("medusa").gameObject;
		_mainMedusaScript = _mainMedusa.GetComponent<PackedSprite>();
	}
	public override void playMainShow(){

		if(GameConfig.DEBUG){
			Debug.LogError("=== playMainShow ===");
		}

		_mainShowLayer.SetActive(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
		_mainMedusaScript.PlayAnim(0);
	}
	public override void playPlateShow(bool isSpecialSymbol = false
	                                   ){

		if(GameConfig.DEBUG){
			Debug.LogError("=== playPlateShow ===");
		}

		_plateShowLayer.SetActive(true);

		for(int _animObjectListIndex=0;_animObjectListIndex<20;_animObjectListIndex++)
		{
			if(_aniDic.ContainsKey(_animObjectListIndex))
			{
				// Returns each surviving clone to its cell's position before it plays.
				_aniDic[_animObjectListIndex].transform.localPosition = _animPos[_animObjectListIndex];
			}
		}

		// The loop walks the current children. Destruction happens a second later inside each
		// sequence, so the child indices stay stable during the loop.
		for(int i=0; i<_plateShowLayer.transform.childCount; i++)
		{	
			GameObject anim = _plateShowLayer.transform.GetChild(i).gameObject;
			anim.SetActive(true);

			PackedSprite ps = anim.GetComponent<PackedSprite>();
			
			int _ani = 0;

			// For each clone: play animation 0, wait 1 s, destroy the clone so the next
			// registration starts with an empty layer, then hide the main layer.
			Sequence seq_Plate = new Sequence(new SequenceParms().AutoKill(true));
			seq_Plate.AppendCallback(this.playPackedSpriteAni, ps, _ani);
			seq_Plate.AppendInterval(1f);
			seq_Plate.AppendCallback(this.destoryAnimObj, anim);
			seq_Plate.AppendCallback(this.stopMedusa);
			seq_Plate.Play();
		}
	}
	public override void playSubShow_before(bool isFastspin = false
	                                        ){

		if(GameConfig.DEBUG){
			Debug.LogError("=== playSubShow_before ===");
		}

		_subShowLayer.SetActive(true);
	}
	public override void playSubShow_after(bool isFastspin = false
	                                       ){
		if(GameConfig.DEBUG){
			Debug.LogError("=== playSubShow_after ===");
		}

		_subShowLayer.SetActive(true);
	}
	public override void reset(){
	}
	#endregion
}
