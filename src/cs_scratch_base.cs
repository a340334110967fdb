/*
 * Drives one scratch-off card. Touches and drags on the card texture are converted to the
 * texture's local space and, through DoScratch, move mask sprites under a dedicated camera that
 * renders into a quarter-size RenderTexture bound as the card material's _Mask. Init must run
 * first to hook the NGUI events and build that camera and texture, and OnDestroy unbinds and
 * releases them. Revealing waits on cs_scratch_main: a press requests a result, and drags only
 * scratch once Update has seen it. A coroutine can replay a fixed path, and optional callbacks
 * report touches, drags and effects.
 */
using UnityEngine;
using System.Collections;

public class cs_scratch_base : MonoBehaviour 
{
	public GameObject _mainTexture;
	
	private UITexture _uiTex;
	private Texture2D _tex;
	private int _mWidth;
	private int _mHeight;

	private int _brushSize;

	private int c_frame;
	
	private bool _haveResult = false;
	private bool _isStart = false;
	public System.Action<bool, Vector3> cb_touchDown;
	public System.Action cb_dragStart;
	public System.Action cb_dragEnd;
	public System.Action<Vector3> cb_onDrag;
	public System.Action<bool> cb_showEffect;

	#region RenderTexture_Action
	private Camera _fogOfWarCamera;
	private RenderTexture _rt;
	private Transform _mask;//刮開感應遮罩
	private Transform _maskf;//跟隨感應遮罩的擦拭效果
	private SpriteRenderer _mask_renderer;
	private SpriteRenderer _maskf_renderer;
	private bool _sprite_enabled = false;
	#endregion

	#region RubberBand_Action
	private Vector3 _startPos = Vector3.zero;
	/// <summary>
	/// Ratio of render texture size to UITexture size; used both to size _rt and to map positions
	/// in DoScratch.
	/// </summary>
	private float rt_scale = 0.25f;
	#endregion

	public void Init()
	{
		if(GameConfig.GM)
		{
			cs_main.getInstance.SwitchLogGuesture(false);
		}

		_mainTexture = transform.Find("main/card_Texture").gameObject;

		if(_mainTexture == null)
		{
			Debug.LogError("_mainTexture = null");
		}
		
		UIEventListener.Get(_mainTexture).onPress += OnPointerPress;
		UIEventListener.Get(_mainTexture).onDragStart += OnDragStart;
		UIEventListener.Get(_mainTexture).onDrag += OnPointerDrag;
		UIEventListener.Get(_mainTexture).onDragEnd += OnDragEnd;

		if (_mainTexture != null)
		{
			_uiTex = _mainTexture.GetComponentInChildren<UITexture>();
		}

		_tex = (Texture2D)_uiTex.mainTexture;
		_mWidth = _tex.width;
		_mHeight = _tex.height;
		_brushSize = 50;

		#region RenderTexture_Setting
		// The camera clears to solid black; mask and maskf are looked up below as children of this
		// camera.
		_fogOfWarCamera = GameObject.FindGameObjectWithTag("FogOfWarTag").GetComponent<Camera>();
		_fogOfWarCamera.clearFlags = CameraClearFlags.SolidColor;
		_fogOfWarCamera.backgroundColor = new Color32(0, 0, 0, 255);
		_fogOfWarCamera.enabled = true;
		
		// Created only when absent, so a render texture from an earlier Init is reused; OnDestroy
		// returns it with ReleaseTemporary.
		if (_rt == null) 
		{
			_rt = RenderTexture.GetTemporary((int)(_uiTex.width*rt_scale), (int)(_uiTex.height*rt_scale));
			_fogOfWarCamera.targetTexture = _rt;
		}
		
		_uiTex.material.mainTexture = _uiTex.mainTexture;
		_uiTex.material.SetTexture("_Mask", _rt);
		
		_mask = _fogOfWarCamera.transform.Find("mask");
		_maskf = _fogOfWarCamera.transform.Find("maskf");
		_mask_renderer = _mask.GetComponent<SpriteRenderer>();
		_maskf_renderer = _maskf.GetComponent<SpriteRenderer>();
		#endregion

		reset ();

	}

	private void OnDestroy()
	{
		if(_uiTex.material != null)
		{
			_uiTex.material.mainTexture = null;
			_uiTex.material.SetTexture("_Mask", null);
		}

		if(_fogOfWarCamera != null)
		{
			_fogOfWarCamera.targetTexture = null;
		}

		RenderTexture.ReleaseTemporary(_rt);
		_rt = null;

		reset ();	

		if(_fogOfWarCamera != null)
		{
			_fogOfWarCamera.enabled = false;
		}

		if(GameConfig.GM)
		{
			cs_main.getInstance.SwitchLogGuesture(true);
		}
	}

