/*
 * Builds, shows and removes the prize overlays for one slot seat: highlighted win symbols, special
 * reel symbols, a full-screen win panel and coin particle bursts. Start collects template symbol
 * objects into _prize_buffer and _prize_buffer_common. registerPrizeLayer then turns one spin
 * result into hidden layer objects, one per bonus, scatter or winning line. showPrize and
 * hidePrize toggle those layers, and clearPrizeLayer destroys them. Each symbol is placed at
 * _prize_position[location id], so that list must be filled before any layer is built. Many empty
 * virtual methods are hooks for subclasses.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 轉輪獎勵物件管理
/// </summary>
public class cs_slot_prize_manager : MonoBehaviour 
{
	#region 座位相關
	//SeatID讀取
	private int _seat_id = -1;//0~9
	/// <summary>
	/// Seat number, -1 until assigned; showOtherOverall uses it to name the overlay object.
	/// </summary>
	public int seatID //set , get
	{
		set { _seat_id = value;}
		get{ return _seat_id; }
	}

	#endregion
	#region 圖片來源
	/// <summary>
	/// Template symbols in fixed slots. Slots 0 to 6 hold the seven base symbols, and slot 7 onward
	/// holds one special reel symbol per entry of _sprcial_icon_order, in that order.
	/// </summary>
	protected GameObject[] _prize_buffer = null;//獎圖buffer
	/// <summary>
	/// Extra templates keyed by zero-based symbol id, taken from children named "prizeN" with N
	/// above 3; a child named "prize6" is stored under key 5.
	/// </summary>
	protected Dictionary<int, GameObject> _prize_buffer_common = null;
	/// <summary>
	/// Running counter that only grows, used modulo 4 to choose a generic symbol slot from 3 to 6
	/// when no specific template exists.
	/// </summary>
	public int nowRandom = 0;
	#endregion
	#region 實際產生中獎圖列
	/// <summary>
	/// One hidden container per bonus, scatter or win line, indexed by the order used in
	/// registerPrizeLayer; null when no layers exist.
	/// </summary>
	protected GameObject[] _prize_layer = null;

	#endregion
	#region 輪軸獎圖
	/// <summary>
	/// Parent of the special reel symbols; it is destroyed and rebuilt on each creatReelPrizeLayer
	/// call.
	/// </summary>
	private GameObject _reel_prize_main = null;
	/// <summary>
	/// One entry per reel position, null where that position holds no special symbol.
	/// </summary>
	private GameObject[] _reel_prize_list = null;
	/// <summary>
	/// Highest reel position that held a special symbol in the last creatReelPrizeLayer pass; 0
	/// after reset.
	/// </summary>
	private int _final_prize_index = 0;
	#endregion
	#region 效果顯示
	//partical lv1,2
	protected GameObject _effect_coin_org;
	/// <summary>
	/// Live instance of the coin effect prefab, null when no effect is shown.
	/// </summary>
	private GameObject _effect_coin;
	
	//particle
	private GameObject _effect_firework;
	private GameObject _effect_diamond;
	private GameObject _effect_coin_gold;
	private GameObject _effect_coin_silver;
	private GameObject _effect_coin_copper;
	/// <summary>
	/// Particle groups activated by the current coin type; hideCoin stops them from looping.
	/// </summary>
	private GameObject _effect_coin_now_1;
	private GameObject _effect_coin_now_2;
	/// <summary>
	/// Count of special symbols configured by the machine, 0 when none; it sizes the tail of
	/// _prize_buffer.
	/// </summary>
	private int _sprcial_icon_number = 0;
	private int[] _sprcial_icon_order;
	
	#endregion


	#region 本身控制物件
	//全部畫面滿滿得圖片
	private GameObject _obj_overall_org;		//清除用完整物件lv1
	/// <summary>
	/// Live full-screen overlay, null when hidden.
	/// </summary>
	public GameObject _obj_overall;					//清除用完整物件lv2
	private GameObject _obj_img;
	private GameObject _obj_imgBg;

	/// <summary>
	/// Local positions indexed by location id, used for both win-line and reel placement.
	/// </summary>
	public List<Vector3 > _prize_position = new List<Vector3 >();  

	#endregion
	#region 硬幣控制
	/// <summary>
	/// Current coin effect type, -1 when none is playing.
	/// </summary>
	protected int _coin_type = -1;

	#endregion

	#region 執行

	// Use this for initialization
	private void Start ()
	{
		GameObject temp_plate = null;
		// Number of fixed base symbol slots; special symbols start at this index.
		int max = 7;
		
		//====================generic圖 載入====================
		temp_plate = GameObject.Find("prize_generic_object");
		if(temp_plate == null) 
		{
			Debug.LogError("prize_generic_object is null");
			return ;
		}
		
		//===========是否支援特殊圖============
		_sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
		
		// A missing config leaves the special count at 0, so the buffer holds only the seven base
		// slots.
		if( _sprcial_icon_order != null )
		{
			_sprcial_icon_number = (_sprcial_icon_order.Length > 0 )?_sprcial_icon_order.Length:0;
		}
		
		
		
		//不支持特殊就跑7張圖，有支援增加一張圖
		_prize_buffer = new GameObject[max + _sprcial_icon_number]; 
		
		
		// Templates from this object are reused for symbols 0 to 2, the extra common templates and
		// the special symbols.
		temp_plate = GameObject.Find("prize_object");
		if(temp_plate == null)
		{
			Debug.LogError("prize_object is null");
			return ;
		}
		
		_prize_buffer_common = new Dictionary<int, GameObject>() ;
		
		// Slots 0 to 2 come from the per-machine prize object, and slots 3 to 6 come from the
		// shared generic object.
		for(int i=0;i<max;i++)
		{
			GameObject newGameObject = null;
			if(i < 3)
				newGameObject = temp_plate.transform.Find(string.Format("prize{0}", i)).gameObject;
			else
				newGameObject = global::cs_main.getInstance.getPrizeGeneric().transform.Find(string.Format("prize{0}", i)).gameObject;
					
			_prize_buffer[i] = newGameObject;
			
			if(newGameObject == null)
			{
				Debug.LogError(string.Format("prize {0} is null : {1} ", i < 3 ? string.Empty : "generic" , i ) );
			}
		}
		
		//取名稱特殊圖
		int childCount = temp_plate.transform.childCount;
		
		// Children whose name after "prize" is not a number are skipped by TryParse.
		for(int i = 0 ;i < childCount ;i++)
		{
			int iconValue;
			Transform iconTransform = temp_plate.transform.GetChild(i);
			if(int.TryParse(iconTransform.name.Substring("prize".Length), out iconValue))
			{
				// Only numbers above 3 are kept; the key is converted to zero-based, so "prize4"
				// becomes key 3.
				if(iconValue > 3)
					_prize_buffer_common.Add(iconValue - 1, iconTransform.gameObject);
			}
		}
		
		//真正要的圖
		for(int i = 0 ;i< _sprcial_icon_number ;i++)
		{
			// Each special symbol id is looked up by name, so config value 9 maps to child
			// "prize9" and lands in slot 7 + its order index.
			_prize_buffer[i + max] = temp_plate.transform.Find(string.Format("prize{0}", _sprcial_icon_order[i])).gameObject;
		}
		
		//==========================================lv1
		string bundleAddress = "" ;
		bundleAddress = "_prefab/sm2/inGame/other_game_big_win";
		// Loaded once here and instantiated per win in showCoin; if it is null, showCoin does
		// nothing.
		_effect_coin_org = ResourcesBundleLoader.Load(bundleAddress , typeof(GameObject)) as GameObject;
		//全部滿畫面顯示 全部得圖片 清除用完整物件lv1 
		bundleAddress = "_prefab/sm2/inGame/panel_nineSquare_overall";
		_obj_overall_org = ResourcesBundleLoader.Load(bundleAddress , typeof(GameObject)) as GameObject;

		// Runs last so a subclass override sees every template already loaded.
		saveOtherShow();
	}
	public virtual void saveOtherShow()
	{
	}

	
	#endregion

	#region 存入中獎圖列

	public void setPrizeLayerNum( int num )
	{
	}

	//產生所有中獎物件
	public virtual void registerPrizeLayer( cs_slots_result_data slots_result_data , int seatId )
	{

		//現行
		//計算出要顯示的獎圖

		if( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			//處理特殊圖
			_reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			// Special reel symbols are rebuilt from the raw symbol grid before any win layer is
			// built.
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
			
		}
		//先判斷是bonus還是scatter
		int layer_index = 0 ;
		// Bonus takes priority over scatter, and scatter over line wins; only one branch runs per
		// result.
		if(slots_result_data.bonus == true)
		{
			//限定首圖是bonus圖。獎勵生成
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			
			// Bonus draws template 2 on every listed location; with no source types, symbol 2 is
			// used directly.
			_prize_layer = new GameObject[1];
			
			_prize_layer[0] = creatPrizeLayer( win_bonus_data.loc.Length, 
			                                  2 , 
			                                  win_bonus_data.loc , 
			                                  null, false,
			                                  null);
			
		}
		else if(slots_result_data.scatter == true)
		{
			//限定首圖是Scatter圖。獎勵生成
			SlotsWinScatterData scatter_bonus_data = slots_result_data.win_scatter_data;
			
			_prize_layer = new GameObject[1];
			
			// Scatter draws template 1 on its locations.
			_prize_layer[0] = creatPrizeLayer( scatter_bonus_data.loc.Length, 
			                                  1 , 
			                                  scatter_bonus_data.loc , 
			                                  null, 
			                                  false ,      // false: 改中大獎的時候不閃
			                                  null);
			
		}
		//win_number代表有幾條線中獎需顯示
		else if( slots_result_data.win_line_number > 0 )
		{

			//獎圖固定生成
			_prize_layer = new GameObject[slots_result_data.win_line_number];
			//獎圖隨機
			
			//要取消的vip種類
			List<int> singleReelNumbers = null;
			// Reel-change locations are hidden only for a VIP reel-change result on the local
			// player's own seat.
			if(slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE 
			   && slots_result_data.reelChangeInfo != null
			   && seatId == cs_player_self_data.getInstance.SeatID )
			{
				singleReelNumbers = new List<int>();
				
				int [] 
				reelCollections = SlotsVIPReelChange.GetSingleReelCollection();
				for (int i = 0; i < reelCollections.Length; i++) 
				{
					if (SlotsVIPReelChange.Contain (slots_result_data.reelChangeInfo.reels,reelCollections [i])) 
					{
						for (int j = 0; j < 3; j++) 
						{
							// Each reel covers three consecutive location ids; a reel index of 2
							// gives ids 3, 4 and 5.
							singleReelNumbers.Add ((SlotsVIPReelChange.GetSingleReelIndex (reelCollections [i])-1)*3 + j);
						}
					}
				}
				
			}
			
			
			// Each winning line gets its own layer, so showPrize can present lines one at a time
			// by index.
			for( int i = 0 ; i < slots_result_data.win_line_number ; i++ ,layer_index++)
			{

				
				// Moving the counter per line gives neighbouring lines different generic symbols.
				// A value of 0.5 adds FloorToInt(1.5) + 1 = 2.
				nowRandom += Mathf.FloorToInt(UnityEngine.Random.value * 3) + 1;
				SlotsWinLineData win_line_data = slots_result_data.win_line_datas[i] ;
				// Win symbols are one-based, hence the minus one; actual templates come from
				// source_symbol_types at each location.
				_prize_layer[layer_index] = creatPrizeLayer( win_line_data.win_symbol_number, 
				                                            win_line_data.win_symbol - 1  , 
				                                            win_line_data.win_locIDs , 
				                                            slots_result_data.source_symbol_types ,
				                                            false,
				                                            singleReelNumbers);
				
			}
		}

	}
	
	/// <summary>
	/// Returns an inactive container holding one symbol clone per location, skipping ids in
	/// hideIconIds. Returns null if a clone fails, with the partly filled container left in place.
	/// </summary>
	protected virtual GameObject creatPrizeLayer( int symbol_number, int symbol  , int[] locIDs ,
	                                            int[] source_symbol_types = null , bool isMatch3 = false ,List<int> hideIconIds = null )
	{
		
		// Pushed to z -20 under this object so the layer draws in front of the reels.
		GameObject obj = new GameObject();
		
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = new Vector3(0,0,-20);
		
		for(int i=0; i < symbol_number ; i++)
		{
			// Only the first symbol_number entries of locIDs are read.
			if(hideIconIds != null && hideIconIds.Contains(locIDs[i]))
				continue;
			
			GameObject plate = null;
			bool common = false;
			
			int realSymbol;
			if(source_symbol_types == null)
			{
				// Without a grid, symbols 0 to 2 map to themselves, and any higher symbol maps to
				// a generic slot. With nowRandom 5, that is 3 + 5 % 4 = 4.
				if(symbol > 2)
				{
					realSymbol = 3 + nowRandom % 4;
				}
				else
				{
					realSymbol = symbol;
				}
			}
			else
			{
				// Grid values are one-based; a 6 at this location gives realSymbol 5.
				realSymbol = source_symbol_types[locIDs[i]] - 1;
				if(realSymbol > 2)
				{
					// A matching extra template is preferred; otherwise it falls back to a generic
					// slot 3 to 6.
					if(_prize_buffer_common != null && _prize_buffer_common.ContainsKey(realSymbol))
					{
						//有這顆圖
						common = true;
					}
					else
					{
						realSymbol = 3 + nowRandom % 4;
					}
				}
			}

			if(common)
			{
				plate = Instantiate(_prize_buffer_common[realSymbol]) as GameObject;
			}
			else
			{
				plate = Instantiate(_prize_buffer[realSymbol]) as GameObject;
			}
			
			if(plate == null)
			{
				Debug.LogError("plate is Null");
				return null;
			}
			
			//取得資料以及設置位置
			plate.transform.parent = obj.transform;
			plate.transform.localScale = new Vector3(1,1,1);
			// Position comes from the location id, not the loop index.
			plate.transform.localPosition = this._prize_position[locIDs[i]];
			plate.SetActive(true);

			// The extra animation is chosen by the symbol argument, not realSymbol. It plays on
			// the sprite two levels down the first child.
			if(symbol > 2 &&
			   plate.transform.childCount > 0 &&
			   plate.transform.GetChild(0) != null )
			{
				GameObject zorderNode = plate.transform.GetChild(0).gameObject;
				
				if(zorderNode.transform.GetChild(0) != null)
				{
					GameObject animalObject = zorderNode.transform.GetChild(0).gameObject;
					PackedSprite animal_anim = animalObject.GetComponent("PackedSprite") as PackedSprite;
					animal_anim.PlayAnim(0, symbol);
				}
			}
		}
		
		
		// Left hidden until showPrize activates it.
		obj.SetActive(false);
		
		return obj;
	}

	/// <summary>
	/// Returns an array the length of the grid, holding an inactive special-symbol clone where a
	/// grid value matches a configured special id, and null elsewhere.
	/// </summary>
	private GameObject[] creatReelPrizeLayer( int[] plate_list )
	{
		int length = plate_list.Length ;
		GameObject[] _reel_prize = new GameObject[length];
		
		// A previous container is destroyed first, so only the latest spin's reel symbols remain.
		if(_reel_prize_main!=null)
		{
			Destroy(_reel_prize_main);
		}
		_reel_prize_main = new GameObject();
		_reel_prize_main.name = "ReelPrizeLayer";
		_reel_prize_main.transform.parent = this.gameObject.transform;
		_reel_prize_main.transform.localScale = new Vector3(1,1,1);
		_reel_prize_main.transform.localPosition = new Vector3(0,0,-20);
		
		for(int i = 0; i < length ; i++)
		{
			GameObject plate ;
			int[] temp_sprcial_icon_order = _sprcial_icon_order ;
			// Scans the special ids for this position. A non-matching id sets the entry to null,
			// and the first match breaks out.
			for( int j = 0 ; j < temp_sprcial_icon_order.Length ; j ++ )
			{
				if(plate_list[i] == temp_sprcial_icon_order[j])
				{
					// Special id at order index j uses template slot 7 + j, matching how Start
					// filled the buffer.
					plate = Instantiate(_prize_buffer[(7 + j)]) as GameObject;
					// Overwritten on each match, so it ends at the last matching position.
					_final_prize_index = i;
				}
				else 
				{
					plate = null;
				}
				_reel_prize[i] = plate;
				//初始化
				if(plate != null)
				{
					plate.transform.parent = _reel_prize_main.transform;
					plate.transform.localScale = new Vector3(1,1,1);
					// Placed by grid position, so grid order must match _prize_position order.
					plate.transform.localPosition = this._prize_position[i];
					plate.SetActive(false);
					break;
				}
			}
		}
		
		return _reel_prize;
	}

	//手動產生中獎物件
	public void setPrizeLayer( int index, PrizeInfo[] prize_buf )
	{
		//產生物件
		GameObject newGameObject = new GameObject();
		
		newGameObject.transform.parent = this.gameObject.transform;
		newGameObject.transform.localScale = new Vector3(1,1,1);
		newGameObject.transform.localPosition = new Vector3(0,0,-20);
		
		for(int i = 0; i< prize_buf.Length; i++)
		{
			GameObject newGameObject_child;
			
			// PrizeInfo gives the template slot and the location; both must be in range.
			newGameObject_child = Instantiate(_prize_buffer[prize_buf[i].prize_index]) as GameObject;
			
			
			//取得資料以及設置位置
			newGameObject_child.transform.parent = newGameObject.transform;
			newGameObject_child.transform.localScale = new Vector3(1,1,1);
			newGameObject_child.transform.localPosition = this._prize_position[prize_buf[i].pos_index];
			newGameObject_child.SetActive(true);
		}
		
		
		newGameObject.SetActive(false);
		
		
		// Requires _prize_layer to be allocated already with room for index.
		_prize_layer[index] = newGameObject;
	}
	
	
	#endregion


	#region 清除中獎圖列

	/// <summary>
	/// Destroys every win layer and clears the array so isPrizeLayer reports false. The coin effect
	/// is removed too, even with no layers.
	/// </summary>
	public void clearPrizeLayer()
	{
		if( isPrizeLayer() )
		{
			//清物件
			for( int i = 0 ; i < _prize_layer.Length ; i++)
			{
				Destroy( _prize_layer[i] );
			}
			//清Array
			_prize_layer = null;
		}
		destroyCoin();

	}
	
	/// <summary>
	/// Stops and hides the reel symbols before destroying them and their container.
	/// </summary>
	public void clearReelPrizeLayer()
	{
		hideAllReelPrize();
		
		if(_reel_prize_list!=null)
		{
			for(int i = 0;i<_reel_prize_list.Length;i++)
			{
				Destroy(_reel_prize_list[i]);
			}
		}
		if(_reel_prize_main!=null)
		{
			Destroy(_reel_prize_main);
		}
	}
	#endregion

	#region 顯示 隱藏 中獎圖列

	//播放中獎的得圖ani，並且撥出中獎音
	public virtual void showPrize( int index , int vipAnim = 0 )
	{
		// Throws if no layer exists at index; callers check isPrizeLayer first.
		_prize_layer[index].SetActive(true);
		
		
		
		for( int i = 0 ; i < _prize_layer[index].transform.childCount ; i ++ )
		{
			
			GameObject prize_child = _prize_layer[index].transform.GetChild(i).gameObject ;

			PackedSprite prize_ani = prize_child.GetComponent("PackedSprite") as PackedSprite;
			prize_ani.PlayAnim(0);
			
			// Reads the single digit after "prize" in the clone name, so a clone of "prize4"
			// yields 4. A two-digit number gives only its first digit.
			int childIndex = int.Parse(prize_child.name.Substring("prize".Length,1)) ; //1~7
			
			if(vipAnim != 0 )
			{
				//變圖用
				cs_changeshow_data_xml xiconData = cs_xml_data.getInstance.getVipChangeShowData( "xml_id" , vipAnim ) ;
				
				if(xiconData != null && xiconData.getShowType == 2 )
				{
					//物件上面出現的圖ID
					int tempId = cs_xml_data.getInstance.getVipShowType2True(vipAnim , true) ;
					// For a show-type-2 VIP effect, the symbol matching the configured id minus
					// one is hidden instead of animated.
					if(childIndex == tempId - 1 )
					{
						prize_child.SetActive(false);
						
						continue;
					}
				}
				
				
			}
			
			if(prize_child.transform.Find("ani") != null)
			{
				GameObject prize_ani01 = prize_child.transform.Find("ani").gameObject ;

				prize_ani01.GetComponent<Animation>().Stop();
				// Rewinding to 0 before Play restarts the clip from the start even if it was
				// mid-play.
				prize_ani01.GetComponent<Animation>()["prize" + childIndex + "_ani"].time = 0;
				prize_ani01.GetComponent<Animation>().Play("prize" + childIndex + "_ani");
				
			}
			
		}
	}

	//播放單一輪獎勵
	public void showReelPrizeLayer(int index)
	{
		// Only the upper bound is checked; the list must be built and index must not be negative.
		if( index >= _reel_prize_list.Length ) {
			return ;
		}

		if(_reel_prize_list[index] != null)
		{
			_reel_prize_list[index].SetActive(true);
			
			PackedSprite animal_anim = _reel_prize_list[index].GetComponent<PackedSprite>();
			animal_anim.PlayAnim(0);
		}
	}
	/// <summary>
	/// Stops the sprite before hiding it, mirroring showReelPrizeLayer.
	/// </summary>
	public void stopReelPrizeLayer(int index)
	{
		if( index >= _reel_prize_list.Length ) {
			return ;
		}

		if(_reel_prize_list[index] != null)
		{
			PackedSprite animal_anim = _reel_prize_list[index].GetComponent<PackedSprite>();
			animal_anim.StopAnim();
			_reel_prize_list[index].SetActive(false);
		}
	}
	//播放所有輪獎勵
	public void showAllReelPrize()
	{
		// Animation 0 loops on every special symbol; null positions are skipped.
		for( int i = 0; i < _reel_prize_list.Length ; i++)
		{
			if(_reel_prize_list[i] != null)
			{
				_reel_prize_list[i].SetActive(true);
				//ani displayState = PlayLoop
				_reel_prize_list[i].GetComponent<PackedSprite>().PlayAnim(0);
			}
		}
		
	}
	/// <summary>
	/// Switches every special symbol to animation 1, which plays once, without changing visibility.
	/// </summary>
	public void changeAllReelPrize()
	{
		for( int i = 0; i < _reel_prize_list.Length ; i++)
		{
			if(_reel_prize_list[i] != null)
			{
				//ani displayState = PlayOnce
				_reel_prize_list[i].GetComponent<PackedSprite>().PlayAnim(1);
			}
		}
	}
	/// <summary>
	/// Returns early when no reel layer was ever built, so clearReelPrizeLayer can call it first.
	/// </summary>
	public void hideAllReelPrize()
	{
		if(_reel_prize_list == null){
			return ;
		}
		
		for( int i = 0; i < _reel_prize_list.Length ; i++)
		{
			if(_reel_prize_list[i] != null)
			{
				_reel_prize_list[i].GetComponent<PackedSprite>().StopAnim();
				_reel_prize_list[i].SetActive(false);
			}
		}
		
	}
	
	//取得最後一輪獎勵圖的位置
	public int getFinalplateIndex()
	{
		// Used to tell which reel position is the last special symbol to animate.
		return _final_prize_index ;
	}
	public void resetFinalplateIndex()
	{
		_final_prize_index = 0 ;
	}
	
	//是否全為獎圖
	public bool isAllReelPrize()
	{
		// True once a reel layer has been built. Unity's overloaded null check also turns false
		// after the destroyed container is gone.
		if(_reel_prize_list != null && _reel_prize_main != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	//隱藏個別中獎的獎圖
	public void hidePrize( int index )
	{
		
		// No bounds or null check; index must match a built layer.
		_prize_layer[index].SetActive( false );
	}
	
	
	
	//是否有中獎圖列
	public bool isPrizeLayer()
	{
		// True from registerPrizeLayer until clearPrizeLayer.
		if(_prize_layer != null)
		{
			return true;
		}
		else
		{
			return false;
		}
		
	}

	
	#endregion
	#region 顯示滿畫面獎圖

	//其他遊戲顯示滿畫面，全部同獎
	public virtual void showOtherOverall()
	{
		// Does nothing when the overlay prefab failed to load in Start.
		if(_obj_overall_org == null)
		{
			return ;
		}

		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID() ; //下注ID = 機台ID ( 為了控制圖片資源問題 )
		int slot_id = cs_xml_data.getInstance.getSlotID( bet_id );
		
		// A new overlay is created on each call; hideOtherOverall destroys only the most recent
		// one.
		_obj_overall = Instantiate(_obj_overall_org) as GameObject;
		_obj_overall.name = "overall_obj_"+this._seat_id;
		_obj_overall.transform.parent = this.gameObject.transform;

		if(GameConfig.DEBUG)
		{
			Debug.Log(_obj_overall.transform.parent);
		}

		// Placed at z -200, further forward than the prize layers at -20.
		_obj_overall.transform.localPosition = new Vector3(0,0,-200);

		_obj_overall.transform.localEulerAngles = Vector3.zero;
		_obj_overall.transform.localScale = Vector3.one;

		_obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;
		_obj_imgBg = _obj_overall.transform.Find("scale/sprite_imageBg").gameObject;
		// Only the image shows; the background stays hidden.
		_obj_imgBg.SetActive(false);

		cs_g_assetbundle_manager _csAM = cs_main.getInstance.getCsAM;

		// The fever object starts at one tenth scale under the image and is grown by the tween
		// below.
		GameObject obj_sand = Instantiate(cs_slot_main.getInstance.feverObject) as GameObject;
		obj_sand.transform.parent = _obj_img.transform;
		obj_sand.transform.localScale = new Vector3(0.1f , 0.1f , 0.1f);
		obj_sand.transform.localPosition = Vector3.zero;

		// Grows to full size over 0.25 s, then settles back to 0.76 over 0.1 s with an overshoot
		// ease.
		Sequence mySqe = new Sequence(new SequenceParms());

		mySqe.Append( 
		    HOTween.To(obj_sand.gameObject.transform , 0.25f,
		        new TweenParms().Prop("localScale" , new Vector3(1.0f , 1.0f , 1.0f))
		.Ease(EaseType.EaseOutCubic)));
		mySqe.Append(HOTween.To(obj_sand.gameObject.transform , 0.1f , 
		                        new TweenParms().Prop("localScale" , new Vector3(0.76f , 0.76f , 0.76f))
		              .Ease(EaseType.EaseOutBack)));
		mySqe.Play();
		_obj_overall.SetActive(true);
	}
	//其他遊戲隱藏滿畫面，全部同獎
	public virtual void hideOtherOverall()
	{
		// Safe to call repeatedly; after the first call the field is null.
		if(_obj_overall == null)
		{
			return ;
		}
		
		Destroy(_obj_overall);
		_obj_overall = null;	
	}

	
	/// <summary>
	/// Empty hooks for subclasses with their own scatter, special-show, big-win and special-icon
	/// effects; the base class draws nothing for them.
	/// </summary>
	public virtual void showScatterShow(GameObject[] obj = null)
	{

	}
	public virtual void hideScatterShow()
	{
		
	}
	//播放其他獎圖特殊演出
	public virtual void showOtherShow(int Param1 = 0 , int Param2 = 0 , GameObject obj = null )
	{
		
	}
	public virtual void hideOtherShow(int Param = 0 ) 
	{
		
	}
	
	public virtual void showOtherShow(float col , int shownumber)
	{
		
	}
	public virtual void hideOtherShow()
	{
		
	}
	
	public virtual void showBigWinTrailer()
	{
		
	}
	public virtual void hideBigWinTrailer()
	{
		
	}
	
	//加入特殊圖_夾娃娃專用
	public virtual void addSpecailIcon(GameObject obj)
	{
		
	}
	public virtual void ShowSpecailIcon(GameObject obj , bool isPlayer)
	{
		
	}
	#endregion

	#region 硬幣獎勵效果
	//顯示硬幣效果
	public void showCoin( int coinType , float coinTime = 0 )
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("showCoin : " + coinType + " (coinType)");
		}
		// -1 means no coin effect for this win.
		if( coinType == -1 )
		{
			return ;
		}
		
		if( _effect_coin_org == null)
		{
			return ;
		}
		
		_coin_type = coinType ;
		
		// A global particle prefab, when set, replaces the one loaded in Start.
		if(cs_main.getInstance.ParticleOtherCoin != null)
		{
			_effect_coin = Instantiate(cs_main.getInstance.ParticleOtherCoin) as GameObject;
		}
		else
		{
			_effect_coin = Instantiate(_effect_coin_org) as GameObject;
		}
		_effect_coin.transform.parent = this.gameObject.transform;
		
		
		if(GameConfig.DEBUG)
		{
			Debug.Log(_effect_coin.transform.parent);
		}
		
		
		_effect_coin.transform.localPosition = Vector3.zero;
		
		_effect_coin.transform.localEulerAngles = Vector3.zero;
		_effect_coin.transform.localScale = Vector3.one;
		
		_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
		_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
		_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
		// All five groups start hidden so only the ones chosen below appear.
		_effect_firework.SetActive(false);
		_effect_diamond.SetActive(false);
		_effect_coin_gold.SetActive(false);
		_effect_coin_silver.SetActive(false);
		_effect_coin_copper.SetActive(false);
		
		// Cleared so that an unmatched type leaves hideCoin with nothing to stop.
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;
		
		
		
		
		// The silver_copper type shows copper particles only; gold and diamond each add fireworks
		// as a second group.
		if( _coin_type == (int)slots_addex_effect_type.silver_copper )
		{
			_effect_coin_copper.SetActive(true);
			
			_effect_coin_now_1 = _effect_coin_copper;
		}
		else if( _coin_type == (int)slots_addex_effect_type.silver )
		{
			_effect_coin_silver.SetActive(true);
			
			_effect_coin_now_1 = _effect_coin_silver;
		}
		else if( _coin_type == (int)slots_addex_effect_type.gold )
		{
			_effect_coin_gold.SetActive(true);
			_effect_firework.SetActive(true);
			
			_effect_coin_now_1 = _effect_coin_gold;
			_effect_coin_now_2 = _effect_firework;
		}
		else if( _coin_type == (int)slots_addex_effect_type.diamond )
		{
			_effect_diamond.SetActive(true);
			_effect_firework.SetActive(true);
			
			_effect_coin_now_1 = _effect_diamond;
			_effect_coin_now_2 = _effect_firework;
		}

		
		// With a positive time, the effect ends itself; otherwise the caller must call hideCoin
		// and destroyCoin.
		if(coinTime>0)
			StartCoroutine(IEnumeratorCoin(coinTime));
	}
	
	//結束顯示硬幣效果
	public void hideCoin()
	{
		// Logs an error when no effect exists, for example after destroyCoin has already run.
		if(_effect_coin == null)
		{
			Debug.LogError("hideCoin() can not find _effect_coin");
			return ;
		}
		
		if(_effect_coin_now_1 == null)
		{
			return ;
		}
		
		// Turning off looping lets running particles finish their current cycle instead of
		// vanishing.
		ParticleSystem[] particleSystem = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		for(int i=0;i<particleSystem.Length;i++)
		{
            // MainModule is a struct view that writes straight to the particle system, so setting
            // loop on this local copy takes effect.
            ParticleSystem.MainModule main = particleSystem[i].main;
            main.loop = false;
		}
		
		if(_effect_coin_now_2 != null)
		{
			ParticleSystem[] particleSystem02 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
			for(int i=0;i<particleSystem02.Length;i++)
			{
                ParticleSystem.MainModule main = particleSystem02[i].main;
                main.loop = false;
			}
		}
		
		// Resets the type to -1 but keeps the object, so destroyCoin must still run.
		_coin_type = -1;
	}
	
	public void destroyCoin()
	{
		if(_effect_coin == null)
		{
			return ;
		}
		
		// Destroying the root also removes every particle group inside it.
		Destroy(_effect_coin);
		
		_effect_coin = null;
	}
	
	/// <summary>
	/// Runs after showCoin with a positive time.
	/// </summary>
	IEnumerator IEnumeratorCoin(float coinTime)
	{
		// Waits the display time before stopping the loops.
		yield return new WaitForSeconds(coinTime);
		hideCoin();
		// A fixed 3 s grace period lets the last particles finish before the object is removed.
		yield return new WaitForSeconds(3.0f);
		destroyCoin();
	}
	
	#endregion

	#region 座標調整
	
	/// <summary>
	/// Hook for subclasses to reposition their symbols; the base class leaves positions as they
	/// are.
	/// </summary>
	public virtual void alignPosition()
	{
		//for override 
	}
	#endregion

}
