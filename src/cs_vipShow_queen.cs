/*
 * Shows queen figures over the reels that a VIP result changed, and then the multiplied score.
 * initShow places three hidden figures. playMainShow fades in the figure for each listed reel,
 * plays its sprite after 1 s and, when there is a line win, shows the score split by the
 * multiplier after 1.3 s. reset hides the figures, stops a pending score display and clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class cs_vipShow_queen : cs_vipShow_base {

	const int QUEEN_NUMBER = 3;
	GameObject[] reelShow;
	Coroutine scoreShow = null;

	public override void initShow(){
		_replaceSymbol = new int[0];

		reelShow = new GameObject[QUEEN_NUMBER];
		for (int i = 0; i < QUEEN_NUMBER; ++i) {
			var tmpObj = _mainShowLayer.transform.Find ("Anchor/queen_" + (i+1));
			reelShow[i] = tmpObj.gameObject;
			// x is -330, -140 and 50 for the three figures; z rises by one per figure.
			reelShow[i].transform.localPosition = new Vector3 (-330f + i * 190f,-300f,21+i);
			reelShow[i].SetActive(false);
		}

		var tmpObj2 = GameObject.Find ("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor");


	}
	
	public override void playMainShow(){
		// Without a result or its reel change info there is nothing to show, and the main layer
		// stays as it is.
		if (slot_result == null || slot_result.reelChangeInfo == null) {
			return;
		}

		_mainShowLayer.SetActive(true);
		int[] queenAry = SlotsVIPReelChange.GetSingleReelCollection();
		for (int i = 0; i < queenAry.Length; ++i) {
			// Figure i pairs with collection entry i, so the collection must have at most
			// QUEEN_NUMBER entries.
			if (SlotsVIPReelChange.Contain(slot_result.reelChangeInfo.reels,queenAry[i]) == false) {
				continue;
			}
			
			GameObject reel = reelShow[i];

			reel.SetActive (true);

			PackedSprite ps = reel.GetComponent<PackedSprite>();
			ps.StopAnim();
			ps.SetColor(new Color(1f,1f,1f,0f));

			// Fades from alpha 0 to 1 over 1 s, then starts animation 0 once the fade is done.
			Sequence s = new Sequence();
			s.AppendCallback(()=>{
				HOTween.To(ps,1f,new TweenParms().Prop("Color",new Color(1f,1f,1f,1f)));
			});
			s.AppendInterval(1f);
			s.AppendCallback(()=>{
				ps.PlayAnim(0);
			});
			s.Play();

		}
		
		if (slot_result.win_line_value > 0) {
			scoreShow = StartCoroutine (PlayScoreShow ());
		}

		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("vipAnim_{0}", 1), false);

	}

	IEnumerator PlayScoreShow(){
		yield return new WaitForSeconds (1.3f);
		// Example: a win of 300 with multiplier 3 shows a base of 100 beside the 300 total.
		double _winBaseValue =  slot_result.win_line_value / slot_result.reelChangeInfo.multiplier;
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(true, _winBaseValue, slot_result.win_line_value, slot_result.reelChangeInfo.multiplier);
	}
	
	public override void playPlateShow(bool isSpecialSymbol = false){
	
	}
	
	public override void playSubShow_before(bool isFastspin = false){
	
	}
	
	public override void playSubShow_after(bool isFastspin = false){
	}
	
	public override void reset(){	
		for (int i = 0; i < reelShow.Length; ++i) {
			reelShow[i].SetActive(false);
		}
		// Stops a score display that is still waiting out its 1.3 s delay.
		if (scoreShow != null) {
			StopCoroutine(scoreShow);
			scoreShow = null;
		}
		// Hides the score display and resets its multiplier to 1.
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(false, 0.0, 0.0, 1);
	}

	public override void hideTrueSymbolLayer ()
	{
		if(_symbolLayer.activeSelf){
			_symbolLayer.SetActive(false);
		}
		if (_plateShowLayer.activeSelf) {
			_plateShowLayer.SetActive(false);
		}
	}
}
