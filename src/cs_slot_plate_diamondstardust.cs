using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

/// <summary>
/// Is a reel plate whose manager is its grandparent. It adds tweens that drop it down and shrink
/// it, and the shrink hides the plate once finished.
/// </summary>
public class cs_slot_plate_diamondstardust : cs_slot_plate {

	void  Start()
	{
		// Looks up the manager on the grandparent, not the parent.
		_slot_manager = transform.parent.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager_diamondstardust>();
		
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

	public void moveDown( float offY ,float time )
	{
		TweenParms param = new TweenParms();
		// The true flag makes offY relative, so the plate moves down by offY from where it is.
		param.Prop( "localPosition" , new Vector3( 0f , offY , 0f ) , true );
		param.Ease( EaseType.EaseInQuart );
		
		HOTween.To( gameObject.transform , time , param );
	}

	public void moveDown( Vector3 newPos ,float time )
	{
		TweenParms param = new TweenParms();
		// Moves to newPos as an absolute target.
		param.Prop( "localPosition" , newPos );
		param.Ease( EaseType.EaseInQuart );

		float _timeOff = UnityEngine.Random.Range( 0.5f , 0.6f );

		HOTween.To( gameObject.transform , time , param );
	}

	public void scaleToZero( float time )
	{
		TweenParms param = new TweenParms();
		param.Prop( "localScale" , Vector3.zero );
		param.Ease( EaseType.EaseInQuart );
		// Deactivates the plate once it reaches zero scale.
		param.OnComplete( cbHideSelf );

		HOTween.To( gameObject.transform , time , param );
	}

	private void cbHideSelf()
	{
		gameObject.SetActive( false );
	}
}
