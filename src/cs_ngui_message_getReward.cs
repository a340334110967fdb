/*
 * Plays the tournament reward result: rank, a prize that scrolls upward, a bonus-rate badge and an
 * optional lucky-star stage, followed by share and close buttons. The constructor unpacks a
 * seven-slot content list. V_Create hides every decoration, title and subtitle child except the
 * ones selected by the table-driven topic type, title type and type id. It then builds a HOTween
 * Sequence whose shape depends on the bonus rate and the current game_id. Each sequence ends by
 * calling callSavePhoto and then setShareBtnActive. When the lucky-star rate is above 1,
 * callScrollSecondPrize inserts anim_step_1 through anim_step_3 and cb_fin.
 */
using System.Collections;
using System;
using UnityEngine;
using LitJson;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_ngui_message_getReward : cs_ngui_base
{
    const int weeklyReward = 0;     // 週獎勵
    const int tournamentReward = 1; // 一般錦標賽獎勵

    GameObject _message;      // 本體
    GameObject _btn_share;  // 分享btn
    GameObject _btn_close;  // 關閉btn

    GameObject _sprite_bonns; // 星星bonus倍率
    GameObject _sprite_background;      // 背景黑幕
    GameObject _sprite_titleGroup; // 說明title

    GameObject _sprite_title;     // 說明執行點

    GameObject _sprite_white;     // 白光

    GameObject _sprite_bonusRate; // bonusRate
    GameObject _sprite_bonusRateStar;       // 加碼星星

    GameObject _sprite_decStar; // 星星
    GameObject _sprite_decLight;    // 大光
    GameObject _sprite_decBGStar;   // 大光上面閃動的星星

    GameObject _sprite_decMark_normal;  // 中心標誌
    GameObject _sprite_decMark_star;    // 中心標誌(加倍結果用圖)

    UILabel _label_rank;    // 排名
    int _rank;
    UILabel _label_prize;   // 獎金
    /// <summary>
    /// _startPrize is shown first, callScrollPrize scrolls to _targetPrize, and cb_fin scrolls to
    /// _finalPrize.
    /// </summary>
    double _startPrize;
    double _targetPrize;
    int _topicType;
    int _titleType;
    int _type_id;

    UILabel _label_bonusRate;   // 獎金倍率
    UILabel _label_bonusRateStar;   // 大星星的獎金倍率
    /// <summary>
    /// A rate of exactly 1 skips the badge pop animation in V_Create.
    /// </summary>
    float _bonusRate;
    /// <summary>
    /// Any value above 1 adds the lucky-star stage in setSecquenceAnim; it also halves the first
    /// prize scroll.
    /// </summary>
    double _luckyStarRate;
    double _finalPrize;

    /// <summary>
    /// HOTween tweens this property by its string name on the panel object itself, and the setter
    /// copies each step onto the normal mark's UISprite. The mark must already be bound, which only
    /// the TOURNAMENT branch of V_Create does.
    /// </summary>
    float _norFillAmount;    // 解決用HO動畫控制中間標誌時，unity版本4.55 當面板關閉時會因為關聯性發生bug (這個問題在4.6版修復)
    public float NorFillAmount
    {
        set
        {
            _norFillAmount = value;
            _sprite_decMark_normal.GetComponent<UISprite>().fillAmount = _norFillAmount;
        }
        get
        {
            return _norFillAmount;
        }
    }

    float _starFillAmount;
    /// <summary>
    /// Same pattern for the star mark: anim_step_2 tweens this from 0 to 1 so the star mark fills
    /// in.
    /// </summary>
    public float StarFillAmount
    {
        set
        {
            _starFillAmount = value;
            _sprite_decMark_star.GetComponent<UISprite>().fillAmount = _starFillAmount;
        }
        get
        {
            return _starFillAmount;
        }
    }

    RewardType _type;
    /// <summary>
    /// For TOURNAMENT, content holds [0] title type and [1] bonus-rate id as ints, [2] rank as an
    /// int, and [3]..[6] start prize, target prize, lucky-star rate and final prize as doubles. The
    /// casts unbox, so an int boxed in a double slot throws. Other types leave every field at its
    /// default.
    /// </summary>
    public cs_ngui_message_getReward(RewardType type, ArrayList content)
        : base(true, false)
    {
        _prefabName = "message/panel_message_getReward_new";
        _pixelPerfect = false;
        _type = type;

        switch (_type)
        {
            case RewardType.TOURNAMENT:
                {
                    _titleType = (int)content[0];

                    int bonusRateID = (int)content[1];
                    // The single bonus-rate id drives three table lookups: the rate, the topic
                    // type and the tournament type id.
                    _bonusRate = cs_xml_data.getInstance.getTournamentBonusRate(bonusRateID);

                    _rank = (int)content[2];
                    _startPrize = (double)content[3];
                    _targetPrize = (double)content[4];
                    _luckyStarRate = (double)content[5];
                    _finalPrize = (double)content[6];

                    _topicType = cs_xml_data.getInstance.getTournamentTopicType(bonusRateID);
                    _type_id = cs_xml_data.getInstance.getTournamentType(bonusRateID);

                    if (GameConfig.DEBUG) Debug.Log("message~~~~~~跳訊息: rank = " + _rank +
                                                                       "   ,加碼備率(bonusRate) = " + _bonusRate +
                                                                       "   ,_startPrize = " + _startPrize +
                                                                       "   ,_targetPrize = " + _targetPrize +
                                                                       "   ,_luckyStarRate = " + _luckyStarRate +
                                                                       "   ,_finalPrize = " + _finalPrize);
                }
                break;
        }
    }



    protected override void V_Create()
    {
        _message = bindGameObject("message");
        _btn_share = bindGameObject("message/button_share");
        _btn_close = bindGameObject("message/button_x");
        _sprite_bonns = bindGameObject("message/Sprite_bonus");
        _sprite_background = bindGameObject("SlicedSprite (black)");

        switch (_type)
        {
            case RewardType.TOURNAMENT:
                {
                    // Both buttons stay hidden until setShareBtnActive runs at the end of the
                    // sequence.
                    _btn_share.SetActive(false);
                    _btn_close.SetActive(false);

                    _sprite_titleGroup = bindGameObject("message/Sprite_title/Title");
                    _label_rank = bindLabel("message/Label_rank");
                    _label_rank.text = String.Format(GMethod.getLocalizeString("401"), _rank);

                    _label_prize = bindLabel("message/Label_coin");
                    _label_prize.text = GMethod.conversionCashPoint(_startPrize);

                    _label_bonusRate = bindLabel("message/Sprite_bonus/Label_bonusRate");
                    _label_bonusRate.text = "x" + _bonusRate;
                    // The badge starts at zero scale, so it is invisible until a tween enlarges
                    // it.
                    _label_bonusRate.transform.parent.transform.localScale = Vector3.zero;

                    _label_bonusRateStar = bindLabel("message/Sprite_bonus_star/Label_bonusRate");
                    _label_bonusRateStar.text = _bonusRate.ToString();
                    _label_bonusRateStar.transform.parent.transform.localScale = Vector3.zero;
                    // The star badge stays inactive until anim_step_3 swaps it in for the plain
                    // badge.
                    _label_bonusRateStar.transform.parent.gameObject.SetActive(false);

                    _sprite_bonusRate = bindGameObject("message/Sprite_bonus");
                    _sprite_bonusRateStar = bindGameObject("message/Sprite_bonus_star");
                    _sprite_bonusRateStar.SetActive(false);

                    int topicTypeRange = _panelGameObj.transform.Find("message/Decoration").gameObject.transform.childCount;
                    string topicTypeName = "TopicType_" + _topicType;

                    _sprite_decStar = bindGameObject("message/Decoration/" + topicTypeName + "/star");
                    _sprite_decLight = bindGameObject("message/Decoration/" + topicTypeName + "/light");
                    _sprite_decBGStar = bindGameObject("message/Decoration/" + topicTypeName + "/bg_star");

                    _sprite_white = bindGameObject("message/Decoration/" + topicTypeName + "/Sprite_white");

                    _sprite_decMark_normal = bindGameObject("message/Decoration/" + topicTypeName + "/Sprite_mark_normal");
                    _sprite_decMark_star = bindGameObject("message/Decoration/" + topicTypeName + "/Sprite_mark_star");


                    _sprite_decLight.SetActive(false);
                    _sprite_decBGStar.SetActive(false);
                    _sprite_decMark_star.SetActive(false);
                    // The white flash starts at alpha 0; anim_step_1 raises it to 0.3.
                    _sprite_white.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);

                    // The normal mark starts full and the star mark empty; anim_step_1 drains the
                    // first and anim_step_2 fills the second.
                    NorFillAmount = 1;
                    StarFillAmount = 0;


                    //設定決定性圖片
                    for (int i = 0; i < topicTypeRange; i++)
                    {
                        GameObject temp = _panelGameObj.transform.Find("message/Decoration").gameObject.transform.GetChild(i).gameObject;
                        if (temp.name != topicTypeName)
                        {
                            temp.SetActive(false);
                        }
                    }

                    string titleName = "Sprite_world_" + _titleType;
                    int titleRange = _panelGameObj.transform.Find("message/Sprite_title/Title").gameObject.transform.childCount;


                    // Same filtering for titles: only Sprite_world_<title type> stays active.
                    for (int i = 0; i < titleRange; i++)
                    {
                        GameObject temp = _panelGameObj.transform.Find("message/Sprite_title/Title").gameObject.transform.GetChild(i).gameObject;
                        if (temp.name != titleName)
                        {
                            temp.SetActive(false);
                        }
                    }
                    _sprite_title = bindGameObject("message/Sprite_title/Title/" + titleName);


                    string subtitleName = "Subtitle_" + _type_id;
                    int subtitleRange = _panelGameObj.transform.Find("message/Sprite_title/SubTitle").gameObject.transform.childCount;


                    // Same again for subtitles, keyed by the tournament type id.
                    for (int i = 0; i < subtitleRange; i++)
                    {
                        GameObject temp = _panelGameObj.transform.Find("message/Sprite_title/SubTitle").gameObject.transform.GetChild(i).gameObject;
                        if (temp.name != subtitleName)
                        {
                            temp.SetActive(false);
                        }
                    }
                    // Title type 0 hides the bonus badge and moves the message to world position
                    // zero; it sets position, not localPosition.
                    if (_titleType == 0)
                    {
                        _sprite_bonns.SetActive(false);
                        _panelGameObj.transform.Find("message").transform.position = Vector3.zero;
                    }

                    Sequence flow = new Sequence(new SequenceParms());

                    // There are three paths. A bonus rate other than 1 outside game_id 11 pops the
                    // badge, scrolls the prize, then runs setSecquenceAnim. Game_id 11 sets the
                    // prize to its target at once, adds a short pulse only if the rate is not 1,
                    // then runs setSecquenceAnim. Otherwise the sequence waits, saves the photo
                    // and shows the buttons, and the lucky-star stage never runs, even when its
                    // rate is above 1.
                    if (_bonusRate != 1 && cs_player_self_data.getInstance.table_Info.game_id != 11)
                    {
                        // The scale is set to 2 before the first tween targets 2, so that tween
                        // holds the badge at double size for 0.5 s. The pop runs 2 to 0.8 to
                        // (1.5,1.5,1.3) to 1, about 1.05 s in all.
                        _label_bonusRate.transform.parent.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

                        flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.5f,
                                                new TweenParms()
                                                .Prop("localScale", new Vector3(2.0f, 2.0f, 2.0f))
                                                .Ease(EaseType.EaseOutQuart)
                                               ));

                        flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.35f,
                                                new TweenParms()
                                                .Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f))
                                                .Ease(EaseType.EaseOutQuart)
                                               ));
                        flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.1f,
                                                new TweenParms()
                                                .Prop("localScale", new Vector3(1.5f, 1.5f, 1.3f))
                                                .Ease(EaseType.Linear)
                                               ));
                        flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.1f,
                                                new TweenParms()
                                                .Prop("localScale", Vector3.one)
                                                .Ease(EaseType.Linear)
                                               ));

                        //從0放大到1過程scroll錢
                        flow.AppendCallback(callScrollPrize);

                        setSecquenceAnim(flow);
                    }
                    else if(cs_player_self_data.getInstance.table_Info.game_id == 11)
                    {
                        _label_prize.text = GMethod.conversionCashPoint(_targetPrize);
                        if (_bonusRate != 1)
                        {
                            // Here the badge still has the zero scale from earlier, so it grows
                            // straight to 1.5 and settles at 1 within 0.2 s.
                            flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.1f,
                                                    new TweenParms()
                                                    .Prop("localScale", new Vector3(1.5f, 1.5f, 1.3f))
                                                    .Ease(EaseType.Linear)
                                                   ));
                            flow.Append(HOTween.To(_label_bonusRate.transform.parent.transform, 0.1f,
                                                    new TweenParms()
                                                    .Prop("localScale", Vector3.one)
                                                    .Ease(EaseType.Linear)
                                                   ));
                        }
                        setSecquenceAnim(flow);
                    }
                    else
                    {
                        flow.AppendInterval(1.5f);

                        //到結尾後換圖
                        flow.AppendCallback(callSavePhoto);

                        flow.AppendInterval(1.0f);

                        //秀按鈕 const是非幸運狀態下的執行時間結尾
                        flow.AppendCallback(setShareBtnActive);

                        // This path does not go through setSecquenceAnim, so it plays its own
                        // sequence here.
                        flow.Play();
                    }

                }
                break;
        }
        // 停掉即將生成的大獎音效
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

        // 遊戲中被打斷不會關掉結算視窗 因此要設定成message以上的優先度 避免被蓋掉
        setOrder(DefNguiOrder.MESSAGE);
    }

    // 判斷是否呼叫執行加碼動畫
    void setSecquenceAnim(Sequence seq)
    {
        // Without a lucky star, the tail is 1 s, photo, 1 s, buttons. With one, the second prize
        // starts 0.75 s in and spawns its own sequence. Its step 3 begins 1.1 s later, its 0.5 s
        // tween then calls cb_fin, and cb_fin scrolls for 0.75 s: 2.35 s in all, which ends within
        // the 2.5 s wait before the photo.
        if (_luckyStarRate <= (double)1)
        {
            seq.AppendInterval(1.0f);

            //到結尾後換圖
            seq.AppendCallback(callSavePhoto);

            seq.AppendInterval(1.0f);

            //秀按鈕 const是非幸運狀態下的執行時間結尾
            seq.AppendCallback(setShareBtnActive);

            seq.Play();
        }
        else
        {
            seq.AppendInterval(0.75f);

            //加碼
            seq.AppendCallback(callScrollSecondPrize);
            //const是幸運狀態下的執行時間結尾
            seq.AppendInterval(2.5f);

            //到結尾後換圖
            seq.AppendCallback(callSavePhoto);

            seq.AppendInterval(1.0f);

            //秀按鈕
            seq.AppendCallback(setShareBtnActive);

            seq.Play();
        }
    }


    void setShareBtnActive()
    {
        // The sequence keeps running on its own timer, so the buttons are touched only while
        // _panelGameObj is not null.
        if (_panelGameObj != null)
        {
            _btn_share.SetActive(true);
            _btn_close.SetActive(true);
        }
    }


    void callSavePhoto()
    {
        if (GameConfig.DEBUG) Debug.LogWarning("callSavePhoto");
        // At this moment share and close are still inactive; they appear one second later.
        cs_main.getInstance.getCsGs.screenPostImage();
    }


    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btn_share))
            {
                cs_game_social tempSn = cs_main.getInstance.getCsGs;

                // Without a Facebook login, share just closes the panel.
                if (!tempSn.isFacebookLogin())
                {
                    cs_main.getInstance.getCsMM.clearMessage();
                    return true;
                }

                // With publish permission, the image is posted and the panel closes. Otherwise
                // only the permission login starts and the panel stays open, so the player can
                // press share again.
                if (tempSn.checkPublishPermissions())
                {
                    tempSn.postImageToSN();

                    cs_main.getInstance.getCsMM.clearMessage();
                }
                else
                {
                    tempSn.LogInWithPublishPermissions();
                }

            }
            // Any click returns true; other events return false.
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {

        }
    }

    protected override void V_Destroy()
    {

    }

    void callScrollPrize()  //個動畫
    {
        if (GameConfig.DEBUG) Debug.Log("播錢動畫~~~");
        // The scroll takes 0.5 s when a lucky-star stage follows and 1.0 s otherwise.
        _label_prize.GetComponent<cs_scroll_value>().PlayScrollValue(_targetPrize, (_luckyStarRate > 1.0) ? 0.5f : 1.0f);
    }

    void callScrollSecondPrize()
    {
        // Step 1 runs at 0 s, step 2 at 0.5 s and step 3 at 1.1 s after this sequence starts.
        Sequence flow = new Sequence(new SequenceParms());

        flow.AppendCallback(anim_step_1);

        flow.AppendInterval(0.5f);

        flow.AppendCallback(anim_step_2);

        flow.AppendInterval(0.6f);

        flow.AppendCallback(anim_step_3);
        flow.Play();
    }

    void anim_step_1()
    {
        TweenParms normalEff = new TweenParms();

        // One TweenParms instance drives both the star and the title group, so both shrink to zero
        // together over 0.5 s.
        normalEff.Prop("localScale", Vector3.zero);

        HOTween.To(_sprite_decStar.transform, 0.5f, normalEff);

        HOTween.To(_sprite_titleGroup.transform, 0.5f, normalEff);

        HOTween.To(this, 0.5f, new TweenParms().Prop("NorFillAmount", 0).Ease(EaseType.Linear));

        TweenParms lightBlink = new TweenParms();
        lightBlink.Prop("color", new Color(1, 1, 1, 0.3f));
        // The flash waits 0.3 s and then reaches alpha 0.3 in 0.1 s, at the same moment the
        // message shrinks to 0.95.
        lightBlink.Delay(0.3f);

        HOTween.To(_sprite_white.GetComponent<UISprite>(), 0.1f, lightBlink);

        TweenParms zoomOut = new TweenParms();
        zoomOut.Prop("localScale", new Vector3(0.95f, 0.95f, 0.95f));
        zoomOut.Delay(0.3f);
        zoomOut.Ease(EaseType.EaseInBounce);

        HOTween.To(_message.transform, 0.1f, zoomOut);
    }



    void anim_step_2()
    {
        //設定標題語系
        string titleName = string.Format("title_lucky_star_{0}", GMethod.getLanguageFileNameWithSpecialCase());
        // The lucky-star title sprite is chosen by language file name, and MakePixelPerfect
        // resizes the sprite to match it.
        _sprite_title.GetComponent<UISprite>().spriteName = titleName;
        _sprite_title.GetComponent<UISprite>().MakePixelPerfect();

        //小星星依執行點正常分布
        _sprite_white.SetActive(false);

        _sprite_decLight.SetActive(true);
        // The light starts at zero scale so it grows in with the others.
        _sprite_decLight.transform.localScale = Vector3.zero;

        TweenParms enlargeEff = new TweenParms();

        enlargeEff.Prop("localScale", Vector3.one);
        enlargeEff.Ease(EaseType.EaseInOutBack);
        // The OnComplete sits on the shared TweenParms, so cb_anim_step_2 can run once per tween;
        // the activeInHierarchy check makes the repeats harmless.
        enlargeEff.OnComplete(cb_anim_step_2);

        HOTween.To(_sprite_decStar.transform, 0.5f, enlargeEff);

        HOTween.To(_sprite_decLight.transform, 0.6f, enlargeEff);

        HOTween.To(_sprite_titleGroup.transform, 0.4f, enlargeEff);

        // This brings the message back from 0.95 to full size.
        HOTween.To(_message.transform, 0.1f, enlargeEff);

        _sprite_decMark_star.SetActive(true);
        // The fill is reset to 0 before the 0.6 s fill tween, and that tween lasts as long as the
        // light's growth.
        StarFillAmount = 0;
        HOTween.To(this, 0.6f, new TweenParms().Prop("StarFillAmount", 1).Ease(EaseType.Linear));
    }

    void cb_anim_step_2()
    {
        if (!_sprite_decBGStar.activeInHierarchy)
        {
            _sprite_decBGStar.SetActive(true);
        }
    }

    void anim_step_3()
    {
        // The star badge replaces the plain one at four times its size and eases down to 1; cb_fin
        // runs when it lands.
        _sprite_bonusRateStar.transform.localScale = new Vector3(4f, 4f, 4f);
        _sprite_bonusRateStar.SetActive(true);
        _sprite_bonusRate.SetActive(false);

        TweenParms enlargeEff = new TweenParms();

        enlargeEff.Prop("localScale", Vector3.one);
        enlargeEff.Ease(EaseType.EaseInOutBack);
        enlargeEff.OnComplete(cb_fin);

        HOTween.To(_sprite_bonusRateStar.transform, 0.5f, enlargeEff);
    }

    void cb_fin()
    {
        _label_prize.GetComponent<cs_scroll_value>().PlayScrollValue(_finalPrize, 0.75, true);

        // Example: a bonus rate of 1.5 and a lucky-star rate of 1.25 give 1.875. Its string has 5
        // characters, so decial becomes 3 and the "x" label moves left to make room. A result of 3
        // has 1 character and keeps decial 1.
        double finalBonusRate = System.Math.Round(_bonusRate * _luckyStarRate, 3);

        //單位數
        int unit = finalBonusRate.ToString().Length;

        int decial = 1;
        if (unit >= 4)
        {
            decial = unit - 2;
            bindGameObject("message/Sprite_bonus_star/Label_bonusRate_x").gameObject.transform.localPosition = new Vector3(-35, -9, 0);
        }
        _label_bonusRateStar.GetComponent<cs_scroll_value>().PlayScrollValue(finalBonusRate, 0.75, true, decial);

    }
}
