/*
 * Builds outgoing request packets for the game server and hands each one to the cs_net_agent
 * singleton to send. connectToServer and connectToServerByExternalAcc keep the login state in
 * fields: address, port, web type, UID or external account, and auth code. Because of that,
 * connectToOtherServer can log in on another address with only a new auth code, and
 * connectToLastServer can either resend the stored login packet or restart login through other
 * cs_main services. Most send methods create a FlashRequestWithStr for one NetCmd, write their
 * fields in a fixed order and width, and call send. That order and those widths are what the
 * server reads, so changing either breaks the exchange.
 */
using UnityEngine;
using System.Collections.Generic;
using TcpNet;
using System;

/// <summary>
/// One shared instance, reached through getInstance, whose fields carry login state from one
/// connect method to the next.
/// </summary>
public class cs_net_sender
{
    private static cs_net_sender _instance;

    /// <summary>
    /// _IP and _port hold the address from the latest connect call. connectToLastServer reuses
    /// them, and sendLogout resets them to empty and 0.
    /// </summary>
    private string _IP = string.Empty;
    /// <summary>
    /// Empty means the last login used a web type and UID, and connectToOtherServer uses this to
    /// choose which login packet to rebuild. Only connectToServer and connectToServerByExternalAcc
    /// set it; sendLogout leaves it as it is.
    /// </summary>
    private string _external_account = string.Empty;
    private int _port;
    /// <summary>
    /// These three fields are the inputs to the login packet. connectToOtherServer replaces only
    /// the auth code and keeps the type and UID from the earlier connect.
    /// </summary>
    private int _login_web_type;
    private string _login_web_UID = string.Empty;
    private string _login_auth_code = string.Empty;

    /// <summary>
    /// The login packet sent on the most recent connectToServer, connectToServerByExternalAcc or
    /// connectToOtherServer. The quick-retry path of connectToLastServer replays it as it stands.
    /// </summary>
    private FlashRequestWithStr _lastFirstRequestPacket = null;
    /// <summary>
    /// sendGetGID increments this before each use, so the first request carries key 1. As a uint in
    /// an unchecked context it wraps back to 0 after 4294967295 requests.
    /// </summary>
    private uint _GIDFunctionKey = 0;          // 取得GID的呼叫函式標記
    public cs_net_sender()
    {

    }

