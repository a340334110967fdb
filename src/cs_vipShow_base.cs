/*
 * Abstract MonoBehaviour base for a slot machine's VIP reel animation. Awake looks up four display
 * layers and the plate template node, and hides the layers. initData collects per-symbol animation
 * templates for the slot. registerVipShow compares each reel position's first and final symbol in
 * a spin result, clones a template and a prize object for every changed position, then attaches a
 * generic prize effect to each clone. Subclasses play the main, plate and sub shows, while
 * showTrueSymbolAnim, hideTrueSymbolLayer and hideVipAnimLayer reveal, hide or tear down what
 * registerVipShow built; initData has to run first, since the template lists start empty.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class cs_vipShow_base : MonoBehaviour {
	protected GameObject _mainShowLayer;
	protected GameObject _subShowLayer;
	protected GameObject _plateShowLayer;
	protected GameObject _symbolLayer;
	protected GameObject _plateAnimObj;

	/// <summary>
	/// Indexed by reel position with the same i as the result arrays, so spin results are expected
	/// to have at most 15 positions.
	/// </summary>
	public Vector3[] _animPos = new Vector3[15];

	/// <summary>
	/// Prize clones played by showTrueSymbolAnim; hideVipAnimLayer destroys the objects but leaves
	/// their entries, which then compare equal to null.
	/// </summary>
	protected List<GameObject> _trueSymbolList = new List<GameObject>();
	/// <summary>
	/// Filled together with _symbolIndexList in initData, so entry j here is the template for the
	/// zero-based symbol held in entry j of that list.
	/// </summary>
	protected List<GameObject> _plateAnimList = new List<GameObject>();
	protected List<int> _symbolIndexList = new List<int>();
	/// <summary>
	/// Per reel position, the _plateAnimList index to clone, or -1 for none; rebuilt only for
	/// normal-packet results with vipAnim above 0, otherwise the previous array stays.
	/// </summary>
	protected int[] _replaceSymbol;
	protected cs_slots_result_data slot_result;
	protected int _slotId;
	protected List<cs_changeshow_data_xml> changeShowData;

	// 動畫的 Layer 要不要隱藏
	protected bool _hideSymbolLayer = true;

	public int CurrentVIPAnimID { get; protected set; } // 眼前正在 playing 的 vip anim

	/// <summary>
	/// Set by registerVipShow for type-2 shows and never reset there, so values from an earlier
	/// spin remain until overwritten.
	/// </summary>
	public int _specialIconID 	= -1;
	public int _specialIconIndex 	= -1;

	protected Vector3 _mainShowPos = Vector3.zero;



    private void Awake()
    {
    	// get layers object
        _mainShowLayer      = transform.Find("MainShowLayer").gameObject;
        _subShowLayer       = transform.Find("SubShowLayer").gameObject;
        _plateShowLayer     = transform.Find("PlateShowLayer").gameObject;
        _symbolLayer        = transform.Find("SymbolLayer").gameObject;
		_plateAnimObj		= transform.Find("BaseGameObject/plateObject").gameObject;

		// _plateAnimObj stays active; only the four display layers start hidden.
		_mainShowLayer.SetActive(false);
		_subShowLayer.SetActive(false);
		_plateShowLayer.SetActive(false);
		_symbolLayer.SetActive(false);
    }

	public virtual void initData(int slotID)
	{
		_slotId = slotID;

		// Icons without an anim_symbol_<id> node are dropped; ids are stored minus one to match
		// registerVipShow, so icon 5 adds node anim_symbol_5 with index 4.
		List<int> _slot_source_icon_ary = new List<int>(cs_xml_data.getInstance.getVipShowAllFake(_slotId));
		foreach (int _source_icon in _slot_source_icon_ary) {
			string _source_node_name = string.Format("BaseGameObject/plateObject/anim_symbol_{0}", _source_icon);
			if (transform.Find(_source_node_name) != null) {
				GameObject _source_node = transform.Find(_source_node_name).gameObject;
				_plateAnimList.Add(_source_node);
				_symbolIndexList.Add(_source_icon - 1);
			}
		}

		changeShowData = cs_xml_data.getInstance.getVipShowDataBySlot(slotID);

	}

	// 取得動畫可能用到的參數
	public string GetRegistedVipShowParam(int paramId)
	{
		// Returns empty when no VIP animation is registered (id 0), when no config row has the
		// current id, or when paramId is outside 1 to 5.
		if (this.CurrentVIPAnimID == 0) return string.Empty;
		cs_changeshow_data_xml targetData = changeShowData.Find((cs_changeshow_data_xml d)=>{
			return d.getId == this.CurrentVIPAnimID;
		});
		if (targetData == null) return string.Empty;
		switch(paramId)
		{
			case 1: return targetData.getShowParam1;
			case 2: return targetData.getShowParam2;
			case 3: return targetData.getShowParam3;
			case 4: return targetData.getShowParam4;
			case 5: return targetData.getShowParam5;
		}
		return string.Empty;
	}


	public int[] getReplaceSymbolAry()
	{
		return _replaceSymbol;
	}

	// 計算 vip anim 要不要來，以及使用的ID
	public virtual void registerVipShow(cs_slots_result_data slots_result_data)
	{
		// The id is stored even when 0 or negative; slot_result is cleared and kept only for a
		// positive id.
		this.CurrentVIPAnimID = slots_result_data.vipAnim;
		this.slot_result      = null;


		if (slots_result_data.vipAnim > 0) 
		{
			this.slot_result = slots_result_data;

			if (slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
			{
				int[] _source_symbol_types_first 	= new int[slots_result_data.source_symbol_types_first.Length];
				int[] _source_symbol_types 			= new int[slots_result_data.source_symbol_types.Length];
				_replaceSymbol						= new int[slots_result_data.source_symbol_types.Length];

				// Example: first symbols [3,5] and final [3,9] leave position 0 at -1; position 1
				// differs, its first symbol 5 becomes index 4, and with _symbolIndexList [0,4,6]
				// template 1 is chosen.
				for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
					_source_symbol_types_first[i] 	= slots_result_data.source_symbol_types_first[i];
					_source_symbol_types[i] 		= slots_result_data.source_symbol_types[i];
					
					int _replace_symbol = -1;
					if (_source_symbol_types_first[i] - 1 != _source_symbol_types[i] - 1)
					{
						cs_changeshow_data_xml _new_show_data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slotId);
						// For type-2 shows a first symbol below 100 (after minus one) becomes the
						// special icon id; 100 or above marks this position as the main show
						// anchor and is swapped for a fake symbol before the template lookup.
						if (_new_show_data != null && _new_show_data.getShowType == 2)
						{
							if (_source_symbol_types_first[i] - 1 < 100)
							{
								_specialIconID = _source_symbol_types_first[i] - 1;
							}
							else
							{
								_mainShowPos = _animPos[i];
								_specialIconIndex = i;
								_source_symbol_types_first[i] = cs_xml_data.getInstance.getVipShowType2Fake(slots_result_data.vipAnim, false);
							}
						}

						// No break, so if an index appears twice the last match wins; no match
						// leaves -1.
						for (int _j = 0; _j < _symbolIndexList.Count; _j++) 
						{	
							int  _a = _symbolIndexList[_j];
							if (_source_symbol_types_first[i] - 1 == _a) {	
								_replace_symbol = _j;
							}
						}
					}
					_replaceSymbol[i] = _replace_symbol;
					if (GameConfig.DEBUG) Debug.Log("_replace_symbol[i] = " + _replaceSymbol[i]);
				}


				// 播放差異圖示的動畫 
				createSymbolAnimObj();
				// Runs after createSymbolAnimObj because it decorates whatever children the plate
				// layer holds at that moment.
				createGenericPrize();
			}
			else
			{
				
			}

		}
	}

	protected virtual void createSymbolAnimObj()
	{
		GameObject _prize_node 	= GameObject.Find("prize_object");
		int _i 					= 1;
		// _i is 1, so the template is always the child prize0 of the scene object prize_object.
		GameObject _prizeObj	= _prize_node.transform.Find("prize" + (_i - 1).ToString()).gameObject;

		for (int i = 0; i < _replaceSymbol.Length; i++) 
		{
			int _replace_symbol = _replaceSymbol[i];
            if (_replace_symbol != -1) {
				// Clones are named symbolLoc_<position> and start inactive; subclasses find them
				// by that name.
				GameObject _anim 	= (GameObject) Instantiate(_plateAnimList[_replace_symbol]);
				if (_anim == null) {
					Debug.LogError("anim is Null");
					// A null clone ends the loop, leaving later positions without animation or
					// prize.
					return;
				}
                _anim.name 			= "symbolLoc_" + i;
				_anim.transform.parent 				= _plateShowLayer.transform;
				_anim.transform.localScale 			= new Vector3(1f, 1f, 1f);
				_anim.transform.localPosition 		= _animPos[i];
				_anim.SetActive(false);

				GameObject _prize 	= (GameObject) Instantiate(_prizeObj);
				_prize.transform.parent 			= _symbolLayer.transform;
				_prize.transform.localScale 		= new Vector3(1f, 1f, 1f);
				_prize.transform.localPosition 		= _animPos[i];
				_trueSymbolList.Add(_prize);
            }
		}
	}

	protected void createGenericPrize()
	{
		GameObject _prizeObj = null;
        GameObject _anim    = ResourcesBundleLoader.Load("_prefab/prize_generic") as GameObject;
        // Each plate clone gets its own prize6 copy at its local origin, so it moves and is
        // destroyed with the clone.
        _prizeObj = _anim.transform.Find("prize6").gameObject;
		if (_prizeObj == null) {
			Debug.LogError("prizeObj is null");
		}

		// 替換使用另外一種大獎
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) {
			GameObject _animObj = _plateShowLayer.transform.GetChild(i).gameObject;

			// 大獎效果
			GameObject _prize 	= (GameObject) Instantiate(_prizeObj);
			_prize.transform.parent 			= _animObj.transform;
			_prize.transform.localScale 		= Vector3.one;
			_prize.transform.localPosition 		= Vector3.zero;
			_prize.name = "prize";
		}
	}

	public abstract void playMainShow();

	public abstract void playPlateShow(bool isSpecialSymbol = false);

	public void showTrueSymbolAnim()
	{
		// With _hideSymbolLayer true the plate animations are hidden so the prize clones at the
		// same positions take their place.
		if (_hideSymbolLayer) _plateShowLayer.SetActive(false);
		
		_symbolLayer.SetActive(true);
		for (int i = 0; i < _trueSymbolList.Count; i++) 
		{
			GameObject _symbol = _trueSymbolList[i];
			if (_symbol != null) {
				_symbol.SetActive(true);
				_symbol.GetComponent <PackedSprite>().PlayAnim(0);
			}
		}
	}

	public virtual void hideTrueSymbolLayer() 
	{
		// The sub layer is left as it is; hideVipAnimLayer hides that one too.
		if (_symbolLayer.activeSelf)         _symbolLayer.SetActive(false);
		if (_plateShowLayer.activeSelf)      _plateShowLayer.SetActive(false);
		if (_mainShowLayer.activeSelf)       _mainShowLayer.SetActive(false);

	}
	public void hideMainShowlLayer() 
	{
		if (_mainShowLayer.activeSelf) 		_mainShowLayer.SetActive(false);

	}

	public abstract void playSubShow_before(bool isFastspin = false);

	public abstract void playSubShow_after(bool isFastspin = false);

	public abstract void reset();

	public void hideVipAnimLayer() 
	{
		// Destroy takes effect at frame end, so childCount does not shrink during the loop and
		// every child is reached.
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) {
			GameObject _animObj = _plateShowLayer.transform.GetChild(i).gameObject;
			if (_animObj != null) Destroy(_animObj);
		}

		for (int i = 0; i < _symbolLayer.transform.childCount; i++) {
			GameObject _animObj = _symbolLayer.transform.GetChild(i).gameObject;
			if (_animObj != null) Destroy(_animObj);
		}

		if (_mainShowLayer.activeSelf) 	_mainShowLayer.SetActive(false);
		if (_subShowLayer.activeSelf) 	_subShowLayer.SetActive(false);
		if (_plateShowLayer.activeSelf) _plateShowLayer.SetActive(false);
		if (_symbolLayer.activeSelf) 	_symbolLayer.SetActive(false);
	}


	// 觸發是否執行特別動作
	public virtual void TouchAction(cs_TouchBoxParam param)
	{

	}


	public abstract void initShow();

	public virtual void TriggerAction(cs_TriggerBoxParam param)
	{

	}



	/// <summary>
	/// Empty here; the basketball show overrides it to play the effect of the clone at one reel
	/// position.
	/// </summary>
	public virtual void onPlateShowByIndex(int index)
	{

	}
}
