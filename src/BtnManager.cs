/*
 * Drives the pick buttons of a scatter bonus game. At construction it walks the ButtonMain
 * hierarchy and caches, per button index, the click sprite, its Animation and UITweeners, the
 * label effect and the click effect. The game's events call Reset when a round resets, End when
 * the game ends and OnObjTouchDown on each touch, while the game calls Play directly for the enter
 * effect. Play rewinds every button to its start pose, then calls ShowButton, ShowLabel and
 * ShowEffect for each button with the mode the game configures for that phase; the Customized mode
 * hands off to virtual hooks for subclasses. Button index i is tied to result entry i of the
 * game's ScatterGameResultData.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 按鈕效果控制(Button & ButtonMain需自行設定)
/// </summary>
public class BtnManager : ScatterGameObjectController
{
    public enum EffectType
    {
        EnterGame = 0,
        OnClick = 1,
        OnOtherClick = 2,
        LeaveGame = 3,
        OnSkip = 4,
    }

    /// <summary>
    /// Parent object holding Button0 to ButtonN-1; Initial searches beneath it.
    /// </summary>
    private GameObject _mainObject;
    public GameObject[] buttonObject;
    public PackedSprite[] buttonSprite;
    public Animation[] aniButtonSprite;
    /// <summary>
    /// Jagged array: one array per button holding every UITweener on its ClickButton object, from
    /// which ShowButton picks by tweenGroup.
    /// </summary>
    public UITweener[][] buttonTweeners;
    public GameObject[] titleLabel;
    public Animation[] aniTitleLabel;
    public PackedSprite[] clickEffect;
    /// <summary>
    /// Written by the TryParse in OnObjTouchDown and read by Play to tell the clicked button from
    /// the others; Reset sets it back to 0.
    /// </summary>
    private int _clickBtnOrder = 0; //被點擊的按鈕
    /// <summary>
    /// Last label clip played; ResetAnimation rewinds this clip, and while it is empty label
    /// animations are only reactivated.
    /// </summary>
    private string _titleAniClipName = string.Empty;
    /// <summary>
    /// Set only by the AnimationPlayScale mode of ShowButton; until then button animations are only
    /// reactivated, not rewound.
    /// </summary>
    private string _buttonAniClipName = string.Empty;

    /// <summary>
    /// 初始化按鈕管理器
    /// </summary>
    /// <param name="assignObject">按鈕父層物件</param>
    public BtnManager(cs_ScatterGameBase game, GameObject assignObject) : base(game, assignObject)
    {
        // The base constructor has already subscribed this instance to the game's events before
        // this body runs; on a new instance _mainObject is null, so Initial runs here.
        if (_mainObject == null)
        {
            _mainObject = assignObject;
            Initial();
        }
    }

    /// <summary>
    /// Button和ButtonMain需自行設定
    /// </summary>
    private void Initial()
    {
        // One button per result entry, e.g. three entries give Button0 to Button2, and
        // GetGameResult later indexes the same array with the clicked button's number. The game,
        // Reset and Play all read ButtonNumber from here.
        game.ButtonNumber = game.ScatterGameResultData.Length;

        // Every cache array has length ButtonNumber, so index i means the same button everywhere;
        // entries whose child objects are missing stay null.
        buttonSprite = new PackedSprite[game.ButtonNumber];
        aniButtonSprite = new Animation[game.ButtonNumber];
        buttonTweeners = new UITweener[game.ButtonNumber][];
        titleLabel = new GameObject[game.ButtonNumber];
        aniTitleLabel = new Animation[game.ButtonNumber];
        clickEffect = new PackedSprite[game.ButtonNumber];

        for (int i = 0; i < game.ButtonNumber; i++)
        {
            // Transform.Find returns null for a missing child, so Button{i} and its ClickButton{i}
            // must exist or the .gameObject access throws.
            var buttonObj = _mainObject.transform.Find("Button" + i).gameObject;
            var clickIcon = buttonObj.transform.Find("ClickButton" + i).gameObject;

            if (clickIcon.GetComponent<PackedSprite>() != null)
            {
                buttonSprite[i] = clickIcon.GetComponent<PackedSprite>();
            }

            // May be null when the click icon has no Animation; ResetAnimation skips null entries.
            aniButtonSprite[i] = clickIcon.GetComponent<Animation>();
            buttonTweeners[i] = clickIcon.GetComponents<UITweener>();

            // Tweeners start disabled so none play on their own; ShowButton enables only the
            // requested group and ResetTweeners disables them again.
            if (buttonTweeners[i] != null)
            {
                foreach (UITweener tween in buttonTweeners[i])
                {
                    tween.enabled = false;
                }
            }

            #region Label Components

            // Label is required like the button itself, while its LabelEffect child is optional;
            // without it titleLabel[i] and aniTitleLabel[i] stay null.
            var titleLbObj = buttonObj.transform.Find("Label").gameObject;

            if (titleLbObj.transform.Find("LabelEffect") != null)
            {
                titleLabel[i] = titleLbObj.transform.Find("LabelEffect").gameObject;
                aniTitleLabel[i] = titleLabel[i].GetComponent<Animation>();
                titleLabel[i].SetActive(true);
            }

            #endregion Label Components

            #region ClickEffect Components

            // The click effect is kept inactive until ShowEffect's PackedSpritePlayClick mode
            // shows it, and Reset hides it again.
            if (buttonObj.transform.Find("ClickEffect") != null)
            {
                var effectObj = buttonObj.transform.Find("ClickEffect").gameObject;
                clickEffect[i] = effectObj.GetComponent<PackedSprite>();
                clickEffect[i].gameObject.SetActive(false);
            }

            #endregion ClickEffect Components
        }
    }

    /// <summary>
    /// 按下按鈕時執行
    /// </summary>
    public override void OnObjTouchDown(GameObject obj, TouchDownEvtArg e)
    {
        // Stripping the prefix turns "ClickButton2" into "2". This override replaces the base
        // identity check, so any touched object whose stripped name parses as an integer counts as
        // a button press.
        var temp = obj.name.Replace("ClickButton", string.Empty);

        // On failure TryParse writes 0 into _clickBtnOrder and nothing else happens; on success
        // GameResult becomes the result entry with the same index.
        if (int.TryParse(temp, out _clickBtnOrder))
        {
            game.GameResult = game.GetGameResult(_clickBtnOrder);
            // The OnClick effect's duration is added to the shared event argument, so the game can
            // wait that long before ending the round.
            e.WaitingTime += Play((int)EffectType.OnClick);
            game.PlaySound(game.OnClickSound);
        }
    }

    public override void OnTouchDown(TouchDownEvtArg e)
    {
    }

    /// <summary>
    /// 顯示按鈕的動畫
    /// </summary>
    public virtual void ShowButton(int btnOrder, EffectType state, ShowButtonState.ShowButtonType playMode = ShowButtonState.ShowButtonType.NoEffect)
    {
        // Stays 0 for TweenPlayGroup0; the branches below raise it to 1 or 2.
        int tweenGroup = 0;

        // NoEffect and any mode without a case here do nothing.
        switch (playMode)
        {
            case ShowButtonState.ShowButtonType.AnimationPlayScale:
                _buttonAniClipName = "ScatterGameButtonScale";
                // Storing the clip name lets Play and Reset later rewind this clip to its first
                // frame.
                aniButtonSprite[btnOrder].Play(_buttonAniClipName);
                break;

            case ShowButtonState.ShowButtonType.PackedSpritePlayClick:

                // One call sets every button: the chosen one plays "Click" and all others
                // "Normal".
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    if (i == btnOrder)
                    {
                        buttonSprite[i].PlayAnim("Click");
                    }
                    else
                    {
                        buttonSprite[i].PlayAnim("Normal");
                    }
                }

                break;

            case ShowButtonState.ShowButtonType.TweenPlayGroup0:
            case ShowButtonState.ShowButtonType.TweenPlayGroup1:
            case ShowButtonState.ShowButtonType.TweenPlayGroup2:

                if (playMode == ShowButtonState.ShowButtonType.TweenPlayGroup1)
                {
                    tweenGroup = 1;
                }
                else if (playMode == ShowButtonState.ShowButtonType.TweenPlayGroup2)
                {
                    tweenGroup = 2;
                }

                // Example: TweenPlayGroup2 enables, rewinds and plays forward only tweeners whose
                // tweenGroup is 2; tweeners of other groups stay as ResetTweeners left them.
                foreach (UITweener tweener in buttonTweeners[btnOrder])
                {
                    if (tweener.tweenGroup == tweenGroup)
                    {
                        tweener.enabled = true;
                        tweener.ResetToBeginning();
                        tweener.PlayForward();
                    }
                }

                break;

            case ShowButtonState.ShowButtonType.PackedSpritePlay0:
                // Plays the PackedSprite animation by index rather than by name.
                buttonSprite[btnOrder].PlayAnim(0);
                break;

            case ShowButtonState.ShowButtonType.PackedSpritePlay1:
                buttonSprite[btnOrder].PlayAnim(1);
                break;

            case ShowButtonState.ShowButtonType.PackedSpritePlay2:
                buttonSprite[btnOrder].PlayAnim(2);
                break;

            case ShowButtonState.ShowButtonType.Customized:

                // Only EnterGame, OnClick and LeaveGame have hooks; OnOtherClick and OnSkip reach
                // no hook and show nothing.
                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedBtnEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedBtnClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedBtnLeaveGame(btnOrder);
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized button mode.
    /// </summary>
    protected virtual void CustomizedBtnClick(int btnOrder)
    {
    }

    protected virtual void CustomizedBtnEnterGame(int btnOrder)
    {
    }

    protected virtual void CustomizedBtnLeaveGame(int btnOrder)
    {
    }

    /// <summary>
    /// 顯示按鈕標籤的動畫
    /// </summary>
    public virtual void ShowLabel(int btnOrder, EffectType state, ShowLabelState.ShowLabelType TouchType = ShowLabelState.ShowLabelType.NoEffect)
    {
        // NoEffect and unlisted modes leave the labels unchanged.
        switch (TouchType)
        {
            case ShowLabelState.ShowLabelType.AnimationPlayFlashing:
                _titleAniClipName = "ScatterGameLabelFlashing";

                // Loops over all buttons, so one call shows and flashes the chosen label and hides
                // every other label.
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    if (i == btnOrder)
                    {
                        titleLabel[i].SetActive(true);
                        aniTitleLabel[i].Play(_titleAniClipName);
                    }
                    else
                    {
                        titleLabel[i].SetActive(false);
                    }
                }

                break;

            case ShowLabelState.ShowLabelType.Customized:

                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedLabelEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedLabelClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedLabelLeaveGame(btnOrder);
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized label mode.
    /// </summary>
    protected virtual void CustomizedLabelClick(int btnOrder)
    {
    }

    protected virtual void CustomizedLabelEnterGame(int btnOrder)
    {
    }

    protected virtual void CustomizedLabelLeaveGame(int btnOrder)
    {
    }

    /// <summary>
    /// 顯示按鈕特效動畫
    /// </summary>
    public virtual void ShowEffect(int btnOrder, EffectType state, ShowEffectState.ShowEffectType TouchType = ShowEffectState.ShowEffectType.NoEffect)
    {
        // Only PackedSpritePlayClick and Customized act here; other modes leave the click effect
        // as it is.
        switch (TouchType)
        {
            case ShowEffectState.ShowEffectType.PackedSpritePlayClick:
                // Activated first because Initial and Reset keep the effect object inactive.
                clickEffect[btnOrder].gameObject.SetActive(true);
                clickEffect[btnOrder].PlayAnim("Click");
                break;

            case ShowEffectState.ShowEffectType.Customized:

                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedEffectEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedEffectClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedEffectLeaveGame(btnOrder);
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized effect mode.
    /// </summary>
    protected virtual void CustomizedEffectClick(int btnOrder)
    {
    }

    protected virtual void CustomizedEffectEnterGame(int btnOrder)
    {
    }

    protected virtual void CustomizedEffectLeaveGame(int btnOrder)
    {
    }

    /// <summary>
    /// Called by the game's onCreate event; all caching already happened in the constructor.
    /// </summary>
    public override void Create()
    {
    }

    /// <summary>
    /// 重置設定，一開始遊戲時執行
    /// </summary>
    public override void Reset()
    {
        // Runs through the game's onReset event, including from Close after each round, so the
        // next round starts with index 0 selected and every effect rewound.
        _clickBtnOrder = 0;

        for (int i = 0; i < game.ButtonNumber; i++)
        {
            if (buttonSprite[i] != null)
            {
                buttonSprite[i].gameObject.SetActive(true);
                buttonSprite[i].StopAnim();
            }

            // ResetAnimation returns on a null element, so buttons without an Animation are
            // skipped; tweeners are left alone here, since Play rewinds them.
            if (aniButtonSprite != null)
            {
                ResetAnimation(aniButtonSprite[i], _buttonAniClipName);
            }

            if (titleLabel[i] != null)
            {
                titleLabel[i].SetActive(true);
            }

            if (aniTitleLabel != null)
            {
                ResetAnimation(aniTitleLabel[i], _titleAniClipName);
            }

            // Stopping and hiding the click effect keeps it out of view until the next click shows
            // it.
            if (clickEffect[i] != null)
            {
                clickEffect[i].StopAnim();
                clickEffect[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Poses an Animation at the first frame of the given clip without playing it. After Stop, the
    /// clip state is enabled at time 0 so Sample applies that pose, then disabled so it does not
    /// advance. With an empty clip name the object is only reactivated.
    /// </summary>
    private void ResetAnimation(Animation aniObj, string aniClipName)
    {
        if (aniObj == null)
        {
            return;
        }

        aniObj.gameObject.SetActive(true);

        if (!string.IsNullOrEmpty(aniClipName))
        {
            aniObj.Stop();
            aniObj[aniClipName].time = 0;
            aniObj[aniClipName].enabled = true;
            aniObj.Sample();
            aniObj[aniClipName].enabled = false;
        }
    }

    private void ResetTweeners(int btnIndex)
    {
        // Disabling before ResetToBeginning leaves each tweener parked at its start values instead
        // of running again.
        foreach (UITweener tweener in buttonTweeners[btnIndex])
        {
            tweener.enabled = false;
            tweener.ResetToBeginning();
        }
    }

    /// <summary>
    /// 物件結束時動畫
    /// </summary>
    public override void End()
    {
        // Reached through the game's onEnd event, after the game has sent its result.
        this.Play((int)EffectType.LeaveGame);
    }

    /// <summary>
    /// 遊戲中的動畫/動畫時間
    /// </summary>
    public override float Play(int effect = 0)
    {
        IHOTweenComponent hotweenComp = null;

        // Each phase starts from a rewound state, with button and label clips at frame 0 and all
        // tweeners disabled at their start, so effects from the previous phase do not carry over.
        for (int i = 0; i < game.ButtonNumber; i++)
        {
            if (aniButtonSprite != null)
            {
                ResetAnimation(aniButtonSprite[i], _buttonAniClipName);
            }

            if (aniTitleLabel != null)
            {
                ResetAnimation(aniTitleLabel[i], _titleAniClipName);
            }

            if (buttonTweeners != null)
            {
                ResetTweeners(i);
            }
        }

        // Each phase applies the mode configured on the game for that phase to every button.
        // OnOtherClick and OnSkip passed here directly match no case, so only the rewind above
        // happens.
        switch ((EffectType)effect)
        {
            case EffectType.EnterGame:

                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    ShowButton(i, EffectType.EnterGame, game.btnEffectType.EnterGame);
                    ShowLabel(i, EffectType.EnterGame, game.TitleEffectType.EnterGame);
                    ShowEffect(i, EffectType.EnterGame, game.ShowEffectType.EnterGame);
                }

                break;

            case EffectType.OnClick:

                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    // Example with three buttons and button 1 clicked: button 1 gets the OnClick
                    // modes, and buttons 0 and 2 get the OnOtherClick modes.
                    if (i == _clickBtnOrder)
                    {
                        ShowButton(_clickBtnOrder, EffectType.OnClick, game.btnEffectType.OnClick);
                        ShowLabel(_clickBtnOrder, EffectType.OnClick, game.TitleEffectType.OnClick);
                        ShowEffect(_clickBtnOrder, EffectType.OnClick, game.ShowEffectType.OnClick);
                    }
                    else
                    {
                        ShowButton(i, EffectType.OnOtherClick, game.btnEffectType.OnOtherClick);
                        ShowLabel(i, EffectType.OnOtherClick, game.TitleEffectType.OnOtherClick);
                        ShowEffect(i, EffectType.OnOtherClick, game.ShowEffectType.OnOtherClick);
                    }
                }

                break;

            case EffectType.LeaveGame:

                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    ShowButton(i, EffectType.LeaveGame, game.btnEffectType.LeaveGame);
                    ShowLabel(i, EffectType.LeaveGame, game.TitleEffectType.LeaveGame);
                    ShowEffect(i, EffectType.LeaveGame, game.ShowEffectType.LeaveGame);
                }

                break;
        }

        // This return value is what OnObjTouchDown adds to the touch's WaitingTime.
        if (hotweenComp != null)
        {
            hotweenComp.Restart();
            return hotweenComp.duration;
        }
        else
        {
            return 0;
        }
    }
}
