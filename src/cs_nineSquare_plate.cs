/*
 * Drives one reel cell of a nine-square slot, made of four sprite plates on a transform that turns
 * in 90-degree steps about its local y axis. initSlot must run first: it sets the turn count for
 * the cell and builds the plates, with plate 1 showing the start symbol. spin queues HOTween
 * steps, and each finished step calls updatePlate, which moves every plate one position and gives
 * new random faces until the last turn puts _endFrame in place. A player stop runs through Update
 * into stopByPlayer, which kills the sequence and plays a shorter landing from the current angle.
 * Both paths end in aniStop, which tells the parent manager; resetSpin clears the shared state
 * before the next spin.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_nineSquare_plate : MonoBehaviour {
	/// <summary>
	/// Always four plates after initSlot; each one's plate_position moves 0→1→2→3→0, one step per
	/// 90-degree turn.
	/// </summary>
	Plate[] _plate ;
	Plate _tempPlate;
	/// <summary>
	/// Symbol set on the landing face at the end of a spin, in both updatePlate and stopByPlayer,
	/// and again on plate 1 in aniStop.
	/// </summary>
	public int _endFrame ;
	public int _slotType ;

	/// <summary>
	/// Set only by setInitValue from initSlot; if initSlot gets an index outside 1..9, it keeps its
	/// earlier value, 0 on a fresh component.
	/// </summary>
	private int CYCLE;
	private int EXTRA_ANGLE;
	private int MAX_TURN;

	/// <summary>
	/// Seconds for each 90-degree step; LAST_TIME becomes eight times this, 0.48 s, for the final
	/// 180-degree turn.
	/// </summary>
	private float RUN_TIME = 0.06f ;
	private float LAST_TIME;

	/// <summary>
	/// Count of finished 90-degree steps in this spin; updatePlate compares it with MAX_TURN to
	/// find the last one.
	/// </summary>
	private int _curTrun ;
	private bool _hasFuzzy ;

	/// <summary>
	/// 0 means idle or not yet started, 1 means the first step has finished so a stop is allowed, 2
	/// means the landing symbol is set and later steps change nothing.
	/// </summary>
	public int _runState = 0 ;
	public bool _isStopPressed = false ;

	Sequence _sequence ;
	/// <summary>
	/// Rounded y angle at the last finished step; stopByPlayer measures from it to see how far the
	/// current step has already turned.
	/// </summary>
	float _lastEulerAngle;

	private bool _isRabbitSpin;
	#region public property
	public bool setRabbitSpin
	{
		get{ return this._isRabbitSpin; }
		set{ this._isRabbitSpin = value; }
	}
	#endregion
	cs_nineSquare_manager _cs_nineSquare_manager;
	/// <summary>
	/// Looked up once and cached; the manager must sit on the grandparent of this object.
	/// </summary>
	public cs_nineSquare_manager getCsNineSquareManager {
		get{
			if(_cs_nineSquare_manager == null)
			{
				
				_cs_nineSquare_manager = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<cs_nineSquare_manager>();
			}
			return _cs_nineSquare_manager;
		}
	}
	void Start(){
		
	}

	/// <summary>
	/// Plates are found by the child paths UnitGroup/UnitPlate0 to UnitPlate3, so all four must
	/// exist or Find returns null and .gameObject throws.
	/// </summary>
	public void initSlot(int startFrame,int index, bool hasFuzzy = false){
		
		HOTween.Init(true,true,true);

		// Cell index n from 1 to 9 gives CYCLE = n + 4, so later cells turn longer: index 1 gives
		// 5 cycles and index 9 gives 13.
		switch(index){
		case 1:
			setInitValue ( 5, 0);
			break;
		case 2:
			setInitValue ( 6, 0 );
			break;
		case 3:
			setInitValue ( 7, 0 );
			break;
		case 4:
			setInitValue ( 8, 0 );
			break;
		case 5:
			setInitValue ( 9, 0 );
			break;
		case 6:
			setInitValue ( 10, 0 );
			break;
		case 7:
			setInitValue ( 11 ,0);
			break;
		case 8:
			setInitValue ( 12 , 0);
			break;
		case 9:
			setInitValue ( 13 , 0);
			break;
		}

		_hasFuzzy = hasFuzzy ;

		_plate = new Plate[4] ;
		for ( int i = 0 ; i < 4 ; i++ ){
			GameObject go = transform.Find( "UnitGroup/UnitPlate" + i ).gameObject ;
			Plate _plate_tmp = new Plate ( );
			_plate_tmp.Create ( go , i )  ;
			// Only plate 1 gets the given startFrame; the other three show random faces of the
			// current slot type.
			this._plate[i] = _plate_tmp ;
			// 開始的
			if ( i == 1 )
				_plate[i].setPlate ( _slotType, startFrame ) ;
			else
				_plate[i].setPlateRandom ( _slotType, _hasFuzzy ) ;
		}
	}

	private void setInitValue( int cycle , int side ) {
		CYCLE = cycle;
		EXTRA_ANGLE = side;
	}
		
	/// <summary>
	/// Acts only when a stop was pressed and the reels have turned at least one step; it then sets
	/// state 2 so the stop runs once.
	/// </summary>
	void Update () {
		if ( _isStopPressed == false ){
			return ;
		}

		if ( this._runState !=1){
			return ;
		}
		stopByPlayer () ;

		// 關閉動作 //
		this._runState = 2 ;
	}
		
	public void spin( ){
		int cycles = this._isRabbitSpin ? 3 : CYCLE;
		// Four quarter-turns per cycle minus two, which the final 180-degree tween adds back:
		// CYCLE 5 gives 5*4+0-2 = 18 steps, so 20 quarter-turns in all.
		MAX_TURN = cycles * 4 + EXTRA_ANGLE - 2;
		LAST_TIME = RUN_TIME * 8 ;
		_sequence = new Sequence( new SequenceParms());
		for (int i = 0; i < MAX_TURN; i++) 
		{
			_sequence.Append(

				HOTween.To(this.gameObject.transform, RUN_TIME, new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 90 , 0),true).Ease(EaseType.Linear).OnStepComplete(updatePlate))
			) ;
		}

		// Zero-length tween that leaves scale at 1 before the final turn.
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  0 , new TweenParms().Prop("localScale" , new Vector3(1 , 1, 1)))
		);

		// The final 180 degrees has no OnStepComplete, so plate positions stop changing here and
		// the faces set on the last step stay in place.
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  LAST_TIME , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 180, 0),true).Ease(EaseType.Linear))
		);
		// The four small turns add up to -6+8-5+3 = 0 degrees, so the bounce ends at the same
		// angle it began.
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  0.05f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , -6, 0),true).Ease(EaseType.Linear))
		);
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  0.1f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 8, 0),true).Ease(EaseType.Linear))
		);
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  0.1f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , -5, 0),true).Ease(EaseType.Linear))
		);
		_sequence.Append(
			HOTween.To(this.gameObject.transform,  0.05f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 3, 0),true).Ease(EaseType.Linear).OnComplete(aniStop))
		);

		_sequence.Play( ) ;

	}

	/// <summary>
	/// Runs after each 90-degree tween; on the first call it sets state 1, which is what allows a
	/// stop.
	/// </summary>
	void updatePlate( ) {
		if ( this._runState == 0 ){
			this._runState = 1 ;
		}
		if ( this._runState == 2 ) {
			return ;
		}
		_curTrun ++ ;

		for ( int i = 0 ; i < 4 ; i ++ ){
			int tmpPosition = _plate[i].plate_position ;
			tmpPosition ++ ;
			if ( tmpPosition >= 4 ){
				tmpPosition = 0 ;
			}
			// Before the last step each plate moves on, and the one moving to position 3 gets a
			// new random face.
			if ( _curTrun < MAX_TURN ){
				_plate[i].plate_position = tmpPosition ;
				if ( tmpPosition == 3 ){
					_plate[i].setPlateRandom ( _slotType, _hasFuzzy ) ;
				}
			}
			else {
				// On the last step positions are not stored except for the plate reaching 3; fuzzy
				// faces at 0 or 1 are redrawn through setPlate with their stored random index.
				if ( _hasFuzzy && ( tmpPosition == 0 || tmpPosition ==1 ) ){
					_plate[i].setPlate ( _slotType, _plate[i].getCurIndex ( ) ) ;
				}
				else if ( tmpPosition == 3 ){
					_plate[i].plate_position = tmpPosition ;
					_plate[i].isFaceSide = true ;
					_plate[i].setPlate ( _slotType, _endFrame ) ;
					this._runState = 2  ;		//關閉動作
				}			
			}
			// Runs once per plate but reads the same transform, so it holds the angle at the end
			// of this step.
			_lastEulerAngle = Mathf.Round(this.transform.localEulerAngles.y);
		}
	}

	/// <summary>
	/// Only a change away from type 0 draws new random faces on plates 0, 2 and 3; any other change
	/// just stores the type and leaves the faces as they are.
	/// </summary>
	public void setPlateType ( int type ){

		if ( this._slotType == 0 && this._slotType != type ){
			this._slotType = type ;
			for ( int i = 0 ; i < 4 ; i ++ ){
				if ( i != 1 ){
					_plate[i].setPlateRandom ( _slotType, this._hasFuzzy ) ;
				}
			}
		}
		else{
			_slotType = type ;
		}
	}

	/// <summary>
	/// Sets faces the way the last step of updatePlate does, but from current positions and without
	/// moving them.
	/// </summary>
	public void stopByPlayer( ){
		if ( this._runState != 1) {
			return ;
		}

		if ( this._sequence != null ){
			this._sequence.Kill ( ) ;
		}
		for ( int i = 0 ; i < 4 ; i ++ ){
			int tmpPosition = _plate[i].plate_position ;
			if ( _hasFuzzy ){
				if ( tmpPosition == 0 || tmpPosition ==1 ){
					_plate[i].setPlate ( _slotType, _plate[i].getCurIndex ( ) ) ;
					continue ;
				}
			}
			if ( tmpPosition == 3 ){
				_plate[i].isFaceSide = true ;
				_plate[i].setPlate ( _slotType, _endFrame ) ;
			}
		} // for
		// Angle turned since the last finished step, brought into 0..360: last 350 and current 20
		// gives -330 + 360 = 30.
		float curEulerAngle = Mathf.Round(this.transform.localEulerAngles.y);
		float streEulerAngle = curEulerAngle - _lastEulerAngle;
		if (streEulerAngle < 0)
		{
			streEulerAngle += 360;
		}
		float target = 180 - streEulerAngle;
		// Example: 30 degrees already turned gives target 150 and aniTime = (150/90)*0.48 - 0.05 =
		// 0.75, so the turn below takes 0.6 s.
		float aniTime = ( ( target / 90 )*LAST_TIME ) - 0.05f;
		
		Sequence aniSeq_ = new Sequence( new SequenceParms());
		
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  0 , new TweenParms().Prop("localScale" , new Vector3(1 , 1, 1)))
		);
		// Relative turn, so the cell ends 180 degrees past the last finished step.
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  aniTime * 0.8f , new TweenParms().Prop("localEulerAngles" , new Vector3(0, target, 0),true).Ease(EaseType.Linear))
		);
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  0.05f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , -6, 0),true).Ease(EaseType.Linear))
		);
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  0.1f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 8, 0),true).Ease(EaseType.Linear))
		);
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  0.1f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , -5, 0),true).Ease(EaseType.Linear))
		);
		aniSeq_.Append(
			HOTween.To(this.gameObject.transform,  0.05f , new TweenParms().Prop("localEulerAngles" , new Vector3(0 , 3, 0),true).Ease(EaseType.Linear).OnComplete(aniStop))
		);
		aniSeq_.Play( ) ;
	}

	/// <summary>
	/// Both the full sequence and the stop sequence end here; positions are set back to each
	/// plate's index, so the next spin starts from the layout made by initSlot.
	/// </summary>
	void aniStop(){
		HOTween.To(this.gameObject.transform, 0 , new TweenParms().Prop("localEulerAngles" ,new Vector3(0, 0, -90)));	//在播影片時隱藏中間的slot
		_plate[1].setPlate ( _slotType, _endFrame ) ;
		for ( int i = 0 ; i < 4 ; i ++ ){					//reset 此次 spin 需要用到的值
			_plate[i].plate_position = i ;
		}
		getCsNineSquareManager.stop( ) ;
		
	}

	/// <summary>
	/// Must run between spins: it clears the step count and state, so updatePlate can set state 1
	/// again and stops are allowed again.
	/// </summary>
	public void resetSpin ( ){
		this._runState = 0 ;
		this._curTrun = 0;
		this._isRabbitSpin = false;

		this._isStopPressed = false ;
		for ( int i = 0 ; i < 4 ; i ++ ){					//reset 此次 spin 需要用到的值
			_plate[i].resetPlate ( ) ;
		}
		HOTween.To(this.gameObject.transform, 0 , new TweenParms().Prop("localEulerAngles" ,new Vector3(0, 0, -90)));	//在播影片時隱藏中間的slot
		for ( int i = 0 ; i < 4 ; i ++ ){					//reset 此次 spin 需要用到的值
			_plate[i].plate_position = i ;
		}	
	}

	/// <summary>
	/// Wraps one plate object and its PackedSprite; _curIndex holds only the last value drawn by
	/// setPlateRandom, not what setPlate shows.
	/// </summary>
	class Plate {
		GameObject _GObj;
		int _position ;
		int _curIndex;
		bool _isFaceSide ;
	
		/**
		 *  public property
		 * */
		public int plate_position {
			get {
				return _position;
			}
			set {
				_position = value;
			}
		}
		public bool isFaceSide {
			get {
				return _isFaceSide;
			}
			set {
				_isFaceSide = value;
			}
		}

		public void Create ( GameObject plate, int pos ){
			_GObj = plate ;
			_position = pos ;
		}

		public int getCurIndex( ) {
			return _curIndex;
		}

		/// <summary>
		/// The symbol is mapped for the slot type before it is played; a slotType outside 0..2
		/// plays nothing.
		/// </summary>
		public void setPlate ( int slotType, int index ){
			int new_index = mappingSymbol ( slotType, index ) ;
			PackedSprite ps = _GObj.GetComponent<PackedSprite>() ;
			switch(slotType){
			case 0:
				ps.PlayAnim ( "slot" , new_index  );
				break;
			case 1:
				ps.PlayAnim ( "starSlot" , new_index  );
				break;
			case 2:
				ps.PlayAnim ( "bellSlot" , new_index  );
				break;
			}
		}

		/// <summary>
		/// Draws an index and stores it in _curIndex so a fuzzy face can later be shown as its real
		/// symbol.
		/// </summary>
		public void setPlateRandom ( int slotType, bool isFuzzy ){
			PackedSprite ps = _GObj.GetComponent<PackedSprite>();
			switch(slotType){
			case 0:
				// Random.Range with ints leaves out the upper bound, so this gives 1..13; type 1
				// gives 1..13 or 0..3, and type 2 gives 0 or 1.
				_curIndex = UnityEngine.Random.Range ( 1 , 14 ) ;
				if ( isFuzzy ){
					ps.PlayAnim ( "fuzzy" , _curIndex ) ;
				}
				else{
					ps.PlayAnim ( "slot" , _curIndex  );
				}
				break;
			case 1:
				int MachindID = cs_main.getInstance.getCsNSc.MachineID;
				if(MachindID == 85){
					_curIndex = UnityEngine.Random.Range ( 1 , 14 ) ;
				}
				else{
					_curIndex = UnityEngine.Random.Range ( 0 , 4 ) ;
				}
				ps.PlayAnim ( "starSlot" , _curIndex  );
				break;
			case 2:
				_curIndex = UnityEngine.Random.Range ( 0 , 2 ) ;
				ps.PlayAnim ( "bellSlot" , _curIndex  );
				break;
			}
		}

		/// <summary>
		/// Turns a server symbol into a frame of the type's animation; a value with no mapping is
		/// logged and passed on unchanged.
		/// </summary>
		private int mappingSymbol ( int type, int symbol ){
			int new_index = symbol ;
			if ( type == 0 ){
				return new_index ;
			}
			else if ( type == 1 ){
				int MachindID = cs_main.getInstance.getCsNSc.MachineID;

				if(MachindID == 85){
					return new_index;
				}

				// For type 1, symbols 0, 6, 7 and 8 become frames 0 to 3, the same range
				// setPlateRandom draws for this type.
				switch( symbol ){
				case 0: new_index = 0 ; break;
				case 6 : new_index = 1 ; break;
				case 7 : new_index = 2 ; break;
				case 8 : new_index = 3 ; break;
				default: Debug.Log("symbol error...type = "+type+",  symbol = "+symbol); break;

				}

			}
			else if ( type == 2 ){
				switch ( symbol ){
				case 0: new_index = 0; break;
				case 3 : new_index = 1; break;
				default: Debug.Log("symbol error...type = "+type+",  symbol = "+symbol); break;
				}
			}
			else {
				Debug.Log ( "type error...type = " + type ) ;
			}
			return new_index;
		}
		public void resetPlate ( ){
			_isFaceSide = false ;
		}
	}

}
