using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one prize announcement at a time: OnPrizeWin arms a state, Update counts frames, then
/// playPrizeCoin shows the reward message and its sound.
/// </summary>
public class cs_scratch_manager : MonoBehaviour
{ 	
	//XML聲光數據
	private double _prizeCoin;		//特獎贏分
	private int _prizeType; 		//特獎類型
	private int _state; 	//state
	private int _state_frame; //計數預備時間
	private bool _isFirstPirze; //是否是第一個特獎

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch (_state) {
		case 1: //mega win
		case 2: //big win
		case 3: //fantastic win
		case 4: //ultra win
		case 5: //fullscreen win
		case 11: //dutch win
			// The first prize of a run waits 100 frames before showing, later ones only 10, so
			// back-to-back prizes follow quickly.
			int wait_frame = _isFirstPirze ? 100 : 10;
			if (_state_frame < wait_frame) {
				_state_frame++;
				if (_state_frame >= wait_frame) {
					
					// If the top bar's scratch state is no longer 1 when the wait ends, the prize
					// is dropped and the state reset to -1 so it never fires again.
					if (cs_scratch_main.getInstance.getNguiTopBar.ScratchState != 1){
						initState();
						_state_frame = 0;
						_state = -1;
						break;
					}

					if(GameConfig.DEBUG) {
						Debug.Log("顯示 特獎");
					}
					StartCoroutine(playPrizeCoin());
				}
			}
			break;
		}
	}
	
	//顯示 特獎
	private IEnumerator playPrizeCoin() {
		
		//Play任務訊息
		float wait_time = 10;
		ArrayList args = new ArrayList();
		cs_ngui_message_scratch_reward csNMSR = null;
		if(GameConfig.DEBUG) {
			Debug.LogWarning("playPrizeCoin");
		}
		args.Add(_prizeCoin);
		args.Add(_prizeType);
		cs_main.getInstance.getCsMM.addMessage(67, args, MsgUniqueType.NORMAL);

		GMethod.askRateUs ();

		// The sound waits until the message manager is actually showing message 67, polling every
		// 0.3 s; if 67 never shows, this coroutine waits forever.
		while (cs_main.getInstance.getCsMM.GetMsgType() != 67) {
			yield return new WaitForSeconds(0.3f);
		}
		csNMSR = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_scratch_reward;
		/* Prize coin Sound */
		playPrizeSound(true, _prizeType);

		// With wait_time 10 this holds the prize on screen for 11 seconds before hiding it.
		yield return new WaitForSeconds(wait_time * 1.1f);

		if(csNMSR != null) {
			if(GameConfig.DEBUG) {
				Debug.Log("停止 big win : (hideCoin now !!)");
			}
			csNMSR.hideCoin();
		} else {
			Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
		}

		/* Prize coin Sound */
		playPrizeSound(false, _prizeType);

		yield return new WaitForSeconds(1);
	}
	
	//Stage : 初始盤面 - 清空變數
	public void initState() {
		// Stopping coroutines here also cancels any playPrizeCoin still waiting, so its hideCoin
		// and stop-sound steps are skipped.
		StopAllCoroutines();
		_prizeCoin 			= 0;
		_prizeType 			= 0;
	}
	
	//change state
	public void changeState(int state, bool isFirstPrize) {
		// Only types 1 to 5 and 11 arm the prize; any other type leaves the previous state
		// untouched.
		if (state != 1 && 
		    state != 2 && 
		    state != 3 && 
		    state != 4 && 
		    state != 5 && 
		    state != 11) {
			return;
		}
		
		_state = state;
		_state_frame = 0;
		_isFirstPirze = isFirstPrize;
	}
	
	
	//Call Back from other class
	//player in suspend game win big or other prize coin, stake value from XML
	public void OnPrizeWin(double prizeCoin, int prizeType, bool isFirstPrize) {
		if(GameConfig.DEBUG) {
			Debug.Log("OnPrizeWin");
		}
		_prizeCoin 			= prizeCoin;
		_prizeType 			= prizeType;
		
		changeState(prizeType, isFirstPrize);

		//關閉BGM音樂
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
	}
	
	//獎金贏分音效
	public void playPrizeSound(bool isPlay, int type) {
		// Several prize types share one sound clip; types outside these cases play nothing.
		switch(type) {
		case 1: //mega win
			if(isPlay) {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
			} else {
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
			}
			break;
		case 2: //big win
		case 3: //fantastic win
		case 11: //dutch win
			if(isPlay) {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
			} else {
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			}
			break;
		case 4: //ultra win
		case 5: //fullscreen win
			if(isPlay) {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
			} else {
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			}
			break;
		}
	}
}
