/*
 * Builds and shows the win highlights for one slot table. Start fills a six-entry frame buffer and
 * a common map from children of the scene object prize_object, loads the coin prefab, and caches
 * the three big-icon plates through saveOtherShow. creatPrizeLayer clones frames into a new hidden
 * layer, and showPrize later activates a stored layer and starts each frame's animation. The
 * scatter and big-icon show/hide pairs record their clones in lists so the matching hide call can
 * destroy them. showOtherShow depends on saveOtherShow having filled _bigicon_buffer during Start.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Holoville.HOTween;


public class cs_slot_prize_manager_italiancuisine : cs_slot_prize_manager {

	/// <summary>
	/// Big-icon clones made by showOtherShow with an even Param; hideOtherShow with an even Param
	/// destroys them and empties this list.
	/// </summary>
	List<GameObject> _bigiconlist1 = new List<GameObject>();
	/// <summary>
	/// Same as the list above, for odd Param values.
	/// </summary>
	List<GameObject> _bigiconlist2 = new List<GameObject>();
	/// <summary>
	/// Every clone made by showScatterShow, kept so that hideScatterShow can destroy them together.
	/// </summary>
	List<GameObject> _scattershow = new List<GameObject>();

	/// <summary>
	/// Templates for the plate2x2, plate3x3 and plate4x4 children, at indices 0 to 2 as filled by
	/// saveOtherShow.
	/// </summary>
	GameObject[] _bigicon_buffer = new GameObject[3];

	void Start() {
		int prize_buff_num = 6;
		_prize_buffer = new GameObject[prize_buff_num];
		GameObject prizeResource = GameObject.Find("prize_object");
		if(prizeResource==null) { Debug.LogError("prize_object is null"); return; }

		_prize_buffer_common = new Dictionary<int, GameObject>();
		for(int i=0;i<prize_buff_num;i++){
			GameObject obj = null;
			{
				obj = prizeResource.transform.Find(string.Format("prize{0}",i)).gameObject;
			}
			_prize_buffer[i] = obj;
			if(obj == null) { Debug.LogError( string.Format("prize {0} is null : {1} ", i<3 ? string.Empty : "generic" ,i)); }
		}

		int childCount = prizeResource.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			Transform trans = prizeResource.transform.GetChild( i );
			int result;
			// Children whose name after the first five characters is not an integer, such as the
			// plate children, are skipped.
			if( int.TryParse( trans.name.Substring( "prize".Length ), out result ) ) {
				if( result >= 4 ) {
					// Keys are shifted down by one, so prize4 is stored under 3 and prize5 under
					// 4; Add throws if two children parse to the same number.
					_prize_buffer_common.Add( result - 1, trans.gameObject );
				}
			}
		}

		string coin_org_path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load( coin_org_path, typeof(GameObject) ) as GameObject;
		// Caches the big-icon plates now so that showOtherShow can clone them later.
		saveOtherShow ();
	}
	/// <summary>
	/// 創建大獎容器, 並且依照傳入的模板順序創建容器內的Prefab, 之後生成的速度將會快上許多.
	/// </summary>
	/// <returns>The <see cref="UnityEngine.GameObject"/>.</returns>
	/// <param name="symbol_number">Symbol number.</param>
	/// <param name="symbol">Symbol.</param>
	/// <param name="locIDs">Loc ID.</param>
	protected override GameObject creatPrizeLayer(int symbol_number , int symbol , int[] locIDs , int[] source_symbol_types = null ,bool isMatch3 = false,List<int> hideIconIds = null) {

		GameObject prizeLayer = new GameObject ();
		prizeLayer.transform.parent = gameObject.transform;
		prizeLayer.transform.localScale = new Vector3 (1,1,1);
		prizeLayer.transform.localPosition = new Vector3 (0,0,-20);

		for(int i=0; i<symbol_number; ++i){
            if( hideIconIds != null && hideIconIds.Contains( locIDs[ i ] ) ) {   // bonus遊戲中，第四個icon前是不會被圍著的
                continue;
            }

            GameObject plate = null;
			int showType = 0;
			// Without per-cell symbol types, the frame follows the win symbol; with them, it
			// follows the symbol at each cell, minus one and capped at 3.
			if( source_symbol_types==null ){
				if( symbol > 2 ){
					// Symbols above 2 share the generic frames from 3 to the last buffer entry,
					// picked by nowRandom; for example nowRandom 10 gives 3 + 10 % 3 = 4.
					showType = 3 + nowRandom % (_prize_buffer.Length - 3);
				}
				else {
					showType = symbol;
				}
			}
			else {
				// For example, a cell symbol of 2 gives showType 1, and any cell symbol above 3
				// gives 3.
				showType = source_symbol_types [ locIDs[i] ]-1;
				if( showType > 2 ) {
					showType = 3;
				}
			}

			// Types 0 and 1 first get their own frame at the cell, 15 nearer in z, and then fall
			// through with showType moved to 3 or 4, so a second frame is added below.
			if( showType == 0 ) {
				plate = UnityEngine.Object.Instantiate(_prize_buffer[ showType ]) as GameObject;
				if(plate ==null) { Debug.LogError("plate is Null"); return null;}
				plate.transform.parent = prizeLayer.transform;
				plate.transform.localScale = new Vector3 (1,1,1);
				plate.transform.localPosition = new Vector3(_prize_position[locIDs[i]].x,_prize_position[locIDs[i]].y,_prize_position[locIDs[i]].z-15);
				plate.SetActive(true);
				showType = 3;
			}
			else if( showType == 1 ) {
				plate = UnityEngine.Object.Instantiate(_prize_buffer[ showType ]) as GameObject;
				if(plate ==null) { Debug.LogError("plate is Null"); return null;}
				plate.transform.parent = prizeLayer.transform;
				plate.transform.localScale = new Vector3 (1,1,1);
				plate.transform.localPosition = new Vector3(_prize_position[locIDs[i]].x,_prize_position[locIDs[i]].y,_prize_position[locIDs[i]].z-15);
				plate.SetActive(true);
				showType = 4;
			}

			// Every drawn cell ends with this frame offset by -10 in x, y and z, so cells of type
			// 0 or 1 get two clones each.
			plate = UnityEngine.Object.Instantiate(_prize_buffer[ showType ]) as GameObject;
			if(plate ==null) { Debug.LogError("plate is Null"); return null;}
			plate.transform.parent = prizeLayer.transform;
			plate.transform.localScale = new Vector3 (1,1,1);
			plate.transform.localPosition = new Vector3(_prize_position[locIDs[i]].x-10,_prize_position[locIDs[i]].y-10,_prize_position[locIDs[i]].z-10);
			plate.SetActive(true);
		}

		// The layer stays hidden until showPrize activates it.
		prizeLayer.SetActive (false);
		return prizeLayer;
	}

	/// <summary>
	/// 依index取出大獎層，並播放大獎動畫.
	/// </summary>
	/// <param name="index">Index.</param>
	public override void showPrize( int index ,int vipAnim = 0) {
		// index must be within _prize_layer, which the base class holds.
		_prize_layer[ index ].SetActive(true);

		GameObject plate;
		PackedSprite _ps;
		for(int i = 0;i < _prize_layer[index].transform.childCount;i++){
			plate = _prize_layer[index].transform.GetChild(i).gameObject;
			_ps = plate.GetComponent("PackedSprite") as PackedSprite;
			// Clones of prize4 play animation 1, and every other frame plays animation 0,
			// including the first frame of a two-frame cell.
			if(plate.name=="prize4(Clone)"){
				_ps.PlayAnim(1);
			}
			else {
				_ps.PlayAnim(0);
			}
		}
	}

	/// <summary>
	/// 在滾輪layer下新增一個背景用來靠齊位置.
	/// </summary>
	/// <param name="obj">Object.</param>
	public override void showScatterShow(GameObject[] obj = null){

		// spin圖
		GameObject plate = UnityEngine.Object.Instantiate(_prize_buffer[5]) as GameObject;
		Transform plate_t = plate.transform;
		Transform self = gameObject.transform;
		transform.parent = self;
		// The spin frame is parented to this manager at a fixed position, not to any reel object.
		plate_t.parent = self;
		plate.transform.localScale = new Vector3(1,1.2F,1);
		plate.transform.localPosition = new Vector3(385,-5,-5);
		plate.SetActive(true);
		_scattershow.Add( plate );

		// Requires a non-null obj; each entry gets a prize4 frame as its own child, so the frame
		// moves with that object.
		for(int i=0 ; i<obj.Length ; i++ ){

			// 創建圍住的符號
			plate = UnityEngine.Object.Instantiate(_prize_buffer[4]) as GameObject;
			plate.transform.parent = obj[i].transform;
			plate.transform.localScale = new Vector3(1.1F,1.1F,1.1F);
			plate.transform.localPosition = new Vector3(-15,-15,-10);
			plate.SetActive(true);			
			plate.GetComponent<PackedSprite>().PlayAnim (0);
			_scattershow.Add( plate );
		}
	}
	/// <summary>
	/// Destroys every scatter clone and empties the list, so a second call does nothing.
	/// </summary>
	public override void hideScatterShow(){
		for( int i = 0; i < _scattershow.Count; i ++ ) {
			UnityEngine.Object.Destroy(_scattershow[ i ]);
		}
		_scattershow.Clear();
	}

	/// <summary>
	/// 創造furbo出現動畫.
	/// </summary>
	/// <param name="shape">圍住符號的長寬形狀.</param>
	/// <param name="Param">父物件底板為了避免層級交錯.需要兩個不同圖層的prefab.奇數一個圖層.偶數一個.</param>
	public override void showOtherShow(int shape,int Param = 0 , GameObject obj = null){
		int typeIndex;
		// shape picks the plate size: above 40 uses the largest template, 31 to 40 the middle one,
		// and 30 or less the smallest; for example, 33 gives index 1.
		if (shape > 40) {
			typeIndex = 2;
		} else if (shape > 30) {
			typeIndex = 1;
		} else {
			typeIndex = 0;
		}

		GameObject bigicon = UnityEngine.Object.Instantiate(_bigicon_buffer[typeIndex]) as GameObject;
		// obj must not be null; the plate follows it as a child at z -2.
		bigicon.transform.parent = obj.transform;
		bigicon.transform.localScale = new Vector3(1,1,1);
		bigicon.transform.localPosition = new Vector3(0,0,-2);
		bigicon.SetActive(true);
		// Even and odd Param values go to separate lists, so one layer can be cleared without the
		// other.
		if (Param % 2 == 0) {
			_bigiconlist1.Add (bigicon);
		} else {
			_bigiconlist2.Add (bigicon);
		}
	}
	/// <summary>
	/// 消失furbo動畫.
	/// </summary>
	/// <param name="Param">底板的圖層test.</param>
	public override void hideOtherShow(int Param){
		if (Param % 2 == 0) {
			for (int i = 0; i < _bigiconlist1.Count; i ++) {
				UnityEngine.Object.Destroy (_bigiconlist1[ i ]);
			}
			_bigiconlist1.Clear ();
		} else {
			for (int i = 0; i < _bigiconlist2.Count; i ++) {
				UnityEngine.Object.Destroy (_bigiconlist2[ i ]);
			}
			_bigiconlist2.Clear ();
		}
	}
	/// <summary>
	/// 儲存Furboprefab.
	/// </summary>
	public override void saveOtherShow(){
		GameObject prizeResource = GameObject.Find("prize_object");
		// Loops i = 2, 3 and 4 and stores plate2x2, plate3x3 and plate4x4 at indices 0 to 2; each
		// name must exist under prize_object.
		for(int i=2;i<5;i++){
			GameObject plate = prizeResource.transform.Find(string.Format("plate{0}x{0}", i)).gameObject;
			_bigicon_buffer[i - 2] = plate;
		}
	}
}
