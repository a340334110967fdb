/*
 * Shows the player's rank entry, a 13-row table of level rewards and a prize wheel, then spins the
 * wheel once to the award the rank manager has already picked and grants it. V_Create fills the
 * rank info, the reward rows and the wheel's score labels from cs_rank_manager, then enters
 * STATE_WAIT. A click on the turn button moves to STATE_SPIN, whose HOTween sequence ends by
 * calling turnFinish, which moves to STATE_OVER. end then shows the won amount, calls GetAward and
 * sends notice 1004 to RankSubject. The spin angle and the shown amount both use GetAwardGetIndex,
 * so the wheel stops on the amount that is displayed.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public sealed class cs_ngui_message_get_rank_bonus : cs_ngui_base
{
    public cs_ngui_message_get_rank_bonus(cs_rank_payer_info info) : base(true, false)
    {
        _prefabName = "message/panel_message_get_rank_bonus";
        _info = info;

        _pixelPerfect = false;
    }

    /// <summary>
    /// Number of full turns the wheel makes before it stops; also the whole-second base of the spin
    /// time.
    /// </summary>
    const int CYCLE = 6;

    const int STATE_NONE = 0;
    const int STATE_WAIT = 1;
    const int STATE_SPIN = 2;
    const int STATE_OVER = 3;
    /// <summary>
    /// Current step of the wheel flow. Only STATE_WAIT accepts the turn click, so clicks during or
    /// after the spin do nothing.
    /// </summary>
    int _nState;

    GameObject _btn_x;
    GameObject _btn_turn;
    /// <summary>
    /// Popup holding label_coin; hidden on create, shown by showEndMessage and closed again by its
    /// ok button.
    /// </summary>
    GameObject _message; //'無法領取' text box
    GameObject _btn_message_ok;

    /// <summary>
    /// Rank entry shown at the top; when null, setRankInfo returns early and the prefab's labels
    /// stay as they are.
    /// </summary>
    cs_rank_payer_info _info = null;
    int _count;
    
    //------------

    protected override void V_Create()
    {
        _btn_x = bindGameObject("button_x");
        _btn_turn = bindGameObject("button_turn");
        _message = bindGameObject("panel_message");
        _btn_message_ok = bindGameObject("panel_message/button_ok");

        //---------

        _message.SetActive(false);

        cs_rank_manager csRankManager = cs_main.getInstance.getCsRM;

        // The rank manager supplies the player's award level, which picks the highlighted reward
        // row, and the list of amounts written onto the wheel.
        setRankInfo();
        createBonusList(csRankManager.GetAwardLevel);
        setAwardList(csRankManager.GetAwardList);

        // Entering STATE_WAIT runs no action; it only arms the turn button.
        changeState(STATE_WAIT);
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                // Closes this panel through the message manager. The close button is hidden during
                // the spin, so the panel can only close before the spin or after the result.
                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btn_turn))
            {
                if (_nState == STATE_WAIT)
                    changeState(STATE_SPIN);
            }
            else if (e.fromGameObj.Equals(_btn_message_ok))
            {
                _message.SetActive(false);
            }

            // Every click counts as handled, including clicks on objects other than these three
            // buttons.
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (true == isVisible) { }
    }

    protected override void V_Destroy()
    {
    }

    //------------

    private void changeState(int state)
    {
        _nState = state;
        // Each state's side effect runs once on entry: SPIN starts the tween and OVER pays out.
        switch (_nState)
        {
            case STATE_WAIT:
                break;

            case STATE_SPIN:  play();    break;
            case STATE_OVER:  end();     break;
        }
    }

    //玩家排行資訊 Set
    private void setRankInfo()
    {
        if (_info == null)
            return;

        //昵稱
        bindGameObject("info_my_rank/label_id").GetComponent<UILabel>().text = _info._sNickName;

        //排行
        bindGameObject("info_my_rank/label_order").GetComponent<UILabel>().text = cs_rank_def.GetRankStr(_info._nRank);

        //分數
        bindGameObject("info_my_rank/label_score").GetComponent<UILabel>().text = GMethod.conversionCash(_info._fScore, 0);

        //設定頭像讀取
        GameObject goFaceIcon = bindGameObject("info_my_rank/button_face/face");
        // Avatar source: a web UID becomes the face object's name and the online profile image is
        // requested. Otherwise a nickname other than "Guest" (after trimming) uses the stored
        // local image index, and "Guest" uses index 98.
        if (string.IsNullOrEmpty(_info._sWebUID) == false)
        {
            goFaceIcon.name = _info._sWebUID;
            cs_main.getInstance.getCsWS.showProfileImage(goFaceIcon, 1);
        }
        else if (_info._sNickName.Trim().CompareTo("Guest") != 0)
            GMethod.showLocalProfileImage(goFaceIcon, _info._profileImage, 1);
        else
            GMethod.showLocalProfileImage(goFaceIcon, 98, 1); //98: GUEST頭像編號

        //社團Icon
        GameObject club = bindGameObject("info_my_rank/obj_club_flag");
        // The club flag is hidden whenever rank info is present.
        club.SetActive(false);
    }
    
    //LV / 獎勵 Set
    private void createBonusList(int award_level)
    {
        GameObject panel = bindGameObject("content/Scroll_rank_bonus_info/content");
        GameObject prefab = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_short_info");
        
        // If the row prefab fails to load, the reward table stays empty.
        if (prefab != null)
        {
            int num = 0;
            // Rows are built from level 13 down to level 1, so the highest level sits at the top.
            for (int i = 13; i > 0; i--)
            {
                // Each row starts with the orange bar hidden. Even levels also hide the purple
                // bar, so odd levels (13, 11, …) keep the purple stripe. The row whose level
                // equals award_level is switched to orange, and an award_level outside 1 to 13
                // highlights no row.
                GameObject objList = GameObject.Instantiate(prefab);
                objList.transform.parent        = panel.transform;
                objList.transform.localScale    = Vector3.one;
                // Rows are 50 units apart, starting at y = -30: level 13 at -30, level 12 at -80,
                // down to level 1 at -630.
                objList.transform.localPosition = new Vector3(0f, -30 - (50 * num), 0f);
                objList.transform.localRotation = prefab.transform.localRotation;

                //- 預設介面(紅&無底色, 底色Bar藏起來)
                objList.transform.Find("sprite_color_bar").gameObject.SetActive(false);

                //- 背景顏色是否要特別Mark(紫)
                if (i % 2 == 0)
                    objList.transform.Find("sprite_purple_bar").gameObject.SetActive(false);

                //- 顯示LV / 獎勵金額 for 分LV
                cs_rank_def.setRankBonusInfo(i, objList);
                
                // 現在玩家位置layout對應
                if (i == award_level)   setMyAwardLevel(objList);
                
                num++;
            }
        }
    }

    //現在玩家位置設定
    private void setMyAwardLevel(GameObject list)
    {
        // Replaces the stripe with the highlight bar. It runs after the stripe rule, so the
        // highlight also wins on odd levels.
        list.transform.Find("sprite_purple_bar").gameObject.SetActive(false);       //底色(紫)
        list.transform.Find("sprite_color_bar").gameObject.SetActive(true);         //底色(橙)
    }

    //轉輪啟動
    private void play()
    {
        // The close and turn buttons are hidden for the whole spin; end brings back only the close
        // button.
        _btn_x.SetActive(false);
        _btn_turn.SetActive(false);

        //指標鎖定
        GameObject wheel = bindGameObject("panel_circle/sprite_wheel_spin");
        wheel.SetActive(false);

        GameObject turn = bindGameObject("panel_circle/turn_circle_obj");
        cs_rank_manager csRM = cs_main.getInstance.getCsRM;
        // Spin time grows with the final angle by one second per full turn of offset. With an
        // angle entry of 90, time is 6 + 0.25 = 6.25 seconds and the target is 360 * 6 + 90 = 2250
        // degrees.
        float time = CYCLE + 1f * (cs_rank_def.RANK_BONUS_ANGLE[csRM.GetAwardGetIndex] / 360f);

        Sequence seq = new Sequence(new SequenceParms());

        //- 轉動
        float targetAngle = (360 * CYCLE)
                          + cs_rank_def.RANK_BONUS_ANGLE[csRM.GetAwardGetIndex];

        // EaseOutQuad starts the wheel fast and slows it into the final angle.
        seq.Append(
            HOTween.To(turn.transform, time, new TweenParms()
                                            .Prop("eulerAngles", new Vector3(0, 0, targetAngle))
                                            .Ease(EaseType.EaseOutQuad)
                                    )
        );

        //- 結束
        seq.Append(
            HOTween.To(turn.transform, 1f,new TweenParms()
                                            .Prop("localPosition"
                                            , turn.transform.localPosition)
                                            .OnStepComplete(turnFinish)
                                    )
        );
         
        // The second step tweens localPosition to its current value, so nothing moves. It acts as
        // a one-second pause before turnFinish moves to STATE_OVER.
        seq.Play();
    }    

    //轉輪結束
    private void end()
    {
        // Only the close button returns; the turn button stays hidden and the state is OVER, so
        // the wheel cannot spin again in this panel.
        _btn_x.SetActive(true);

        showEndMessage();
        // The payout request follows the amount popup, and RankSubject observers then receive
        // notice 1004.
        cs_main.getInstance.getCsRM.GetAward();

        RankSubject.Instance.SubjectNotify(1004, null);
    }

    private void turnFinish()
    {
        UnityEngine.Debug.LogWarning("good job!!!get_rank_bonus::turnFinish!!!");
        changeState(STATE_OVER);
    }

    private void showEndMessage()
    {
        cs_rank_manager csRM = cs_main.getInstance.getCsRM;
        UILabel label = bindLabel("panel_message/label_coin");
        // Reads the same GetAwardGetIndex entry the spin landed on, formats it with
        // conversionCashPoint using 3 and ",", and appends an exclamation mark.
        label.text = GMethod.conversionCashPoint(csRM.GetAwardList[csRM.GetAwardGetIndex], 3, ",") + "!";

        _message.SetActive(true);
    }

    private void setAwardList(int[] list)
    {
        GameObject turn = bindGameObject("panel_circle/turn_circle_obj");

        // Entry i of the award list goes to child label_score_i of the wheel, so the list must not
        // be longer than the wheel's labels. A missing label makes Find return null and
        // GetComponent throw.
        for (int i = 0; i < list.Length; i++)
        {
            UILabel text = turn.transform.Find(string.Format("label_score_{0}", i)).GetComponent<UILabel>();
            text.text = GMethod.conversionCash(list[i], 1);
        }
    }
}
