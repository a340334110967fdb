/*
 * Runs an award-show bonus round as a chain of steps driven by ChangeStep. The player first picks
 * the male or female side, then picks one nominee per row for up to four rows. In each row a
 * random other nominee is eliminated and that row's turn score is paid, until the player's own
 * nominee is eliminated or all rows are cleared and the winner is presented. Most step changes
 * happen in HOTween OnComplete callbacks, and TouchAction reacts only in the select and idle
 * steps, so input waits while animations run. Init builds the scores and the multiplier from
 * cs_BonusRewardFilmAwards; the multiplied total is counted up in Update, and End reports it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class cs_BonusGameFilmAwards : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Values stored in myChoose. TouchAction sets MALE only when the released button is named
    /// "Male"; every other name gives FEMALE.
    /// </summary>
    private const int MALE = 0;
    private const int FEMALE = 1;
    /// <summary>
    /// Per-row scores taken from the reward object in Init. Index k is paid when row k is settled,
    /// and showTime eliminates the player's own pick when myChooseStep equals Count - 1, so the
    /// list length decides how far the player can get.
    /// </summary>
    private List<int> gameTurnScore = new List<int>();
    /// <summary>
    /// Holds the score the player has been paid. Init creates a new one each round, and Close
    /// resets and releases it after Reset has run.
    /// </summary>
    private cs_BonusRewardFilmAwards _bonusRewardFilmAwards;
    /// <summary>
    /// Frame indices for the "icon" and "play" animations: 0-4 for the male side and 5-9 for the
    /// female side. Create and resetOther copy them into the working maps.
    /// </summary>
    private int[] MaleIcon = { 0, 1, 2, 3, 4 };
    private int[] FemaleIcon = { 5, 6, 7, 8, 9 };
    /// <summary>
    /// Seat index eliminated in each row, in row order. resetOther uses entry i to undo the drop
    /// and depth shift that was applied to row i's icon.
    /// </summary>
    private List<int> loseSeatId = new List<int>();
    /// <summary>
    /// Maps a seat position in the current row to an icon frame. Each map starts with the five side
    /// icons, and setPeopleList shortens it by one per row so its length matches the next row's
    /// sprite count (5, 4, 3, 2).
    /// </summary>
    private List<int> MaleIconMap = new List<int>();
    private List<int> FemaleIconMap = new List<int>();

    /// <summary>
    /// Current step. It stays non until Play and again after resetOther, and TouchAction ignores
    /// touches in that step.
    /// </summary>
    private action m_state = action.non;
    private cs_BonusGameFilmAwards.ScoreBoard _scoreBoard;
    private GameObject music;
    private GameObject _totalScore;
    /// <summary>
    /// Multiplier applied to the paid score at gameover. Init shows its integer part and first
    /// decimal digit on the panel sprites.
    /// </summary>
    private float doubleRule = 0f;
    private int myChoose;
    /// <summary>
    /// Row being played: -1 before the first choose step, 0-3 while picking, and 4 once all four
    /// rows are cleared, which makes showChooseAni go to showGodMan.
    /// </summary>
    private int myChooseStep = -1;
    /// <summary>
    /// Icon frame of the nominee the player touched, read from the side's map. It is reused as the
    /// frame of the winner sprite and its halo in runPeopleReward.
    /// </summary>
    private int myChooseIcon = -1;
    /// <summary>
    /// Seat index parsed from the touched button's name, for example 3 from "Sprite_3". It indexes
    /// both the icon map and the current row's sprites.
    /// </summary>
    private int myChooseIconTmp = -1;
    /// <summary>
    /// Sum of the turn scores paid so far; it is shown in the total field by showScore2.
    /// </summary>
    private int totalScore = 0;
    private int scoreD = 0;

    private GameObject _mark;
    private GameObject _cloneGodMan;
    private GameObject _winTitle;
    private GameObject _loseTitle;
    PackedSprite _spGodMan;
    PackedSprite _spGodManTop;
    PackedSprite _spLightCycle;
    PackedSprite _spRewardPoeple;
    PackedSprite _spHalo;
    PackedSprite[] spSpotLight3 = new PackedSprite[2];
    PackedSprite[] spSpotLight = new PackedSprite[4];
    PackedSprite[] spStar = new PackedSprite[4];
    PackedSprite[] spStarTop = new PackedSprite[4];
    PackedSprite[] spPeopleAni = new PackedSprite[8];
    PackedSprite[] spScoreDoubleRuleAni = new PackedSprite[3];
    Transform _transMoveDown;
    Transform _transMovePeople;
    Transform _transMoveTop;
    Transform _tranMoveScoreRule;
    Transform _transRibbonTwo;

    /// <summary>
    /// Positions the five box levels rise to in showSelectBoxAni. The topLevelReal_ set below holds
    /// where level step+1 moves in crossMachineAni, picked by checkCrossPos.
    /// </summary>
    Vector3 topLevel_0 = new Vector3(0f, 0f, -12f);
    Vector3 topLevel_1 = new Vector3(0f, 165f, -5f);
    Vector3 topLevel_2 = new Vector3(0f, 305f, 1f);
    Vector3 topLevel_3 = new Vector3(0f, 405f, 7f);
    Vector3 topLevel_4 = new Vector3(0f, 225f, 14f);

    Vector3 topLevelReal_1 = new Vector3(0f, 235f, -5f);
    Vector3 topLevelReal_2 = new Vector3(0f, 472f, 1f);
    Vector3 topLevelReal_3 = new Vector3(0f, 709f, 7f);
    Vector3 topLevelReal_4 = new Vector3(0f, 725f, 14f);

    /// <summary>
    /// Where the multiplier panel appears over the picked side before it rises and shrinks into the
    /// corner.
    /// </summary>
    Vector3 jumpRuleTarget_Male = new Vector3(-257f, 0f, 0f);
    Vector3 jumpRuleTarget_Female = new Vector3(262f, 0f, 0f);
    Transform[] transHost = new Transform[2];
    PackedSprite[] spHost = new PackedSprite[2];
    /// <summary>
    /// Five stacked levels. Levels 0-3 carry the nominee rows, level 4 carries the top god-man
    /// copy, and crossMachineAni moves them up one row at a time.
    /// </summary>
    Transform[] transBoxLevel = new Transform[5];
    Transform[] transPeopleTarget = new Transform[4];
    Transform[] transSpotLightCycleAni = new Transform[4];
    Transform[] trnasArrow = new Transform[2];
    /// <summary>
    /// Jagged per-row sprites: row k holds 5 - k icons, allocated in Create. spPeopleWinAni holds
    /// each icon's Effect child at the same indices.
    /// </summary>
    PackedSprite[][] spPeopleIcon = new PackedSprite[4][];
    PackedSprite[][] spPeopleWinAni = new PackedSprite[4][];
    /// <summary>
    /// State of the count-up in Update. addS runs from the score before the multiplier to addSum,
    /// the multiplied score, by one per frame while IsAddAni is set.
    /// </summary>
    private int addSum;
    private int addS;
    private bool IsAddAni = false;

    /// <summary>
    /// Steps in the order ChangeStep normally visits them: start, select, senceOne, senceTwo, then
    /// choose, idle, showTime and senceThree repeat per row, ending with showGodMan on a full win
    /// and then gameover.
    /// </summary>
    private enum action
    {
        idle,
        start,
        select,
        senceOne,
        senceTwo,
        senceThree,
        choose,
        showTime,
        showGodMan,
        gameover = 11,
        non = 99,
    }

    public cs_BonusGameFilmAwards()
    {

    }

    /// <summary>
    /// When the object starts without having been set up from outside, it initializes itself with a
    /// fixed level, play count and reward parameters. An outside Init before Start skips this,
    /// because Create sets _isCreate.
    /// </summary>
    void Start()
    {
        if (!_isCreate)
        {
            int[] rewardParams = { 430, 1, 5000, 30 };
            this.Init(1, 5, rewardParams, 30);
        }
    }

    /// <summary>
    /// While IsAddAni is set, raises addS by one each frame and shows it as the total. Once addS
    /// passes addSum, IsAddAni is cleared before End runs, so End runs once. Example: 1200 paid
    /// with doubleRule 1.5 gives addSum 1800; the display climbs for 600 frames, and End runs on
    /// the 601st. If the multiplier leaves the score unchanged, the first frame already passes
    /// addSum and End runs at once.
    /// </summary>
    void Update()
    {
        if (IsAddAni == true)
        {
            addS++;
            if (addS > addSum)
            {
                IsAddAni = false;
                addS = 0;
                End();
            }
            else
            {
                ShowScore(_totalScore, addS);
            }
        }
    }

    /// <summary>
    /// Coroutine that stores the step and runs its scene. Steps that end in an animation move on
    /// from a tween OnComplete, which starts a fresh ChangeStep; start and showGodMan start the
    /// next one directly. Each step change is its own coroutine, so the calling coroutine just ends
    /// after its break.
    /// </summary>
    IEnumerator ChangeStep(action step)
    {
        m_state = step;
        switch (m_state)
        {
            case action.start:
                // start holds no scene of its own; it moves straight on to select, which waits for
                // the side touch.
                m_state = action.select;
                StartCoroutine(ChangeStep(m_state));
                break;
            case action.select:
                // Starts the looping star and god-man color pulses and the bouncing arrows. These
                // loops are stopped only by resetGodManAni, stopArrowWave or the global kill in
                // resetOther.
                godManAni();
                spotLightAni();
                startArrowWave();
                break;
            case action.idle:
                break;
            // Runs after the player touched a nominee. On the eliminating row, the picked seat
            // drops and finishPlayIconAni2 leads to gameover. Otherwise setPeopleList drops
            // another seat, and finishPlayIconAni pays the row and moves to senceThree.
            case action.showTime:
                yield return new WaitForSeconds(0.7f);
                // showTime is reached only with myChooseStep 0-3, so a five-entry gameTurnScore
                // never takes this branch. With three entries, the pick is eliminated on row 2.
                if (myChooseStep == gameTurnScore.Count-1)
                {
                    playIconLoseAni(myChooseIconTmp);
                    playOtherIconAni(myChooseIconTmp);
                    hostWalkEnableAni();
                    playSound(soundType.LOSE);
                }
                else
                {
                    setPeopleList();
                    playSound(soundType.PROMOTION);
                }
                break;
            // Intro after the side pick: the first spotlights go off while the background slides
            // down, the second spotlight pair starts, the hosts walk in and the crowd rises.
            // peopleRewardAni's callbacks lead on to senceTwo.
            case action.senceOne:
                yield return new WaitForSeconds(0.5f);
                spSpotLight[0].gameObject.SetActive(false);
                spSpotLight[1].gameObject.SetActive(false);
                moveDownAni();
                yield return new WaitForSeconds(1f);
                spSpotLight[2].gameObject.SetActive(true);
                spSpotLight[3].gameObject.SetActive(true);
                spSpotLight[2].PlayAnim("play");
                spSpotLight[3].PlayAnim("play");
                hostWalkAni();
                playSound(soundType.CHEER);
                peopleRewardAni();
                break;
            // Shows the mark and raises the box levels. choose starts when level 4, the slowest
            // tween at 3 s, arrives.
            case action.senceTwo:
                yield return new WaitForSeconds(0.5f);
                _mark.SetActive(true);
                showSelectBoxAni();
                break;
            case action.senceThree:
                yield return new WaitForSeconds(0.5f);
                crossMachineAni();
                break;
            case action.choose:
                // Each entry advances one row, from -1 to 0 first. The ribbon is shown only while
                // a row is still to be picked.
                myChooseStep++;
                if (myChooseStep < 4)
                {
                    crossSelectTile();
                }
                yield return new WaitForSeconds(0.5f);           
                showChooseAni();
                break;
            // Winner presentation after all four rows, timed with waits rather than callbacks,
            // then gameover.
            case action.showGodMan:
                runSenceFour();
                playSound(soundType.AWARDS);
                yield return new WaitForSeconds(1.5f);
                runPeopleReward();
                yield return new WaitForSeconds(0.5f);
                runOtherPeopleReward();
                playSound(soundType.CHEER);
                m_state = action.gameover;
                StartCoroutine(ChangeStep(m_state));
                break;
            // Pays row myChooseStep: index 4 on a full win, or the eliminating row on a loss. It
            // then flies the multiplier panel in and applies the multiplier.
            case action.gameover:
                showScoreAni(myChooseStep);
                yield return new WaitForSeconds(1f);
                jumpScoreRuleInto();
                yield return new WaitForSeconds(0.5f);
                // Example: 1200 paid with doubleRule 1.5 gives 1800. The 600 difference is added
                // to the reward object at once, while Update only animates the display. The cast
                // truncates, so 1001 * 1.5 = 1501.5 becomes 1501.
                scoreD = (int)(_bonusRewardFilmAwards.GetPlayerGotScore() * doubleRule);
                addS = _bonusRewardFilmAwards.GetPlayerGotScore();
                addSum = scoreD;
                IsAddAni = true;
                int lastSocre = scoreD - addS;
                _bonusRewardFilmAwards.AddPlayerGotScore(lastSocre);
                break;
        }
    }

    /// <summary>
    /// Presents the picked nominee as winner, using frame myChooseIcon for both the winner sprite
    /// and its halo, and loops the halo alpha. It swings the four spotlight beams: 0 and 1 turn to
    /// 170 degrees and 2 and 3 to 190, with the second beam of each pair 0.2 s later. The four
    /// finish methods are called right away and queue further turns behind their delays; the last
    /// set calls finishRunPeopleReward when it completes.
    /// </summary>
    private void runPeopleReward()
    {
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        TweenParms tParms3 = new TweenParms();
        TweenParms tHAloParms = new TweenParms();
        tParms0.Prop("localRotation", Quaternion.Euler(0f, 0f, 170f));
        tParms1.Prop("localRotation", Quaternion.Euler(0f, 0f, 170f));
        tParms1.Delay(0.2f);
        tParms2.Prop("localRotation", Quaternion.Euler(0f, 0f, 190f));
        tParms3.Prop("localRotation", Quaternion.Euler(0f, 0f, 190f));
        tParms3.Delay(0.2f);

        tHAloParms.Prop("Color", new Color(1f, 1f, 1f, 1f));
        tHAloParms.Loops(-1, LoopType.Yoyo);

        _spRewardPoeple.PlayAnim("play", myChooseIcon);
        _spRewardPoeple.transform.localPosition = new Vector3(0f, -100f, -2f);
        _spHalo.PlayAnim("play", myChooseIcon);
        HOTween.To(_spHalo, 1f, tHAloParms);

        transSpotLightCycleAni[0].gameObject.SetActive(true);
        transSpotLightCycleAni[1].gameObject.SetActive(true);
        transSpotLightCycleAni[2].gameObject.SetActive(true);
        transSpotLightCycleAni[3].gameObject.SetActive(true);
        HOTween.To(transSpotLightCycleAni[0], 0.5f, tParms0);
        HOTween.To(transSpotLightCycleAni[1], 0.5f, tParms1);
        HOTween.To(transSpotLightCycleAni[2], 0.5f, tParms2);
        HOTween.To(transSpotLightCycleAni[3], 0.5f, tParms3);
        this.finishPeopleRewardParms0();
        this.finishPeopleRewardParms1();
        this.finishPeopleRewardParms01();
        this.finishPeopleRewardParms11();
    }

    /// <summary>
    /// Queues beams 2 and 3 to turn to 90 degrees, with the delay growing by 0.2 s per beam.
    /// </summary>
    private void finishPeopleRewardParms1()
    {
        TweenParms tParms2 = new TweenParms();
        tParms2.Prop("localRotation", Quaternion.Euler(0f, 0f, 90f));
        for (int i = 2; i < 4; i++)
        {
            tParms2.Delay(0.2f + (i-2)*0.2f);
            HOTween.To(transSpotLightCycleAni[i], 0.5f, tParms2);
        }
    } 

    /// <summary>
    /// Queues beams 2 and 3 to their final 60 degree turn after the longest delays. These tweens
    /// carry the callback that ends the beam show.
    /// </summary>
    private void finishPeopleRewardParms11()
    {
        TweenParms tParms2 = new TweenParms();
        tParms2.Prop("localRotation", Quaternion.Euler(0f, 0f, 60f));
        tParms2.OnComplete(this.finishRunPeopleReward);
        tParms2.Delay(0.7f);

        for (int i = 2; i < 4; i++)
        {
            tParms2.Delay(0.7f + (i - 2) * 0.2f);
            HOTween.To(transSpotLightCycleAni[i], 0.5f, tParms2);
        }
    }

    /// <summary>
    /// Queues beams 0 and 1 to turn to 270 degrees, with a delay that grows per beam.
    /// </summary>
    private void finishPeopleRewardParms0()
    {
        TweenParms tParms0 = new TweenParms();
        tParms0.Prop("localRotation", Quaternion.Euler(0f, 0f, 270f));
        for (int i = 0; i < 2; i++)
        {
            tParms0.Delay(0.3f + i * 0.2f);
            HOTween.To(transSpotLightCycleAni[i], 0.5f, tParms0);
        }
    }

    /// <summary>
    /// Queues beams 0 and 1 to their final 300 degree turn, delayed like the left pair in
    /// finishPeopleRewardParms11.
    /// </summary>
    private void finishPeopleRewardParms01()
    {
        TweenParms tParms0 = new TweenParms();
        tParms0.Prop("localRotation", Quaternion.Euler(0f, 0f, 300f));
        tParms0.Delay(0.7f);
   
        for (int i = 0; i < 2; i++)
        {
            tParms0.Delay(0.7f + i * 0.2f);
            HOTween.To(transSpotLightCycleAni[i], 0.5f, tParms0);
        }
    }

    /// <summary>
    /// Stops every beam tween, hides the beams and restores their starting angles (90 for 0 and 1,
    /// 270 for 2 and 3), so the next win swings from the same pose.
    /// </summary>
    private void finishRunPeopleReward()
    {
        HOTween.Kill(transSpotLightCycleAni[0]);
        HOTween.Kill(transSpotLightCycleAni[1]);
        HOTween.Kill(transSpotLightCycleAni[2]);
        HOTween.Kill(transSpotLightCycleAni[3]);
        transSpotLightCycleAni[0].gameObject.SetActive(false);
        transSpotLightCycleAni[1].gameObject.SetActive(false);
        transSpotLightCycleAni[2].gameObject.SetActive(false);
        transSpotLightCycleAni[3].gameObject.SetActive(false);
        transSpotLightCycleAni[0].localRotation = Quaternion.Euler(0f, 0f, 90f);
        transSpotLightCycleAni[1].localRotation = Quaternion.Euler(0f, 0f, 90f);
        transSpotLightCycleAni[2].localRotation = Quaternion.Euler(0f, 0f, 270f);
        transSpotLightCycleAni[3].localRotation = Quaternion.Euler(0f, 0f, 270f);
    }

    /// <summary>
    /// Restarts the crowd animations and snaps the crowd group to y -10, the height peopleRewardAni
    /// tweens it to, without a tween this time.
    /// </summary>
    private void runOtherPeopleReward()
    {
        for (int i = 0; i < spPeopleAni.Length; i++)
        {
            spPeopleAni[i].PlayAnim("play");
        }
           _transMovePeople.localPosition = new Vector3(0f, -10f, 0f);
    }

    /// <summary>
    /// Pushes the box stack to y -1500, out of view, hides the mark, turns on the third spotlight
    /// pair, starts the light-cycle fade and sends the hosts off.
    /// </summary>
    private void runSenceFour()
    {
        _transMoveTop.transform.localPosition = new Vector3(0f, -1500f, 0f);
        _mark.SetActive(false);
        spSpotLight3[0].gameObject.SetActive(true);
        spSpotLight3[1].gameObject.SetActive(true);
        spSpotLight3[0].PlayAnim("play");
        spSpotLight3[1].PlayAnim("play");

        spotCycleLightAni();
        hostWalkEnableAni();
    }

    private void spotCycleLightAni()
    {
        // Fades the light cycle to alpha 0.8 after a 1.2 s delay; resetOther sets it back to alpha
        // 0.
        TweenParms tParms = new TweenParms();
        tParms.Prop("Color", new Color(1f, 1f, 1f, 0.8f));
        tParms.Delay(1.2f);
        HOTween.To(_spLightCycle, 1f, tParms);
    }

    /// <summary>
    /// Fades both hosts out and moves them back to x -100 and 100, the same positions resetOther
    /// restores.
    /// </summary>
    private void hostWalkEnableAni()
    { 
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        tParms0.Prop("Color", new Color(1f, 1f, 1f, 0f));
        tParms1.Prop("localPosition", new Vector3(-100f, -100f, 0f));
        tParms2.Prop("localPosition", new Vector3(100f, -100f, 0f));
        HOTween.To(spHost[0], 0.5f, tParms0);
        HOTween.To(spHost[1], 0.5f, tParms0);
        HOTween.To(transHost[0], 0.5f, tParms1);
        HOTween.To(transHost[1], 0.5f, tParms2);    
    }

    /// <summary>
    /// Looping yoyo color tweens on the four star pairs, background and top-level copies alike. The
    /// duration shortens with the index (1.0, 0.9, 0.8, 0.7 s), and a slower grey pulse runs on
    /// both god-man sprites. Loops of -1 run until killed.
    /// </summary>
    private void godManAni()
    { 
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        tParms0.Prop("Color", new Color(1f, 0.8f, 0.65f, 1f));
        tParms0.Loops(-1, LoopType.YoyoInverse);
        tParms1.Prop("Color", new Color(0.8f, 0.8f, 0.8f, 1f));
        tParms1.Loops(-1, LoopType.YoyoInverse);
      
        for (int i = 0; i < spStar.Length; i++)
        {
            tParms0.Delay(i + 0.2f);
            HOTween.To(spStar[i], 1f- 0.1f*i, tParms0);
            HOTween.To(spStarTop[i], 1f - 0.1f * i, tParms0);
        }
        HOTween.To(_spGodMan, 1.5f, tParms1);
        HOTween.To(_spGodManTop, 1.5f, tParms1);
    }

    /// <summary>
    /// Kills those loops, makes the stars fully transparent and sets both god-man sprites to
    /// mid-grey.
    /// </summary>
    private void resetGodManAni()
    {
        Color col0 = new Color(1f, 0.8f, 0.65f, 0f);
        Color col1 = new Color(0.5f, 0.5f, 0.5f, 1f);
        for (int i = 0; i < spStar.Length; i++)
        {
            HOTween.Kill(spStar[i]);
            HOTween.Kill(spStarTop[i]);
            spStar[i].Color = col0;
            spStarTop[i].Color = col0;
        }
        HOTween.Kill(_spGodMan);
        HOTween.Kill(_spGodManTop);
        _spGodMan.Color = col1;
        _spGodManTop.Color = col1;
    }

    private void spotLightAni()
    {
        spSpotLight[0].PlayAnim("play");
        spSpotLight[1].PlayAnim("play");
    }

    /// <summary>
    /// Slides the background group 700 units down, linearly over 0.5 s; resetOther puts it back at
    /// zero.
    /// </summary>
    private void moveDownAni()
    {
        TweenParms tParms = new TweenParms();
        tParms.Prop("localPosition", new Vector3(0f, -700f, 0f));
        tParms.Ease(EaseType.Linear);
        HOTween.To(_transMoveDown, 0.5f, tParms);
    }

    /// <summary>
    /// Fades both hosts in and brings them to x -70 and 70 on the stage.
    /// </summary>
    private void hostWalkAni()
    {
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        tParms0.Prop("Color", new Color(1f, 1f, 1f, 1f));
        tParms1.Prop("localPosition", new Vector3(-70f, -100f, 0f));
        tParms2.Prop("localPosition", new Vector3(70f, -100f, 0f));
        HOTween.To(spHost[0], 0.5f, tParms0);
        HOTween.To(spHost[1], 0.5f, tParms0);
        HOTween.To(transHost[0], 0.5f, tParms1);
        HOTween.To(transHost[1], 0.5f, tParms2);    
    }

    /// <summary>
    /// Animates the crowd and raises its group to y -10 over 0.7 s. Completion chains
    /// finishPeopleAni, then finishPeopleAni2, then senceTwo.
    /// </summary>
    private void peopleRewardAni()
    {
        TweenParms tParms = new TweenParms();
        tParms.Prop("localPosition", new Vector3(0f, -10f, 0f));
        tParms.OnComplete(this.finishPeopleAni);

        for (int i = 0; i < spPeopleAni.Length; i++)
        {
            spPeopleAni[i].PlayAnim("play");
        }
        HOTween.To(_transMovePeople, 0.7f, tParms);
    }

    /// <summary>
    /// After a 1 s pause, drops the crowd back to y -220, the position resetOther also uses.
    /// </summary>
    private void finishPeopleAni()
    {
        TweenParms tParms = new TweenParms();
        tParms.Prop("localPosition", new Vector3(0f, -220f, 0f));
        tParms.Delay(1f);
        tParms.OnComplete(this.finishPeopleAni2);
        HOTween.To(_transMovePeople, 0.5f, tParms);
    }

    /// <summary>
    /// Stops the crowd animations and starts senceTwo; this is the only way senceOne leads on.
    /// </summary>
    private void finishPeopleAni2()
    {
        for (int i = 0; i < spPeopleAni.Length; i++)
        {
            spPeopleAni[i].StopAnim();
        }
        m_state = action.senceTwo;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// The levels use staggered durations of 0.5, 0.8, 1.2, 1.5 and 3 s. Only the longest one
    /// carries the callback, so choose starts when every level is in place.
    /// </summary>
    private void showSelectBoxAni()
    {
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        TweenParms tParms3 = new TweenParms();
        TweenParms tParms4 = new TweenParms();
        tParms0.Prop("localPosition", topLevel_0);
        tParms1.Prop("localPosition", topLevel_1);
        tParms2.Prop("localPosition", topLevel_2);
        tParms3.Prop("localPosition", topLevel_3);
        tParms4.Prop("localPosition", topLevel_4);
        tParms4.OnComplete(this.finishSelectBoxAni);

        HOTween.To(transBoxLevel[0], 0.5f, tParms0);
        HOTween.To(transBoxLevel[1], 0.8f, tParms1);
        HOTween.To(transBoxLevel[2], 1.2f, tParms2);
        HOTween.To(transBoxLevel[3], 1.5f, tParms3);
        HOTween.To(transBoxLevel[4], 3f, tParms4);
    }

    private void finishSelectBoxAni()
    {
        m_state = action.choose;
        StartCoroutine(ChangeStep(m_state));    
    }

    /// <summary>
    /// After row 3 (step 4), goes to the winner scene. Otherwise it fills the row's icons and
    /// slides that row to y -7; on arrival, the idle step lets TouchAction take the pick.
    /// </summary>
    private void showChooseAni()
    {
        if (myChooseStep > 3)
        {
            m_state = action.showGodMan;
            StartCoroutine(ChangeStep(m_state));
        }
        else
        {
            setMyChooseIcon();
            TweenParms tParms = new TweenParms();
            tParms.Prop("localPosition", new Vector3(0f, -7f, 0f));
            tParms.OnComplete(this.finishChooseAni);
            HOTween.To(transPeopleTarget[myChooseStep], 0.5f, tParms);
        }
    } 
    private void finishChooseAni()
    {
        m_state = action.idle;
        StartCoroutine(ChangeStep(m_state));
    }
    
    /// <summary>
    /// Row k has 5 - k sprites, and at that point the side's map has the same count, so seat i
    /// shows map[i]. Example: after the first round the map is [0, 3, 4, 2], so the four seats of
    /// row 1 show those frames.
    /// </summary>
    private void setMyChooseIcon()
    {
        if(myChooseStep>=4)
        {
            return;
        }
        if (myChoose == MALE)
        {
            for (int i = 0; i < 5 - myChooseStep; i++)
            {
                spPeopleIcon[myChooseStep][i].PlayAnim("icon", MaleIconMap[i]);
            }
        }
        else
        {
            for (int i = 0; i < 5 - myChooseStep; i++)
            {
                spPeopleIcon[myChooseStep][i].PlayAnim("icon", FemaleIconMap[i]);
            }
        }
    }

    /// <summary>
    /// Eliminates a random nominee other than the pick and carries the pick into the next row.
    /// Example: map [0,1,2,3,4] with seat 2 picked; removing icon 2 leaves [0,1,3,4], and random
    /// index 1 draws icon 1, found at seat 1 in the copy, so realI is 1. The map then becomes
    /// [0,3,4,2], and seat 1 of the current row drops out.
    /// </summary>
    private void setPeopleList()
    {
        int randomI=0;
        int realI=0;

        if (myChoose == MALE)
        {
            List<int> tmpMaleIconMap = new List<int>();
            for (int i = 0; i < MaleIconMap.Count; i++)
            {
                tmpMaleIconMap.Add(MaleIconMap[i]);
            }
            // Removes the picked icon by value before the random draw, so the draw can never land
            // on the player's nominee.
            MaleIconMap.Remove(MaleIconMap[myChooseIconTmp]);
            int MaleIconMapArySize = MaleIconMap.Count;
            randomI = UnityEngine.Random.Range(0, MaleIconMapArySize);

            // Finds the drawn icon's seat in the row as it was before any removal; that seat index
            // is the one animated as eliminated.
            for (int i = 0; i < tmpMaleIconMap.Count; i++)
            {
                if(tmpMaleIconMap[i].Equals(MaleIconMap[randomI]))
                {
                    realI = i;
                    break;
                }
            }
            // Removes the loser and appends the pick at the end, leaving the map one shorter for
            // the next row.
            MaleIconMap.Remove(tmpMaleIconMap[realI]);
            MaleIconMap.Add(myChooseIcon);
            
        }
        else
        {
            List<int> tmpFemaleIconMap = new List<int>();
            for (int i = 0; i < FemaleIconMap.Count; i++)
            {
                tmpFemaleIconMap.Add(FemaleIconMap[i]);
            }
            FemaleIconMap.Remove(FemaleIconMap[myChooseIconTmp]);
            int FemaleIconMapArySize = FemaleIconMap.Count;
            randomI = UnityEngine.Random.Range(0, FemaleIconMapArySize);

            for (int i = 0; i < tmpFemaleIconMap.Count; i++)
            {
                if(tmpFemaleIconMap[i].Equals(FemaleIconMap[randomI]))
                {
                    realI = i;
                    break;
                }
            }
            FemaleIconMap.Remove(tmpFemaleIconMap[realI]);
            FemaleIconMap.Add(myChooseIcon);
        }
        playIconAni(realI);
        playOtherIconAni(realI);
    }

    /// <summary>
    /// Drops the eliminated seat 50 units and fades it out over 0.7 s. It pushes the seat's effect
    /// 5 units deeper, shows a lose title there for 1 s and records the seat. The fade's completion
    /// pays the row and moves on via finishPlayIconAni.
    /// </summary>
    private void playIconAni(int _index)
    {
        TweenParms tParms = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        Vector3 _loc = spPeopleIcon[myChooseStep][_index].transform.localPosition;
        Vector3 _tarLoc = new Vector3(_loc.x, _loc.y - 50f, _loc.z);
        tParms.Prop("localPosition", _tarLoc);
        tParms2.Prop("Color", new Color(0.2f, 0.2f, 0.2f, 0f));
        tParms2.OnComplete(this.finishPlayIconAni);
        HOTween.To(spPeopleIcon[myChooseStep][_index].transform, 0.7f, tParms);
        HOTween.To(spPeopleIcon[myChooseStep][_index], 0.7f, tParms2);

        Vector3 _loc2 = new Vector3(spPeopleWinAni[myChooseStep][_index].transform.localPosition.x, spPeopleWinAni[myChooseStep][_index].transform.localPosition.y, spPeopleWinAni[myChooseStep][_index].transform.localPosition.z + 5f);
        spPeopleWinAni[myChooseStep][_index].transform.localPosition = _loc2;

        GameObject _trophy = this.createTitle(_loseTitle, spPeopleIcon[myChooseStep][_index].gameObject);
        UnityEngine.Object.Destroy(_trophy, 1f);
        loseSeatId.Add(_index);
    }

    /// <summary>
    /// Pays the current row's score before senceThree moves the stack, so the pop appears while the
    /// row is still on screen.
    /// </summary>
    private void finishPlayIconAni()
    {
        showScoreAni(myChooseStep);
        m_state = action.senceThree;
        StartCoroutine(ChangeStep(m_state));
    }


    /// <summary>
    /// Same elimination effect as playIconAni, applied to the player's own seat. Completion leads
    /// to gameover instead of the next row, and the recorded offsets let resetOther undo it.
    /// </summary>
    private void playIconLoseAni(int _index)
    {
        TweenParms tParms = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        Vector3 _loc = spPeopleIcon[myChooseStep][_index].transform.localPosition;
        Vector3 _tarLoc = new Vector3(_loc.x, _loc.y - 50f, _loc.z);
        tParms.Prop("localPosition", _tarLoc);
        tParms2.Prop("Color", new Color(0.2f, 0.2f, 0.2f, 0f));
        tParms2.OnComplete(this.finishPlayIconAni2);
        HOTween.To(spPeopleIcon[myChooseStep][_index].transform, 0.7f, tParms);
        HOTween.To(spPeopleIcon[myChooseStep][_index], 0.7f, tParms2);

        Vector3 _loc2 = new Vector3(spPeopleWinAni[myChooseStep][_index].transform.localPosition.x, spPeopleWinAni[myChooseStep][_index].transform.localPosition.y, spPeopleWinAni[myChooseStep][_index].transform.localPosition.z + 5f);
        spPeopleWinAni[myChooseStep][_index].transform.localPosition = _loc2;

        GameObject _trophy = this.createTitle(_loseTitle, spPeopleIcon[myChooseStep][_index].gameObject);
        UnityEngine.Object.Destroy(_trophy, 1f);
        loseSeatId.Add(_index);
    }

    private void finishPlayIconAni2()
    {
        m_state = action.gameover;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Pulses every icon in the row to scale 1.1 and back after 0.3 s, and shows every seat's
    /// effect. A win title is cloned over each seat except _index and removed after 1 s.
    /// </summary>
    private void playOtherIconAni(int _index)
    {
        TweenParms tParms = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        tParms.Prop("localScale", new Vector3(1.1f, 1.1f, 1.1f));
        tParms2.Prop("localScale", new Vector3(1f, 1f, 1f));
        tParms2.Delay(0.3f);
        for (int i = 0; i < spPeopleIcon[myChooseStep].Length; i++)
        {
            HOTween.To(spPeopleIcon[myChooseStep][i].transform, 0.3f, tParms);
            HOTween.To(spPeopleIcon[myChooseStep][i].transform, 0.3f, tParms2);
            spPeopleWinAni[myChooseStep][i].Color = new Color(1f, 1f, 1f, 1f);
            spPeopleWinAni[myChooseStep][i].PlayAnim("play");
            
            if (i != _index)
            {
                GameObject _trophy = this.createTitle(_winTitle, spPeopleIcon[myChooseStep][i].gameObject);
                Destroy(_trophy, 1f);
            }
        }

    }

    /// <summary>
    /// Advances the stack one row. The top group moves to y -235 * (step + 1), so step 0 gives -235
    /// and step 2 gives -705. Level step+1 goes to its real position, and the finished row's panel
    /// drops to -250. Higher levels rise by 50 + 70 * step (120 at step 1), and level 4 also grows
    /// by 0.15. The top group's completion starts choose.
    /// </summary>
    private void crossMachineAni()
    {
        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        TweenParms tParms2 = new TweenParms();
        TweenParms tParms3 = new TweenParms(); 
        TweenParms tParms4 = new TweenParms();
        Vector3 _tarPos01 = new Vector3(0f, -235f + (myChooseStep * -235f), 0f);
        Vector3 _tarPos02 = new Vector3(0f, -250f, 0f);
        tParms0.Prop("localPosition", _tarPos01);
        tParms0.OnComplete(this.finishCorssMachineAni);
        tParms1.Prop("localPosition", checkCrossPos(myChooseStep));
        tParms2.Prop("localPosition", _tarPos02);

        HOTween.To(_transMoveTop, 1f, tParms0);
        HOTween.To(transBoxLevel[myChooseStep + 1], 1f, tParms1);
        HOTween.To(transPeopleTarget[myChooseStep], 1f, tParms2);

        for (int i = myChooseStep + 2; i < transBoxLevel.Length; i++)
        {
            if (i == 4)
            {          
                Vector3 _scale = new Vector3(transBoxLevel[i].localScale.x + 0.15f, transBoxLevel[i].localScale.y + 0.15f, transBoxLevel[i].localScale.z);
                tParms4.Prop("localScale", _scale);
                HOTween.To(transBoxLevel[i], 1f, tParms4);
            }
            Vector3 _tmpPos = new Vector3(transBoxLevel[i].localPosition.x, transBoxLevel[i].localPosition.y + 50f + (myChooseStep * 70f), transBoxLevel[i].localPosition.z);
            tParms3.Prop("localPosition", _tmpPos);
            HOTween.To(transBoxLevel[i], 1f, tParms3);
        }
    }

    /// <summary>
    /// Maps step 0-3 to topLevelReal_1 to _4, and any other value to the zero vector. It is called
    /// only from senceThree, which follows a promotion at step 0-3.
    /// </summary>
    private Vector3 checkCrossPos(int _myChooseStep)
    {
        Vector3 _realMovePos = Vector3.zero;
        switch (_myChooseStep)
        {
            case 0:
                _realMovePos = topLevelReal_1;
                break;
            case 1:
                _realMovePos = topLevelReal_2;
                break;
            case 2:
                _realMovePos = topLevelReal_3;
                break;
            case 3:
                _realMovePos = topLevelReal_4;
                break;
        }
        return _realMovePos;
    }

    /// <summary>
    /// Shows the pick ribbon at full scale; closeSelectTitle collapses x and y to zero but keeps z
    /// at 1.
    /// </summary>
    private void crossSelectTile()
    {
        _transRibbonTwo.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void closeSelectTitle()
    {
        _transRibbonTwo.transform.localScale = new Vector3(0f, 0f, 1f);
    }

    /// <summary>
    /// Starts the next choose step once the stack has moved up a row.
    /// </summary>
    private void finishCorssMachineAni()
    {
        m_state = action.choose;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Makes both arrows visible and bounces them between their rest positions and (±270, 200) for
    /// as long as the looping tweens run. stopArrowWave hides them, kills the loops and parks them
    /// at y 220.
    /// </summary>
    private void startArrowWave()
    {
        trnasArrow[0].gameObject.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 1f);
        trnasArrow[1].gameObject.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 1f);

        TweenParms tParms0 = new TweenParms();
        TweenParms tParms1 = new TweenParms();
        tParms0.Prop("localPosition", new Vector3(270f, 200f, 0f));
        tParms0.Loops(-1, LoopType.Yoyo);
        tParms1.Prop("localPosition", new Vector3(-270f, 200f, 0f));
        tParms1.Loops(-1, LoopType.Yoyo);
        HOTween.To(trnasArrow[0], 0.3f, tParms0);
        HOTween.To(trnasArrow[1], 0.3f, tParms1);
    }
    
    private void stopArrowWave()
    {
        trnasArrow[0].gameObject.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0f);
        trnasArrow[1].gameObject.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0f);
        HOTween.Kill(trnasArrow[0]);
        HOTween.Kill(trnasArrow[1]);
        trnasArrow[0].localPosition = new Vector3(270f, 220f, 0f);
        trnasArrow[1].localPosition = new Vector3(-270f, 220f, 0f);
    }

    /// <summary>
    /// Clones the given object under BoxLevelMove at (0, -220, -1), with unit scale and no
    /// rotation.
    /// </summary>
    private GameObject createGodMan(GameObject _go)
    {       
        GameObject _cloneObject = null;
        _cloneObject = Instantiate(_go) as GameObject;
        _cloneObject.name = "Clone_" + _go.name;
        _cloneObject.transform.parent = _middle.transform.Find("BoxLevelMove").transform;
        _cloneObject.transform.localPosition = new Vector3(0f, -220f, -1f);
        _cloneObject.transform.localScale = Vector3.one;
        _cloneObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        return _cloneObject;
    }

    /// <summary>
    /// Instantiate uses the icon's local position as a world position. After reparenting to the
    /// icon's parent, the local position is assigned again so the clone sits exactly on the icon in
    /// that parent's space.
    /// </summary>
    private GameObject createTitle(GameObject _go, GameObject _goParent)
    {
        GameObject _cloneGO = null;
        Vector3 _tmpPos = _goParent.transform.localPosition;
        _cloneGO = Instantiate(_go, _tmpPos, Quaternion.identity) as GameObject;
        _cloneGO.name = "reward_" + _go.name;
        _cloneGO.transform.parent = _goParent.transform.parent;
        _cloneGO.transform.localPosition = _tmpPos;
        _cloneGO.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        return _cloneGO;
    }

    /// <summary>
    /// Pays the score of row _index only when it is above zero. It adds the score to the reward
    /// object and to totalScore, then shows the pop and the new total. A zero or negative entry
    /// changes nothing.
    /// </summary>
    private void showScoreAni(int _index)
    {
        if (m_state == action.gameover)
        {
            int _tmp = gameTurnScore[_index];
            if (_tmp > 0)
            {
                _bonusRewardFilmAwards.AddPlayerGotScore(_tmp);
                totalScore += _tmp;
                this.showScore2(_tmp, totalScore, true);
            }
        }
        else
        { 
            int _tmp = gameTurnScore[_index];
            if (_tmp > 0)
            {
                _bonusRewardFilmAwards.AddPlayerGotScore(_tmp);
                totalScore += _tmp;
                this.showScore2(_tmp, totalScore, true);
            }
        }
    }

    /// <summary>
    /// Creates a new score object under the jump anchor on every call: yellow when flag is set,
    /// purple otherwise. It pops scTmp with the "WestEffectPop" effect, plays the coin sound and
    /// writes scTmp2 into the total field.
    /// </summary>
    private void showScore2(int scTmp, int scTmp2, bool flag)
    {
        int _scTmp = scTmp;
        int _scTmp2 = scTmp2;
        GameObject _score2 = UnityEngine.Object.Instantiate(_score) as GameObject;
        _score2.transform.parent = this._scoreBoard.anchorJumpScore.transform;
        _score2.transform.localPosition = Vector3.zero;
        _score2.transform.localScale = Vector3.one;
        if (flag)
        {
            SetScoreColorByStr(_score2, "yellow");
        }
        else
        {
            SetScoreColorByStr(_score2, "purple");
        }
        ShowScore(_score2, _scTmp, "WestEffectPop");
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
        ShowScore(_totalScore, _scTmp2);
    }

    /// <summary>
    /// Places the multiplier panel over the picked side and raises it 50 units over 0.7 s;
    /// completion moves it into the corner.
    /// </summary>
    private void jumpScoreRule()
    {
        TweenParms tParms0 = new TweenParms();
        if (myChoose == MALE)
        {
            _tranMoveScoreRule.localPosition = jumpRuleTarget_Male;
            Vector3 newVec = new Vector3(jumpRuleTarget_Male.x, jumpRuleTarget_Male.y + 50f, jumpRuleTarget_Male.z);
            tParms0.Prop("localPosition", newVec);
        }
        else
        {
            _tranMoveScoreRule.localPosition = jumpRuleTarget_Female;
            Vector3 newVec = new Vector3(jumpRuleTarget_Female.x, jumpRuleTarget_Female.y + 50f, jumpRuleTarget_Female.z);
            tParms0.Prop("localPosition", newVec);
            
        }
        tParms0.OnComplete(this.finishJumpScoreRule);
        HOTween.To(_tranMoveScoreRule, 0.7f, tParms0);
    }

    /// <summary>
    /// Hides the "x" sprite and shrinks the panel to half size at (-500, 345), the start point of
    /// jumpScoreRuleInto's path.
    /// </summary>
    private void finishJumpScoreRule()
    {
        spScoreDoubleRuleAni[2].Color = new Color(1f, 1f, 1f, 0f);

        TweenParms tParms0 = new TweenParms();
        Vector3 newVec = new Vector3(-500f, 345f, -5f);
        tParms0.Prop("localPosition", newVec);
        tParms0.Prop("localScale", new Vector3(0.5f, 0.5f, 1f));
        HOTween.To(_tranMoveScoreRule, 0.5f, tParms0);

    }

    /// <summary>
    /// Shows the "x" again and flies the panel along a curve from the corner to (-400, 330),
    /// scaling it to 0.8. The single-tween sequence kills itself on completion.
    /// </summary>
    private void jumpScoreRuleInto()
    {
        spScoreDoubleRuleAni[2].Color = new Color(1f, 1f, 1f, 1f);

        Sequence scSequence = new Sequence(new SequenceParms()
        .AutoKill(true));

        Vector3[] path = new Vector3[3];
        path[0] = new Vector3(-500f, 345f, -5f);
        path[1] = new Vector3(-430f, 380f, -5f);
        path[2] = new Vector3(-400f, 330f, -5f);


        Tweener tween = HOTween.To(_tranMoveScoreRule, 0.5f,
     new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
     .Prop("localScale", new Vector3(0.8f, 0.8f, 1f))
     .Ease(EaseType.Linear)
     .OnComplete(this.finishJumpScoreRuleInto));

        scSequence.Append(tween);
        scSequence.Play();
    }

    /// <summary>
    /// Parks the panel off screen at x -1200, the same spot resetOther uses, with scale 0.7.
    /// </summary>
    private void finishJumpScoreRuleInto()
    {
        _tranMoveScoreRule.localScale = new Vector3(0.7f, 0.7f, 1f);
        _tranMoveScoreRule.localPosition = new Vector3(-1200f, 0f, 0f);
    }
    
    /// <summary>
    /// Effect sound ids. The numbers form the clip names, so PROMOTION plays "bonus_1" and CHEER
    /// plays "bonus_4".
    /// </summary>
    private enum soundType
    {
        PROMOTION = 1,
        LOSE,
        AWARDS,
        CHEER,
    }

    private void playSound(soundType soundId)
    {
        int _sound = (int)soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", _sound), false);
    }

    /// <summary>
    /// Kills all tweens first, so nothing keeps moving objects while their positions are restored.
    /// It then puts every moved or faded sprite back into its pre-round pose and clears the round
    /// state.
    /// </summary>
    private void resetOther()
    {
        HOTween.Kill();
        gameTurnScore.Clear();
        doubleRule = 0f;
        _mark.SetActive(false);
        _transMoveDown.localPosition = Vector3.zero;

        resetGodManAni();
        HOTween.Kill(_spHalo);
        spSpotLight[0].gameObject.SetActive(true);
        spSpotLight[0].StopAnim();
        spSpotLight[0].SetFrame("play", 0);
        spSpotLight[1].gameObject.SetActive(true);
        spSpotLight[1].StopAnim();
        spSpotLight[1].SetFrame("play", 0);
        spSpotLight[2].gameObject.SetActive(false);
        spSpotLight[2].SetFrame("play", 0);
        spSpotLight[3].gameObject.SetActive(false);
        spSpotLight[3].SetFrame("play", 0);
        spSpotLight3[0].gameObject.SetActive(false);
        spSpotLight3[1].gameObject.SetActive(false);

        spHost[0].color = new Color(1f, 1f, 1f, 0f);
        spHost[1].color = new Color(1f, 1f, 1f, 0f);
        _spLightCycle.Color = new Color(1f, 1f, 1f, 0f);

        transHost[0].localPosition = new Vector3(-100f, -100f, 0f);
        transHost[1].localPosition = new Vector3(100f, -100f, 0f);
        _spRewardPoeple.transform.localPosition = new Vector3(-1500f, -90f, -2f);
        _spHalo.Color = new Color(1f, 1f, 1f, 0f);
        transBoxLevel[0].localPosition = new Vector3(0f, -250f, -12f);
        transBoxLevel[1].localPosition = new Vector3(0f, -250f, -5f);
        transBoxLevel[2].localPosition = new Vector3(0f, -250f, 1f);
        transBoxLevel[3].localPosition = new Vector3(0f, -250f, 7f);
        transBoxLevel[4].localPosition = new Vector3(0f, -700f, 14f);
        transBoxLevel[4].localScale = new Vector3(0.5f, 0.5f, 1f);

        transPeopleTarget[0].localPosition = new Vector3(0f, -250f, 0f);
        transPeopleTarget[1].localPosition = new Vector3(0f, -250f, 0f);
        transPeopleTarget[2].localPosition = new Vector3(0f, -250f, 0f);
        transPeopleTarget[3].localPosition = new Vector3(0f, -250f, 0f);
        _transMovePeople.localPosition = new Vector3(0f, -220f, 0f);

        _tranMoveScoreRule.localPosition = new Vector3(-1200f, 0f, 0f);
        _transMoveTop.localPosition = Vector3.zero;

        for (int i = 0; i < spPeopleAni.Length; i++)
        {
            spPeopleAni[i].StopAnim();
        }

        for (int j = 0; j < 4; j++)
        {
            for (int i = 0; i < spPeopleWinAni[j].Length; i++)
            {
                spPeopleWinAni[j][i].Color = new Color(1f, 1f, 1f, 0f);
            }
        }

        // Rows 0 to myChooseStep, at most four, each had one seat dropped and recorded in
        // loseSeatId. This loop lifts that seat back 50 units, makes it opaque and moves its
        // effect back 5 units. Before any play, myChooseStep is -1 and nothing runs.
        for (int i = 0; i < myChooseStep+1; i++)
        {
            if (i > 3)
            {
                break;
            }
            Vector3 _loc = spPeopleIcon[i][loseSeatId[i]].transform.localPosition;
            Vector3 _tarLoc = new Vector3(_loc.x, _loc.y + 50f, _loc.z);
            spPeopleIcon[i][loseSeatId[i]].transform.localPosition = _tarLoc;
            spPeopleIcon[i][loseSeatId[i]].Color = new Color(1f, 1f, 1f, 1f);

            Vector3 _loc2 = new Vector3(spPeopleWinAni[i][loseSeatId[i]].transform.localPosition.x, spPeopleWinAni[i][loseSeatId[i]].transform.localPosition.y, spPeopleWinAni[i][loseSeatId[i]].transform.localPosition.z - 5f);
            spPeopleWinAni[i][loseSeatId[i]].transform.localPosition = _loc2;  
        }

        myChooseStep = -1;
        myChooseIcon = -1;
        myChooseIconTmp = -1;
        totalScore = 0;
        scoreD = 0;
        loseSeatId.Clear();
        MaleIconMap.Clear();
        FemaleIconMap.Clear();
        // Refills both maps with the five side icons, so row 0 again has one icon per seat.
        for (int i = 0; i < 5; i++)
        {
            MaleIconMap.Add(MaleIcon[i]);
            FemaleIconMap.Add(FemaleIcon[i]);
        }
        IsAddAni = false;
        addSum = 0;
        m_state = action.non;
    }

    /// <summary>
    /// Press feedback: the button scales to _del and greys its sprite over 0.2 s. popBtn restores
    /// white at scale _del; the side buttons use 1.3 and 1.4, the nominee icons 0.9 and 1.0.
    /// </summary>
    private void pushBtn(GameObject _go, float _del)
    {
        HOTween.Kill(_go);
        PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();
        TweenParms tParms0 = new TweenParms();
        tParms0.Prop("localScale", new Vector3(_del, _del, 1f));

        TweenParms tParms1 = new TweenParms();
        tParms1.Prop("Color", new Color(0.5f, 0.5f, 0.5f, 1f));
        HOTween.To(_go.transform, 0.2f, tParms0);
        HOTween.To(_sp, 0.2f, tParms1);
    }

    private void popBtn(GameObject _go, float _del)
    {
        HOTween.Kill(_go);
        PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();
        TweenParms tParms0 = new TweenParms();
        tParms0.Prop("localScale", new Vector3(_del, _del, 1f));

        TweenParms tParms1 = new TweenParms();
        tParms1.Prop("Color", new Color(1f, 1f, 1f, 1f));
        HOTween.To(_go.transform, 0.2f, tParms0);
        HOTween.To(_sp, 0.2f, tParms1);
    }

    #region override BonusGameBase
    /// <summary>
    /// Touches count only in select (side pick) and idle (nominee pick); drags are ignored. Each
    /// "Up" changes m_state right away, so later touches are ignored until the flow returns to
    /// idle.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (m_state == action.select)
        {
            switch (Param._mouseMode)
            { 
                case "Drag":
                    break;
                case "Down":
                    pushBtn(Param._gameObject, 1.3f);
                    break;
                case "Up":
                    stopArrowWave();
                    string _buttonName = Param._gameObject.name;
                    this.popBtn(Param._gameObject, 1.4f);

                    if (_buttonName.Equals("Male"))
                    {
                        myChoose = MALE;
                    }
                    else
                    {
                        myChoose = FEMALE;
                    }                   
                    // The multiplier panel jumps over the picked side while senceOne runs
                    // alongside.
                    jumpScoreRule();
                    m_state = action.senceOne;
                    StartCoroutine(ChangeStep(m_state));
                    break;
            }
        }
        else if (m_state == action.idle)
        {
            switch (Param._mouseMode)
            { 
                case "Drag":
                    break;
                case "Down":
                    pushBtn(Param._gameObject, 0.9f);
                    break;
                case "Up":
                    string _buttonName = Param._gameObject.name;
                    popBtn(Param._gameObject, 1f);

                    // Takes the text after the first underscore as the seat, so "Sprite_3" gives
                    // 3. It indexes the current side's map, whose length matches the row shown.
                    myChooseIconTmp = int.Parse(_buttonName.Split('_')[1]);

                    if (myChoose == MALE)
                    {
                        myChooseIcon = MaleIconMap[myChooseIconTmp];
                    }
                    else
                    {
                        myChooseIcon = FemaleIconMap[myChooseIconTmp];
                    }
                    closeSelectTitle();
                    m_state = action.showTime;
                    StartCoroutine(ChangeStep(m_state));
                    break;
            }
        }
    }
    
    /// <summary>
    /// Builds the scene objects once, then creates a new reward object for this round and reads its
    /// turn scores and multiplier. Init must run before Play, because ChangeStep reads both values.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!this._isCreate)
        {
            Create();
        }
        this._bonusRewardFilmAwards = new cs_BonusRewardFilmAwards(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

        this._bonusRewardFilmAwards.initGameRule();
        this.gameTurnScore = this._bonusRewardFilmAwards.getGameTurnScore;
        this.doubleRule = this._bonusRewardFilmAwards.getDoubleRule;
        // The cast truncates, so a multiplier of 2.5 shows frame 2 on the first digit sprite.
        int _doubleRule = (int)this.doubleRule;
        this.spScoreDoubleRuleAni[0].SetFrame("Number", _doubleRule);
        string _str0 = this.doubleRule.ToString("f1", System.Globalization.CultureInfo.InvariantCulture);
        // This split on '.' relies on the invariant culture in ToString, which always uses a dot
        // as the decimal separator.
        string[] _str1 = _str0.Split('.');
        // Example: 2.5 formats as "2.5", which splits into "2" and "5", giving frame 5. A value
        // such as 2.56 formats as "2.6", so only one decimal digit is ever shown.
        int _doubleRule2 = int.Parse(_str1[1]);
        this.spScoreDoubleRuleAni[1].SetFrame("Number", _doubleRule2);
    }
    
    /// <summary>
    /// Finds every animated child by its path under the three layers, hides what must start hidden
    /// and fills the icon maps. It sets _isCreate last; Start and Init use that flag to call Create
    /// only once.
    /// </summary>
    public override void Create()
    {
        this._isStart = false;
        HOTween.Init(true, true, true);
        this.HideScore(this._score, 10);

        this._mark = _middle.transform.Find("Mark").gameObject;
        this._mark.SetActive(false);
        this._winTitle = _foreground.transform.Find("_WinTitle").gameObject;
        this._loseTitle = _foreground.transform.Find("_LoseTitle").gameObject;
        this._spGodMan = _background.transform.Find("MoveDown/GodMan").GetComponent<PackedSprite>();
        this._transMoveDown = _background.transform.Find("MoveDown").GetComponent<Transform>();
        this._transMoveTop = _middle.transform.Find("BoxLevelMove").GetComponent<Transform>();
        this._spGodManTop = _middle.transform.Find("BoxLevelMove/BoxLevel_4/GodMan").GetComponent<PackedSprite>();
        this._spLightCycle = _background.transform.Find("LightCycle").GetComponent<PackedSprite>();
        this._spRewardPoeple = _background.transform.Find("RewardPoeple").GetComponent<PackedSprite>();
        this._spHalo = _background.transform.Find("RewardPoeple/Halo").GetComponent<PackedSprite>();
        this.spScoreDoubleRuleAni[0] = _foreground.transform.Find("Double/Number0").GetComponent<PackedSprite>();
        this.spScoreDoubleRuleAni[1] = _foreground.transform.Find("Double/Number2").GetComponent<PackedSprite>();
        this.spScoreDoubleRuleAni[2] = _foreground.transform.Find("Double/x").GetComponent<PackedSprite>();
        this._tranMoveScoreRule = _foreground.transform.Find("Double").GetComponent<Transform>();
        this._transRibbonTwo = _foreground.transform.Find("Ribbon2").GetComponent<Transform>();
        this.trnasArrow[0] = _foreground.transform.Find("_Arrow_0").GetComponent<Transform>();
        this.trnasArrow[1] = _foreground.transform.Find("_Arrow_1").GetComponent<Transform>();

        this.spSpotLight[0] = _background.transform.Find("RightSpot/SpotLigthAni").GetComponent<PackedSprite>();
        this.spSpotLight[1] = _background.transform.Find("LeftSpot/SpotLigthAni").GetComponent<PackedSprite>();
        this.spSpotLight[2] = _background.transform.Find("RightSpot/SpotLigthAni2").GetComponent<PackedSprite>();
        this.spSpotLight[2].gameObject.SetActive(false);
        this.spSpotLight[3] = _background.transform.Find("LeftSpot/SpotLigthAni2").GetComponent<PackedSprite>();
        this.spSpotLight[3].gameObject.SetActive(false);
        this.spSpotLight3[0] = _background.transform.Find("RightSpot/SpotLigthAni3").GetComponent<PackedSprite>();
        this.spSpotLight3[1] = _background.transform.Find("LeftSpot/SpotLigthAni3").GetComponent<PackedSprite>();
        this.spSpotLight3[0].gameObject.SetActive(false);
        this.spSpotLight3[1].gameObject.SetActive(false);

        this.transSpotLightCycleAni[0] = _background.transform.Find("RewardPoeple/RightSpotLigth_0").GetComponent<Transform>();
        this.transSpotLightCycleAni[1] = _background.transform.Find("RewardPoeple/RightSpotLigth_1").GetComponent<Transform>();
        this.transSpotLightCycleAni[2] = _background.transform.Find("RewardPoeple/LeftSpotLigth_0").GetComponent<Transform>();
        this.transSpotLightCycleAni[3] = _background.transform.Find("RewardPoeple/LeftSpotLigth_1").GetComponent<Transform>();
        this.transSpotLightCycleAni[0].gameObject.SetActive(false);
        this.transSpotLightCycleAni[1].gameObject.SetActive(false);
        this.transSpotLightCycleAni[2].gameObject.SetActive(false);
        this.transSpotLightCycleAni[3].gameObject.SetActive(false);

        for (int i = 0; i < spStar.Length; i++)
        {
            this.spStar[i] = _background.transform.Find("MoveDown/StarLigth" + i).GetComponent<PackedSprite>();
            this.spStarTop[i] = _middle.transform.Find("BoxLevelMove/BoxLevel_4/StarLigth" + i).GetComponent<PackedSprite>();
        }
        this.transHost[0] = _middle.transform.Find("Host/Female").GetComponent<Transform>();
        this.transHost[1] = _middle.transform.Find("Host/Male").GetComponent<Transform>();
        this.spHost[0] = _middle.transform.Find("Host/Female").GetComponent<PackedSprite>();
        this.spHost[1] = _middle.transform.Find("Host/Male").GetComponent<PackedSprite>();
        for (int i = 0; i < spPeopleAni.Length; i++)
        {
            this.spPeopleAni[i] = _middle.transform.Find("PeopleTmp/People" + i).GetComponent<PackedSprite>();
        }
        this._transMovePeople = _middle.transform.Find("PeopleTmp").GetComponent<Transform>();
        
        for (int i = 0; i < transBoxLevel.Length; i++)
        {
            this.transBoxLevel[i] = _middle.transform.Find("BoxLevelMove/BoxLevel_" + i).GetComponent<Transform>();
        }
        for (int i = 0; i < transPeopleTarget.Length; i++)
        {
            this.transPeopleTarget[i] = _foreground.transform.Find("PeopleLevel_" + i).GetComponent<Transform>();
        }
        // Rows get 5, 4, 3 and 2 seats, one fewer per level, matching the map lengths
        // setMyChooseIcon uses.
        this.spPeopleIcon[0] = new PackedSprite[5];
        this.spPeopleWinAni[0] = new PackedSprite[5];
        for (int i = 0; i < spPeopleIcon[0].Length; i++)
        {
            this.spPeopleIcon[0][i] = _foreground.transform.Find("PeopleLevel_0/Sprite_" + i).GetComponent<PackedSprite>();
            this.spPeopleWinAni[0][i] = _foreground.transform.Find("PeopleLevel_0/Sprite_" + i + "/Effect").GetComponent<PackedSprite>();
        }
        this.spPeopleIcon[1] = new PackedSprite[4];
        this.spPeopleWinAni[1] = new PackedSprite[4];
        for (int i = 0; i < spPeopleIcon[1].Length; i++)
        {
            this.spPeopleIcon[1][i] = _foreground.transform.Find("PeopleLevel_1/Sprite_" + i).GetComponent<PackedSprite>();
            this.spPeopleWinAni[1][i] = _foreground.transform.Find("PeopleLevel_1/Sprite_" + i + "/Effect").GetComponent<PackedSprite>();
        }
        this.spPeopleIcon[2] = new PackedSprite[3];
        this.spPeopleWinAni[2] = new PackedSprite[3];
        for (int i = 0; i < spPeopleIcon[2].Length; i++)
        {
            this.spPeopleIcon[2][i] = _foreground.transform.Find("PeopleLevel_2/Sprite_" + i).GetComponent<PackedSprite>();
            this.spPeopleWinAni[2][i] = _foreground.transform.Find("PeopleLevel_2/Sprite_" + i + "/Effect").GetComponent<PackedSprite>();
        }
        this.spPeopleIcon[3] = new PackedSprite[2];
        this.spPeopleWinAni[3] = new PackedSprite[2];
        for (int i = 0; i < spPeopleIcon[3].Length; i++)
        {
            this.spPeopleIcon[3][i] = _foreground.transform.Find("PeopleLevel_3/Sprite_" + i).GetComponent<PackedSprite>();
            this.spPeopleWinAni[3][i] = _foreground.transform.Find("PeopleLevel_3/Sprite_" + i + "/Effect").GetComponent<PackedSprite>();
        }

        // Seat effects stay transparent until playOtherIconAni makes them visible.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < spPeopleWinAni[i].Length; j++)
            {
                spPeopleWinAni[i][j].Color = new Color(1f,1f,1f,0f);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            MaleIconMap.Add(MaleIcon[i]);
            FemaleIconMap.Add(FemaleIcon[i]);
        }

        // A clone of the score prefab, placed under the scoreboard's total anchor, serves as the
        // running total for showScore2 and Update.
        this._scoreBoard = new ScoreBoard();
        this._scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
        this._totalScore = (UnityEngine.Object.Instantiate(this._score) as GameObject);
        this._totalScore.transform.parent = this._scoreBoard.anchorTotalScore.transform;
        this._totalScore.transform.localPosition = Vector3.zero;
        this._totalScore.transform.localScale = Vector3.one;
        this.ShowScore(this._totalScore, 0);

        this._isCreate = true;
    }

    /// <summary>
    /// Starts the round at the start step, which hands on to select.
    /// </summary>
    public override void Play()
    {
        this._isStart = true;
        m_state = action.start;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Reports the paid score and line bet and sends the collect message. It then starts the
    /// CheckSkipEnd coroutine by name.
    /// </summary>
    public override void End()
    {
        base._bonusGame_info.SetEndInfo(this._bonusRewardFilmAwards.GetPlayerGotScore(), this._bonusRewardFilmAwards.GetLineBet());
        this._bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardFilmAwards.GetPlayerNowTotalReward());

        this._isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Restores the scene, sends the leave message with the current total, then resets and releases
    /// the reward object before showing the slot again.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardFilmAwards.GetPlayerNowTotalReward());

        this._bonusRewardFilmAwards.reset();
        this._bonusRewardFilmAwards = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Restores the scene state, zeroes the total display and sets the info panel to its start
    /// state.
    /// </summary>
    public override void Reset()
    {
        this.resetOther();
        this.ShowScore(this._totalScore, 0);
        this._bonusGame_info.SetStartInfo();
    }

    /// <summary>
    /// Passes the automatic end score request to the reward object.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardFilmAwards.SetPlayerAutoScore();
    }
    #endregion

    /// <summary>
    /// Looks up the two score anchors under the scoreboard object given to Create. showScore2 uses
    /// the jump anchor for pop-up scores, and the total anchor holds the running total.
    /// </summary>
    private class ScoreBoard
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

        public GameObject anchorJumpScore
        {
            get
            {
                return _anchorJumpScore;
            }
        }

        public GameObject anchorTotalScore
        {
            get
            {
                return _anchorTotalScore;
            }
        }

        public ScoreBoard()
        {

        }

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
