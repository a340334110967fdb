/*
 * Shows a VIP level-up message for the player's current VIP level. It picks an icon and a title
 * from that level, then shows either how much payment remains until the next level's threshold or
 * a maximum-level text. Any click is consumed, and only the OK button clears the message.
 */
using UnityEngine;

public class cs_ngui_message_vip_level_up : cs_ngui_base
{
    GameObject _btn_OK;
    UILabel _label_level_name;
    UILabel _label_vip_up_level_info;
    UILabel _label_level_up;
    /// <summary>
    /// Base offset added to the VIP level to form the icon sprite number.
    /// </summary>
    int _vip_icon_start = 15;
    UISprite _vip_icon;
    /// <summary>
    /// Extra offset applied to the icon number for levels above 10.
    /// </summary>
    int _vip_icon_betweenNext = 5;

    public cs_ngui_message_vip_level_up()
        : base(true, false)
    {
        _prefabName = "message/panel_message_vip_levelup";

        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        _btn_OK = bindGameObject("button_ok");

        int vip_level = cs_player_self_data.getInstance.vip_level;
        double total_pay = cs_player_self_data.getInstance.total_pay;

        // Levels up to 10 add 15, higher levels add 20, so level 3 gives "vip_icon_18" and level
        // 11 gives "vip_icon_31".
        int icon_index = (vip_level <= 10) ? _vip_icon_start : _vip_icon_start + _vip_icon_betweenNext;

        //vip icon
        _vip_icon = bindSprite("sprite_vipIcon");
        _vip_icon.spriteName = "vip_icon_" + (vip_level + icon_index);

        // Next-level data is fetched here but only read in the below-max branch further down.
        cs_vip_factor_data_xml target_vip_p = cs_xml_data.getInstance.getVipData(vip_level + 1);

        _label_level_up = bindLabel("label_levelup");
        _label_level_up.text = cs_xml_data.getInstance.getStr(5132);

        _label_level_name = bindLabel("obj_title/label_title");
        // The title string id is 5140 plus the level, so level 4 reads string 5144.
        _label_level_name.text = cs_xml_data.getInstance.getStr(5140 + vip_level);

        _label_vip_up_level_info = bindLabel("label_vip_levelup_info");
        // Below max level the "9021" format gets Threshold minus total_pay, so a threshold of 500
        // with 320 paid shows 180; otherwise the "9030" text is shown.
        if (vip_level < cs_main.getInstance.getVipMaxLv) {
            int Threshold = target_vip_p.Threshold;
            _label_vip_up_level_info.text = string.Format(GMethod.getLocalizeString("9021"), (Threshold - total_pay));
        }
        else {
            _label_vip_up_level_info.text = GMethod.getLocalizeString("9030");
        }

        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_OK))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            // Clicks outside the OK button are still consumed without closing the message.
            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {

    }
}
