/*
 * Runs the lobby popup that lists one table button per room level for either roulette or
 * blackjack. It stays hidden until a LobbyTableObs LEVEL_LIST_POPUP notification arrives with the
 * game type in args[0]. SetGameType then switches the title, locks or unlocks each room against
 * the player's main level, fills the bet labels and counts the unlocked rooms into _playNowBet. A
 * click on a room button or on Play Now first checks a roulette buy-in against the player's money,
 * then asks to join with a 1-based room number. Hide and clear notifications deactivate the panel
 * and destroy the level numbers that SetGameType drew.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class cs_ngui_select_table2 : cs_ngui_base
{
    private GameObject Button_PlayNow;
    private UISprite Text_PlayNow;

    private UISprite Icon;
    private GameObject Text_Roulette;
    private GameObject Text_BlackJack;

    /// <summary>
    /// Holds the GameList value from the last LEVEL_LIST_POPUP. Clicks and refreshes act only when
    /// it equals ROULETTE or BLACKJACK.
    /// </summary>
    private int _gameType;

    /// <summary>
    /// Every per-room array is sized by Level_List.level_max. Index i maps to the prefab child
    /// "Button_LobbyRoom(i+1)" and to index i of the game info tables.
    /// </summary>
    private GameObject[] Button_LobbyRoom1 = new GameObject[(int)Level_List.level_max];
    
    private GameObject[] Lock = new GameObject[(int)Level_List.level_max];
    private GameObject[] unLock = new GameObject[(int)Level_List.level_max];

    public GameObject[] sprite_unlock_info = new GameObject[(int)Level_List.level_max];

    public UILabel[] min_bet = new UILabel[(int)Level_List.level_max];
    public UILabel[] max_bet = new UILabel[(int)Level_List.level_max];

    /// <summary>
    /// Holds -1 until SetGameType runs, which then adds one per unlocked room. With required levels
    /// 1, 5, 10 and player level 6, rooms 0 and 1 unlock, so it ends at 1 and Play Now joins room
    /// 2. It stays -1 when every room is locked.
    /// </summary>
    private int _playNowBet = -1;
    
    public cs_ngui_select_table2()
        : base(false, false, null)
    {
        _prefabName = "lobby/panel_select_table2";
        _pixelPerfect = false;
        // Registers with LobbyTableObs so that lobby table notifications reach V_OnNguiBridge.
        attachObesrvCb(LobbyTableObs.Instance);
    }

    //---------------------------------------------------------------------------
    // 생성 
    //---------------------------------------------------------------------------
    protected override void V_Create()
    {
        // Bind gameobject : button
        for (int i = 0; i < (int)Level_List.level_max; ++i)
        {
            // These path strings must match the prefab hierarchy exactly, including the differing
            // spacing of the lock and unlock sprite names.
            Button_LobbyRoom1[i] = bindGameObject("Button_LobbyRoom" + (i + 1));
            Lock[i] = bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite (lock)");
            unLock[i] = bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite(unlock)");
            sprite_unlock_info[i] = bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite_unlock_info");
            min_bet[i] = bindLabel("Button_LobbyRoom" + (i + 1) + "/NumMin");
            max_bet[i] = bindLabel("Button_LobbyRoom" + (i + 1) + "/NumMax");
        }

        Button_PlayNow = bindGameObject("Button_PlayNow");
        Text_PlayNow = bindSprite("Button_PlayNow/Text_PlayNow");

        Icon = bindSprite("Title_Roulette/Icon");
        Text_Roulette = bindGameObject("Title_Roulette/Text_Roulette");
        Text_BlackJack = bindGameObject("Title_Roulette/Text_BlackJack");

        // 팝업 오더 
        setOrder(DefNguiOrder.BASE);

        // The panel starts hidden and is shown only by a LEVEL_LIST_POPUP notification.
        _panelGameObj.SetActive(false);
    }
    //---------------------------------------------------------------------------
    // 이벤트 
    //---------------------------------------------------------------------------
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Play Now reuses the room logic below, but with _playNowBet as the room index instead
            // of the clicked button's index.
            if (e.fromGameObj.Equals(Button_PlayNow))
            {
                if (_gameType == (int)GameList.ROULETTE)
                {
                    double money = cs_player_self_data.getInstance.full_show_info.money;
                    int buyIn = cs_main.getInstance.getCsRc._roulette_game_info[_playNowBet].dwMinBuyIn;
                    // If money is below the room's minimum buy-in, a lack-of-money popup is queued
                    // and the method returns before any join request. Blackjack has no such check
                    // here.
                    if (money < buyIn)
                    {
                        ArrayList args = new ArrayList();
                        args.Add(0);
                        args.Add((int)TEXT_PACK_MSG.ROULETTE_LACK_MONEY);
                        args.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(PopupName.POPUP_MESSAGE, args, MsgUniqueType.NORMAL);

                        return true;
                    }
                    // The server-side room number is 1-based, so index 0 becomes room 1.
                    cs_main.getInstance.tryJoinGameArea((int)GAME_KIND.GI_ROULETTE, _playNowBet + 1, 0);
                }
                else if (_gameType == (int)GameList.BLACKJACK)
                {
                    cs_main.getInstance.tryJoinGameArea((int)GAME_KIND.GI_BLACKJACK, _playNowBet+1, 0);
                }
                return true;
            }
            // Each room button is a distinct object, so at most one index matches a click.
            for( int i = 0; i< Button_LobbyRoom1.Length; ++i)
            {
                if (e.fromGameObj.Equals(Button_LobbyRoom1[i]))
                {
                    if (_gameType == (int)GameList.ROULETTE)
                    {
                        double money = cs_player_self_data.getInstance.full_show_info.money;
                        int buyIn = cs_main.getInstance.getCsRc._roulette_game_info[i].dwMinBuyIn;
                        if (money < buyIn)
                        {
                            ArrayList args = new ArrayList();
                            args.Add(0);
                            args.Add((int)TEXT_PACK_MSG.ROULETTE_LACK_MONEY);
                            args.Add(false);
                            cs_main.getInstance.getCsMM.addMessage(PopupName.POPUP_MESSAGE, args, MsgUniqueType.NORMAL);

                            return true;
                        }
                        cs_main.getInstance.tryJoinGameArea((int)GAME_KIND.GI_ROULETTE, i + 1, 0);
                    }
                    else if (_gameType == (int)GameList.BLACKJACK)
                    {
                        cs_main.getInstance.tryJoinGameArea((int)GAME_KIND.GI_BLACKJACK, i + 1, 0);

                    }
                }
            }
            // A click on anything else in the panel is still reported as handled.
            return true;
        }
        // Reports non-click events as not handled.
        return false;
    }

    //---------------------------------------------------------------------------
    // 로비 테이블 알림 처리 
    //---------------------------------------------------------------------------
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            if (notify_kind == (int)LobbyTableObs.list.LEVEL_LIST_POPUP)
            {
                _panelGameObj.SetActive(true);
                // args[0] must be a boxed int, or the cast throws.
                SetGameType((int)args[0]);
            }
            else if (notify_kind == (int)LobbyTableObs.list.SELECT_LOBBY_POPUP_HIDE || notify_kind == (int)LobbyTableObs.list.LOBBY_ALL_CLEAR ||
                notify_kind == (int)LobbyTableObs.list.LOBBY_SCROLLVIEW_CLEAR)
            {
                _panelGameObj.SetActive(false);

                for (int i = 0; i < (int)Level_List.level_max; i++)
                {
                    // Removes the number objects that createNumber attached in SetGameType, so
                    // reopening the popup starts without them. The loop walks the children
                    // backwards by index.
                    for (int j = sprite_unlock_info[i].transform.childCount - 1; j >= 0; --j)
                    {
                        UnityEngine.Object.Destroy(sprite_unlock_info[i].transform.GetChild(j).gameObject);
                    }
                }
            }
        }        
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    //---------------------------------------------------------------------------
    // 소멸 
    //---------------------------------------------------------------------------
    protected override void V_Destroy()
    {

    }

    private void SetGameType(int gameType)
    {
        Debug.LogWarning("SetGameType : " + gameType);
        _gameType = gameType;

        // Maps each room index to the main level needed to enter it. Only ROULETTE and BLACKJACK
        // replace this empty dictionary with loaded data.
        Dictionary<int, int> LockLV = new Dictionary<int, int>();

        if (_gameType == (int)GameList.ROULETTE)
        {
            Icon.spriteName = "Title_Roulette_icon";
            Text_Roulette.SetActive(true);
            Text_BlackJack.SetActive(false);

            LockLV = cs_xml_data.getInstance.getRouletteLockLV();
        }
        else if (_gameType == (int)GameList.BLACKJACK)
        {
            Icon.spriteName = "Title_blackjack_icon";
            Text_Roulette.SetActive(false);
            Text_BlackJack.SetActive(true);
            LockLV = cs_xml_data.getInstance.getBlackJackLockLV();
        }
        // Resizes the sprites to the native size of their current sprite, since the icon name may
        // have just changed.
        Icon.MakePixelPerfect();
        Text_PlayNow.MakePixelPerfect();

        _playNowBet = -1;

        Debug.Log( cs_player_self_data.getInstance.full_show_info.main_level);

        for (int i = 0; i < (int)Level_List.level_max; i++)
        {
            // A room is locked only while the level is strictly below its requirement. With a
            // requirement of 10, level 9 is locked and level 10 is open.
            if (cs_player_self_data.getInstance.full_show_info.main_level < LockLV[i])
            {
                // Disabling the UIButton blocks clicks on locked rooms, so the click handler sees
                // only unlocked ones.
                Button_LobbyRoom1[i].GetComponent<UIButton>().isEnabled = false;

                Lock[i].SetActive(true);
                unLock[i].SetActive(true);
                sprite_unlock_info[i].SetActive(true);

                // Draws the required level as a number left- and vertically-centred inside
                // sprite_unlock_info[i]. The hide path destroys these numbers again.
                createNumber("share_no_num", LockLV[i], -1f, sprite_unlock_info[i], (int)StringAlign.LEFT | (int)StringAlign.VCENTER);
            }
            else
            {
                _playNowBet++;

                Button_LobbyRoom1[i].GetComponent<UIButton>().isEnabled = true;

                Lock[i].SetActive(false);
                unLock[i].SetActive(false);
                sprite_unlock_info[i].SetActive(false);
            }

            if (_gameType == (int)GameList.ROULETTE)
            {
                // Bet labels are filled for every room, locked or not. Roulette reads from getCsRc
                // and blackjack from getCsBjc, using the same room index.
                min_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsRc._roulette_game_info[i].dwMinBet, 0);
                max_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsRc._roulette_game_info[i].dwMaxBet, 0);
            }
            else if (_gameType == (int)GameList.BLACKJACK)
            {
                min_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsBjc._bj_game_info[i].dwMinBet, 0);
                max_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsBjc._bj_game_info[i].dwMaxBet, 0);
            }
        }
    }
}
