/*
 * Moves and animates one horse. SetData must come before StartRun, which attaches a
 * HorseHeadTrigger to the head bone, starts the run animation and takes a bait target from
 * RacingMgr. LateUpdate steers toward that target. FixedUpdate swaps the straight and corner
 * animations as RacingMgr.horseAniState changes. The trigger calls CheckWin and CheckReplayPoint
 * to report line crossings back to RacingMgr.
 */
using UnityEngine;
using System.Collections;
using Game.Gamble;
/// <summary>
/// 每一匹馬身上的控制 ex:移動速度 起步時間 顏色 身上的圖示
/// </summary>
public class HorseCtrl : MonoBehaviour
{	
	[SerializeField]
	private float _nowSpeed;
	public float NowSpeed{ get { return _nowSpeed; } }

	private HorseHeadTrigger _horseHeadTrigger;

	private kAnimatedTexture_Ext _horseShadow;
	
	// Use this for initialization
	void Awake() 
	{
		// Needs an Animator in a child, a RacingMgr in the scene and a child "fx_shadow/run01"
		// with kAnimatedTexture_Ext.
		_animator = GetComponentInChildren<Animator>();
		_animator.SetBool("Run", false);
		
		_racingMgr = FindObjectOfType<RacingMgr>();
		_horseShadow = this.transform.Find("fx_shadow/run01").GetComponent<kAnimatedTexture_Ext>();
	}
	
	private float _damping = 2f;// Apply damping at rotation
	
	public HorseData data;
	
	Transform target;
	Bait nowPoint; // 這个马的路径
	public bool _started; // 马是否开始跑
	
	private CharacterController _chaCtrl;
	bool passLine;
	public bool replay;
	
	private RacingMgr _racingMgr;

	Vector3 _flowSpeed = Vector3.zero;
	public float closeToRabbitTime = 0.5f;

	private Animator _animator;//動畫

	private float _aniSpeedDenominator = 1.1f;		//動畫速率乘數

	private int _shadowAniSpeed = 32;				//影子動畫速度
	
	public void StartRun()
	{
		// AddComponent runs on every call, so each StartRun adds another trigger to the head bone.
		_horseHeadTrigger = transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Neck3/Bip001 Head/hp_top").gameObject.AddComponent<HorseHeadTrigger>();
		_horseHeadTrigger.TransmitHorseCtrl(this);
		
		_started = true;
		_animator.SetBool("Run", true);
		// If no bait comes back, _started goes false and both update loops return early.
		GetNextTarget();
	}

	bool _ischangeToCorner;
	void FixedUpdate()
	{
		if(!_started)
		{
			return;
		}

		
		// _ischangeToCorner makes each switch happen once rather than every physics step. State 2
		// sets Run_02 once, state 1 after a corner sets Run again, and state 3 only marks the
		// corner.
		if(_racingMgr.horseAniState == 1 && _ischangeToCorner) 
		{
			_ischangeToCorner = false;
			StraightLineAni();
		} 
		else if(_racingMgr.horseAniState == 2 && !_ischangeToCorner) 
		{
			_ischangeToCorner = true;
			CornerAni();
		} 
		else if(_racingMgr.horseAniState == 3 && !_ischangeToCorner)
		{
			_ischangeToCorner = true;
		}
	}


	private float _ChanceChangeToGallopAniTime = 0.175f;
	public void ChanceToGallopAni()
	{
		StartCoroutine(WaitTimeChanceToGallopAni());
		return ;
	}
	
	/// <summary>
	/// Every 0.175 s, Range(1, 31) gives 1–30, so each try has a 1-in-30 chance of galloping.
	/// Otherwise the coroutine restarts itself.
	/// </summary>
	IEnumerator WaitTimeChanceToGallopAni()
	{
		yield return new WaitForSeconds(_ChanceChangeToGallopAniTime);
		
		int ChangeAniChance = UnityEngine.Random.Range(1, 31);
		
		if(ChangeAniChance == 1)
		{
			ChangeToGallopAni();
		}
		else 
		{
			StartCoroutine(WaitTimeChanceToGallopAni());
		}

	}

	private void StraightLineAni()
	{
		_animator.SetBool("Run", true);
	}

	private void CornerAni()
	{
		_animator.SetBool("Run_02", true);
	}
	
	public void ChangeToGallopAni()
	{
		StopCoroutine(WaitTimeChanceToGallopAni());
		
		// The int form of Range excludes the maximum, so this gives 1 or 2 with equal odds.
		int ChangeAniNum = UnityEngine.Random.Range(1, 3);
		
		if(ChangeAniNum == 1)
		{
			_animator.SetBool("Gallop", true);
		}
		else if(ChangeAniNum == 2)
		{
			_animator.SetBool("Gallop2", true);
		}
	}

	void LateUpdate()
	{
		if(!_started)
		{
			return;
		}

		Running();
	}
	
	// 重設定起始座標會用到移動到目標座標 現在改為一律用位移座標
	void Running()
	{	
		// Turns toward the target at deltaTime × 2 per frame. SmoothDamp reaches the target in
		// about closeToRabbitTime (0.5 s), and _flowSpeed carries the velocity between frames.
		if (target)
		{	
			Quaternion _rotation = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, _rotation, Time.deltaTime * _damping);

			transform.position = Vector3.SmoothDamp(transform.position, target.transform.position, ref _flowSpeed, closeToRabbitTime); 
		}
	}
	
	// 當馬匹接近終點線的時候我接偵測一次是否過線
	public void CheckReplayPoint()
	{
		data.racingMgr.SetReplayData();
	}
	
	// 偵測是否過線
	public void CheckWin()
	{	
		// The first line touch records the finish and shows the ranking. Later touches are ignored
		// unless replay is set. A replay touch prints the final rank, clears replay and moves
		// _replayOreder forward.
		if(passLine && replay == false)
		{
			return;
		}
		//如果是三點重播
		else if(replay)
		{	
			// 將無用的馬匹去掉
			data.racingMgr.CutFlash();
			cs_horseracing_main.getInstance.FinalRankPrint(data.id);
			this.replay = false;
			_racingMgr._replayOreder++;
		}
		else 
		{
			this.passLine = true;
			_racingMgr._isNeedRankingHorse = false;
			data.racingMgr.GetLine(data.id);
			_racingMgr.ShowFinalRank();
		}
	}
	
	public void SetData(HorseData _data)
	{
		data = _data;
	}
	
	void GetNextTarget()
	{
		nowPoint = data.racingMgr.GetNextBaitForHorse( data.id, nowPoint );
		if(!nowPoint)
		{
			_started = false;
		}
		else
		{
			target = nowPoint.transform;
		}
	}
	
	public void SetAnimationSpeed(float _speed)
	{
		if(_racingMgr.horseAniState == 3)
		{
			// In state 3 the speed is divided by 1.1, so 2.2 becomes 2.0.
			_animator.speed = _speed / _aniSpeedDenominator;
		}
		else
		{
			_animator.speed = _speed;
		}

	}


	/// <summary>
	/// true runs the animator with the shadow at 32 fps. false stops both.
	/// </summary>
	public void Freeze(bool _bool)
	{
		if(_bool)
		{
			_animator.enabled = true;
			_horseShadow.fps = _shadowAniSpeed;
		}
		else
		{
			_animator.enabled = false;
			_horseShadow.fps = 0;
		}
	}
}
