/*
 * Tournament result popup that shows a count and a formatted win amount, and drops in from above
 * on a HOTween sequence. Clicks are ignored until the drop ends. The completion callback requests
 * a screen capture, marks the popup ready and schedules an automatic close five seconds later. The
 * enter button closes it. The share button closes it without posting when there is no social
 * login, posts and closes when publish permission is present, and otherwise requests permissions
 * and leaves the popup open.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public sealed class cs_ngui_message_TournamentSpinEnd : cs_ngui_base
{

    GameObject _btn_enter;
    GameObject _btn_share;
    UILabel _label_num;
    UILabel _label_win;
    /// <summary>
    /// Each light array holds 18 sprites. Slots 0 to 8 come from Group1Light and slots 9 to 17 from
    /// Group2Light, using the same child index.
    /// </summary>
    UISprite[] _onOffLight = new UISprite[18];
    UISprite[] _offOnLight = new UISprite[18];

    int _num;
    double _win;
    int _count;

    bool isAnimFinish;

    bool _can_autospin_skip = true;

    public cs_ngui_message_TournamentSpinEnd(int num, double win) : base(true, false, null)
    {
        _prefabName = "message/panel_message_TournamentSpinEnd";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        _num = num;
        _win = win;
    }
    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_share = bindGameObject("button_share");
        _label_num = bindLabel("label_num");
        _label_num.text = _num.ToString();
        _label_win = bindLabel("label_win");
        _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");
        // With Length 18 the loop runs i = 0 to 8 and fills slot i and slot i + 9. OnOff lights
        // start fully transparent; OffOn lights keep their prefab alpha.
        for (int i = 0; i < _onOffLight.Length / 2; i++)
        {
            _onOffLight[i] = bindSprite("Group1Light/OnOffLight" + i);
            _onOffLight[i].alpha = 0f;
            _onOffLight[i + _onOffLight.Length / 2] = bindSprite("Group2Light/OnOffLight" + i);
            _onOffLight[i + _onOffLight.Length / 2].alpha = 0f;
        }
        for (int i = 0; i < _offOnLight.Length / 2; i++)
        {
            _offOnLight[i] = bindSprite("Group1Light/OffOnLight" + i);
            _offOnLight[i + _offOnLight.Length / 2] = bindSprite("Group2Light/OffOnLight" + i);
        }

        float old_x, old_z;
        old_x = _panelGameObj.transform.localPosition.x;
        old_z = _panelGameObj.transform.localPosition.z;
        // The panel starts at y = 1000. It moves linearly to -40 in 0.4 s, rises to 50 in 0.15 s
        // and settles at 0 in 0.2 s, 0.75 s in all. x and z keep their original values.
        _panelGameObj.transform.localPosition = new Vector3(old_x, 1000f, old_z);
        Sequence seq = new Sequence(new SequenceParms());
        seq.Append(HOTween.To(_panelGameObj.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(old_x, -40f, old_z)).Ease(EaseType.Linear)));
        seq.Append(HOTween.To(_panelGameObj.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(old_x, 50f, old_z)).Ease(EaseType.Linear)));
        seq.Append(HOTween.To(_panelGameObj.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(old_x, 0f, old_z)).Ease(EaseType.Linear).OnComplete(onAnimFinish)));
        seq.Play();
        // This flag blocks V_OnNguiWndEvent until onAnimFinish, attached only to the last tween,
        // sets it true.
        isAnimFinish = false;
        setOrder(DefNguiOrder.MESSAGE);
    }


    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Returning false during the drop lets the click pass through instead of consuming it.
            if (!isAnimFinish)
            {
                return false;
            }
            if (e.fromGameObj.Equals(_btn_enter))
            {
                clearTournamentSpinEnd();
            }
            else if (e.fromGameObj.Equals(_btn_share))
            {

                cs_game_social cgs = cs_main.getInstance.getCsGs;
                if (!cgs.isFacebookLogin())
                {
                    clearTournamentSpinEnd();

                    return true;
                }

                if (cgs.checkPublishPermissions())
                {
                    cgs.postImageToSN();
                    clearTournamentSpinEnd();

                }
                else
                {
                    // Without publish permission, only the permission request runs and the popup
                    // stays open, so the share button can be pressed again.
                    cgs.LogInWithPublishPermissions();
                }

            }

            return true; //表示這個的event, 有被處理過了 檔掉一切有碰撞到的view的nguiEvent
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        { //開啟時

        }
    }

    void onAnimFinish()
    {
        Debug.LogError("動畫完成");
        // The capture is requested only after the panel has settled at y = 0.
        cs_main.getInstance.getCsGs.screenPostImage();
        isAnimFinish = true;
        // This auto-killed timer keeps running even if a button closes the popup first.
        // AutoCearTournamentSpinEnd clears only while _panelGameObj is non-null.
        Sequence punch = new Sequence(new SequenceParms().AutoKill(true));
        punch.AppendInterval(5);
        punch.AppendCallback(AutoCearTournamentSpinEnd);
        punch.Play();
    }

    void clearTournamentSpinEnd()
    {
        
        cs_main.getInstance.getCsMM.clearMessage();
    }

    void AutoCearTournamentSpinEnd()
    {
        if (_panelGameObj != null)
        {
            cs_main.getInstance.getCsMM.clearMessage();
        }

    }
}
