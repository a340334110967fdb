/*
 * A bonus-game info popup that is shown in one of three modes: start, end with a score line, or
 * custom message. The constructor picks the prefab from the current slot's bonus game type.
 * V_Create moves the number label under its own panel so that it draws in front. SetInfoStyle must
 * run before the Set*Info methods, because it attaches the frame, texts and button backgrounds
 * that they switch on and off. Each Set*Info method leaves one button background active. The click
 * handler reads which background is active to choose between delegatePlay, delegateClose or
 * delegateCostom. Showing the popup can play a drop-in tween, and clicks are ignored until
 * onAnimFinish runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_bonusGame_info : cs_ngui_base
{
    GameObject _buttonAnchor;
    GameObject _button;
    GameObject _buttonShare;
    GameObject _button_Start_Bg;
    GameObject _button_Close_Bg;
    GameObject _button_Share_Bg;
    List<GameObject> _button_Custom_Bg;

    GameObject _Text_Start;
    GameObject _Text_Close;
    List<GameObject> _Text_Custom;

    GameObject _info;
    GameObject _role;
    UILabel _textLabel;
    UILabel _titleLabel;
    UILabel _numLabel;
    UIPanel _uipanel;
    TweenPosition[] _tps;
    public delegate void DelegateStopSkipPlay();
    public DelegateStopSkipPlay delegateStopSkipPlay;
    public delegate void DelegatePlay();
    public DelegatePlay delegatePlay;
    public delegate void DelegateClose();
    public DelegateClose delegateClose;
    public delegate void DelegateCostom(int i);
    public DelegateCostom delegateCostom;
    public delegate void DelegateStopSkipEnd();
    public DelegateStopSkipEnd delegateStopSkipEnd;
    /// <summary>
    /// Gates clicks. It is false until the show animation, or the short delay used without
    /// animation, calls onAnimFinish.
    /// </summary>
    bool isAnimFinish;
    /// <summary>
    /// Read at each show. When it is true, the panel drops in with a tween; otherwise it appears in
    /// place.
    /// </summary>
    bool isShowAnim = true;
    /// <summary>
    /// Makes the renderer queue fix-up in V_postVisible run only once per instance.
    /// </summary>
    bool isRenderQueueAdjusted;

    public cs_ngui_bonusGame_info(): base()
    {
        // Without a cs_main instance, the slot lookup is skipped and the regular prefab is used. A
        // slot whose bonus game type is 2 gets the simplified prefab.
        if (cs_main.getInstance != null)
        {
            int slot = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            int slotID = cs_xml_data.getInstance.getSlotID(slot);
            if (cs_xml_data.getInstance.getSlotData(slotID).getBonusGameType == 2)
            {
                _prefabName = ("bonusGame/panel_SimplifyBonusGame_info");
            }
            else
            {
                _prefabName = ("bonusGame/panel_bonusGame_info");
            }
        }
        else
        {
            _prefabName = ("bonusGame/panel_bonusGame_info");
        }

        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        _numLabel = _panelGameObj.transform.Find("NumLabel").GetComponent<UILabel>();
        _buttonAnchor = _panelGameObj.transform.Find("ButtonAnchor").gameObject;
        _button = _buttonAnchor.transform.Find("Button").gameObject;
        _buttonShare = _panelGameObj.transform.Find("ButtonShare").gameObject;
        _uipanel = _panelGameObj.GetComponent<UIPanel>();

        // 增加 n2cui 空間 使其數字固定在最前面
        GameObject goode = new GameObject("sm2_ngui_hack");
        // The new panel takes the label's old parent and then becomes the label's parent. Its
        // depth is one above the main panel and its render queue is explicit, so the digits draw
        // over the frame meshes.
        goode.transform.parent = _numLabel.transform.parent;
        goode.transform.localScale = Vector3.one;
        goode.layer = 30;
        UIPanel uodePanel = goode.AddComponent<UIPanel>();
        uodePanel.depth = _panelGameObj.GetComponent<UIPanel>().depth + 1;
        uodePanel.renderQueue = UIPanel.RenderQueue.Explicit;
        // The starting queue is the main panel's starting queue, minus the BONUS_GAME_INFO order
        // value, plus 100.
        uodePanel.startingRenderQueue = _panelGameObj.GetComponent<UIPanel>().startingRenderQueue + (int)DefNguiOrder.BONUS_GAME_INFO * -1 + 100;
        _numLabel.transform.parent = goode.transform;
        _numLabel.fontSize = 64;
        _numLabel.transform.localScale = new Vector3(1, 1, 1);
        _numLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        _numLabel.effectDistance = new Vector2(3, 3);
        // 設置類 UI 渲染深度
        this.setOrder(DefNguiOrder.BONUS_GAME_INFO);
        // The popup starts hidden, and a caller must configure it before showing it.
        this.visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Clicks during the show animation are swallowed and reported as unhandled.
            if (!isAnimFinish)
            {
                return false;
            }

            if (e.fromGameObj.Equals(_buttonShare))
            {
                // If the player is not logged in to Facebook, the popup just closes. With publish
                // permission, it posts and closes. Without permission, it only requests login with
                // publish permissions and stays open, so the player can press share again.
                cs_game_social csGs = cs_main.getInstance.getCsGs;

				//Not Yet Login
				if (!csGs.isFacebookLogin ())
				{
					clearBonusGameInfo ();
					return true;
				}

                //Facebook Already Login, Check Publish Right
				if (csGs.checkPublishPermissions ()) 
				{
					csGs.postImageToSN ();
					clearBonusGameInfo ();
				} 
				else //No Publish Right
				{
					csGs.LogInWithPublishPermissions ();
				}

                return true;
            }

            // Any click that is not on share acts on whichever background is active, and the
            // Set*Info methods leave only one active. Both delegates must be assigned, or the call
            // throws.
            if (_button_Start_Bg.activeSelf)
            {
                this.visible = false;
				delegateStopSkipPlay ();
                delegatePlay();
                return true;
            }

            if (_button_Close_Bg.activeSelf)
            {
                clearBonusGameInfo();
                return true;
            }

            if (_button_Custom_Bg != null)
            {
                // The index of the first active custom background is passed to delegateCostom. It
                // matches the i given to SetCustomInfo.
                for (int i = 0; i < _button_Custom_Bg.Count; i++)
                {
                    if (_button_Custom_Bg[i].activeSelf)
                    {
                        this.visible = false;
                        delegateCostom(i);
                        return true;
                    }
                }
            }
        }

        // Returns false for events other than clicks, and when no background is active.
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Without animation, the panel shows in place and unlocks clicks through onAnimFinish
        // after a 0.1 second sequence.
        if (!isShowAnim)
        {
            if (isVisible)
            {
                Sequence mySequence = new Sequence(new SequenceParms());
                mySequence.AppendInterval(0.1f);
                mySequence.AppendCallback(this.onAnimFinish);
                mySequence.Play();
            }

            _panelGameObj.SetActive(isVisible);
            return;
        }

        if (isVisible)
        {
            // Needs _info from SetInfoStyle. Mesh renderers under the frame whose queue is not
            // above the panel's starting queue are raised with offset 1, once.
            if (!isRenderQueueAdjusted)
            {
                MeshRenderer[] renderers = _info.GetComponentsInChildren<MeshRenderer>(true);
                if (renderers.Length > 0)
                {
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        MeshRenderer renderer = renderers[i];
                        if (renderer.material.renderQueue <= _uipanel.startingRenderQueue)
                        {
                            Debug.LogWarning("auto adjust " + renderer.gameObject.name + "'s renderer queue to 1");
                            GMethod.SM2AdjustRenderQueue(renderer.gameObject, DefNguiOrder.BONUS_GAME_INFO, 1);
                        }
                    }
                }

                isRenderQueueAdjusted = true;
            }

            // Drop-in: the panel starts at y 1000, falls to -40 in 0.4 s, bounces up to 50 in 0.15
            // s and settles at 0 in 0.2 s. That is 0.75 s in total, and x and z are kept.
            float x = _panelGameObj.transform.localPosition.x;
            float z = _panelGameObj.transform.localPosition.z;
            _panelGameObj.transform.localPosition = new Vector3(x, (float)1000.0f, z);

            Sequence twMove = new Sequence(new SequenceParms());
            twMove.Append(
                HOTween.To(
                    _panelGameObj.transform,
                    0.4f,
                    new TweenParms().Prop("localPosition", new Vector3(x, (float)-40.0f, z)).Ease(EaseType.Linear)
                )
            );
            twMove.Append(
                HOTween.To(
                    _panelGameObj.transform,
                    0.15f,
                    new TweenParms().Prop("localPosition", new Vector3(x, (float)50.0f, z)).Ease(EaseType.Linear)
                )
            );
            twMove.Append(
                HOTween.To(
                    _panelGameObj.transform,
                    0.2f,
                    new TweenParms().Prop("localPosition", new Vector3(x, (float)0.0f, z)).Ease(EaseType.Linear).OnComplete(this.onAnimFinish)
                )
            );

            twMove.Play();
            // Set after Play starts, and set back to true by the final tween's OnComplete.
            isAnimFinish = false;
        }

        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    void onAnimFinish()
    {
        // The share button is visible only in end mode or in custom mode with showShare. In those
        // cases, the social object's screenPostImage is called before clicks unlock.
        if (_buttonShare.activeSelf)
        {
            cs_main.getInstance.getCsGs.screenPostImage();
        }

        isAnimFinish = true;
    }

    /// <summary>
    ///設定說明框外框
    /// </summary>
    public void SetInfoStyle(Transform NGUI_Info, Transform NGUI_Btn_Start_Bg, Transform NGUI_Btn_Close_Bg, Transform NGUI_Btn_Share_Bg, List<Transform> NGUI_Btn_Custom_Bg)
    {
        // The custom list is optional, but the other four transforms are required. On a missing
        // one, it logs, pauses the editor through Debug.Break and returns with nothing attached.
        if (NGUI_Info == null ||
            NGUI_Btn_Start_Bg == null ||
            NGUI_Btn_Close_Bg == null ||
            NGUI_Btn_Share_Bg == null)
        {
            Debug.LogError("說明框初始化失敗");
            Debug.Break();
            return;
        }

        _info = NGUI_Info.gameObject;
        _info.transform.parent = _panelGameObj.transform;
        // The frame is parented to the panel and placed 42 up and 10 toward the camera. The render
        // queue offsets used here are 0 for the frame, 1 for the texts and custom buttons, 2 for
        // the custom texts and 5 for the main buttons.
        _info.transform.localPosition = new Vector3(0.0f, 42.0f, -10.0f);
        _info.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_info, DefNguiOrder.BONUS_GAME_INFO, 0);

        // Start
        _Text_Start = _info.transform.Find("Start_Text").gameObject;
        GMethod.SM2AdjustRenderQueue(_Text_Start, DefNguiOrder.BONUS_GAME_INFO, 1);

        // Close
        _Text_Close = _info.transform.Find("Close_Text").gameObject;
        GMethod.SM2AdjustRenderQueue(_Text_Close, DefNguiOrder.BONUS_GAME_INFO, 1);

        // Custom
        int j = 0;
        _Text_Custom = new List<GameObject>();
        Transform tf;
        // The loop collects Custom0_Text, Custom1_Text and so on, and stops at the first missing
        // index. With children Custom0 and Custom2, only Custom0 is kept.
        do
        {
            tf = _info.transform.Find(string.Format("Custom{0}_Text", j));
            if (tf != null)
            {
                GMethod.SM2AdjustRenderQueue(tf.gameObject, DefNguiOrder.BONUS_GAME_INFO, 2);
                _Text_Custom.Add(tf.gameObject);
                j++;
            }
        } while (tf != null);

        // Button(start)
        _button_Start_Bg = NGUI_Btn_Start_Bg.gameObject;
        _button_Start_Bg.transform.parent = _button.transform;
        _button_Start_Bg.transform.localPosition = Vector3.zero;
        _button_Start_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Start_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        // Button(close)
        _button_Close_Bg = NGUI_Btn_Close_Bg.gameObject;
        _button_Close_Bg.transform.parent = _button.transform;
        _button_Close_Bg.transform.localPosition = Vector3.zero;
        _button_Close_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Close_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        // Button(share)
        _button_Share_Bg = NGUI_Btn_Share_Bg.gameObject;
        _button_Share_Bg.transform.parent = _buttonShare.transform;
        _button_Share_Bg.transform.localPosition = Vector3.zero;
        _button_Share_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Share_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        // Button(custom)
        if (NGUI_Btn_Custom_Bg != null)
        {
            _button_Custom_Bg = new List<GameObject>();
            // Custom button i is paired with Custom{i}_Text by index in SetCustomInfo and in the
            // click handler.
            for (int i = 0; i < NGUI_Btn_Custom_Bg.Count; i++)
            {
                _button_Custom_Bg.Add(NGUI_Btn_Custom_Bg[i].gameObject);
                _button_Custom_Bg[i].transform.parent = _button.transform;
                _button_Custom_Bg[i].transform.localPosition = Vector3.zero;
                _button_Custom_Bg[i].transform.localScale = Vector3.one;
                GMethod.SM2AdjustRenderQueue(_button_Custom_Bg[i], DefNguiOrder.BONUS_GAME_INFO, 1);
            }
        }
    }

    /// <summary>
    /// 設定起始說明狀態
    /// </summary>
    public void SetStartInfo()
    {
        UnactiveCustom();

        _Text_Start.SetActive(true);
        _Text_Close.SetActive(false);
        _numLabel.gameObject.SetActive(false);

        _button_Start_Bg.SetActive(true);
        _button_Close_Bg.SetActive(false);

        // Start mode centers the single button at x 0 and hides share.
        _buttonAnchor.transform.localPosition = new Vector3(0.0f, _buttonAnchor.transform.localPosition.y, _buttonAnchor.transform.localPosition.z);
        _buttonShare.SetActive(false);
    }

    /// <summary>
    /// 設定結束說明狀態
    /// </summary>
    public void SetEndInfo(int playerGotScore , int playerBet)
    {
        // Each number is formatted by conversionCashPoint with group size 3 and ','. The product
        // is computed in int before formatting, so score 1500 and bet 20 give 30000, and products
        // above int.MaxValue wrap.
        _numLabel.text = GMethod.conversionCashPoint(playerGotScore.ToString(), 3, ",") + " x " + GMethod.conversionCashPoint(playerBet.ToString(), 3, ",") + " = " + GMethod.conversionCashPoint((playerGotScore*playerBet).ToString(), 3, ",");

        UnactiveCustom();

        _Text_Start.SetActive(false);
        _Text_Close.SetActive(true);
        _numLabel.gameObject.SetActive(true);

        _button_Start_Bg.SetActive(false);
        _button_Close_Bg.SetActive(true);

        // 調整 button 的中心點讓排版置中
        _buttonAnchor.transform.localPosition = new Vector3(
            -_buttonShare.transform.localPosition.x,
            _buttonShare.transform.localPosition.y,
            _buttonShare.transform.localPosition.z
        );
        _buttonShare.SetActive(true);
    }

    /// <summary>
    /// 設定自定義訊息 要使用請自行啟動
    /// </summary>
    public void SetCustomInfo(int i, bool showShare = false)
    {
        UnactiveCustom();

        _Text_Start.SetActive(false);
        _Text_Close.SetActive(false);
        _numLabel.gameObject.SetActive(false);

        _button_Start_Bg.SetActive(false);
        _button_Close_Bg.SetActive(false);

        // i must be a valid index into both lists. The null checks only cover lists that were
        // never built.
        if (_Text_Custom != null)
        {
            _Text_Custom[i].SetActive(true);
        }

        if (_button_Custom_Bg != null)
        {
            _button_Custom_Bg[i].SetActive(true);
        }

        if (showShare)
        {
            // 調整 button 的中心點讓排版置中
            _buttonAnchor.transform.localPosition = new Vector3(
                -_buttonShare.transform.localPosition.x,
                _buttonShare.transform.localPosition.y,
                _buttonShare.transform.localPosition.z
            );
            _buttonShare.SetActive(true);
        }
        else
        {
            _buttonAnchor.transform.localPosition = new Vector3(0.0f, _buttonAnchor.transform.localPosition.y, _buttonAnchor.transform.localPosition.z);
            _buttonShare.SetActive(false);
        }
    }

    /// <summary>
    /// 設定數字文字
    /// </summary>
    public void SetNumLabel(string str)
    {
        _numLabel.text = str;
        // Raises the label's queue with offset 2 and shows it. A later SetStartInfo or
        // SetCustomInfo hides it again.
        GMethod.SM2AdjustRenderQueue(_numLabel.gameObject, DefNguiOrder.BONUS_GAME_INFO, 2);
        _numLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隱藏所有 Custom
    /// </summary>
    void UnactiveCustom()
    {
        if (_Text_Custom != null)
        {
            for (int i = 0; i < _Text_Custom.Count; i++)
            {
                _Text_Custom[i].SetActive(false);
            }
        }

        if (_button_Custom_Bg != null)
        {
            for (int i = 0; i < _button_Custom_Bg.Count; i++)
            {
                _button_Custom_Bg[i].SetActive(false);
            }
        }
    }

    public void clearBonusGameInfo()
    {
        // Hides first and then invokes delegateClose, which must be assigned. The close button and
        // both share outcomes that finish come through here.
        this.visible = false;

        delegateClose();
    }

    /// <summary>
    /// 設定中心字的種類
    /// </summary>
    /// <param name="LabelFont">設定文本型態</param>
    /// <param name="FontSize">文字大小</param>
    public void SetNumLabelType(UIFont LabelFont, int FontSize)
    {
        // Overrides the font size of 64 set in V_Create.
        _numLabel.bitmapFont = LabelFont;
        _numLabel.fontSize = FontSize;
    }

    /// <summary>
    /// 是否要有動畫效果
    /// </summary>
    public void IsShowInfoAnim(bool isShow)
    {
        // Takes effect at the next visibility change, not on a popup that is already showing.
        isShowAnim = isShow;
    }
}
