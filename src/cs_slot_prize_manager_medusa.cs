/*
 * Builds the win highlight layers for a table that uses nine frame templates, prize0 to prize8,
 * which Start reads from prize_object. registerPrizeLayer clears the tracking lists and then
 * creates one hidden layer for a bonus, one for a scatter, or one per win line, storing them in
 * _prize_layer. Each clone is also recorded with its cell in _prize_obj and _prize_locid, so that
 * alignPosition can snap every clone back onto _prize_position after positions change.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Holoville.HOTween;


public class cs_slot_prize_manager_medusa : cs_slot_prize_manager {

	/// <summary>
	/// Paired with _prize_locid: entry i here is the clone placed on cell _prize_locid[i], across
	/// every layer of the latest registration.
	/// </summary>
	List<GameObject> _prize_obj = new List<GameObject>();		//存物件
	List<int> _prize_locid = new List<int>();					//見locid

	void Start() {
		int prize_buff_num = 9;
		_prize_buffer = new GameObject[prize_buff_num];
		GameObject prizeResource = GameObject.Find("prize_object");
		if(prizeResource==null) { Debug.LogError("prize_object is null"); return; }

		for(int i=0;i<prize_buff_num;i++){
			GameObject obj = null;
			{
				obj = prizeResource.transform.Find(string.Format("prize{0}",i)).gameObject;
			}
			_prize_buffer[i] = obj;
			if(obj == null) { Debug.LogError( string.Format("prize {0} is null : {1} ", i<3 ? string.Empty : "generic" ,i)); }
		}

		string coin_org_path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load( coin_org_path, typeof(GameObject) ) as GameObject;
	}

	/// <summary>
	/// 建立大獎件．
	/// </summary>
	/// <param name="slots_result_data">Slots_result_data.</param>
	public override void registerPrizeLayer(cs_slots_result_data slots_result_data,int a){
		// Clearing first limits alignPosition to the clones of the current result.
		_prize_obj.Clear ();				//先Clear起來
		_prize_locid.Clear ();				//先Clear起來
		if( slots_result_data.bonus ){
			SlotsWinBonusData line = slots_result_data.win_bonus_data;
			// Bonus frames use type 2 and scatter frames use type 1, each in a single layer.
			_prize_layer = new GameObject[1];
			_prize_layer[ 0 ] = creatPrizeLayer(line.loc.Length,2,line.loc);
		}
		else if( slots_result_data.scatter ){
			SlotsWinScatterData line = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			_prize_layer[ 0 ] = creatPrizeLayer(line.loc.Length,1,line.loc);
		}
		else if( slots_result_data.win_line_number > 0 ) {
			_prize_layer = new GameObject[ slots_result_data.win_line_number ];
			for(int i = 0; i < slots_result_data.win_line_number; ++ i) {
				// nowRandom grows by 1 to 3 for each line, so the generic frame picked by
				// nowRandom % 2 can differ between lines; for example, 5 plus 2 gives 7, which is
				// odd and picks template 5.
				nowRandom = nowRandom + Mathf.FloorToInt( UnityEngine.Random.value * 3 ) + 1;
				SlotsWinLineData line = slots_result_data.win_line_datas[ i ];
				_prize_layer[ i ] = creatPrizeLayer(line.win_symbol_number,line.win_symbol - 1,line.win_locIDs,slots_result_data.source_symbol_types);
			}
		}
	}

	/// <summary>
	/// 創建大獎容器, 並且依照傳入的模板順序創建容器內的Prefab, 之後生成的速度將會快上許多.
	/// </summary>
	/// <returns>The <see cref="UnityEngine.GameObject"/>.</returns>
	/// <param name="symbol_number">Symbol number.</param>
	/// <param name="symbol">Symbol.</param>
	/// <param name="locIDs">Loc ID.</param>
	private GameObject creatPrizeLayer(int symbol_number , int symbol , int[] locIDs , int[] source_symbol_types = null , bool isMatch3 = false) {

		GameObject prizeLayer = new GameObject ();
		prizeLayer.transform.parent = gameObject.transform;
		prizeLayer.transform.localScale = new Vector3 (1,1,1);
		prizeLayer.transform.localPosition = new Vector3 (0,0,0);


		int symbolType;
		for(int i=0; i<symbol_number; ++i){

			GameObject plate = null;

			// 照原本顯示方法.
			if( source_symbol_types==null ){ 
				// Symbols above 3 alternate between templates 4 and 5 by the parity of nowRandom.
				if( symbol > 3 ){
					symbolType = 4+nowRandom%2;
				}
				else {
					symbolType = symbol;
				}
			}
			else {
				symbolType = source_symbol_types [ locIDs[i] ]-1;
				// Cell symbols 1 to 4 map straight to templates 0 to 3, cell symbol 14 maps to
				// template 2, and every other cell symbol above 4 uses the 4/5 alternation.
				if( symbolType > 3 && symbolType != 13) {
					symbolType = 4+nowRandom%2;
				}
				else if( symbolType == 13 ) {	
					symbolType = 2;	// 大獎小的HP
				}
			}

			plate = UnityEngine.Object.Instantiate(_prize_buffer[ symbolType ]) as GameObject;
			if(plate ==null) { Debug.LogError("plate is Null"); return null;}
			plate.transform.parent = prizeLayer.transform;
			plate.transform.localScale = new Vector3 (1,1,1);
			plate.transform.localPosition = _prize_position[locIDs[i]];

			//存物件
			_prize_obj.Add(plate);
			_prize_locid.Add(locIDs[i]);
			plate.SetActive(true);

			// 把他點亮
			if(symbol>3 && plate.transform.childCount > 0 && plate.transform.GetChild(0)!=null){
				GameObject symbol_plate = plate.transform.GetChild(0).gameObject;
				if(symbol_plate.transform.GetChild(0)!=null){
					GameObject prize_shine = symbol_plate.transform.GetChild(0).gameObject;
					PackedSprite _ps = prize_shine.GetComponent("PackedSprite") as PackedSprite;
					_ps.PlayAnim(0,symbol);
				}
			}
		}
		// 先把他隱藏起來.等待觸發時再打開.
		prizeLayer.SetActive (false);
		return prizeLayer;
	}

	public override void alignPosition(){
		for (int i = 0; i < _prize_obj.Count; i++) {
			// Index i in both lists refers to the same clone, so a cell's new position in
			// _prize_position is applied to every clone on that cell.
			_prize_obj[i].transform.localPosition = _prize_position[_prize_locid[i]];
		}
	}
}
