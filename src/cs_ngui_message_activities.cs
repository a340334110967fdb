/*
 * Activity announcement popup built from a cs_announce_data_xml entry. The entry's kind decides
 * which buttons are visible and whether lobby-table notifications are also observed. The
 * background object is renamed to the entry name and handed to the web-service helper for display.
 * Quick play starts a download of the target game and shows a loading bar; progress notifications
 * update the percentage and, on completion, send the player into the matching game or scene. A
 * common notification received after gathering information relabels that button and hides the
 * popup.
 */
using UnityEngine;
using System.Collections;
public sealed class cs_ngui_message_activities : cs_ngui_base
{

    GameObject _btn_cancel;
    GameObject _btn_quick_play;
    GameObject _btn_gatherinformation;

    UILabel _loading_slot_label;

    cs_announce_data_xml _data;
    string _png_name;
    int _kind;
    /// <summary>
    /// These kind codes are matched against _data.getKind in checkKind. KIND_VIEW has no case
    /// there, so it leaves every button as the prefab has it.
    /// </summary>
    public const int KIND_NEWS = 0;
    public const int KIND_NEW_SLOT = 1;
    public const int KIND_GATHERINFORMATION = 2;
    public const int KIND_WEBGL = 3;
    public const int KIND_VIEW = 4; //開啟View
    public cs_ngui_message_activities(cs_announce_data_xml data) : base(true, false, null)
    {
        _prefabName = "message/panel_message_activities";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        _data = data;

        // Every instance observes common notifications from construction. Lobby-table
        // notifications are attached only in checkKind, for KIND_NEW_SLOT.
        attachObesrvCb(CommonObs.Instance);


    }
    protected override void V_Create()
    {
        _btn_cancel = bindGameObject("content/button_cancal");
        _btn_quick_play = bindGameObject("content/button_quick_play");
        _btn_gatherinformation = bindGameObject("content/button_gatherinformation");

        GameObject bg = bindGameObject("content/download");


		GameObject btn_remove = bindGameObject("remove");
		createBunnyGirlInCircle(btn_remove, 29);
        

        // checkKind runs before the background is shown, so the buttons and loading bar are
        // already set up.
        checkKind(_data.getKind);
        bg.name = _data.getName;
        cs_main.getInstance.getCsWS.showActivitiesBG(bg);
        setOrder(DefNguiOrder.MESSAGE);

    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_cancel))
            {
                // Cancel plays the hide animation and clears the message only in that animation's
                // completion callback.
                GMethod.hideMsg(_panelGameObj, (HOTweenAnimEvent e2) =>
                {
                    cs_main.getInstance.getCsMM.clearMessage();
                }, null);
            }
            else if (e.fromGameObj.Equals(_btn_quick_play))
            {
                // This finds the loading bar that checkKind instantiated under content for
                // KIND_NEW_SLOT.
                bindGameObject("content/loading_slots_obj").SetActive(true);
                int slot_id = _data.getRuleParam(0);

                // Rule param 0 is compared as the game kind. For 15, the download id is 70000 plus
                // rule param 1, and that index is also stored as the scratch quick-play id; for
                // example, index 3 downloads 70003. Other kinds download rule param 1 directly.
                if (slot_id == 15)
                {
                    int slot_index = _data.getRuleParam(1);
                    cs_main.getInstance.getCsAM.addDownloadFromWeb(70000 + slot_index);
                    cs_main.getInstance.getCsScratch.QuickPlayID = slot_index;
                    return true;
                }
                cs_main.getInstance.getCsAM.addDownloadFromWeb(_data.getRuleParam(1));

            }
            else if (e.fromGameObj.Equals(_btn_gatherinformation))
            {
                cs_main.getInstance.getCsWS.UjGetGatherInformation();
            }
            return true; //表示這個的event, 有被處理過了 檔掉一切有碰撞到的view的nguiEvent
        }

        return false;
    }
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                // Notification 1000 carries args[0] as an id, args[1] as a percent and args[2] as
                // a finished flag. It applies when args[0] equals rule param 1, or equals rule
                // param 1 plus 70000, the offset used by the kind 15 download.
                case 1000:
                    int game_kind = _data.getRuleParam(0);
                    int slot_id = _data.getRuleParam(1);
                    bool isSpecialID = false;
                    if ((int)args[0] - slot_id == 70000)
                    {
                        isSpecialID = true;
                    }
                    if ((int)args[0] == slot_id || isSpecialID)
                    {
                        // Progress is shown as, for example, "45 %".
                        _loading_slot_label.text = (int)args[1] + " %";
                        if ((bool)args[2])
                        {
                            // When the download finishes, kind 11 sends common notification 1035
                            // and lobby-table notification 1010 with 60000, then hides and clears
                            // the popup.
                            if (game_kind == 11)
                            {
                                CommonSubject.Instance.SubjectNotify(1035, null);
                                ArrayList ay = new ArrayList();
                                ay.Add(60000);

                                LobbyTableSubject.Instance.SubjectNotify(1010, ay);
                                GMethod.hideMsg(_panelGameObj, (HOTweenAnimEvent e2) =>
                                {
                                    cs_main.getInstance.getCsMM.clearMessage();
                                }, null);
                            }
                            else if (game_kind == 15)
                            {
                                // Kind 15 requests all scratch info from the server, sets game_id
                                // 15 and loads "_InGameScratch" through the loadScene runner. Kind
                                // 16 loads "_InGameHorseBet" through its asset-bundle runner.
                                Debug.LogError("// 刮刮卡下載結束進遊戲");
                                //打指令過去伺服器
                                cs_net_sender.getInstance.sendAskGetScratchAllInfo();
                                cs_player_self_data.getInstance.table_Info.game_id = 15;
                                cs_main.getInstance.getPM.next_scene = "_InGameScratch";
                                cs_main.getInstance.getPM.runScene("loadScene");

                            }
                            else if (game_kind == 16)
                            {
                                cs_player_self_data.getInstance.table_Info.game_id = 16;
                                cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
                                cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                            }
                            else
                            {
                                // Any other kind joins through the activity join helper, passing
                                // the kind and rule param 1.
                                GMethod.tryJoinGameAreaActivity(game_kind, slot_id);
                            }
                        }
                    }
                    break;
                case 1001:
                    // Notification 1001 for this entry's id hides the loading bar again.
                    if ((int)args[0] == _data.getRuleParam(1))
                    {
                        bindGameObject("content/loading_slots_obj").SetActive(false);
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1047:
                    // The collider is disabled so the button stops responding. UILocalize is
                    // turned off, given key 43002 and turned back on so the new key is applied.
                    // The popup then hides and clears.
                    _btn_gatherinformation.GetComponent<BoxCollider>().enabled = false;
                    _btn_gatherinformation.GetComponent<UILocalize>().enabled = false;
                    _btn_gatherinformation.GetComponent<UILocalize>().key = "43002";
                    _btn_gatherinformation.GetComponent<UILocalize>().enabled = true;
                    GMethod.hideMsg(_panelGameObj, (HOTweenAnimEvent e2) =>
                    {
                        cs_main.getInstance.getCsMM.clearMessage();
                    }, null);
                    break;
            }
        }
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

    void checkKind(int kind)
    {
        switch (kind)
        {
            // News and WebGL entries show neither quick play nor gather information, leaving only
            // cancel.
            case KIND_NEWS:
            case KIND_WEBGL:
                _btn_quick_play.SetActive(false);
                _btn_gatherinformation.SetActive(false);
                break;
            case KIND_NEW_SLOT:
                _btn_gatherinformation.SetActive(false);
                attachObesrvCb(LobbyTableObs.Instance);
                _btn_quick_play.SetActive(true);

                // The loading bar is a separate prefab instantiated under content. It is named
                // loading_slots_obj so later bindGameObject lookups find it, given a panel depth
                // one above content and started hidden. If the prefab does not load,
                // _loading_slot_label is never assigned.
                GameObject ggg = GMethod.loadPrefab("_prefab/ngui/message/loading_slots_obj");
                if (ggg != null)
                {
                    GameObject loading_slot_go = Object.Instantiate(ggg) as GameObject;
                    loading_slot_go.transform.parent = bindGameObject("content").transform;
                    loading_slot_go.transform.localScale = Vector3.one;
                    loading_slot_go.transform.localPosition = ggg.transform.localPosition;
                    loading_slot_go.transform.name = "loading_slots_obj";
                    loading_slot_go.transform.GetComponent<UIPanel>().depth = bindGameObject("content").transform.GetComponent<UIPanel>().depth + 1;
                    loading_slot_go.SetActive(false);
                    _loading_slot_label = loading_slot_go.transform.Find("Label").GetComponent<UILabel>();
                }

                break;
            case KIND_GATHERINFORMATION:
                // This sets a global gather-information flag. Rule param 0 equal to 0 hides
                // cancel, leaving only the gather-information button.
                DefGatherinformation.ISACTIVE = true;
                int isCanCancel = _data.getRuleParam(DefActivityRuleParam.RULEPARAM_INDEX_0);
                if (isCanCancel == 0)
                {
                    _btn_cancel.SetActive(false);
                }
                _btn_quick_play.SetActive(false);
                _btn_gatherinformation.SetActive(true);
                break;
        }
    }

}
