/*
 * Runs a bonus round in which the player taps up to eight food dishes and each paid tap awards the
 * next score from cs_BonusRewardDog in a fixed order. Create builds the helpers once, Init makes a
 * fresh reward object and the running-total board, and Play opens input. TouchAction handles each
 * press: isEating blocks taps until the dish animation calls AnimFinished, and aniLock blocks them
 * until UnityAnimCompleted runs. When the eat limit or the last dish is reached, showAllScore
 * reveals the unpaid scores and a coroutine calls End. Close and Reset clear the round so that
 * Init can start another.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_BonusGameDog : cs_BonusGameBase {

    /// <summary>
    /// Sets the size of foodChoosed and the range of "TouchBox"/"Dish" suffixes that Reset looks
    /// up, so the scene needs boxes named with suffixes 0 to 7.
    /// </summary>
    private int FOOD_NUM = 8; // 食物格數

    /// <summary>
    /// Also the index passed to GetScore, so scores are paid in order no matter which dish is
    /// tapped.
    /// </summary>
    private int nowEatTime; // 目前吃幾個
    private cs_BonusRewardDog _bonusRewardDog; // 獎勵class
    private bool isEating; // 是否吃食中
    private bool isEnd; // 是否結束
    private LOLI loli; // 洛洛
    private DOG dog; // 狗
    private GameObject boardScore; // 計分板
    /// <summary>
    /// Indexed by the number at the end of the tapped box's name.
    /// </summary>
    private bool[] foodChoosed; // 食物被選了沒
    private bool aniLock; // 動畫鎖

    public override void Create()
    {
        _isStart = false;

        HOTween.Init(true, true, true);

        foodChoosed = new bool[FOOD_NUM];
        aniLock = false;

        loli = new LOLI();
        loli.Init(_middle.transform.Find("Loli").gameObject);
        dog = new DOG();
        dog.Init(_middle.transform.Find("Dog").gameObject);

        // _score is only a template; every visible board is an Instantiate clone of it.
        HideScore(_score, 10);

        _isCreate = true;
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        // _isCreate makes Create run only on the first Init of this instance.
        if (!_isCreate)
        {
            Create();
        }

        if(GameConfig.DEBUG)
            Debug.Log("Play : "+gamePlay);
        // A new reward object is built on every Init, so each round starts from its own scores.
        _bonusRewardDog = new cs_BonusRewardDog(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

		// Being a clone, its name ends in "(Clone)", so Reset destroys it with the per-dish
		// boards.
		boardScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		boardScore.transform.parent = _foreground.transform;
        ShowScore(boardScore, _bonusRewardDog.GetPlayerGotScore());
        boardScore.transform.position = _score.transform.position;
    }

    public override void Play()
    {
        _isStart = true;
    }

    /// <summary>
    /// 把計分板直接打開
    /// </summary>
    private void showAllScore()
    {
        // Unpicked boxes continue the eat order, so they show the scores not yet paid.
        int scoreIndex = nowEatTime;
        // Example: two dishes paid (nowEatTime 2), then the third tap ends the round; that dish is
        // already marked, so the five untouched dishes show GetScore(2) through GetScore(6). After
        // eight paid picks no dish is left and nothing is added.
        for (int i = 0; i < foodChoosed.Length; i++)
        {
            if (!foodChoosed[i])
            {
                var objectBox = _foreground.transform.Find("TouchBox"+i).gameObject;
                GameObject boardScoreTemp = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
                boardScoreTemp.transform.parent = _foreground.transform;
                ShowScore(boardScoreTemp, _bonusRewardDog.GetScore(scoreIndex++), "PopIn");
                boardScoreTemp.transform.position = new Vector3(objectBox.transform.position.x - 55, objectBox.transform.position.y - 136f, objectBox.transform.position.z - 1);
				SetScoreColor (boardScoreTemp, 2);
            }
        }
        // Starts the coroutine by name, so it must keep its method name.
        StartCoroutine("GameAnimationPerformances");
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (isEating)
            return;

        if (!_isStart)
            return;

        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                if (aniLock)
                    return;

                GameObject boxObject = Param._gameObject;
                // Takes the digits after "TouchBox", for example "TouchBox5" gives 5; a name
                // without a number there makes int.Parse throw.
                int foodIndex = int.Parse(boxObject.name.Substring("TouchBox".Length, boxObject.name.Length - "TouchBox".Length));
                GameObject foodObject = boxObject.transform.Find("Dish" + foodIndex).gameObject;
                PackedSprite foodObjectScript = foodObject.GetComponent<PackedSprite>();

                // 設定動畫方法
                foodObjectScript.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimFinished));

                // 不能重複按
                if (foodChoosed[foodIndex])
                    return;

                foodChoosed[foodIndex] = true;
                aniLock = true;

                // 如果吃掉大骨頭結束遊戲
                if (nowEatTime >= _bonusRewardDog.getEatTime())
                {
                    isEnd = true;
                }

                if (isEnd)
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
                    // Animation 1 is used for the ending dish and animation 0 for a paid dish.
                    foodObjectScript.PlayAnim(1);
                    showAllScore();
                }
                else
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
                    foodObjectScript.PlayAnim(0);
                    GameObject boardScoreTemp = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
                    boardScoreTemp.transform.parent = _foreground.transform;
                    ShowScore(boardScoreTemp, _bonusRewardDog.GetScore(nowEatTime), "PopIn");
                    boardScoreTemp.transform.position = new Vector3(boxObject.transform.position.x - 55, boxObject.transform.position.y - 136f, boxObject.transform.position.z - 1);
                                                                
                    // Adds the same value just shown on the dish, then redraws the running total.
                    _bonusRewardDog.AddPlayerGotScore(_bonusRewardDog.GetScore(nowEatTime));
                    ShowScore(boardScore, _bonusRewardDog.GetPlayerGotScore());
                    boardScore.transform.position = _score.transform.position;

                    nowEatTime++;

                    // 吃完就結束
                    if (nowEatTime == FOOD_NUM)
                    {
                        isEnd = true;
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
                        showAllScore();
                    }
                }
                // Set on both paths; AnimFinished clears it only while the round is still open, so
                // once isEnd is set no further taps get through.
                isEating = true;
                dog.setDogVisible(false);
                break;
            case "Up":
                break;
        }
    }

    /// <summary>
    /// Waits 0.3 s, plays a sound, waits 2 s more, then ends the round.
    /// </summary>
    IEnumerator GameAnimationPerformances()
    {
        yield return new WaitForSeconds(0.3f);
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);

        yield return new WaitForSeconds(2f);
        // 結束計算分數
        End();
        yield break;
    }

    /// <summary>
    /// Runs when a dish sprite animation completes. After the end, the dog comes back only if all
    /// dishes were eaten and stays hidden after the ending tap; otherwise input reopens and the dog
    /// fades in.
    /// </summary>
    private void AnimFinished(SpriteBase sp)
    {
        if (isEnd)
        {
            loli.PlayLoliAnime(1);
            if (nowEatTime == FOOD_NUM)
            {
                dog.setDogVisible(true);
            }
        }
        else
        {
            isEating = false;
            dog.setDogVisible(true);
        }
    }

    /// <summary>
    /// Releases the lock that each Down press sets.
    /// </summary>
    public override void UnityAnimCompleted(GameObject GObj) {
        print("!");
		aniLock = false;
	}

    /// <summary>
    /// Reports the total reward, stops input, and starts CheckSkipEnd by name.
    /// </summary>
    public override void End()
    {
		_bonusGame_info.SetEndInfo (_bonusRewardDog.GetPlayerGotScore(), _bonusRewardDog.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardDog.GetPlayerNowTotalReward());
        _isStart = false;

        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Reset runs first, the leave message is sent, and then the reward object is dropped, so Init
    /// must run again before another round.
    /// </summary>
    public override void Close()
    {
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardDog.GetPlayerNowTotalReward());
        _bonusRewardDog = null;

        cs_slot_main.getInstance.ShowSlot();
    }

    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();

        nowEatTime = 0;

        isEating = false;
        isEnd = false;

        loli.reInit();
        dog.reInit();

        foodChoosed = new bool[FOOD_NUM];
        aniLock = false;

        // 骨頭
        for (int i = 0; i < FOOD_NUM; i++)
        {
            GameObject foodObject = _foreground.transform.Find("TouchBox" + i).gameObject.transform.Find("Dish" + i).gameObject;
            PackedSprite foodObjectScript = foodObject.GetComponent<PackedSprite>();
            foodObjectScript.StopAnim();
        }

        // Destroy計分板Clone
        for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
        {
            GameObject sc = _foreground.transform.GetChild(i).gameObject;
            if (sc.name.EndsWith("(Clone)"))
            {
                Destroy(sc);
            }
        }
    }

    /// <summary>
    /// Passes the auto-end request on to the reward object.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardDog.SetPlayerAutoScore();
    }

    #region 洛洛
    /// <summary>
    /// Wraps the character sprite; reInit stops its current animation and restarts animation 0.
    /// </summary>
    private class LOLI
    {
        private GameObject _Loli;
        private PackedSprite _LoliScript;
        public void Init(GameObject Go)
        {
            _Loli = Go;
            _LoliScript = _Loli.GetComponent<PackedSprite>();
        }
        public void PlayLoliAnime(int i)
        {
            _LoliScript.PlayAnim(i);
        }
        public void reInit()
        {
            _LoliScript.StopAnim();
            PlayLoliAnime(0);
        }
    }
    #endregion

    #region 狗
    /// <summary>
    /// Wraps the dog object's renderer, sprite and Animation component.
    /// </summary>
    private class DOG
    {
        private GameObject _Dog;
        private Renderer _DogRenderer;
        private PackedSprite _DogScript;
        public void Init(GameObject Go)
        {
            _Dog = Go;
            _DogRenderer = _Dog.GetComponent<Renderer>();
            _DogScript = _Dog.GetComponent<PackedSprite>();
        }
        /// <summary>
        /// Hiding turns off the renderer and sets alpha to 0. Showing either restores alpha 1 at
        /// once (fast) or plays the "FadeIn" animation.
        /// </summary>
        public void setDogVisible(bool isShow, bool fast = false)
        {
            _DogRenderer.enabled = isShow;
            if (isShow)
            {
                if (fast)
                {
                    _DogScript.SetColor(new Color(_DogScript.color.r, _DogScript.color.g, _DogScript.color.b, 1f));
                }
                else
                {
                    _Dog.GetComponent<Animation>().Play("FadeIn");
                }
            }
            else
            {
                _DogScript.SetColor(new Color(_DogScript.color.r, _DogScript.color.g, _DogScript.color.b, 0f));
            }
        }
        public void reInit()
        {
            // Restores the dog to a fixed local pose before showing it at full alpha.
            _Dog.transform.localPosition = new Vector3(-32.42954f, 188.9269f, -26.25424f);
            _Dog.transform.localEulerAngles = Vector3.zero;
            _Dog.transform.localScale = Vector3.one;
            setDogVisible(true, true);
        }
    }
    #endregion
}
