/*
 * Runs a five-column slot machine whose columns hold 4, 5, 5, 5 and 4 plates. setBackground stores
 * an "overall" object, and Start copies that object's shared material onto the background sprites.
 * initPlate builds the plates, and spinPlatePlane starts them spinning one column at a time. Each
 * plate reports back through stop, and when the last plate stops, stop picks a VIP animation, the
 * special-show animation or afterStop. The prize coroutines flash the win lines and swap winning
 * plates for prize animations, and most of them end by having the local player send action 9.
 * freespin_state and _temp_param carry over between spins and are reset only by a spin that is not
 * a free spin.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class cs_slot_manager_poseidon : cs_slot_manager
{
	/// <summary>
	/// Holds the last ShowDataB[0] that playSpecailShowTypeAnimation handled; when the same value
	/// comes again, the display is skipped.
	/// </summary>
	private long _temp_param;
	/// <summary>
	/// Is 0 normally; playSpecailShowTypeAnimation sets it to 2, 3 or 4, and spinPlatePlane then
	/// hides the icons of some plates.
	/// </summary>
	private int freespin_state;
	private GameObject _bg_in;
	private GameObject _bg_out;
	private GameObject _color_bg_in;
	private GameObject _color_bg_out1;
	private GameObject _color_bg_out2;
	
	private GameObject _word;
	private GameObject _word_moveto;

	/// <summary>
	/// Tells whether the colored backgrounds are faded in, so that each free spin after the first
	/// does not fade them again.
	/// </summary>
	private bool _is_color;

	/// <summary>
	/// Only has an effect if setBackground runs before Start, because Start reads it once and then
	/// clears it.
	/// </summary>
	private GameObject _get_Mat_obj;

	/// <summary>
	/// Gives the plate count of each column, 23 in all.
	/// </summary>
	private int[] _numofcol = new int[5] { 4, 5, 5, 5, 4 };
	/// <summary>
	/// Gives where each column starts in _plate_id; these are running sums of _numofcol (0, 4, 9,
	/// 14, 19).
	/// </summary>
	private int[] _firstid = new int[5] { 0, 4, 9, 14, 19 };

	private int[] _showiconid = new int[18];

	private void  Start()
	{
		if( isPlayer() )
		{
			_word = GameObject.Find( "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/freespin(word)" );
			_word_moveto = GameObject.Find( "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/free_spin_info/Sprite(word)" );
		}
		
		_bg_in = transform.Find( "background_in" ).gameObject;
		_bg_out = transform.Find( "background_out" ).gameObject;
		_color_bg_in = transform.Find( "color_background_in" ).gameObject;
		_color_bg_out1 = transform.Find( "color_background_out1" ).gameObject;
		_color_bg_out2 = transform.Find( "color_background_out2" ).gameObject;

		// Alpha 0 keeps the colored layers invisible until a free spin fades them in.
		_color_bg_in.GetComponent<PackedSprite>().Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		_color_bg_out1.GetComponent<PackedSprite>().Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		_color_bg_out2.GetComponent<PackedSprite>().Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

		// Every background stays hidden unless a material was supplied below.
		_bg_in.SetActive( false );
		_bg_out.SetActive( false );
		_color_bg_in.SetActive( false );
		_color_bg_out1.SetActive( false );
		_color_bg_out2.SetActive( false );
		
		_is_color = false;

		if( _get_Mat_obj != null )
		{
			Renderer _Renderer = _get_Mat_obj.GetComponent<MeshRenderer>();
			Material _Mat = _Renderer.sharedMaterial;

			( (Renderer)_bg_in.GetComponent<MeshRenderer>() ).material = _Mat;
			( (Renderer)_bg_out.GetComponent<MeshRenderer>() ).material = _Mat;
			( (Renderer)_color_bg_in.GetComponent<MeshRenderer>() ).material = _Mat;
			( (Renderer)_color_bg_out1.GetComponent<MeshRenderer>() ).material = _Mat;
			( (Renderer)_color_bg_out2.GetComponent<MeshRenderer>() ).material = _Mat;
			
			_bg_in.SetActive( true );
			_bg_out.SetActive( true );
			_color_bg_in.SetActive( true );
			_color_bg_out1.SetActive( true );
			_color_bg_out2.SetActive( true );
			
			_get_Mat_obj = null;
		}
		
	}

	public override void setBackground( GameObject obj )
	{
		// Only stores the object; Start does the actual material copy.
		_get_Mat_obj = obj.transform.Find( "overall" ).gameObject;
	}

	public override void initPlate( GameObject obj , int[] start_frame )
	{
		int _bet_id = (int) cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id = cs_xml_data.getInstance.getSlotID( _bet_id );

		_isVipSlot = cs_xml_data.getInstance.isVipSlot( _slot_id ) > 0 ? true : false;

		_isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot( _slot_id );

		cs_changeshow_data_xml tmpData = cs_xml_data.getInstance.getVipChangeShowData( "slot_id" , _slot_id );

		if( tmpData != null )
		{
			_vipMode = tmpData.getShowType;
		}

		// Adds 4+5+5+5+4 = 23 to MAX_PLATE, the count that stop waits for.
		for ( int col = 0; col < _numofcol.Length; ++col )
		{
			MAX_PLATE += _numofcol[ col ];
		}

		_slot_plate = new GameObject[ MAX_PLATE ];
		
		// Maps the column-major index (_firstid[col] + row) to a plate id. The first plate of each
		// column gets ids 18 to 22, and the rest get ids 0 to 17, the 3+4+4+4+3 result grid.
		_plate_id = new int[23] { 18, 0, 1, 2, 19, 3, 4, 5, 6, 20, 7, 8, 9, 10, 21, 11, 12, 13, 14, 22, 15, 16, 17 };
		
		for (int width = 0; width < _width; ++width)
		{
			for (int height = 0; height < _numofcol[width]; ++height)
			{
				float x = OP_X + OFF_X * width;
				float y = OP_Y + OFF_Y * height;
				
				// Raises the three middle columns by 65 units, which have one plate more than the
				// outer columns.
				if ( width > 0 && width < 4 )
				{
					y += 65;
				}
				
				GameObject addPlate = Instantiate(obj) as GameObject;
				addPlate.AddComponent<cs_slot_plate_poseidon>();
				addPlate.GetComponent<cs_slot_plate_poseidon>()._col = width;
				
				addPlate.transform.parent = gameObject.transform;
				addPlate.transform.localScale = new Vector3(1, 1, 1);
				addPlate.transform.localPosition = new Vector3(x, y, 5);
				addPlate.transform.name = "plate_" + _plate_id[ ( _firstid[ width ] + height ) ];
				
				// Column n gets n extra normal cycles (2 + n), so the reels stop from left to
				// right; for example, column 4 spins 6 cycles. Fast spin ignores this.
				addPlate.GetComponent<cs_slot_plate>().addCycleNum( width );
				
				// Storing by plate id lets win_locIDs and scatter loc index _slot_plate directly.
				_slot_plate[_plate_id[ ( _firstid[width] + height ) ]] = addPlate;
				
				PackedSprite _plate_icon = addPlate.GetComponent<PackedSprite>();

				// start_frame holds 1-based symbols, hence the -1. The extra plates, ids 18 to 22,
				// show a random frame instead.
				if( _plate_id[ ( _firstid[width] + height ) ] < 18 )
				{
					_plate_icon.SetFrame( "slot" , start_frame[ _plate_id[ ( _firstid[ width ] + height ) ] ] - 1 );
				}
				else
				{
					int _random = UnityEngine.Random.Range( 0 , cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num );
					_plate_icon.SetFrame( "slot" , _random );
				}
			
				
				// Creation order visits ids 0 to 17 in ascending order, so entry k of
				// _prize_position belongs to plate id k.
				if( _plate_id[ ( _firstid[width] + height ) ] < 18 )
				{
					getCsSlotPrizeManager()._prize_position.Add( new Vector3( x , y , 0 ) );
				}
			}
		}
		
		getCsSlotPrizeManager().seatID = _seat_id;
	}

	protected override IEnumerator spinPlatePlane()
	{

		bool fastSpin = _slots_result_data.fastspin;

		// A normal spin clears the free-spin state and makes the colored layers transparent at
		// once.
		if( !_is_free_spin )
		{
			_temp_param = 0;
			freespin_state = 0;
			getCsSlotPrizeManager().hideOtherShow();
			if( _is_color )
			{
				_color_bg_in.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_color_bg_out1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_color_bg_out2.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_is_color = false;
			}
		}
		else if( !_is_color )
		{
			// On the first free spin, the colored layers fade from transparent to opaque over 0.8
			// s. The reels start only after the fade, and _is_color is set afterwards.
			_color_bg_in.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_color_bg_out1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_color_bg_out2.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			HOTween.To( _color_bg_in.GetComponent<PackedSprite>() , 0.8f , "Color" , new Color(1.0f , 1.0f , 1.0f , 1.0f) );
			HOTween.To( _color_bg_out1.GetComponent<PackedSprite>() , 0.8f , "Color" , new Color(1.0f , 1.0f , 1.0f , 1.0f) );
			HOTween.To( _color_bg_out2.GetComponent<PackedSprite>() , 0.8f , "Color" , new Color(1.0f , 1.0f , 1.0f , 1.0f) );
			yield return new WaitForSeconds( 0.8f );
			_is_color = true;
		}

		// Each column starts 0.1 s after the previous one.
		for ( int width = 0; width < _width; ++width )
		{
			// Here height is an index into _plate_id, not a row number.
			for ( int height = _firstid[width]; height < ( _firstid[width] + _numofcol[width] ); ++height )
			{
				cs_slot_plate _plate = _slot_plate[ _plate_id[ height ] ].GetComponent<cs_slot_plate>();

				// State 2 hides the icons of plates 7 and 8, state 3 adds plate 9, and state 4
				// adds plate 10; these are plates of the middle column. Any other state clears
				// hideicon.
				switch( freespin_state )
				{
					case 2:
						if( _plate_id[height] == 7 || _plate_id[height] == 8 )
						{
							_plate.hideicon = true;
						}
						break;
					case 3:
						if( _plate_id[height] == 7 || _plate_id[height] == 8 || _plate_id[height] == 9 )
						{
							_plate.hideicon = true;
						}
						break;
					case 4:
						if( _plate_id[height] == 7 || _plate_id[height] == 8 || _plate_id[height] == 9 || _plate_id[height] == 10 )
						{
							_plate.hideicon = true;
						}
						break;
					default:
						_plate.hideicon = false;
						break;
				}

				// In BOARD VIP mode, only the column equal to getSpSymbolRow spins with the
				// special icon.
				if( _isChangeShowSlot && _vipMode == (int)cs_changeshow_data_xml.changeShow.BOARD )
				{
					cs_changeshow_data_xml tmpData = cs_xml_data.getInstance.getVipChangeShowData( "slot_id" , _slot_id);

					if( tmpData != null )
					{
						if( width == tmpData.getSpSymbolRow )
						{
							//指定的col 需要顯示特殊的圖
							_plate.Spin( fastSpin , true );
						}
						else
						{
							//不顯示
							_plate.Spin( fastSpin , false );
						}
					}
					else
					{
						//不顯示
						_plate.Spin( fastSpin , false );
					}
				}
				else
				{
					//不顯示
					_plate.Spin( fastSpin , false );
				}
			}

			yield return new WaitForSeconds( 0.1f );
		}
	}

	public override void stop( GameObject panel_object )
	{
		// Each plate calls this once when its spin sequence ends.
		_stop_conut++;
		
		if( _stop_conut > MAX_PLATE )
		{
			Debug.Log( "_stop_count異常 ( " + _stop_conut + " )" );
		}

		playSound_reelStop();
		
		// Only the last plate to stop triggers what follows.
		if( _stop_conut == MAX_PLATE )
		{
			GameStateSubject.Instance.SubjectNotify( GameState.SPIN_STOP , null );

			//change show 檢查
			if( _isChangeShowSlot && _slots_result_data.vipAnim > 0 )
			{
				switch( _vipMode )
				{
					case (int)cs_changeshow_data_xml.changeShow.PLATE:
						StartCoroutine( playVipAction_mode1( isPlayer() ) );
						break;

					case (int)cs_changeshow_data_xml.changeShow.BOARD:
						StartCoroutine( playVipAction_mode2( isPlayer() ) );
						break;

					case (int)cs_changeshow_data_xml.changeShow.FREEZE:
						StartCoroutine( playVipAction_mode3( isPlayer() ) );
						break;

					case 4:
						StartCoroutine( playVipAction_mode4( isPlayer() ) );
						break;

					default:
						// Only a _vipMode of 0 acts here; any other unmatched value leaves this
						// method without calling afterStop.
						if( _vipMode == 0 )
						{
							if( _slots_result_data.ShowTypeSize > 0 )
							{
								// This coroutine calls afterStop itself when it is done.
								StartCoroutine( "playSpecailShowTypeAnimation" );
							}
							else
							{
								afterStop();
							}
						}
						break;
				}
			}
			else if( _slots_result_data.ShowTypeSize > 0 )
			{
				StartCoroutine( "playSpecailShowTypeAnimation" );
			}
			else
			{
				afterStop();
			}
		}
	}

	public override void playSound_winScatter()
	{
		if( isPlayer() )
		{
			cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "freespin_bonus_{0}" , 1) , false );
		}
	}

	protected override IEnumerator playFullPrizeAnimation()
	{
		if( getCsSlotPrizeManager().isAllReelPrize() )
		{
			//最終獎畫面不佔玩家獎品盤面，在播放獎品之前消除發光動畫
			StartCoroutine( hideReelEffect( cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime) );
		}

		// Collects the win line ids from the result data.
		int[] win_line = new int[ _slots_result_data.win_line_number ];
		for ( int i = 0; i < win_line.Length; i++ )
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		//全頁玩法的提前發光效果
		yield return new WaitForSeconds( 0.8f );
		
		// Flashes all lines together twice, 0.25 s on and 0.2 s off.
		for ( int times = 0; times < 2; times++ )
		{
			for ( int i = 0; i < win_line.Length; i++ )
			{
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds( 0.25f );
			for ( int i = 0; i < win_line.Length; i++ )
			{
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds( 0.2f );
		}
		
		yield return new WaitForSeconds( 0.2f );

		// For each line in turn, the winning plates are hidden while its prize animation plays.
		// The line flashes three times (0.8 s each, 2.4 s in all), and then the plates are shown
		// again.
		for ( int i = 0; i < win_line.Length; i++ )
		{
			SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];
			
			for ( int j = 0; j < line_data.win_symbol_number; j++ )
			{
				_slot_plate[ line_data.win_locIDs[j] ].SetActive( false );

				if( _isChangeShowSlot && _vipMode == (int)cs_changeshow_data_xml.changeShow.BOARD && isPlayer() && _slots_result_data.vipAnim != 0 )
				{
					_vipShow.onPlateShowByIndex( line_data.win_locIDs[j] );
				}
			}

			if( isPlayer() )
			{
				// Only the local player's view gets the VIP animation value.
				getCsSlotPrizeManager().showPrize( i , _slots_result_data.vipAnim );
			}
			else
			{
				getCsSlotPrizeManager().showPrize( i , 0 );
			}
			
			for ( int times = 0; times < 3; times++ )
			{
				showPrizelLine(win_line[i]);
				yield return new WaitForSeconds( 0.3f );
				hidePrizelLine(win_line[i]);
				yield return new WaitForSeconds( 0.5f );
			}
			
			getCsSlotPrizeManager().hidePrize( i );
			for ( int j = 0; j < line_data.win_symbol_number; j++ )
			{
				_slot_plate[ line_data.win_locIDs[j] ].SetActive( true );
			}
			yield return new WaitForSeconds( 0.5f );
		}
		
		if( getCsSlotPrizeManager().isAllReelPrize() )
		{ 
			getCsSlotPrizeManager().showAllReelPrize();
			yield return new WaitForSeconds( cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime );
			getCsSlotPrizeManager().changeAllReelPrize();
			yield return new WaitForSeconds( 0.4f );
			getCsSlotPrizeManager().hideAllReelPrize();
		}

		// Tells the caller that the prize sequence has finished.
		_run_prize_animation = true;
	}

	private IEnumerator playSpecailShowTypeAnimation()
	{
		// Each mask picks 4 bits: 30720 is bits 11-14, 1920 is bits 7-10 and 120 is bits 3-6. The
		// shift brings each field down to 0-15. For example, ShowDataB[0] = 24576 gives 24576 >>
		// 11 = 12 for field 0, which calls showOtherShow(0,1) and sets freespin_state to 2.
		long[] colofshow = new long[3];
		long[] col = new long[3] { 30720, 1920, 120 };
		int[] bit_right = new int[3] { 11, 7, 3 };

		// A value equal to the last one goes straight to afterStop.
		if( _temp_param != _slots_result_data.ShowDataB[0] )
		{
			_temp_param = _slots_result_data.ShowDataB[0];

			for( int i = 0 ; i < 3 ; i++ )
			{
				colofshow[i] = ( _slots_result_data.ShowDataB[0] & col[i] );

				if( colofshow[i] > 0 )
				{
					colofshow[i] = colofshow[i] >> bit_right[i];

					// A later field overwrites freespin_state, and values other than 12, 14 and 15
					// show nothing.
					switch( colofshow[i] )
					{
						case 12:
							getCsSlotPrizeManager().showOtherShow( i , 1 );
							freespin_state = 2;
							break;
		
						case 14:
							getCsSlotPrizeManager().showOtherShow( i , 2 );
							freespin_state = 3;
							break;
		
						case 15:
							getCsSlotPrizeManager().showOtherShow( i , 3 );
							freespin_state = 4;
							break;
					}
				}
			}

			// Only the local player hears the sound and waits 2 s.
			if( isPlayer() )
			{
				cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "freespin_bonus_{0}" , 2) , false );
				yield return new WaitForSeconds( 2.0f );
			}
		}

		afterStop();
	}

	private IEnumerator playOverallAnimationThenSend()
	{
		yield return new WaitForSeconds( cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime );
		getCsSlotPrizeManager().showOtherOverall();
		yield return new WaitForSeconds( 2.0f );

		// special_event 2 leads to the free-spin state, a big win leads to BIGWIN_NORMAL, and in
		// any other case action 9 is sent. The overall display is hidden 1 s later in every case.
		if( _slots_result_data.special_event == 2 )
		{
			changeState( (int)cs_state_machine_slot_result.STATE_ENUM.SPECIAL_FREESPIN );
		}
		else if( isBigWin() )
		{
			changeState( (int)cs_state_machine_slot_result.STATE_ENUM.BIGWIN_NORMAL );
		}
		else
		{
			if( GameConfig.DEBUG ) Debug.Log( "playOverallAnimationThenSend 結束準備進入下一個狀態" );
			if( isPlayer() ) cs_net_sender_slots.getInstance.sendAction( 9 , 0 , 0 );
		}

		yield return new WaitForSeconds( 1.0f );
		getCsSlotPrizeManager().hideOtherOverall();
	}

	protected override IEnumerator playLinePrizeAnimationThenSend()
	{
		int [] win_line = new int[ _slots_result_data.win_line_number ];
		for ( int i = 0; i < win_line.Length; i++ )
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		if( getCsSlotPrizeManager().isAllReelPrize() )
		{
			//最終獎畫面不佔玩家獎品盤面，在播放獎品之前消除發光動畫
			StartCoroutine( hideReelEffect( 0.5f ) );
		}
		
		yield return new WaitForSeconds( 0.1f );

		bool fastSpin = _slots_result_data.fastspin;

		// A fast spin flashes the lines once, and a normal spin twice.
		for ( int times = 0; times < ( fastSpin ? 1 : 2 ); times++ )
		{
			for ( int i = 0; i < win_line.Length; i++ )
			{
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds( 0.25f );
			for ( int i = 0; i < win_line.Length; i++ )
			{
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds( 0.2f );
		}

		if( GameConfig.DEBUG ) Debug.Log( "playLinePrizeAnimationThenSend 結束準備進入下一個狀態" );

		if( isPlayer() ) cs_net_sender_slots.getInstance.sendAction( 9 , 0 , 0 );
	}

	protected override IEnumerator playFreeSpinAnimationThenSend()
	{
		int [] win_line = new int[ _slots_result_data.win_line_number ];
		for ( int i = 0; i < win_line.Length; i++ )
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		if( getCsSlotPrizeManager().isAllReelPrize() )
		{
			//最終獎畫面不佔玩家獎品盤面，在播放獎品之前消除發光動畫
			StartCoroutine( hideReelEffect( 0.5f ) );
		}

		// With no win lines, the flashing is skipped and only the scatter display plays.
		if( win_line.Length > 0 )
		{
			yield return new WaitForSeconds( 0.1f );

			for ( int times = 0; times < 2; times++ )
			{
				for ( int i = 0; i < win_line.Length; i++ )
				{
					showPrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds( 0.25f );
				for ( int i = 0; i < win_line.Length; i++ )
				{
					hidePrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds( 0.2f );
			}
			
			yield return new WaitForSeconds( 0.2f );
		}

		SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;

		// The scatter plates stay hidden for the 1.7 s that prize 0 shows.
		for ( int i = 0; i < Scatter_data.loc.Length; i++ )
		{
			_slot_plate[ Scatter_data.loc[i] ].SetActive( false );
		}

		getCsSlotPrizeManager().showPrize( 0 , 0 );
		yield return new WaitForSeconds( 1.7f );
		getCsSlotPrizeManager().hidePrize( 0 );

		for ( int i = 0; i < Scatter_data.loc.Length; i++ )
		{
			_slot_plate[ Scatter_data.loc[i] ].SetActive( true );
		}

		yield return new WaitForSeconds( 0.8f );

		if( GameConfig.DEBUG ) Debug.Log( "playFreeSpinAnimationThenSend 結束準備進入下一個狀態" );
		if( isPlayer() )
		{
			// The word appears at (-145, 70). After 0.4 s it shrinks to 0.22 while moving to
			// _word_moveto's world position over 0.6 s. Action 9 is sent then, while end and endd
			// finish the word afterwards.
			_word.SetActive( true );

			_word.transform.localPosition = new Vector3( -145 , 70 , 0 );
			_word.transform.localScale = new Vector3( 1 , 1 , 1 );

			yield return new WaitForSeconds( 0.4f );

			HOTween.To( _word.transform , 0.6f , new TweenParms().Prop( "localScale" , new Vector3( 0.22f , 0.22f , 1f ) ) );

			HOTween.To( _word.transform , 0.6f , new TweenParms().Prop( "position" , _word_moveto.transform.position ).OnComplete( end ) );


			yield return new WaitForSeconds( 0.6f );

			cs_net_sender_slots.getInstance.sendAction( 9 , 0 , 0 );

		}
	}

	private void end()
	{
		// Tweens to the word's current localPosition, so it stays in place for 1 s before endd
		// hides it.
		HOTween.To( _word.transform , 1f , new TweenParms().Prop( "localPosition" , _word.transform.localPosition ).OnComplete( endd ) );
	}

	private void endd()
	{
		_word.SetActive( false );
	}

	private IEnumerator hideReelEffect( float delayTime )
	{
		yield return new WaitForSeconds( delayTime );

		// The sound plays only while sound_once is false, and this sets it.
		if( isPlayer() && !sound_once )
		{
			sound_once = true;
			cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "slot_anim_{0}" , 1) , false );
		}
		getCsSlotPrizeManager().changeAllReelPrize();
		yield return new WaitForSeconds( 0.4f );
		getCsSlotPrizeManager().hideAllReelPrize();
	}
}
