/*
 * Runs a bingo item shop panel built with NGUI. On creation it binds scene objects, spawns nine
 * item slots from a prefab and fills four package buttons with prices and item counts from XML
 * data. Clicks close the shop or cancel a ticket purchase, show an item description, or send a
 * package purchase after a money check. Game-state notifications drive the periodic refresh, the
 * buy animation and the item-count and cooldown refresh, and item arrays pass through
 * SlotItemNumber first so their order matches the slots. The buy animation chains tweens (fly to
 * slot, count pops up, then destroy and reset the gift box), and showing the panel requests item
 * info and rolls a random bingo number.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class cs_ngui_bingo_shop : cs_ngui_base
{
    /// <summary>
    /// Accumulates Time.deltaTime in Update; once it passes one second the package timers tick and
    /// one second is subtracted, so the remainder carries over.
    /// </summary>
    private float _tempTime;

    private GameObject _btnCloseShop;                   //返回
    private GameObject _btnInfo;                       //遊戲資訊按鈕


    private GameObject _goMessage;
    private UILabel _labelMessage;

    private UILabel _labelBasicShopPrice;
    private UILabel _labelBasicShopItems;
    private UILabel _labelValuableShopPrice;
    private UILabel _labelValuableShopItems;

    private GameObject _goBasicPackageItemIcons;
    private GameObject _goValuablePackageItemIcons;

    private GameObject _goBasicBoxCover;
    private GameObject _goValuableBoxCover;
    private GameObject _goBasicBoxDown;
    private GameObject _goValuableBoxDown;

    /// <summary>
    /// Nine item slots; index i here lines up with _btnItemInfo[i], _bingoItemDefineStringIndex[i]
    /// and position i of the arrays that SlotItemNumber returns.
    /// </summary>
    private GameObject[] _goShopItem = new GameObject[9];

    private GameObject _goBingoNumber;

    private GameObject _goGiftBox;
    private GameObject _goBoxDown;
    private GameObject _goBoxCover;

    /// <summary>
    /// Four package buy buttons; index i stands for pack ID i + 1 in the XML data and in purchase
    /// requests.
    /// </summary>
    private GameObject[] _btnPackage = new GameObject[4];
    private GameObject[] _btnItemInfo = new GameObject[9];

    private UILabel _label_info;
    private UILabel _label_playerInGame;

    /// <summary>
    /// Seconds left before each package can be bought again, filled from notification 1079 and
    /// counted down in Update; 0 means the buy button is shown.
    /// </summary>
    private int[] button_timer = new int[4];

    /// <summary>
    /// String table index for each item slot's description, read by ShowItemInfo; the order must
    /// follow the slot order.
    /// </summary>
    private int[] _bingoItemDefineStringIndex = new int[9] { 7944, 7945, 7946, 7947, 7974, 7950, 7949, 7948, 7975 };

    private GameObject _goBookMark;
    private UISprite _spBookMarkLabel;

    /// <summary>
    /// Registers with GameStateObs so V_OnNguiBridge receives its game-state notifications.
    /// </summary>
    public cs_ngui_bingo_shop() : base(false, false)
    {
        _prefabName = "inGameBingo/panel_bingo_shop";
        _pixelPerfect = false;

        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        _btnCloseShop = bindGameObject("content/button_shop_close");
        _btnInfo = bindGameObject("content/button_info");

        _goBingoNumber = bindGameObject("content/item_bingo_number");

        // Slot i sits at x = -316 + i * 79, so slot 0 is at -316 and slot 8 at 316, all at y =
        // -266.
        for (int i = 0; i < _goShopItem.Length; i++)
        {
            _goShopItem[i] = CreateShopItem(panelGameObj, i);
        }

        for (int i = 0; i < _btnPackage.Length; i++)
        {
            _btnPackage[i] = bindGameObject(string.Format("content/Package_{0}/button_buy", i + 1));

            string price;
            // A price of 0 shows a string table entry instead of a formatted number.
            cs_bingo_item_pack_data_xml packageData = cs_xml_data.getInstance.getBingoItemPackDataByPackID(i + 1);
            if (packageData.getPrice == 0)
            {
                price = cs_xml_data.getInstance.getStr(7970);
            }
            else
            {
                // Other prices go through GMethod.conversionCashPoint with the arguments 3 and
                // ",".
                price = GMethod.conversionCashPoint(cs_xml_data.getInstance.getBingoItemPackDataByPackID(i + 1).getPrice, 3, ",");
            }
            _btnPackage[i].transform.Find("label_gold").GetComponent<UILabel>().text = price;
            _btnPackage[i].transform.Find("label_items").GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("40107"), cs_xml_data.getInstance.getBingoItemPackDataByPackID(i + 1).getItemNumber);

            // A recommend value of 1 or 2 selects a localized ribbon title sprite; any other
            // nonzero value shows the ribbon with its title sprite left unchanged.
            if (packageData.getRecommend != 0)
            {
                GameObject goRibbon = _btnPackage[i].transform.parent.Find("sprite_ribbon").gameObject;
                UISprite spRibbon = goRibbon.transform.Find("sprite_ribbon_title").GetComponent<UISprite>();
                goRibbon.SetActive(true);

                switch (packageData.getRecommend)
                {
                    case 1:
                        spRibbon.spriteName = GMethod.getLocalizeString("40171");
                        break;
                    case 2:
                        spRibbon.spriteName = GMethod.getLocalizeString("40172");
                        break;
                }
            }
        }

        _label_playerInGame = bindGameObject("content/Label_playersInGame").gameObject.GetComponent<UILabel>();

        _goMessage = bindGameObject("content/Message");
        _labelMessage = _goMessage.transform.Find("label_message").GetComponent<UILabel>();
        

        _goGiftBox = bindGameObject("content/giftbox");
        _goBoxCover = bindGameObject("content/giftbox/sprite_box_up");
        _goBoxDown = bindGameObject("content/giftbox/sprite_box_down");
        _goGiftBox.SetActive(false);

        _goBookMark = bindGameObject("content/bookmark");
        _spBookMarkLabel = _goBookMark.transform.Find("sprite_title").GetComponent<UISprite>();

        for (int i = 0; i < _btnItemInfo.Length; i++)
        {
            _btnItemInfo[i] = bindGameObject(string.Format("content/button_item_info_{0}", i + 1));
            // Info buttons use the same position formula as the item slots, so each one lies over
            // its slot.
            _btnItemInfo[i].transform.localPosition = new Vector3((-316) + i * 79, -266, 0);
        }

        _label_info = bindGameObject("content/label_info").GetComponent<UILabel>();

        setOrder(DefNguiOrder.BINGO_SHOP);
    }

    /// <summary>
    /// Any click returns true, a press returns the event's boolean value, and every other event
    /// returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnCloseShop))
            {
                // Page 1 closes the shop directly. Otherwise, with no cards the game goes to the
                // selection page, and with cards a buy cancel is sent for the current bet
                // selection.
                if (cs_main.getInstance.getCsBingo.CurPage == 1)
                {
                    cs_bingo_main.getInstance.CloseBingoShop();
                }
                else
                {
                    if (cs_main.getInstance.getCsBingo.CardAmount == 0)
                    {
                        cs_bingo_main.getInstance.GotoSelectionPage();
                    }
                    else
                    {

                        // GameStateParam1 is passed to ShowGameStateInfoString in Update, so
                        // adding the card count here changes the state message shown while
                        // GameState is 2.
                        if (cs_main.getInstance.getCsBingo.GameState == 2)
                        {
                            cs_main.getInstance.getCsBingo.GameStateParam1 += cs_main.getInstance.getCsBingo.CardAmount;
                        }

                        if (GameConfig.DEBUG) Debug.Log("取消買票");
                        cs_net_sender_bingo.getInstance.SendBingoBuyCancel((int)(cs_main.getInstance.getCsBingo.BetSelection));

                        // With the robot running, its card count to buy is cleared along with the
                        // cancel.
                        if (cs_main.getInstance.getCsBingo.StartBingoRobot)
                        {
                            cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = 0;
                        }
                    }
                }
            }

            else if (e.fromGameObj.Equals(_btnInfo))
            {
                cs_bingo_main.getInstance.OpenBingoInformationPage();
            }

            else
            {
                // Each item info button shows the description for its own slot index.
                for (int i = 0; i < _btnItemInfo.Length; i++)
                {
                    if (e.fromGameObj.Equals(_btnItemInfo[i]))
                    {
                        ShowItemInfo(i);
                    }
                }

                for (int i = 0; i < _btnPackage.Length; i++)
                {
                    if (e.fromGameObj.Equals(_btnPackage[i]))
                    {
                        // The package index is stored in the shared bingo state before the money
                        // check, so it stays set even when the purchase is refused.
                        cs_main.getInstance.getCsBingo.ItemPackageIndex = i + 1;

                        // Only when the check passes is a purchase request sent; otherwise a GAME
                        // message is queued and nothing goes to the network.
                        if (CanBuyBingoItemPackage(cs_main.getInstance.getCsBingo.ItemPackageIndex))
                            cs_net_sender_bingo.getInstance.SendBingoBuyItem(cs_main.getInstance.getCsBingo.ItemPackageIndex, 1);

                        else
                        {
                            ArrayList list = new ArrayList();
                            list.Add(1);
                            list.Add(7969);
                            list.Add(false);
                            cs_main.getInstance.getCsMM.addMessage((int)MessageType.GAME,
                                                                      list,
                                                                      MsgUniqueType.NORMAL);
                        }
                    }
                }
            }

            return true;
        }
        if (e.evnetType == NguiEventType.onPress)
        {
            return (bool)e.value;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Notifications from any other subject kind are ignored.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case 1071: // update

                    // Update runs when notification 1071 arrives, so how often the per-second
                    // logic runs depends on how often that notification is sent.
                    Update();
                    break;
                case 1074: // closeBingoShop

                    cs_bingo_main.getInstance.GotoMatchPage();
                    break;
                case 1080: // BuyItemAnimation

                    // args[0] is the animation type and args[1] holds one count per item; the
                    // counts are reordered into slot order before the animation reads them.
                    int nType = (int)args[0];
                    int[] resources = (int[])args[1];
                    resources = SlotItemNumber(resources);

                    BuyItemAnimation(nType, resources);
                    break;
                case 1079: // ItemAmountUpdate

                    #region ItemUpdate
                    {
                        // args[0] holds the item counts and args[1] the four package timers; the
                        // counts are reordered before being stored in ItemNumbers, so the shared
                        // state also holds them in slot order.
                        int[] items = (int[])args[0];
                        items = SlotItemNumber(items);
                        int[] itemTimers = (int[])args[1];

                        cs_main.getInstance.getCsBingo.ItemNumbers = items;

                        for (int i = 0; i < _goShopItem.Length; i++)
                        {
                            UILabel itemText = _goShopItem[i].transform.Find("sprite_count/label_count").GetComponent<UILabel>();
                            // Counts above 999 are capped in the label, so 1200 shows as "999+".
                            if (items[i] <= 999)
                            {
                                itemText.text = items[i].ToString();
                            }
                            else
                            {
                                itemText.text = "999+";
                            }
                        }

                        // On page 1 with ItemIndex still 0, the item index for the current bet is
                        // requested.
                        if (cs_main.getInstance.getCsBingo.CurPage == 1 && cs_main.getInstance.getCsBingo.ItemIndex == 0)
                        {
                            cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest((int)(cs_main.getInstance.getCsBingo.BetSelection));
                        }

                        // A nonzero timer hides the buy button and shows the timer with its
                        // formatted time; zero brings the button back and hides the timer.
                        for (int i = 0; i < _btnPackage.Length; i++)
                        {
                            button_timer[i] = itemTimers[i];
                            if (button_timer[i] != 0)
                            {
                                _btnPackage[i].SetActive(false);
                                _btnPackage[i].transform.parent.Find("timer").gameObject.SetActive(true);
                                _btnPackage[i].transform.parent.Find("timer/label_timer").GetComponent<UILabel>().text = GMethod.getTimeFromSec(button_timer[i]);
                            }
                            else
                            {
                                _btnPackage[i].SetActive(true);
                                _btnPackage[i].transform.parent.Find("timer").gameObject.SetActive(false);
                            }
                        }
                    }
                    #endregion
                    break;
                default:
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // When shown, the panel sets the bookmark from the card count, requests item info, rolls a
        // new display number and resets the info text.
        if (isVisible)
        {
            SetBookMark(cs_main.getInstance.getCsBingo.CardAmount);
            cs_net_sender_bingo.getInstance.SendBingoItemInfoRequset(0);

            InitBingoNumber();

            _label_info.text = GMethod.getLocalizeString("40159");
        }

        // The panel object is activated or deactivated last, for showing and for hiding alike.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// 每一幀更新
    /// </summary>
    public void Update()
    {
        // _goMessage is assigned in V_Create, so an Update that arrives before creation does
        // nothing.
        if (_goMessage == null)
            return;

        // The message is visible only on page 0; on page 1 its text is cleared but its visibility
        // is left as it was.
        if (cs_main.getInstance.getCsBingo.CurPage != 1)
        {
            _goMessage.SetActive((cs_main.getInstance.getCsBingo.CurPage == 0) ? true : false);
            _labelMessage.text = cs_main.getInstance.getCsBingo.ShowGameStateInfoString(cs_main.getInstance.getCsBingo.GameState, cs_main.getInstance.getCsBingo.GameStateParam1);
        }
        else
        {
            _labelMessage.text = string.Empty;
        }

        _tempTime += Time.deltaTime;

        // For example, after four calls of 0.3 s, _tempTime reaches 1.2, the timers tick once and
        // 0.2 s remains. A single call ticks at most once, however large the gap.
        if (this._tempTime > 1f)
        {
            for (int i = 0; i < button_timer.Length; i++)
            {
                if (button_timer[i] != 0)
                {
                    button_timer[i]--;
                    _btnPackage[i].transform.parent.Find("timer/label_timer").GetComponent<UILabel>().text = GMethod.getTimeFromSec(button_timer[i]);
                }
            }

            // BetSelection is treated as 1-based here and turned into an index for
            // getBingoGroupInfoData; CanBuyBingoItemPackage passes it unchanged to
            // getBingoGroupInfoDataByGroupIndex.
            int groupIndex = (int)(cs_main.getInstance.getCsBingo.BetSelection -1);
            cs_bingo_group_info_data_xml bingoGroupInfo = cs_xml_data.getInstance.getBingoGroupInfoData(groupIndex);

            // In the string table entry, "%1" is replaced with the total player count and "%2"
            // with the group's least_Player.
            _label_playerInGame.text = cs_xml_data.getInstance.getStr(7954).Replace("%1", cs_main.getInstance.getCsBingo.TotalPlayers.ToString()).Replace("%2", bingoGroupInfo.least_Player.ToString());

            _tempTime--;
        }
        
    }

    /// <summary>
    /// 建立商店道具一項
    /// </summary>
    /// <param name="parent">道具的parent</param>
    /// <param name="index">道具的位置</param>
    private GameObject CreateShopItem(GameObject parent, int index)
    {
        string path = "_prefab/ngui/inGameBingo/bingo_item_content";
        // The prefab is loaded on every call; if it can't be loaded, no slot object is created and
        // null is returned.
        GameObject prefab = GMethod.loadPrefab(path);

        if (prefab != null)
        {
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.transform.parent = parent.transform;
            go.transform.name = "Gameobject_item" + index;
            go.transform.localPosition = new Vector3((-316) + index * 79, -266, 0);
            go.transform.localScale = Vector3.one;
            UISprite icon = go.transform.Find("sprite_item_icon").GetComponent<UISprite>();
            // SwtichIconIndex takes the 1-based slot number and returns the sprite index used to
            // pick the icon.
            int spriteIndex = cs_main.getInstance.getCsBingo.SwtichIconIndex(index + 1);
            icon.spriteName = cs_main.getInstance.getCsBingo.GetItemSpriteNameByIndex(spriteIndex);
            return go;
        }
        return null;
    }

    /// <summary>
    /// 購買道具，移動道具與宣告錢箱
    /// </summary>
    private void BuyItemAnimation(int nType, int[] nItemNumbers = null)
    {
        // Plays the buy sound once, then animates one flying copy of the item prefab for each slot
        // whose count is nonzero.
        cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.BuyItem);
     
        for (int i = 0; i < _goShopItem.Length; i++)
        {
            // Slots with a count of 0 are skipped, so they get no copy and no box opening.
            if (nItemNumbers[i] == 0)
                continue;

            string path_command = "_prefab/ngui/inGameBingo/bingo_item_content";
            GameObject prefab_command = GMethod.loadPrefab(path_command);

            GameObject go = GameObject.Instantiate(prefab_command) as GameObject;
            go.transform.parent = panelGameObj.transform;
            go.transform.localScale = Vector3.one;

            // The count badge starts hidden with its "+n" text already set; ItemAddCount shows it
            // after the flight.
            go.transform.Find("sprite_count").gameObject.SetActive(false);
            go.transform.Find("sprite_count/label_count").GetComponent<UILabel>().text = "+" + nItemNumbers[i];

            // The gift box opens once for each nonzero slot in this loop.
            GiftBoxOpen();
            go.transform.localPosition = new Vector3(0, -55, 0);

            UISprite icon = go.transform.Find("sprite_item_icon").GetComponent<UISprite>();
            int spriteIndex = cs_main.getInstance.getCsBingo.SwtichIconIndex(i + 1);
            icon.spriteName = cs_main.getInstance.getCsBingo.GetItemSpriteNameByIndex(spriteIndex);

            Vector3[] vec3Path = new Vector3[3];

            vec3Path[0] = go.transform.localPosition;
            vec3Path[1] = go.transform.localPosition + new Vector3(0, 150, 0);
            // The path rises 150 from (0,-55) and ends at the slot's own position, for example
            // (-158,-266) for i = 2.
            vec3Path[2] = new Vector3((-316) + i * 79, -266, 0);

            TweenParms tweenParmsStart = new TweenParms();
            tweenParmsStart.Prop("localPosition", new PlugVector3Path(vec3Path, PathType.Linear));
            tweenParmsStart.Ease(EaseType.Linear);
            tweenParmsStart.Delay(0.4f);
            // The copy is passed as the completion parameter; ItemAddCount and ItemMoveFinish read
            // it back as element 0 of an object array.
            tweenParmsStart.OnComplete(ItemAddCount, go);
            HOTween.To(go.transform, 0.8f, tweenParmsStart);
        }
    }

    /// <summary>
    /// 道具加成數量
    /// </summary>
    private void ItemAddCount(TweenEvent data)
    {
        GameObject go = (GameObject)((object[])data.parms)[0];

        TweenParms tweenParmsStart = new TweenParms();
        // Second step: shows the count badge and slides it 30 units up over 0.4 s, then
        // ItemMoveFinish runs.
        GameObject goCount = go.transform.Find("sprite_count").gameObject;
        goCount.SetActive(true);
        tweenParmsStart.Prop("localPosition", new Vector3(goCount.transform.localPosition.x, goCount.transform.localPosition.y + 30, goCount.transform.localPosition.z));
        tweenParmsStart.Ease(EaseType.EaseInOutQuart);
        tweenParmsStart.OnComplete(ItemMoveFinish, go);
        HOTween.To(goCount.transform, 0.4f, tweenParmsStart);
    }

    /// <summary>
    ///  刪除道具
    /// </summary>
    private void ItemMoveFinish(TweenEvent data)
    {
        GameObject go = (GameObject)((object[])data.parms)[0];
        // Last step for each animated item: destroy the copy, request item info again, and return
        // the cover and depths to their rest state, which also hides the gift box.
        GameObject.Destroy(go);

        cs_net_sender_bingo.getInstance.SendBingoItemInfoRequset(0);
        ResetBoxCover();
        ResetBoxDown();
    }

    /// <summary>
    /// 開起錢箱箱蓋
    /// </summary>
    private void GiftBoxOpen(GameObject obj)
    {
        cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.OpenBox);

        // Takes the cover object and finds its sibling sprite_box_down, passing both to
        // ChangeDepth as completion parameters; the cover rises 100, ends 150 to the right of its
        // start and turns to 330 degrees.
        GameObject goBoxDown = obj.transform.parent.Find("sprite_box_down").gameObject;
        TweenParms tweenParmsCover = new TweenParms();

        Vector3[] vec3Path = new Vector3[3];
        vec3Path[0] = obj.transform.localPosition;
        vec3Path[1] = obj.transform.localPosition + new Vector3(0, 100, 0);
        vec3Path[2] = obj.transform.localPosition + new Vector3(150, 0, 0);

        tweenParmsCover.Prop("localPosition", new PlugVector3Path(vec3Path, PathType.Linear));
        tweenParmsCover.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        tweenParmsCover.Ease(EaseType.EaseInOutQuart);
        tweenParmsCover.OnComplete(ChangeDepth, obj, goBoxDown);
        HOTween.To(obj.transform, 0.4f, tweenParmsCover);
    }

    /// <summary>
    /// 開起錢箱箱蓋
    /// </summary>
    private void GiftBoxOpen()
    {
        // Shows the gift box, then moves _goBoxCover up 100 and on to 200 to the right of its
        // start while it rotates to 330 degrees over 0.4 s.
        _goGiftBox.SetActive(true);

        cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.OpenBox);
        TweenParms tweenParmsCover = new TweenParms();

        Vector3[] vec3Path = new Vector3[3];
        vec3Path[0] = _goBoxCover.transform.localPosition;
        vec3Path[1] = _goBoxCover.transform.localPosition + new Vector3(0, 100, 0);
        vec3Path[2] = _goBoxCover.transform.localPosition + new Vector3(200, 0, 0);

        tweenParmsCover.Prop("localPosition", new PlugVector3Path(vec3Path, PathType.Linear));
        tweenParmsCover.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        tweenParmsCover.Ease(EaseType.EaseInOutQuart);
        tweenParmsCover.OnComplete(ChangeDepth);
        HOTween.To(_goBoxCover.transform, 0.4f, tweenParmsCover);
    }

    /// <summary>
    /// 變換箱蓋於箱子的深度
    /// </summary>
    private void ChangeDepth(TweenEvent data)
    {
        // Both sprites get depth 3 regardless of the event parameters; ResetBoxDown later puts the
        // cover back at 4.
        _goBoxCover.GetComponent<UISprite>().depth = 3;
        _goBoxDown.GetComponent<UISprite>().depth = 3;
    }

    /// <summary>
    /// 復位箱蓋
    /// </summary>
    private void ResetBoxCover()
    {
        // (0,-47) is the rest position, which becomes the start of the next opening path.
        _goBoxCover.transform.localPosition = new Vector3(0, -47f, 0);
        _goBoxCover.transform.localRotation = Quaternion.Euler(0, 0, 0);
        _goGiftBox.SetActive(false);
    }

    /// <summary>
    /// 復位箱蓋於箱子的深度
    /// </summary>
    private void ResetBoxDown()
    {
        _goBoxCover.GetComponent<UISprite>().depth = 4;
        _goBoxDown.GetComponent<UISprite>().depth = 3;
    }

    /// <summary>
    /// 變換箱子於箱蓋的深度
    /// </summary>
    private void GiftBoxDownChangeDepth(GameObject obj)
    {
        // After a 0.35 s delay, tweens the sprite's depth to 1 over 0.1 s.
        UISprite uiSprite = obj.GetComponent<UISprite>();

        TweenParms tweenParmsStart = new TweenParms();
        tweenParmsStart.Delay(0.35f);
        tweenParmsStart.Prop("depth", 1);
        HOTween.To(uiSprite, 0.1f, tweenParmsStart);
    }

    /// <summary>
    /// 初始化顯示Bingo數字
    /// </summary>
    private void InitBingoNumber()
    {
        // The integer overload of Random.Range excludes the upper bound, so the number is 1 to 75.
        int number = UnityEngine.Random.Range(1, 76) ;
        UISprite bingoBackground = _goBingoNumber.transform.Find("sprite_Background").GetComponent<UISprite>();
        bingoBackground.spriteName = cs_main.getInstance.getCsBingo.GetBingoNumberBackGround(number);

        // For example, 47 gives sprites number_04 and number_07 with the ones digit shifted 16 to
        // the right, while 7 hides the tens sprite and centres number_07.
        int tens = number / 10;
        int digits = number % 10;

        if (tens < 1)
        {
            _goBingoNumber.transform.Find("sprite_tens").gameObject.SetActive(false);
            _goBingoNumber.transform.Find("sprite_digits").localPosition = Vector3.zero;
            _goBingoNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", digits);
        }
        else
        {
            _goBingoNumber.transform.Find("sprite_tens").gameObject.SetActive(true);
            _goBingoNumber.transform.Find("sprite_digits").localPosition = new Vector3(16, 0, 0);
            _goBingoNumber.transform.Find("sprite_tens").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", tens);
            _goBingoNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", digits);
        }
    }

    /// <summary>
    /// 顯示道具資訊
    /// </summary>
    private void ShowItemInfo(int index)
    {
        // index comes from the info button loop, 0 to 8.
        _label_info.text = cs_xml_data.getInstance.getStr(_bingoItemDefineStringIndex[index]);
    }

    /// <summary>
    /// 檢查選的盤面剩餘的鈔票是否能購買道具包
    /// </summary>
    private bool CanBuyBingoItemPackage(int packageID)
    {
        // Pack 1 is always allowed, with no money check.
        if (packageID == 1) // free package
            return true;

        double money = cs_player_self_data.getInstance.full_show_info.money;
        cs_bingo_group_info_data_xml groupData = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex((int)cs_main.getInstance.getCsBingo.BetSelection);
        // Money must be strictly greater than four bets plus the price. With a bet of 100 and a
        // price of 500 it must exceed 900, so exactly 900 is refused.
        double fourTimesBet = groupData.bet * 4;
        double itemPackPrice = cs_xml_data.getInstance.getBingoItemPackDataByPackID(packageID).getPrice;

        if (money > fourTimesBet + itemPackPrice)
            return true;

        return false;
    }

    /// <summary>
    /// 交換神奇8號與主題道具的位置
    /// </summary>
    private int[] SlotItemNumber(int[] resources)
    {
        // Positions 4 to 8 are remapped (4←8, 5←6, 6←5, 7←4, 8←7), so [a0..a8] becomes
        // [a0,a1,a2,a3,a8,a6,a5,a4,a7]. An input longer than four entries needs all nine.
        int[] buf = new int[resources.Length];

        for (int i = 0; i < resources.Length; i++)
        {
            switch (i)
            {
                case 4:
                    buf[i] = resources[8];
                    break;
                case 5:
                    buf[i] = resources[6];
                    break;
                case 6:
                    buf[i] = resources[5];
                    break;
                case 7:
                    buf[i] = resources[4];
                    break;
                case 8:
                    buf[i] = resources[7];
                    break;
                default:
                    buf[i] = resources[i];
                    break;
            }
        }

        return buf;
    }

    /// <summary>
    /// 設置購買張數 如果沒有購買歸零
    /// </summary>
    /// <param name="index">張數</param>
    private void SetBookMark(int index)
    {
        // A count of 0 hides the bookmark. Otherwise the sprite name is built from the language
        // and the count, for example "bingo_bookmark_word_us_3" for three cards in a language
        // other than Chinese or Simplified, which both use "tw".
        _goBookMark.SetActive(true);

        if (index == 0)
        {
            _goBookMark.SetActive(false);
        }
        else
        {
            string wordType = "tw";

            if (Localization.language == "Chinese" || Localization.language == "Simplified")
                wordType = "tw";
            else
                wordType = "us";


            _spBookMarkLabel.spriteName = string.Format("bingo_bookmark_word_{0}_{1}", wordType, index);
            _spBookMarkLabel.MakePixelPerfect();
        }
    }
}
