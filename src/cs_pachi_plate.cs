/*
 * Moves one symbol plate of a pachislot reel and sets its sprite, using HOTween sequences. Plates
 * sit in 75-unit slots at local y 225, 150, 75, 0 and -75, and plate_id 3 to 0 names the slot from
 * the top. smoothStop snaps a plate to its slot and then, through firstSmoothStop, shifts it 75
 * units down a set number of times. After each shift, changePlateAll asks cs_pachi_plate_manager
 * for the new icon and resizes the widget. The plate with plate_index 0 also tells the manager to
 * move that reel's data on before icons are read.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class cs_pachi_plate : MonoBehaviour {
	private Vector3 _original_position;
	private Vector3 _final_position;
	private Vector3 _ready_position;
	
	/// <summary>
	/// Distances from the start position to the bottom (y -75) and from the top (y 225) to the
	/// start position, measured in Awake.
	/// </summary>
	private float _oTof;
	private float _rToo;
	private UISprite _cs_UISprite;
	private UIWidget _cs_UIWidget;

	public cs_pachi_plate_manager _pachislot_manager;

	public int plate_arrow;	
	public int plate_id;
	public int plate_index;

	/// <summary>
	/// Seconds of tween per unit of distance; one 75-unit slot takes 75 × 0.0007 = 0.0525 s.
	/// </summary>
	private float TIMER = 0.0007f;

	public float f_TIMER
	{
		get { return TIMER; }
		set { TIMER = value; }
	}

    private float timer_f;

    private int first;

	private Sequence spin_sequence;


    void Awake()
    {
		_cs_UISprite = gameObject.GetComponent< UISprite >();
        _cs_UIWidget = gameObject.GetComponent< UIWidget >();

		_original_position = this.gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x ,-75,0);
		_ready_position = new Vector3(_original_position.x ,225,0);

		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);

		_final_plate = -1;
    }

	void Start () {

	}

	/// <summary>
	/// Set to -1 in Awake.
	/// </summary>
	public int _final_plate;	
	
	public void Spin () {
	}

	public void StopSequence ( ) {
	}

	public void Stop ( ) {
	}
	
	/// <summary>
	/// Gives the slot y for the current plate_id: 3 → 150, 2 → 75, 1 → 0, and 0 → 225 when the
	/// plate is above 150, else -75. Any other id gives 0. The plate's current x and z are kept.
	/// </summary>
	private Vector3 checkPos (){
		Vector3 return_pos;
		float positionY_back = 0.0f ;
		
		float _Y_checking = this.gameObject.transform.localPosition.y;

		if( plate_id == 3 ){
			positionY_back = 150.0f;
		}
		else if( plate_id == 2){
			positionY_back = 75.0f;
		}
		else if ( plate_id == 1)
		{
			positionY_back = 0.0f;
		}
		else if( plate_id == 0 ){
			if( _Y_checking > 150.0f ){
				positionY_back = 225.0f;
			}
			else{
				positionY_back = -75.0f;
			}
		}

		return_pos = new Vector3(this.gameObject.transform.localPosition.x , positionY_back ,this.gameObject.transform.localPosition.z);

		return return_pos;
	}
	
	/// <summary>
	/// Moves a slot y one slot up (-75 → 0 … 150 → 225); any other y, 225 included, gives 0.
	/// </summary>
	private Vector3 returnPos ( Vector3 _pos ){

		Vector3 return_pos;

		float _localPosition_y_tmp = 0.0f;
		float _pos_y_ = _pos.y;
		
		if( _pos_y_ == 150.0f ){
			_localPosition_y_tmp = 225.0f;
		}
		else if( _pos_y_ == 75.0f ){
			_localPosition_y_tmp = 150.0f ;
		}		
		else if( _pos_y_ == 0.0f ){
			_localPosition_y_tmp = 75.0f ;
		}		
		else if( _pos_y_ == -75.0f ){
			_localPosition_y_tmp = 0.0f ;
		}
		
		return_pos = new Vector3(this.gameObject.transform.localPosition.x , _localPosition_y_tmp ,this.gameObject.transform.localPosition.z);

		return return_pos;
	}
	
	/// <summary>
	/// Uses exact float matches, so it is only reliable for the exact slot values that returnPos
	/// makes; anything else counts as id 0.
	/// </summary>
	private int checkPlateID ( Vector3 _pos ){
		int _plate_id_check = 0;
		
		float _pos_y_ = _pos.y;

		if( _pos_y_ == 225.0f ){
			_plate_id_check = 3;
		}
		else if( _pos_y_ == 150.0f ){
			_plate_id_check = 2;
		}		
		else if( _pos_y_ == 75.0f ){
			_plate_id_check = 1;
		}		
		else if( _pos_y_ == 0.0f ){
			_plate_id_check = 0;
		}

		return _plate_id_check;
	}
	
	/// <summary>
	/// Tweens to the slot at a constant speed. A plate that ends at -75 is snapped straight to the
	/// top (225) so it can come round again, and the others hold their slot for 0.1 s.
	/// </summary>
	public void Stop (int _seatID) {		
		float TIMER_t = TIMER;
		Vector3 _final_pos = checkPos();
		float _distance = Vector3.Distance(this.gameObject.transform.localPosition, _final_pos);

		Sequence tSequence = new Sequence(new SequenceParms());	
		
		tSequence.Append(	HOTween.To (this.gameObject.transform, _distance * TIMER_t, new TweenParms()
		                                                                               .Prop("localPosition", _final_pos) 
		                                                                               .Ease(EaseType.Linear)));
        if (_final_pos.y < 0)
        {
            tSequence.Append(HOTween.To(this.gameObject.transform, 0f, new TweenParms()
                                                                       .Prop("localPosition", _ready_position)
                                                                       .Ease(EaseType.Linear)));
        }
        else
        {
            tSequence.Append(HOTween.To(this.gameObject.transform, 0.1f, new TweenParms()
                                                                       .Prop("localPosition", _final_pos)
                                                                       .Ease(EaseType.Linear)));
        }	
		
		tSequence.Play ();
	}

	/// <summary>
	/// Example: plate_id 1 gives slot y 0, then return y 75, so plate_id becomes 1 again. The plate
	/// slides to y 0, snaps up to 75, and firstSmoothStop then shifts it down. A plate already
	/// within 20 units of its slot is flagged, so firstSmoothStop adds back the step removed by
	/// _count - 1.
	/// </summary>
	public void smoothStop(int _count)
	{
        if (spin_sequence != null)
        {
            spin_sequence.Kill();
        }

		int _count_tmp = _count - 1;
		float TIMER_t = TIMER;
		
		Vector3 _now_pos = checkPos ();
		Vector3 _return_pos = returnPos (_now_pos);
		int _plate_num = checkPlateID (_return_pos);	

		plate_id = _plate_num;
		
		bool is_first = false;
		
		float _distance = Vector3.Distance(this.gameObject.transform.localPosition, _now_pos);
		
		if(_distance <= 20){
			is_first = true;
		}

		Sequence tSequence = new Sequence(new SequenceParms());	
		
		tSequence.Append(	HOTween.To (this.gameObject.transform, _distance * TIMER_t, new TweenParms()
		                                                                               .Prop("localPosition", _now_pos) 
		                                                                               .Ease(EaseType.Linear)));
		// The zero-length snap back up one slot is hidden by the sprite change; its step-complete
		// handler starts the repeated shifts.
		tSequence.Append(	HOTween.To (this.gameObject.transform,0 , new TweenParms()
		                                   					                       .Prop("localPosition", _return_pos)
		                                   					                       .Ease(EaseType.Linear)
		                              	 					                       .OnStepComplete(firstSmoothStop, _count_tmp,is_first)
		                              	 					                       )	);
		
        tSequence.AppendCallback(changePlateAll);
		
        tSequence.Play();
	}
	
	/// <summary>
	/// Each loop moves the plate 75 units down (from the y cut to an int), snaps it back and calls
	/// changePlateAll, so the symbols seem to roll while the plate stays in place. Example: _count
	/// 3 at 30 units away gives 2 loops, and at 10 units gives 3.
	/// </summary>
	private void firstSmoothStop (TweenEvent data)
	{
		int _count_tmp = (int)((object[])data.parms)[0];
		bool _is_first = (bool)((object[])data.parms)[1];

		if(	_is_first){
			_count_tmp++;
		}
		
		float TIMER_t = TIMER;
		
		Vector3 _now_pos = this.gameObject.transform.localPosition;
		int _now_pos_y_int = (int)_now_pos.y;
		
		Vector3 first_pos = new Vector3(_now_pos.x, _now_pos_y_int - 75, _now_pos.z);
		Vector3 second_pos = _now_pos;

		float _time = TIMER_t * ( Vector3.Distance (this.gameObject.transform.localPosition, first_pos) );		

		Sequence tSequence = new Sequence(new SequenceParms());	

		tSequence.Append(	HOTween.To (this.gameObject.transform, _time, new TweenParms()
		                                                                               .Prop("localPosition", first_pos) 
		                                                                               .Ease(EaseType.Linear)));

		tSequence.Append(	HOTween.To (this.gameObject.transform,0 , new TweenParms()
		                                   					                       .Prop("localPosition", second_pos)
		                                   					                       .Ease(EaseType.Linear) ) );

		tSequence.AppendCallback(changePlateAll);
				
		tSequence.loops = _count_tmp;
		
		tSequence.Play ();
	}

	/// <summary>
	/// Names "1" to "4" get a 70 × 50 widget and "5" to "10" get 120 × 50; other names keep their
	/// size. m_spriteName is left unchanged here.
	/// </summary>
	public void resetPlateVFX(string _spriteName)
	{
		int height_value = 50;
		int width_value_1 = 70; //1~4는 70
		int width_value_2 = 120; //5~10는 120
		_cs_UISprite.spriteName = _spriteName;

		switch (_spriteName) {
		case "1":			
		case "2":			
		case "3":			
		case "4":					
			_cs_UIWidget.width = width_value_1;
			_cs_UIWidget.height = height_value;
			break;
		case "5":			
		case "6":			
		case "7":			
		case "8":
		case "9":
		case "10":
			_cs_UIWidget.width = width_value_2;
			_cs_UIWidget.height = height_value;
			break;

		default :
			break;
		}
	}

	public void setPlate(string _spriteName, bool _isVFX)
	{
		int height_value = 50;
		int width_value_1 = 70; //1~4는 70
		int width_value_2 = 120; //5~10는 120
		// The effect sprite is made taller by 1.2 for plate_id 3 and 0 and by 1.4 for 2 and 1, cut
		// to an int. The height is only applied for the known names below.
		if (_isVFX) {
			_cs_UISprite.spriteName = "vfx_" + _spriteName;

			if( plate_id == 3 ){
				height_value = (int)(height_value * 1.2f);
			}
			else if ( plate_id == 2){
				height_value = (int)(height_value * 1.4f);				
			}			
			else if( plate_id == 1 ){
				height_value = (int)(height_value * 1.4f);				
			}
			else if ( plate_id == 0){
				height_value = (int)(height_value * 1.2f);	
			}
		}
		else {
			_cs_UISprite.spriteName = _spriteName;
		}
		// Keeps the name without the "vfx_" prefix, which is what getPlateSpriteName returns.
		m_spriteName = _spriteName;
		switch (_spriteName) {
		case "1":			
		case "2":
		case "3":
		case "4":
			_cs_UIWidget.width = width_value_1;
			_cs_UIWidget.height = height_value;
			break;
		case "5":			
		case "6":			
		case "7":			
		case "8":
		case "9":
		case "10":
			_cs_UIWidget.width = width_value_2;
			_cs_UIWidget.height = height_value;
			break;

		default :
			break;
		}
	}

	/// <summary>
	/// Gets the plate sprite name.
	/// </summary>
	/// <returns>The plate sprite name.</returns>
	public string getPlateSpriteName()
	{
		return m_spriteName;
	}

	public string m_spriteName = string.Empty;
	/// <summary>
	/// Reads the icon by plate_index, while changePlateAll reads it by plate_id.
	/// </summary>
	private void changePlate(){

		string _spriteName = _pachislot_manager.getIconID( plate_arrow, plate_index );

		_cs_UISprite.spriteName = _spriteName;

		switch (_spriteName) {
		case "1":			
		case "2":		
		case "3":		
		case "4":						
			_cs_UIWidget.width = 70;
			_cs_UIWidget.height = 50;
			break;
		case "5":			
		case "6":			
		case "7":			
		case "8":			
		case "9":
        case "10":
			_cs_UIWidget.width = 120;
			_cs_UIWidget.height = 50;
			break;
		default :
			break;
		}
	}	

	/// <summary>
	/// Moves plate_id one slot down on a cycle: 0 → 3, 1 → 0, 2 → 1, 3 → 2.
	/// </summary>
	public void checkPlate(){
		plate_id = plate_id + 3;
		if(plate_id > 3){
			plate_id = plate_id -4;
		}
	}	

	/// <summary>
	/// Only the plate with plate_index 0 triggers the manager's per-reel data step, so other plates
	/// on the reel do not advance it again.
	/// </summary>
	private void changePlateAll(){	
		if(plate_index == 0){
			changePlateData();
		}
		
		string _spriteName = _pachislot_manager.turnIconID( plate_arrow, plate_id );
		_cs_UISprite.spriteName = _spriteName;
		
		switch (_spriteName) {
		case "1":			
		case "2":			
		case "3":			
		case "4":						
			_cs_UIWidget.width = 70;
			_cs_UIWidget.height = 50;
			break;
		case "5":			
		case "6":			
		case "7":			
		case "8":
		case "9":
        case "10":
			_cs_UIWidget.width = 120;
			_cs_UIWidget.height = 50;
			break;
		default :
			break;
		}	
	}

	private void changePlateData(){
		_pachislot_manager.fristTransformData(plate_arrow);
	}
	
	private void plateBoxColliderCallBack(){
		if(plate_index == 0){
			cs_pachiSlot_main.getInstance.nextPrepareBoxColliderState();
		}
	}

	/// <summary>
	/// Kills this plate's spin sequence and then pauses and kills every HOTween tween, not only
	/// this plate's. Clearing the field makes smoothStop's null check skip it.
	/// </summary>
	public void stopSpinHotween()
	{
		if(spin_sequence != null)
		{
			spin_sequence.Pause();
			spin_sequence.Kill();
		}

		HOTween.Pause();
		HOTween.Kill();

		spin_sequence = null;
	}

	/// <summary>
	/// Puts the plate back at the position it had in Awake.
	/// </summary>
	private void spinFinish()
	{
		gameObject.transform.localPosition = _original_position;
	}
}
