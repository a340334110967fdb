/*
 * Manages match-3 win highlights in one shared layer, _matchPrizeLayer, which Start creates under
 * this manager. registerMatchPrizeLayer reads a server result and, through creatMatchPrizeLayer,
 * clones one frame per winning cell into the hidden layer. Each framed cell is recorded in
 * _prizeDic so it is framed only once. showMatchPrize then reveals the layer and restarts its
 * sprites, and clearMatchPrizeLayer destroys the clones and empties the map. The bonus, bomb and
 * lightning methods add one-off effects to the same layer for cells not in _prizeDic. Start must
 * run before the other methods, since each of them uses the layer.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Holoville.HOTween;


public class cs_slot_prize_manager_match3 : cs_slot_prize_manager
{
	/// <summary>
	/// Parent of every frame and effect clone; its child count is what isMatchPrizeLayer reports
	/// on.
	/// </summary>
	GameObject _matchPrizeLayer;
	/// <summary>
	/// Maps a cell locID to the frame created for it by creatMatchPrizeLayer; the play methods add
	/// effects only to cells that have no entry here.
	/// </summary>
	Dictionary<int, GameObject> _prizeDic = new Dictionary<int, GameObject>();

	void Start()
	{
		int prize_buff_num = 6;
		GameObject plate = null;
		// The layer is created before the prize_object lookup, so it exists even when Start
		// returns early.
		_matchPrizeLayer = new GameObject ();
		_matchPrizeLayer.transform.parent = this.gameObject.transform;
		_matchPrizeLayer.transform.localScale = new Vector3 (1, 1, 1);
		_matchPrizeLayer.transform.localPosition = new Vector3 (0, 0, -20);
		_matchPrizeLayer.name = "matchPrizeLayer";

		this._prize_buffer = new GameObject[ prize_buff_num ];
		GameObject prizeResource = GameObject.Find( "prize_object" );

		if( prizeResource == null ) {
			Debug.LogError( "prize_object is null" );
			return;
		}

		// Slots 0 to 2 hold prize0 to prize2, slot 3 the bomb, and slots 4 and 5 the two lightning
		// frames, matching the indices that the play methods clone.
		for( int i = 0; i < prize_buff_num; i ++ ) {
			GameObject obj = null;

			// 原本提供的大獎物件
			if( i < 3 ) {
				obj = prizeResource.transform.Find( string.Format( "prize{0}", i ) ).gameObject;
			}

			// 倍數icon
			else if( i == 3 ) {
				obj = prizeResource.transform.Find( "prize_bomb" ).gameObject;
			}

			// icon閃電
			else if( i == 4 ) {
				obj = prizeResource.transform.Find( "prize_lightning" ).gameObject;
			}

			// icon選轉，做成光的形狀
			else if( i == 5 ) {
				obj = prizeResource.transform.Find( "prize_lightning2" ).gameObject;
			}

			this._prize_buffer[ i ] = obj;
			if( obj == null ) {
				Debug.LogError( string.Format( "prize {0} is null : {1} ",
					               i < 3 ? string.Empty : "generic", i ) );
			}
		}

		string coin_org_path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load( coin_org_path, typeof(GameObject) ) as GameObject;
	}

	///
	/// ==============================================================================================
	///


	/// <summary>
	/// 解析server結果之後，依下列格式建立大獎圖層
	/// </summary>
	public void registerMatchPrizeLayer( cs_slots_result_data slots_result_data ) {

		// Only the first win line whose symbol is 1 is framed, with type 0; later lines are not
		// scanned.
		if( slots_result_data.special_event == 1 ) {	// BRT243, bonus 大獎

			for( int i = 0; i < slots_result_data.win_line_number; ++i ) {
				SlotsWinLineData line = slots_result_data.win_line_datas[ i ];

				if( line.win_symbol - 1 == 0 ) {
					creatMatchPrizeLayer( line.win_symbol_number, 0, line.win_locIDs );
					break;
				}
			}

		} else if( slots_result_data.scatter ) {		// BRT243, scatter 大獎

			SlotsWinScatterData line = slots_result_data.win_scatter_data;
			// Scatter cells are framed with type 1.
			creatMatchPrizeLayer( line.loc.Length, 1, line.loc );
		}
		else if( slots_result_data.win_line_number > 0 ) {
			// Each line is framed by its symbol minus one; cells already framed by an earlier line
			// are skipped inside creatMatchPrizeLayer, so overlapping lines keep the first frame.
			for( int i = 0; i < slots_result_data.win_line_number; ++i ) {
				//找到
				SlotsWinLineData line = slots_result_data.win_line_datas[ i ];

				// 小於0時，是加payline的時候，也能進入這流程

				// No big prize.
				creatMatchPrizeLayer( line.win_symbol_number, line.win_symbol - 1, line.win_locIDs );
			}
		}
	}

	/// <summary>
	/// 第一次觸發 Match3 Bonus , 第三個 Bonus icon 出現時播放
	/// </summary>
	public void playMatchBonusPrize( int locID ) {
		if( GameConfig.DEBUG ) {
			Debug.Log( "playMatchBonusPrize___locID : " + locID  );
		}

		// A cell that already has a win frame keeps it, and the call only logs an error; this
		// effect is not added to _prizeDic, so repeat calls for the same cell add more clones.
		if( _prizeDic.ContainsKey( locID ) == false ) {
			GameObject plate = null;
			plate = UnityEngine.Object.Instantiate( _prize_buffer[ 2 ] ) as GameObject;
			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = new Vector3( 1, 1, 1 );
			plate.transform.localPosition = this._prize_position[ locID ];
			plate.SetActive( true );
			PackedSprite ps = plate.GetComponent <PackedSprite>();
			ps.PlayAnim( 0 );
		}
		else {
			Debug.LogError( "(playMatchBonusPrize)不適合的bonus位置:" + locID );
		}
	}

	/// <summary>
	/// Match3 ，symbol數量>3 free extra spin 的 prize 閃電動畫
	/// </summary>
	public void playMatchBonusLightning( int locID ) {
		if( GameConfig.DEBUG ) {
			Debug.Log( "bonus爆炸閃電___locID : " + locID  );
		}

		if( _prizeDic.ContainsKey( locID ) == false ) {
			GameObject plate = null;
			plate = UnityEngine.Object.Instantiate( _prize_buffer[ 5 ] ) as GameObject;
			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = Vector3.one;
			// Placed 18 left of the cell, then grown from scale 1 to 1.5 over 0.8 s before
			// cbScaleFinish hides it.
			plate.transform.localPosition = new Vector3( this._prize_position[ locID ].x - 18, this._prize_position[ locID ].y, this._prize_position[ locID ].z );
			plate.SetActive( true );
			PackedSprite ps = plate.GetComponent<PackedSprite>();
			ps.PlayAnim( 0 );

			TweenParms parms = new TweenParms();
			parms.Prop( "localScale", new Vector3( 1.5f, 1.5f, 1.5f ) );
			parms.Ease( EaseType.EaseOutCirc );
			parms.OnComplete( cbScaleFinish, new object[] { plate } );
			HOTween.To( plate.gameObject.transform, 0.8f, parms );
		}
		else {
			Debug.LogError( "(playMatchBonusLightning)不適合的bonus位置:" + locID );
		}
	}

	/// <summary>
	/// Match3 ，symbol數量>3 free extra spin 的 prize 閃電動畫
	/// </summary>
	public void playMatchBonusLightningOnEachIcon( List<int> locList ) {
		// Each listed cell without a frame gets a lightning clone at 0.8 scale, 20 below the cell;
		// after a 0.6 s delay it shrinks to zero in 0.1 s and is hidden. Cells that have frames
		// are skipped without logging.
		for( int i = 0; i < locList.Count; i ++ ) {

			int locID = locList[ i ];
			if( _prizeDic.ContainsKey( locID ) == false ) {
				if( GameConfig.DEBUG ) {
					Debug.Log( "bonus sub icon爆炸閃電___locID : " + locID );
				}

				GameObject plate = null;
				plate = UnityEngine.Object.Instantiate( _prize_buffer[ 4 ] ) as GameObject;
				plate.transform.parent = this._matchPrizeLayer.transform;
				plate.transform.localScale = new Vector3( 0.80f, 0.80f, 0.80f );
				plate.transform.localPosition = new Vector3( this._prize_position[ locID ].x, this._prize_position[ locID ].y - 20, this._prize_position[ locID ].z );
				plate.SetActive( true );
				PackedSprite ps = plate.GetComponent<PackedSprite>();
				ps.PlayAnim( 0 );

				TweenParms parms = new TweenParms();
				parms.Prop( "localScale", Vector3.zero );
				parms.Ease( EaseType.EaseInBounce );
				parms.Delay( 0.6f );
				parms.OnComplete( cbScaleFinish, new object[] { plate } );
				HOTween.To( plate.gameObject.transform, 0.1f, parms );
			}
		}
	}

	/// <summary>
	/// Recovers the clone passed through the OnComplete parameter array; the clone is only
	/// deactivated, so it stays in the layer until clearMatchPrizeLayer destroys it.
	/// </summary>
	private void cbScaleFinish(TweenEvent data) {
		GameObject plate = (GameObject)((object[])data.parms)[ 0 ];
		plate.SetActive( false );
	}

	/// <summary>
	/// Match3 ，symbol數量>3 free extra spin 的 prize 炸彈動畫
	/// </summary>
	public void playMatchBonusBombPrize( int locID ) {
		if( GameConfig.DEBUG ) {
			Debug.Log( "playMatchBonusBombPrize___locID : " + locID );
		}

		// Unlike the other play methods, this one skips a framed cell without logging.
		if( _prizeDic.ContainsKey( locID ) == false ) {
			GameObject plate = null;
			plate = UnityEngine.Object.Instantiate( _prize_buffer[ 3 ] ) as GameObject;
			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = new Vector3( 1, 1, 1 );
			plate.transform.localPosition = this._prize_position[ locID ];
			plate.SetActive( true );
			PackedSprite ps = plate.GetComponent <PackedSprite>();
			ps.PlayAnim( 0 );
		}
	}

	/// <summary>
	/// 創建一般大獎的模板
	/// </summary>
	private void creatMatchPrizeLayer( int symbol_number, int symbol, int[] locIDs ) {
		// symbol_number must not exceed locIDs.Length.
		for( int i = 0; i < symbol_number; i ++ ) {

			if( _prizeDic.ContainsKey( locIDs[ i ] ) == false ) {
				GameObject plate = null;

				int showType;

				// symbol 代表有幾個相同的icon，包含wild icon，因此須扣掉wild icon
				// e.g. symbol==0,2,3 => 1個相同
				//      symbol==1     => 2個相同
				//      symbol>3      => 3個相同以上
				if( symbol < 2 ) {
					// Negative symbols map to 0, so symbol -1 uses the same frame as symbol 0.
					showType = Math.Max( symbol, 0 );
				} else if( symbol == 2 ) {
					return;	// symbol==2 時，只有 bonus icon，狀態可能進入 bonus., bonus.trigger == true
				} else {
					showType = 3;
				}

				plate = UnityEngine.Object.Instantiate( _prize_buffer[ showType ] ) as GameObject;

				if( plate == null ) {
					Debug.LogError( "plate is Null" );
					return;
				}

				plate.transform.parent = this._matchPrizeLayer.transform;
				plate.transform.localScale = new Vector3( 1, 1, 1 );
				plate.transform.localPosition = this._prize_position[ locIDs[ i ] ];
				plate.SetActive( true );

				// 新增icon對應的特效，key:locID
				_prizeDic.Add( locIDs[ i ], plate );
			}
		}

		this._matchPrizeLayer.SetActive( false );	// 先關閉該layer，等正式中獎再播放
	}

	/// <summary>
	/// 移除buff層用來打亮igon的大獎
	/// </summary>
	public void clearMatchPrizeLayer() {

		// layer內有大獎件時
		if( this._matchPrizeLayer.transform.childCount != 0 ) {
			// DestroyChildren removes the frames and any effect clones; the map is cleared with
			// them so that a later registration can frame the same cells again.
			NGUITools.DestroyChildren( this._matchPrizeLayer.transform );
			this._prizeDic.Clear();
		}

		this._matchPrizeLayer.SetActive( false );

		// Also calls destroyCoin from the base class.
		this.destroyCoin();
	}


	public void showMatchPrize() {
		this._matchPrizeLayer.SetActive( true );
		PackedSprite[] objs = null;
		// Only sprites on active objects are returned, so lightning clones already hidden by
		// cbScaleFinish are not restarted.
		objs = this._matchPrizeLayer.GetComponentsInChildren<PackedSprite>();

		if( objs != null ) {
			foreach( PackedSprite ps in objs ) {
				ps.PlayAnim( 0 );
			}
		}
	}

	/// <summary>
	/// 依index隱藏大獎層
	/// </summary>
	public void hideMatchPrizeLayer() {
		this._matchPrizeLayer.SetActive( false );
	}

	/// <summary>
	/// True while the layer holds any clone, frame or effect, until clearMatchPrizeLayer runs.
	/// </summary>
	public bool isMatchPrizeLayer() {
		if( this._matchPrizeLayer.transform.childCount > 0 ) {
			return true;
		} else {
			return false;
		}
	}
}
