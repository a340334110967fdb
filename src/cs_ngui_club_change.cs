/*
 * Lets the player pick a slot machine for the club from three tabs (hot, slot and VIP), each with
 * its own container and scroll view. The machine lists come from cs_xml_data, and each list entry
 * is used as a key into all_bet_data to get its TableState. V_Create binds the widgets, builds the
 * first table and hides the panel. Tab clicks change the shared mode field and rebuild through
 * ShowTable. Choosing a row stores its slot ID on cs_ngui_club and sends a close notification.
 * Lobby table notifications refresh download state or single tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_club_change : cs_ngui_table_base
{
	public cs_ngui_club_change() // 생성자
	{
        _prefabName = "club/panel_club_room";
        _pixelPerfect = false;
        // Registering with LobbyTableObs routes lobby table notifications into V_OnNguiBridge;
        // V_Destroy tears the observer down again.
        attachObesrvCb(LobbyTableObs.Instance);
    }

    GameObject _btn_room_hot;
    GameObject _btn_room_slot;
    GameObject _btn_room_vip;
    GameObject _btn_room_close;

    GameObject _obj_hot;
    GameObject _obj_slot;
    GameObject _obj_vip;

    UjScrollView _ujsv_hot;
    UjScrollView _ujsv_slot;
    UjScrollView _ujsv_vip;

    enum eMode
    {
        HOT,
        SLOT,
        VIP
    };
    /// <summary>
    /// Starts at HOT, the first enum value, which matches the hot container being the one left
    /// active in V_Create. GetTableState and ShowTable both branch on it, so the meaning of any row
    /// index depends on the current mode.
    /// </summary>
    eMode mode;

    protected override void V_Create()
    {
        _btn_room_hot = bindGameObject("button_hot");
        SetLabel(_btn_room_hot, (int)eText.SLOT_HOT);
        _btn_room_slot = bindGameObject("button_slot");
        SetLabel(_btn_room_slot, (int)eText.LOB_SLOT);
        _btn_room_vip = bindGameObject("button_vip");
        SetLabel(_btn_room_vip, (int)eText.SLOT_VIP);
        _obj_hot = bindGameObject("obj_table_hot");
        _obj_slot = bindGameObject("obj_table_slot");
        _obj_vip = bindGameObject("obj_table_vip");

        _ujsv_hot = bindGameObject("obj_table_hot/obj_scroll_view").GetComponent<UjScrollView>();
        _ujsv_slot = bindGameObject("obj_table_slot/obj_scroll_view").GetComponent<UjScrollView>();
        _ujsv_vip = bindGameObject("obj_table_vip/obj_scroll_view").GetComponent<UjScrollView>();
        
        _btn_room_close = bindGameObject("button_x");
        UIEvent(_btn_room_close).onClick = onClose;

        InitTable(cs_xml_data.getInstance.XmlSlotList);
      
        ShowTable();

        // The handlers wired here expect the parameter to be an index into the current mode's
        // machine list. SetContent in ShowTable writes that index for every row it fills.
        _ujsv_hot.Reposition<cs_ngui_table_handler>(delegate (cs_ngui_table_handler obj, int idx)
        {
            UIEvent(obj.button).parameter = idx;
            UIEvent(obj.btn_download).parameter = idx;
            UIEvent(obj.button).onClick = OnSelect;
            UIEvent(obj.btn_download).onClick = OnDownload;
        });

        _ujsv_slot.Reposition<cs_ngui_table_handler>(delegate (cs_ngui_table_handler obj, int idx)
        {
            UIEvent(obj.button).parameter = idx;
            UIEvent(obj.btn_download).parameter = idx;
            UIEvent(obj.button).onClick = OnSelect;
            UIEvent(obj.btn_download).onClick = OnDownload;
        });

        _ujsv_vip.Reposition<cs_ngui_table_handler>(delegate (cs_ngui_table_handler obj, int idx)
        {
            UIEvent(obj.button).parameter = idx;
            UIEvent(obj.btn_download).parameter = idx;
            UIEvent(obj.button).onClick = OnSelect;
            UIEvent(obj.btn_download).onClick = OnDownload;
        });
        
        _obj_hot.SetActive(true);
        _obj_slot.SetActive(false);
        _obj_vip.SetActive(false);

        setOrder(DefNguiOrder.CLUB);
        // The panel starts hidden, and V_postVisible rebuilds the table each time it is shown.
        visible = false;
    }

    protected override void V_Destroy()
    {
        destroyObserver();
    }

    /// <summary>
    /// Maps an index in the current mode's machine list to its state through the stored key. For
    /// example, in VIP mode idx 2 looks up all_bet_data[XmlVipMachineList[2]]. Null comes back only
    /// when mode holds none of the three values.
    /// </summary>
    TableState GetTableState(int idx)
    {
        if (mode == eMode.HOT)
            return all_bet_data[cs_xml_data.getInstance.XmlHotMachineList[idx]];
        else if (mode == eMode.SLOT)
            return all_bet_data[cs_xml_data.getInstance.XmlMachineList[idx]];
        else if (mode == eMode.VIP)
            return all_bet_data[cs_xml_data.getInstance.XmlVipMachineList[idx]];

        return null;
    }

    void onClose(GameObject btn)
    {
        visible = false;

        // Sends the same argument 1 that OnSelect sends, so listeners see closing and selecting
        // alike.
        ArrayList args = new ArrayList();
        args.Add(1);
        ClubSubject.Instance.SubjectNotify((int)eClubNotify.CHANGE_BTN_CLOSE, args);
    }

    void OnSelect(GameObject btn)
    {
        int idx = (int)UIEvent(btn).parameter;
        TableState ts = GetTableState(idx);
        
        // A VIP-locked table only raises an alert; the selection is left unchanged and the panel
        // stays open.
        if (ts.state == eTableState.viplocked)
        {
            CommonSubject.Instance.SubjectNotify((int)eCommNotify.VIP_SLOT_ALERT, null);
            return;
        }

        // The slot ID is written to the static field before the notification goes out, so a
        // listener can already read it.
        cs_ngui_club.ClubTable_Select_SlotID = ts.nSlotID;
        visible = false;

        ArrayList args = new ArrayList();
        args.Add(1);
        ClubSubject.Instance.SubjectNotify((int)eClubNotify.CHANGE_BTN_CLOSE, args);
    }

    void OnDownload(GameObject btn)
    {
        int idx = (int)UIEvent(btn).parameter;
        TableState ts = GetTableState(idx);
        // The download is keyed by slot ID, not by the list index that the button carries.
        cs_main.getInstance.getCsAM.addDownloadFromWeb(ts.nSlotID);
    }

    void ShowTable()
    {
        // Holds indices into machineList, not slot IDs, so hidden entries drop out while each row
        // keeps its list index. If entry 1 of three has getSpState 3, showList is {0, 2} and row 1
        // maps to list index 2.
        List<int> showList = new List<int>();

        UjScrollView sv = null;
        List<int> machineList = new List<int>();
        if (mode == eMode.HOT)
        {
            machineList = cs_xml_data.getInstance.XmlHotMachineList;
            sv = _ujsv_hot;
        }
        else if (mode == eMode.SLOT)
        {
            machineList = cs_xml_data.getInstance.XmlMachineList;
            sv = _ujsv_slot;
        }
        else if (mode == eMode.VIP)
        {
            machineList = cs_xml_data.getInstance.XmlVipMachineList;
            sv = _ujsv_vip;
        }
        // Stays null only when mode is outside the three values, and then nothing is rebuilt.
        if (sv == null)
        {
            return;
        }


        for (int i = 0; i < machineList.Count; i++)
        {
            TableState ts = GetTableState(i);
            if (ts != null)
            {
                if (ts.slotInfo.getSpState != 3) //table 에서는 숨기기 
                    showList.Add(i);
            }
        }

        // Creates one row per shown entry and gives each row both its list index and its state.
        sv.SetContent<cs_ngui_table_handler>(showList.Count, delegate (cs_ngui_table_handler obj, int idx)
        {
            UIEvent(obj.button).parameter = showList[idx];
            UIEvent(obj.btn_download).parameter = showList[idx];
            obj.SetInfo(GetTableState(showList[idx]));
        }, true);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
        // Only the three tab buttons are handled. Each hides the other two containers before
        // rebuilding, and the method always returns false.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_room_hot))
            {
                mode = eMode.HOT;

                _obj_hot.SetActive(true);
                _obj_slot.SetActive(false);
                _obj_vip.SetActive(false);

                ShowTable();
            }
            else if (e.fromGameObj.Equals(_btn_room_slot))
            {
                mode = eMode.SLOT;

                _obj_hot.SetActive(false);
                _obj_slot.SetActive(true);
                _obj_vip.SetActive(false);

                ShowTable();
            }
            else if (e.fromGameObj.Equals(_btn_room_vip))
            {
                mode = eMode.VIP;

                _obj_hot.SetActive(false);
                _obj_slot.SetActive(false);
                _obj_vip.SetActive(true);

                ShowTable();
            }
        }

        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {        
        // Notifications from any other subject kind are ignored.
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch ((eLobNotify)notify_kind)
            {
                case eLobNotify.UPDATE_DOWNLOAD_STATE:
                    {
                        int table_id = (int)args[0];
                        // args holds the table id, an int and a bool; the whole current tab is
                        // then rebuilt to reflect the change.
                        setDownloadState(table_id, (int)args[1], (bool)args[2]);
                        ShowTable();
                    }
                    break;
                case eLobNotify.UPDATE_TABLE_INFO:
                    break;
                case eLobNotify.UPDATE_BG:
                    // UPDATE_BG, LOCK_BG and UNLOCK_BG all refresh just the table named in
                    // args[0]; UPDATE_TABLE_INFO does nothing here.
                    UpdateTable((int)args[0]);
                    break;
                case eLobNotify.LOCK_BG:
                    UpdateTable((int)args[0]);
                    break;
                case eLobNotify.UNLOCK_BG:
                    UpdateTable((int)args[0]);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            // Rebuilds on show so that state changed while the panel was hidden appears before the
            // panel object is activated.
            ShowTable();
        }

        _panelGameObj.SetActive(isVisible);
    }

}
