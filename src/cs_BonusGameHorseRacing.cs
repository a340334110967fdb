/*
 * Runs a five-horse bonus race: the player picks a lane on a selection screen, a scripted race
 * plays out, and a score board then shows each horse's base score, multiplier and total before the
 * result is sent and the game ends. ChangeStep is a small state machine keyed by m_state, and each
 * step starts the next one after timed waits. The score board steps chain themselves instead:
 * showBaseScore, showMultiRate, MoveMultiRate and ShowAllScore each start the next, and the last
 * one calls playEnd. HorseList and HorseButtonList are indexed by lane, with the five horses
 * shuffled into lanes once in Create, and every score comes from the cs_BonusRewardHorseRacing
 * object built in Init. Motion is done with HOTween tweens on localPosition, and Reset kills every
 * tween and restores the selection layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using System.Linq;
using System;

/// <summary>
/// Relies on the base class for the _background, _middle and _foreground roots, the _score prefab,
/// the _bonusGame_info panel and the _isCreate and _isStart flags.
/// </summary>
public class cs_BonusGameHorseRacing : cs_AbstractBonusGameBase {

	private Camera mainCamera;
	private cs_BonusRewardHorseRacing _HorseRacingReward;

	private Transform SelectSence;
	private Transform RaceTrackSence;
	private Transform FinishLineSence;
	private Transform Fence;

	/// <summary>
	/// Indexed by lane: 0 is the top lane (y -200) and 4 the bottom (y -680). The same lane index
	/// is used for HorseButtonList, BaseScore and the reward's HorseRank, HorseBaseScore and
	/// AllScore arrays.
	/// </summary>
	private NPC[] HorseList = new NPC[5];
	/// <summary>
	/// Named references to each horse whatever lane it was shuffled into. HorseResultPlay compares
	/// lane entries against Horse4 and Horse5 by reference to give those two their own behaviour.
	/// </summary>
	private NPC Horse1;
	private NPC Horse2;
	private NPC Horse3;
	private NPC Horse4;
	private NPC Horse5;

	/// <summary>
	/// Wraps the ten gate sprites under the Fence node. The Fence transform is the same node and is
	/// what slides away once the race starts.
	/// </summary>
	private NPC FenceList;
	private NPC Fence1;

	private Button[] HorseButtonList = new Button[5];
	private Button Horse1Button;
	private Button Horse2Button;
	private Button Horse3Button;
	private Button Horse4Button;
	private Button Horse5Button;

	/// <summary>
	/// Rank numerals on the score board; Number[i] is the child "Num(i+1)".
	/// </summary>
	private Transform[] Number = new Transform[5];
	/// <summary>
	/// One digit display per lane. It shows the base score on the selection screen and the result
	/// board, and later the total from ShowAllScore.
	/// </summary>
	private GameObject[] BaseScore = new GameObject[5];
	/// <summary>
	/// Whole part of each multiplier; the tenths digit goes in MultiRate_DotR. Both, with Dot and
	/// Multi_X, are children of Multi[i], so moving Multi[i] moves the whole multiplier.
	/// </summary>
	private GameObject[] MultiRate_DotL = new GameObject[5];
	private GameObject[] MultiRate_DotR = new GameObject[5];
	private GameObject[] Dot = new GameObject[5];
	private GameObject[] Multi_X = new GameObject[5];
	private Transform[] Multi = new Transform[5];

	private Transform WoodRank;
	private Transform Arrow;
	private Transform SelectWords;
	private Transform ScoreBoard;
	private Transform Crown;
	private Transform GrassAndRail;
	private Transform Forest;
	private Transform Sky;

	private GameObject _dot;
	private GameObject _x;

	private Transform PeopleClap;
	/// <summary>
	/// The sixteen crowd sprites under Clap_People, animated together by peopleClapUp.
	/// </summary>
	private GameObject[] _people = new GameObject[16];

	/// <summary>
	/// Display order of lanes on the result board: the player's lane first, then the other lanes by
	/// rank. showBaseScore fills it, showMultiRate and ShowAllScore read it, and resetOther must
	/// clear it before the next round.
	/// </summary>
	private List<int> trackByRank = new List<int>();

	void Start () {

		// Initializes only when nothing has set the game up before Unity calls Start, using these
		// fixed level, play, reward-parameter and container values.
		if (!_isCreate) {
			int[] paramData = new int[4]{ 300, 1, 5000 , 30 };
			Init(1,2,paramData,30);
		}
	}

	/// <summary>
	/// Holds the current action value; -1 until Play. TouchAction accepts a pick only while this is
	/// 1 (select).
	/// </summary>
	private int m_state = -1;

	private enum action : int {
		start = 0,
		select = 1,
		race_Start = 2,
		race_End = 3,
		showScoreBoard = 4,
		gameover = 11
	}

	/// <summary>
	/// The numeric value picks the clip name in playSound and stopSound.
	/// </summary>
	private enum soundType : int {
		RUNFAST = 1,
		HORSERUN = 2,
		OPENFENCE = 3,
		TIRED = 4,
		CLAMP = 5
	};

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
			}
		}
	}

	private void playSound(soundType soundId)
	{
		// The clip name is built from the enum value, e.g. HORSERUN (2) gives "bonus_2".
		int ptId = (int)soundId;
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", ptId), false);
	}

	private void stopSound(soundType soundId)
	{
		int ptId = (int)soundId;
		cs_main.getInstance.getCsAudioM.stopEffectSound(string.Format("bonus_{0}", ptId));
	}

	/// <summary>
	/// Each case runs one phase, then starts a new ChangeStep coroutine for the next phase rather
	/// than looping. The earlier coroutine then just finishes its trailing wait.
	/// </summary>
	private IEnumerator ChangeStep(int step)
    {
        int _step = step;
        switch (_step)
        {

        case (int)action.start://START

                // The start step has no visuals of its own and goes straight on to select.
                m_state = 1;
                StartCoroutine(ChangeStep(m_state));
            break;

        case (int)action.select://SELECT

                // Waits here for a touch; TouchAction moves the game on to race_Start.
                selectHorse();

            yield return new WaitForSeconds(0.03f);
            break;

        // Timeline from the pick: 0 s scenes swap and horses line up, 0.5 s crowd, 2.0 s gates
        // open, 2.2 s horses run to x=400, 2.9 s background scrolls and horses spread out, 6.9 s
        // horses move to their final positions, 8.9 s race_End begins.
        case (int)action.race_Start:

                changeSenceToRace();
                setHorseReady();
            yield return new WaitForSeconds(0.5f);

            peopleClapUp();
            yield return new WaitForSeconds(1.5f);

            openTheFence();
            yield return new WaitForSeconds(0.2f);

            HorseRacing();
            yield return new WaitForSeconds(0.7f);


            loopSence();
            FenceOut();
            // The 4 s spread tween here matches the 4 s wait below, so HorseResultPlay reads the
            // positions where this tween left the horses.
            HorseRandomPlay();
            yield return new WaitForSeconds(4f);

            HorseResultPlay();
            // Only 2 s of the 3.2 s final tweens have passed when race_End starts, so the horses
            // are still moving as the finish line comes in.
            yield return new WaitForSeconds(2f);

                m_state = (int)action.race_End;
                StartCoroutine(ChangeStep(m_state));
            break;

        case (int)action.race_End:

                // The finish line slides in over 1.5 s, and the horses are sent off the track 1.4
                // s later.
                EndingRace();
            yield return new WaitForSeconds(1.4f);

            peopleClapUp();
            HorseOutRaceTrack();

            // Stops the endless scroll loops from loopSence, and the finish line tween, so the
            // background halts as the horses leave.
            HOTween.Kill(FinishLineSence);
            HOTween.Kill(GrassAndRail);
            HOTween.Kill(Forest);
            HOTween.Kill(Sky);

            stopSound(soundType.HORSERUN);
            yield return new WaitForSeconds(2f);

                m_state = (int)action.showScoreBoard;
                StartCoroutine(ChangeStep(m_state));
            break;

        case (int)action.showScoreBoard:

                // Score board slides in, and 2 s later the score board coroutine chain begins.
                showResult();
            yield return new WaitForSeconds(2f);

            StartCoroutine(showBaseScore());
            break;

        case (int)action.gameover:
                // Reached through playEnd once ShowAllScore has sent the score.
                End();

                break;
        }

        yield return new WaitForSeconds(0.5f);
    }

    //SELECT
    private void selectHorse()
    {
        int AdjX;
        int sco;
        for (int i = 0; i < 5; i++)
        {
            AdjX = 0;
            // Spaces the buttons 250 units apart: lane 0 at x=-40, lane 4 at x=960. The 180° Y
            // rotation flips them to face the other way.
            HorseButtonList[i].G_obj.transform.localPosition = new Vector3(-40 + i * 250, -636f, -6f);
            HorseButtonList[i].G_obj.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

            sco = _HorseRacingReward.HorseBaseScore[i];
            // Shifts shorter numbers left: 30 units below 100, 14 units for 100 to 999, none from
            // 1000. For example, a score of 50 in lane 2 lands at 1437+502-30 = 1909.
            if (sco < 100 ) 
            {
                AdjX = 30;
            }
            else if(sco >= 100 && sco < 1000)
            {
                AdjX = 14;
            }
            ShowScore(BaseScore[i], sco);
            BaseScore[i].transform.localPosition = new Vector3(1437 + i * 251 - AdjX, 253f, -10f);
        }

        SelectWords.localPosition = new Vector3(1900, 750, -6f);
        PackedSprite words = SelectWords.GetComponent<PackedSprite>();
        TweenParms alpha = new TweenParms();
        // Fades the prompt between full and half alpha every 0.5 s forever. Only the global
        // HOTween.Kill in resetOther stops it.
        alpha.Prop("Color", new Color(1f, 1f, 1f, 0.5f));
        alpha.Loops(-1, LoopType.YoyoInverse);
        HOTween.To(words, 0.5f, alpha);
    }

    //RACEstart:change position to Race scence
    private void changeSenceToRace()
    {
        // Swaps the selection and race scenes and drops the selection UI and all buttons to
        // y=-900. resetOther reverses these positions.
        SelectSence.localPosition     = new Vector3(0f, -900f, 0f);
        RaceTrackSence.localPosition  = new Vector3(0f, 0f, 0f);
        WoodRank.localPosition        = new Vector3(-900f, -900, 0f);
        SelectWords.localPosition     = new Vector3(-900f, -900f, 0f);
        Horse1Button.G_obj.transform.localPosition = new Vector3(-1400f, -900f, 0f);
        Horse2Button.G_obj.transform.localPosition = new Vector3(-1160f, -900f, 0f);
        Horse3Button.G_obj.transform.localPosition = new Vector3(-920f, -900f, 0f);
        Horse4Button.G_obj.transform.localPosition = new Vector3(-680f, -900f, 0f);
        Horse5Button.G_obj.transform.localPosition = new Vector3(-440f, -900f, 0f);
        
        
    }

    //RACEstart:setHorerPositoin
    private void setHorseReady()
    {
        // Each lane has a fixed y and z pair that every later horse tween repeats, so horses never
        // leave their lane.
        HorseList[0].G_obj.transform.localPosition = new Vector3(-120f, -200f, -4.4f);
        HorseList[1].G_obj.transform.localPosition = new Vector3(-120f, -320f, -4.5f);
        HorseList[2].G_obj.transform.localPosition = new Vector3(-120f, -440f, -4.6f);
        HorseList[3].G_obj.transform.localPosition = new Vector3(-120f, -560f, -4.7f);
        HorseList[4].G_obj.transform.localPosition = new Vector3(-120f, -680f, -4.8f);

        Fence.localPosition = new Vector3(-210f, -1010f, -4.8f);
    }

    //RACEstart:people clap
    private void peopleClapUp()
    {
        // Raises the crowd 280 units over 0.3 s and lowers it again after a 1.5 s delay while
        // every crowd sprite plays "clap".
        PeopleClap.localPosition = new Vector3(1550f, -85f, -10f);
        for (int i = 0; i < 16; i++)
        {
            PackedSprite peopleClaps = _people[i].GetComponent<PackedSprite>();
            peopleClaps.PlayAnim("clap");
        }

        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        parms1.Prop("localPosition", new Vector3(1550f, 195f, -10f));
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", new Vector3(1550f, -85f, -10f));
        parms2.Ease(EaseType.Linear);
        parms2.Delay(1.5f);
        playSound(soundType.CLAMP);
        HOTween.To(PeopleClap, 0.3f, parms1);
        HOTween.To(PeopleClap, 0.3f, parms2);
    }

    //RACEstart:open the Fence
    private void openTheFence()
    {
        playSound(soundType.OPENFENCE);
        // Indices 0 to 9 are the ten gate children in the order given in Create: five left, then
        // five right.
        for (int i = 0; i < 10; i++)
        {
            FenceList.setAni("open", i);
        }
    }

    //RACE:go
    private void HorseRacing()
    {
        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();
        TweenParms parms5 = new TweenParms();

        // All lanes reach x=400 in 0.7 s, the same length as the wait that follows in ChangeStep.
        parms1.Prop("localPosition", new Vector3(400f, -200f, -4.4f));
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", new Vector3(400f, -320f, -4.5f));
        parms2.Ease(EaseType.Linear);
        parms3.Prop("localPosition", new Vector3(400f, -440f, -4.6f));
        parms3.Ease(EaseType.Linear);
        parms4.Prop("localPosition", new Vector3(400f, -560f, -4.7f));
        parms4.Ease(EaseType.Linear);
        parms5.Prop("localPosition", new Vector3(400f, -680f, -4.8f));
        parms5.Ease(EaseType.Linear);

        HorseList[0].setAni("Run");
        HorseList[1].setAni("Run");
        HorseList[2].setAni("Run");
        HorseList[3].setAni("Run");
        HorseList[4].setAni("Run");
        HOTween.To(HorseList[0].G_obj.transform, 0.7f, parms1);
        HOTween.To(HorseList[1].G_obj.transform, 0.7f, parms2);
        HOTween.To(HorseList[2].G_obj.transform, 0.7f, parms3);
        HOTween.To(HorseList[3].G_obj.transform, 0.7f, parms4);
        HOTween.To(HorseList[4].G_obj.transform, 0.7f, parms5);
        playSound(soundType.HORSERUN);
    }

    //RACE:loop the forest
    private void loopSence()
    {
        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();
        // Scroll speeds: grass 400 units per 0.5 s, forest 588.8 per 0.8 s. Restart snaps each
        // layer back to its start position every loop.
        parms1.Prop("localPosition", new Vector3(-400f, 0f, 0f)).Loops(-1, LoopType.Restart);
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", new Vector3(-588.8f, 0f, 0f)).Loops(-1, LoopType.Restart);
        parms2.Ease(EaseType.Linear);

        HOTween.To(GrassAndRail.transform, 0.5f, parms1);
        HOTween.To(Forest.transform, 0.8f, parms2);
        // Sky reuses the forest parameters but at 3 s per loop, so it scrolls slower than the
        // forest.
        HOTween.To(Sky.transform, 3f, parms2);
    }

    //RACE:close the fence
    private void FenceOut()
    {
        TweenParms parms1 = new TweenParms();
        // Slides the gate 400 units left, from x=-210 to -610, over 0.5 s.
        parms1.Prop("localPosition", new Vector3(-610f, -1010f, -4.8f));
        parms1.Ease(EaseType.Linear);
        HOTween.To(Fence, 0.5f, parms1);
    }

    //RACE:horse going
    private void HorseRandomPlay()
    {
        ArrayList HorList = new ArrayList();
        HorList = RandomFunc();
        // Range with int arguments excludes the maximum, so each value is 0 to 799.
        float r1 = UnityEngine.Random.Range(0, 800);
        float r2 = UnityEngine.Random.Range(0, 800);
        float r3 = UnityEngine.Random.Range(0, 800);
        float r4 = UnityEngine.Random.Range(0, 800);
        float r5;
        // Both branches amount to r5 = clamp(1600 - (r1+r2+r3+r4), 0, 800). For example,
        // 100+200+300+400 = 1000 gives r5 = 600, a sum of 2000 gives 0 and a sum of 500 gives 800.
        if (r1 + r2 + r3 + r4 - 1600 > 0 )
        {
            r5 = Mathf.Max(0f, -(r1 + r2 + r3 + r4 - 1600));
        }
        else
        {
            r5 = Mathf.Min(800f, -(r1 + r2 + r3 + r4 - 1600));
        }

        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();
        TweenParms parms5 = new TweenParms();

        parms1.Prop("localPosition", new Vector3(r1, -200f, -4.4f));
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", new Vector3(r2, -320f, -4.5f));
        parms2.Ease(EaseType.Linear);
        parms3.Prop("localPosition", new Vector3(r3, -440f, -4.6f));
        parms3.Ease(EaseType.Linear);
        parms4.Prop("localPosition", new Vector3(r4, -560f, -4.7f));
        parms4.Ease(EaseType.Linear);
        parms5.Prop("localPosition", new Vector3(r5, -680f, -4.8f));
        parms5.Ease(EaseType.Linear);

        HOTween.To(HorseList[0].G_obj.transform, 4f, parms1);
        HOTween.To(HorseList[1].G_obj.transform, 4f, parms2);
        HOTween.To(HorseList[2].G_obj.transform, 4f, parms3);
        HOTween.To(HorseList[3].G_obj.transform, 4f, parms4);
        HOTween.To(HorseList[4].G_obj.transform, 4f, parms5);
    }

    private void HorseResultPlay()
    {
        int[] tempRace = new int[5] { 0 , 0 , 0 , 0 , 0 };
        // Read here, seconds after TouchAction called computeMultiRate. HorseRank[i] is the
        // finishing rank of lane i, counting from 1.
        int[] _rank = _HorseRacingReward.HorseRank;
        int horse4Index = -1;
        bool horse4cross = false;
        for (int i = 0; i < 5; i++)
        {
            // Rank 1 ends at 550 to 649, rank 3 at 350 to 449 and rank 5 at 150 to 249. The bands
            // do not overlap, so a better rank always ends further right.
            tempRace[i] = UnityEngine.Random.Range(550-(_rank[i]-1)*100, 650-(_rank[i]-1)*100);
        }

        for (int i = 0; i < 5; i++)
        {
            // Ranks 1 and 2 get a sprint animation when they must cover more than 300 units.
            // Horse4 is skipped because it gets its own jump below.
            if (_rank[i] == 1 || _rank[i] == 2)
            {
                if (HorseList[i] == Horse4) continue;

                // For example, a horse at x=150 with a target of 600 gives 150-600 = -450, which
                // is below -300, so it plays "Run Fast".
                if (HorseList[i].G_obj.transform.localPosition.x - tempRace[i] < -300f)
                {
                    HorseList[i].setAni("Run Fast");
                    if (HorseList[i] == Horse5)
                    {
                        playSound(soundType.RUNFAST);                    
                    }
                }
                
            }
        }

        for (int i = 0; i < 5; i++)
        {
            if(HorseList[i] == Horse5)
            {
                // Horse5 tires when it must fall back at least 200 units. For example, x=700 with
                // a target of 300 gives 400.
                if (HorseList[i].G_obj.transform.localPosition.x - tempRace[i] >= 200f)
                {
                    HorseList[i].setAni("Tired");
                    playSound(soundType.TIRED);
                }
            }

            if (HorseList[i] == Horse4)
            {
                horse4Index = i;
                // Horse4 jumps instead of sprinting when more than 300 units behind its target.
                if (HorseList[i].G_obj.transform.localPosition.x - tempRace[i] < -300f)//prepare to jump
                {
                    float height = HorseList[i].G_obj.transform.localPosition.y + 400f;
                    float Horse4OriginX = tempRace[i] - HorseList[i].G_obj.transform.localPosition.x;
                    // For example, x=100 and target 560 give Horse4OriginX 460 and JumpX 230, so
                    // the apex is (330, y+400) and the landing is (560, y).
                    float Horse4JumpX = Horse4OriginX / 2;

                    TweenParms parms1 = new TweenParms();
                    TweenParms parms2 = new TweenParms();
                    TweenParms parms3 = new TweenParms();
                    // The z value -4.4 - 0.1*i repeats the lane's depth from setHorseReady.
                    parms1.Prop("localPosition", new Vector3(HorseList[i].G_obj.transform.localPosition.x + Horse4JumpX, height, -4.4f - 0.1f*i));
                    parms1.Ease(EaseType.Linear);
                    // Rising runs from 0.15 s to 0.55 s and falling from 0.55 s to 0.95 s, so the
                    // two tweens on the same transform run one after the other.
                    parms1.Delay(0.15f);
                    parms2.Prop("localPosition", new Vector3(tempRace[i], height - 400f, -4.4f - 0.1f * i));
                    parms2.Ease(EaseType.Linear);
                    parms2.Delay(0.55f);

                    // Swaps Horse4's animation frames in step with the jump tweens started just
                    // below.
                    StartCoroutine(Horse4JumpDelay());

                    HOTween.To(HorseList[i].G_obj.transform, 0.4f, parms1);
                    HOTween.To(HorseList[i].G_obj.transform, 0.4f, parms2);

                    horse4cross = true;
                }
            }
        }

        TweenParms parms11 = new TweenParms();
        TweenParms parms12 = new TweenParms();
        TweenParms parms13 = new TweenParms();
        TweenParms parms14 = new TweenParms();
        TweenParms parms15 = new TweenParms();

        parms11.Prop("localPosition", new Vector3(tempRace[0], -200f, -4.4f));
        parms11.Ease(EaseType.Linear);
        parms12.Prop("localPosition", new Vector3(tempRace[1], -320f, -4.5f));
        parms12.Ease(EaseType.Linear);
        parms13.Prop("localPosition", new Vector3(tempRace[2], -440f, -4.6f));
        parms13.Ease(EaseType.Linear);
        parms14.Prop("localPosition", new Vector3(tempRace[3], -560f, -4.7f));
        parms14.Ease(EaseType.Linear);
        parms15.Prop("localPosition", new Vector3(tempRace[4], -680f, -4.8f));
        parms15.Ease(EaseType.Linear);

        // The 3.2 s tween is left off only for Horse4's lane, and only when the jump was set up,
        // so that lane is moved by the two jump tweens alone.
        if (horse4Index != 0 || !horse4cross)
        {
            HOTween.To(HorseList[0].G_obj.transform, 3.2f, parms11);
        }
        if (horse4Index != 1 || !horse4cross)
        {
            HOTween.To(HorseList[1].G_obj.transform, 3.2f, parms12);
        }
        if (horse4Index != 2 || !horse4cross)
        {
            HOTween.To(HorseList[2].G_obj.transform, 3.2f, parms13);
        }
        if (horse4Index != 3 || !horse4cross)
        {
            HOTween.To(HorseList[3].G_obj.transform, 3.2f, parms14);
        }
        if (horse4Index != 4 || !horse4cross)
        {
            HOTween.To(HorseList[4].G_obj.transform, 3.2f, parms15);
        }
    }

    //RACEend:Ending
    private void EndingRace()
    {
        TweenParms parms1 = new TweenParms();
        parms1.Prop("localPosition", new Vector3(60f, 0f, 0f));
        parms1.Ease(EaseType.Linear);
        // Places the finish line off to the right at x=1240, then slides it in to x=60.
        FinishLineSence.localPosition = new Vector3(1240f, 0f, 0f);
        HOTween.To(FinishLineSence, 1.5f, parms1);
    }

    //RACEend:horse go out
    private void HorseOutRaceTrack()
    {
        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();
        TweenParms parms5 = new TweenParms();

        // Sends every lane to x=1400 in 1 s, keeping each lane's y and z.
        parms1.Prop("localPosition", new Vector3(1400f, -200f, -4.4f));
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", new Vector3(1400f, -320f, -4.5f));
        parms2.Ease(EaseType.Linear);
        parms3.Prop("localPosition", new Vector3(1400f, -440f, -4.6f));
        parms3.Ease(EaseType.Linear);
        parms4.Prop("localPosition", new Vector3(1400f, -560f, -4.7f));
        parms4.Ease(EaseType.Linear);
        parms5.Prop("localPosition", new Vector3(1400f, -680f, -4.8f));
        parms5.Ease(EaseType.Linear);

        HOTween.To(HorseList[0].G_obj.transform, 1f, parms1);
        HOTween.To(HorseList[1].G_obj.transform, 1f, parms2);
        HOTween.To(HorseList[2].G_obj.transform, 1f, parms3);
        HOTween.To(HorseList[3].G_obj.transform, 1f, parms4);
        HOTween.To(HorseList[4].G_obj.transform, 1f, parms5);
    }

    //show Result
    private void showResult()
    {
        Vector3[] RankNumberPos = new Vector3[5];
        RankNumberPos[0] = new Vector3(7f, 139f, -0.6f);
        RankNumberPos[1] = new Vector3(-327f, -52f, -0.6f);
        RankNumberPos[2] = new Vector3(-75f, -52f, -0.6f);
        RankNumberPos[3] = new Vector3(174f, -52f, -0.6f);
        RankNumberPos[4] = new Vector3(425f, -52f, -0.6f);

        Vector3[] CrownoNumberPos = new Vector3[5];
        CrownoNumberPos[0] = new Vector3(-4f, 240f, -1f);
        CrownoNumberPos[1] = new Vector3(-340f, 2f, -1f);
        CrownoNumberPos[2] = new Vector3(89f, 2f, -1f);
        CrownoNumberPos[3] = new Vector3(162.3f, 2f, -1f);
        CrownoNumberPos[4] = new Vector3(411.5f, 2f, -1f);

        // PlayerRank counts from 1, while Number indices count from 0.
        int PlayerRank = _HorseRacingReward.PlayerRank;
        Number[PlayerRank-1].transform.localPosition = RankNumberPos[0];

        // The other four numerals fill the small slots in index order. For example, with
        // PlayerRank 3, Number[0], [1], [3] and [4] go to slots 1 to 4.
        int arr = 1;
        for (int i = 0; i < 5; i++)
        {
            if (i != PlayerRank - 1)
            {
                Number[i].transform.localPosition = RankNumberPos[arr];
                Number[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                arr++;
            }
        }

        // When the player is not first, Number[0] is never skipped and always lands in slot 1,
        // which is where the crown goes at 0.8 scale.
        if (PlayerRank == 1)
        {
            Crown.localPosition = CrownoNumberPos[0];
            Crown.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            Crown.localPosition = CrownoNumberPos[1];
            Crown.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        // Starts the board below the screen and slides it up to y=-550 in 1 s.
        ScoreBoard.localPosition = new Vector3(360, -1400, -7);
        TweenParms parms1 = new TweenParms();
        parms1.Prop("localPosition", new Vector3(360, -550, -7));
        HOTween.To(ScoreBoard, 1f, parms1);
    }

    //show
    private IEnumerator showBaseScore()
    {
        int tempRank = 1;

        Vector3[] ResultBoardScore = new Vector3[5];
        ResultBoardScore[0] = new Vector3(1986, 733, -7.5f);
        ResultBoardScore[1] = new Vector3(1607, 540, -7.5f);
        ResultBoardScore[2] = new Vector3(1857, 540, -7.5f);
        ResultBoardScore[3] = new Vector3(2110.3f, 540, -7.5f);
        ResultBoardScore[4] = new Vector3(2361.5f, 540, -7.5f);

        int idx = 1;
        int _playerRank = _HorseRacingReward.PlayerRank;

        // For example, HorseRank [3,1,5,2,4] with PlayerRank 3 builds trackByRank as [1], [1,3],
        // [0,1,3], [0,1,3,4], and finally [0,1,3,4,2].
        while (tempRank <= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (_HorseRacingReward.HorseRank[i] == tempRank)
                {
                    int tempBase;
                    if (_playerRank == tempRank)
                    {
                        // The lane whose rank equals the player's rank goes to the front and takes
                        // the large slot 0, matching the large rank numeral in showResult.
                        trackByRank.Insert(0, i);
                        tempBase = _HorseRacingReward.HorseBaseScore[i];
                        ShowScore(BaseScore[i], tempBase);
                        BaseScore[i].gameObject.transform.localPosition = ResultBoardScore[0];
                    }
                    else
                    {
                        tempBase = _HorseRacingReward.HorseBaseScore[i];
                        ShowScore(BaseScore[i], tempBase);
                        BaseScore[i].gameObject.transform.localPosition = ResultBoardScore[idx];
                        idx++;
                        trackByRank.Add(i);
                    }
                    
                }
            }
            tempRank++;
        }

        Vector3[] HorsePos = new Vector3[5];
        HorsePos[0] = new Vector3(510f, -340f, -7.2f);
        HorsePos[1] = new Vector3(137f, -560f, -7.2f);
        HorsePos[2] = new Vector3(395f, -560f, -7.2f);
        HorsePos[3] = new Vector3(642.3f, -560f, -7.2f);
        HorsePos[4] = new Vector3(890.5f, -560f, -7.2f);

        for (int i = 0; i < 5; i++)
        {
            HorseList[i].setAni("Stop");
            HorseList[i].G_obj.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
        // Slot 0 (the player's rank) gets a larger horse. Each horse is placed by the same slot
        // order as its score.
        for (int i = 0; i < 5; i++)//player Horse bigger
        {
            if (i == 0)
            {
                HorseList[trackByRank[i]].G_obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                HorseList[trackByRank[i]].G_obj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            
            HorseList[trackByRank[i]].G_obj.transform.localPosition = HorsePos[i];
        }

        yield return new WaitForSeconds(0.5f);
        // Chains on to the multiplier display; the score board chain continues only through these
        // StartCoroutine calls.
        StartCoroutine(showMultiRate());
    }

    //show Multi Rate
    private IEnumerator showMultiRate()
    {
        Vector3[] ResultBoardMulti = new Vector3[5];
        ResultBoardMulti[0] = new Vector3(1806, 733, -8f);
        ResultBoardMulti[1] = new Vector3(1427, 540, -8f);
        ResultBoardMulti[2] = new Vector3(1677, 540, -8f);
        ResultBoardMulti[3] = new Vector3(1930.3f, 540, -8f);
        ResultBoardMulti[4] = new Vector3(2181.5f, 540, -8f);

        for (int i = 0; i < 5; i++)
        {
            // Slot i shows the multiplier of lane trackByRank[i], so it lines up with the score in
            // the same slot.
            float tempRate = _HorseRacingReward.HorseMultiRate[trackByRank[i]];
            int Integer = (int)(tempRate);
            // The tenths digit is the first decimal after rounding to two places, with the rest
            // cut off. For example, 2.35 shows as 2 and 3, and 1.99 gives round(99)/10 = 9.9,
            // which is cut to 9.
            int Floating = (int)(Math.Round((tempRate - Integer) * 100f) / 10);

            // Only the parent group is placed on the board; the digits, dot and x sign have fixed
            // offsets inside it.
            Multi[i].transform.localPosition = ResultBoardMulti[i];
            ShowScore(MultiRate_DotL[i], Integer);
            ShowScore(MultiRate_DotR[i], Floating);
            MultiRate_DotL[i].transform.localPosition = new Vector3(14f, 0f, 0f);
            MultiRate_DotR[i].transform.localPosition = new Vector3(65f, 0f, 0f);
            Dot[i].transform.localPosition = new Vector3(40f, -18f, 0f);
            Multi_X[i].transform.localPosition = new Vector3(-29f, 0f, 0f);
        }

        yield return new WaitForSeconds(1f);
        StartCoroutine(MoveMultiRate());
    }

    private IEnumerator MoveMultiRate()
    {
        Vector3[] ResultBoardScore = new Vector3[5];
        ResultBoardScore[0] = new Vector3(1886, 733, -8f);
        ResultBoardScore[1] = new Vector3(1507, 540, -8f);
        ResultBoardScore[2] = new Vector3(1757, 540, -8f);
        ResultBoardScore[3] = new Vector3(2010.3f, 540, -8f);
        ResultBoardScore[4] = new Vector3(2261.5f, 540, -8f);

        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        TweenParms parms4 = new TweenParms();
        TweenParms parms5 = new TweenParms();

        parms1.Prop("localPosition", ResultBoardScore[0]);
        parms1.Ease(EaseType.Linear);
        parms2.Prop("localPosition", ResultBoardScore[1]);
        parms2.Ease(EaseType.Linear);
        parms3.Prop("localPosition", ResultBoardScore[2]);
        parms3.Ease(EaseType.Linear);
        parms4.Prop("localPosition", ResultBoardScore[3]);
        parms4.Ease(EaseType.Linear);
        parms5.Prop("localPosition", ResultBoardScore[4]);
        parms5.Ease(EaseType.Linear);

        // Each group slides 80 units right in 0.5 s, the same length as the wait below.
        HOTween.To(Multi[0], 0.5f, parms1);
        HOTween.To(Multi[1], 0.5f, parms2);
        HOTween.To(Multi[2], 0.5f, parms3);
        HOTween.To(Multi[3], 0.5f, parms4);
        HOTween.To(Multi[4], 0.5f, parms5);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 5; i++)
        {
            // Sets world position, not localPosition, putting each group at the world origin once
            // the slide ends.
            Multi[i].transform.position = Vector3.zero;
        }

        StartCoroutine(ShowAllScore());
    }

    private IEnumerator ShowAllScore()
    {
        int tempRank = 1;

        Vector3[] ResultBoardScore = new Vector3[5];
        ResultBoardScore[0] = new Vector3(1986, 733, -7.5f);
        ResultBoardScore[1] = new Vector3(1607, 540, -7.5f);
        ResultBoardScore[2] = new Vector3(1857, 540, -7.5f);
        ResultBoardScore[3] = new Vector3(2110.3f, 540, -7.5f);
        ResultBoardScore[4] = new Vector3(2361.5f, 540, -7.5f);

        // When HorseRank holds each of 1 to 5 once, every i from 0 to 4 is visited once. The net
        // effect is that slot i shows the total of lane trackByRank[i], in place of its base
        // score.
        while (tempRank <= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (_HorseRacingReward.HorseRank[i] == tempRank)
                {
                    int tempAllScore = _HorseRacingReward.AllScore[trackByRank[i]];
                    ShowScore(BaseScore[trackByRank[i]], tempAllScore);
                    BaseScore[trackByRank[i]].gameObject.transform.localPosition = ResultBoardScore[i];
                }
            }
            tempRank++;
        }
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_get_monay"), false);

        // The score is sent before playEnd, so it goes out before End sends the collect request.
        _HorseRacingReward.sendScore();
        yield return new WaitForSeconds(1f);
        playEnd();
    }

    //horse 4
    private IEnumerator Horse4JumpDelay()
    {
        // Timing from the jump start: Fast2 at 0.15 s as the rise begins, Fast3 at 0.9 s just
        // before the 0.95 s landing, then back to "Run" at 1.25 s.
        Horse4.setAni("Run Fast1");
        yield return new WaitForSeconds(0.15f);
        Horse4.setAni("Run Fast2");
        yield return new WaitForSeconds(0.75f);
        Horse4.setAni("Run Fast3");
        yield return new WaitForSeconds(0.35f);
        Horse4.setAni("Run");
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
        {
            // Create runs only once; later rounds reuse the same objects and the same
            // horse-to-lane shuffle.
            Create();
        }

        // A new reward object is built every Init, since Close sets it to null; Init must
        // therefore run again after Close before Play.
        _HorseRacingReward = new cs_BonusRewardHorseRacing(gameLevel, gamePlay, rewardParams, maxContainerNum);
        _HorseRacingReward.initGameRule();
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }


    public override void Create()
    {
        _isStart = false;
        // Sets up HOTween before any tween in this class is made.
        HOTween.Init(true, true, true);
        mainCamera = Camera.main;

        SelectSence = _background.transform.Find("SelectHorse");
        RaceTrackSence = _background.transform.Find("Racetrack");
        FinishLineSence = _background.transform.Find("FinishLine");
        ScoreBoard = _middle.transform.Find("ScoreBoard");

        GrassAndRail = RaceTrackSence.Find("GrassAndRail");
        Forest = RaceTrackSence.transform.Find("Forest");
        Sky = RaceTrackSence.transform.Find("Sky");

        WoodRank = _middle.transform.Find("WoodRank");
        SelectWords = _foreground.transform.Find("SelectWords");
        Fence = _middle.transform.Find("Fence");

        //Fences
        FenceList = new NPC();
        // The child order here sets the index used by FenceList.setAni: 0 to 4 are the left gates
        // and 5 to 9 the right.
        FenceList.create(_middle.transform.Find("Fence").gameObject , "Fence_Gold_Left1", "Fence_Gold_Left2", "Fence_Gold_Left3", "Fence_Gold_Left4", "Fence_Gold_Left5", "Fence_Gold_Right1", "Fence_Gold_Right2", "Fence_Gold_Right3", "Fence_Gold_Right4", "Fence_Gold_Right5");
        //Horses
        int index;
        ArrayList HorList = new ArrayList();
        // HorList is a random ordering of 1 to 5, and HorseN goes into the lane where N appears.
        // For example, [3,1,5,4,2] puts Horse1 in lane 1, Horse2 in lane 4 and Horse3 in lane 0.
        HorList = RandomFunc();
        Horse1 = new NPC();
        Horse1.create(_middle.transform.Find("Horse1").gameObject);
        Horse1Button = new Button();
        Horse1Button.create(_middle.transform.Find("Horse1Button").gameObject);
        index = HorList.IndexOf(1);
        HorseList[index] = Horse1;
        // A horse and its button always share the lane index, which is how TouchAction maps a
        // touched button to a lane.
        HorseButtonList[index] = Horse1Button;

        Horse2 = new NPC();
        Horse2.create(_middle.transform.Find("Horse2").gameObject);
        Horse2Button = new Button();
        Horse2Button.create(_middle.transform.Find("Horse2Button").gameObject);
        index = HorList.IndexOf(2);
        HorseList[index] = Horse2;
        HorseButtonList[index] = Horse2Button;

        Horse3 = new NPC();
        Horse3.create(_middle.transform.Find("Horse3").gameObject);
        Horse3Button = new Button();
        Horse3Button.create(_middle.transform.Find("Horse3Button").gameObject);
        index = HorList.IndexOf(3);
        HorseList[index] = Horse3;
        HorseButtonList[index] = Horse3Button;

        Horse4 = new NPC();
        Horse4.create(_middle.transform.Find("Horse4").gameObject);
        Horse4Button = new Button();
        Horse4Button.create(_middle.transform.Find("Horse4Button").gameObject);
        index = HorList.IndexOf(4);
        HorseList[index] = Horse4;
        HorseButtonList[index] = Horse4Button;

        Horse5 = new NPC();
        Horse5.create(_middle.transform.Find("Horse5").gameObject);
        Horse5Button = new Button();
        Horse5Button.create(_middle.transform.Find("Horse5Button").gameObject);
        index = HorList.IndexOf(5);
        HorseList[index] = Horse5;
        HorseButtonList[index] = Horse5Button;

        _dot = _foreground.transform.Find("Dot").gameObject;
        _x = _foreground.transform.Find("x").gameObject;

        for (int i = 0; i < 5; i++)
        {
            Multi[i] = _foreground.transform.Find("Multi_" + (i+1).ToString());

            // Clones of the base score prefab, parented to the foreground and placed at the origin
            // until selectHorse or the result board moves them.
            BaseScore[i] = GameObject.Instantiate(_score ) as GameObject;
            SetCloneSuffix(BaseScore[i]);
            BaseScore[i].transform.parent = _foreground.transform;
            BaseScore[i].transform.localPosition = Vector3.zero;
            BaseScore[i].transform.localScale = new Vector3(0.6f , 0.8f , 0.9f);

            MultiRate_DotL[i] = GameObject.Instantiate(_score) as GameObject;
            SetCloneSuffix(MultiRate_DotL[i]);
            // The multiplier digits are parented to Multi[i] so the whole multiplier group moves
            // together.
            MultiRate_DotL[i].transform.parent = Multi[i];
            MultiRate_DotL[i].transform.localPosition = Vector3.zero;
            MultiRate_DotL[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            SetScoreColorByStr(MultiRate_DotL[i], "purple");
            MultiRate_DotR[i] = GameObject.Instantiate(_score) as GameObject;
            SetCloneSuffix(MultiRate_DotR[i]);
            MultiRate_DotR[i].transform.parent = Multi[i];
            MultiRate_DotR[i].transform.localPosition = Vector3.zero;
            MultiRate_DotR[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            SetScoreColorByStr(MultiRate_DotR[i], "purple");

            Dot[i] = GameObject.Instantiate(_dot) as GameObject;
            Dot[i].transform.parent = Multi[i];
            Dot[i].transform.localPosition = Vector3.zero;

            Multi_X[i] = GameObject.Instantiate(_x) as GameObject;
            Multi_X[i].transform.parent = Multi[i];
            Multi_X[i].transform.localPosition = Vector3.zero;
            Multi_X[i].transform.localScale = new Vector3(0.7f , 0.7f , 0.7f);
            _isCreate = true;
        }

        for (int i = 0; i < 5; i++)
        {
            // The score board numerals are found by name, from "Num1" to "Num5".
            Number[i] = ScoreBoard.Find("Num"+(i+1).ToString());
        }
        Crown = ScoreBoard.Find("Crown");

        PeopleClap = _foreground.transform.Find("Clap_People");
        for (int i = 0; i < 16; i++)
        {
            _people[i] = PeopleClap.Find("People" + (i + 1).ToString()).gameObject;
        }
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        int idx = 0;
        // Any touch outside the select step is ignored. Once m_state becomes 2, later touches fail
        // this check, so a lane can be picked only once per round.
        if (m_state == 1)
        {
            string clickObj = Param._gameObject.name;
            for (int i = 0; i < 5; i++)
            {
                if (HorseButtonList[i].G_obj.transform.name == clickObj)
                {
                    // idx is the lane number counting from 1. If no button name matches, idx stays
                    // 0 and m_state stays 1, so the select step runs again.
                    idx = i+1;
                    m_state = (int)action.race_Start;
                }
            }
            // Stops this component's running coroutines before starting the race sequence. The new
            // ChangeStep runs up to its first wait at once, before computeMultiRate is called.
            StopAllCoroutines();
            StartCoroutine(ChangeStep(m_state));
            _HorseRacingReward.computeMultiRate(idx);
            for (int i = 0; i < 5; i++)
            {
                // Pulls the selection-screen score labels back to the origin as the race scene
                // comes in.
                BaseScore[i].gameObject.transform.localPosition = Vector3.zero;
            }
        }
    }

    private ArrayList RandomFunc()
    {
        ArrayList arrLeft = new ArrayList();
        ArrayList arrRandom = new ArrayList();
        int index;
        for (int i = 1; i <= 5; i++)
        {
            arrLeft.Add(i);
        }

        // Draws from 1 to i among the i values still left and moves the drawn value to the result.
        // Each pass removes one value, so the result always holds 1 to 5 once each.
        for (int i = 5; i > 0; i--)
        {
            // With int arguments the maximum is excluded, so index runs from 1 to i.
            index = UnityEngine.Random.Range(1, i + 1);
            if (!arrRandom.Contains(arrLeft[index - 1]))
            {
                arrRandom.Add((int)arrLeft[index - 1]);
                arrLeft.Remove(arrLeft[index - 1]);
            }
        }
        return arrRandom;
    }

    private void playEnd()
    {
        // Passes through ChangeStep so the gameover case calls End.
        m_state = (int)action.gameover;
        StartCoroutine(ChangeStep(m_state));
    }

    public override void Play()
    {
        _isStart = true;
        // Starting from action.start moves the game straight into the select step.
        m_state = (int)action.start; //START
        StartCoroutine(ChangeStep(m_state));

    }

    public override void End()
    {
        // Fills the end panel with the player's score and line bet from the reward object, then
        // shows it.
        _bonusGame_info.SetEndInfo(_HorseRacingReward.GetPlayerGotScore(), _HorseRacingReward.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_HorseRacingReward.GetPlayerNowTotalReward());
        _isStart = false;
        // Started by name so that StopAllCoroutines in Reset can stop it along with the rest.
        StartCoroutine("CheckSkipEnd");
    }

    public override void Close()
    {
        // Reset must run while the reward object still exists, and the leave request reads the
        // total reward before the object is cleared below.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_HorseRacingReward.GetPlayerNowTotalReward());
        _HorseRacingReward.reset();
        _HorseRacingReward = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    public override void Reset()
    {
        // Restores the scene first, then stops every coroutine so no pending step can move things
        // after the reset.
        resetOther();

        StopAllCoroutines();
        _bonusGame_info.SetStartInfo();
    }

    public override void SetAutoEndScore()
    {
        _HorseRacingReward.SetPlayerAutoScore();
    }

    private void resetOther()
    {
        // Puts every score label and multiplier group back at the origin.
        for (int i = 0; i < 5; i++)
        {
            BaseScore[i].transform.localPosition = Vector3.zero;
            Multi[i].transform.localPosition = Vector3.zero;
            // Empties trackByRank so the next round's showBaseScore builds it again from scratch.
            trackByRank.Clear();
        }
        for (int i = 0; i < 5; i++)
        {
            // Undoes the 180° turn and the scaling from showBaseScore; setHorseReady places the
            // horses in their lanes at the next race.
            HorseList[i].G_obj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            HorseList[i].G_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            HorseList[i].G_obj.transform.localPosition = Vector3.zero;
        }
        for (int i = 0; i < 10; i++)
        {
            // Stops the animation on each of the ten gate sprites that openTheFence started.
            FenceList.setAni("Stop", i);
        }
        for (int i = 0; i < 16; i++)
        {
            PackedSprite peopleClaps = _people[i].GetComponent<PackedSprite>();
            peopleClaps.StopAnim();

        }
        // Puts the scenes back in the selection layout that changeSenceToRace swapped.
        SelectSence.localPosition = new Vector3(0f, 0f, 0f);
        RaceTrackSence.localPosition = new Vector3(0f, -900f, 0f);
        WoodRank.localPosition = new Vector3(633f, -861.3f, -8f);
        SelectWords.localPosition = new Vector3(-900f, -900f, 0f);
        ScoreBoard.localPosition = new Vector3(-900, -50, -7);

        FinishLineSence.localPosition = new Vector3(1659f, 0f, 0f);
        GrassAndRail.localPosition = Vector3.zero;
        Forest.localPosition = Vector3.zero;
        Sky.localPosition = Vector3.zero;

        // With no argument this kills every HOTween tween, including the endless prompt blink and
        // the scroll loops.
        HOTween.Kill();

    }

    /// <summary>
    /// Wraps a GameObject and one or more PackedSprite components so animations can be played by
    /// name.
    /// </summary>
    private class NPC
    {
        public GameObject G_obj;
        PackedSprite[] ps_obj;

        public NPC()
        {

        }
        /// <summary>
        /// Uses the sprite on the object itself as index 0, which the setAni overload without an
        /// index uses.
        /// </summary>
        public void create(GameObject _obj)
        {
            this.G_obj = _obj;
            this.ps_obj = new PackedSprite[1];

            this.ps_obj[0] = this.G_obj.GetComponent<PackedSprite>();
            if (ps_obj != null)
            {
            }
        }

        /// <summary>
        /// Finds each named child in the given order, and that order sets the index for
        /// setAni(string, int).
        /// </summary>
        public void create(GameObject _obj, params string[] child)
        {
            this.G_obj = _obj;
            this.ps_obj = new PackedSprite[child.Length];

            for (int i = 0; i < ps_obj.Length; i++)
            {
                this.ps_obj[i] = G_obj.transform.Find(child[i]).gameObject.GetComponent<PackedSprite>();
            }
        }

        public void setActive(bool active)
        {
            this.G_obj.SetActive(active);
        }

        /// <summary>
        /// "Stop" is a reserved name that stops the animation; any other string is played as an
        /// animation name.
        /// </summary>
        public void setAni(string active)
        {
            if (active == "Stop")
            {
                ps_obj[0].StopAnim();
            }
            else
            {
                ps_obj[0].PlayAnim(active);
            }
        }
        public void setAni(string active, int index)
        {
            if (active == "Stop")
            {
                ps_obj[index].StopAnim();
            }
            else
            {
                ps_obj[index].PlayAnim(active);
            }
        }
    }

    /// <summary>
    /// A touchable sprite that remembers its starting local position so reset can return it there.
    /// </summary>
    private class Button
    {
        public GameObject G_obj;
        public PackedSprite p_Spr;
        /// <summary>
        /// Captured in create, before reset moves the button back to it.
        /// </summary>
        private Vector3 orgPos;
        public float offset = 10.0f;
        public Button()
        {

        }

        public void create(GameObject _go)
        {
            this.G_obj = _go;
            this.p_Spr = G_obj.GetComponent<PackedSprite>();
            this.orgPos = G_obj.transform.localPosition;
            // Brings the button to its starting state right away: collider on, full white colour.
            reset();
        }

        /// <summary>
        /// Moves down by offset from the current position and shrinks to 0.55 over 0.3 s. Because
        /// it works from the current position, it must be paired with pushUp to end where it
        /// started.
        /// </summary>
        public void pushDown()
        {
            float yOff = G_obj.transform.localPosition.y - offset;
            Vector3 dy = new Vector3(G_obj.transform.localPosition.x, yOff, G_obj.transform.localPosition.z); ;
            TweenParms parms1 = new TweenParms();
            TweenParms parms2 = new TweenParms();
            parms1.Prop("localPosition", dy);
            parms2.Prop("localScale", new Vector3(0.55f, 0.55f, 0.55f));
            HOTween.To(G_obj.transform, 0.3f, parms1);
            HOTween.To(G_obj.transform, 0.3f, parms2);
        }

        /// <summary>
        /// Moves up by offset from the current position and scales to 0.7 over 0.3 s.
        /// </summary>
        public void pushUp()
        {
            float yOff = G_obj.transform.localPosition.y + offset;
            Vector3 dy = new Vector3(G_obj.transform.localPosition.x, yOff, G_obj.transform.localPosition.z); ;
            TweenParms parms1 = new TweenParms();
            TweenParms parms2 = new TweenParms();
            parms1.Prop("localPosition", dy);
            parms2.Prop("localScale", new Vector3(0.7f, 0.7f, 0.7f));
            HOTween.To(G_obj.transform, 0.3f, parms1);
            HOTween.To(G_obj.transform, 0.3f, parms2);
        }

        public void reset()
        {
            G_obj.transform.localPosition = this.orgPos;
            // Turns the collider back on so the button can be touched again.
            G_obj.transform.GetComponent<BoxCollider>().enabled = true;
            p_Spr.Color = new Color(1f , 1f , 1f , 1f);
        }
    }
}
