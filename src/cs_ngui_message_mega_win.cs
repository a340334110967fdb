/*
 * Shows the mega-win panel: a coin counter scrolls up to the won amount over 15 seconds with
 * particle effects and a sound, and then Share and Close buttons take over. V_Create builds the
 * effects from a copy of the shared ParticleCoin object or from the inner_big_win prefab, and
 * schedules the sound stop with a HOTween sequence. Through the auto-spin-skip interface, the game
 * calls hideCoin to reveal the buttons and let the particles finish, and rejectAutoSpinSkip once
 * the player acts. It calls checkAutoSpinSkip to close the panel only if no button was used. Every
 * close goes through clearMegaWin, which reports to the server or game and then clears the
 * message.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using SlotGameData;		// ServerAction

public sealed class cs_ngui_message_mega_win : cs_ngui_base, cs_ngui_message_autospinskip_interface
{

	private GameObject _btn_enter;
	private GameObject _btn_x;
	private GameObject _effect_coin;
	private GameObject _effect_firework;
	private GameObject _effect_diamond;
	private GameObject _effect_coin_gold;
	private GameObject _effect_coin_silver;
	private GameObject _effect_coin_copper;

	private cs_scroll_value _label_coin;
	private UILabel _label_ui_coin;

	private double _coin;

	/// <summary>
	/// Cleared by rejectAutoSpinSkip when the player presses a button, so a later checkAutoSpinSkip
	/// cannot close the panel a second time.
	/// </summary>
	private bool _can_autospin_skip = true;

	public cs_ngui_message_mega_win(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null)
		:base(true /*全螢幕性質*/, isBundlePrefab, panelPrefab)
	{
		_prefabName = "message/panel_message_mega_win";
		_pixelPerfect = false;
		_coin = coin;
	}

	#region implement of cs_ngui_base
	protected override void V_Create()
	{
		_btn_enter			= bindGameObject("button_enter");
		_btn_x				= bindGameObject("button_x");
		_btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		_label_coin			= _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();

		_label_ui_coin		= _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

		// In game 7 the panel is moved to the origin, or, when the mario main's FULL flag is
		// false, to 165 units left of its current x with y set to zero.
		if(cs_player_self_data.getInstance.game_id == 7)
		{
			bool FULL = cs_mario_main.getInstance.FULL;
			Vector3 pos = Vector3.zero;
			if(FULL == false)
			{
				pos = new Vector3(_panelGameObj.transform.localPosition.x-165 , 0.0f ,_panelGameObj.transform.localPosition.z);
			}
			_panelGameObj.transform.localPosition = pos;
		}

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
		// Fallback when there is no shared ParticleCoin. In both branches the effect children are
		// found by name, so the source object must contain all five named particle children.
		if(_effect_coin == null)
		{
			string prefabPath = "_prefab/ngui/message/inner_big_win";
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
			
		// The same 15 seconds drive the counter scroll and the delay before StopScrollValue ends
		// the scroll sound, so change them together.
		float coindTime = 15;
		_effect_diamond.SetActive(true);
		_effect_firework.SetActive(true);
		_effect_coin_gold.SetActive(false);
		_effect_coin_silver.SetActive(false);
		_effect_coin_copper.SetActive(false);
		_label_coin.PlayScrollValue(_coin, coindTime);
		cs_main.getInstance.getCsAudioM.playEffectSound ("slot_scroll_value", false);

		Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
		mySequence.AppendInterval(coindTime);
  		mySequence.AppendCallback(StopScrollValue);
  		mySequence.Play();

		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals (_btn_enter)) {
				rejectAutoSpinSkip();
				cs_game_social _cs_game_social = cs_main.getInstance.getCsGs;

				// Without a Facebook login the panel just closes. With publish permission the
				// screenshot is posted and then the panel closes. Otherwise a permission login is
				// started and the panel stays open for another press.
				if (!_cs_game_social.isFacebookLogin ()) {
					clearMegaWin ();
				} else {
					if (_cs_game_social.checkPublishPermissions ()) {
						_cs_game_social.postImageToSN ();
						clearMegaWin();
					} else {
						_cs_game_social.LogInWithPublishPermissions ();
					}
				}

			} else if (e.fromGameObj.Equals (_btn_x)) {
				rejectAutoSpinSkip();
				clearMegaWin ();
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

	#region private method
	private void clearMegaWin()
	{
		// For the listed game ids the server is told to move the free game to its next state. Game
		// 7 instead finishes the big win locally with the mario main, and other ids only do the
		// common steps below.
		switch(cs_player_self_data.getInstance.table_Info.game_id){
			case 8:
			case 10:
			case 13:
			case 14:
			case 17:
			case 19:
			case 3:
				cs_net_sender_slots.getInstance.sendAction (ServerAction.FREE_GAME_SLOTS, (int)FreeGameState.NEXT, 0);		// 通知server點選大贏
			break;
			case 7:
				cs_mario_main.getInstance.OnFinishBigWin (65);
				break;
		}	
		// The clear notice, the activity check and the message clear run for every game id.
		CommonSubject.Instance.SubjectNotify ((int)ConstantSubjectKind.SPIN_SKIP_BIG_WIN_CLEAR, null);

		cs_main.getInstance.getCsActivityManager.check();
		cs_main.getInstance.getCsMM.clearMessage();

	}

	/// <summary>
	/// Called when the scroll is done. It tells whichever of the four game mains exist (code 2)
	/// that the skip message may show, takes the screenshot used by Share, and reveals the buttons.
	/// It then turns off looping on the diamond and firework particles so they die out instead of
	/// stopping abruptly.
	/// </summary>
	public void hideCoin()
	{
		if(cs_slot_main.getInstance != null)
			cs_slot_main.getInstance.checkAutoSpinSkipMsg(2, true);
		if(cs_mario_main.getInstance != null)
			cs_mario_main.getInstance.checkAutoSpinSkipMsg(2, true);
		if(cs_nineSquare_main.getInstance != null)
			cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(2, true);

		if(cs_classic_main.getInstance != null)
			cs_classic_main.getInstance.checkAutoSpinSkipMsg(2, true);
		cs_main.getInstance.getCsGs.screenPostImage();

		_btn_enter.SetActive(true);
		_btn_x.SetActive(true);

		if(_effect_coin == null)
			return;
		if(_effect_firework == null || _effect_diamond == null)
			return;
		
		// The psDiamond variable is reused for each firework child's main module. Setting loop
		// through the struct copy still applies, because ParticleSystem modules write straight to
		// the system.
		ParticleSystem.MainModule psDiamond = _effect_diamond.GetComponent<ParticleSystem>().main;
		psDiamond.loop		= false;
		
		ParticleSystem[] psFirework = _effect_firework.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0 ; i < psFirework.Length ; i++) {
			psDiamond = psFirework[i].main;
			psDiamond.loop	= false;
		}
	}

	public void rejectAutoSpinSkip()
	{
		_can_autospin_skip = false;

		if(cs_slot_main.getInstance != null)
			cs_slot_main.getInstance.checkAutoSpinSkipMsg(2, false);
		if(cs_mario_main.getInstance != null)
			cs_mario_main.getInstance.checkAutoSpinSkipMsg(2, false);
		if(cs_nineSquare_main.getInstance != null)
			cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(2, false);
		if(cs_classic_main.getInstance != null)
			cs_classic_main.getInstance.checkAutoSpinSkipMsg(2, true);
	}

	/// <summary>
	/// Closes the panel automatically only if no button has been pressed yet.
	/// </summary>
	public void checkAutoSpinSkip()
	{
		if(!_can_autospin_skip) return;
		clearMegaWin();
	}

	public void AutoFireWorkStop()
	{
		_effect_firework.GetComponent<ParticleSystem>().Stop();
	}
	#endregion
	void StopScrollValue()
	{
		cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_scroll_value");
	}
}
