/*
 * Animates the number in a UILabel toward a goal value, one step per FixedUpdate. PlayScrollValue
 * sets the goal and starts the run. With a positive showTime it uses fixed-time mode, dividing the
 * distance into 0.02-second steps; otherwise the earlier mode stays. Each tick reads the current
 * number back from the label text, asks GetIncreaseValue for a step in the active mode, and writes
 * the new text, carrying fractions in _remainingValue. Scrolling stops once the parsed text equals
 * the goal exactly, so the label text must stay parseable throughout.
 */
using UnityEngine;
using TcpNet;

public class cs_scroll_value : MonoBehaviour {

    public const int STYLE_FORMAT_VALUE                 = 0; 
	public const int STYLE_PERFIX_VALUE                 = 1; 
	public const int STYLE_FORMAT_VALUE_WITH_DOLLAR_SIGN= 2;
	public const int STYLE_NUM       	                = 3;
	
	public const int UPDATE_VALUE_TYPE_FREE             = 0;
	public const int UPDATE_VALUE_TYPE_FIXED_TIME      = 1;
	
	private int _style;
	private int _updValueType;
	private double _goalValue;
	private double _displayValue;
	private double _meanUpdValue;
	private int _restUpdNum;
	
	/// <summary>
	/// Must be assigned before any call; every read and write of the shown number goes through its
	/// text.
	/// </summary>
	public 	UILabel _targetLable;
	private	bool _isScroll 		= false;
	private double _showTime 	= 0;  
	
	private double _incValue;
	private double _remainingValue;
	private double _tempIncValue;
	private int _point = 0;
	
	void Start () { } 
	
	public void PlayScrollValue(double goalValue) {
		PlayScrollValue(goalValue, 0, false, 0);
	}
	
	public void PlayScrollValue(double goalValue, double showTime) {
		PlayScrollValue(goalValue, showTime, false, 0);
	}
	
	public void PlayScrollValue(double goalValue, double showTime, bool isNowValueToGoalValue, int point = 0) {
		this._goalValue 	= goalValue;
		this._isScroll      = true;
		this._showTime      = showTime;
		this._point 		= point;
		
		// With a showTime of 0 or less the mode field is not touched, so the mode from an earlier
		// call carries over; FREE is the default.
		if(_showTime > 0) {				
			this._updValueType                          = UPDATE_VALUE_TYPE_FIXED_TIME;
			// 0.02 seconds per step matches Unity's default fixed timestep; a showTime of 1.0
			// gives 50 steps.
			this._restUpdNum                            = (int) (_showTime / 0.02);
			
			double _tempDisplayValue;
			if(isNowValueToGoalValue){
				// On a parse failure the method logs and returns with _isScroll already true and
				// the mean step not recomputed.
				if(!double.TryParse(_targetLable.text, out _tempDisplayValue)){
					Debug.LogError("can not Parse " + _targetLable.text);
					return;
				}
			} else {
				_tempDisplayValue       = 0;
			}
			// For example, a goal of 100 from 0 over 50 steps gives a mean step of 2.
			this._meanUpdValue 		  	= (goalValue - _tempDisplayValue) / _restUpdNum;
		}
	}
	
	public void InitDisplayValue(double _displayValue) {
		_targetLable.text = _displayValue.ToString();
	}

	public void InitDisplayCashPointValue(double _displayValue) {
		_targetLable.text = GMethod.conversionCashPoint(_displayValue, 3, ",");
	}
	
	private double GetIVFixedFrame(double nowValue, double goalValue) {
		double _VDValue       		= (goalValue - nowValue);
		var _absVDValue             = _VDValue > 0 ? _VDValue : -_VDValue;
		
		if(_absVDValue < 0 && _point == 0) {
			nowValue                = goalValue;
			this._isScroll          = false;
		}
		
		double _deltaValue;
		
		// While more than 10 steps remain, the step is the mean shifted by up to a third.
		// Random.value * 1.99 - 1 lies in [-1, 0.99], so a mean of 3 gives steps from 2 to about
		// 3.99. In the last 10 steps the remaining distance is shared evenly, and at zero steps
		// left it is taken in one go.
		if(_restUpdNum > 10) {
			//以平均量為主 上下浮動約三分之一
			_deltaValue             = _meanUpdValue + (Random.value * 1.99 - 1) * (_meanUpdValue / 3);
		} else if (_restUpdNum > 0){
			//最後收尾 恐怕會有int 與 長浮點的問題 因此一次把剩下的量都取完
			_deltaValue             = _VDValue / _restUpdNum;
		} else {
			//秒殺
			_deltaValue             = _VDValue;   
		}
		
		// A step that would pass the goal is replaced by the exact remaining difference. The
		// counter drops by one in both branches.
		if(nowValue + _deltaValue <= goalValue) {
			--_restUpdNum;
			return _deltaValue;
		} else {
			--_restUpdNum;
			return _VDValue;
		}
	}
	