    /// <summary>
    /// The instance is created on first read, with no locking, and the same one is returned
    /// afterwards.
    /// </summary>
    public static cs_net_sender getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_net_sender();
            return _instance;
        }
    }

    public bool isNetConnected()
    {
        return cs_net_agent.getInstance.isConnected();
    }

    /// <summary>
    /// Builds the login packet for web-type logins. It writes the web type as a short, the UID, a
    /// fixed version string, the auth code, two zero bytes, three ints of -1, and the device type
    /// from getLoginDeviceType. It only builds the packet; the connect methods pass it to
    /// cs_net_agent.
    /// </summary>
    public FlashRequestWithStr getFirstRequestPacket(int login_web_type, string login_web_UID, string auth_code)
    {
        FlashRequestWithStr request_packet = new FlashRequestWithStr(NetCmd.LoginFrom);
        request_packet.writeShort(login_web_type);
        request_packet.writeString(login_web_UID);
        request_packet.writeString("1.0.0.0");
        request_packet.writeString(auth_code);
        request_packet.writeByte(0);
        request_packet.writeByte(0);
        
        // No location or time is gathered: -1 goes into the latitude, longitude and timestamp
        // slots.
        int lat = -1;
        int lng = -1;
        int unixts = -1;
        request_packet.writeInt(lat);
        request_packet.writeInt(lng);
        request_packet.writeInt(unixts);
        
        var device_type = getLoginDeviceType();
        request_packet.writeShort(device_type);

        return request_packet;
    }

    /// <summary>
    /// Same layout as getFirstRequestPacket, except that no web-type short is written and the
    /// external account string takes the UID's place, under NetCmd.LoginFromExternalAcc.
    /// </summary>
    public FlashRequestWithStr getFirstRequestPacketByExternalAcc(string external_account, string auth_code)
    {
        FlashRequestWithStr request_packet = new FlashRequestWithStr(NetCmd.LoginFromExternalAcc);
        request_packet.writeString(external_account);
        request_packet.writeString("1.0.0.0");
        request_packet.writeString(auth_code);
        request_packet.writeByte(0);
        request_packet.writeByte(0);
        
        int lat = -1;
        int lng = -1;
        int unixts = -1;
        request_packet.writeInt(lat);
        request_packet.writeInt(lng);
        request_packet.writeInt(unixts);

        var device_type = getLoginDeviceType();
        request_packet.writeShort(device_type);
        
        return request_packet;
    }

    /** Method used to connect to the server */
    public void connectToServer(string IP, int port, int login_web_type, string login_web_UID, string login_auth_code)
    {
        // Every login field is overwritten. _external_account is cleared so that a later
        // connectToOtherServer rebuilds a web-type packet, not an external-account one.
        _IP = IP;
        _port = port;
        _external_account = string.Empty;
        _login_web_type = login_web_type;
        _login_web_UID = login_web_UID;
        _login_auth_code = login_auth_code;

        // The auth code is printed as ***; only the address, port, type and UID appear in the log.
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[NetSender Log]: Connect: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}",
                    _IP, _port, _login_web_type, _login_web_UID, "***"));
        }

        // The packet is stored before connect so that connectToLastServer's quick-retry path can
        // send these same bytes again, auth code included.
        _lastFirstRequestPacket = getFirstRequestPacket(_login_web_type, _login_web_UID, _login_auth_code);
        cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
    }

    public void connectToServerByExternalAcc(string IP, int port, string external_account, string login_auth_code)
    {
        _IP = IP;
        _port = port;
        _external_account = external_account;
        // The web type is set to the external-account constant and the UID is cleared, so the
        // stored state describes only this login. The type goes into the log but not into the
        // external-account packet.
        _login_web_type = DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC;
        _login_web_UID = string.Empty;
        _login_auth_code = login_auth_code;

        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[NetSender Log]: Connect: ip: {0}:{1} WebType:{2} EX:{3} Code:{4}",
                    _IP, _port, _login_web_type, _external_account, "***"));
        }

        _lastFirstRequestPacket = getFirstRequestPacketByExternalAcc(_external_account, _login_auth_code);
        cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
    }

    /// <summary> 進入遊戲後段時才會使用的方法 </summary>
    public void connectToOtherServer(string IP, int port, string login_auth_code)
    {
        // The current connection is dropped before anything else. Only the address, port and auth
        // code change; the stored login identity is kept.
        cs_net_agent.getInstance.disconnect(true);

        _IP = IP;
        _port = port;
        _login_auth_code = login_auth_code;

        // The branch follows whichever connect method ran last. For example,
        // connectToServerByExternalAcc with account "acc" followed by connectToOtherServer takes
        // the else branch and rebuilds the packet with "acc" and the new code.
        if (_external_account == string.Empty)
        {
            // FB, Google, Device ID Login
            if (GameConfig.DEBUG)
            {
                Debug.Log(string.Format("[NetSender Log]: ReConnect: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}",
                     _IP, _port, _login_web_type, _login_web_UID, "***"));
            }

            // A fresh packet is built, stored in _lastFirstRequestPacket and handed to connect.
            _lastFirstRequestPacket = getFirstRequestPacket(_login_web_type, _login_web_UID, _login_auth_code);
            cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
        }
        else
        {
            // Ex Acc
            if (GameConfig.DEBUG)
            {
                Debug.Log(string.Format("[NetSender Log]: ReConnect: ip: {0}:{1} WebType:{2} EX:{3} Code:{4}",
                     _IP, _port, _login_web_type, _external_account, "***"));
            }

            _lastFirstRequestPacket = getFirstRequestPacketByExternalAcc(_external_account, _login_auth_code);
            cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
        }
    }

    /// <summary> 在進入遊戲後段時與原本伺服器被中斷時使用 </summary>
    public void connectToLastServer()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[NetSender Log]: Connect to Last: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}",
                    _IP, _port, _login_web_type, _login_web_UID, "***"));
        }

        // The load page is shown before either path. Only the default branch below hides it again
        // here.
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        
        // The address and port come from the fields, so after connectToOtherServer the quick retry
        // goes to that newer server, not the first one.
        if (cs_main.getInstance.getReConnectData.retryReConnectQuickly)
        {
            cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
        }
        else
        {
            // Without quick retry, login starts over from its source: mode 0 calls
            // getCsGs.loginFromSocialNetwork, and modes 1 and 2 call the getCsWS lookups. Any
            // other value turns reconnecting off and hides the load page shown above.
            switch (cs_main.getInstance.getReConnectData.lastLoginMode)
            {
                case 0://LASTLOGIN_WITH_FB:
                    cs_main.getInstance.getCsGs.loginFromSocialNetwork();
                    break;
                case 1://LASTLOGIN_WITH_CONSOLE:
                    cs_main.getInstance.getCsWS.getConsoleLoginInfo();
                    break;
                case 2://LASTLOGIN_WITH_EX_ACC:
                    cs_main.getInstance.getCsWS.getExternalLoginInfo();
                    break;
                default:
                    cs_main.getInstance.getReConnectData.DisableReConnect();
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends StartPlaying with an empty body; none of the stored login state goes into it.
    /// </summary>
    public void sendLogin()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[NetSender Log]: sendLogin()");
        }

        var request_packet = new FlashRequestWithStr(NetCmd.StartPlaying);
        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary>
    /// Sends ReLogin with an empty body, the same way sendLogin sends StartPlaying.
    /// </summary>
    public void sendRelogin()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[NetSender Log]: sendRelogin()");
        }

        var request_packet = new FlashRequestWithStr(NetCmd.ReLogin);
        cs_net_agent.getInstance.send(request_packet);

    }

    /// <summary>
    /// Nothing is sent despite the name. Only the address, port, web type, UID and auth code are
    /// cleared; _external_account and _lastFirstRequestPacket keep their values.
    /// </summary>
    public void sendLogout()
    {
        _IP = string.Empty;
        _port = 0;

        _login_web_type = 0;
        _login_web_UID = string.Empty;
        _login_auth_code = string.Empty;

        if (GameConfig.DEBUG)
        {
            Debug.Log("Connect: sendLogin");
        }
    }

    /// <summary>
    /// type is written as a short ahead of the string data.
    /// </summary>
    public void sendStringAction(int type, string sStringData)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.StrAction);
        request_packet.writeShort(type);
        request_packet.writeString(sStringData);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendSocialReady()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.SocialReady);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 到server查詢對方資料 */
    public void sendGetFriendShareByAccID(uint[] acc_id_buf)
    {
        // A null or empty array sends nothing, so this command never carries a count of 0.
        if (acc_id_buf == null)
            return;

        int len = acc_id_buf.Length;
        if (len <= 0)
            return;

        var request_packet = new FlashRequestWithStr(NetCmd.CheckIsFriendShare);
        // The count goes first as a short, then one dword per account ID in array order. For
        // example, {5, 9} becomes count 2, then 5, then 9.
        request_packet.writeShort(len);
        for (int i = 0; i < len; i++)
        {
            request_packet.writeDword(acc_id_buf[i]);
        }

        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendSyncAddFriend(bool final_packet, int login_web_type, string[] friend_UID)
    {
        if (friend_UID == null)
            return;

        int len = friend_UID.Length;
        // More than 200 UIDs are rejected with an error log and no packet, so a bigger friend list
        // can only go out over several calls. An empty array still sends a packet with count 0.
        if (len > 200)
        {
            Debug.LogError("Sync size err.");
            return;
        }

        var request_packet = new FlashRequestWithStr(NetCmd.SyncAddFriend);

        // bit0:結束, bit1:刪除本表, bit2:刪除他表...
        int flag = 0;
        // 0x0F sets the low four bits at once, so a final packet carries 15 and any other carries
        // 0. No single bit is ever set on its own.
        if (final_packet)
            flag |= 0x0F;

        // Layout: the flag byte, the UID count as a short, the login web type as a short, then
        // each UID string.
        request_packet.writeByte(flag);
        request_packet.writeShort(len);
        request_packet.writeShort(login_web_type);
        for (int i = 0; i < len; ++i)
        {
            request_packet.writeString(friend_UID[i]);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 參數是AccID，因為玩過加密KEY後只有accID才有效 */
    public void sendSyncDelFriend(List<uint> vAccID)
    {
        // Only null is filtered here. An empty list still sends count 0 with no IDs, unlike
        // sendGetFriendShareByAccID.
        if (vAccID == null)
            return;

        int len = vAccID.Count;
        var request_packet = new FlashRequestWithStr(NetCmd.SyncDelFriend);

        request_packet.writeShort(len);
        for (int i = 0; i < len; ++i)
        {
            request_packet.writeDword(vAccID[i]);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary>
    /// Same count-then-items layout as sendSyncDelFriend, but with GID strings in place of
    /// account-ID dwords.
    /// </summary>
    public void sendDelFriend(List<string> vGID)
    {
        if (vGID == null)
            return;

        int len = vGID.Count;
        var request_packet = new FlashRequestWithStr(NetCmd.DelFriend);

        request_packet.writeShort(len);
        for (int i = 0; i < len; ++i)
        {
            request_packet.writeString(vGID[i]);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendRequestGameTableList(bool enable_update, uint game_id = 0, uint area = 0, uint tempo = 0, uint bet = 0)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("SEND sendRequestGameTableList: game_id:" + game_id + " area:" + area + " tempo: " + tempo + " bet: " + bet);
        }

        // The body is five single bytes: the update flag as 1 or 0, then game, area, tempo and
        // bet. Any optional argument left out is sent as 0.
        var request_packet = new FlashRequestWithStr(NetCmd.GotoLobby);
        request_packet.writeByte(enable_update ? 1 : 0);
        // The uint arguments are cast to int to fit writeByte's parameter.
        request_packet.writeByte((int)game_id);
        request_packet.writeByte((int)area);
        request_packet.writeByte((int)tempo);
        request_packet.writeByte((int)bet);
        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary> 查詢遊戲的JackpotInfo </summary>
    public void sendJackpotInfo(int game_id, int jackpot_handle_id)
    {
        // Both IDs go out as single bytes, in argument order.
        var request_packet = new FlashRequestWithStr(NetCmd.GetNewJackpotInfo);
        request_packet.writeByte(game_id);
        request_packet.writeByte(jackpot_handle_id);

        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary> 請求server發送bindToken </summary>
    public void sendGetBindToken()
    {
        // Sent under S2C_BindToken with a single byte 1 as its body.
        var request_packet = new FlashRequestWithStr(NetCmd.S2C_BindToken);
        request_packet.writeByte(1);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 將deviceToken統一在server做處理 & notification message 要的unique id */
    public void sendDTAndUDIDToServerBind(string deviceToken, string deviceUniqueId, string langGroup, short actType)
    {
        // actType is written first as a short, then the device token, unique ID and language group
        // as strings.
        var request_packet = new FlashRequestWithStr(NetCmd.PushSet);
        request_packet.writeShort(actType);
        request_packet.writeString(deviceToken);
        request_packet.writeString(deviceUniqueId);
        request_packet.writeString(langGroup);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 搜尋玩家 */
    public void sendSearchPlayer(string GID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.SearchPlayerByGID);
        request_packet.writeString(GID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 取得GID */
    public void sendGetGID(uint wAccID, cs_gid_callback.DelegateFormat callback) 
    {
        // The account ID and a fresh key are written as dwords. The same key is registered with
        // cs_gid_callback along with the callback before the packet is sent, which pairs the
        // request with its handler.
        var request_packet = new FlashRequestWithStr(NetCmd.GetGIDByAccID);
        request_packet.writeDword(wAccID);
        // Because of the pre-increment, the written key and the registered key are the same value:
        // a stored 0 becomes 1, and 1 is both sent and registered.
        request_packet.writeDword(++this._GIDFunctionKey);   // call function Key

        cs_gid_callback.GetInstance.SetCallBack(_GIDFunctionKey, callback);
        cs_net_agent.getInstance.send(request_packet);
    }
    #region C2SClientAction
    /// <summary>
    /// Shared carrier for the NetAction helpers below. It writes the type as a short, then valueA
    /// and valueB as ints; the uint type is cast to int first.
    /// </summary>
    public void sendClientAction(uint type, int valueA, int valueB)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("SEND sendClientAction: type:" + type + " A:" + valueA + " B: " + valueB);
        }

        var request_packet = new FlashRequestWithStr(NetCmd.FlashClientAction);
        request_packet.writeShort((int)type);
        request_packet.writeInt(valueA);
        request_packet.writeInt(valueB);
        cs_net_agent.getInstance.send(request_packet);
    }
    /** 請求server填滿試衣間 */
    public void sendFreeFittingRoom(int[] vect)
    {
        // No count precedes the bytes, so the body is just one byte per element. For example, a
        // three-element array gives a three-byte body.
        var request_packet = new FlashRequestWithStr(NetCmd.FreeFittingRoom);
        // 直接把所有存貨一次送
        int len = vect.Length;
        for (int i = 0; i < len; ++i)
        {
            request_packet.writeByte(vect[i]);
        }

        cs_net_agent.getInstance.send(request_packet);
    }

    /**  拜訪朋友遊戲 */
    public void sendVisitFriendsGame(uint acc_id)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.VisitFriendGame);
        request_packet.writeDword(acc_id);

        cs_net_agent.getInstance.send(request_packet);
    }

    /** 嘗試進入其他同類型的遊戲房間(只進房間不坐下) */
    public void sendTryJoinOtherRoom(int try_counter)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("// 嘗試進入其他同類型的遊戲房間(只進房間不坐下)");
        }

        // try_counter goes into valueA and valueB stays 0.
        sendClientAction(NetAction.JoinOtherGame, try_counter, 0);
    }

    /** 領取每日登入獎勵 */
    public void sendCollectDayReward()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("// 嘗試領取每日登入獎勵");
        }

        sendClientAction(NetAction.CollectDayReward, 0, 0);
    }

    /** 嘗試fb點讚 */
    public void sendFBlike()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("// 嘗試fb點讚");
        }

        // The like action always sends valueA 1.
        sendClientAction(NetAction.ClickFbLike, 1, 0);
    }

    /** 再次拿取最新的新聞列表 */
    public void sendNewsAction(int news_action, int param = 0)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("// 要求再次拿取最新的新聞");
        }

        // news_action and param map straight onto valueA and valueB, and param defaults to 0.
        sendClientAction(NetAction.CtsGetNewsList, news_action, param);
    }
    #endregion

    public void sendStrCommand(string sStrCommand)
    {
        // The whole command text goes out as one string field under NetCmd.GMCommand.
        FlashRequestWithStr request_packet = new FlashRequestWithStr(NetCmd.GMCommand);
        request_packet.writeString(sStrCommand);
        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary>
    /// Layout: four bytes for game, area, tempo and bet, the game name and password strings, the
    /// flag dword, then five zero dwords. The debug log shows *** for a non-empty password and
    /// nothing for an empty one.
    /// </summary>
    public void sendRegGame(int game_id, int area, int tempo, int bet, string game_name, string password, uint flag)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.RegGame);

        if (GameConfig.DEBUG)
        {
            Debug.Log(" reg: " + game_id + " Area: " + area + " Tempo: " + tempo + " Bet: " + bet + " GameName: " + game_name + " sPW: " + (string.IsNullOrEmpty(password) ? string.Empty : "***") + " dwFlag: " + flag + " Param: null");
        }

        request_packet.writeByte(game_id);
        request_packet.writeByte(area);
        request_packet.writeByte(tempo);
        request_packet.writeByte(bet);
        request_packet.writeString(game_name);
        request_packet.writeString(password);
        request_packet.writeDword(flag);
        // Five zero dwords are always written, so the body length depends only on the two strings.
        for (int i = 0; i < 5; ++i)
        {
            request_packet.writeDword(0);    // dwParam[5]  目前沒派用場，可以當賭金比
        }

        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendTryJoinGameByArea(int area_group, int p)
    {
        // area_group and p pass straight through as valueA and valueB.
        sendClientAction(NetAction.JoinGameByArea, area_group, p);
    }

    public void sendFinishEnterLobby()
    {
        sendClientAction(NetAction.ClientGoToLobby, 0, 0);
    }

    public void sendPromoEventBigwinAccu(int type, int param)
    {
        sendClientAction(NetAction.ClientBigWinAccuPromotion, type, param);
    }

    public void sendPingClientResponse()
    {
        sendClientAction(NetAction.PingResponse, 0, 0);
    }

    public void sendRankActType(int act, int type = 0)
    {
        sendClientAction(NetAction.RankActType, act, type);
    }

    /** 嘗試分享完成的成就 */
    public void sendTryShareFinishedAchi(uint achiID, bool bDoShare)
    {
        // The bool becomes 1 or 0 in valueB. achiID is cast to int for valueA, so an ID above
        // int.MaxValue turns negative but keeps its bits: 3000000000 becomes -1294967296.
        int do_share = bDoShare ? 1 : 0;
        sendClientAction(NetAction.ShareAchievement, (int)achiID, do_share);
    }

    /** 繳錢 - 建立訂單 */
    public void sendMdpCreate(string strTProductID, int wPayItemID, uint dwPrizeTHB, int nPayItemValueWithBonus)
    {
        // Written in order: the product ID string, the pay item ID as a short, the price as a
        // dword, then the bonus-included value as an int.
        var request_packet = new FlashRequestWithStr(NetCmd.C2SMDPCreate);
        request_packet.writeString(strTProductID);
        request_packet.writeShort(wPayItemID);
        request_packet.writeDword(dwPrizeTHB);
        request_packet.writeInt(nPayItemValueWithBonus);
        cs_net_agent.getInstance.send(request_packet);
    }
    /** 繳錢 - 詢問付款結果 */
    public void sendMdpFinish(string strUJTradeID, string strTPOrderNO, string strTPVerifyJson, string strTPSignature)
    {
        // Only the order number is replaced with empty when null; the other three strings are
        // written as received.
        if (strTPOrderNO == null)
            strTPOrderNO = string.Empty;

        var request_packet = new FlashRequestWithStr(NetCmd.C2SMDPFinish);
        request_packet.writeString(strUJTradeID);
        request_packet.writeString(strTPOrderNO);
        request_packet.writeString(strTPVerifyJson);
        request_packet.writeString(strTPSignature);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求server發送限時免費得到banker金幣 */
    public void sendCoinBankFree(int kind)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.FreeCoinBankReward);
        // kind is sent as one byte.
        request_packet.writeByte(kind);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 發送遊戲生命度資訊 */
    public void sendLifePacket()
    {
        // Empty body: the command alone is the message.
        var request_packet = new FlashRequestWithStr(NetCmd.LifePacket);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 詢問walkcash兌換的歷史紀錄 */
    public void sendWalkcashLog(string strWalkcashNo, string strUJNo, int price)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.WalkcashLog);
        // price is written before the two strings, even though it is the last argument.
        request_packet.writeInt(price);
        request_packet.writeString(strWalkcashNo);
        request_packet.writeString(strUJNo);
        cs_net_agent.getInstance.send(request_packet);
    }

    /// <summary>
    /// Static so the login packet builders can call it. It returns the same iOS constant on every
    /// platform.
    /// </summary>
    public static int getLoginDeviceType()
    {
        return DefDeviceType.LOGIN_DEVICE_TYPE_IOS;  // 先都回appstore的
    }

    public void sendADSource(string ADSource)
    {
        // A null or empty source is dropped without sending.
        if(string.IsNullOrEmpty(ADSource))
        {
            return;
        }

        var request_packet = new FlashRequestWithStr(NetCmd.UjadSource);
        request_packet.writeString(ADSource);
        cs_net_agent.getInstance.send(request_packet);
    }
   
    /** Deeplink觸發金額 */
    public void sendGetUrlBonus(string sUrl)
    {
        // The URL goes out as a single string field.
        var request_packet = new FlashRequestWithStr(NetCmd.DeeplinkLog);
        request_packet.writeString(sUrl);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得俱樂部成員id */
    public void sendGetClubMembers()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetClubMembers);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得俱樂部成員訊息 */
    public void sendGetClubMemberInfo(List<uint> MembersIds)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetClubMemberInfo);
        // The count is written here as an int, while sendGetApplyPlayerData writes its count as a
        // short. Both follow it with one dword per ID, in list order.
        request_packet.writeInt(MembersIds.Count);

        foreach (uint id in MembersIds)
        {
            request_packet.writeDword(id);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得自己的俱樂部訊息 */
    public void sendGetSelfClubInfo()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SSelfClubInfo);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求建立俱樂部 */
    public void sendCreateClub(ClubInfo arg)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubCreated);
        // Each text field is prefixed by its UTF-8 byte count as a short, then written as UTF-8
        // bytes. The prefix counts bytes, not characters: "abc" gives 3 and "é" gives 2.
        request_packet.writeShort(request_packet.getNumBytesUTF8(arg.title));
        request_packet.writeMultiByte(arg.title, "utf-8");

        request_packet.writeShort(request_packet.getNumBytesUTF8(arg.purpose));
        request_packet.writeMultiByte(arg.purpose, "utf-8");

        request_packet.writeShort(request_packet.getNumBytesUTF8(arg.announcement));
        request_packet.writeMultiByte(arg.announcement, "utf-8");


        // Flag style and pattern go out as shorts and the color as a dword. The apply setting is
        // then cast from its enum to int and written as one byte.
        request_packet.writeShort(arg.flag_style);
        request_packet.writeShort(arg.flag_pattern);
        request_packet.writeDword(arg.flag_color);

        request_packet.writeByte((int)arg.apply);

        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求申請加入俱樂部 */
    public void sendApplyClubForClubJoin(uint clubID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SAplyClubJoin);
        request_packet.writeDword(clubID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得加入俱樂部列表 */
    public void sendGetClubApplication(uint clubID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetClubApplication);
        request_packet.writeDword(clubID);
        // A second dword of 0 always follows the club ID.
        request_packet.writeDword(0);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求加入俱樂部列表內容 */
    public void sendGetApplyPlayerData(List<uint> arAccid)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetMemberData);
        // The count is a short here, followed by one dword per account ID.
        request_packet.writeShort(arAccid.Count);
        foreach (var id in arAccid)
        {
            request_packet.writeDword(id);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求俱樂部管理者回覆申請人 */
    public void sendModifyApplyPlayer(uint accID, int accept)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SAplyAccept);
        request_packet.writeDword(accID);
        // accept is sent as a single byte after the account ID.
        request_packet.writeByte(accept);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求快速加入俱樂部 */
    public void sendClubFastJoin()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SFastJoinClub);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求退出俱樂部 */
    public void sendQuitClub(uint accID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SQuitClub);
        request_packet.writeDword(accID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求解散俱樂部 */
    public void sendDismissClub()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SDissmissClub);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求修改俱樂部成員權限 */
    public void sendModifyClubClass(uint accID, int _class)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SMembersClassChange);
        request_packet.writeDword(accID);
        // _class is written as a full int after the account ID.
        request_packet.writeInt(_class);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求俱樂部捐獻 */
    public void sendClubDonate(double money)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubDonate);
        // The donation is sent as a double, not as an integer amount.
        request_packet.writeDouble(money);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求俱樂部升級 */
    public void sendClubLevelUp()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubLevelUp);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求中俱樂部申請設置 */
    public void sendClubApplySetting(ClubApplySetting apply)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubApplySetting);
        // The enum value is cast to int and written as one byte.
        request_packet.writeByte((int)apply);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求快速加入的俱樂部列表 */
    public void sendGetRandomClubForJoin()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SQuickGetClubinfo);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得會長的animal id */
    public void sendGetClubPresidentInfo(List<uint> arAccid)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetMemberAnimal);
        // An int count, then one dword per account ID, the same layout as sendClubInvite and
        // sendGetInviteClubInfo.
        request_packet.writeInt(arAccid.Count);
        foreach (var id in arAccid)
        {
            request_packet.writeDword(id);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求邀請朋友入會 */
    public void sendClubInvite(List<uint> listAccID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SInvite);
        request_packet.writeInt(listAccID.Count);
        foreach(var id in listAccID)
        {
            request_packet.writeDword(id);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得邀請訊息 */
    public void sendGetClubInvitation()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetInvition);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求修改欲求訊息 */
    public void sendModifyInvitation(uint clubID, int modify)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SAnswerInvite);
        request_packet.writeDword(clubID);
        // modify is sent as one byte after the club ID.
        request_packet.writeByte(modify);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得邀請清單中的俱樂部訊息 */
    public void sendGetInviteClubInfo(List<uint> listClubID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SInviteClubInfo);
        request_packet.writeInt(listClubID.Count);
        foreach(var id in listClubID)
        {
            request_packet.writeDword(id);
        }
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求修改俱樂部公告訊息 */
    public void sendModifyAnnouncement(string announcement)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SModifyAnnouncement);
        // The length prefix comes from Encoding.UTF8.GetBytes, so it counts bytes: "hé" gives 3
        // although it has two characters. A null announcement makes GetBytes throw before anything
        // is sent.
        var s = System.Text.Encoding.UTF8.GetBytes(announcement);
        request_packet.writeShort(s.Length);
        request_packet.writeMultiByte(announcement,"utf-8");
        cs_net_agent.getInstance.send(request_packet);       
    }

    /** 請求透過 ClubID 搜尋俱樂部 */
    public void sendSearchClubByID(uint clubID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SSearchClub);
        request_packet.writeDword(clubID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求透過 GID 搜尋玩家訊息 */
    public void sendGetPlayerInfoForClubInvite(string gid)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetPlayerInfoByGid);
        request_packet.writeString(gid);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求取得俱樂部排行榜 */
    public void sendGetClubLadder(int type)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubRank);
        // The ladder type is written as a short.
        request_packet.writeShort(type);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 請求是否有排行榜獎勵 */
    public void sendHaveClubLadderReward()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubRankRewardState);
        cs_net_agent.getInstance.send(request_packet);
    }
    
    /** 領取俱樂部排行獎勵 */
    public void sendGetClubLadderReward()
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SClubRankCollect);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 取得自己俱樂部排名 */
    public void sendGetOneClubRank(uint funcID, uint clubID)
    {
        var request_packet = new FlashRequestWithStr(NetCmd.C2SGetOneClubRank);
        // funcID goes first, then clubID, both as dwords.
        request_packet.writeDword(funcID);
        request_packet.writeDword(clubID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 發送聊天內容 */
    public void sendClientSay(string content,int itemID)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("sendClientSay...content = " + content + ",  itemID = " + itemID);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.ClientSay);
        // The content string comes first, then itemID as an int.
        request_packet.writeString(content);
        request_packet.writeInt(itemID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 發送聊天頻道訊息 */
    public void sendChannelSay(int type, string content, int itemID)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("sendChannelSay...type = " + type + ",  content = " + content + ",  itemID = " + itemID);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.C2SChannelSay);
        // The channel type goes first as a byte, ahead of the content and item ID.
        request_packet.writeByte(type);
        request_packet.writeString(content);
        request_packet.writeInt(itemID);
        cs_net_agent.getInstance.send(request_packet);
    }

    /** 發送切換聊天頻道訊息 */
    public void sendChangeChannel(int langID, int roomID)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("sendChangeChannel...languageID = " + langID + ",  roomID = " + roomID);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.C2SChangeChannel);
        // The language ID and room ID are both written as shorts.
        request_packet.writeShort(langID);
        request_packet.writeShort(roomID);
        cs_net_agent.getInstance.send(request_packet);
    }

    //發送歷史訊息詢問接口
    public void sendAskChannelState(int langID)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskChannelState...languageID = " + langID);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.C2SAskHistory);
        // Only the language ID is sent, as a short.
        request_packet.writeShort(langID);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendAskChannelSilentTime()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskChannelSilentTime");
        }
        var request_packet = new FlashRequestWithStr(NetCmd.C2SAskSilentTime);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendAskGetScratchAllInfo()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskGetScratchAllInfo");
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsGetScratchAllInfo);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendJoinScratch(int scratchID, int tempoID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendJoinScratch");
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsJoinScratch);
        // scratchID is a full int, while tempoID is narrowed to one byte.
        request_packet.writeInt(scratchID);
        request_packet.writeByte(tempoID);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendLeaveScratch()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendLeaveScratch");
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsLeaveScratch);
        cs_net_agent.getInstance.send(request_packet);
    }
    
    public void sendAskScratchUpdateRemain()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskScratchUpdateRemain");
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsAskScratchUpdateRemain);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendAskScratchResult(int scratchID, double bet, bool isAuto)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskScratchResult...scratchID = " + scratchID + ",  bet =" + bet);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsAskScratchResult);
        request_packet.writeInt(scratchID);
        // The double bet is cast to uint, which drops any fraction: 12.7 goes out as 12.
        // sendAskScratchClaim and sendScratchLayout use the same cast.
        request_packet.writeDword((uint)bet);

        // isAuto becomes 1 or 0 in the last byte.
        if (isAuto == true)
            request_packet.writeByte(1);
        else
            request_packet.writeByte(0);

        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendAskScratchClaim(int scratchID, double bet, double cotalCoin)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskScratchClaim...scratchID = " + scratchID + ",  bet =" + bet + ", cotalCoin = " + cotalCoin);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CtsAskScratchClaim);
        request_packet.writeInt(scratchID);
        request_packet.writeDword((uint)bet);
        // cotalCoin keeps full double precision, unlike the truncated bet written before it.
        request_packet.writeDouble(cotalCoin);
        cs_net_agent.getInstance.send(request_packet);
    }

    public void sendScratchLayout(int scratchID, double bet, string strLog)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendScratchLayout...scratchID = " + scratchID + ",  bet =" + bet + ", strLog = " + strLog);
        }
        var request_packet = new FlashRequestWithStr(NetCmd.CTSScratcjLayoutLog);
        request_packet.writeInt(scratchID);
        request_packet.writeDword((uint)bet);
        // The log string comes last, after the scratch ID and the truncated bet.
        request_packet.writeString(strLog);
        cs_net_agent.getInstance.send(request_packet);
    }

    //要求每日排行榜
    public void sendDailyRankResult(int _day, bool _isUpdate, int _begin, int _end)
    {
        // The requested day is stored on the daily-rank component before the request goes out, so
        // it is set whether or not a reply arrives.
        cs_main.getInstance.getCsDailyRank.Day = _day;
        var request_packet = new FlashRequestWithStr(141u);
        request_packet.writeByte(_day);
        // The day and update flag are bytes, followed by _begin and _end as shorts, in that order.
        request_packet.writeByte(_isUpdate == true ? 1 : 0);
        request_packet.writeShort(_begin);
        request_packet.writeShort(_end);
        cs_net_agent.getInstance.send(request_packet);
    }
}
