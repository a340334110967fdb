/*
 * Runs a one-spin wheel bonus round. Init builds the reward data and a turntable ringed with ten
 * score labels. Play starts the figure's jump, and once a Unity animation reports completion, a
 * single press spins the wheel, lights the pointer glow and, after a pause, calls End to report
 * the win to the server. The win is fixed in Init as the score at index 0, and the spin is worked
 * out so that this label stops at angle 0. Close calls Reset, which destroys the cloned labels and
 * drops the turntable, so the next Init rebuilds it with a new random offset.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class cs_BonusGameAztec : cs_BonusGameBase
{
    private cs_BonusRewardAztec _bonusRewardAztec;

    private AZTECS aztecs;
    private TURNTABLE turntable;
    private Radiance _radiance;

    /// <summary>
    /// A gate separate from the base _isStart flag: it becomes true only in UnityAnimCompleted and
    /// is cleared on the first press, so one animation completion allows one spin.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// The 36-degree spacing in creatScoreList and the % 10 index wrap both assume this is 10.
    /// </summary>
    private int SCORE_NUM = 10;

    public override void Create()
    {
        _isStart = false;

        HOTween.Init(true, true, true);

        aztecs = new AZTECS();
        // The figure needs children "Ding0" and "Ding1", each holding a child named "Ding", or
        // AZTECS.Init fails on a null Find result.
        aztecs.Init(_foreground.transform.Find("Aztecs").gameObject, "Ding");
        aztecs.setDingRenderer(false);
        _radiance = new Radiance();
        _radiance.Init(_middle.transform.Find("PointerLight").gameObject);

        _isCreate = true;
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        // Create runs lazily, so a direct Init still builds the figure and the glow once.
        if (!_isCreate)
        {
            Create();
        }

        if (GameConfig.DEBUG) Debug.Log("Play : " + gamePlay);

        //------獎金--------獎金--------獎金--------
        _bonusRewardAztec = new cs_BonusRewardAztec(gameLevel, gamePlay, rewardParams, maxContainerNum);

        //------遊戲動畫畫面--------
        if (turntable == null)
        {
            // turntable is null on the first Init and after every Reset, so each round draws a new
            // offset and spin time. The labels are built after _bonusRewardAztec exists because
            // creatScoreList reads scores from it.
            turntable = new TURNTABLE();
            turntable.Init(_middle.transform.Find("Turntable").gameObject);
            creatScoreList();
        }

        HideScore(_score, 10);

        // The prize is settled before any spin: the index 0 score is credited now, and
        // TURNTABLE.Start rotates the wheel so that the label showing index 0 stops at angle 0.
        _bonusRewardAztec.AddPlayerGotScore(_bonusRewardAztec.GetScore(0)); //--大金額
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Play()
    {
        _isStart = true;

        aztecs.PlayAnim("AztecsJump");

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",1), false);
    }

    public void creatScoreList()
    {
        // Label i sits at i*36 degrees on a circle of radius 235, is turned to face outward and
        // shows score (i + offset) % 10. With offset 3, label 7 shows index 0 and starts at 252
        // degrees.
        for (var i = 0; i < SCORE_NUM; i++)
        {
            var temp = Instantiate(_score, _score.transform.position, _score.transform.rotation);
            temp.transform.parent = turntable.getGameObj().transform;

            ShowScore(temp, _bonusRewardAztec.GetScore((i + turntable.getScoreIndexOffset()) % 10));

            if (GameConfig.DEBUG) Debug.Log(
                    i + " " + temp.transform.parent + "<----------------->" + ((i + turntable.getScoreIndexOffset()) % 10) + ", " + _bonusRewardAztec.GetScore((i + turntable.getScoreIndexOffset()) % 10)
                );

            temp.transform.localPosition = new Vector3(
                    Mathf.Cos(i * Mathf.PI / 5) * 235,
                    Mathf.Sin(i * Mathf.PI / 5) * 235,
                    -2
                );
            temp.transform.localEulerAngles = new Vector3(0, 0, i * 36);
        }
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // Both flags must be set: _isStart comes from Play, isStart from the completed animation.
        if (!isStart) return;

        if (!_isStart) return;

        switch (Param._mouseMode)
        {
            case "Drag": break;
            case "Down":

                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",2), false);

                aztecs.setAztecsAnime(1); //--印地安人揮舞手臂
                aztecs.setDingRenderer(true);

                StartCoroutine("GameAnimationPerformances");

                // Cleared at once so a second press during the spin cannot start another
                // coroutine.
                isStart = false;
                break;
            case "Up":
                break;
        }
    }

    private IEnumerator GameAnimationPerformances()
    {
        turntable.Start(); //--轉盤轉動
        // Waits exactly the tween's duration, so the sound, glow and pose change come as the wheel
        // stops.
        yield return new WaitForSeconds(turntable.getTurnTime()); //--停止秒數

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
        _radiance.setLightRenderer(true); //--顯示光輝

        aztecs.setAztecsAnime(0); //--印地安人陶醉動作動畫

        yield return new WaitForSeconds(2);

        End();

        yield break;
    }

    private void AnimFinished(SpriteBase sp)
    {

    }

    public override void UnityAnimCompleted(GameObject GObj)
    {
        // Any animation completion switches the figure to sprite animation 2 and opens touch
        // input.
        aztecs.setAztecsAnime(2);

        isStart = true;
    }

    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardAztec.GetPlayerGotScore(), _bonusRewardAztec.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardAztec.GetPlayerNowTotalReward());

        // Clearing _isStart keeps TouchAction inert while the end screen shows.
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    public override void Close()
    {
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardAztec.GetPlayerNowTotalReward());

        _bonusRewardAztec = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();

        aztecs.reInit();
        _radiance.reInit();

        {
            GameObject obj;
            // Walks the children from last to first and destroys only the copies, which Unity
            // names with a "(Clone)" suffix, so the template children stay.
            for (var i = turntable.getGameObj().transform.childCount - 1; i >= 0; i--)
            {
                obj = turntable.getGameObj().transform.GetChild(i).gameObject;
                if (obj.name.EndsWith("(Clone)")) Destroy(obj);
            }
        }

        // Dropping the reference makes the next Init create a new TURNTABLE and rebuild the
        // labels.
        turntable = null;
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardAztec.SetPlayerAutoScore();
    }

    //--印地安人
    public class AZTECS
    {
        private GameObject _Aztecs;
        private PackedSprite _AztecsScript;

        private GameObject[] Ding = new GameObject[2];

        public void Init(GameObject Go, string DingName)
        {
            _Aztecs = Go;
            _AztecsScript = _Aztecs.GetComponent<PackedSprite>();

            for (var i = 0; i < Ding.Length; i++)
            {
                // Each Ding is the child DingName under the child DingName + index, such as
                // "Ding0" then "Ding".
                Ding[i] = _Aztecs.transform.Find(DingName + i).transform.Find(DingName).gameObject;
            }
        }

        public void setDingRenderer(bool isShow)
        {
            for (var i = 0; i < Ding.Length; i++) Ding[i].GetComponent<Renderer>().enabled = isShow;
        }

        public void setAztecsAnime(int i)
        {
            _AztecsScript.PlayAnim(i);
        }

        public void PlayAnim(string animeName)
        {
            _Aztecs.GetComponent<Animation>().Play(animeName);
        }

        public void reInit()
        {
            _Aztecs.transform.localPosition = new Vector3(971.5127f, -429.7074f, 0);

            _AztecsScript.StopAnim();
            setDingRenderer(false);
        }
    }

    //--轉盤
    public class TURNTABLE
    {
        private GameObject _Turntable;

        private int scoreIndexOffset;
        private float turnTime;

        public void Init(GameObject Go)
        {
            _Turntable = Go;
            _Turntable.transform.eulerAngles = Vector3.zero;

            // Offset normally falls in 1 to 10, and is 11 only if Random.value returns exactly 1.
            // turnTime falls in 7 to 9 seconds.
            scoreIndexOffset = Mathf.FloorToInt(Random.value * 10 + 1);
            turnTime = Random.value * 2 + 7;
        }

        public GameObject getGameObj()
        {
            return _Turntable;
        }

        public void Start()
        {
            if (GameConfig.DEBUG) Debug.Log(scoreIndexOffset + "<------");

           
            // The target z is the current angle minus 1440 plus offset * 36, so z decreases
            // through almost four turns and rests offset * 36 degrees past the start. With offset
            // 3 the wheel rests at 108 degrees, which carries label 7 from 252 to 360, that is,
            // angle 0. This assumes z starts at 0, as Init sets it.
            HOTween.To(_Turntable.transform, turnTime, new TweenParms()
                    .Prop("eulerAngles",
                        new Vector3(0, 0,  _Turntable.transform.eulerAngles.z - (1440 - scoreIndexOffset * 36)))
                    .Ease(EaseType.EaseOutQuad));
        }

        public int getScoreIndexOffset()
        {
            return scoreIndexOffset;
        }

        public float getTurnTime()
        {
            return turnTime;
        }

        public void reInit()
        {
            _Turntable.transform.eulerAngles = Vector3.zero;

            scoreIndexOffset = Mathf.FloorToInt(Random.value * 10 + 1);
            turnTime = Random.value * 2 + 7;
        }
    }

    //--光輝
    public class Radiance
    {
        private GameObject _Light;
        private PackedSprite _LightScript;

        public void Init(GameObject Go)
        {
            _Light = Go;
            _LightScript = _Light.GetComponent<PackedSprite>();
            setLightRenderer(false);
        }

        public void setLightRenderer(bool isShow)
        {
            _Light.GetComponent<Renderer>().enabled = isShow;

            // Showing the glow restarts sprite animation 0, and hiding it stops that animation.
            if (isShow)
                _LightScript.PlayAnim(0);
            else
                _LightScript.StopAnim();
        }

        public void reInit()
        {
            setLightRenderer(false);
        }
    }

}
