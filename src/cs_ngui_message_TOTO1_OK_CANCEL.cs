/*
 * Confirm/cancel message popup that carries an ArrayList payload. On creation it binds its OK and
 * No buttons, passes any non-null payload to loadMsgContent and puts itself in the message layer.
 * A click on OK runs the base confirm callback with that payload, may then run extra actions
 * depending on the current table's game_id, and finally asks the message manager to clear the
 * popup. A click on No runs the cancel callback and clears the popup. Every click counts as
 * handled.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class cs_ngui_message_TOTO1_OK_CANCEL : cs_ngui_base
{
    GameObject _btn_ok;
    GameObject _btn_no;
    GameObject _btn_x;

    ArrayList _content;

    //建構子
    public cs_ngui_message_TOTO1_OK_CANCEL(ArrayList content)
        :
        base(true, false, null)
    {
        _prefabName = "message/panel_message_TOTO1_OK_CANCEL";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        // The payload is stored by reference and read again on click. The game_id 4 and 11
        // branches cast _content[1] to int, so for those games it needs at least two entries and
        // an int in the second.
        _content = content;
    }
    protected override void V_Create()
    {
        _btn_ok = bindGameObject("button_ok");
        _btn_no = bindGameObject("button_no");

        if (_content != null)
        {
            loadMsgContent(_content);
        }

        int num = UnityEngine.Random.Range(0, 8);
        setOrder(DefNguiOrder.MESSAGE);
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_ok))
            {
                // The confirm callback runs first, before any game-specific action and before
                // clearMessage.
                enterMsgCallback(_content);
                if (cs_player_self_data.getInstance.table_Info.game_id == 4) 
                {

                    // For game_id 4, only message code 9058 sets the room-change flag and asks the
                    // game to join another room. Any other code just clears the popup.
                    int message_code = (int)_content[1];
                    if (message_code == 9058)
                    {
                        cs_main.getInstance.getCsBjc.isChangeRoom = true;
                        cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                    }
                }
                else if (cs_player_self_data.getInstance.table_Info.game_id == 11) 
                {
                    //buyIteming 按確定就是 要購買了 不行退允
                    int message_code = (int)_content[1];
                    // For game_id 11, if the game is on its INGAME page and the code is not
                    // ERROR_7969, confirming sends an in-game exit with the current bet selection,
                    // removes the result and quits the game. Otherwise, a non-zero
                    // ItemPackageIndex is bought with quantity 1.
                    if (cs_main.getInstance.getCsBingo.CurPage == (int)BingoPage.INGAME && message_code != DefNguiErrorPopup.ERROR_7969)
                    {
                        cs_net_sender_bingo.getInstance.SendBingoInGameExit(cs_main.getInstance.getCsBingo.BetSelection);
                        cs_main.getInstance.getCsBingo.RemoveResult();
                        cs_main.getInstance.getCsBingo.quitBingoGame();
                    }
                    else
                    {
                        if (cs_main.getInstance.getCsBingo.ItemPackageIndex != 0)
                        {
                            cs_net_sender_bingo.getInstance.SendBingoBuyItem(cs_main.getInstance.getCsBingo.ItemPackageIndex, 1);
                        }
                    }
                }

                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btn_no))
            {
                cancelMsgCallback(_content);
                cs_main.getInstance.getCsMM.clearMessage();
            }

            return true; //表示這個的event, 有被處理過了 檔掉一切有碰撞到的view的nguiEvent
        }

        // Events other than clicks are returned unhandled.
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
