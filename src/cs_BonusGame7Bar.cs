/*
 * Runs a one-shot bonus round in which a light steps around a ring of 22 large grids and stops on
 * one that maps to the small grid showing the score the reward object already picked. Init picks
 * the item, precomputes the start cell and the unwrapped end step, and credits the score up front.
 * Play lays out the nine score labels and parks the light on the start cell. The first "Down"
 * touch plays the coin-hand animation, whose completion delegate starts the stepping coroutine,
 * which finally calls End. Reset and Close tear the round down and remove cloned labels.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_BonusGame7Bar:cs_BonusGameBase
{
    private cs_BonusReward7Bar _bonusReward7Bar;
    /// <summary>
    /// Local one-press guard, separate from the base _isStart that gates touches between Play and
    /// End; it is cleared in Create and Reset so each round accepts exactly one "Down".
    /// </summary>
    private bool isStart=false;

	private GameObject CoinHand;
	private PackedSprite CoinHandScript;

    private GameObject MidBg;
    private PackedSprite MidBgScript;

    /// <summary>
    /// The 22 large cells, the 9 small cells and the single moving highlight, built once in Create
    /// from children named "Grid0".."Grid21" and "SGrid0".."SGrid8".
    /// </summary>
    private GRID[] AllGrid;
    private SGRID[] AllSGrid;
    private LIGHT_GRID AllLightGrid;

    /// <summary>
    /// StartIndex is a cell index, while EndIndex is an unwrapped step count taken modulo GRID_NUM
    /// when drawn, so the light runs three extra laps before stopping.
    /// </summary>
    private int StartIndex;
    private int EndIndex;
    
    private int EndScore;

    /// <summary>
    /// For each large cell index, the small cell lit alongside it, e.g. large cell 4 lights small
    /// cell 0.
    /// </summary>
    private int[] UP_2_DOWN = {7,5,1,4,0,8,6,1,8,0,8,7,5,8,3,0,8,6,2,8,0,8};
    /// <summary>
    /// Inverse of UP_2_DOWN: row s lists every large cell that maps to small cell s, repeated to
    /// fill eight columns so a random column picks each of them equally often; -1 pads row 8, which
    /// has seven cells.
    /// </summary>
    private int[,] DOWN_2UP = { {4,4,9,9,15,15,20,20},
                                {2,2,2,2,7,7,7,7},
                                {18,18,18,18,18,18,18,18},
                                {14,14,14,14,14,14,14,14},
                                {3,3,3,3,3,3,3,3},
                                {1,1,1,1,12,12,12,12},
                                {6,6,6,6,17,17,17,17},
                                {0,0,0,0,11,11,11,11},
                                {5,8,10,13,16,19,21,-1}
                              };

    /// <summary>
    /// Maps an item index to the small cell where that item's score label is placed and where the
    /// light must end.
    /// </summary>
    private int[] ITEM_2_SCORE = { 4,3,2,5,1,6,7,0,8 };

    private int GRID_NUM=22;
    private int S_GRID_NUM=9;

    public override void Create()
    {
        _isStart=false;
        HOTween.Init(true, true, true);
        isStart = false;

		CoinHand=_foreground.transform.Find("CoinHand").gameObject;
		CoinHandScript=CoinHand.GetComponent<PackedSprite>();
		// The coin-hand animation finishing is what starts the light run, through AnimFinished.
		CoinHandScript.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimFinished));

        MidBg=_background.transform.Find("MidBg").gameObject;
        MidBgScript=MidBg.GetComponent<PackedSprite>();

        AllGrid = new GRID[GRID_NUM];
        for (int i = 0; i < AllGrid.Length; i++)
        {
            AllGrid[i] = new GRID();
            AllGrid[i].Init(_middle.transform.Find("Grid" + i).gameObject, i);
        }

        AllSGrid = new SGRID[S_GRID_NUM];
        for(int i=0;i<AllSGrid.Length;i++)
        {
            AllSGrid[i] = new SGRID();
            AllSGrid[i].Init(_middle.transform.Find("SGrid" + i).gameObject, i);
        }

        AllLightGrid = new LIGHT_GRID();
        AllLightGrid.Init(_middle);

        _isCreate=true;
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if(!_isCreate)
        {
            Create();
        }
        if (GameConfig.DEBUG) Debug.Log("Play : "+ gamePlay);
        _bonusReward7Bar=new cs_BonusReward7Bar(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
        
        // Example: with CountEndIndex returning 9, EndIndex is 9 + 66 = 75, and 75 % 22 = 9, so
        // the final lit cell is 9.
        StartIndex = Mathf.FloorToInt(UnityEngine.Random.value * GRID_NUM);
        EndIndex = CountEndIndex() + GRID_NUM * 3;
        EndScore = _bonusReward7Bar.GetScore(_bonusReward7Bar.GetItemIndex());
        // The won score is credited here, before the animation is shown.
        _bonusReward7Bar.AddPlayerGotScore(EndScore);

        if (GameConfig.DEBUG) Debug.Log("ItemIndex : "+ _bonusReward7Bar.GetItemIndex());

    }

    public override void Play()
    {
        _isStart=true;
        // Labels must exist before the light moves; the template itself is hidden afterwards.
        SetAllScore();
        SetLightPos(StartIndex);
    }

    private void SetLightPos(int tempIndex)
    {
        // LightLED is a child of LightGrid, so the parent is moved first; setting the LED first
        // would let the parent move carry it off its target.
        AllLightGrid.SetLightGridPos(AllGrid[tempIndex].GetGridPos());
        AllLightGrid.SetLightLEDPos(AllGrid[tempIndex].GetLEDPos());
        AllLightGrid.SetLightSGridPos(AllSGrid[UP_2_DOWN[tempIndex]].GetSGridPos());
    }

    private int CountEndIndex()
    {
        // Example: item 0 gives small cell 4, row 4 holds only large cell 3, so the result is 3,
        // and UP_2_DOWN[3] is 4 again.
        int tempScore = ITEM_2_SCORE[_bonusReward7Bar.GetItemIndex()];
        int tempIndex;
        do
        {
            // Redraws only when the column holds the -1 padding, which only row 8's last column
            // does.
            tempIndex = Mathf.FloorToInt(UnityEngine.Random.value * DOWN_2UP.GetLength(1));
            print(tempScore+", "+tempIndex);
        } while (DOWN_2UP[tempScore, tempIndex] == -1);

        return DOWN_2UP[tempScore, tempIndex];
    }
    private void SetAllScore()
    {
        print("SetAllScore");

        for (int i = 0; i < S_GRID_NUM; i++)
        {
            GameObject tempObj=Instantiate(_score,_score.transform.position, _score.transform.rotation) as GameObject;
            tempObj.transform.parent=_foreground.transform;
            ShowScore(tempObj, _bonusReward7Bar.GetScore(i));
            // Label for item i sits on small cell ITEM_2_SCORE[i], the same cell CountEndIndex
            // steers the light to for that item.
            tempObj.transform.position = AllSGrid[ITEM_2_SCORE[i]].GetSGridPos() + new Vector3(24.7728f, 55.8876f, -1);
            tempObj.transform.localScale=new Vector3(0.5f, 0.5f, 1);
        }

        HideScore(_score,10);
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if(!_isStart) return;
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                // Ignores further presses while the coin animation or run is in progress.
                if(isStart) return;
                isStart=true;
				CoinHandScript.PlayAnim();
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1));
                break;
            case "Up":
                break;
        }
    }
    private IEnumerator GameAnimationPerformances()
    {
        yield return new WaitForSeconds(0.8f);

        // Speed-up phase of 8 steps: the wait falls from 1/3 s at the first step to 0.1 s at the
        // eighth.
        for (int i = StartIndex; i < StartIndex + 8; i++)
        {
            SetLightPos(i % GRID_NUM);
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2));
            yield return new WaitForSeconds(((1 - (i - StartIndex) * 0.1f) / 3));
        }
        // Constant phase at about 0.067 s per step; since EndIndex is at least 66, it never
        // overlaps the other two phases.
        for (int i = StartIndex + 8; i <= EndIndex - 12; i++)
        {
            SetLightPos(i % GRID_NUM);
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2));
            yield return new WaitForSeconds(20 / 300f);
        }
        // Slow-down phase of the last 12 steps, waits rising from about 0.067 s to about 0.43 s,
        // ending exactly on EndIndex.
        for (int i = EndIndex - 12 + 1; i <= EndIndex; i++)
        {
            SetLightPos(i % GRID_NUM);
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2));
            yield return new WaitForSeconds((0.2f + (i - (EndIndex - 12 + 1)) * 0.1f) / 3);
        }

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");
        // A fresh clone pops in the won score; Reset removes it along with the other clones.
        GameObject tempScore = Instantiate(_score, _score.transform.position,_score.transform.rotation) as GameObject;
        tempScore.transform.parent = _foreground.transform;
        ShowScore(tempScore, EndScore, "PopIn");
        tempScore.transform.position = tempScore.transform.position + new Vector3(-84.84049f, -48.967464f, 0);

        MidBgScript.PlayAnim();
        {
            for (int i = 0; i < GRID_NUM; i++)
            {
                AllGrid[i].playAnime("GridShine");
            }
        }

        {
            for (int i = 0; i < S_GRID_NUM; i++)
            {
                AllSGrid[i].playAnime("GridShine");
            }
        }

        yield return new WaitForSeconds(1f);
        End();
        yield break;
    }
	
	private void AnimFinished(SpriteBase sp){
		// Started by name, which is why the coroutine is a private IEnumerator on this component.
		StartCoroutine("GameAnimationPerformances");
    }

    public override void UnityAnimCompleted(GameObject GObj)
    {
    }

    public override void End()
    {
        // Shows the result panel, reports the reward, then clears _isStart so touches stop
        // reaching the round.
        _bonusGame_info.SetEndInfo(_bonusReward7Bar.GetPlayerGotScore(), _bonusReward7Bar.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusReward7Bar.GetPlayerNowTotalReward());

        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    public override void Close()
    {
        // Restores visuals before the leave message is sent and the reward object is dropped.
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusReward7Bar.GetPlayerNowTotalReward());

        _bonusReward7Bar=null;
        cs_slot_main.getInstance.ShowSlot();
    }
    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();
        isStart = false;

        MidBgScript.StopAnim();

        for (int i = 0; i < GRID_NUM; i++)
        {
            AllGrid[i].reInit();
        }
        for (int i = 0; i < S_GRID_NUM; i++)
        {
            AllSGrid[i].reInit();
        }
        AllLightGrid.reInit();

        // Walks children from the end so destroying them does not shift the indices still to
        // visit.
        for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
        {
            GameObject tempObj = _foreground.transform.GetChild(i).gameObject;
            // Unity names instantiated copies with a "(Clone)" suffix, so this removes the score
            // labels while keeping the template.
            if (tempObj.name.EndsWith("(Clone)"))
                Destroy(tempObj);
        }
    }
    public override void SetAutoEndScore()
    {
        _bonusReward7Bar.SetPlayerAutoScore();
    }
    
    /// <summary>
    /// Wraps one large cell, caching its world position and that of its child "LED&lt;index&gt;"
    /// for the highlight to jump to.
    /// </summary>
    public class GRID
    {
        private GameObject GirdOrg;
        private Vector3 GridPos;
        private Vector3 LEDPos;
        public void Init(GameObject Go, int tempIndex)
        {
            GirdOrg = Go;
            GridPos = GirdOrg.transform.position;
            LEDPos = GirdOrg.transform.Find("LED" + tempIndex).gameObject.transform.position;
        }
        public Vector3 GetGridPos()
        {
            return GridPos;
        }
        public Vector3 GetLEDPos()
        {
            return LEDPos;
        }

        private string lastAnimeName = String.Empty;
        public void playAnime(string animeName="")
        {
            // An empty name means stop: the last clip is halted and rewound to time 0; a non-empty
            // name just plays that clip.
            if (animeName == String.Empty)
            {
                if (lastAnimeName != String.Empty)
                {
                    GirdOrg.GetComponent<Animation>().Stop();
                    GirdOrg.GetComponent<Animation>()[lastAnimeName].time = 0;
                }
            }
            else
            {
                GirdOrg.GetComponent<Animation>().Play(animeName);
            }

            lastAnimeName = animeName;
        }
        public void reInit()
        {
            playAnime(String.Empty);
        }
    }
    
    /// <summary>
    /// Wraps one small cell, caching its world position for label placement and the highlight.
    /// </summary>
    public class SGRID
    {
        private GameObject SGirdOrg;
        private Vector3 SGridPos;
        public void Init(GameObject Go, int tempIndex)
        {
            SGirdOrg = Go;
            SGridPos = SGirdOrg.transform.position;
        }
        public Vector3 GetSGridPos()
        {
            return SGridPos;
        }

        private string lastAnimeName = String.Empty;
        public void playAnime(string animeName = "")
        {
            if (animeName == String.Empty)
            {
                if (lastAnimeName != String.Empty)
                {
                    SGirdOrg.GetComponent<Animation>().Stop();
                    SGirdOrg.GetComponent<Animation>()[lastAnimeName].time = 0;
                }
            }
            else
            {
                SGirdOrg.GetComponent<Animation>().Play(animeName);
            }

            lastAnimeName = animeName;
        }
        public void reInit()
        {
            playAnime(String.Empty);
        }
    }
    
    /// <summary>
    /// Holds the three highlight objects that are moved, never recreated, as the light steps.
    /// </summary>
    public class LIGHT_GRID
    {
        private GameObject LightGrid;
        private GameObject LightLED;
        private GameObject LightSGrid;
        public void Init(GameObject Go)
        {
            LightGrid = Go.transform.Find("LightGrid").gameObject;
            LightLED = LightGrid.transform.Find("LightLED").gameObject;
            LightSGrid = Go.transform.Find("LightSGrid").gameObject;
        }
        public void SetLightGridPos(Vector3 Pos)
        {
            LightGrid.transform.position = Pos;
            // World position is copied first, then local z is forced to -1 (or -2 for the LED) so
            // the highlight draws in front of the cell it covers.
            LightGrid.transform.localPosition = new Vector3( LightGrid.transform.localPosition.x, LightGrid.transform.localPosition.y, -1);
        }
        public void SetLightLEDPos(Vector3 Pos)
        {
            LightLED.transform.position = Pos;
            LightLED.transform.localPosition = new Vector3(LightLED.transform.localPosition.x, LightLED.transform.localPosition.y, -2);
        }
        public void SetLightSGridPos(Vector3 Pos)
        {
            LightSGrid.transform.position = Pos;
            LightSGrid.transform.localPosition = new Vector3(LightSGrid.transform.localPosition.x, LightSGrid.transform.localPosition.y, -1);
        }

        public void reInit()
        {
        }
    }
}