	/// <summary>
	/// Steps are not tied to time. A difference over 7 moves a seventh of it, floored when _point
	/// is 0 and otherwise rounded to _point decimals, so 100 moves 14. Differences over 2 move 2,
	/// and smaller ones move 1. The sign follows the difference.
	/// </summary>
	private double GetIVFree(double nowValue, double goalValue) {
		double _VDValue       		= (goalValue - nowValue);
		var _absVDValue             = _VDValue > 0 ? _VDValue : -_VDValue;
		
		if(_absVDValue < 0 && _point == 0) {
			nowValue                = goalValue;
			this._isScroll          = false;
		}
		
		double _deltaValue;
		
		//若差值 > 7 就讓在7步之內完成 否則更新值不變
		if(_absVDValue > 7) {
			_deltaValue             = _absVDValue / 7;
			if(_point == 0){
				_deltaValue = System.Math.Floor(_deltaValue);
			} else {
				_deltaValue = System.Math.Round(_deltaValue, _point);
			}
			
		} else if(_absVDValue > 2) {
			_deltaValue             = 2;
		} else {
			_deltaValue             = 1;
		}
		
		if(_VDValue > 0) {
			return _deltaValue;
		} else {
			return -_deltaValue;
		}
	}
	
	private double GetIncreaseValue(double nowValue, double goalValue) {
		// An unknown mode yields a step of 0, so the shown value stops changing.
		switch(_updValueType) {
		case UPDATE_VALUE_TYPE_FREE:
			return this.GetIVFree(nowValue, goalValue);
			
		case UPDATE_VALUE_TYPE_FIXED_TIME:
			return this.GetIVFixedFrame(nowValue, goalValue);
			
		default:
			return 0;
		}
	}
	
	void FixedUpdate () {
		if(_isScroll) {
			
			double _displayValue;
			
			// The label text is the source of truth each tick; the step is computed from what is
			// shown, not from a stored value.
			if(!double.TryParse(_targetLable.text, out _displayValue)){
				Debug.LogError("can not Parse " + _targetLable.text);
				return;
			}
			this._displayValue = _displayValue;
			
			if(this._displayValue != _goalValue) {
				// Whole-number mode: steps accumulate in _incValue until they reach at least one
				// unit. The floored amount is then shown with thousands separators, and the
				// fraction carries over. For steps of 0.4, the third tick reaches 1.2, shows +1
				// and carries 0.2.
				if(_point == 0){
					this._incValue				= GetIncreaseValue(this._displayValue, this._goalValue) + this._incValue;
					if(this._incValue >= 1 || this._incValue <= -1) {  
						this._incValue				+= _remainingValue;
						this._tempIncValue			=  System.Math.Floor(this._incValue);
						this._targetLable.text      =  GMethod.conversionCashPoint(this._displayValue + this._tempIncValue, 3, ",");
						
						this._remainingValue		=  this._incValue - System.Math.Floor(this._incValue);					
						this._incValue              = 0;
					}
				} else {
					// Decimal mode: each step plus the carry is rounded to _point places, and the
					// rounding residue is carried. The result is capped at the goal before it is
					// shown.
					this._incValue				= GetIncreaseValue(this._displayValue, this._goalValue);
					this._incValue				+= _remainingValue;
					this._remainingValue		=  this._incValue - System.Math.Round(this._incValue, _point);					
					this._tempIncValue			=  System.Math.Round(this._incValue, _point);
					double _showNumber			=  this._displayValue + this._tempIncValue;
					if(_showNumber >= _goalValue){
						_showNumber = _goalValue;
					}
					
					this._targetLable.text      =  System.Math.Round(_showNumber, this._point).ToString();
				}
			} else {
				// Ends only on exact equality between the parsed text and the goal.
				this._isScroll				    = false;
			}
		}
	}
}