	private void Update()
	{
		if (_isStart == false) 
		{
			return;
		}

		if (_haveResult == false) 
		{
			// Polled every frame once the game has started, until cs_scratch_main holds a result;
			// only then may TryDrag and the press handler scratch.
			if(cs_scratch_main.getInstance.getResultData != null)
			{
				_haveResult = true;
			}
		}

		#region RenderTexture_Follow
		if (_maskf_renderer.enabled) 
		{
			// _maskf trails _mask by at most 0.2 world units per frame while its renderer is
			// enabled.
			_maskf.position = Vector3.MoveTowards(_maskf.transform.position, _mask.position, 0.2f);
		}
		#endregion
		
	}
	/// <summary>
	/// 重設刮刮卡狀態 
	/// </summary>
	public void reset() 
	{
		DisableScratch();
		_mainTexture.SetActive (true);
		_haveResult = false;

		// The one-frame switch to depth-only clearing happens only while the object is active,
		// since StartCoroutine needs an active object.
		if(gameObject.activeSelf && gameObject.activeInHierarchy)
		{
			_fogOfWarCamera.clearFlags = CameraClearFlags.Depth;
			StartCoroutine(resetBack());
		}
	}
	private IEnumerator resetBack()
	{
		yield return null;
		_fogOfWarCamera.clearFlags = CameraClearFlags.SolidColor;
	}

	#region Auto Func
	/// <summary>
	/// 呼叫自動刮刮樂動畫
	/// </summary>
	public void callAutoScratchAnim()
	{
		// Started by name so that callStopAutoScrathAnim can stop it with StopCoroutine and the
		// same string.
		StartCoroutine("AutoScratchAnim");
	}
	/// <summary>
	/// 呼叫停止自動刮刮樂
	/// </summary>
	public void callStopAutoScrathAnim()
	{
		StopCoroutine ("AutoScratchAnim");
		if(cb_dragEnd != null){cb_dragEnd();}
	}
	/// <summary>
	/// (Coroutine)刮刮樂動畫
	/// </summary>
	private IEnumerator AutoScratchAnim()
	{
		// Four points give three segments, each split into steps of _brushSize/5 = 10 units. The
		// first, from (-290,-12) to (150,130), is about 462.3 long, truncated to 462, which gives
		// 46 points.
		Vector3[] autoPath = new Vector3[] 
		{
			new Vector3(-290f, -12f),
			new Vector3(150f, 130f),
			new Vector3(-60f, -100f),
			new Vector3(240f, -60f)
		};

		Vector3 curPos = Vector3.zero;
		Vector3 newPos = Vector3.zero;

		//開始刮刮樂
		if(cb_touchDown != null){cb_touchDown(true, curPos);}

		for(int c=0; c<autoPath.Length; c++)
		{
			int nextPoint = c+1;
			
			if(nextPoint >= autoPath.Length)
			{
				break;
			}
			
			// Path points are already in the card's local space, so they go straight to DoScratch
			// and skip the result check in TryDrag.
			curPos = autoPath[c];
			newPos = autoPath[nextPoint];

			//由兩點劃出可刮路徑 每段路徑點距離 = 筆刷/5 的距離
			int minDis = _brushSize/5;
			Vector3 transfPos = (newPos - curPos).normalized;
			int distance = (int)(newPos - curPos).magnitude;
			int size = distance/minDis;

			Vector3[] posTmp = new Vector3[size];
			for(int j=0; j<posTmp.Length; j++)
			{
				posTmp[j] = curPos + transfPos * (j+1) * minDis;
			}

			//控制刮開速度
			int temp = 0;

			for(int i=0; i<posTmp.Length; i++)
			{
				temp++;
				
				// Pauses only on every fourth point, so four scratch positions are applied per
				// wait.
				if(temp % 4 == 0)
				{
					yield return new WaitForSeconds(0.005f);
				}

				//刮開位置更新
				DoScratch(posTmp[i]);

				if(cb_onDrag != null){cb_onDrag(posTmp[i]);}
				//特效更新
				if(cb_showEffect != null){cb_showEffect(true);}
			}
		}
		
		//結束刮刮樂
		DisableScratch();
		if(cb_dragEnd != null){cb_dragEnd();}
	}
	#endregion

	#region Hand Action Func
	
	/// <summary>
	/// (Call)Do刮開
	/// </summary>
	/// <returns></returns>
	private bool TryDrag(Vector3 pScreenPos)
	{
		//如果還沒取得結果，不可刮開
		if(_haveResult == false)
		{
			return false;
		}

		Vector3 localPos = UICamera.mainCamera.ScreenToWorldPoint(pScreenPos);
		Vector3 traPos = _uiTex.gameObject.transform.InverseTransformPoint(localPos);

		if(cb_onDrag != null){cb_onDrag(traPos);}

		//new 渲染扭曲效果
		DoScratch(traPos);

		return true;
	}
	
