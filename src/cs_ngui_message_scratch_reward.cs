/*
 * Shows the scratch-card reward panel: a themed title, a counter scrolling from zero to the prize
 * over 10 seconds and a particle effect chosen by the reward type, followed by Share and Close
 * buttons. V_Create maps the type to a title sprite and, through setCoinType, to one of four
 * effect sets. It records in _effect_coin_now_1 and _effect_coin_now_2 the effects that hideCoin
 * later lets finish. The auto-spin-skip methods work as a pair: rejectAutoSpinSkip blocks
 * checkAutoSpinSkip after a button press. Every close goes through clearBigWin, which clears the
 * message and tells the scratch main the reward is done.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using SlotGameData;		// ServerAction

public class cs_ngui_message_scratch_reward : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
	/// <summary>
	/// Effect-set ids used only inside this class to pick the branch in setCoinType.
	/// </summary>
	private const int COIN_TYPE_BANKNOTE	= 0;
	private const int COIN_TYPE_GOLD		= 1;
	private const int COIN_TYPE_SILVER		= 2;
	private const int COIN_TYPE_COPPER		= 3;

	private GameObject _title;

	private GameObject _btn_enter;
	private GameObject _btn_x;
	private GameObject _effect_coin;
	private GameObject _effect_firework;
	private GameObject _effect_diamond;
	private GameObject _effect_coin_gold;
	private GameObject _effect_coin_silver;
	private GameObject _effect_coin_copper;
	/// <summary>
	/// The effects active for the current type. hideCoin turns off their looping, and the second
	/// one stays null for silver and copper.
	/// </summary>
	private GameObject _effect_coin_now_1;
	private GameObject _effect_coin_now_2;

	private cs_scroll_value _label_coin;

	private double _coin;
	private int _type;

	private bool _can_autospin_skip = true;

	public cs_ngui_message_scratch_reward(double coin, int type)
		:base(true /*全螢幕性質*/, false /*來自bundle*/, null)
	{
		_prefabName = "message/panel_message_scratch_reward";
		_pixelPerfect = false;
		_coin = coin;
		_type = type;
	}

	#region implement of cs_ngui_base
	protected override void V_Create()
	{
		_title					= bindGameObject("Sprite_title");

		_btn_enter				= bindGameObject("button_enter");
		_btn_x					= bindGameObject("button_x");
		_btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		// 處理title字型
		string name = string.Empty;
		// A type not listed leaves the name empty, so the sprite name becomes only an underscore
		// plus the language suffix.
		switch(_type)
		{
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_1000:
				name = "Scratch_share_word_03";
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_500:
				name = "Scratch_share_word_02";
				break;
			case (int)ConstantSubjectKind.SCRATCH_BUY_WIN_1000:
				name = "Scratch_share_word_01";
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_JACKPOT_100:
				name = "Scratch_share_word_06";
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_JACKPOT_NEW:
				name = "Scratch_share_word_07";
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_PIONEER:
				name = "Scratch_share_word_04";
				break;
		}
		// Despite its name, prefabPath holds the title sprite name here and is reused below for
		// the effect prefab path.
		string prefabPath = string.Format("{0}_{1}", name, GMethod.getLanguageFileName());

		_title.transform.GetComponent<UISprite>().spriteName = prefabPath;

		_label_coin			= _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
		// The counter starts at zero so that PlayScrollValue scrolls up from it.
		_label_coin.InitDisplayValue (0);

		//提高面板位置
		Vector3 pos = new Vector3(_panelGameObj.transform.localPosition.x,80.0f,_panelGameObj.transform.localPosition.z);
		_panelGameObj.transform.localPosition = pos;

		if(cs_main.getInstance.ParticleCoin != null)
		{
			_effect_coin = cs_main.getInstance.ParticleCoin;
			if(_effect_coin == null) 
			{
				Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
			}
			else {
				_effect_coin = (GameObject) GameObject.Instantiate(_effect_coin);
				_effect_coin.transform.parent			= _panelGameObj.transform;
				_effect_coin.transform.localPosition	= Vector3.zero;
				_effect_coin.transform.localEulerAngles	= Vector3.zero;
				_effect_coin.transform.localScale		= Vector3.one;
				
				_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
				_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

		// Same effect setup as the shared ParticleCoin path, but loading the inner_big_win prefab
		// instead. The five effect children must exist by name in either source, because
		// setCoinType calls them directly.
		if(_effect_coin == null)
		{
			prefabPath = "_prefab/ngui/message/inner_big_win";
			Object obj = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject));
			_effect_coin = obj as GameObject;

			if(_effect_coin == null) 
			{
				Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
			} 
			else 
			{
				_effect_coin = (GameObject) GameObject.Instantiate(_effect_coin);
				_effect_coin.transform.parent			= _panelGameObj.transform;
				_effect_coin.transform.localPosition	= Vector3.zero;
				_effect_coin.transform.localEulerAngles	= Vector3.zero;
				_effect_coin.transform.localScale		= Vector3.one;

				_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
				_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

		int coindTime = 10;
		// Free win 1000 gets the diamond and firework set, pioneer gets the gold coins plus
		// firework, free 500 and buy 1000 get silver, and both jackpots get copper. Other types
		// only log an error and leave both current effects null, so hideCoin then skips its
		// particle changes.
		switch(_type)
		{
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_1000:
				setCoinType(COIN_TYPE_BANKNOTE);
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_PIONEER:
				setCoinType(COIN_TYPE_GOLD);
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_WIN_500:
			case (int)ConstantSubjectKind.SCRATCH_BUY_WIN_1000:
				setCoinType(COIN_TYPE_SILVER);
				break;
			case (int)ConstantSubjectKind.SCRATCH_FREE_JACKPOT_100:
			case (int)ConstantSubjectKind.SCRATCH_FREE_JACKPOT_NEW:
				setCoinType(COIN_TYPE_COPPER);
				break;
			default:
				Debug.LogError("big win effect error");
				break;
		}

		_label_coin.PlayScrollValue(_coin, coindTime);

		setOrder(DefNguiOrder.MESSAGE);
	}

	/// <summary>
	/// Activates exactly one coin or diamond set, adding the firework only for banknote and gold.
	/// It first resets both current-effect fields so no earlier choice remains.
	/// </summary>
	private void setCoinType(int type)
	{
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;

		switch(type)
		{
			case COIN_TYPE_BANKNOTE:
				_effect_firework.SetActive(true);
				_effect_diamond.SetActive(true);
				_effect_coin_gold.SetActive(false);
				_effect_coin_silver.SetActive(false);
				_effect_coin_copper.SetActive(false);
				_effect_coin_now_1 = _effect_diamond;
				_effect_coin_now_2 = _effect_firework;
				break;
			case COIN_TYPE_GOLD:
				_effect_firework.SetActive(false);
				_effect_diamond.SetActive(false);
				_effect_coin_gold.SetActive(true);
				_effect_coin_silver.SetActive(false);
				_effect_coin_copper.SetActive(false);
				_effect_coin_now_1 = _effect_coin_gold;
				_effect_coin_now_2 = _effect_firework;
				break;
			case COIN_TYPE_SILVER:
				_effect_firework.SetActive(false);
				_effect_diamond.SetActive(false);
				_effect_coin_gold.SetActive(false);
				_effect_coin_silver.SetActive(true);
				_effect_coin_copper.SetActive(false);
				_effect_coin_now_1 = _effect_coin_silver;
				break;
			case COIN_TYPE_COPPER:
				_effect_firework.SetActive(false);
				_effect_diamond.SetActive(false);
				_effect_coin_gold.SetActive(false);
				_effect_coin_silver.SetActive(false);
				_effect_coin_copper.SetActive(true);
				_effect_coin_now_1 = _effect_coin_copper;
				break;
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals (_btn_enter)) {
				rejectAutoSpinSkip();
				cs_game_social _cs_game_social = cs_main.getInstance.getCsGs;
				
				// Same share flow as the mega-win panel: close without a Facebook login, post and
				// then close with publish permission, and otherwise request permission and leave
				// the panel open.
				if (!_cs_game_social.isFacebookLogin ()) {
					clearBigWin ();
				} else {
					if (_cs_game_social.checkPublishPermissions ()) {
						_cs_game_social.postImageToSN ();
						clearBigWin();
					} else {
						_cs_game_social.LogInWithPublishPermissions ();
					}
				}
				
			} else if (e.fromGameObj.Equals (_btn_x)) {
				rejectAutoSpinSkip();
				clearBigWin ();
			}
			
			return true;
		}
		
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
	}
	#endregion

	/// <summary>
	/// The message is cleared before the scratch main is told the reward ended.
	/// </summary>
	private void clearBigWin()
	{
		cs_main.getInstance.getCsMM.clearMessage();
		cs_scratch_main.getInstance.onRewardClear ();
	}

	/// <summary>
	/// Called when the scroll is done. It tells the scratch main (code 11) that the skip message
	/// may show, takes the screenshot for sharing, and reveals the buttons. It then turns off
	/// looping on every particle system under the current effects so they run out.
	/// </summary>
	public void hideCoin()
	{
		if(cs_scratch_main.getInstance != null)
			cs_scratch_main.getInstance.checkAutoSpinSkipMsg(11, true);

		cs_main.getInstance.getCsGs.screenPostImage ();

		_btn_enter.SetActive(true);
		_btn_x.SetActive(true);
		
		if(_effect_coin == null)
			return;
		// Nothing to wind down when the type matched no effect set.
		if(_effect_coin_now_1 == null){
			return;
		}
		
		ParticleSystem[] ps = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0 ; i < ps.Length ; i++) {
			ParticleSystem.MainModule psDiamond = ps[i].main;
			psDiamond.loop	= false;
		}

		if(_effect_coin_now_2 != null){
			ps = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0 ; i < ps.Length ; i++) {
				ParticleSystem.MainModule psDiamond = ps[i].main;
				psDiamond.loop	= false;
			}
		}
	}

	public void rejectAutoSpinSkip()
	{
		_can_autospin_skip = false;
		if(cs_scratch_main.getInstance != null)
			cs_scratch_main.getInstance.checkAutoSpinSkipMsg(11, false);
	}

	/// <summary>
	/// Closes the reward automatically only while no button has been pressed.
	/// </summary>
	public void checkAutoSpinSkip()
	{
		if(!_can_autospin_skip) return;
		clearBigWin();
	}
}
