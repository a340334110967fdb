/*
 * A tap-to-shoot bonus round: eight turkeys sit behind weeds, and the player gets five shots. The
 * score for each shot comes from the reward object, indexed by how many shots have been fired.
 * Create looks up the scene objects and records where the turkeys start, and Play arms them for a
 * round. TouchAction lets through one tap at a time and hands it to Process, which aims the gun
 * and runs either a miss animation or a hit animation with a score popup. After the fifth shot,
 * the three turkeys that were not shot are revealed with reward indices 5 to 7, the score is sent,
 * and End runs. Close calls Reset and returns to the slot screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameThanksGiving : cs_AbstractBonusGameBase {

    /// <summary>
    /// The numeric values matter because playSound builds the sound name from them: RUN plays
    /// "bonus_1" and SHOT plays "bonus_2".
    /// </summary>
    private enum soundType
    {
        RUN = 1,
        SHOT,
    }

    private GameObject[] _allTurkey;
    private PackedSprite[] _allBullet;
    private PackedSprite[] _allWeed;
    private PackedSprite[] _allYummy;
    private PackedSprite[] _allTarget;

    private PackedSprite Hint;
    private GameObject Gun;
    private GameObject TargetIcon;
    private GameObject _effectShotGObj;
    private GameObject _effectTurntoGObj;
    private GameObject _effectFireGObj;

    private ScoreBoard _scoreBoard;
    private GameObject _totalScore;

    private bool isAnimPlay;
    private bool firstShot;
    private int totalScore;
    private int _BulletNum;
    private int _YummyNum;
    private int _targetNum;
    /// <summary>
    /// Holds the indices of turkeys not yet shot; Process removes each one that is hit, so after
    /// five shots it holds the three that showLeftTurkey reveals.
    /// </summary>
    private List<int> indexofTurkey;
    /// <summary>
    /// The starting local positions of each turkey, saved by Create, so Reset can move the turkeys
    /// back after they run off screen.
    /// </summary>
    private float[] OrigiX;
    private float[] OrigiY;
    private float[] OrigiZ;
    private GameObject music;
    /// <summary>
    /// Maps turkey index plus one to the gun's z rotation in degrees; for example, tapping turkey3
    /// (index 2) looks up key 3 and turns the gun to 10 degrees.
    /// </summary>
    private Dictionary<int, int> angleCheck = new Dictionary<int, int>()
    {
        { 1, 50 },
        { 2, 30 },
        { 3, 10 },
        { 4, 50 },
        { 5, 30 },
        { 6, 10 },
        { 7, 70 },
        { 8, 50 }
    };
    private cs_BonusRewardThanksGiving _bonusRewardThanksGiving;


	/// <summary>
	/// Only sets the round up when Create has not already run, so a bonus that was created
	/// elsewhere keeps its own reward settings.
	/// </summary>
	void Start () {
        if (!this._isCreate)
        {
            int[] param =
            {
                300,     //	base_bet
                1,       //	probabilityDenominator
                5000,    //	maxWin
                30,      //	wayBet
            };

            // Init calls Create first when needed, then builds the reward object from these
            // parameters before the base Init runs.
            Init(1, 2, param, 10);
        }
	}

    /// <summary>
    /// Rebuilds the list of unshot turkeys and turns their colliders back on, since Create and
    /// Reset both leave the colliders off. It also shows all five bullet icons and sets the bullet,
    /// roast-sprite and target counters back to zero.
    /// </summary>
    public override void Play()
    {
        this._isStart = true;

        this.firstShot = true;

        indexofTurkey = new List<int>();
        indexofTurkey.Add(0);
        indexofTurkey.Add(1);
        indexofTurkey.Add(2);
        indexofTurkey.Add(3);
        indexofTurkey.Add(4);
        indexofTurkey.Add(5);
        indexofTurkey.Add(6);
        indexofTurkey.Add(7);

        for (int i = 0; i < this._allTurkey.Length; i++)
        {
            this._allTurkey[i].GetComponent<BoxCollider>().enabled = true;
        }
        for (int i = 0; i < this._allBullet.Length; i++)
        {
            this._allBullet[i].Hide(false);
        }
        this._BulletNum = 0;
        this._YummyNum = 0;
        this._targetNum = 0;

    }

    public override void Init( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!this._isCreate)
        {
            this.Create();
        }
        if (GameConfig.DEBUG)
            Debug.Log("Play : " + gamePlay);
        // The reward object is replaced on every Init, so scores from an earlier round never carry
        // over.
        this._bonusRewardThanksGiving = new cs_BonusRewardThanksGiving(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// Runs once per instance, guarded by _isCreate. Every lookup is by child name under _middle or
    /// _foreground, so renaming an object in the scene breaks the matching Find.
    /// </summary>
    public override void Create()
    {
        HOTween.Init(true, true, true);
        int i = 0;
        int j = 0;

        this.OrigiX = new float[8];
        this.OrigiY = new float[8];
        this.OrigiZ = new float[8];
        this._allTurkey = new GameObject[8];

        for (i = 0; i < this._allTurkey.Length; i++)
        {
            j = i + 1;
            this._allTurkey[i] = _middle.transform.Find("turkey/turkey" + j.ToString()).gameObject;
            // Turkeys cannot be tapped until Play turns their colliders on.
            this._allTurkey[i].GetComponent<BoxCollider>().enabled = false;

            Vector3 Orig = this._allTurkey[i].transform.localPosition;
            this.OrigiX[i] = Orig.x;
            this.OrigiY[i] = Orig.y;
            this.OrigiZ[i] = Orig.z;
        }

        this._allBullet = new PackedSprite[5];
        for (i = 0; i < this._allBullet.Length; i++)
         {
             j = i + 1;
             this._allBullet[i] = _foreground.transform.Find("bullet/bullet" + j.ToString()).gameObject.GetComponent<PackedSprite>();
        }
        this._allWeed = new PackedSprite[8];
        
        for (i = 0; i < this._allWeed.Length; i++)
        {
            j = i + 1;
            this._allWeed[i] = _middle.transform.Find("weed/weed" + j.ToString()).gameObject.GetComponent<PackedSprite>();
        }

        // Five roast sprites, one for each possible shot; _YummyNum picks the next free one.
        this._allYummy = new PackedSprite[5];
        for (i = 0; i < this._allYummy.Length; i++)
         {
             j = i + 1;
             this._allYummy[i] = _middle.transform.Find("yummy_turkey/yummy_turkey" + j.ToString()).gameObject.GetComponent<PackedSprite>();
             this._allYummy[i].Hide(true);
        }

        // Three target markers. Misses during the shots and zero scores during the reveal both
        // take from this pool through _targetNum.
        this._allTarget = new PackedSprite[3];
        for (i = 0; i < this._allTarget.Length; i++)
         {
             j = i + 1;
             this._allTarget[i] = _middle.transform.Find("target_turkey/target_turkey" + j.ToString()).gameObject.GetComponent<PackedSprite>();
             this._allTarget[i].Hide(true);
        }

        this.Gun = _foreground.transform.Find("gun").gameObject;
        this.TargetIcon = _foreground.transform.Find("target").gameObject;

        this._effectShotGObj = _middle.transform.Find("effect_shot").gameObject;
        SetCloneSuffix(this._effectShotGObj);
        this._effectShotGObj.GetComponent<PackedSprite>().Hide(true);

        this._effectTurntoGObj = _middle.transform.Find("effect_turnto").gameObject;
        SetCloneSuffix(this._effectTurntoGObj);
        this._effectTurntoGObj.GetComponent<PackedSprite>().Hide(true);

        this._effectFireGObj = _foreground.transform.Find("gun/effect_fire").gameObject;
        SetCloneSuffix(this._effectFireGObj);
        this._effectFireGObj.GetComponent<PackedSprite>().Hide(true);

        this._scoreBoard = new ScoreBoard();
        this._scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
        // The running total is a copy of the _score prefab, parented to the scoreboard's total
        // anchor and shown starting at zero.
        this._totalScore = (GameObject)GameObject.Instantiate(_score);
        this._totalScore.transform.parent = this._scoreBoard.anchorTotalScore.transform;
        this._totalScore.transform.localPosition = Vector3.zero;
        this._totalScore.transform.localScale = Vector3.one;
        this.ShowScore(this._totalScore, 0);

        this.Hint = _foreground.transform.Find("hint").gameObject.GetComponent<PackedSprite>();

        // Starts the crosshair pulsing; the tween loops forever, so it is started only once, here.
        this.TargetAnim();

        this._isCreate = true;
    }

    /// <summary>
    /// A tap is accepted only on "Down", while no shot animation is playing and fewer than five
    /// shots have been fired. The tapped collider is turned off so the same turkey cannot be shot
    /// twice, and isAnimPlay stays set until PlayTurkeyStatus clears it.
    /// </summary>
    public override void TouchAction( cs_TouchBoxParam param)
    {
        if ((!param._mouseMode.Equals("Down")) || this.isAnimPlay || (this._BulletNum == 5))
        {
        }
        else
        {
            this.isAnimPlay = true;
            param._gameObject.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine("Process", param._gameObject);
        }

    }

    private void TargetAnim()
    {
        PackedSprite targetPS = this.TargetIcon.GetComponent<PackedSprite>();
        // Loops -1 with Yoyo scales the crosshair between its normal size and 0.75 every 0.8
        // seconds, without end.
        TweenParms parms = new TweenParms().Prop("localScale", new Vector3(0.75f, 0.75f, 0.75f)).Loops(-1, LoopType.Yoyo);
        Tweener t = HOTween.To(targetPS.transform, 0.8f, parms);

    }

    /// <summary>
    /// Turns the gun to the angle from angleCheck over 0.1 seconds and plays the shot sound. The
    /// muzzle flash shows for 0.15 seconds.
    /// </summary>
    private IEnumerator PlayGunAnim(int num)
    {
        PackedSprite GunPs = this.Gun.GetComponent<PackedSprite>();
        TweenParms parms = new TweenParms().Prop("localRotation", new Vector3(0f, 0f, (float)num));
        HOTween.To(GunPs.transform, 0.1f, parms);

        playSound(soundType.SHOT);

        PackedSprite ShotPs = this._effectFireGObj.GetComponent<PackedSprite>();
        ShotPs.Hide(false);
        ShotPs.PlayAnim("shotfire");

        yield return new WaitForSeconds(0.15f);

        ShotPs.Hide(true);

    }

    /// <summary>
    /// Plays the result of one shot. A score of 0 is a miss: a target mark appears and the turkey
    /// runs off. Any other score turns the turkey into a roast sprite and pops up the score. Both
    /// branches open the weed first and clear isAnimPlay near the end, which lets the next tap
    /// through.
    /// </summary>
    private IEnumerator PlayTurkeyStatus(int num, int score)
    {
        float replaceX = 0f;
        float replaceY = 0f;
        float replaceZ = 0f;
        float TempX = 0f;
        float TempY = 0f;
        float TempZ = 0f;
        float RunTime = 0f;
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();

        PackedSprite shoteffectPS = this._effectShotGObj.GetComponent<PackedSprite>();
        PackedSprite effectPS = this._effectTurntoGObj.GetComponent<PackedSprite>();
        PackedSprite TurkeyPS = this._allTurkey[num].GetComponent<PackedSprite>();
        PackedSprite WeedPS = this._allWeed[num];

        WeedPS.PlayAnim("open");

        if (score == 0)
        {
            // Takes the next unused target marker and places it 10 units below the turkey.
            PackedSprite targetPS = this._allTarget[this._targetNum];
            Vector3 p = this._allTurkey[num].transform.localPosition;
            p.y -= 10f;
            targetPS.transform.localPosition = p;
            this._targetNum++;

            replaceX = p.x;
            replaceY = p.y;
            replaceZ = p.z;
            // The shot effect goes 15 units above the marker and 3 units nearer the camera, so it
            // draws in front.
            p.z -= 3f;
            p.y += 15f;
            shoteffectPS.transform.localPosition = p;
            shoteffectPS.Hide(false);
            shoteffectPS.PlayAnim("shot");

            
            targetPS.Hide(false);
            // The marker squashes to 0.7 height for 0.05 seconds and springs back. Each wait is
            // 0.051 seconds so the tween has finished before the next one starts.
            parms.Prop("localScale", new Vector3(1f, 0.7f, 1f));
            parms2.Prop("localScale", new Vector3(1f, 1f, 1f));
            HOTween.To(targetPS.transform, 0.05f, parms);

           

            yield return new WaitForSeconds(0.051f);
            HOTween.To(targetPS.transform, 0.05f, parms2);

            yield return new WaitForSeconds(0.051f);

            playSound(soundType.RUN);

            TurkeyPS.PlayAnim("run");
            TempX = this._allTurkey[num].transform.localPosition.x;
            TempY = this._allTurkey[num].transform.localPosition.y;
            TempZ = this._allTurkey[num].transform.localPosition.z;
            // The turkey runs at 300 units per second to x = 1000; for example, a turkey at x =
            // 400 takes (1000 - 400) / 300 = 2 seconds.
            RunTime = (1000f - TempX) / 300f;


            parms4.Prop("localPosition", new Vector3(1000f, TempY, TempZ));
            HOTween.To(TurkeyPS.transform, RunTime, parms4);


            // The marker shakes 10 units right, 10 units left, then back to where it started.
            parms.Prop("localPosition", new Vector3(replaceX + 10f, replaceY, replaceZ));
            parms2.Prop("localPosition", new Vector3(replaceX - 10f, replaceY, replaceZ));
            parms3.Prop("localPosition", new Vector3(replaceX, replaceY, replaceZ));

            HOTween.To(targetPS.transform, 0.05f, parms);

            yield return new WaitForSeconds(0.051f);
            shoteffectPS.Hide(true);
            HOTween.To(targetPS.transform, 0.1f, parms2);

            yield return new WaitForSeconds(0.11f);
            HOTween.To(targetPS.transform, 0.05f, parms3);

            WeedPS.Hide(true);

            // Taps are unlocked after 1.5 seconds, and the run animation stops 1 second after
            // that.
            yield return new WaitForSeconds(1.5f);
            this.isAnimPlay = false;

            yield return new WaitForSeconds(1.0f);
            TurkeyPS.StopAnim();
        }
        else
        {
            PackedSprite yummyPS = this._allYummy[this._YummyNum];
            Vector3 p = this._allTurkey[num].transform.localPosition;
            // For a hit, the shot effect is placed 5 units above the turkey.
            p.y += 5f;
            shoteffectPS.transform.localPosition = p;
            shoteffectPS.Hide(false);
            shoteffectPS.PlayAnim("shot");

            
            TurkeyPS.PlayAnim("turnto");
            yield return new WaitForSeconds(0.35f);

            shoteffectPS.Hide(true);
            yield return new WaitForSeconds(0.4f);

            WeedPS.Hide(true);

            yield return new WaitForSeconds(0.5f);

            p = this._allTurkey[num].transform.localPosition;
            // The turn-to effect goes at z = -30 so it draws in front of the turkey and the weeds.
            p.z = -30f;
            this._effectTurntoGObj.transform.localPosition = p;
            effectPS.Hide(false);
            effectPS.PlayAnim("turntoeffect");

            
            yummyPS.Hide(false);
            // The roast sprite appears 30 units below the turkey and takes its place, since the
            // turkey is hidden next.
            p = this._allTurkey[num].transform.localPosition;
            p.y -= 30f;
            this._allYummy[this._YummyNum].transform.localPosition = p;

            this._YummyNum++;
            // The roast bounces up 40 units, drops to 20 below its start, lifts to 5 below, and
            // settles at 20 below.
            parms.Prop("localPosition", new Vector3(p.x, p.y + 40f, p.z));
            parms2.Prop("localPosition", new Vector3(p.x, p.y - 20f, p.z));
            parms3.Prop("localPosition", new Vector3(p.x, p.y - 5f, p.z));
            parms4.Prop("localPosition", new Vector3(p.x, p.y - 20f, p.z));


            TurkeyPS.Hide(true);

            HOTween.To(yummyPS.transform, 0.25f, parms);

            yield return new WaitForSeconds(0.275f);
            effectPS.Hide(true);
            HOTween.To(yummyPS.transform, 0.15f, parms2);

            yield return new WaitForSeconds(0.175f);
            HOTween.To(yummyPS.transform, 0.025f, parms3);

            yield return new WaitForSeconds(0.035f);
            HOTween.To(yummyPS.transform, 0.025f, parms4);

            yield return new WaitForSeconds(0.035f);

            // By this point Process has already added this score to totalScore, because the
            // coroutine was suspended at its first wait, so the total shown here includes this
            // shot.
            this.showScore2(score, this.totalScore, this._allTurkey[num], 0);
            this.isAnimPlay = false;
        }
    }

    /// <summary>
    /// Makes a score popup as a child of the target object, 10 units right, 30 up and 6 nearer the
    /// camera, then refreshes the running-total display with scTmp2. Process's shots use color 0
    /// and the reveals use color 2.
    /// </summary>
    private void showScore2(int scTmp, int scTmp2, GameObject targetGObj, int setcolor = 0)
    {
        int scTmpLocal = scTmp;
        int totalScTmpLocal = scTmp2;

        GameObject tmpScoreGobj = (GameObject)GameObject.Instantiate(_score);
        tmpScoreGobj.transform.parent = targetGObj.transform;
        tmpScoreGobj.transform.localPosition = new Vector3(10f, 30f, -6f);
        tmpScoreGobj.transform.localScale = Vector3.one;
        ShowScore(tmpScoreGobj, scTmpLocal, "WestEffectPop");

        base.SetScoreColor(tmpScoreGobj, setcolor);

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

        base.ShowScore(this._totalScore, totalScTmpLocal);
    }

    private void playSound(soundType soundId)
    {
        int index = (int)soundId;
        
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", index), false);
    }

    /// <summary>
    /// Reveals the three unshot turkeys together, without waiting between them. It uses reward
    /// indices 5, 6 and 7 for the first, second and third entries left in indexofTurkey. Each weed
    /// opens and fades to clear over 2 seconds.
    /// </summary>
    private IEnumerator showLeftTurkey()
    {
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();

        for (int i = 5; i < 8; i++)
        {
            int index = this.indexofTurkey[i - 5];
            int score = this._bonusRewardThanksGiving.GetNumScore(i);
            PackedSprite WeedPS = this._allWeed[index];
            WeedPS.PlayAnim("open");

            GameObject Turkey = this._allTurkey[index];
            parms2.Prop("Color", new Color(1f, 1f, 1f, 0f));
            
            HOTween.To(WeedPS, 2, parms2);
            
            // A zero score at a reveal shows a target marker 10 units below and 1 unit nearer than
            // the turkey, with no animation.
            if (score == 0)
            {
                Vector3 p = Turkey.transform.localPosition;
                p.y -= 10f;
                p.z--;
                this._allTarget[this._targetNum].transform.localPosition = p;

                PackedSprite targetPS = this._allTarget[this._targetNum];
                targetPS.Hide(false);

                this._targetNum++;
            }
            else
            {
                // Reveal scores are shown as popups, but they are not added to totalScore, so the
                // total display still shows only what the shots earned.
                showScore2(score, this.totalScore, Turkey,2);
                PackedSprite TurkeyPS = this._allTurkey[index].GetComponent<PackedSprite>();
                float xt = this._allTurkey[index].transform.localPosition.x;
                float yt = this._allTurkey[index].transform.localPosition.y;
                float zt = this._allTurkey[index].transform.localPosition.z;

                // A revealed turkey runs at 400 units per second to x = 800, starting after a
                // 1.5-second delay; for example, a turkey at x = 400 takes 1 second.
                float RunTime = (800f - xt) / 400f;

                // OnStart passes the turkey index to playAction, which starts the run animation
                // only when the delayed move begins.
                parms.Prop("localPosition", new Vector3(800f, yt, zt)).Delay(1.5f).OnStart(new TweenDelegate.TweenCallbackWParms(this.playAction), index);

                HOTween.To(TurkeyPS.transform, RunTime, parms);
            }

        }

        yield return new WaitForSeconds(0.4f);

    }

    void playAction(TweenEvent data)
    {
        // The index comes from the first extra parameter passed to OnStart in showLeftTurkey.
        int index = System.Convert.ToInt32(((object[])data.parms)[0]);
        this._allTurkey[index].GetComponent<PackedSprite>().PlayAnim("run");
    }

    private IEnumerator Process(GameObject targetGObj)
    {
        // Moves the crosshair to the tapped point, converted by the base class, at z = -2 so it
        // sits in front.
        Vector3 clickPos = base.ClickPositionCorrection(Input.mousePosition);
        clickPos.z = -2f;
        this.TargetIcon.transform.localPosition = clickPos;

        int num = System.Array.IndexOf(this._allTurkey, targetGObj);
        // num is the index of the tapped turkey in _allTurkey; angleCheck keys start at 1, hence
        // num + 1.
        int angle = (int)this.angleCheck[num + 1];

        this.indexofTurkey.Remove(num);

        // The hint fades out over 1 second on the first shot of a round, and Reset restores it.
        if (this.firstShot == true)
        {
            this.firstShot = false;
            TweenParms parms = new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f));
            Tweener tween = HOTween.To(this.Hint, 1f, parms);
        }

        // The score is read with the shot count before it goes up, so shots 1 to 5 use reward
        // indices 0 to 4.
        int Score = _bonusRewardThanksGiving.GetNumScore(this._BulletNum);
        StartCoroutine(this.PlayGunAnim(angle));
        StartCoroutine(this.PlayTurkeyStatus(num, Score));
        if (this._BulletNum < 5)
        {
            this._allBullet[this._BulletNum].Hide(true);
        }

        this.totalScore += Score;
        this._BulletNum++;
        if (this._BulletNum == 5)
        {
            // Once the last shot is fired, the colliders of the turkeys still standing are turned
            // off so they cannot be tapped during the reveal.
            for (int i = 0; i < this.indexofTurkey.Count; i++)
            {
                int j = this.indexofTurkey[i];
                this._allTurkey[j].GetComponent<BoxCollider>().enabled = false;
            }

            // The 2.5-second wait lets the last shot's animation finish before the reveal, and the
            // 3.5-second wait lets the reveal finish before the score is sent and End runs.
            yield return new WaitForSeconds(2.5f);
            StartCoroutine(this.showLeftTurkey());


            yield return new WaitForSeconds(3.5f);
            this._bonusRewardThanksGiving.sendScore();
            End();
        }
    }

    /// <summary>
    /// Fills the end panel with the player's score and line bet from the reward object and shows
    /// it. It then sends the total reward as a collect message, marks the round as stopped, and
    /// starts CheckSkipEnd by name.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(this._bonusRewardThanksGiving.GetPlayerGotScore(), this._bonusRewardThanksGiving.GetLineBet());

        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardThanksGiving.GetPlayerNowTotalReward());
        this._isStart = false;

        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Reset runs first to restore the scene. The leave message reads the reward object before it
    /// is set to null, so these steps must stay in this order.
    /// </summary>
    public override void Close()
    {
        this.Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardThanksGiving.GetPlayerNowTotalReward());
        this._bonusRewardThanksGiving = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Puts the scene back as Create left it: the total reads zero, turkeys are back at their saved
    /// positions with colliders off, weeds and hint are fully opaque again, and the roast and
    /// target sprites are hidden. The shot counters are not touched here; Play resets them.
    /// </summary>
    public override void Reset()
    {
        ShowScore(this._totalScore, 0);
        this.totalScore = 0;

        this.TargetIcon.transform.localPosition = Vector3.zero;

        _bonusGame_info.SetStartInfo();
        
        int i = 0;
        for (i = 0; i < this._allTurkey.Length; i++)
        {
            Vector3 Temp;
            
            Temp.x = this.OrigiX[i];
            Temp.y = this.OrigiY[i]; 
            Temp.z = this.OrigiZ[i];
            
            this._allTurkey[i].transform.localPosition = Temp;

            PackedSprite TurkeyPS =  this._allTurkey[i].GetComponent<PackedSprite>();
            this._allTurkey[i].GetComponent<BoxCollider>().enabled = false;
            TurkeyPS.RevertToStatic();
            TurkeyPS.Hide(false);

        }
        for (i = 0; i < this._allBullet.Length; i++)
        {
            this._allBullet[i].Hide(false);
        }
        for (i = 0; i < this._allWeed.Length; i++)
        {
            this._allWeed[i].RevertToStatic();
 
            this._allWeed[i].Hide(false);
            // Undoes the fade-out applied to the weeds in showLeftTurkey.
            this._allWeed[i].Color = new Color(1f, 1f, 1f, 1f);
        }
        for (i = 0; i < this._allYummy.Length; i++)
        {
            this._allYummy[i].Hide(true);
        }
        for (i = 0; i < this._allTarget.Length; i++)
        {
            this._allTarget[i].Hide(true);
        }

        Hint.Color = new Color(1f,1f,1f,1f);
    }

    /// <summary>
    /// Hands off to the reward object to set the score used when the round ends on its own.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardThanksGiving.SetPlayerAutoScore();
    }
    /// <summary>
    /// Holds the two anchor objects found by name under the scoreboard; Create in the outer class
    /// parents the total-score display to anchorTotalScore.
    /// </summary>
    private class ScoreBoard
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

        public ScoreBoard()
        {
           
        }

        public GameObject anchorJumpScore
        {
            get
            {
                return this._anchorJumpScore;
            }
        }

        public GameObject anchorTotalScore
        {
            get
            {
                return this._anchorTotalScore;
            }
        }

        /// <summary>
        /// Must be called before either anchor property is read, since the anchors stay null until
        /// it has run.
        /// </summary>
        public void Create(GameObject scoreboard)
        {
            this._Gobj = scoreboard;
            this._anchorJumpScore = this._Gobj.transform.Find("AnchorJumpScore").gameObject;
            this._anchorTotalScore = this._Gobj.transform.Find("AnchorTotalScore").gameObject;
            this.Reset();
        }
        public void Reset()
        {
        }
    }
}
