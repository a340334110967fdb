/*
 * Plays the babylon VIP show over a slot result. initShow finds three reel overlay objects under
 * the main show layer's anchor, positions them in a row and hides them. playMainShow reveals the
 * overlay for each reel named in the result's reel-change info, fades it in over a second and then
 * starts its animation. When there is a line win, it also starts a delayed coroutine that shows
 * the score board, and it plays the show's sound. reset hides the overlays, stops any pending
 * score coroutine and closes the board.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

public class cs_vipShow_babylon : cs_vipShow_base
{
	private const int REEL_SHOW_NUMBER = 3;
	private const string REEL_ITEM_NAME = "babylon";
	
	private GameObject[] reelShow;
	private Coroutine scoreShow;
	
	public override void initShow() {
		// No symbols are replaced in this show.
		_replaceSymbol = new int[]{};
		
		reelShow = new GameObject[REEL_SHOW_NUMBER];
		for (int i = 0; i < REEL_SHOW_NUMBER; i++) {
			// Looks up babylon_1 to babylon_3 under Anchor; a missing object makes show null and
			// the next line throws.
			Transform show = _mainShowLayer.transform.Find("Anchor/" + REEL_ITEM_NAME + "_" + (i + 1));
			reelShow[i] = show.gameObject;
			// x is -312 + i * 190, giving -312, -122 and 68; z rises from 21 to 23 so each overlay
			// gets its own depth.
			reelShow[i].transform.localPosition = new Vector3(-312 + i * 190, -300, 21 + i);
			
			reelShow[i].SetActive(false);
		}

		string _messageBoxPath = "MessageBox_Root/MessageBox_Camera/MessageBox_Anchor";
		GameObject _messageBox = GameObject.Find(_messageBoxPath);
	}
	
	public override void playMainShow() {
		// Without a result or reel-change info there is nothing to show, and the layer stays
		// inactive.
		if (slot_result == null || slot_result.reelChangeInfo == null) {
			return;
		}

		_mainShowLayer.SetActive(true);
		
		int[] reelCollection = SlotsVIPReelChange.GetSingleReelCollection();
		// Entry i of the reel collection maps to reelShow[i], so the collection may have at most
		// three entries.
		for (int i = 0; i < reelCollection.Length; i++) {
			if (SlotsVIPReelChange.Contain(slot_result.reelChangeInfo.reels, reelCollection[i])) {
				GameObject show = reelShow[i];
				show.SetActive(true);
				PackedSprite ps = show.GetComponent<PackedSprite>();
				ps.StopAnim();
				// Alpha starts at 0 so the tween below can fade the overlay in.
				ps.SetColor(new Color(1, 1, 1, 0));

				Sequence s = new Sequence();
				s.AppendCallback(() =>{
					Holoville.HOTween.HOTween.To(ps, 1.0f, new TweenParms().Prop("Color", new Color (1, 1, 1, 1)));
				});
				// The 1 second interval matches the fade length, so the animation starts once the
				// overlay is fully visible.
				s.AppendInterval(1f);
				s.AppendCallback(() =>{
					ps.PlayAnim(0);
				});
				s.Play();
			}
		}
		if (slot_result.win_line_value > 0) {
			scoreShow = StartCoroutine(PlayScoreShow());
		}
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 1), false);
	}
	
	private IEnumerator PlayScoreShow() {
		// Waits 1.3 seconds, just past the 1 second fade, before showing the board.
		yield return new WaitForSeconds(1.3f);
		// The base win is the line win divided by the reel multiplier, so 300 with multiplier 3
		// gives 100.
		double _winBaseValue = (slot_result.win_line_value / slot_result.reelChangeInfo.multiplier);
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(true, _winBaseValue, slot_result.win_line_value, slot_result.reelChangeInfo.multiplier);
	}
	
	public override void playPlateShow(bool isSpecialSymbol = false) {
	}
	
	public override void playSubShow_before(bool isFastspin = false) {
	}
	
	public override void playSubShow_after(bool isFastspin = false) {
	}
	
	public override void reset() {
		for (int i = 0; i < reelShow.Length; i++) {
			reelShow[i].SetActive(false);
		}
		
		// Stops a still-pending score coroutine so the board cannot reopen after the reset.
		if (scoreShow != null) {
			StopCoroutine(scoreShow);
			scoreShow = null;
		}
		
		//====================================
		// 關閉 分數板
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(false, 0, 0, 1);
	}
	
	public override void hideTrueSymbolLayer() {
		// Each layer is deactivated only if it is currently active.
		if (_symbolLayer.activeSelf) {
			_symbolLayer.SetActive(false);
		}
		if (_plateShowLayer.activeSelf) {
			_plateShowLayer.SetActive(false);
		}
	}
}
