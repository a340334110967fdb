/*
 * Runs a four-question slot bonus round in which a flying wizard changes furniture and judges then
 * reveal scores. Create finds the scene objects once and wraps them in small helper classes, and
 * Init prepares a new reward object each round. Play starts the "ElfFly" animation.
 * UnityAnimCompleted then releases the lock, starts the wizard's bobbing and fades in the options.
 * Each touch on an option sets the current furniture's frame, fades the options out and queues the
 * next question. After the fourth answer, a coroutine reveals judges, per-judge scores and a total
 * before calling End. Reset and the reInit methods restore the scene for the next round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_BonusGameWizard : cs_BonusGameBase {
	private cs_BonusRewardWizard _bonusRewardWizard;
	private GameObject TotalScoreBoard;

	private WIZARD Wizard;
	private MAGIC Magic;
	private FURNITURE[] Furniture;
	private ALLOPTION AllOption;
	private JUDGE AllJudge;
	private int FURNITURE_NUM = 4; 
	private int OPTION_NUM = 4; 
	private int JUDGE_NUM = 4;
	private int QuestionNum;

	private GameObject BoardTextLong1;
	private GameObject BoardTextShort;
	private GameObject HelpText4;
	private GameObject HelpText5;
	private PackedSprite BoardTextLong1Script;
	private PackedSprite BoardTextShortScript;
	private PackedSprite HelpText4Script;
	private PackedSprite HelpText5Script;

	/// <summary>
	/// Controls the wizard sprite and the light on its staff, and keeps the bobbing flight going
	/// until Landing stops it.
	/// </summary>
	public class WIZARD{
		private GameObject WizardOrg;
		private PackedSprite WizardScript;
		private GameObject StaffLight;
		private PackedSprite StaffLightScript;
		private bool isLoop = true;
		private float loopTime = 0.6f;
		private float landingTime = 0.6f;

		public void Init(GameObject Go){
			WizardOrg = Go;
			WizardScript = WizardOrg.GetComponent<PackedSprite> ();
			// Any finished sprite animation returns the wizard to animation 0, so Cast (1) and
			// Landing (2) play once and then fall back to it.
			WizardScript.SetAnimCompleteDelegate (AnimFinished);

			StaffLight = WizardOrg.transform.Find ("StaffLight").gameObject;
			StaffLightScript = StaffLight.GetComponent<PackedSprite> ();
			StaffLightScript.SetFrame (0, 11);
		}
		private void AnimFinished(SpriteBase sp){
			WizardScript.PlayAnim (0);
		}
		/// <summary>
		/// Each bob rises 35 units and comes back, since two Yoyo loops make one up-and-down, and
		/// then calls itself again. After Landing clears isLoop, the next completion moves the
		/// wizard to the landing point instead, so the move only starts once the current bob ends.
		/// </summary>
		public void FlyLoop(){
			if (!isLoop){
				HOTween.To (WizardOrg.transform, landingTime, new TweenParms ().Prop ("localPosition", new Vector3 (485, -141, WizardOrg.transform.localPosition.z)));
			}else{
				HOTween.To (WizardOrg.transform, loopTime, new TweenParms ().Prop ("localPosition", WizardOrg.transform.localPosition + new Vector3 (0, 35, 0))
				            .Ease (EaseType.EaseInOutQuad).Loops (2, LoopType.Yoyo).OnComplete (FlyLoop));
			}
		}
		public void PlayAnime(int AniIndex){
			WizardScript.PlayAnim (AniIndex);
		}
		public void PlayAnime(string AniName){
			WizardOrg.GetComponent<Animation>().Play(AniName);
		}
		public void Cast(){
			StaffLightScript.PlayAnim (0);
			WizardScript.PlayAnim (1);
		}
		public void Landing(){
			isLoop = false;
			print ("!");
			WizardScript.PlayAnim (2);
		}
		public float GetLandingTime(){
			return landingTime;
		}
		/// <summary>
		/// Puts back the starting transform and frames and sets isLoop again, so FlyLoop bobs again
		/// in the next round.
		/// </summary>
		public void reInit(){
			WizardOrg.transform.localPosition = new Vector3(824.8135f, -260.3126f, 20);
			WizardOrg.transform.localEulerAngles = Vector3.zero;
			WizardOrg.transform.localScale = Vector3.one;
			WizardScript.PlayAnim (0);
			
			StaffLight.transform.localPosition = new Vector3(-135, -18.23499f, 0);
			StaffLight.transform.localEulerAngles = Vector3.zero;
			StaffLight.transform.localScale = new Vector3(0.25f, 0.25f, 1);
			StaffLightScript.StopAnim ();
			StaffLightScript.SetFrame (0, 11);
			isLoop = true;
		}
	}

	/// <summary>
	/// Shows and hides the four option buttons for the current question, and holds its own
	/// AnimeLock while they are fading.
	/// </summary>
	public class ALLOPTION{
		private GameObject OptionAllBg;
		private PackedSprite OptionAllBgScript;
		private GameObject[] OptionBg;
		private PackedSprite[] OptionBgScript;
		private GameObject[] OptionPic;
		private PackedSprite[] OptionPicScript;
		private GameObject[] HelpText;
		private PackedSprite BoardTextLong0Script;
		private PackedSprite[] HelpTextScript;
		private int ShowOptionCount;
		private bool AnimeLock = true;
		private int QuestionNum;
		private int FURNITURE_NUM;
		/// <summary>
		/// These are per-question scales for the option pictures, indexed by QuestionNum, so
		/// ShowOption must only run with QuestionNum in 0..3.
		/// </summary>
		private float[] ScaleX = new float[]{0.28f , 0.31f, 0.16f, 0.25f};
		private float[] ScaleY = new float[]{0.28f , 0.58f, 0.78f, 0.54f};
		private float startTime = 0.6f;
		private float showTime = 0.3f;
		private float unShowTime = 0.6f;

		/// <summary>
		/// Every option starts fully transparent. HelpText arrays are fixed at 4 and stay empty
		/// until setHelpText fills them, and setBoardTextLong must also run before Start or reInit.
		/// </summary>
		public void Init(GameObject Go, int OptionNum, int FurnitureNum){
			OptionAllBg = Go;
			OptionAllBgScript = OptionAllBg.GetComponent<PackedSprite> ();
			OptionAllBgScript.Color = new Color(1, 1, 1, 0);
			OptionBg = new GameObject[OptionNum];
			OptionBgScript = new PackedSprite[OptionNum];
			OptionPic = new GameObject[OptionNum];
			OptionPicScript = new PackedSprite[OptionNum];
			FURNITURE_NUM = FurnitureNum;
			for (int i = 0; i < OptionBg.Length; i++){
				GameObject OptionBtnObj = OptionAllBg.transform.Find("OptionBtn" + i).gameObject;
				OptionBg[i] = OptionBtnObj.transform.Find ("Option" + i).gameObject;
				OptionBgScript[i] = OptionBg[i].GetComponent<PackedSprite> ();
				OptionBgScript [i].Color = new Color(1, 1, 1, 0);
				OptionPic[i] = OptionBtnObj.transform.Find ("OptionPic" + i).gameObject;
				OptionPicScript[i] = OptionPic[i].GetComponent<PackedSprite> ();
				OptionPicScript [i].Color = new Color(1, 1, 1, 0);
			}

			HelpText = new GameObject[4];
			HelpTextScript = new PackedSprite[4];
		}
		public void Start(){
			HOTween.To (OptionAllBgScript, startTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)).OnComplete (ShowOption));
		}
		/// <summary>
		/// Shows one option per call and chains itself through the picture tween's OnComplete. For
		/// example, four options take 4 × 0.3 s after the background fade, and then the count
		/// resets and AnimeLock opens to touches. On the first option it also fades in the board
		/// text and the help text for QuestionNum.
		/// </summary>
		private void ShowOption(){
			if (ShowOptionCount >= OptionBg.Length){
				ShowOptionCount = 0;
				AnimeLock = false;
				return;
			}
			if (ShowOptionCount == 0){
				HOTween.To (BoardTextLong0Script, showTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
				HOTween.To (HelpTextScript[QuestionNum], showTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
			}
			OptionPicScript[ShowOptionCount].PlayAnim (0, QuestionNum);
			OptionPic [ShowOptionCount].transform.localScale = new Vector3 (ScaleX [QuestionNum], ScaleY [QuestionNum], 1);
			HOTween.To (OptionBgScript[ShowOptionCount], showTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
			HOTween.To (OptionPicScript[ShowOptionCount], showTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)).OnComplete(ShowOption));
			ShowOptionCount++;
		}
		/// <summary>
		/// The caller has already advanced QuestionNum, so QuestionNum-1 is the help text for the
		/// question just answered. The last option's fade-out calls ShowOption to start the next
		/// question, for example QuestionNum 1 shows HelpText1 with scale index 1. On the final
		/// question the background fades too, nothing is chained, and AnimeLock stays closed.
		/// </summary>
		public void UnShowOption(){
			HOTween.To (BoardTextLong0Script, unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)));
			HOTween.To (HelpTextScript[QuestionNum-1], unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)));
			if (QuestionNum == FURNITURE_NUM){
				HOTween.To (OptionAllBgScript, unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)));
			}
			AnimeLock = true;
			for (int i = 0; i < OptionBg.Length; i++){
				HOTween.To (OptionBgScript[i], unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)));
				if (i < OptionBg.Length-1 || QuestionNum == FURNITURE_NUM){
					HOTween.To (OptionPicScript[i], unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)));
				}else{
					HOTween.To (OptionPicScript[i], unShowTime, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 0)).OnComplete(ShowOption));
				}
			}			
		}
		public void SetQuestionNum(int num){
			QuestionNum = num;
		}
		public bool GetAnimeLock(){
			return AnimeLock;
		}
		public float GetUnShowTime(){
			return unShowTime;
		}
		public void reInit(){
			OptionAllBgScript.Color = new Color(1, 1, 1, 0);
			for (int i = 0; i < OptionBg.Length; i++){
				OptionBgScript[i].Color = new Color(1, 1, 1, 0);
				OptionPicScript[i].Color = new Color(1, 1, 1, 0);
			}
			
			ShowOptionCount = 0;
			AnimeLock = true;
			QuestionNum = 0;
			
			BoardTextLong0Script.Color = new Color(1, 1, 1, 0);
			for (int i = 0; i < HelpTextScript.Length; i++){
				HelpTextScript[i].Color = new Color(1, 1, 1, 0);
			}
		}
		public void setBoardTextLong(GameObject Go){
			BoardTextLong0Script = Go.GetComponent<PackedSprite>();
			BoardTextLong0Script.Color = new Color(1, 1, 1, 0);
		}
		public void setHelpText(GameObject Go, int index){
			HelpText[index] = Go;
			HelpTextScript[index] = HelpText[index].GetComponent<PackedSprite>();
			HelpTextScript[index].Color = new Color(1, 1, 1, 0);
		}
	}

	/// <summary>
	/// One furniture sprite whose frame, set through animation 0, records the option chosen for it.
	/// It starts at frame 4, and reInit restores that frame.
	/// </summary>
	public class FURNITURE{
		private GameObject FurnitureOrg;
		private PackedSprite FurnitureScript;
		public void Init(GameObject Go){
			FurnitureOrg = Go;
			FurnitureScript = FurnitureOrg.GetComponent<PackedSprite> ();
			FurnitureScript.PlayAnim (0, 4);
		}
		public void PlayAnime(int frame){
			FurnitureScript.PlayAnim (0, frame);
		}
		public Vector3 GetPos(){
			return FurnitureOrg.transform.position;
		}
		public void reInit(){
			FurnitureScript.PlayAnim (0, 4);
		}
	}

	public class MAGIC{
		private GameObject MagicOrg;
		private PackedSprite MagicScript;
		public void Init(GameObject Go){
			MagicOrg = Go;
			MagicScript = MagicOrg.GetComponent<PackedSprite> ();
		}
		/// <summary>
		/// Takes only x and y from the target and keeps the effect's own z, so its depth order
		/// stays the same.
		/// </summary>
		public void PlayAnime(Vector3 pos){
			MagicOrg.transform.position = new Vector3 (pos.x, pos.y, MagicOrg.transform.position.z);
			MagicScript.PlayAnim (0);
		}
		public void reInit(){
			MagicOrg.transform.localPosition = new Vector3(-582.936f, 668.4502f, 0);
			MagicOrg.transform.localEulerAngles = Vector3.zero;
			MagicOrg.transform.localScale = Vector3.one;
			MagicScript.StopAnim ();
		}
	}

	/// <summary>
	/// Picks distinct random judge faces and controls whether each judge, its name and its score
	/// board are visible.
	/// </summary>
	public class JUDGE{
		private GameObject[] Judge;
		private PackedSprite[] JudgeScript;
		private GameObject[] JudgeName;
		private PackedSprite[] JudgeNameScript;
		private GameObject[] ScoreBoard;
		
		private int[] RandomJudge;
		
		public void Init(GameObject Go, int JudgeNum){
			Judge = new GameObject[JudgeNum];
			JudgeScript = new PackedSprite[JudgeNum];
			JudgeName = new GameObject[JudgeNum];
			JudgeNameScript = new PackedSprite[JudgeNum];
			ScoreBoard = new GameObject[JudgeNum];
			RandomJudge = new int[JudgeNum];
			
			// Rejection sampling: when a draw matches an earlier slot, i-- makes the outer loop
			// draw that slot again. It finishes only while JudgeNum is no larger than the number
			// of distinct values the draw can give.
			for (int i = 0; i < RandomJudge.Length; i++){
				RandomJudge[i] = Mathf.FloorToInt(UnityEngine.Random.value * 8);
				for (int j = 0; j < i; j++){
					if (RandomJudge[i] == RandomJudge[j]){
						i--;
						break;
					}
				}
			}
			for (int i = 0; i < RandomJudge.Length; i++){
				Judge[i] = Go.transform.Find("Judge" + i).gameObject;
				JudgeScript[i] = Judge[i].GetComponent<PackedSprite> ();
				JudgeName[i] = Judge[i].transform.Find("Name" + i).gameObject;
				JudgeNameScript[i] = JudgeName[i].GetComponent<PackedSprite> ();
				SetJudgeRenderer(i, false);
				
				ScoreBoard[i] = Go.transform.Find("ScoreBoard" + i).gameObject;
				SetScoreBoardRenderer(i, false);
			}
			
			// tempX is the screen width, capped at 1.6 × height on wider screens. For 1920×1080
			// that gives 1728, 726/1728 ≈ 0.42, which is clamped to 1.2, and 1.2/0.45 ≈ 2.67. For
			// 400×300 it gives 726/400 ≈ 1.82 and a scale of about 4.03. Smaller screens therefore
			// get larger names, between about 2.67 and 4.89.
			float tempX = ((float)Screen.width / (float)Screen.height < 1.6f) ? Screen.width : Screen.height * 1.6f;
			float tempNameSize = Mathf.Clamp((726 / tempX), 1.2f, 2.2f);
			tempNameSize = tempNameSize / 0.45f;
			for (int i = 0; i < JudgeName.Length; i++){
				JudgeName[i].transform.localScale = new Vector3(tempNameSize, tempNameSize, 1);
			}
		}
		public Vector3 GetScoreBoardPos(int index){
			return ScoreBoard[index].transform.position;
		}
		/// <summary>
		/// Hiding only turns off the renderers. Showing first applies the randomly chosen frame to
		/// both the judge and its name.
		/// </summary>
		public void SetJudgeRenderer(int index, bool isView){
			if (isView){
				JudgeScript[index].SetFrame(0, RandomJudge[index]);
				JudgeName[index].SetActive(true);
				JudgeNameScript[index].SetFrame(0, RandomJudge[index]);	
			}
			Judge[index].GetComponent<Renderer>().enabled = isView;
			JudgeName[index].GetComponent<Renderer>().enabled = isView;
		}
		public void SetScoreBoardRenderer(int index, bool isView){
			ScoreBoard[index].GetComponent<Renderer>().enabled = isView;
		}
		public void reInit(){
			for (int i = 0; i < Judge.Length; i++){
				SetJudgeRenderer(i, false);
				SetScoreBoardRenderer(i, false);
			}
			// Draws a new set of distinct judges, so the next round can show different faces.
			RandomJudge = new int[RandomJudge.Length];
			
			for (int i = 0; i < RandomJudge.Length; i++){
				RandomJudge[i] = Mathf.FloorToInt(UnityEngine.Random.value * 8);
				for (int j = 0; j < i; j++){
					if (RandomJudge[i] == RandomJudge[j]){
						i--;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stays true until UnityAnimCompleted, which blocks touches during the entrance animation.
	/// Reset sets it again.
	/// </summary>
	private bool AnimeLock = true;

	public bool GetIsAnimeLock(){
		if (AnimeLock)
			return true;
		else
			return false;
	}

	/// <summary>
	/// AllOption.Init must come before setHelpText, because Init allocates the HelpText arrays.
	/// HelpText0–3 belong to the options, and HelpText4 and HelpText5 are handled in Init.
	/// </summary>
	public override void Create (){
		HOTween.Init (true, true, true);

		Wizard = new WIZARD ();
		Wizard.Init (_foreground.transform.Find ("Elf").gameObject);

		Magic = new MAGIC ();
		Magic.Init (_foreground.transform.Find ("Light").gameObject);

		Furniture = new FURNITURE[FURNITURE_NUM];
		for (int i = 0; i < Furniture.Length; i++) {
			Furniture [i] = new FURNITURE ();
			Furniture [i].Init (_background.transform.Find ("Furniture" + i).gameObject);
		}

		AllOption = new ALLOPTION ();
		AllOption.Init (_middle.transform.Find ("OptionBg").gameObject, OPTION_NUM, FURNITURE_NUM);

		AllJudge = new JUDGE ();
		AllJudge.Init (_foreground, JUDGE_NUM);

		TotalScoreBoard = _foreground.transform.Find ("ScoreBoard4").gameObject;
		TotalScoreBoard.GetComponent<Renderer> ().enabled = false;

		AllOption.setBoardTextLong (_foreground.transform.Find("BoardTextLong0").gameObject);
		for (int i = 0; i < 4; i++) {
			AllOption.setHelpText (_foreground.transform.Find ("HelpText" + i).gameObject, i);
		}
	}

	/// <summary>
	/// Create runs only the first time, because _isCreate is set at the end. A fresh reward object
	/// is built each round, and the end-of-game board texts are looked up again and hidden.
	/// </summary>
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum){
		if (!_isCreate) {
			Create ();
		}
		if (GameConfig.DEBUG) {
			Debug.Log ("Play : " + gamePlay); 
		}
		_bonusRewardWizard = new cs_BonusRewardWizard (gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);

		BoardTextLong1 = _foreground.transform.Find ("BoardTextLong1").gameObject;
		BoardTextShort = _foreground.transform.Find ("BoardTextShort").gameObject;
		HelpText4 = _foreground.transform.Find ("HelpText4").gameObject;
		HelpText5 = _foreground.transform.Find ("HelpText5").gameObject;
		BoardTextLong1Script = BoardTextLong1.GetComponent<PackedSprite> ();
		BoardTextShortScript = BoardTextShort.GetComponent<PackedSprite> ();
		HelpText4Script = HelpText4.GetComponent<PackedSprite> ();
		HelpText5Script = HelpText5.GetComponent<PackedSprite> ();
		BoardTextLong1Script.Color = new Color (1, 1, 1, 0);
		BoardTextShortScript.Color = new Color (1, 1, 1, 0);
		HelpText4Script.Color = new Color (1, 1, 1, 0);
		HelpText5Script.Color = new Color (1, 1, 1, 0);

		_isCreate = true;
	}

	public override void Play (){
		_isStart = true;
		Wizard.PlayAnime ("ElfFly");
		cs_main.getInstance.getCsAudioM.playEffectSound (string.Format("bonus_{0}", 1));
	}

	/// <summary>
	/// Touches are ignored while either lock is held or after every question has been answered. On
	/// "Down", the last character of the touched object's name must be a digit; for example a name
	/// ending in 2 sets the current furniture to frame 2.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param){
		if (GetIsAnimeLock() || AllOption.GetAnimeLock()) return;
		if (QuestionNum >= Furniture.Length) return;
		switch (Param._mouseMode) {
		case "Drag":
			break;
		case "Down":
			int num = int.Parse(Param._gameObject.name.Substring(Param._gameObject.name.Length - 1, 1));
			Furniture[QuestionNum].PlayAnime(num);
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format("bonus_{0}", 2));
			Magic.PlayAnime(Furniture[QuestionNum].GetPos());
			Wizard.Cast();
			// QuestionNum is advanced before UnShowOption, because ALLOPTION reads the new value
			// to choose which help text to hide and whether to chain the next question.
			QuestionNum++;
			AllOption.SetQuestionNum(QuestionNum);
			AllOption.UnShowOption();
			if (QuestionNum >= FURNITURE_NUM){
				StartCoroutine ("GameAnimationPerformances");
			}
			break;
		case "Up":
			break;
		}
	}
	/// <summary>
	/// Waits out the option fade-out, then shows the four judges 0.3 s apart. It then shows each
	/// judge's score, adding it to the player's total. Finally it lands the wizard and shows the
	/// total on ScoreBoard4, then ends after 1.5 s. That is at least 0.6 + 1.2 + 1.2 + 0.6 + 1.5 =
	/// 5.1 s.
	/// </summary>
	private IEnumerator GameAnimationPerformances(){
		yield return new WaitForSeconds(AllOption.GetUnShowTime());
		HOTween.To (BoardTextLong1Script, 0.6f, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
		HOTween.To (HelpText4Script, 0.6f, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
		for (int i = 0; i < JUDGE_NUM; i++){
			AllJudge.SetJudgeRenderer(i, true);
			yield return new WaitForSeconds(0.3f);
		}
		for (int i = 0; i < JUDGE_NUM; i++){
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format("bonus_{0}", 3));
			AllJudge.SetScoreBoardRenderer(i, true);
			GameObject tempScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
			int additionScore = _bonusRewardWizard.GetWizardScore(i);
			ShowScore(tempScore, additionScore, "PopIn");
			// Parenting the clone under _foreground lets Reset find it by its "(Clone)" name
			// suffix and destroy it.
			tempScore.transform.parent = _foreground.transform;
			// Scores of three or more digits are shifted further right (45 instead of 20) from the
			// board position.
			if (additionScore < 100){
				tempScore.transform.position = AllJudge.GetScoreBoardPos(i) + new Vector3(20, -40, -1);
			}else{
				tempScore.transform.position = AllJudge.GetScoreBoardPos(i) + new Vector3(45, -40, -1);
			}
			tempScore.transform.localScale = new Vector3(0.85f, 0.85f, 1);
			_bonusRewardWizard.AddPlayerGotScore(additionScore);
			yield return new WaitForSeconds(0.3f);
		}
		Wizard.Landing();
		yield return new WaitForSeconds(Wizard.GetLandingTime());
		HOTween.To (BoardTextShortScript, 0.6f, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
		HOTween.To (HelpText5Script, 0.6f, new TweenParms ().Prop ("Color", new Color (1, 1, 1, 1)));
		cs_main.getInstance.getCsAudioM.playEffectSound ("bonus_get_monay");
		TotalScoreBoard.GetComponent<Renderer> ().enabled = true;
		GameObject tempScore2 = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		tempScore2.transform.localScale = new Vector3(0.85f, 0.85f, 1);
		ShowScore(tempScore2, _bonusRewardWizard.GetPlayerGotScore(), "PopIn");
		tempScore2.transform.parent = _foreground.transform;
		// The same width rule applies to the total, with offsets of 40 and 20.
		if (_bonusRewardWizard.GetPlayerGotScore() >= 100){
			tempScore2.transform.position = TotalScoreBoard.transform.position + new Vector3(40, -40, -1);
		}else{
			tempScore2.transform.position = TotalScoreBoard.transform.position + new Vector3(20, -40, -1);
		}
		yield return new WaitForSeconds(1.5f);
		End ();
		yield break;
	}
	
	private void AnimFinished(SpriteBase sp){

	}
	/// <summary>
	/// Unlocks touches, starts the endless bob and starts the option fade-in chain.
	/// </summary>
	public override void UnityAnimCompleted(GameObject GObj){
		AnimeLock = false;
		Wizard.FlyLoop();
		AllOption.Start ();
	}

	/// <summary>
	/// Reports the total and line bet to the info panel, sends the collected reward, clears
	/// _isStart and starts the CheckSkipEnd coroutine by name.
	/// </summary>
	public override void End(){
		_bonusGame_info.SetEndInfo(_bonusRewardWizard.GetPlayerGotScore(), _bonusRewardWizard.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardWizard.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	/// <summary>
	/// The leave message reads the reward object before it is set to null, so that order must be
	/// kept.
	/// </summary>
	public override void Close (){
		Reset ();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardWizard.GetPlayerNowTotalReward());
		_bonusRewardWizard = null;
		cs_slot_main.getInstance.ShowSlot ();
	}
	public override void Reset (){
		_bonusGame_info.SetStartInfo();
		Wizard.reInit();
		Magic.reInit();
		for (int i = 0; i < Furniture.Length; i++) {
			Furniture[i].reInit();
		}
		AllOption.reInit();
		AllJudge.reInit();
		AnimeLock = true;
		QuestionNum = 0;
		TotalScoreBoard.GetComponent<Renderer> ().enabled = false;
		// Walks the children from last to first and destroys every instantiated score clone.
		// Destroy takes effect at the end of the frame.
		for (int i = _foreground.transform.childCount-1; i >= 0; i--) {
			GameObject delbject = _foreground.transform.GetChild(i).gameObject;
			if(delbject.name.EndsWith("(Clone)")){
				Destroy(delbject);
			}
		}
	}
	
	public override void SetAutoEndScore(){
		_bonusRewardWizard.SetPlayerAutoScore (); 
	}
}
