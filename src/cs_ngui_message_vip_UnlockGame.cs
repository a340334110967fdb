/*
 * Shows a VIP unlock message for one slot game, with its icon taken from the slot's theme name and
 * labels for its maximum bet lines, maximum win value and a bonus text. Any click is consumed, and
 * only the OK button clears the message.
 */
using UnityEngine;

public class cs_ngui_message_vip_UnlockGame : cs_ngui_base
{
    GameObject _btn_ok;
    GameObject _slotIcon;
    UILabel _label_line;
    UILabel _label_max_win;
    UILabel _label_bonus;
    /// <summary>
    /// Slot id used both for the XML slot lookups and as an offset into the string table.
    /// </summary>
    int _slot_id;

    public cs_ngui_message_vip_UnlockGame(int slot_id)
        : base(true, false)
    {
        _prefabName = "message/panel_message_vip_UnlockGame";

        _pixelPerfect = false;

        _slot_id = slot_id;
    }

    protected override void V_Create()
    {
        _btn_ok = bindGameObject("button_ok");
        _slotIcon = bindGameObject("sprite_icon");
        //set slot image 
        cs_slots_data_xml scene_p = cs_xml_data.getInstance.getSlotData(_slot_id);
        // The icon atlas for this slot id is set before the sprite name "icon_" plus the theme
        // name is assigned.
        GMethod.CheckAndSetIconAtlas(_slotIcon.GetComponent<UISprite>(), _slot_id);
        _slotIcon.GetComponent<UISprite>().spriteName = "icon_" + scene_p.getThemeName;

        _label_line = bindLabel("label_line");
        _label_max_win = bindLabel("label_max_win");
        _label_bonus = bindLabel("label_bonus");

        _label_line.text = cs_xml_data.getInstance.getSlotData(_slot_id).getMaxBetLine.ToString();
        _label_max_win.text = cs_xml_data.getInstance.getSlotData(_slot_id).getMaxWinDouble.ToString();
        // The bonus text id is 6000 plus the slot id, so slot 12 reads string 6012.
        _label_bonus.text = cs_xml_data.getInstance.getStr(6000 + _slot_id);
        
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_ok))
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