	/// <summary>
	/// 做Rendertexture貼圖更新 (Call)
	/// </summary>
	/// <param name="localPos">Local position.</param>
	private void DoScratch(Vector3 localPos)
	{
		// Local card coordinates are scaled by rt_scale and offset by half the render texture, so
		// the card centre maps to its centre. With _rt 200 wide, local x 100 gives 25 + 100 = 125.
		// The result is used as a pixel position of the fog camera, which draws into _rt.
		float xx = localPos.x * rt_scale + (_rt.width * 0.5f);
		float yy = localPos.y * rt_scale + (_rt.height * 0.5f);

		_mask.position = _fogOfWarCamera.ScreenToWorldPoint(new Vector3(xx, yy, 0));

		// _maskf jumps to _mask only on the first move after enabling, so the trail starts at the
		// touch point and not where the last stroke ended.
		if(EnableScratch ())
		{
			_maskf.position = _mask.position;
		}
	}
	
	/// <summary>
	/// 刮開 啟用
	/// </summary>
	/// <returns>The scratch.</returns>
	private bool EnableScratch()
	{
		// Returns true only on the switch from disabled to enabled, which DoScratch uses to snap
		// the trailing sprite.
		if (_sprite_enabled == false) 
		{
			_mask_renderer.enabled = true;
			_maskf_renderer.enabled = true;
			_sprite_enabled = true;
			return true;
		}
		return false;
	}
	/// <summary>
	/// 刮開 關閉
	/// </summary>
	private void DisableScratch()
	{
		if (_sprite_enabled)
		{
			_mask_renderer.enabled = false;
			_maskf_renderer.enabled = false;
			_sprite_enabled = false;
		}
	}
	/// <summary>
	/// 檢查所有顏色的 alpha 是否皆為零
	/// </summary>
	/// <returns><c>true</c> 全部 alpha 為零</returns>
	/// <param name="cols">Cols.</param>
	private bool checkAllAlpahZero(Color[] cols)
	{
		bool full_area_sratch = true;
		
		// Returns true when no entry has alpha above zero, and also for an empty array.
		for(int i=0; i<cols.Length; i++)
		{
			if(cols[i].a > 0)
			{
				full_area_sratch = false;
				break;
			}
		}
		
		return full_area_sratch;
	}
	#endregion

	#region NGUI Event Call
	/// <summary>
	/// Unitys the event_ on pointer click.
	/// </summary>
	/// <param name="_go">_go.</param>
	private void OnPointerPress(GameObject _go, bool isPressed)
	{
		#region Touch玩遊戲
		//檢查是否開始玩刮刮樂
		if (isPressed) 
		{
			// With no result yet, the press asks cs_scratch_main for one, and its return value
			// decides whether the game counts as started.
			if (cs_scratch_main.getInstance.getResultData == null) 
			{
				if(GameConfig.DEBUG)
				{
					Debug.Log ("OnPointerClick..." + Input.mousePosition);
				}
				_isStart = cs_scratch_main.getInstance.btn_ask_result ();
			} 
			else 
			{
				if (_isStart == false) 
				{
					_isStart = true;
				}
			}
		}

		//開始刮刮樂
		Vector3 localPos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 traPos = _uiTex.gameObject.transform.InverseTransformPoint(localPos);
		
		if(cb_touchDown != null){cb_touchDown(isPressed, traPos);}
		
		//偵測到手指按壓
		if (isPressed == true) 
		{
			if (_haveResult) 
			{
				DoScratch(traPos);
			}
		} 
		else 
		{			
			DisableScratch();
		}

		//沒有開始遊戲 重設刮刮卡
		if (_isStart == false) 
		{
			// While the game has not started, each press or release runs reset, which shows the
			// cover again and hides the mask sprites.
			reset();
		}
		#endregion
	}

	/// <summary>
	/// Unitys the event_ on pointer drag.
	/// </summary>
	/// <param name="_go">_go.</param>
	/// <param name="_position">_position.</param>
	private void OnPointerDrag(GameObject _go, Vector2 _position)
	{
		// The effect callback fires only when TryDrag actually scratched, which requires a result.
		if (TryDrag(Input.mousePosition)) 
		{
			if(cb_showEffect != null){cb_showEffect(true);}
		}
	}

	private void OnDragStart(GameObject _go)
	{
		Vector3 localPos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 traPos = _uiTex.gameObject.transform.InverseTransformPoint(localPos);
		_startPos = traPos;
		
		if (cb_dragStart != null) 
		{
			cb_dragStart();
		}
	}
	
	/// <summary>
	/// Unitys the event_ on pointer up.
	/// </summary>
	/// <param name="_go">_go.</param>
	private void OnDragEnd(GameObject _go)
	{
		// Applies the final pointer position before the mask sprites are hidden.
		TryDrag(Input.mousePosition);

		//關掉擦拭感應
		DisableScratch();

		if(cb_dragEnd != null){cb_dragEnd();}
		
	}
	#endregion
}
