/*
 * Builds the scratch-card lobby as pages of cards, one card per opened scratch game, and keeps
 * each card's lock, download and price state current. V_Create binds the page arrows and calls
 * initTable, which orders the scratch IDs and creates one scratch_info card per slot. Cards are
 * stored in _btn_game, keyed by scratch ID, and _all_bet_id holds the sorted IDs. Clicks on a card
 * either join and load a downloaded game or start a web download keyed by 70000 plus the ID.
 * Progress, failure and unlock notifications from LobbyTableObs arrive in V_OnNguiBridge, which
 * subtracts 70000 again to find the card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_scratch_lobby : cs_ngui_select_table_base
{
    public cs_ngui_scratch_lobby()
    {
        _prefabName = "inGameScratch/panel_scratch_lobby";
        _pixelPerfect = false;
        // Cards per page; setScratchCard lays cards out with x = index % 3, so the layout assumes
        // three cards per page.
        _numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES_SCRATCH;

        _xmlCount = cs_xml_data.getInstance.scratchOpenCount();  			//可選關卡數量
        // Rounds the slot count up to whole pages and then adds one more page. With integer
        // counts, 7 cards at 3 per page gives 7 / 3 = 2, then 2 + 1 = 3 pages, so 9 slots, and
        // slots 7 and 8 become placeholders.
        _maxCount = Mathf.FloorToInt(_xmlCount / _numInPage + 1) * _numInPage;
        _maxPage = _maxCount / _numInPage;
        _initPageID = 0;
        _curTable = 4;

        // Registers for LobbyTableObs so download progress, failure, unlock and visibility notices
        // reach V_OnNguiBridge.
        attachObesrvCb(LobbyTableObs.Instance);
    }

    //創建
    protected override void V_Create()
    {
        _btn_right = bindGameObject("button_right");
        _btn_left = bindGameObject("button_left");
        // setScratchCard rejects any page at or beyond _page_data.Count, so page setup has to run
        // before the table is built.
        initPage();
        initTable(cs_xml_data.getInstance.XmlScratchIDList);
    }

    //初始tabel 
    protected override void initTable(List<int> xmlOpenList)
    {
        // Fills _all_bet_id with the active scratch IDs in ascending XML order; every index used
        // below refers to that list.
        SortedBetId(xmlOpenList);

        // Runs over every slot up to the padded page total, not just the real cards, so each page
        // is filled.
        for (int totalTableCount = 0; totalTableCount < _maxCount; ++totalTableCount)
        {
            int pageID = (totalTableCount / _numInPage) + _initPageID;
            // Slots past the real IDs get UNKNOWN_NUMBER_PREFIX + slot index. That ID has no XML
            // data, so the card shows the coming-soon icon and never enables its buttons.
            int scratchID = DefSlotID.UNKNOWN_NUMBER_PREFIX + totalTableCount;
            if (totalTableCount < _all_bet_id.Count)
            {
                scratchID = _all_bet_id[totalTableCount];
            }

            // The column is the slot index modulo 3, which gives x offsets of -370, 0 and 370. Row
            // y is always 0.
            scratch_info info = setScratchCard( pageID  //page
                                              , scratchID //id
                                              , totalTableCount % 3 //pos
                                              , 0
                                              );

            // A null card means its page does not exist; the slot is skipped and gets no entry in
            // _btn_game.
            if (info == null)
            {
                continue;
            }

            // Keyed by scratch ID. The click and notification handlers look cards up through this
            // dictionary and the ID.
            _btn_game.Add(scratchID, info);

            //檢查等級解鎖
            checkUnLock(scratchID);

            //檢查該卡片是否已下載
            if ((scratchID < DefSlotID.UNKNOWN_NUMBER_PREFIX) && checkCacheData(scratchID, true))
            {
                info.setProgress(100, true);
            }
        }

        //初始化ColumnContainer().page座標
        initFreshTable();    

        checkReadyWebDownload();
    }

    /// <summary>
    /// Handles clicks and drags and returns true only when the event caused a page switch or a card
    /// action.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_right))
            {
                return SwitchPages("right", "onClick");
            }
            else if (e.fromGameObj.Equals(_btn_left))
            {
                return SwitchPages("left", "onClick");
            }
            else
            {
                // Matches the clicked object against each real card's main button, in sorted
                // order.
                for (int i = 0; i < _all_bet_id.Count; ++i)
                {
                    if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn))
                    {
                        // Already downloaded: the client tells the server to join this scratch
                        // game with the local tempo, then loads its bundle.
                        if (_btn_game[_all_bet_id[i]].isDownload)
                        {
                            int tempo = cs_player_self_data.getInstance.GET_LOCALE_TEMPO();
                            cs_net_sender.getInstance.sendJoinScratch(_all_bet_id[i], tempo);

                            if (GameConfig.DEBUG)
                            {
                                Debug.LogWarning("load & 進入卡片");
                            }

                            cs_scratch_main.getInstance.loadBundle(_all_bet_id[i]);
                        }
                        else
                        {
                            // setProgress shrinks the download collider to zero while a download
                            // runs, and setDownloadState(false) restores it. A zero size therefore
                            // means a download is in progress, and a second download is not
                            // started.
                            if (_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                            {
                                downloadBundle(i);
                            }
                        }

                        return true;
                    }
                }

                // The separate download button starts a download directly, without the collider
                // check used for the card button.
                for (int i = 0; i < _all_bet_id.Count; ++i)
                {
                    if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload))
                    {
                        downloadBundle(i);

                        return true;
                    }
                }
            }
        }
        else if (e.evnetType == NguiEventType.onDrag)
        {
            // A drag shorter than 5 units is ignored. For a drag of (-20, 0), normalized.x is -1,
            // so vx = -20 - (-1) = -19, which is below -1 and pages right.
            Vector2 drag = (Vector2)e.value;
            if (drag.magnitude >= 5.0f)
            {
                float vx = drag.x - drag.normalized.x;
                if (vx < -1.0f)
                {
                    if (GameConfig.ROLL_MODE == false)
                    {
                        if (GameConfig.SPEED_DRAG_MODE)
                        {
                            // Speed mode skips further for longer drags. For magnitude 20, floor(1
                            // + 15 / 5) = 4, so the target is four pages past the current one.
                            _target_pageID = _cur_pageID + Mathf.FloorToInt(1 + (drag.magnitude - 5.0f) / 5.0f);
                            Debug.Log("_target_pageID : " + _target_pageID);
                        }

                        // Drag paging only happens when ROLL_MODE is off; otherwise the drag falls
                        // through and the method returns false.
                        return SwitchPages("right", "onDrag");
                    }
                }
                else if (vx > 1.0f)
                {
                    if (GameConfig.ROLL_MODE == false)
                    {
                        if (GameConfig.SPEED_DRAG_MODE)
                        {
                            _target_pageID = _cur_pageID - Mathf.FloorToInt(1 + (drag.magnitude - 5.0f) / 5.0f);
                            Debug.Log("_target_pageID : " + _target_pageID);
                        }

                        return SwitchPages("left", "onDrag");
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only LOBBY_TABLE notices are handled. args[0] carries the download key, 70000 + scratch ID,
    /// which each case turns back into the card ID.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                // Progress update: args[1] is the percent and args[2] is the finished flag. IDs
                // that are not in this lobby are ignored.
                case 1000:
                {
                    int scrachID = ((int)args[0]) - 70000;
                    if (GameConfig.DEBUG)
                    {
                        Debug.LogWarning("設定下載進度, id = " + scrachID);
                    }

                    if (_btn_game.ContainsKey(scrachID) == false)
                    {
                        return;
                    }
                    _btn_game[scrachID].setProgress((int)args[1], (bool)args[2]);
                }
                break;
                // Download failed: re-enables the card's buttons and restores its download
                // collider so the player can retry.
                case 1001:
                {
                    int scrachID = ((int)args[0]) - 70000;
                    Debug.LogWarning("下載失敗, id = " + scrachID);

                    if (_btn_game.ContainsKey(scrachID) == false)
                    {
                        return;
                    }
                    _btn_game[scrachID].setDownloadState(false);
                }
                break;
                case 1004: //設定盤面可互動
                {
                    setGameBtnVisible((int)args[0]);
                }
                break;
                // Level unlock: clears the lock, then either marks the card as already downloaded
                // from cache or enables it for download.
                case 1002:
                {
                    int scrachID = ((int)args[0]) - 70000;
                    if (GameConfig.DEBUG)
                    {
                        Debug.LogWarning("設定盤面解鎖, id = " + scrachID);
                    }

                    if (_btn_game.ContainsKey(scrachID) == false)
                    {
                        return;
                    }
                    _btn_game[scrachID].setUnlockLevel(false);

                    //檢查該卡片是否已下載
                    if (checkCacheData(scrachID, true))
                    {
                        _btn_game[scrachID].setProgress(100, true);
                    }
                    else //檢查該卡片是否可下載
                    {
                        _btn_game[scrachID].checkDownloadAndUnlocked();
                    }
                }
                break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Applies server lobby data from parallel arrays indexed by i up to lobbyTotalNum. An ID that
    /// has no card is logged and skipped.
    /// </summary>
    public void setCardInfo(scratchLobbyData lobbyData)
    {
        for (int i = 0; i < lobbyData.lobbyTotalNum; i++)
        {
            int curScratchID = lobbyData.lobbyAllScratchID[i];

            if (_btn_game.ContainsKey(curScratchID))
            {
                scratch_info info = _btn_game[curScratchID] as scratch_info;
                info.setMaxPrize(lobbyData.lobbyAllScratchMaxprize[i]);
                info.setOwn(lobbyData.lobbyAllScratchOwn[i]);
                info.setSalePrice(lobbyData.lobbyAllSalePrice[i]);
            }
            else
            {
                Debug.LogError("[刮刮樂] setCardInfo doesn't contain key ID: " + lobbyData.lobbyAllScratchID[i]);
            }
        }
    }

    /// <summary>
    /// Decides whether the player's main level reaches the card's unlock level. Cards without XML
    /// data, such as placeholders, are left unchanged.
    /// </summary>
    public void checkUnLock(int scratchID)
    {
        if (_btn_game.ContainsKey(scratchID) == false)
        {
            return;
        }

        scratch_info info = _btn_game[scratchID] as scratch_info;
		cs_scratch_data_xml scratchXml = cs_xml_data.getInstance.getScratchData(scratchID);
        
		if (scratchXml != null)
        {
			int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			int unlevel = scratchXml.getLevel;

            cs_slots_event_data_lv_limit evt = cs_main.getInstance.SlotEventData;
            // A level-limit event with game ID 15 replaces the XML unlock level, but only for the
            // theme the event names.
            if ((evt != null) && (evt.cGameID == 15) && (scratchID == evt.dwThemeID))
            {
                unlevel = evt.dwLvLimit;
            }

			// Equal levels count as unlocked. For example, level 20 against a requirement of 20
			// enables the card and checks whether it can be downloaded.
			if (level >= unlevel)
			{
				info.setUnlockLevel(false);
				info.checkDownloadAndUnlocked();
			} 
			else 
			{
				info.setUnlockLevel(true);

                // While the card is locked, draws the required level as a number on the card's
                // unlock sprite.
                createNumber("share_no_num",
                             unlevel,
                             -1.0f,
                             info.sprite_unlock_info,
                             11);
			}
        }
    }

    /// <summary>
    /// Builds _all_bet_id by sorting on each card's XML order value, not on the ID. Only entries
    /// whose action is 1 are kept.
    /// </summary>
    protected override void SortedBetId(System.Collections.Generic.List<int> xmlOpenList, cs_slots_event_data_lv_limit slotEventLvLimit = null)
    {
        List<int> tmpList = new List<int>();

        int i = 0;

        for (i = 0; i < xmlOpenList.Count; ++i)
        {
            int bet_id = xmlOpenList[i];

            cs_scratch_data_xml data = cs_xml_data.getInstance.getScratchData(bet_id);

            if (data.getAction == 1)
            {
                tmpList.Add(data.getOrder);
            }
        }

        // Sorting the order values ascending, then mapping each back to its ID, gives the card
        // display order.
        tmpList.Sort();

        for (i = 0; i < tmpList.Count; i++)
        {
            int curOrder = tmpList[i];
            int curScratchID = cs_xml_data.getInstance.getScratchIDByOrder(curOrder);

            // An order with no matching ID is logged, and a placeholder ID made from the loop
            // index is used in its place.
            if (curScratchID == -1)
            {
                Debug.LogError(string.Format("找不到scratch_id {0}", i));

                curScratchID = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
            }

            _all_bet_id.Add(curScratchID);
        }
    }

    /// <summary>
    /// Instantiates one card prefab under its page, binds its child widgets by path and returns the
    /// initialized card. Returns null when the page does not exist.
    /// </summary>
    private scratch_info setScratchCard(int page, int index, int x, int y, string iconName = "")
    {
        if (page >= _page_data.Count)
        {
            Debug.LogError("不存在page: " + page);
            return null;
        }

        GameObject prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_scratch_", typeof(GameObject)) as GameObject;
        GameObject game = GameObject.Instantiate(prefab) as GameObject;
        game.transform.parent = _page_data[page].transform;
        // Column x 0, 1 and 2 gives local x -370, 0 and 370.
        game.transform.localPosition = new Vector3(-370 + 370 * x, y, 0);
        game.transform.localScale = Vector3.one;
        // The name must be set before the bindings below, because every bind path contains
        // game.name.
        game.name = "game_scratch_" + index;

        if (iconName != string.Empty)
        {
            game.name = "game_scratch_" + iconName;
        }

        GameObject btn = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/button_table");
        GameObject btn_download = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/button_download");
        UILabel lab_progress	= bindLabel("panel_page_" + page.ToString() + "/" + game.name +  "/button_download/Label");
        UILabel lab_prize       = bindLabel("panel_page_" + page.ToString() + "/" + game.name + "/info/label_prize");
        UILabel lab_salePrice   = bindLabel("panel_page_" + page.ToString() + "/" + game.name + "/info/label_sellPrice");
        UILabel lab_own         = bindLabel("panel_page_" + page.ToString() + "/" + game.name + "/info/label_own");
        UILabel lab_max         = bindLabel("panel_page_" + page.ToString() + "/" + game.name + "/info/label_max");
        GameObject obj_stateTitle = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/Sprite_state");
        GameObject bet_area     = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/info/betArea");
        GameObject obj_lock     = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/Sprite_lock");
        GameObject unlock_info  = bindGameObject("panel_page_" + page.ToString() + "/" + game.name + "/unlock_obj");        

        // Cards without XML data keep this sprite name. scratch_info.init checks for this exact
        // name and marks the card as coming soon.
        string cardName = "icon_comming_soon";
        cs_scratch_data_xml scratchXml = cs_xml_data.getInstance.getScratchData(index);
        
		if (scratchXml != null)
        {
            string shortName = scratchXml.getThemeName;
            // The sprite name combines the theme name and the current language file name.
            cardName = string.Format("icon_{0}_{1}", shortName, GMethod.getLanguageFileName());
            
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("card_" + index + ",  name = " + cardName);
            }
        }

        scratch_info info = new scratch_info();
        info.init(index , cardName 
                 ,game
                 ,btn 
                 ,btn_download 
                 ,lab_progress
                 ,obj_lock
                 ,unlock_info
                 ,obj_stateTitle
                 ,bet_area
                 ,lab_prize, lab_salePrice
                 ,lab_own, lab_max);

        if (scratchXml != null)
        {
            info.setStateTitle(scratchXml.getSpState);
        }

        return info;
    }

    /// <summary>
    /// index is a position in _all_bet_id, not a scratch ID. The card's buttons are disabled before
    /// the download is queued.
    /// </summary>
    public override void downloadBundle(int index, bool scratch = false)
    {
        _btn_game[_all_bet_id[index]].setDownloadState(true);

        int bet_id = _all_bet_id[index];
        // The same key comes back as args[0] in the progress and failure notices, where 70000 is
        // subtracted again.
        int dl_key = 70000 + bet_id; //scratch = 70000 + betid
        
        if (GameConfig.DEBUG)
        {
            Debug.Log("刮刮樂 下載Bundle id = " + bet_id + ", index = " + index);
        }
        
        cs_main.getInstance.getCsAM.addDownloadFromWeb(dl_key);
    }

    public void showLobby(bool isShow)
    {
        _panelGameObj.SetActive(isShow);
    }

	/// <summary>
	/// One lobby card: its widgets plus the lock, download and coming-soon flags used by the lobby
	/// handlers.
	/// </summary>
	private class scratch_info : cs_table_info
    {
		private GameObject _background;
        private GameObject _stateTitle;
        private UILabel _lab_prize;
        private UILabel _lab_price;
        private UILabel _lab_own;
        private UILabel _lab_max;
        private GameObject _bet_area;
        private int _cardId;
        private Vector3 _downloadColliderSize;

		public scratch_info()
        {
        }

        public void init(int cardId, string name, GameObject game, GameObject btn, GameObject btn_download, UILabel progress, GameObject obj_lock, GameObject unlock_info, GameObject obj_state, GameObject bet_area, UILabel prize, UILabel price, UILabel own, UILabel max)
        {
            _cardId = cardId;

            _game_name = name;
            _root = game;
            _button = btn;
            _button_download = btn_download;
            _progress = progress;
            _progress.text = " ";

            _fill = btn_download.transform.Find("Background").GetComponent<UISprite>();
            // The original collider size is stored so setDownloadState(false) can restore it after
            // setProgress has zeroed it.
            _downloadColliderSize = btn_download.GetComponent<BoxCollider>().size;

            _obj_lock = obj_lock;
            _unlock_info = unlock_info;
            _stateTitle = obj_state;
            _bet_area = bet_area;

            _is_lock = false;
            _is_download = false;
            _is_comingsoon = false;

            _stateTitle.SetActive(false);
            _obj_lock.SetActive(false);
            unlock_info.SetActive(false);
            _bet_area.SetActive(false);
            
            _background = _root.transform.Find("button_table/background").gameObject;
            // The card background is drawn from the atlas in the "_scratch_lobby_2dui" UI bundle,
            // with the sprite named after the card.
            _background.GetComponent<UISprite>().atlas = cs_main.getInstance.getCsAM.getUIAssetbundle("_scratch_lobby_2dui").GetComponent<UIAtlas>();
            _background.transform.GetComponent<UISprite>().spriteName = _game_name;

            // Both buttons start disabled. Only checkDownloadAndUnlocked enables them, and it does
            // nothing for coming-soon cards.
            _button_download.GetComponent<UIButton>().isEnabled = false;
            _button_download.transform.Find("Background_arrow").gameObject.SetActive(false);

            _button.GetComponent<UIButton>().isEnabled = false;

            if (_game_name == "icon_comming_soon")
            {
                _is_comingsoon = true;
            }

            _can_download = false;          

            _lab_prize = prize;
            _lab_price = price;
            _lab_own = own;
            _lab_max = max;
            _lab_max.gameObject.SetActive(false);
        }

        /// <summary>
        /// States 1, 2 and 3 each select a title sprite. Any other state leaves the title hidden,
        /// as init set it.
        /// </summary>
        public void setStateTitle(int state)
        {
            string spriteName = string.Empty;
            switch (state)
            {
                case 1:
                    {
                        spriteName = "Scratch_select_new";
                    }
                    break;
                case 2:
                    {
                        spriteName = "Scratch_select_event";
                    }
                    break;
                case 3:
                    {
                        spriteName = "Scratch_select_tournament";
                    }
                    break;
                default:
                    break;
            }

            if (spriteName != string.Empty)
            {
                // When the language is Thailand, "_th" is appended to the sprite name.
                if (Localization.language == "Thailand")
                {
                    spriteName += "_th";
                }

                _stateTitle.SetActive(true);
                _stateTitle.GetComponent<UISprite>().spriteName = spriteName;
            }
        }

		/// <summary>
		/// Enables a real card and sets _can_download from whether the XML lists a version for the
		/// card's plate asset. A version of -1 means none is listed.
		/// </summary>
		public override void checkDownloadAndUnlocked()
        {
            if (!_is_comingsoon)
            {
				_button_download.SetActive(true);
                _button.GetComponent<UIButton>().isEnabled = true;

                _button_download.GetComponent<UIButton>().isEnabled = true;
                _button_download.transform.Find("Background_arrow").gameObject.SetActive(true);

				//是否可下載
                int ver = -1;
                // The asset name is "plate" + the other-game name stored under key 70000 + the
                // card ID + ".asset".
                string name = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], _cardId);
                ver = cs_xml_data.getInstance.getVer("plate" + name + ".asset");
                if(GameConfig.DEBUG)
                    Debug.Log(name + " ver : " + ver);
                _can_download = (ver != -1) ? true : false;
			}
		}

        /// <summary>
        /// true disables both buttons and shows 0% at the start of a download. false re-enables
        /// them, clears the text and restores the collider.
        /// </summary>
        public override void setDownloadState(bool start)
        {
            if (start)
            {
				_button_download.GetComponent<UIButton>().isEnabled = false;

                _button.GetComponent<UIButton>().isEnabled = false;
                _button_download.transform.Find("Background_arrow").gameObject.SetActive(false);

                _progress.text = "0%";
				_fill.fillAmount = 1.0f;
            }
            else
            {
                _button_download.GetComponent<UIButton>().isEnabled = true;

                _button.GetComponent<UIButton>().isEnabled = true;
                _button_download.transform.Find("Background_arrow").gameObject.SetActive(true);

                _progress.text = string.Empty;
                _fill.fillAmount = 1.0f;
                _button_download.GetComponent<BoxCollider>().size = _downloadColliderSize;
            }
        }

        public override void setProgress(int progress, bool finish)
        {
			BoxCollider boxCollider = _button_download.GetComponent<BoxCollider>();
			// A zero-size collider marks the download as running; the lobby's card-click handler
			// checks this before starting a new download.
			boxCollider.size = new Vector3(0, 0, 0);
            _button_download.transform.Find("Background_arrow").gameObject.SetActive(false);

            _progress.text = string.Format("{0}%", progress);
            // The fill shrinks as the download progresses. For example, 40% gives a fill of 1 -
            // 0.4 = 0.6, and 100% gives 0.
            _fill.fillAmount = 1.0f - (progress / 100.0f);

            // When finished, the download button is hidden, the card is marked as downloaded, and
            // the main button is enabled so a click joins the game.
            if (finish)
            {
				_button_download.SetActive(false);
                _is_download = true;

				_button.GetComponent<UIButton>().isEnabled = true;
            }
        }

        public void setOwn(int num)
        {
            _lab_own.text = string.Empty + num;
        }

        public void setMaxPrize(double prize)
        {
            _lab_prize.text = "$ " + GMethod.conversionCash(prize, 1);
        }

        public void setSalePrice(double price)
        {
            // 當售價為-1時表示最高獎低於Ｍax Bet需顯示當前下注額
            if (price == -1)
            {
                // When the price is -1, the bet area and max label are shown and the price label
                // is left unchanged.
                _bet_area.SetActive(true);
                _lab_max.gameObject.SetActive(true);
            }
            else
            {
                _lab_price.text = "$ " + GMethod.conversionCash(price, 0);
            }
        }
    }
}
