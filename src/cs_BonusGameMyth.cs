/*
 * Runs a bonus round in which up to three dice throws move a kid along a ladder of sixteen clouds,
 * adding each cloud's score to a running total shown on a board. The outer class drives the round:
 * Init builds the clouds, score labels and thunder marker from a cs_BonusRewardMyth instance,
 * TouchAction accepts a dice or choice press, and the GameAnimationPerformances coroutine updates
 * the score in time with the kid's jumps before calling End. Nested KID, CLOUD, DICE, HINT and
 * ANGEL classes each wrap scene objects and chain their own HOTween animations through completion
 * callbacks. Stopping on the thunder cloud switches input to a two-button choice, and the reward
 * object decides whether the kid rises to heaven at cloud 14 or falls while the earned scores are
 * counted back down. Lock flags on the main class, the kid and the dice (one static flag) stop a
 * new press from starting while animations run, and Reset restores every object for the next
 * round.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameMyth : cs_BonusGameBase {
    //const
	private int CLOUD_NUM = 16;
	/// <summary>
	/// Sixteen clouds form the ladder: Init gives clouds 0 to 14 a score label or the thunder
	/// marker and leaves cloud 15 bare, and the kid falls once it stands on cloud 15. DICE_NUM caps
	/// the throws per round, which DiceIndex counts.
	/// </summary>
	private int DICE_NUM = 3;
    
    /// <summary>
    /// Local board positions: the POS0 values are the high row (y 477) and POS1 the low row (y
    /// 320). Init, a dice press, BtnIn and the choice outcome move the boards between these rows,
    /// and LONG_BOARD_POS2 is where BtnIn slides the long board for the choice.
    /// </summary>
    private float SHORT_BOARD_POS0_X = -461;
    private float SHORT_BOARD_POS0_Y = 477;
    private float SHORT_BOARD_POS1_X = -461;
    private float SHORT_BOARD_POS1_Y = 320;
    private float LONG_BOARD_POS0_X = -396;
    private float LONG_BOARD_POS0_Y = 477;
    private float LONG_BOARD_POS1_X = -396;
    private float LONG_BOARD_POS1_Y = 320;
    private float LONG_BOARD_POS2_X = -5;
    private float LONG_BOARD_POS2_Y = 276;
    
    /// <summary>
    /// Durations in seconds that the coroutine waits on: BtnInTime and BtnOutTime match the tweens
    /// in BtnIn and BtnOut, WaitHeavenTime is the pause before the heaven sequence, and
    /// SubScoreTime is the gap between clouds when scores are taken back on a loss.
    /// </summary>
    private float BtnInTime = 1.0f;
    private float BtnOutTime = 1.0f;
    private float WaitHeavenTime = 0.5f;
    private float SubScoreTime = 0.1f;
    
    //object
    private cs_BonusRewardMyth _bonusRewardMyth;
    
    private GameObject ShortBoard;
    private GameObject LongBoard;
    private GameObject BoardScore;
    
    /// <summary>
    /// Sprites of the left, middle and right parts of the long board; BtnIn fades all three
    /// together and Reset returns them to full alpha.
    /// </summary>
    private PackedSprite[] LongBoardScript;
    
    private KID Kid;
    private CLOUD[] Cloud;
    private DICE[] Dice;
    private HINT Hint;
    private ANGEL Angel;
    
    /// <summary>
    /// Dice number from the reward object minus one; DICE.StopDice shows it as the dice frame, and
    /// the coroutine makes randomJump + 1 jumps.
    /// </summary>
    private int randomJump;
    /// <summary>
    /// DiceIndex counts the throws made (0 to DICE_NUM) and picks which Dice entry springs next.
    /// ThunderIndex is one-based: the thunder cloud is the one where ScoreIndex + 1 equals it.
    /// ScoreIndex is the cloud the kid stands on, -1 before the first jump, kept in step with KID's
    /// own nowCloudIndex.
    /// </summary>
    private int DiceIndex;
    private int ThunderIndex;
    private int ScoreIndex;
    
    /// <summary>
    /// One shared thunder object; Init parents it under a cloud and Reset returns it to _middle.
    /// </summary>
    private GameObject Thunder;
    private PackedSprite ThunderScript;
    
    /// <summary>
    /// Choose0 and Choose1 are the two choice buttons. After a press, PlayerChoose is the pressed
    /// one and PlayerChooseChild is the result text laid over it, while the two NotPlayerChoose
    /// scripts are the sprites that BtnOut fades out.
    /// </summary>
    private GameObject Choose0;
    private GameObject Choose1;
    private GameObject PlayerChoose;
    private GameObject PlayerChooseChild;
    private PackedSprite NotPlayerChooseScript;
    private PackedSprite NotPlayerChooseChildScript;
    
    /// <summary>
    /// AnimeLock blocks presses while the coroutine runs. canCallEnd marks the round as finished,
    /// so the coroutine ends by calling End and does not release the lock.
    /// </summary>
    private bool AnimeLock;
    private bool canCallEnd;
    
    /// <summary>
    /// Input mode, either "Dice" or "Choose"; it decides both which button TouchAction accepts and
    /// which branch of GameAnimationPerformances runs.
    /// </summary>
    private string BtnType;

    private GameObject Help0Text;
    private GameObject Help1Text;
    private GameObject BoardText;
    
    private GameObject Result0Text;
    private GameObject Result1Text;
    private GameObject Choose0Text;
    private GameObject Choose1Text;

    #region override
	//覆寫繼承
	public override void Create() {
		// Builds the objects that persist across rounds: the boards, the board score clone, three
		// dice, the hint and the angel. Init calls it when _isCreate is still false, and the
		// per-round setup of the kid, clouds and thunder placement happens in Init instead.
		_isStart = false;
        
        HOTween.Init(true,true,true);
        
        ShortBoard = _foreground.transform.Find("ShortBoard").gameObject;
        LongBoard = _foreground.transform.Find("LongBoard").gameObject;
        
        LongBoardScript = new PackedSprite[3];
        LongBoardScript[0] = LongBoard.transform.Find("BoardL").gameObject.GetComponent<PackedSprite>();
        LongBoardScript[1] = LongBoard.transform.Find("BoardM").gameObject.GetComponent<PackedSprite>();
        LongBoardScript[2] = LongBoard.transform.Find("BoardR").gameObject.GetComponent<PackedSprite>();
        
        // BoardScore is a clone of the _score template, parented to the foreground, and shows the
        // running total. _score itself is hidden and serves only as the template and as the
        // position that BoardScore is moved back to after each ShowScore.
        BoardScore = (GameObject)Instantiate(_score,_score.transform.position,_score.transform.rotation);
        HideScore(BoardScore,10);
        BoardScore.transform.parent = _foreground.transform;
        BoardScore.transform.position = _score.transform.position;
        
        HideScore(_score,10);
        
        Dice = new DICE[DICE_NUM];
        for(int i=0; i<Dice.Length; i++) {
            Dice[i] = new DICE();
            Dice[i].Init(_foreground.transform.Find("DiceH"+i).gameObject,i);
        }
        
        Hint = new HINT();
        Hint.Init(_foreground.transform.Find("HintAnchor").gameObject);
        
        Angel = new ANGEL();
        Angel.Init(_middle.transform.Find("Angel").gameObject);
        
        DiceIndex = 0;
        
        AnimeLock = false;
        canCallEnd = false;
        
        _isCreate = true;
	}
    
    /// <summary>
    /// Starts a round on its own with fixed parameters, but only when Create has not run by the
    /// first frame; otherwise the host sets the round up.
    /// </summary>
    void Start() {
    	if(!_isCreate) {
    		int[] rewardParams = {100,1,0,0};
    		Init(1,1,rewardParams,20);
    	}
    }
    
    /// <summary>
    /// Sets up one round. The reward object must exist before ThunderIndex and the cloud scores are
    /// read from it, and Kid.SetCloud must come after the cloud loop that fills the position
    /// arrays. New KID and CLOUD instances are made on every call.
    /// </summary>
    public override void Init(int gameLevel,int gamePlay,int[] rewardParams,int maxContainerNum) {
		if(!_isCreate) {
			Create();
		}
        
        if(GameConfig.DEBUG) print("Play : " + gamePlay);
        
        ShortBoard = _foreground.transform.Find("ShortBoard").gameObject;
        ShortBoard.transform.localPosition = new Vector3(SHORT_BOARD_POS0_X,SHORT_BOARD_POS0_Y,ShortBoard.transform.localPosition.z);
    
        LongBoard = _foreground.transform.Find("LongBoard").gameObject;
        LongBoard.transform.localPosition = new Vector3(LONG_BOARD_POS1_X,LONG_BOARD_POS1_Y,LongBoard.transform.localPosition.z);
        
        _bonusRewardMyth = new cs_BonusRewardMyth(gameLevel,gamePlay,rewardParams,maxContainerNum);
        base.Init(gameLevel,gamePlay,rewardParams,maxContainerNum);
        
        ThunderIndex = _bonusRewardMyth.GetFateLadderIndex();
        ScoreIndex = -1;
        
        Thunder = _middle.transform.Find("Thunder").gameObject;
        ThunderScript = Thunder.GetComponent<PackedSprite>();
        
        Choose0 = _foreground.transform.Find("Choose0").gameObject;
        Choose0.GetComponent<Renderer>().enabled = false;
        Choose1 = _foreground.transform.Find("Choose1").gameObject;
        Choose1.GetComponent<Renderer>().enabled = false;
        
        Help0Text = _foreground.transform.Find("Help0Text").gameObject;
        Help0Text.GetComponent<Renderer>().enabled = true;
        Help1Text = _foreground.transform.Find("Help1Text").gameObject;
        Help1Text.GetComponent<Renderer>().enabled = false;
        BoardText = _foreground.transform.Find("BoardText").gameObject;
        BoardText.GetComponent<Renderer>().enabled = false;
        Result0Text = _foreground.transform.Find("Result0Text").gameObject;
        Result0Text.GetComponent<Renderer>().enabled = false;
        Result1Text = _foreground.transform.Find("Result1Text").gameObject;
        Result1Text.GetComponent<Renderer>().enabled = false;
        Choose0Text = Choose0.transform.Find("Choose0Text").gameObject;
        Choose0Text.GetComponent<Renderer>().enabled = false;
        Choose1Text = Choose1.transform.Find("Choose1Text").gameObject;
        Choose1Text.GetComponent<Renderer>().enabled = false;
        
        Kid = new KID();
        Kid.Init(_middle.transform.Find("KidH").gameObject,_middle.transform.Find("JumpEffect").gameObject);
        
        // Each cloud's world position and sprite go into arrays that the kid indexes by cloud
        // number, so entry i must be the scene object named "Cloud" + i.
        Cloud = new CLOUD[CLOUD_NUM];
        GameObject[] tempCloudGameObj = new GameObject[CLOUD_NUM];
        Vector3[] tempCloudPos = new Vector3[CLOUD_NUM];
        PackedSprite[] tempCloudScript = new PackedSprite[CLOUD_NUM];
        for(int i=0; i<Cloud.Length; i++) {
            Cloud[i] = new CLOUD();
            tempCloudGameObj[i] = _background.transform.Find("Cloud"+i).gameObject;
            Cloud[i].Init(tempCloudGameObj[i]);
            tempCloudPos[i] = Cloud[i].GetCloudPos();
            tempCloudScript[i] = Cloud[i].GetScript();
        }
        Kid.SetCloud(tempCloudGameObj,tempCloudPos,tempCloudScript);
        // Each of clouds 0 to 14 gets a cloned score label when its score is positive, shifted for
        // wider numbers by CLOUD.SetScore, and the Thunder object otherwise. Because Thunder is a
        // single object, every cloud whose score is not positive reparents the same instance, so
        // it ends up on the last such cloud. Cloud 15 gets neither.
        for(int i=0; i<Cloud.Length-1; i++) {
        	if(_bonusRewardMyth.GetScoreByIndex(i) > 0) {
                GameObject tempScore = (GameObject)Instantiate(_score,_score.transform.position,_score.transform.rotation);
                ShowScore(tempScore,Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(i)));
                tempScore.transform.parent = Cloud[i].GetTransform();
                tempScore.transform.localPosition = new Vector3(0,0,-1);
                Cloud[i].SetScore(tempScore,Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(i)));
                SetScoreColorByStr(Cloud[i].GetScoreObj(),"Purple");
            }else{
            	Thunder.transform.parent = Cloud[i].GetTransform();
                Thunder.transform.localPosition = new Vector3(0,0,-1);
                Cloud[i].SetThunder(Thunder,Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(i)));
                SetScoreColorByStr(Cloud[i].GetScoreObj(),"Purple");
            }
        }
        
        // Each round begins in dice mode.
        BtnType = "Dice";
    }
	
	/// <summary>
	/// Enables TouchAction; every touch is ignored until Play runs.
	/// </summary>
	public override void Play() {
		_isStart = true;
	}
    
    #region Btn
    /// <summary>
    /// Switches the screen to the choice: it shows the hint above the buttons, the two buttons and
    /// their labels, plays the angel's first animation on the left, and lifts the short board. The
    /// long board fades in while sliding 25 units down onto LONG_BOARD_POS2 over BtnInTime, which
    /// is also how long the coroutine waits after calling this. The board score is hidden during
    /// the choice.
    /// </summary>
    private void BtnIn() {
        Hint.SetPos(new Vector3(0,366,-3));
        Hint.SetRenderer(true);
        
        Choose0.GetComponent<Renderer>().enabled = true;
        Choose1.GetComponent<Renderer>().enabled = true;
        Choose0Text.GetComponent<Renderer>().enabled = true;
        Choose1Text.GetComponent<Renderer>().enabled = true;
        
        Angel.SetAngelLocalPos(new Vector3(-460.6292f,330.732f,-1));
        Angel.PlayAnime(0);
        
        ShortBoard.transform.localPosition = new Vector3(SHORT_BOARD_POS0_X,SHORT_BOARD_POS0_Y,ShortBoard.transform.localPosition.z);
        
        BoardText.GetComponent<Renderer>().enabled = false;
        
        for(int i=0; i<LongBoardScript.Length; i++) {
            LongBoardScript[i].Color = new Color(1,1,1,0);
            HOTween.To(LongBoardScript[i],BtnInTime,
                    new TweenParms()
                        .Prop("Color", new Color(1,1,1,1))
                    );
        }
        LongBoard.transform.localPosition = new Vector3(LONG_BOARD_POS2_X,LONG_BOARD_POS2_Y+25,LongBoard.transform.localPosition.z);
        HOTween.To(LongBoard.transform,BtnInTime,
                    new TweenParms()
                        .Prop("localPosition",new Vector3(LONG_BOARD_POS2_X,LONG_BOARD_POS2_Y,LongBoard.transform.localPosition.z))
                    );
        
        Help1Text.GetComponent<Renderer>().enabled = true;
        
        HideScore(BoardScore,10);
    }
    
    /// <summary>
    /// Plays the choice result over BtnOutTime: the pressed button grows to 1.5 times and moves to
    /// x 0, its result text follows at 1.05 times, and the other button and its text fade to zero
    /// alpha. TouchAction must set PlayerChoose, PlayerChooseChild and both NotPlayerChoose scripts
    /// before this runs.
    /// </summary>
    private void BtnOut() {
        Help1Text.GetComponent<Renderer>().enabled = false;
    
        HOTween.To(PlayerChoose.transform,BtnOutTime,
                            new TweenParms()
                                .Prop("localScale",new Vector3(1.5f,1.5f,1))
                        );
        HOTween.To(PlayerChoose.transform,BtnOutTime,
                            new TweenParms()
                                .Prop("localPosition",new Vector3(0,276.6467f,PlayerChoose.transform.localPosition.z))
                        );
        HOTween.To(PlayerChooseChild.transform,BtnOutTime,
                            new TweenParms()
                                .Prop("localScale",new Vector3(1.05f,1.05f,1))
                        );
        HOTween.To(PlayerChooseChild.transform,BtnOutTime,
                            new TweenParms()
                                .Prop("localPosition",new Vector3(0,276.6467f,PlayerChooseChild.transform.localPosition.z))
                        );
        HOTween.To(NotPlayerChooseScript,BtnOutTime,
                            new TweenParms()
                                .Prop("Color",new Color(1,1,1,0))
                        );
        HOTween.To(NotPlayerChooseChildScript,BtnOutTime,
                        new TweenParms()
                            .Prop("Color",new Color(1,1,1,0))
            );
    }
    #endregion Btn
	
	/// <summary>
	/// Only Down does anything. A press is ignored while the dice, the kid or this class holds its
	/// animation lock, so only one press is handled at a time; an accepted press sets AnimeLock and
	/// starts GameAnimationPerformances, which decides when to clear it.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param) {
        if(!_isStart) return;
        switch(Param._mouseMode) {
            case "Drag" :
                
            break;
            case "Down" :
                if(DICE.GetAnimeLock()) return;
                if(Kid.GetAnimeLock()) return;
                if(AnimeLock) return;
                if(BtnType == "Dice") {
                    // Presses stop counting after DICE_NUM throws, and only the object named
                    // DiceBtn starts a throw.
                    if(DiceIndex >= DICE_NUM) return;
                    if(Param._gameObject.name != "DiceBtn") return;
                    
                    Help0Text.GetComponent<Renderer>().enabled = false;
                    BoardText.GetComponent<Renderer>().enabled = true;
                    
                    AnimeLock = true;

                    // Swaps the boards for the dice phase, moving the short board down to y 320
                    // and the long board up to y 477, and shows the running total on BoardScore.
                    ShortBoard.transform.localPosition = new Vector3(SHORT_BOARD_POS1_X,SHORT_BOARD_POS1_Y,ShortBoard.transform.localPosition.z);
                    LongBoard.transform.localPosition = new Vector3(LONG_BOARD_POS0_X,LONG_BOARD_POS0_Y,LongBoard.transform.localPosition.z);
                    ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                    BoardScore.transform.position = _score.transform.position;
                    
                    // The reward object sets the dice number before the animation plays. For
                    // example, a dice number of 4 gives randomJump 3, so the dice stops on frame 3
                    // and the kid makes 4 jumps. DiceIndex advances before the later dice are
                    // hidden, so the dice just thrown stays visible.
                    randomJump = _bonusRewardMyth.GetDiceNumber(DiceIndex)-1;
                    Dice[DiceIndex].Spring(randomJump);
                    DiceIndex++;
                    
                    Hint.SetRenderer(false);
                    for(int i=DiceIndex; i<DICE_NUM; i++) {
                        Dice[i].SetRenderer(false);
                    }
                        
                } else if(BtnType == "Choose") {
                    // Accepts ChooseBtn0 and ChooseBtn1 by dropping the last character of the name
                    // and comparing the rest.
                    if(Param._gameObject.name.Substring(0,Param._gameObject.name.Length-1) != "ChooseBtn") return;
                    
                    AnimeLock = true;
                    
                    GameObject notPlayerChooseObj = null;
                    if(Param._gameObject.name == "ChooseBtn0") {
                        PlayerChoose = Choose0;
                        notPlayerChooseObj = Choose1;
                    } else if(Param._gameObject.name == "ChooseBtn1") {
                        PlayerChoose = Choose1;
                        notPlayerChooseObj = Choose0;
                    }
                    NotPlayerChooseScript = notPlayerChooseObj.GetComponent<PackedSprite>();
                    
                    GameObject notPlayerChooseChildObj;
                    // The outcome comes from WillGoHeaven alone: whichever button is pressed
                    // receives Result0Text on a win and Result1Text otherwise, and the other
                    // button receives the other text.
                    if(_bonusRewardMyth.WillGoHeaven()) {
                        PlayerChooseChild = Result0Text;
                        notPlayerChooseChildObj = Result1Text;
                    } else {
                        PlayerChooseChild = Result1Text;
                        notPlayerChooseChildObj = Result0Text;
                    }
                    
                    Result0Text.GetComponent<Renderer>().enabled = true;
                    Result1Text.GetComponent<Renderer>().enabled = true;
                    Choose0Text.GetComponent<Renderer>().enabled = false;
                    Choose1Text.GetComponent<Renderer>().enabled = false;
                    
                    // Each result text is placed at its button's position, one unit less in z, so
                    // that BtnOut can move and scale the pair together.
                    PlayerChooseChild.transform.position = PlayerChoose.transform.position + new Vector3(0,0,-1);
                    notPlayerChooseChildObj.transform.position = notPlayerChooseObj.transform.position + new Vector3(0,0,-1);
                    NotPlayerChooseChildScript = notPlayerChooseChildObj.GetComponent<PackedSprite>();
                }
                StartCoroutine("GameAnimationPerformances");
            break;
            
            case "Up" :
            break;
        }
    }
    
    /// <summary>
    /// Plays out one accepted press and updates the score in step with the nested classes'
    /// animations. The timing rests on waits whose lengths come from the same fields those
    /// animations use, so changing a duration in KID, DICE or ANGEL outside its getter would put
    /// sounds and score updates out of step.
    /// </summary>
    private IEnumerator GameAnimationPerformances() {
        if(BtnType == "Dice") {
            // GetWaitTime_1 covers the dice's first fall, so this sound plays at the first
            // landing; GetWaitTime_2 covers the remaining bounces before the kid starts jumping.
            yield return new WaitForSeconds(DICE.GetWaitTime_1());
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 3);
            yield return new WaitForSeconds(DICE.GetWaitTime_2());
            
            // One wait of GetJumpTime per jump matches KID, whose rising and falling legs always
            // add up to JumpTime. ScoreIndex advances once per jump, and the break keeps it inside
            // the Cloud array.
            Kid.StartJump(randomJump+1);
            for(int i=0; i<randomJump+1; i++) {
                yield return new WaitForSeconds(Kid.GetJumpTime());
                
                ScoreIndex++;
                if(ScoreIndex >= Cloud.Length) break;
                // Landing on the thunder cloud as the final jump plays sound bonus_2, while
                // passing over it plays the money sound. Either way the thunder sprite switches to
                // colour index 1, and that cloud's score from the reward object is added like any
                // other.
                if((ScoreIndex+1)==ThunderIndex) {
                    if(i == randomJump) {
                        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 2);
                    } else {
                        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");
                    }
                    Cloud[ScoreIndex].setThunderColor(1);
                } else {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");
                    SetScoreColorByStr(Cloud[ScoreIndex].GetScoreObj(),"Yellow");
                }
                
                // Each cloud passed or landed on adds its floored score to the player total;
                // BoardScore is then redrawn and moved back to _score's position.
                _bonusRewardMyth.AddPlayerGotScore(Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(ScoreIndex)));
                ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                BoardScore.transform.position = _score.transform.position;
            }
            // Stopping on the thunder cloud hands the next press to the choice buttons. Otherwise
            // the hint and any dice not yet thrown are shown again for the next throw.
            if((ScoreIndex+1)==ThunderIndex) {
                BtnType = "Choose";
                BtnIn();
                yield return new WaitForSeconds(BtnInTime);
            } else {
                BtnType = "Dice";
                if(DiceIndex < DICE_NUM) {
                    Hint.SetRenderer(true);
                    for(int i=DiceIndex; i<DICE_NUM; i++) {
                        Dice[i].SetRenderer(true);
                    }
                }
            }
            // A winning round that stops on cloud 14 plays the heaven sequence: the music is
            // muted, sound bonus_4 plays, the angel moves in with its effect, and the kid rises
            // after the effect time. canCallEnd is set only once the rise has finished.
            if(_bonusRewardMyth.WillGoHeaven() && ScoreIndex==14) {
                yield return new WaitForSeconds(WaitHeavenTime);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                yield return new WaitForSeconds(0.3f);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 4);
                
                Angel.SetAngelLocalPos(new Vector3(398.1659f,294.6055f,-1));
                Angel.PlayAnime(0);
                Angel.PlayEffect();
                
                yield return new WaitForSeconds(Angel.GetEffectTime());
                Kid.GoHeaven();
                yield return new WaitForSeconds(Kid.GetGoHeavenTime());
                canCallEnd = true;
            } else if(!_bonusRewardMyth.WillGoHeaven() && ScoreIndex>=15) {
                cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                yield return new WaitForSeconds(0.3f);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 1);
                
                // ScoreIndex is lowered before each cloud is greyed and its score subtracted.
                // Starting from ScoreIndex 15, this greys and subtracts clouds 14 down to 1 and
                // stops when ScoreIndex reaches 0, so cloud 0 keeps its colour and its score.
                for(int i=ScoreIndex; i>=0; i--) {
                    yield return new WaitForSeconds(SubScoreTime);
                    ScoreIndex--;
                    if(ScoreIndex < 1) break;
                    if((ScoreIndex+1) == ThunderIndex) {
                        Cloud[ScoreIndex].setThunderColor(2);
                    } else {
                        SetScoreColorByStr(Cloud[ScoreIndex].GetScoreObj(),"Gray");
                    }    
                    _bonusRewardMyth.AddPlayerGotScore(-Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(ScoreIndex)));
                    ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                    BoardScore.transform.position = _score.transform.position;
                }
                
                canCallEnd = true;
            } 
            // Once every dice has been thrown without stopping on thunder, the round ends.
            if(DiceIndex==DICE_NUM && BtnType != "Choose") {
                canCallEnd = true;
            }
            
        } else if(BtnType == "Choose") {
            // The second press of a thunder round: BtnOut shows the result, and after it finishes
            // the kid either speed-jumps up to cloud 14 and the heaven sequence plays, or falls
            // and the scores are taken back.
            BtnOut();
            yield return new WaitForSeconds(BtnOutTime);
            if(_bonusRewardMyth.WillGoHeaven()) {
                Angel.SetAngelLocalPos(new Vector3(478.3569f,665.7756f,-1));
                ShortBoard.transform.localPosition = new Vector3(SHORT_BOARD_POS1_X,SHORT_BOARD_POS1_Y,ShortBoard.transform.localPosition.z);
                BoardText.GetComponent<Renderer>().enabled = true;
                ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                BoardScore.transform.position = _score.transform.position;

                // StartSpeedJump always targets cloud 14. The loop below waits GetSpeedJumpTime
                // per step to match KidSpeedJump, and its last step skips the money sound.
                Kid.StartSpeedJump();
                int tempScoreIndex = ScoreIndex;
                // Speed-jumps from the current cloud through cloud 14. For example, from
                // ScoreIndex 9 this runs 5 steps, adding clouds 10 to 14.
                for(int i=0; i<(14-tempScoreIndex); i++) {                
                    yield return new WaitForSeconds(Kid.GetSpeedJumpTime());
                    if(i != (14-tempScoreIndex - 1)) {
                        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");
                    }
                    ScoreIndex++;
                    if(ScoreIndex >= Cloud.Length) break;
                    if((ScoreIndex+1)==ThunderIndex) {
                        Cloud[ScoreIndex].setThunderColor(1);
                    } else {
                        SetScoreColorByStr(Cloud[ScoreIndex].GetScoreObj(),"Yellow");
                    }
                    _bonusRewardMyth.AddPlayerGotScore(Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(ScoreIndex)));
                    ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                    BoardScore.transform.position = _score.transform.position;
                }
                yield return new WaitForSeconds(WaitHeavenTime);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                yield return new WaitForSeconds(0.3f);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 4);
                
                Angel.SetAngelLocalPos(new Vector3(398.1659f,294.6055f,-1));
                Angel.PlayAnime(0);
                Angel.PlayEffect();
                
                yield return new WaitForSeconds(Angel.GetEffectTime());
                Kid.GoHeaven();
                yield return new WaitForSeconds(Kid.GetGoHeavenTime());
                canCallEnd = true;
            } else {
                // Losing path: the fall starts at once, and the boards return after half of
                // FallDownTime.
                cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                yield return new WaitForSeconds(0.3f);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 1);
                
                Kid.FallDown();
                yield return new WaitForSeconds(Kid.GetFallDownTime()/2);
                Angel.SetAngelLocalPos(new Vector3(478.3569f,665.7756f,-1));
                ShortBoard.transform.localPosition = new Vector3(SHORT_BOARD_POS1_X,SHORT_BOARD_POS1_Y,ShortBoard.transform.localPosition.z);
                BoardText.GetComponent<Renderer>().enabled = true;
                ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                BoardScore.transform.position = _score.transform.position;
                
                // Unlike the dice loss, the current cloud is greyed before ScoreIndex is lowered,
                // so the thunder cloud itself turns to colour index 2 first. For example, from
                // ScoreIndex 9, clouds 9 to 1 are greyed and the scores of clouds 8 to 1 are
                // subtracted.
                for(int i=ScoreIndex; i>=0; i--) {
                    if(ScoreIndex >= Cloud.Length) continue;
                    yield return new WaitForSeconds(SubScoreTime);
                    if((ScoreIndex+1) == ThunderIndex) {
                        Cloud[ScoreIndex].setThunderColor(2);
                    } else {
                        SetScoreColorByStr(Cloud[ScoreIndex].GetScoreObj(),"Gray");
                    }
                    ScoreIndex--;
                    if(ScoreIndex < 1) break;
                    _bonusRewardMyth.AddPlayerGotScore(-Mathf.FloorToInt(_bonusRewardMyth.GetScoreByIndex(ScoreIndex)));
                    ShowScore(BoardScore,_bonusRewardMyth.GetUnlimitedPlayerGotScore());
                    BoardScore.transform.position = _score.transform.position;
                }
                
                canCallEnd = true;
            }
        }
        
        // AnimeLock stays held through the end delay when the round is ending; Reset releases it.
        if(!canCallEnd) AnimeLock = false;
        // The round ends 1.5 seconds after the last step of the sequence.
        if(canCallEnd) {
            yield return new WaitForSeconds(1.5f);
            End();
        }
    }
	
	private void AnimFinished(SpriteBase sp) {

	}
    
    public override void UnityAnimCompleted(GameObject GObj) {
        
    }
	
	/// <summary>
	/// Reports the final score and line bet to the info panel, sends the collect request with the
	/// player's total reward, stops touch input and starts the CheckSkipEnd coroutine.
	/// </summary>
	public override void End() {
		_bonusGame_info.SetEndInfo(_bonusRewardMyth.GetPlayerGotScore(), _bonusRewardMyth.GetLineBet());
		_bonusGame_info.visible = true;
		
        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardMyth.GetPlayerNowTotalReward());
        
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
	}
    
    /// <summary>
    /// The leave request reads the reward total, so the reward object is cleared only after it is
    /// sent; Reset runs first to return the scene to its starting layout.
    /// </summary>
    public override void Close() {
    	Reset();
    	
    	cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardMyth.GetPlayerNowTotalReward());
        _bonusRewardMyth = null;
        cs_slot_main.getInstance.ShowSlot();
    }
	
	/// <summary>
	/// Returns every object to the layout a new round starts from and clears the indices and locks,
	/// so that Init can set up the next round on the same scene.
	/// </summary>
	public override void Reset() {
        _bonusGame_info.SetStartInfo();
        ShortBoard.transform.localPosition = new Vector3(-461,476.6324f,-1);
        ShortBoard.transform.localEulerAngles = Vector3.zero;
        ShortBoard.transform.localScale = Vector3.one;
        LongBoard.transform.localPosition = new Vector3(-5,276,-1);
        LongBoard.transform.localEulerAngles = Vector3.zero;
        LongBoard.transform.localScale = Vector3.one;
        for(int i=0; i<LongBoardScript.Length; i++) {
            LongBoardScript[i].Color = new Color(1,1,1,1);
        }
        GameObject tempObj;
        // Destroys every foreground child whose name ends in "(Clone)", which includes the old
        // BoardScore, and then clones a fresh hidden BoardScore to replace it.
        for(int i=_foreground.transform.childCount-1; i>=0; i--) {
            tempObj = _foreground.transform.GetChild(i).gameObject;
            if(tempObj.name.EndsWith("(Clone)")) Destroy(tempObj);
        }
        BoardScore = (GameObject)Instantiate(_score,_score.transform.position,_score.transform.rotation);
        BoardScore.transform.parent = _foreground.transform;
        BoardScore.transform.position = _score.transform.position;
        HideScore(BoardScore,10);
        
        Kid.reInit();
        for(int i=0; i<Cloud.Length; i++) {
            Cloud[i].reInit();
            // Removes by name the score labels that Init parented under the clouds.
            if(Cloud[i].GetTransform().Find("Score(Clone)") != null) {
                tempObj = Cloud[i].GetTransform().Find("Score(Clone)").gameObject;
                Destroy(tempObj);
            }
        }
        for(int i=0; i<Dice.Length; i++) {
            Dice[i].reInit(i);
        }
        Hint.reInit();
        Angel.reInit();
        
        DiceIndex = 0;
        ScoreIndex = -1;
        
        // Thunder goes back under _middle with its starting transform and first frame, ready for
        // the next Init to place it.
        Thunder.transform.parent = _middle.transform;
        Thunder.transform.localPosition = new Vector3(14.28441f,466.0944f,-20);
        Thunder.transform.localEulerAngles = Vector3.zero;
        Thunder.transform.localScale = Vector3.one;
        ThunderScript.SetFrame(0,0);
        
        Choose0.transform.localPosition = new Vector3(-85,252.9509f,-2);
        Choose0.transform.localEulerAngles = Vector3.zero;
        Choose0.transform.localScale = Vector3.one;
        Choose1.transform.localPosition = new Vector3(85,252.9509f,-2);
        Choose1.transform.localEulerAngles = Vector3.zero;
        Choose1.transform.localScale = Vector3.one;
        
        PlayerChoose = null;
        NotPlayerChooseScript = null;
        
        AnimeLock = false;
        canCallEnd = false;
    }
    
    /// <summary>
    /// Passes the auto-end request on to the reward object.
    /// </summary>
    public override void SetAutoEndScore() {
    	_bonusRewardMyth.SetPlayerAutoScore();
    }
    #endregion override
    
    #region public class
    /// <summary>
    /// Moves the kid along the clouds. KidH carries the horizontal movement and KidV the vertical,
    /// so the two tweens of a jump run at once on separate transforms, and KidPic is the sprite
    /// inside KidV. Jumps chain through tween callbacks one cloud at a time until nowCloudIndex
    /// reaches targetCloudIndex.
    /// </summary>
    public class KID {
        //object
        private GameObject KidH;
        private GameObject KidV;
        private GameObject KidPic;
        private PackedSprite KidScript;
        
        private GameObject JumpEffect;
        private PackedSprite JumpEffectScript;
        
        /// <summary>
        /// nowCloudIndex is the cloud the kid stands on, -1 before the first jump; targetCloudIndex
        /// is where the current jump chain stops.
        /// </summary>
        private int nowCloudIndex;
        private int targetCloudIndex;
        
        private GameObject[] CloudGameObj;
        private Vector3[] CloudPos;
        private PackedSprite[] CloudScript;
        
        private Sequence seqY;
        
        /// <summary>
        /// True from the start of a jump chain until its target is reached; after a fall it stays
        /// set until reInit.
        /// </summary>
        private bool AnimeLock;
        
        private bool isFallDown;
        
        //const
        private float JumpTime = 0.55f;
        /// <summary>
        /// The outer coroutine reads JumpTime, SpeedJumpTime, FallDownTime and GoHeavenTime through
        /// getters to time its waits. JumpHeight is how far the kid rises above its starting height
        /// on each jump.
        /// </summary>
        private float SpeedJumpTime = 0.3f;
        private float JumpEffectTime = 0.1f;
        private float JumpHeight = 100;
        private float WaitFallDownTime = 1;
        private float FallDownTime = 2;
        private float GoHeavenTime = 2;
        
        public void Init(GameObject Go,GameObject Go2) {
            KidH = Go;
            KidV = Go.transform.Find("KidV").gameObject;
            KidPic = KidV.transform.Find("KidPic").gameObject;
            KidScript = KidPic.GetComponent<PackedSprite>();
            nowCloudIndex = -1;
            AnimeLock = false;
            JumpEffect = Go2;
            JumpEffectScript = JumpEffect.GetComponent<PackedSprite>();
            isFallDown = false;
        }
        
        /// <summary>
        /// Takes the arrays filled in the outer Init. The kid indexes them by cloud number, so they
        /// must hold all clouds in order.
        /// </summary>
        public void SetCloud(GameObject[] Go,Vector3[] Pos,PackedSprite[] Script) {
            CloudGameObj = Go;
            CloudPos = Pos;
            CloudScript = Script;
        }
        
        /// <summary>
        /// Adds addIndex clouds to the current one and starts the chain. For example, from cloud 4
        /// with addIndex 3 the kid jumps to 5, 6 and 7, one KidJump per cloud.
        /// </summary>
        public void StartJump(int addIndex) {
            targetCloudIndex = nowCloudIndex + addIndex;
            KidJump();
        }
        
        /// <summary>
        /// Runs when a jump's horizontal tween ends. It plays the landing puff below the kid, the
        /// cloud's animation and a 10-unit dip and return of the cloud, then calls KidJump, which
        /// either starts the next jump or ends the chain.
        /// </summary>
        private void PlayJumpEffect() {
            JumpEffect.transform.position = KidPic.transform.position + new Vector3(3.0228f,-57.4632f,19);
            JumpEffectScript.PlayAnim(0);
            CloudScript[nowCloudIndex].PlayAnim(0);
            HOTween.To(CloudGameObj[nowCloudIndex].transform,JumpEffectTime,
                        new TweenParms()
                            .Prop("localPosition",CloudGameObj[nowCloudIndex].transform.localPosition+new Vector3(0,-10,0))
                            .Loops(2,LoopType.Yoyo)
                );
            
            KidJump();
        }
        
        private void KidJump() {
            print("Jump");
            AnimeLock = true;
            // The kid faces one way on clouds 3 to 8 and is mirrored on all others. The test uses
            // the cloud being left, before the index advances.
            if(nowCloudIndex>=3 && nowCloudIndex<=8) {
                KidPic.transform.localScale = Vector3.one;
            } else {
                KidPic.transform.localScale = new Vector3(-1,1,1);
            }
            // In KidJump, standing on cloud 15 ends in a fall. This is checked before the target,
            // so it also happens when 15 was the target. The tween to the kid's own position
            // changes nothing and only delays FallDown by WaitFallDownTime, and AnimeLock stays
            // true.
            if(nowCloudIndex >= 15) {
                isFallDown = true;
                HOTween.To(KidH.transform,WaitFallDownTime,
                    new TweenParms()
                    .Prop("localPosition",KidH.transform.localPosition)
                    .OnComplete(new TweenDelegate.TweenCallback(FallDown))
                );
                return;
            }
            if(targetCloudIndex == nowCloudIndex) {
                AnimeLock = false;
                return;
            }
            nowCloudIndex++;
            // JumpTime is split between rising JumpHeight and dropping to the next cloud's y. The
            // rising share is JumpHeight divided by twice JumpHeight plus the height difference.
            // For example, a 50-unit difference gives 0.55 × 100 / 250 = 0.22 s up and 0.33 s
            // down, so each jump still takes exactly JumpTime.
            float thisJumpTime = JumpTime * (JumpHeight / (JumpHeight+JumpHeight+Mathf.Abs(KidV.transform.localPosition.y-CloudPos[nowCloudIndex].y)));
            float nextJumpTime = JumpTime - thisJumpTime;
            seqY = new Sequence(new SequenceParms()
                            .AutoKill(true)
                        );
            
            seqY.Append(HOTween.To(KidV.transform,thisJumpTime,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(KidV.transform.localPosition.x,KidV.transform.localPosition.y+JumpHeight,KidV.transform.localPosition.z))
                                        .Ease(EaseType.EaseOutCubic)
                                    )
                            );
            seqY.Append(HOTween.To(KidV.transform,nextJumpTime,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(KidV.transform.localPosition.x,CloudPos[nowCloudIndex].y,KidV.transform.localPosition.z))
                                        .Ease(EaseType.EaseInCubic)
                                    )
                            );
            
            seqY.autoKillOnComplete = true;
            
            KidScript.PlayAnim(0);
            
            seqY.Play();
            // The horizontal move to the cloud's x takes the full JumpTime alongside the vertical
            // sequence, and its completion continues the chain through PlayJumpEffect.
            HOTween.To(KidH.transform,JumpTime,
                        new TweenParms()
                        .Prop("localPosition",new Vector3(CloudPos[nowCloudIndex].x,KidH.transform.localPosition.y,KidH.transform.localPosition.z))
                        .OnComplete(new TweenDelegate.TweenCallback(PlayJumpEffect))
                    );
        }
        
        /// <summary>
        /// Speed jumps always end on cloud 14, the cloud the outer coroutine checks for heaven.
        /// </summary>
        public void StartSpeedJump() {
            targetCloudIndex = 14;
            KidSpeedJump();
        }
        
        private void PlaySpeedJumpEffect() {
            JumpEffect.transform.position = KidPic.transform.position + new Vector3(3.0228f,-57.4632f,19);
            JumpEffectScript.PlayAnim(1);
            CloudScript[nowCloudIndex].PlayAnim(0);
            HOTween.To(CloudGameObj[nowCloudIndex].transform,JumpEffectTime,
                        new TweenParms()
                            .Prop("localPosition",CloudGameObj[nowCloudIndex].transform.localPosition+new Vector3(0,-10,0))
                            .Loops(2,LoopType.Yoyo)
                    );
            
            KidSpeedJump();
        }
        
        /// <summary>
        /// The same step as KidJump, but with SpeedJumpTime and the second landing-effect
        /// animation, and without the cloud 15 fall check.
        /// </summary>
        private void KidSpeedJump() {
            print("Speed Jump");
            AnimeLock = true;
            if(nowCloudIndex>=3 && nowCloudIndex<=8) {
                KidPic.transform.localScale = Vector3.one;
            } else {
                KidPic.transform.localScale = new Vector3(-1,1,1);
            }
            if(targetCloudIndex == nowCloudIndex) {
                AnimeLock = false;
                return;
            }
            nowCloudIndex++;
            float thisJumpTime = SpeedJumpTime * (JumpHeight / (JumpHeight+JumpHeight+Mathf.Abs(KidV.transform.localPosition.y-CloudPos[nowCloudIndex].y)));
            float nextJumpTime = SpeedJumpTime - thisJumpTime;
            seqY = new Sequence(new SequenceParms()
                            .AutoKill(true)
                        );
            
            seqY.Append(HOTween.To(KidV.transform,thisJumpTime,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(KidV.transform.localPosition.x,KidV.transform.localPosition.y+JumpHeight,KidV.transform.localPosition.z))
                                        .Ease(EaseType.EaseOutCubic)
                                    )
                            );
            seqY.Append(HOTween.To(KidV.transform,nextJumpTime,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(KidV.transform.localPosition.x,CloudPos[nowCloudIndex].y,KidV.transform.localPosition.z))
                                        .Ease(EaseType.EaseInCubic)
                                    )
                            );
            
            seqY.autoKillOnComplete = true;
            
            KidScript.PlayAnim(0);
            
            seqY.Play();
            HOTween.To(KidH.transform,SpeedJumpTime,
                        new TweenParms()
                        .Prop("localPosition",new Vector3(CloudPos[nowCloudIndex].x,KidH.transform.localPosition.y,KidH.transform.localPosition.z))
                        .OnComplete(new TweenDelegate.TweenCallback(PlaySpeedJumpEffect))
                    );
        }
        
        /// <summary>
        /// Plays the kid's fall animation and registers AnimFinished, so the drop happens when that
        /// animation completes.
        /// </summary>
        public void FallDown() {
        	isFallDown = true;
        	KidScript.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimFinished));
            KidScript.PlayAnim(2);
        }
        
        /// <summary>
        /// Moves KidPic diagonally up and to the right from KidH's local position over
        /// GoHeavenTime.
        /// </summary>
        public void GoHeaven() {
            HOTween.To(KidPic.transform,GoHeavenTime,
                        new TweenParms()
                        .Prop("localPosition",KidH.transform.localPosition+new Vector3(565.6854f,565.6854f,0))
                    );
        }
        
        public bool GetAnimeLock() {   
            return AnimeLock;
        }
        
        public float GetJumpTime() {
            return JumpTime;
        }
        
        public float GetSpeedJumpTime() {
            return SpeedJumpTime;
        }
        
        public float GetFallDownTime() {
            return FallDownTime;
        }
        
        public float GetGoHeavenTime() {
            return GoHeavenTime;
        }
        
        /// <summary>
        /// Runs only for a fall. It drops the sprite 80 units, sets its z half a unit past the
        /// cloud's, and slides KidH 800 units down over FallDownTime. It then unregisters itself
        /// before playing animation 1, so the end of that animation does not repeat the drop.
        /// </summary>
        private void AnimFinished(SpriteBase sp) {
            if(!isFallDown) return;
                
            KidPic.transform.position = new Vector3(KidPic.transform.position.x,KidPic.transform.position.y-80,CloudPos[nowCloudIndex].z+0.5f);
            
            HOTween.To(KidH.transform,FallDownTime,
                        new TweenParms()
                            .Prop("localPosition",KidH.transform.localPosition+new Vector3(0,-800,0))
                    );	
            
            KidScript.SetAnimCompleteDelegate(null);
            KidScript.PlayAnim(1);
        }
        
        /// <summary>
        /// Restores the starting transforms and clears the index and flags; nowCloudIndex -1
        /// matches the ScoreIndex of -1 set by the outer Reset.
        /// </summary>
        public void reInit() {
            print("kid reInit");
            KidScript.StopAnim();
            KidH.transform.localPosition = new Vector3(-247.3303f,0,0);
            KidH.transform.localEulerAngles = Vector3.zero;
            KidH.transform.localScale = Vector3.one;
            KidV.transform.localPosition = new Vector3(0,-362.7912f,0);
            KidV.transform.localEulerAngles = Vector3.zero;
            KidV.transform.localScale = Vector3.one;
            KidPic.transform.localPosition = new Vector3(0,66.4209f,-20);
            KidPic.transform.localEulerAngles = Vector3.zero;
            KidPic.transform.localScale = new Vector3(-1,1,1);
            nowCloudIndex = -1;
            AnimeLock = false;
            isFallDown = false;
        }
    }
    
    /// <summary>
    /// Wraps one cloud object and whatever Init placed on it: a score label or the thunder sprite.
    /// </summary>
    public class CLOUD {
        private GameObject Cloud;
        
        private GameObject CloudScore;
        private PackedSprite CloudScoreScript;
        
        public void Init(GameObject Go) {
            Cloud = Go;
        }
        
        /// <summary>
        /// World position, used by the kid as its jump target.
        /// </summary>
        public Vector3 GetCloudPos() {
            return Cloud.transform.position;
        }
        
        public Vector3 GetCloudLocalPos() {
            return Cloud.transform.localPosition;
        }
        
        public PackedSprite GetScript() {
            return Cloud.GetComponent<PackedSprite>();
        }
        
        public Transform GetTransform() {
            return Cloud.transform;
        }
        
        /// <summary>
        /// Moves the label 25 units right when the score is 10 or more and another 25 when it is
        /// 100 or more, so a score of 150 shifts by 50. The script stays null, so setThunderColor
        /// does nothing on score clouds.
        /// </summary>
        public void SetScore(GameObject Go,int tempScore) {
            CloudScore = Go;
            CloudScoreScript = null;
            if(tempScore >= 10) {
                Go.transform.localPosition += new Vector3(25,0,0);
            }
            if(tempScore >= 100) {
                Go.transform.localPosition += new Vector3(25,0,0);
            }
        }
        
        public void SetThunder(GameObject Go,int tempScore) {
            CloudScore = Go;
            CloudScoreScript = CloudScore.GetComponent<PackedSprite>();
        }
        
        /// <summary>
        /// Plays animation 0 and sets its frame to the color index on the thunder sprite. The
        /// coroutine passes 1 when the kid reaches the thunder cloud and 2 when scores are taken
        /// back. Clouds holding a score label ignore the call.
        /// </summary>
        public void setThunderColor(int color) {
            if(CloudScoreScript == null) return;
            CloudScoreScript.PlayAnim(0,color);
            CloudScoreScript.SetFrame(0,color);
        }
        
        public GameObject GetScoreObj() {
            return CloudScore;
        }
        
        public void reInit() {
        }
    }
    
    /// <summary>
    /// Throws one dice: DiceH moves horizontally, DiceV bounces and DicePic shows the faces. Spring
    /// starts both sequences, and the vertical one ends in StopDice, which leads to PackUpDice
    /// moving the dice to x 380, 470 or 560.
    /// </summary>
    public class DICE {
        //object
        private GameObject DiceH;
        private GameObject DiceV;
        private GameObject DicePic;
        private PackedSprite DiceScript;
        
        private int innerDiceIndex;
        
        private float StartX;
        private float StartY;
        private float DistanceX;
        private float relayX;
        
        private Sequence seqX;
        private Sequence seqY;
        
        private int FinalNum;
        
        /// <summary>
        /// Static, so one flag covers all three dice. Spring sets it, PackUpDice clears it when it
        /// finishes, and TouchAction reads it through GetAnimeLock.
        /// </summary>
        private static bool AnimeLock;
        private static TweenDelegate.TweenCallback xm;
        
        //const
        private static float[] DICE_POS_X = {
                                    -531.6712f,
                                    -437.1675f,
                                    -488.1695f
                                };
        
        private static float[] DICE_POS_Y = {
                                    -301.1997f,
                                    -305.6998f,
                                    -349.2015f
                                };
        
        /// <summary>
        /// Horizontal flight time, then the three bounce times of the vertical sequence;
        /// GetWaitTime_1 and GetWaitTime_2 derive the outer coroutine's waits from the Y values.
        /// </summary>
        private static float SpringTimeX = 1.2f;
        private static float SpringTimeY1 = 0.582f;
        private static float SpringTimeY2 = 0.4092f;
        private static float SpringTimeY3 = 0.2088f;
        
        private static float StopTime = 0.4f;
        
        private static float PackUpTime = 1.0f;
        
        public void Init(GameObject Go,int index) {
            DiceH = Go;
            DiceV = Go.transform.Find("DiceV"+index).gameObject;
            DicePic = DiceV.transform.Find("DicePic"+index).gameObject;
            DiceScript = DicePic.GetComponent<PackedSprite>();
            innerDiceIndex = index;

            AnimeLock = false;
        }
        
        public void Spring(int toNum) {
            FinalNum = toNum;
            AnimeLock = true;
            
            // Chooses a random start x across the 1280-unit width centred on 0, a start height of
            // 0 to 200, and a horizontal travel of 1000 to 1280 units, sent left or right with
            // equal chance; relayX is the screen edge on the side of travel.
            StartX = Random.value * 1280 - 640;
            StartY = Random.value * 200;
            DistanceX = Random.value*280 + 1000;
            relayX = 640;
            if(Random.value > 0.5) {
                DistanceX *= -1;
                relayX = -640;
            }
            
            // Each throw moves z further by two units per dice index (index 0 by -2, index 2 by
            // -6), so the dice get different depths; reInit sets z back to -index.
            DiceH.transform.localPosition = new Vector3(StartX,DiceH.transform.localPosition.y,DiceH.transform.localPosition.z+innerDiceIndex*-2-2);
            DiceV.transform.localPosition = new Vector3(DiceV.transform.localPosition.x,StartY,DiceV.transform.localPosition.z);
            
            seqX = new Sequence(new SequenceParms()
                            .AutoKill(true)
                        );
            
            // Travel that ends inside ±640 is a single linear leg lasting SpringTimeX.
            if(Mathf.Abs(StartX+DistanceX)<640) {
                relayX = StartX+DistanceX;
                seqX.Append(HOTween.To(DiceH.transform,SpringTimeX,
                                            new TweenParms()
                                            .Prop("localPosition",new Vector3(relayX,DiceH.transform.localPosition.y,DiceH.transform.localPosition.z))
                                            .Ease(EaseType.Linear)
                                        )
                                );
            } else {
                // Dice wraps off one screen edge: this first leg runs from StartX to the edge at
                // relayX (±640), timed by its share of DistanceX so horizontal speed stays
                // constant. The magnitude of DistanceX is used so both directions give positive
                // durations here.
                seqX.Append(HOTween.To(DiceH.transform,SpringTimeX*Mathf.Abs(relayX-StartX)/Mathf.Abs(DistanceX),
                                            new TweenParms()
                                            .Prop("localPosition",new Vector3(relayX,DiceH.transform.localPosition.y,DiceH.transform.localPosition.z))
                                            .Ease(EaseType.Linear)
                                        )
                                );
                // The second leg takes the rest of SpringTimeX and lands at 640 - (1920 + StartX +
                // DistanceX) % 1280. The operand is never negative because StartX ≥ -640 and
                // DistanceX ≥ -1280, so the landing x stays between -640 and 640. For example,
                // StartX 200 and DistanceX 1100 would end at 1300: the first leg takes 1.2 × 440 /
                // 1100 = 0.48 s and the second 0.72 s, landing at 640 - 660 = -20.
                seqX.Append(HOTween.To(DiceH.transform,SpringTimeX*(Mathf.Abs(DistanceX)-Mathf.Abs(relayX-StartX))/Mathf.Abs(DistanceX),
                                            new TweenParms()
                                            .Prop("localPosition",new Vector3(640-(1920+StartX+DistanceX)%1280,DiceH.transform.localPosition.y,DiceH.transform.localPosition.z))
                                            .Ease(EaseType.Linear)
                                        )
                                );
            }
            seqX.autoKillOnComplete = true;
                    
                    
            seqY = new Sequence(new SequenceParms()
                            .AutoKill(true)
                        );
            
            // The first rise reaches StartY plus a third of (StartY + 350), so StartY 100 rises to
            // about 250. The dice then falls to y -330 and bounces up to 0 and then to -300,
            // landing at -330 each time. The rise and first fall take 0.4365 s in total, and the
            // two bounces take 0.618 s.
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY1/4,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,StartY+(StartY+350)*0.3333f,DiceV.transform.localPosition.z))
                                        .Ease(EaseType.EaseOutQuad)
                                    )
                            );
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY1/2,
                                        new TweenParms()
                                        .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,-330,DiceV.transform.localPosition.z))
                                        .Ease(EaseType.EaseInQuad)
                                    )
                            );
            
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY2/2,
                                        new TweenParms()
                                            .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,0,DiceV.transform.localPosition.z))
                                            .Ease(EaseType.EaseOutQuad)
                                    )
                            );
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY2/2,
                                        new TweenParms()
                                            .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,-330,DiceV.transform.localPosition.z))
                                            .Ease(EaseType.EaseInQuad)
                                    )
                            );
            
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY3/2,
                                        new TweenParms()
                                            .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,-300,DiceV.transform.localPosition.z))
                                            .Ease(EaseType.EaseOutQuad)
                                    )
                            );
            seqY.Append(HOTween.To(DiceV.transform,SpringTimeY3/2,
                                        new TweenParms()
                                            .Prop("localPosition",new Vector3(DiceV.transform.localPosition.x,-330,DiceV.transform.localPosition.z))
                                            .Ease(EaseType.EaseInQuad)
                                    )
                            );
            // StopDice runs once the last bounce lands.
            seqY.AppendCallback(new TweenDelegate.TweenCallback(StopDice));
            
            seqY.autoKillOnComplete = true;
            
            DiceScript.PlayAnim(0);
            
            seqX.Play();
            seqY.Play();
        }
        
        /// <summary>
        /// Shows face FinalNum of animation 1 and holds it for StopTime by tweening to the current
        /// scale, then packs the dice away.
        /// </summary>
        private void StopDice() {
            DiceScript.SetFrame(1,FinalNum);
            HOTween.To(DiceH.transform,StopTime,
                                new TweenParms()
                                    .Prop("localScale",DiceH.transform.localScale)
                                    .OnComplete(new TweenDelegate.TweenCallback(PackUpDice))
                            );
        }
        
        /// <summary>
        /// Shrinks the face to 0.65 and slides the dice to x 380 + 90 × index over PackUpTime. The
        /// shared lock is released only when this slide completes.
        /// </summary>
        private void PackUpDice() {
            HOTween.To(DicePic.transform,PackUpTime,
                                new TweenParms()
                            .Prop("localScale",new Vector3(0.65f,0.65f,0.65f))
                            );
            
            HOTween.To(DiceH.transform,PackUpTime,
                        new TweenParms()
                        .Prop("localPosition",new Vector3(380+innerDiceIndex*90,DiceH.transform.localPosition.y,DiceH.transform.localPosition.z))
                        .OnComplete(SetAnimeLockFalse)
                    );
        }
        
        private static void SetAnimeLockFalse() {
            AnimeLock = false;
        }
        
        public static bool GetAnimeLock() {
            return AnimeLock;
        }
        
        public static float GetWaitTime() {
            return (SpringTimeY1/4+SpringTimeY1/2) + (SpringTimeY2+SpringTimeY3);
        }
        
        public static float GetWaitTime_1() {
            return SpringTimeY1/4+SpringTimeY1/2;
        }
        
        public static float GetWaitTime_2() {
            return SpringTimeY2+SpringTimeY3;
        }
        
        public void SetRenderer(bool isShow) {
            DicePic.GetComponent<Renderer>().enabled = isShow;
        }
        
        /// <summary>
        /// Puts the dice back at its starting slot from DICE_POS_X and DICE_POS_Y, visible and at
        /// rest. It also clears the shared static lock.
        /// </summary>
        public void reInit(int index) {
            SetRenderer(true);
            DiceScript.StopAnim();
            DiceH.transform.localPosition = new Vector3(DICE_POS_X[index],0,-index*1);
            DiceH.transform.localEulerAngles = Vector3.zero;
            DiceH.transform.localScale = Vector3.one;
            DiceV.transform.localPosition = new Vector3(0,DICE_POS_Y[index],0);
            DiceV.transform.localEulerAngles = Vector3.zero;
            DiceV.transform.localScale = Vector3.one;
            DicePic.transform.localPosition = Vector3.zero;
            DicePic.transform.localEulerAngles = Vector3.zero;
            DicePic.transform.localScale = Vector3.one;
            AnimeLock = false;
        }
    }
    
    /// <summary>
    /// Shows the arrow pointing at the next button. SetRenderer toggles only the arrow, while its
    /// anchor is moved between the dice and the choice.
    /// </summary>
    public class HINT {
        private GameObject HintAnchor;
        private GameObject HintArrow;
        
        public void Init(GameObject Go) {
            HintAnchor = Go;
            HintArrow = Go.transform.Find("HintArrow").gameObject;
        }
        
        public void SetRenderer(bool isShow) {
            HintArrow.GetComponent<Renderer>().enabled = isShow;
        }
        
        /// <summary>
        /// Places the anchor at a world position, then forces local z to -3 so its depth stays the
        /// same wherever it goes.
        /// </summary>
        public void SetPos(Vector3 pos) {
            HintAnchor.transform.position = pos;
            HintAnchor.transform.localPosition = new Vector3(HintAnchor.transform.localPosition.x,HintAnchor.transform.localPosition.y,-3);
        }
        
        public void reInit() {
            HintAnchor.transform.localPosition = new Vector3(-486.7861f,-186.0059f,-3);
            HintAnchor.transform.localEulerAngles = Vector3.zero;
            HintAnchor.transform.localScale = Vector3.one;
            HintArrow.transform.localPosition = Vector3.zero;
            HintArrow.transform.localEulerAngles = Vector3.zero;
            HintArrow.transform.localScale = Vector3.one;
            SetRenderer(true);
        }  
    }
    
    /// <summary>
    /// Wraps the angel sprite and its light effect. The outer class moves the angel between
    /// positions, and each finished animation drops it 45.75 units and switches it to animation 1.
    /// </summary>
    public class ANGEL {
        //object
        private GameObject AngelOrg;
        private PackedSprite AngelScript;
        private GameObject AngelLight;
        
        //const
        private float EffectTime = 1.0f;
        
        public void Init(GameObject Go) {
            AngelOrg = Go;
            AngelScript = AngelOrg.GetComponent<PackedSprite>();
            AngelLight = AngelOrg.transform.Find("AngelEffect").gameObject;
            // The delegate stays registered for the angel's whole lifetime, so AnimFinished runs
            // after every animation that completes.
            AngelScript.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimFinished));
        }
        
        public void PlayAnime(int AnimeIndex) {
            AngelScript.StopAnim();
            AngelScript.PlayAnim(AnimeIndex);
        }
        
        /// <summary>
        /// Scales the light to 1 and back with a two-loop yoyo, so starting from the zero x scale
        /// set by reInit, the light grows and then shrinks. The outer coroutine waits a single
        /// EffectTime before the kid rises.
        /// </summary>
        public void PlayEffect() {
            HOTween.To(AngelLight.transform,EffectTime,
                        new TweenParms()
                            .Prop("localScale",new Vector3(1,1,1))
                            .Loops(2,LoopType.Yoyo)
                    );
        }
        
        public float GetEffectTime() {
            return EffectTime;
        }
        
        public void SetAngelLocalPos(Vector3 Pos) {
            AngelOrg.transform.localPosition = new Vector3(Pos.x,Pos.y,AngelOrg.transform.localPosition.z);
        }
        
        private void AnimFinished(SpriteBase sp) {
            AngelOrg.transform.localPosition -= new Vector3(0,45.75f,0);
            AngelScript.PlayAnim(1);
        }
        
        /// <summary>
        /// Restores the starting position, the 0.75 scale and the light's zero x scale that
        /// PlayEffect grows from.
        /// </summary>
        public void reInit() {
            AngelOrg.transform.localPosition = new Vector3(478.3569f,601.6228f,-1);
            AngelOrg.transform.localEulerAngles = Vector3.zero;
            AngelOrg.transform.localScale = new Vector3(0.75f,0.75f,1);
            AngelLight.transform.localPosition = new Vector3(0,41.5f,-1);
            AngelLight.transform.localEulerAngles = Vector3.zero;
            AngelLight.transform.localScale = new Vector3(0,1,1);
        }
    }
    #endregion public class
}
