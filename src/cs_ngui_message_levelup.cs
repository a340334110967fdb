/*
 * Shows a level-up popup that scales in and shows the level's coin reward, plus either an
 * experience bar toward the next level or a share button. Closing or sharing scales the popup out
 * and then clears the message. Reaching level 15 with sharing on also prepares the first-payment
 * offer. Like the jackpot panel, it tells each running game main under skip code 9 when the popup
 * opens and when the player dismisses it. checkAutoSpinSkip closes the popup only while skipping
 * is still allowed.
 */
using LitJson;
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public sealed class cs_ngui_message_levelup : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    public cs_ngui_message_levelup(bool share, int level) : base(true, false)
    {
        _prefabName = "message/panel_message_levelup";
        _pixelPerfect = false;

        _share = share;
        _level = level;
    }

    //------------
    
    protected override void V_Create()
    {
        _btn_share = bindGameObject("tween/anchor/button_share");
        _btn_x = bindGameObject("tween/anchor/button_x");
        _levelup = bindGameObject("tween/anchor/label_levelup");
        _levelexp = bindGameObject("tween/anchor/level_exp_bar");
        _label_exp_percent = bindLabel("tween/anchor/level_exp_bar/label");
        _label_level = bindLabel("tween/anchor/label_level");
        // Localized string 263 receives the new level as its format argument.
        _label_level.text = string.Format(GMethod.getLocalizeString("263"), _level);
        _sprite_bar = bindSprite("tween/anchor/level_exp_bar/bar");
        _tween = bindGameObject("tween");

        var levelData = cs_xml_data.getInstance.getLevelData(_level);
        // Without level data, V_Create stops here, before setOrder and showLevelInfo, so no
        // scale-in and no skip message happen.
        if (levelData == null)
            return;

        _label_coin_num = bindLabel("tween/anchor/label_coin_num");
        // A reward of 0 or less shows a dash.
        if (levelData.getReward > 0)
        {
            _label_coin_num.text = "" + levelData.getReward;
        }
        else
        {
            _label_coin_num.text = "-";
        }

        // With share off there is no share button or level-up label, only the experience bar; with
        // share on the bar is hidden instead.
        if (_share == false)
        {
            _btn_share.SetActive(false);
            _levelup.SetActive(false);
            setExp();
        }
        else
            _levelexp.SetActive(false);

        setOrder(DefNguiOrder.MESSAGE);
        showLevelInfo();
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                hideLevelInfo();

                // Level 15 with sharing on marks the player ready for the first-payment offer and
                // opens it at once if isOpenFirstpay agrees.
                if (_share && _level == 15)
                {
                    cs_player_self_data self = cs_player_self_data.getInstance;
                    if (self != null)
                    {
                        self.isReadyOpenFirstpay = true;
                        if (self.isOpenFirstpay())
                        {
                            cs_main.getInstance.getCsIAP.requestFirstPayment();
                        }
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_share))
            {
                cs_game_social gs = cs_main.getInstance.getCsGs;
                // Without a social login, the share button just closes the popup.
                if (gs.isFacebookLogin() == false)
                {
                    hideLevelInfo();
                    return true;
                }

                cs_player_self_data player = cs_player_self_data.getInstance;

                string img;
                // IsFC builds use a fixed feed image address; other builds take the image from
                // under the player's PatchURL.
                if (GameConfig.IsFC())
                {
                    img = "https://lv.feedhost.example/patch/FeedPictures/lvFeed_2.jpg";
                }
                else
                {
                    img = player.PatchURL + "FeedPictures/lvFeed_2.jpg";
                }

                // The feed's action entry links back to AppUrl under localized name 8000.
                JsonData action = new JsonData();
                action["name"]  = GMethod.getLocalizeString("8000");
                action["link"]  = player.AppUrl;
                

                // Feed text 8010 gets the user name and level, and caption 8011 gets the user
                // name.
                cs_main.getInstance.getCsGs.postFeedToSN(player.AppUrl
                                                       , String.Format(GMethod.getLocalizeString("8010"), player.UserName, _level)
                                                       , img
                                                       , String.Format(GMethod.getLocalizeString("8011"), player.UserName)
                                                       , action.ToJson());

                hideLevelInfo();
            }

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

    GameObject      _btn_share;
    GameObject      _btn_x;
    GameObject      _levelup;
    GameObject      _levelexp;
    UILabel         _label_exp_percent;
    UILabel         _label_level;   //等級字樣
    UISprite        _sprite_bar;    //進度長條圖
    UILabel         _label_coin_num;//顯示現在獲得金額
    GameObject      _tween;
    
    bool            _share;
    int             _level;
    
    //--------

    /// <summary>
    /// 副程式 : 計算次等級經驗值
    /// </summary>
    private void setExp()
    {
        cs_xml_data xml = cs_xml_data.getInstance;

        // Progress within the current level. For example, thresholds of 1000 for this level and
        // 3000 for the next, with 2500 experience, give range 2000, exp 1500 and percent 0.75.
        // That shows "75%" and a bar height of 315 out of the full 420.
        double range = xml.getLevelUpExp(_level + 1) - xml.getLevelUpExp(_level);

        //玩家目前經驗值
        double self_exp = (double)cs_player_self_data.getInstance.full_show_info.main_exp;

        double exp = self_exp - xml.getLevelUpExp(_level);

        float percent = (float)(exp / range);

        
        // Capped at 100% when experience already passes the next level's threshold.
        if (percent > 1f)
            percent = 1.0f;
        
        _label_exp_percent.text = ((int)(percent * 100)) + "%";
        
        _sprite_bar.height = (int)(420 * percent);
    }
    #region fun

    private void showLevelInfo()
    {
        // Scales the popup from zero to full size over 0.3 s.
        _tween.transform.localScale = Vector3.zero;
        HOTween.To(_tween.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));

        // Skip message code 9 with true goes to each game main that exists, including the scratch
        // game, which the jackpot panel leaves out.
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }
    
        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }
    }

    private void hideLevelInfo()
    {
        // The message is cleared only after the 0.2 s shrink ends. Skipping is cancelled at once,
        // so checkAutoSpinSkip cannot start a second hide meanwhile.
        HOTween.To(_tween.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).OnComplete(this.onComplete));
        rejectAutoSpinSkip();
    }

    private void onComplete()
    {
        cs_main.getInstance.getCsMM.clearMessage();
    }
    #endregion

    public void rejectAutoSpinSkip()
    {
        // Once false, later checkAutoSpinSkip calls do nothing.
        _can_autospin_skip = false;
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }

        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }
    }

    private bool _can_autospin_skip = true;
    public void checkAutoSpinSkip()
    {
        if (!_can_autospin_skip)
            return;
        hideLevelInfo();
    }
}
