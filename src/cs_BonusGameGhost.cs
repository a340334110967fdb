/*
 * Runs a ten-bed bonus round where each tap reveals either gold or a ghost, and three ghosts end
 * it. Create builds the BED and LIFE wrappers from scene children once. Init builds a new
 * cs_BonusRewardGhost and the running-total board, and Play enables touches. TouchAction reads one
 * reward entry per new tap, in tap order, through the shared nowIndex. When the third ghost
 * appears, GameAnimationPerformances reveals the remaining beds and calls End. Close runs Reset,
 * which clears isOpen, nowIndex, bed positions, lives and cloned score objects for the next round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// 幽靈遊戲
/// </summary>

public class cs_BonusGameGhost : cs_BonusGameBase {

	/// <summary>
	/// Recreated on every Init and nulled in Close. It supplies the gold or ghost outcome and the
	/// score for each nowIndex entry.
	/// </summary>
	private cs_BonusRewardGhost _bonusRewardGhost;

	//床
	private BED[] Bed;
	/// <summary>
	/// BED_NUM must match the BedBtn0..BedBtn9 children and the length of BED_POS_Y, because reInit
	/// indexes BED_POS_Y by bed number.
	/// </summary>
	private int BED_NUM = 10;

	//命
	private LIFE Life;

	//判斷是否已點過
	private bool[] isOpen;

	//計算遊戲時，取的數值
	private int nowIndex;

	//遊戲結束時獲得的總得分
	private GameObject BoardScore;
	/// <summary>
	/// 初始化
	/// </summary>
	public cs_BonusGameGhost (): base () {
	}

	/// <summary>
	/// 第一次建立時執行的動作
	/// </summary>
	public override void Create () {
		_isStart = false;
		// HOTween must be initialised before LIFE.SubLife starts its colour tweens.
		HOTween.Init(true, true, true);

		Bed = new BED[BED_NUM];
		for(int i =0; i<Bed.Length; i++) {
			Bed[i] = new BED();
			Bed[i].Init(_middle.transform.Find("BedBtn"+i).gameObject, i);
		}

		Life = new LIFE();
		Life.Init(_foreground.transform.Find("LifeBoard").gameObject);

		isOpen = new bool[BED_NUM];
		for(int i =0; i<isOpen.Length; i++) {
			isOpen[i] =false;
		}
		// nowIndex counts consumed reward entries, so results follow tap order rather than bed
		// position.
		nowIndex = 0;

		// This flag lets Init skip Create on later rounds.
		_isCreate = true;
	}

	/// <summary>
	/// 遊戲初始化
	/// </summary>
	/// <param name="gameLevel">遊戲等級. 1-4平倍,5-8.5紅利遊戲,9-16超級累加</param>
	/// <param name="gamePlay">遊戲種類. 1.day,2.fairy,3.ghost</param>
	/// <param name="rewardParams">後台圖表解析. 
	/// gamePlay决定. 1.day,共15筆幸運數字各自的倍數 
	/// 2.fairy,暫時沒門 /
	/// 3.ghost,共10筆2個params後台表 
	/// 第1筆,黃金數+倍數, 
	/// 第2筆,幽靈數+倍數</param>
	/// <param name="maxContainerNum">bet倍數.</param>
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		if(!this._isCreate) {
			Create();
		}

		if(GameConfig.DEBUG) {
			Debug.Log("Play : " + gamePlay);
		}

		//計算獎勵分數相關動作初始化
		this._bonusRewardGhost = new cs_BonusRewardGhost(gameLevel, gamePlay, rewardParams, maxContainerNum);

		//基底初始化
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);


		// BoardScore is a clone of the _score template and shows the running total. Its name ends
		// in "(Clone)", so Reset destroys it.
		BoardScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		ShowScore(BoardScore, this._bonusRewardGhost.GetPlayerGotScore());
		BoardScore.transform.parent = this._foreground.transform;
		BoardScore.transform.position = this._score.transform.position;
		HideScore(_score, 10);
	}

	/// <summary>
	/// 開始遊戲
	/// </summary>
	public override void Play () {
		_isStart = true;
	}

	/// <summary>
	/// 處理当点击后的动作
	/// </summary>
	/// <param name="Param">Param.</param>
	public override void TouchAction (cs_TouchBoxParam Param) {
		// Touches are ignored before Play and after End.
		if(!_isStart) {
			return;
		}

		switch(Param._mouseMode) {
		case "Drag":
			break;
		case "Down":
			// The bed index is the last character of the touched name, so "BedBtn7" gives 7. This
			// only works for single digits, which fits the ten beds.
			int tmp = int.Parse(Param._gameObject.name.Substring(Param._gameObject.name.Length-1 , 1));
			// After the third ghost nowLife is 0, so taps made while the end sequence runs do
			// nothing.
			if(this.Life.GetNowLife() <= 0) {
				return;
			}

			//如果已点过，不在判斷
			if(isOpen[tmp]) {
				return;
			}
			// The bed is marked open before its outcome is read, so tapping the same bed again
			// spends no reward entry.
			isOpen[tmp] = true;

			//播放音效
			if(this._bonusRewardGhost.GetIsGold(nowIndex)) {
				cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
				Bed[tmp].PlayAnime(2);
			} else {
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
				Bed[tmp].PlayAnime(1);

				//如果幽靈等於0代表遊戲結束
				if(this.Life.SubLife() == 0) {
					StartCoroutine("GameAnimationPerformances");
				}
			}

			//分數計算
			int Score = this._bonusRewardGhost.GetGhostScore(nowIndex, false);
			this._bonusRewardGhost.AddPlayerGotScore(Score);
			nowIndex+=1;
			if(Score > 0) {
				GameObject TempScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
				ShowScore(TempScore, Score, "PopIn");
				TempScore.transform.parent = this._foreground.transform;
				TempScore.transform.position = this.Bed[tmp].GetBedPos() - new Vector3(0, 35f, 21);

				ShowScore(BoardScore, this._bonusRewardGhost.GetPlayerGotScore());
				BoardScore.transform.position = this._score.transform.position;
			}
			break;
		case "Up":
			break;
		}
	}

	/// <summary>
	/// 處理結束時的遊戲動畫
	/// </summary>
	IEnumerator GameAnimationPerformances () {
		//揭開床墊的動畫
		if(_bonusRewardGhost.GetIsHidden()) {
			yield return new WaitForSeconds(1);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
			yield return new WaitForSeconds(0.3f);
			for(int i=0;i<Bed.Length; i++) {
				if(isOpen[i]) {
					// BED.PlayAnime accepts anime 0 only on beds whose last anime was 1. Here that
					// means only the three ghost beds are lifted.
					Bed[i].PlayAnime(0);
				}
			}
		}
		yield return new WaitForSeconds(1);
		if(_bonusRewardGhost.GetIsHidden()) {
			// The index steps back three so the loop below re-reads the three ghost entries. For
			// example, five taps (two gold, three ghosts) leave nowIndex at 5. It drops to 2, the
			// three ghost beds read 2, 3 and 4, and it returns to 5. When nothing is hidden, no
			// bed has anime 0, so the loop consumes nothing.
			nowIndex-=3;
		}

		for(int i=0;i<Bed.Length; i++) {
			if(Bed[i].GetPlayedAnime() == 0) {

				GameObject Score = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
				int _tmp = this._bonusRewardGhost.GetGhostScore(nowIndex, true);
				// A zero score is shown as 5, and when hidden that 5 is also added to the total.
				if(_tmp==0) {
					_tmp=5;
				}
				nowIndex+=1;

				ShowScore(Score, _tmp, "PopIn");
				Score.transform.parent = this._foreground.transform;
				// The extra 232 offsets the popup for the bed's 232 lift in PlayAnime(0).
				Score.transform.position = this.Bed[i].GetBedPos() - new Vector3(0, 35f, 21) - new Vector3(0, 232, 0);

				if(_bonusRewardGhost.GetIsHidden()) {
					this._bonusRewardGhost.AddPlayerGotScore(_tmp);
				}
			}
		}
		// The board only changes when hidden scores were added.
		if(_bonusRewardGhost.GetIsHidden()) {
			ShowScore(BoardScore, this._bonusRewardGhost.GetPlayerGotScore());
			BoardScore.transform.position = this._score.transform.position;
		}
		yield return new WaitForSeconds(1);


		//翻開沒點到且沒發生點到就死掉的动画
		for(int i=0; i<Bed.Length; i++) {
			// Unopened beds are shown as gold and read the entries that follow. Continuing the
			// example above, five unopened beds read entries 5 to 9. Their scores count only when
			// hidden; otherwise they are shown with score colour 2.
			if(!isOpen[i]) {
				Bed[i].PlayAnime(2);

				GameObject Score = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
				int _tmp = this._bonusRewardGhost.GetGhostScore(nowIndex, false);
				if(_tmp==0) {
					_tmp=5;
				}
				nowIndex+=1;

				ShowScore(Score, _tmp, "PopIn");
				Score.transform.parent = this._foreground.transform;
				Score.transform.position = this.Bed[i].GetBedPos() - new Vector3(0, 35f, 21);
				if(_bonusRewardGhost.GetIsHidden()) {
					this._bonusRewardGhost.AddPlayerGotScore(_tmp);
				} else {
					SetScoreColor(Score, 2);
				}
			}
		}
		if(_bonusRewardGhost.GetIsHidden()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

			ShowScore(BoardScore, this._bonusRewardGhost.GetPlayerGotScore());
			BoardScore.transform.position = this._score.transform.position;
		}

		yield return new WaitForSeconds(1);

		//播放獲得總分數的動畫
		End();

		yield break;
	}

	/// <summary>
	/// 這個遊戲沒有運作 - Sprite
	/// </summary>
	/// <param name="sp">Sp.</param>
	void AnimFinished(SpriteBase sp) {
	}

	/// <summary>
	/// 這個遊戲沒有運作 - unity
	/// </summary>
	/// <param name="GObj">GO bj.</param>
	public override void UnityAnimCompleted (GameObject GObj) {
	}

	/// <summary>
	/// 遊戲結束
	/// </summary>
	public override void End () {
		//結束訊息
		_bonusGame_info.SetEndInfo(_bonusRewardGhost.GetPlayerGotScore(), this._bonusRewardGhost.GetLineBet());
		// End shows the final info, sends the total reward, blocks further touches, then starts
		// CheckSkipEnd.
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardGhost.GetPlayerNowTotalReward());
		this._isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// 關閉遊戲
	/// </summary>
	public override void Close () {
		// Reset does not use the reward calculator. The calculator is still needed by the send
		// below, so it is nulled only after that.
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardGhost.GetPlayerNowTotalReward());
		this._bonusRewardGhost = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	/// <summary>
	/// 遊戲初始化
	/// </summary>
	public override void Reset () {
		_bonusGame_info.SetStartInfo();

		//初始化床墊
		for(int i=0; i<Bed.Length; i++) {
			// reInit restores each bed's local y from BED_POS_Y, which undoes the 232 and 3.6
			// lifts.
			Bed[i].reInit(i);
		}

		Life.reInit();

		for(int i=0; i<isOpen.Length; i++) {
			isOpen[i] =false;
		}
		nowIndex = 0;
		print("nowIndex nowIndex nowIndex   " + nowIndex + "   nowIndex nowIndex nowIndex");

		//刪除生成-分數
		for(int i= this._foreground.transform.childCount-1 ; i>=0; i--) {
			GameObject Go = this._foreground.transform.GetChild(i).gameObject;
			if(Go.name.EndsWith("(Clone)")) {
				Destroy(Go);
			}
		}
	}

	/// <summary>
	/// 用於遊戲參與次數太多時，會自動獲得遊戲獎勵時用的計算
	/// </summary>
	public override void SetAutoEndScore () {
		// This delegates to the reward calculator, so it requires Init to have run in this round.
		this._bonusRewardGhost.SetPlayerAutoScore();
	}

	/// <summary>
	/// 床
	/// </summary>
	public class BED {
		/// <summary>
		/// Starting local y for each bed, indexed by bed number.
		/// </summary>
		private static float[] BED_POS_Y = new float[]{148.2714f, 61.77132f, 2.557632f, -218.5962f, -144.0699f, 194.8217f, -34.37733f, 244.6311f, -54.66f, 268.267f};

		private GameObject BedOrg;

		private PackedSprite BedScript;

		//播放的動畫
		private int playedAnime;

		public BED () {
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="Go">Go.</param>
		/// <param name="index">Index.</param>
		public void Init (GameObject Go, int index) {
			this.BedOrg = Go;
			this.BedScript = this.BedOrg.transform.Find("Bed"+index).GetComponent<PackedSprite>();
			this.playedAnime = -1;
		}

		/// <summary>
		/// 播放動畫
		/// </summary>
		/// <param name="index">Index.</param>
		public void PlayAnime (int index) {
			//如果贏了，不能播開，如果輸了，就翻開
			if(index==0 && playedAnime!=1) {
				// Anime 0 only plays on a bed whose last anime was 1 (a ghost). Gold beds stay as
				// they are.
				return;
			}

			if(index==0) {
				// Moving the bed up 232 exposes what lies under it. Popups compensate for this
				// offset.
				this.BedOrg.transform.position += new Vector3(0, 232, 0);
			}

			if(index==1) {
				this.BedOrg.transform.position += new Vector3(0, 3.6f, 0);
			}

			BedScript.PlayAnim(index);
			// The coroutine reads this value to find the lifted ghost beds.
			playedAnime = index;
		}

		/// <summary>
		/// 取得位置
		/// </summary>
		public Vector3 GetBedPos () {
			return this.BedOrg.transform.position;
		}

		/// <summary>
		/// 取得上次播出的动画
		/// </summary>
		public int GetPlayedAnime () {
			return this.playedAnime;
		}

		public void reInit (int index) {
			this.BedOrg.transform.localPosition = new Vector3(this.BedOrg.transform.localPosition.x, BED_POS_Y[index], this.BedOrg.transform.localPosition.z);
			BedScript.StopAnim();
			playedAnime = -1;
		}
	}

	/// <summary>
	/// 命
	/// </summary>
	public class LIFE {
		private GameObject LifeOrg;

		private GameObject[] LifeIcon;
		private PackedSprite[] LifeScript;
		private int LIFE_NUM = 3;

		private int nowLife;

		private float subLifeTime = 1f;

		public LIFE () {
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="Go">Go.</param>
		public void Init (GameObject Go) {
			this.LifeOrg = Go;
			this.LifeIcon = new GameObject[LIFE_NUM];
			this.LifeScript = new PackedSprite[LIFE_NUM];

			for(int i=0; i<LifeIcon.Length; i++) {
				this.LifeIcon[i] = LifeOrg.transform.Find("Life"+i).gameObject;
				this.LifeScript[i] = LifeIcon[i].GetComponent<PackedSprite>();
			}

			this.nowLife = LIFE_NUM;
		}

		/// <summary>
		/// 減少命
		/// </summary>
		public int SubLife () {
			// nowLife is decremented before the check. Going below zero returns -1 without a
			// tween, and callers only test for 0.
			this.nowLife--;
			if(this.nowLife < 0) {
				return -1;
			}

			// This tweens icon nowLife from black to white. The first ghost (nowLife 2) tints
			// Life2, and the third tints Life0.
			HOTween.To(this.LifeScript[nowLife], subLifeTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 1)));
			
			return this.nowLife;
		}

		/// <summary>
		/// 取得現在的命值
		/// </summary>
		public int GetNowLife () {
			return this.nowLife;
		}

		public void reInit () {
			// Restores the LifeBoard's local transform to fixed values on each reset.
			this.LifeOrg.transform.localPosition = new Vector3(-460.2527f, -319f, -2f);
			this.LifeOrg.transform.localEulerAngles = Vector3.zero;
			this.LifeOrg.transform.localScale = Vector3.one;

			for(int i=0; i<LifeIcon.Length; i++) {
				// Icons are set black, so each later SubLife tween is visible.
				this.LifeScript[i].Color = new Color(0, 0, 0, 1);
			}

			this.nowLife = LIFE_NUM;
		}
	}
}
