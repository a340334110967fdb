using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Animates one reel cell. Start derives its positions from the manager's FINAL_Y and READY_Y. Spin
/// builds a HOTween sequence that repeats CYCLE times: slide to the final position, jump to the
/// ready position while changing the frame, and slide back. After the cycles the plate bounces 60
/// units and returns, then spinFinish reports to the manager. The shown result comes from
/// _final_plate_first or _final_plate, which must be set before the last jump runs.
/// </summary>
public class cs_slot_plate : MonoBehaviour {

	/// <summary>
	/// changeFirstEndPlate compares _final_plate_first + 1 against this value.
	/// </summary>
	protected const int SLOTS_SYMBOL_CHANGE_1 = 110;
	protected const int SLOTS_SYMBOL_CHANGE_2 = 111;
	protected const int SLOTS_SYMBOL_CHANGE_3 = 112;
	
	protected int CYCLE;

	/// <summary>
	/// Base cycle count; addCycleNum raises it for each column.
	/// </summary>
	protected int CYCLE_NORMAL = 2;
	protected int CYCLE_FASTSPIN = 2;
	
	/// <summary>
	/// Seconds per unit of distance. A slide of 1000 units takes 0.45 s normally and 0.35 s on fast
	/// spin.
	/// </summary>
	protected const float TIMER = 0.00045f;
	protected const float TIMER_FAST = 0.00035f;
	
	public GameObject _slot_manager;
	protected cs_slot_manager _cs_slot_manager;
	
	protected Vector3 _original_position;
	protected Vector3 _final_position;
	protected Vector3 _ready_position;
	
	[HideInInspector]
	public int _final_plate;
	
	/// <summary>
	/// Hold the distances from original to final and from ready to original, which set the slide
	/// durations.
	/// </summary>
	protected float _oTof;
	protected float _rToo;
	
	[HideInInspector]
	public int _final_plate_first;

	public int _vipMode = -1;
	
	public bool hideicon;
	public bool fake_data;
	public bool stock_icon;
	
	protected PackedSprite _cs_PackedSprite;
	
	void  Start()
	{
		// Assumes the parent holds a cs_slot_manager.
		_slot_manager = transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3( _original_position.x , _cs_slot_manager.FINAL_Y , 0 );
		_ready_position = new Vector3( _original_position.x , _cs_slot_manager.READY_Y , 0 );
		
		_oTof = Vector3.Distance( _original_position , _final_position );
		_rToo = Vector3.Distance( _ready_position , _original_position );
		
		_cs_PackedSprite = gameObject.GetComponent<PackedSprite>();
		
		_final_plate = -1;
		_final_plate_first = -1;

		_vipMode = -1;
	}
	
	public void addCycleNum( int num )
	{
		CYCLE_NORMAL += num;
	}
	
	public virtual void Spin( 
		bool isFastSpin,
		bool specialIcon = false )
	{
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		
		float timer = isFastSpin ? TIMER_FAST : TIMER;
		
		Sequence mySequence = new Sequence( new SequenceParms() );
		
		Transform plate = gameObject.transform;
		
		for ( int i = 0; i < CYCLE; ++i )
		{
			// The instant jump to ready is where the frame changes, because it fires a callback on
			// completion.
			mySequence.Append( HOTween.To( plate , _oTof * timer , new TweenParms().Prop( "localPosition" , _final_position ).Ease( EaseType.Linear ) ) );
			// Only the last cycle sets the result frame; earlier cycles show random frames.
			if ( i == CYCLE - 1 )
			{
				//最後一次 必需check first plate
				mySequence.Append( HOTween.To( plate , 0 , new TweenParms().Prop( "localPosition" , _ready_position ).Ease( EaseType.Linear ).OnStepComplete( changeFirstEndPlate ) ) );
			}
			else if ( specialIcon )
			{
				mySequence.Append( HOTween.To( plate , 0 , new TweenParms().Prop( "localPosition" , _ready_position ).Ease( EaseType.Linear ).OnStepComplete( changePlateWithSpecialIcon ) ) );
			}
			else
			{
				mySequence.Append( HOTween.To( plate , 0 , new TweenParms().Prop( "localPosition" , _ready_position ).Ease( EaseType.Linear ).OnStepComplete( changePlate ) ) );
			}
			mySequence.Append( HOTween.To( plate , _rToo * timer , new TweenParms().Prop( "localPosition" , _original_position ).Ease( EaseType.Linear ) ) );
		}

		// Overshoots 60 units below and returns, 0.1 s each way.
		mySequence.Append( HOTween.To( plate , 0.1f , new TweenParms().Prop( "localPosition" , new Vector3( plate.localPosition.x , _original_position.y - 60f , 0f ) ).Ease( EaseType.Linear ) ) );
		mySequence.Append( HOTween.To( plate , 0.1f , new TweenParms().Prop( "localPosition" , _original_position ).Ease( EaseType.Linear ) ) );
		
		mySequence.AppendCallback( spinFinish );
		
		mySequence.Play();
	}
	
	protected virtual void changePlate()
	{
		cs_player_self_data _player_data = cs_player_self_data.getInstance;
		int _bet_id = (int) _player_data.table_Info.getBetID();
		int _slot_id = cs_xml_data.getInstance.getSlotID( _bet_id );
		
		int length = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		
		// Picks a random entry of symbolList, whose values are 1-based symbols.
		int index = Random.Range( 0 , length );
		int symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[ index ];
		
		//-1: index to frame
		_cs_PackedSprite.SetFrame( "slot" , symbol - 1 );
	}

	protected void changePlateWithSpecialIcon()
	{
		// Random.Range excludes the upper bound, so the index runs from 0 to symbol_type_num. That
		// top index is the same one changeFirstEndPlate uses in BOARD mode.
		int length = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num + 1;
		
		int index = Random.Range( 0 , length );

		_cs_PackedSprite.SetFrame( "slot" , index );
	}
	
	public virtual void changeFirstEndPlate()
	{
		// With no first-plate result, the plate falls back to _final_plate or a random frame.
		if ( _final_plate_first == -1 )
		{
			changeFinalEndPlate();
			return;
		}

		// In BOARD mode, a result of 110 is shown as frame symbol_type_num instead.
		if( _vipMode == (int)cs_changeshow_data_xml.changeShow.BOARD && _final_plate_first + 1 == SLOTS_SYMBOL_CHANGE_1 )
		{
			_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
		}
		
		_cs_PackedSprite.SetFrame( "slot" , _final_plate_first );
	}
	
	public virtual void changeFinalEndPlate()
	{
		int _random = 0;
		// Draws a random frame below symbol_type_num when no result is set.
		if ( _final_plate == -1 )
		{
			_random = Random.Range( 0 , cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num );
		}
		else
		{
			_random = _final_plate;
		}
		
		_cs_PackedSprite.SetFrame( "slot" , _random );
	}
	
	protected virtual void spinFinish()
	{
		// Clears the per-spin VIP mode and first result so the next spin does not reuse them.
		_vipMode = -1;
		_final_plate_first = -1;
		gameObject.transform.localPosition = _original_position;
		cs_slot_manager _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_cs_slot_manager.stop( gameObject );

		//若玩家獎圖出現，盤面動態圖示提前跳出
		if( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null )
		{
			_cs_slot_manager.showReelStopShow( gameObject );
		}
	}
}
