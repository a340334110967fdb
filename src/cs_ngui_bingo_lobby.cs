/*
 * Builds the bingo lobby with two bet buttons and keeps their status text current. V_Create picks
 * the normal or tournament layout from the XML settings, labels each button with its configured
 * bet and sends a lobby request. Update counts the button timers down once per second and
 * re-requests the lobby and both groups every three seconds. Replies arrive as observer
 * notifications: 1011 reloads every button from Group_Info, 1085 updates one button's player text
 * and 1007 hides the panel. Clicking a bet button stores the selection and switches scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class cs_ngui_bingo_lobby : cs_ngui_base
{
    GameObject _normalGame;
    GameObject _tournamentGame;

    /// <summary>
    /// Sizes the button array and every per-button loop; the prefab needs the children button_bet_1
    /// and button_bet_2 to match.
    /// </summary>
    const int NUMBERS_OF_BET = 2;
    const int TOURNAMENT_GROUP = 3;

    GameObject[] _btnBetSelection = new GameObject[NUMBERS_OF_BET];
    /// <summary>
    /// Starts empty, so Update skips its countdown until notification 1011 or 1085 replaces it with
    /// Group_Info.
    /// </summary>
    List<cs_bingo_group_info> _betdata = new List<cs_bingo_group_info>();

    public cs_ngui_bingo_lobby()
        : base(
        false
    ,
        false
     ,
        null
        )
    {
        //- 初始化設定
        _prefabName = "inGameBingo/panel_bingo_lobby";
        _pixelPerfect = false;

        //- 觀察者設定
        attachObesrvCb(LobbyTableObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
    }

    public void FixedUpdate()
    {

    }

    override protected void V_Create()
    {
        _normalGame = bindGameObject("NormalGame");
        _tournamentGame = bindGameObject("TournamentGame");

        // The tournament layout needs both the global tournament switch and this per-game flag;
        // otherwise the normal layout is shown.
        bool isThreeGroup = cs_xml_data.getInstance.getGameIsTournament(1);

        if (cs_xml_data.getInstance.isTournamentOpen()
            && isThreeGroup)
        {
            //三組Bingo
            _normalGame.SetActive(false);   
            _tournamentGame.SetActive(true);            
        }
        else
        {
            _normalGame.SetActive(true);
            _tournamentGame.SetActive(false);            
        }
        
        for (int i = 0; i < NUMBERS_OF_BET; i++)
        {
            cs_bingo_group_info_data_xml mXml = cs_xml_data.getInstance.getBingoGroupInfoData(i);
            // A group counts as tournament when its tournament_id looks up to 1; only then, and
            // only while tournaments are open, is its tournament title shown in place of the
            // normal one.
            bool isTournamentGroup = (cs_xml_data.getInstance.getTournamentGame(mXml.tournament_id, 1) == 1);

            string pathName = string.Format("button_bet_{0}", i + 1);
            _btnBetSelection[i] = bindGameObject(pathName);
            // The bet text comes from the XML group data indexed from 0 here, while button names
            // and network requests use 1-based numbers.
            _btnBetSelection[i].transform.Find("Label_bet").GetComponent<UILabel>().text = GMethod.conversionCash(mXml.bet, 0);

            if (cs_xml_data.getInstance.isTournamentOpen()
                && isTournamentGroup)
            {
                _btnBetSelection[i].transform.Find("sprite_title").gameObject.SetActive(false);
                _btnBetSelection[i].transform.Find("sprite_tournament_title").gameObject.SetActive(true);
            }
            else
            {
                // Only the tournament title is hidden here; the normal title keeps whatever state
                // the prefab gives it.
                _btnBetSelection[i].transform.Find("sprite_tournament_title").gameObject.SetActive(false);
            }
        }
        
        _panelGameObj.SetActive(false);

        setOrder(DefNguiOrder.BINGO_MENU);

        // Sends the same lobby request as RequestBingoLobbyData, so button data starts loading as
        // soon as the panel is built.
        cs_net_sender_bingo.getInstance.SendBingoRequest(1, 0);
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //- 事件類型
        if (e.evnetType == NguiEventType.onClick)
        {
            for (int i = 0; i < NUMBERS_OF_BET; i++)
            {
                cs_main.getInstance.getCsBingo.BingoLineContent(1, 1);

                if (e.fromGameObj.Equals(_btnBetSelection[i]))
                {

                    ChooseBet(i + 1);
                }
            }
            return true;
        }

        if (e.evnetType == NguiEventType.onPress)
        {
            bool isPressed = (bool)e.value;
            return isPressed;
        }

        return false;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                // Each entry i of Group_Info drives button i.
                case 1011:
                    _betdata = cs_main.getInstance.getCsBingo.Group_Info;
                    for (int i = 0; i < _betdata.Count; i++)
                    {
                        SetButtonInfo(i, _betdata[i]);
                    }
                    break;
                case 1007:
                    _panelGameObj.SetActive(false);
                    break;
            }
        }
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case 1085:
                    int numberOfBet = (int)args[0];
                    int state = (int)args[1];
                    _betdata = cs_main.getInstance.getCsBingo.Group_Info;
                    // args[0] is a 1-based bet number, so bet 2 gives index 1; a number of 0 gives
                    // -1 and is ignored, as are a null list and an index past its end.
                    int index = numberOfBet - 1;
                    if (index != -1 && _betdata != null && index < _betdata.Count)
                        SetButtonStateLabel(index, _betdata[index], state);

                    break;
            }
        }
    }

    override protected void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            RequestBingoLobbyData();
            RequestAllBingoGroupdata();
        }
    }

    override protected void V_Destroy()
    {

    }

    /// <summary>
    /// index is 1-based, so button 0 passes 1. Game id 11, the bet selection and the next scene
    /// name are stored before the group request is sent and the loading scene runs.
    /// </summary>
    private void ChooseBet(int index)
    {
        cs_player_self_data.getInstance.table_Info.game_id = 11;
        cs_main.getInstance.getCsBingo.BetSelection = index;
        cs_main.getInstance.getPM.next_scene = "_InGameBingo";
        cs_net_sender_bingo.getInstance.SendBingoRequest(0, index);
        cs_lobby_main.getInstance.onSvrConnectSuccess();

        cs_main.getInstance.getPM.runScene("loadBingoWithAssetbundle");
    }

    float _titmetoUpdate = 0;
    float _currentTimer = 0;
    public void Update()
    {
        // Each call adds the frame time; once past one second, every non-zero button timer drops
        // by one and its button is redrawn.
        _currentTimer += Time.deltaTime;
        if (_currentTimer > 1)
        {
            //將每個按鈕的剩餘時間扣一
            for (int i = 0; i < NUMBERS_OF_BET; i++)
            {
                // Skips the countdown while no group data has arrived.
                if (_betdata.Count == 0) 
                    continue;


                if (_betdata[i].Timer != 0)
                {
                    _betdata[i].Timer--;
                    SetButtonInfo(i, _betdata[i]);
                }
            }
            // Subtracting one instead of resetting to zero keeps the remainder: 1.02 seconds
            // leaves 0.02, so the ticks do not drift with frame length.
            _currentTimer = _currentTimer - 1;
        }


        _titmetoUpdate += Time.deltaTime;
        // Every three seconds the lobby and both groups are requested again, with the same
        // remainder rule: 3.05 leaves 0.05.
        if (_titmetoUpdate > 3)
        {
            //重取Time
            RequestBingoLobbyData();
            RequestAllBingoGroupdata();
            _titmetoUpdate -= 3;
        }

    }
    private void RequestBingoLobbyData()
    {
        cs_net_sender_bingo.getInstance.SendBingoRequest(1, 0);
    }
    private void RequestAllBingoGroupdata()
    {
        for (int i = 0; i < NUMBERS_OF_BET; i++)
        {
            // Group requests use the 1-based numbers 1 and 2, matching ChooseBet and notification
            // 1085.
            cs_net_sender_bingo.getInstance.SendBingoRequest(0, i + 1);
        }
    }
    /// <summary>
    /// 加入房間-改變按鈕上文字
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    private void SetButtonInfo(int index, cs_bingo_group_info data)
    {
        GameObject CloseObj = _btnBetSelection[index].transform.Find("closed").gameObject;
        GameObject TimeLimitText = _btnBetSelection[index].transform.Find("Label_Limit_time").gameObject;
        // NONE and WAITING show the closed overlay with the button's own text colour, while START
        // and FINISH hide it and use white text; any other state leaves the button unchanged.
        switch (data.State)
        {
            case (int)eceBingoState.NONE://解析找不到對應的state

                TimeLimitText.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7964);
                TimeLimitText.GetComponent<UILabel>().color = ChangeWordsColor(index);

                CloseObj.SetActive(true);

                break;
            case (int)eceBingoState.START://已有人加入倒數時間

                TimeLimitText.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7965);
                TimeLimitText.GetComponent<UILabel>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

                CloseObj.SetActive(false);

                break;
            case (int)eceBingoState.WAITING://人數未滿4開放加入，到了時間

                // %2 in the template becomes the remaining Timer formatted by
                // GMethod.getTimeFromSec, so the text follows each one-second tick from Update.
                TimeLimitText.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7966).Replace("%2",GMethod.getTimeFromSec(data.Timer));
                TimeLimitText.GetComponent<UILabel>().color = ChangeWordsColor(index);

                CloseObj.SetActive(true);

                break;
            case (int)eceBingoState.FINISH://結算等待時間
                TimeLimitText.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7967).Replace("%2",GMethod.getTimeFromSec(data.Timer));
                TimeLimitText.GetComponent<UILabel>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

                CloseObj.SetActive(false);

                break;
        }
    }

    private Color32 ChangeWordsColor(int index)
    {
        // Button 0 gets one colour and every other index gets the second.
        if (index == 0)
        {
            return new Color32((byte)56, (byte)102, (byte)137, (byte)255);
        }
        else
        {
            return new Color32((byte)106, (byte)61, (byte)167, (byte)255);
        }
    }
    /// <summary>
    /// 改變Lobby按鈕上的文字
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    private void SetButtonStateLabel(int index,cs_bingo_group_info data, int state)
    {
        // least_Player comes from the XML group data at the same 0-based index, while the player
        // count comes from the server group data.
        cs_bingo_group_info_data_xml m_data = cs_xml_data.getInstance.getBingoGroupInfoData(index);
        UILabel label_player = _btnBetSelection[index].transform.Find("Label_players").GetComponent<UILabel>();
        switch (state)
        {
                //0：無法解析id
                //1：此分組開放加入
                //2：此分組人數過多不開放加入已進入倒數結算
                //3：此分組時間過久，結算過場中
                //4：[準備開始遊戲]該分組人數過少，無法進行遊戲

            case (int)eceBingoLobbyState.NONE:
                label_player.text = cs_xml_data.getInstance.getStr(7964);
                break;

            case (int)eceBingoLobbyState.CANJOIN:
                // CANJOIN and TOOMANY share text 7968, where %1 becomes the current player count
                // and %2 the configured least_Player; states not listed leave the label unchanged.
                label_player.text = cs_xml_data.getInstance.getStr(7968).Replace("%1", data.Players.ToString()).Replace("%2",m_data.least_Player.ToString());
                break;
            case (int)eceBingoLobbyState.TOOMANY:
                label_player.text = cs_xml_data.getInstance.getStr(7968).Replace("%1", data.Players.ToString()).Replace("%2", m_data.least_Player.ToString());
                break;
            case (int)eceBingoLobbyState.WAITING:
                label_player.text = cs_xml_data.getInstance.getStr(7972);
                break;

            case (int)eceBingoLobbyState.WAITING_FOR_MORE_PLAYER:
                label_player.text = cs_xml_data.getInstance.getStr(7978).Replace("%1", data.Players.ToString()).Replace("%2", m_data.least_Player.ToString());
                break;
        }
    }
}
