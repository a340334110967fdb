/*
 * Popup announcing an unlocked slot game, filled from that slot's XML data through localized
 * format strings. Both buttons simply clear the message. In the lobby scene the lobby button is
 * hidden and the back-to-game button moves down to y = -255.
 */
using System;
using UnityEngine;

public sealed class cs_ngui_message_UnlockGame : cs_ngui_base
{
    GameObject _btn_lobby;
    GameObject _btn_back_to_game;
    UILabel _label_line;
    UILabel _label_max_win;
    UILabel _label_bonus;
    int _slot_id;

    //建構子
    public cs_ngui_message_UnlockGame(int slot_id)
        :
        base(true, false, null)
    {
        _prefabName = "message/panel_message_UnlockGame";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        _slot_id = slot_id;
    }
    protected override void V_Create()
    {
        _btn_lobby = bindGameObject("button_lobby");
        _btn_back_to_game = bindGameObject("button_back_to_game");
        _label_line = bindLabel("label_line");
        _label_max_win = bindLabel("label_max_win");
        _label_bonus = bindLabel("label_bonus");

        if (cs_main.getInstance.getPM.scene_name.Equals("_Lobby"))
        {
            _btn_lobby.SetActive(false);
            _btn_back_to_game.transform.localPosition = new Vector3(DefPosition.POSITION_0, -255f, DefPosition.POSITION_0);
        }
        // Templates 751 and 752 receive the slot's max bet line and max win. Template 753 receives
        // another localized string whose key is 5000 plus the slot id; for example, slot 12 reads
        // key "5012".
        _label_line.text =
            String.Format(GMethod.getLocalizeString("751"), cs_xml_data.getInstance.getSlotData(_slot_id).getMaxBetLine);
        _label_max_win.text =
            String.Format(GMethod.getLocalizeString("752"), cs_xml_data.getInstance.getSlotData(_slot_id).getMaxWinDouble);
        _label_bonus.text =
            String.Format(GMethod.getLocalizeString("753"), GMethod.getLocalizeString("" + (5000 + _slot_id)));

        setOrder(DefNguiOrder.MESSAGE);
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // The two branches do the same thing. A click anywhere else on the panel is still
            // consumed by the return below without any action.
            if (e.fromGameObj.Equals(_btn_lobby))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btn_back_to_game))
            {
                cs_main.getInstance.getCsMM.clearMessage();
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

    protected override void V_Destroy()
    {
    }
}
