/*
 * Shows a VIP panel with three parts: a top bar comparing the player's current and next level with
 * the payment still needed, a main table of 14 perk rows for both levels, and info pages listing
 * every level's perks four cards per page. V_Create builds them once. PAYMENT_SUCCESS and
 * REFRESH_MONEY notifications re-read the player data, rebuild the bar and table when the player
 * reaches or leaves the top level, and re-place the pages. Back and next move _cur_pageID, and
 * RefreshTable shows the chosen page at the origin while parking the rest at x = 2500.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// NGUI: Vip資訊.
/// </summary>
public class cs_ngui_vip_info : cs_ngui_base {
	private GameObject _btn_close;
	private GameObject _btn_back;
	private GameObject _btn_next;
	private GameObject _btn_by_coins;
    private GameObject _content_page;
	/// <summary>
	/// Whether the last CheckVipLevel saw the player at _MaxVipLv; the next check compares against
	/// it to detect a crossing.
	/// </summary>
	private bool _is_vip_level_max = false;
	/// <summary>
	/// True only right after the player crossed into or out of the top level. It tells
	/// RefreshTopBar and RefreshPageMain to destroy and rebuild, since the max and not-max prefabs
	/// have different parts.
	/// </summary>
	private bool _is_change_ui = false;
	private UIScrollBar _scroll_menu_bar = null;
	/// <summary>
	/// Page shown by RefreshTable: 0 is the main table, and 1 to _page_info_data.Count pick an info
	/// page.
	/// </summary>
	private int _cur_pageID = 0;

	/// <summary>
	/// Stays -1 until SetMaxVipLv runs, which must happen before UpdateVipInfo because that method
	/// clamps the player level to this value.
	/// </summary>
	private int _MaxVipLv = -1;
	private int _palyer_vip_level = 0;
	private double _palyer_total_pay = 0;
    
	/// <summary>
	/// Offsets added to a level to build vip_icon_ sprite names. The top bar and info cards use 15,
	/// plus 5 above level 10; the main table uses 5, plus 10 above level 10.
	/// </summary>
	private int _top_bar_vip_icon_start = 15;
	private int _top_bar_vip_icon_betweenNext = 5;
	private int _page_main_vip_icon_bg_start = 5;
	private int _page_main_vip_icon_bg_betweenNext = 10;
	
	private GameObject _top_bar;
	private UISprite _now_vip;
	private UISprite _next_vip;
	private GameObject _now_vip_lable;
	private GameObject _next_vip_lable;
	private UISprite _top_arrow;
	private UILabel _label_up_lv_info;
	
	private GameObject _page_main;
	/// <summary>
	/// One entry per perk row, where row num holds perk type num + 1, so 14 rows cover types 1 to
	/// 14. The next-level arrays are left unfilled while the player is at the top level.
	/// </summary>
	private UISprite[] _now_vip_bgs = new UISprite[14];
	private UILabel[] _now_vip_lables = new UILabel[14];
	private UISprite[] _next_vip_bgs = new UISprite[14];
	private UILabel[] _next_vip_lables = new UILabel[14];

	private GameObject _page_info;
	/// <summary>
	/// Most cards placed on one info page.
	/// </summary>
	private int page_info_project_max_num = 4;
	/// <summary>
	/// _page_info_data holds the generated info pages in level order. _page_data holds the main
	/// table at index 0 and the _page_info container last, and RefreshTable relies on that order.
	/// </summary>
	private List<GameObject> _page_info_data = new List<GameObject>();
	private List<GameObject> _page_data = new List<GameObject>();

	/// <summary>
	/// The four masks under _page_info, looked up on first use by RefreshVipMaskOpen.
	/// </summary>
	GameObject[] _vip_black_masks;


    /// <summary>
    /// Registers as an observer of CommonObs so that V_OnNguiBridge receives its notifications.
    /// </summary>
    public cs_ngui_vip_info() : base(false, false) {
		_prefabName = "VIP/panel_vip";
		_pixelPerfect = false;
		
		// 註冊觀察者物件
		attachObesrvCb(CommonObs.Instance);
	}
    
	/// <summary>
	/// Order matters here. SetMaxVipLv runs before UpdateVipInfo so the clamp uses the real
	/// maximum. content_page and page_info are bound before the builders that parent under them.
	/// RefreshPageMain adds the main table to the still empty _page_data, so adding _page_info
	/// afterwards leaves it last.
	/// </summary>
	protected override void V_Create() {
		// 處理vip等級相關
		SetMaxVipLv();
		// 更新玩家vip及儲值資訊
		UpdateVipInfo();

		// btn
		_btn_back = bindGameObject("button_back");
		_btn_close = bindGameObject("button_close");
		_btn_next = bindGameObject("button_next");
		_btn_by_coins = bindGameObject("button_by_coins");
		_content_page = bindGameObject("content_page");
		_page_info = bindGameObject("content_page/page_info");

		/// 建立TopBar並刷新
		RefreshTopBar();

		/// 建立表格主頁面並刷新
		RefreshPageMain();

		/// 建立VIP特色介紹頁面
		CreatePageInfoContent();

		// 初始化移動外部的物件到右邊隱藏處
		_page_info.transform.localPosition = new Vector3(2500, 0, 0);
		_page_data.Add(_page_info);
		
		// reset Order and hide ui
		setOrder(DefNguiOrder.PLAYER_INFO);
		visible = false;
	}
	
	/// <summary>
	/// Every click is reported as handled, including clicks on objects that match no button; other
	/// event types return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			if(e.fromGameObj.Equals(_btn_back)) {
				// 左邊按鈕
				_cur_pageID--;
				// Back wraps from the main table (0) to the last info page. With three info pages,
				// _page_info_data.Count is 3, the last valid id.
				if (_cur_pageID < 0) {
					_cur_pageID = _page_info_data.Count;
                }
				RefreshTable();

			} else if(e.fromGameObj.Equals(_btn_next)) {
				// 右邊按鈕
				_cur_pageID++;
				// The limit is one past the last info page, because _page_info sits in _page_data
				// without being a page of its own. With 2 entries and 3 info pages the limit is 4,
				// so ids run 0 to 3 and the next press wraps to 0.
				if (_cur_pageID >= _page_data.Count + _page_info_data.Count - 1) {
					_cur_pageID = 0;
				}
				RefreshTable();

            } else if(e.fromGameObj.Equals(_btn_close)) {
                // 按下關閉鈕
                visible = false;

            } else if(e.fromGameObj.Equals(_btn_by_coins)) {
	            // 跳轉現金頁面
	            cs_main.getInstance.getCsIAP.requestPayment();
                
            }
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only COMMON notifications are handled. UpdateVipInfo must run first because it sets the
	/// level and _is_change_ui that both refreshes read. RefreshTable follows because a rebuilt
	/// main table comes back at its prefab position.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind,  ArrayList args) {
		if (suject.getSubjectKind() == SubjectKind.COMMON) {
			switch (notify_kind) {
				case CommonObs.NotifyKind.PAYMENT_SUCCESS :
				case CommonObs.NotifyKind.REFRESH_MONEY :
                    // 更新玩家vip及儲值資訊
				    UpdateVipInfo();
                    // 刷新TopBar
					RefreshTopBar();
                    // 刷新表格主頁面
					RefreshPageMain();
					// 刷新頁面(包含移動座標)
					RefreshTable();

					// 如果是付款成功則
					if(!visible && notify_kind == CommonObs.NotifyKind.PAYMENT_SUCCESS) {
						visible = true;
					}

                    break;
			}
		}
	}
	
	/// <summary>
	/// Showing or hiding only toggles the root object, so the built pages and the current page id
	/// are kept.
	/// </summary>
	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy() {
		
	}

	#region UpdateVipInfo 更新玩家vip及儲值資訊
	/// <summary>
	/// Clamps the stored level to _MaxVipLv so later lookups of the level and level + 1 stay within
	/// the configured range. CheckVipLevel then compares against the clamped value.
	/// </summary>
	void UpdateVipInfo() {
		_palyer_vip_level = cs_player_self_data.getInstance.vip_level;
		if (_palyer_vip_level > _MaxVipLv) {
			_palyer_vip_level = _MaxVipLv;
        }
		_palyer_total_pay = cs_player_self_data.getInstance.total_pay;
		CheckVipLevel();
	}

    #endregion
    #region RefreshTopBar 建立TopBar並刷新

    /// <summary>
    /// The bar is destroyed only when _is_change_ui is set. Crossing the top level therefore swaps
    /// between the not_to_max prefab, which has next-level parts, and the max prefab, which has
    /// none. Otherwise the existing bar is reused and only its sprites and text change.
    /// </summary>
    void RefreshTopBar() {
		// VIP還沒升到滿的時候
		if (_top_bar != null && _is_change_ui == true) {
			GameObject.Destroy(_top_bar);
			_top_bar = null;
		}

		// 建立一次
		if (_top_bar == null) {
			GameObject _obj = null;
			if (_palyer_vip_level < _MaxVipLv) {
				_obj = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_not_to_max", typeof(GameObject)) as GameObject;
            } else {
				_obj = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_max", typeof(GameObject)) as GameObject;
            }
			
			_top_bar = GameObject.Instantiate(_obj) as GameObject;
			_top_bar.transform.parent = _panelGameObj.transform;
			_top_bar.transform.localPosition = _obj.transform.localPosition;
			_top_bar.transform.localScale = _obj.transform.localScale;

			_now_vip = _top_bar.transform.Find("now_lv").GetComponent<UISprite>();
			_now_vip_lable = _top_bar.transform.Find("now_lv_lable").gameObject;

			// VIP還沒升到滿的時候
			if (_palyer_vip_level < _MaxVipLv) {
				_next_vip = _top_bar.transform.Find("next_lv").GetComponent<UISprite>();
				_next_vip_lable = _top_bar.transform.Find("next_lv_lable").gameObject;
				_top_arrow = _top_bar.transform.Find("top_arrow").GetComponent<UISprite>();
				_label_up_lv_info = _top_bar.transform.Find("label_up_lv_info").GetComponent<UILabel>();
			}
		}

		// VIP等級用圖片區分,其中1-10 和11-24的VIP圖標不同
		int centerNumber_now = _palyer_vip_level <= 10 ? _top_bar_vip_icon_start : _top_bar_vip_icon_start + _top_bar_vip_icon_betweenNext;
        _now_vip.spriteName = "vip_icon_" + (_palyer_vip_level + centerNumber_now).ToString();

		// vip lv 的文字,其中1-10 和11-24的VIP圖標不同
		int textCenterNumber_now = (_palyer_vip_level <= 10 ? 10 : 12);
		_now_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + textCenterNumber_now);

		// VIP還沒升到滿的時候
		if (_palyer_vip_level < _MaxVipLv) {
			// 如果下個VIP等級是11,則讓他換成11開始
			int centerNumber_next = (_palyer_vip_level + 1 <= 10 ? _top_bar_vip_icon_start : _top_bar_vip_icon_start + _top_bar_vip_icon_betweenNext);
			_next_vip.spriteName = "vip_icon_" + (_palyer_vip_level + 1 + centerNumber_next).ToString();

			// 下一個vip lv 的文字,其中1-10 和11-24的VIP圖標不同
			int textCenterNumber_next = (_palyer_vip_level + 1 <= 10 ? 10 : 12);
			_next_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + 1 + textCenterNumber_next);

			// 設定仍須儲值量,取得與下一級的storeThreshold差值
			int palyerStoreThreshold = cs_xml_data.getInstance.getVipData(_palyer_vip_level).Threshold;
			int nextLvStoreThreshold = cs_xml_data.getInstance.getVipData(_palyer_vip_level + 1).Threshold;
			
			// Fill is the share of the gap between the two thresholds already paid. With a current
			// threshold of 100, a next threshold of 300 and total pay 250, it is 1 - 50 / 200 =
			// 0.75, and the label shows the 50 still needed through localized string 9021.
			_top_arrow.fillAmount = 1 - ((float)(nextLvStoreThreshold - _palyer_total_pay) / (nextLvStoreThreshold - palyerStoreThreshold));
			_label_up_lv_info.text = string.Format(GMethod.getLocalizeString("9021"), nextLvStoreThreshold - _palyer_total_pay);
        }
	}

	#endregion
	#region RefreshPageMain 建立表格主頁面並刷新

	/// <summary>
	/// Rebuilds on the same rule as RefreshTopBar. On a rebuild, the old table is removed from
	/// index 0 of _page_data before it is destroyed, so the list never holds a destroyed page.
	/// </summary>
	void RefreshPageMain() {
		//  VIP還沒升到滿的時候
		if (_page_main != null && _is_change_ui == true) {
            _page_data.RemoveAt(0);
			GameObject.Destroy(_page_main);
			_page_main = null;
        }

        int num;
		
		// 建立一次
        if (_page_main == null) {
			GameObject _obj = null;
			// VIP還沒升到滿的時候
			if (_palyer_vip_level < _MaxVipLv) {
				_obj = ResourcesBundleLoader.Load("_prefab/ngui/vip/page_main_not_to_max", typeof(GameObject)) as GameObject;
            } else {
				_obj = ResourcesBundleLoader.Load("_prefab/ngui/vip/page_main_max", typeof(GameObject)) as GameObject;
            }

			// 更改物件位置並設定零件屬性
            _page_main = GameObject.Instantiate(_obj) as GameObject;
			_page_main.transform.parent = _content_page.transform;
			_page_main.transform.localPosition = _obj.transform.localPosition;
			_page_main.transform.localScale = _obj.transform.localScale;

			// 更改所有UIPanel的深度相對設定,因為page_info的是在根目錄,所以不用增加營博
			UIPanel[] _UIPanels = _page_main.GetComponentsInChildren<UIPanel>(true);  
			UIPanel rootUIPanel = _panelGameObj.GetComponent<UIPanel>();
			foreach(UIPanel tempUIPanel in _UIPanels) {
				if (tempUIPanel.depth <= rootUIPanel.depth) {
					tempUIPanel.depth += rootUIPanel.depth;
				}
			}

			// 置入表格主頁面資料
			if (_page_data.Count != 0) {
                _page_data.Insert(0, _page_main);
			} else {
				_page_data.Add(_page_main);
			}

			// 抓出已儲值 和 仍須儲值 的所有圖件
			for (num = 0; num < 14; num++) {
				_now_vip_bgs[num] = _page_main.transform.Find("scroll_menu/content/now_vip_bg/sprite" + num.ToString()).GetComponent<UISprite>();
                _now_vip_lables[num] = _page_main.transform.Find("scroll_menu/content/now_vip_labe/label" + num.ToString()).GetComponent<UILabel>();
				// VIP有升到滿的時候就沒下一級的物件
				if (_palyer_vip_level < _MaxVipLv) {
					_next_vip_bgs[num] = _page_main.transform.Find("scroll_menu/content/next_vip_bg/sprite" + num.ToString()).GetComponent<UISprite>();
                    _next_vip_lables[num] = _page_main.transform.Find("scroll_menu/content/next_vip_labe/label" + num.ToString()).GetComponent<UILabel>();
                }
			}
		}

        // 每次刷新時則連同更新 已儲值 和 仍須儲值 的資訊
		for (num = 0; num < 14; num++) {
			// 攥升類型4為免費普通轉的關卡特別判定
			if (num + 1 != 4) {
                // VIP等級用圖片區分,其中1-10 和11-24的VIP圖標不同
                int now_bgNumber = _palyer_vip_level <= 10 ? _page_main_vip_icon_bg_start : _page_main_vip_icon_bg_start + _page_main_vip_icon_bg_betweenNext;
                _now_vip_bgs[num].spriteName = "vip_icon_" + (_palyer_vip_level + now_bgNumber).ToString();
				_now_vip_lables[num].text = cs_xml_data.getInstance.getVipData(_palyer_vip_level).getDisplayStringFromType((uint)(num + 1));
			} else {
				// 抓出關卡ID 免費轉類型4
				int[] levelType1ids = cs_xml_data.getInstance.getVipData(_palyer_vip_level).getIntAryFromType (4);
				// 如果這個等級包含type 1類型,如V0沒有關卡圖像則不用跑迴圈
				if (levelType1ids[0] > 0) {
					_now_vip_bgs[num].gameObject.SetActive(true);

					// 如果陣列是2個的這跑2次
					for (int i = 0; i < levelType1ids.Length; i++) {
                        // 陣列超過2個關卡也不處理
						if (i > 1) {
							break;
                        }
						else {
							// 不是20個關卡類型,依照陣列關卡數量來決定圖標放置
							cs_slots_data_xml level_data = cs_xml_data.getInstance.getSlotData(levelType1ids[i]);
							if (level_data != null) {
								// 如果只有一個關卡則剩下一堆不用設定
								if (levelType1ids.Length == 1) {
									_now_vip_bgs[num].transform.Find("sprite" + i).localPosition = Vector3.zero;
									_now_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>().SetDimensions(200, 180);
									_now_vip_bgs[num].transform.Find("sprite" + (i + 1)).gameObject.SetActive(false);
								}
								// 用固定間距指派圖標位置,如果只有2個圖則會用原點後左移一半
								else if (levelType1ids.Length > 1) {
                                    // 這裡原本是 4 => *80固定間距 , 這版變成 2 => 70 *1 + (i = 0 到 1)*70 固定間距(也就是寬度)
                                    _now_vip_bgs[num].transform.Find("sprite" + i).gameObject.SetActive(true);
                                    _now_vip_bgs[num].transform.Find("sprite" + i).localPosition = new Vector3(-80 + (i * 160), 0, 0);
									_now_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>().SetDimensions(160, 140);
                                }
								// 實際圖標 與 圖標的文字
								UISprite now_image = _now_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>();
								GMethod.CheckAndSetIconAtlas(now_image, levelType1ids[i]);
								now_image.spriteName = "icon_" + level_data.getThemeName;
								// The text is cleared once any icon is set, so the row shows icons
								// only.
								_now_vip_lables[num].text = string.Empty;
							}
						}
					}
				} else {
					_now_vip_bgs[num].gameObject.SetActive(false);
					_now_vip_lables[num].gameObject.SetActive(false);
				}
			}
		}

        // VIP還沒升到滿的時候
		if (_palyer_vip_level < _MaxVipLv) {
			// 每次刷新時則連同更新下一階段的資訊
			for (num = 0; num < 14; num++) {
                // 攥升類型4為免費普通轉的關卡特別判定
                if (num + 1 != 4) {
                    // VIP等級用圖片區分,其中1-10 和11-24的VIP圖標不同
                    int next_bgNumber = (_palyer_vip_level + 1 <= 10) ? _page_main_vip_icon_bg_start : _page_main_vip_icon_bg_start + _page_main_vip_icon_bg_betweenNext;
                    _next_vip_bgs[num].spriteName = "vip_icon_" + (_palyer_vip_level + 1 + next_bgNumber).ToString();
				    _next_vip_lables[num].text = cs_xml_data.getInstance.getVipData(_palyer_vip_level + 1).getDisplayStringFromType((uint)(num + 1));
                } else {
					// 抓出關卡ID 免費轉類型4
					int[] levelType1ids = cs_xml_data.getInstance.getVipData(_palyer_vip_level + 1).getIntAryFromType(4);
					// 如果這個等級包含type 1類型,如V0沒有關卡類型則不跑
					if (levelType1ids[0] > 0) {
						_next_vip_bgs[num].gameObject.SetActive(true);
						
						// 如果陣列是3個的這跑3次
						for (int i = 0; i < levelType1ids.Length; i++) {
							// 陣列超過3個關卡也不處理
							if (i > 2) {
								break;
							}
							else {
								// 不是20個關卡類型,依照陣列關卡數量來決定圖標放置
								cs_slots_data_xml level_data = cs_xml_data.getInstance.getSlotData(levelType1ids[i]);
								if (level_data != null) {
									// 如果只有一個關卡則剩下一堆不用設定
									if (levelType1ids.Length == 1) {
										_next_vip_bgs[num].transform.Find("sprite" + i).localPosition = Vector3.zero;
										_next_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>().SetDimensions(200, 180);
										_next_vip_bgs[num].transform.Find("sprite" + (i + 1)).gameObject.SetActive(false);
									}
									// 用固定間距指派圖標位置,如果只有2個圖則會用原點後左移一半
									else if (levelType1ids.Length > 1) {
										// 這裡原本是 4 => *80固定間距 , 這版變成 2 => 70 *1 + (i = 0 到 1)*70 固定間距(也就是寬度)
										_next_vip_bgs[num].transform.Find("sprite" + i).gameObject.SetActive(true);
										_next_vip_bgs[num].transform.Find("sprite" + i).localPosition = new Vector3(-80 + (i * 160), 0, 0);
										_next_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>().SetDimensions(160, 140);
										
									}
									// 實際圖標 與 圖標的文字
									UISprite next_image = _next_vip_bgs[num].transform.Find("sprite" + i).GetComponent<UISprite>();
									GMethod.CheckAndSetIconAtlas(next_image, levelType1ids[i]);
									next_image.spriteName = "icon_" + level_data.getThemeName;
									_next_vip_lables[num].text = string.Empty;
								}
							}
						}
					} else {
						_next_vip_bgs[num].gameObject.SetActive(false);
						_next_vip_lables[num].gameObject.SetActive(false);
					}
                }
            }
		}
	}

	#endregion
	#region CreatePageInfoContent 建立VIP特色介紹頁面
	
	/// <summary>
	/// Makes ceil(_MaxVipLv / 4) pages and fills them with cards for levels 1 to _MaxVipLv in
	/// order; level 0 gets no card. With _MaxVipLv 10 there are three pages of 4, 4 and 2 cards,
	/// holding levels 1-4, 5-8 and 9-10. The pages are built only in V_Create, so later level
	/// changes never touch them.
	/// </summary>
	void CreatePageInfoContent() {
		// 計算要建幾個頁面
		double palyer_vip_count = Mathf.Ceil((float)(_MaxVipLv) / page_info_project_max_num);
		int nowVipNum = _MaxVipLv;
		int nowCouttNum = 0;
		int vip_lv = 1;
		//先讀取VIP_project_info_obj畫面
		GameObject VIP_project_info_obj = ResourcesBundleLoader.Load("_prefab/ngui/vip/vip_project_info", typeof(GameObject)) as GameObject;
		// 開始建立各個欄位
		for (int i = 0; i < palyer_vip_count; i++) {
			// 包一個情況圖物件
			GameObject _page_obj = new GameObject("page" + i.ToString());
			_page_obj.transform.parent = _page_info.transform.Find("scroll_menu/content").transform;
			_page_obj.transform.localPosition = new Vector3(2500, 0, 0);
			_page_obj.transform.localScale = Vector3.one;
			
			// 計算此頁圖數量
			nowCouttNum = nowVipNum >= page_info_project_max_num ? page_info_project_max_num : nowVipNum;
			nowVipNum -= page_info_project_max_num;

			for (int j = 0; j < nowCouttNum; j++) {
				GameObject _obj = GameObject.Instantiate(VIP_project_info_obj) as GameObject;
				_obj.transform.parent = _page_obj.transform;
				// Each card steps 220 units right of the prefab's own position.
				_obj.transform.localPosition = new Vector3(VIP_project_info_obj.transform.localPosition.x + (j * 220), VIP_project_info_obj.transform.localPosition.y, VIP_project_info_obj.transform.localPosition.z);
				_obj.transform.localScale = VIP_project_info_obj.transform.localScale;

                // VIP等級用圖片區分,其中1-10 和11-24的VIP圖標不同
                int center = vip_lv <= 10 ? _top_bar_vip_icon_start : _top_bar_vip_icon_start + _top_bar_vip_icon_betweenNext;
                _obj.transform.Find("vip_image").GetComponent<UISprite>().spriteName = "vip_icon_" + (vip_lv + center).ToString();

                // Labels 0 to 13 get perk types 1 to 14 of this card's level, matching the main
                // table rows.
                for (int k = 0; k < 14; k++) {
					_obj.transform.Find("label" + k.ToString()).GetComponent<UILabel>().text = cs_xml_data.getInstance.getVipData(vip_lv).getDisplayStringFromType((uint)(k + 1));
				}

				vip_lv++;
			}

			_page_obj.transform.localPosition = new Vector3(2500, 0, 0);
			_page_info_data.Add(_page_obj);
		}
		
    }
	
	#endregion
	#region RefreshTable 根據切換按鈕來分別控制外部與UIDragScrollView
	
	// 根據切換按鈕來分別控制外部與UIDragScrollView
	void RefreshTable() {
		// 每次都把所有長條頁面丟到畫面右邊
		for (int i = 0; i < _page_data.Count; i++) {
			_page_data[i].transform.localPosition = new Vector3(2500, 0, 0);
        }
		for (int i = 0; i < _page_info_data.Count; i++) {
			_page_info_data[i].transform.localPosition = new Vector3(2500, 0, 0);
        }

		// 只有中間的長條兜起來會在中間
		if (_cur_pageID < _page_data.Count - 1) {
			_page_data[_cur_pageID].transform.localPosition = Vector3.zero;
		}
		// 如果是介紹頁面
		else if (_cur_pageID >= _page_data.Count - 1) {
			_page_data[_page_data.Count - 1].transform.localPosition = Vector3.zero;
			_page_info_data[_cur_pageID - (_page_data.Count - 1)].transform.localPosition = Vector3.zero;
			RefreshVipMaskOpen();
		}
	}
	
	#endregion
	#region RefreshVipMaskOpen 各VIP i頁面的開啟效果
	/// <summary>
	/// Hides a single mask, the one over the player's own level card, and only on the info page
	/// that holds that level. Every other card stays masked.
	/// </summary>
	void RefreshVipMaskOpen() {
		if ( _vip_black_masks == null) {
			_vip_black_masks = new GameObject[4];
			for (int i = 0; i < _vip_black_masks.Length; i++) {
				_vip_black_masks[i] = _page_info.transform.Find("vip_black_mask_" + i).gameObject;
			}
		}
		
		// vip 1~4的放在第一頁,所以不在下面這幾頁
		if (_cur_pageID < 1) {
			return;
		}else {
			// 結算出此等級已經開啟到第幾個tabel
			int pages = Mathf.CeilToInt(_palyer_vip_level / (float)4) - 1;
			int openNum = _palyer_vip_level % 4;
			if (openNum == 0) {
				openNum = 4;
			}
			
			// disable
			for (int i = 0; i < _vip_black_masks.Length; i++) {
				_vip_black_masks[i].SetActive(true);
			}
	
			if (_cur_pageID - (_page_data.Count - 1) == pages) {
				_vip_black_masks[openNum - 1].SetActive(false);
			}
		}
	}
	#endregion
	#region CheckVipLevel 依照ＶＩＰ等級處理是否換瓦片大小
	/// <summary>
	/// _is_change_ui is set only on a crossing: reaching _MaxVipLv from below, or dropping under it
	/// after being there. Any other call clears it, so the flag lasts for a single refresh round.
	/// </summary>
	void CheckVipLevel() {
		// 是否為最高等級?
		if (_palyer_vip_level == _MaxVipLv && _is_vip_level_max == false) {
			_is_vip_level_max = true;
			_is_change_ui = true;
        }
		// 是否為最高等級?
		else if (_is_vip_level_max == true && _palyer_vip_level < _MaxVipLv) {
            _is_vip_level_max = false;
			_is_change_ui = true;
		} else {
			_is_change_ui = false;
		}
	}
	#endregion

	#region SetMaxVipLv 處理vip等級相關
	/// <summary>
	/// Takes the maximum from cs_main but never less than 10, so levels 1 to 10 always get info
	/// cards.
	/// </summary>
	void SetMaxVipLv() {
		_MaxVipLv = cs_main.getInstance.getVipMaxLv;
		if (_MaxVipLv <= 10) {
			_MaxVipLv = 10;
		}
	}
	#endregion
}
