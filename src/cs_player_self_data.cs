/*
 * Extends the player data with the local player's own session state, reached through the static
 * getInstance. Each constructor call overwrites the static instance, so getInstance returns the
 * most recently built object. If none exists, it logs an error and returns null. The fields hold
 * seat, login, locale, lobby page and last-game information, with sentinel defaults such as -1,
 * -9999 and "Guest". isOpenFirstpay consumes a one-shot flag, GET_LOCALE_TEMPO derives a tempo id
 * from the locale, and clear resets the last-game ids.
 */
using UnityEngine;
using Game.Play.Rank;
using Game.Play.AutoBet;
using Game.Play.Gamble;

/// <summary>
/// 紀錄本人相關資訊
/// </summary>
public class cs_player_self_data : cs_player_data {

    public PlayerRank PlayerRank { get; private set;    }
    public PlayerAutoBet PlayerAutoBet { get; private set;    }

    public cs_game_table_info table_Info = new cs_game_table_info();
    /// <summary>
    /// Stored as a plain int holding PlayerState values, so comparing it with the enum needs a
    /// cast.
    /// </summary>
    public int playerState;

    /// <summary>
    /// Values of playerState.
    /// </summary>
    public enum PlayerState {
        POS_LOBBY = 0,
        POS_GAME = 1,
    }

    /// <summary>
    /// Shared by every caller of getInstance; the constructor writes it and nothing here clears it.
    /// </summary>
    private static cs_player_self_data _instance                = null;
    /// <summary>
    /// -1 means no seat has been reserved or taken yet.
    /// </summary>
    private  int _ready_seat_id                                 = -1;
    private  int _seat_id                                       = -1;
    private  int _clock_type                                    = -1;
    private  int _pay_remain_sec; 
    private  int _slot_light_num                                = -1;
    private  string _app_url                                    = string.Empty;
    private  int _web_type                                      = -1;
    private  string _uid                                        = string.Empty;
    private  int _account                                       = -1;
    private  string _GID                                        = string.Empty;
    private  string _user_name                                  = "Guest";
    private  bool _can_rename; /// <為true可以改名 為false不能改名>
    private  string _language_locale                            = "en_US";
    private  string _patch_url;
    private  string _iso_3166_code                              = "NA"; ///追加地區資訊 code
    private  string _ip_address                                 = "0.0.0.0";
    private  bool _canPublishActions                            = false;
    private  long _bindToken;
    /// <summary>
    /// Starts at the play area's initial page taken from DefBet2ID.
    /// </summary>
    private  int _tablePage                                     = DefBet2ID.PLAYAREA_INIT_PAGE; //記錄所在遊戲場的第幾頁
    private  int _tableVipPage                                  = 0; //記錄所在遊戲場的第幾頁
    /// <summary>
    /// -9999 marks that no angle or slot id has been recorded yet.
    /// </summary>
    private  float _tableAngle                                  = -9999; //紀錄場地位置角度
    private  int _tableSlotID                                   = -9999; //紀錄場地slotBet2ID
    private  bool _is_finish_enter_lobby                        = false;
    private  bool _can_get_day_reward                           = true;
    private  bool _is_ready_open_firstpay;
    private  bool _isTournamentStarGo                           = false; //是否是星星賽start go
    private int _lastGameTypeID;//紀錄接連遊戲tableId
    /// <summary>
    /// -1 until a game is recorded. clear puts this back to -1 but puts the type id back to 0.
    /// </summary>
    private int _lastGameSlotID                                 = -1;//紀錄接連遊戲slotBetId

    public    WHRState whrState;
    public    AutoBetState autoBetState;
    public int hrGameType = 1; //紀錄hr押注方法:1.下注給荷官 2.機台to荷官自動押注  3.機台to荷官手動押注

    /// <summary>
    /// Does not create an instance. A null result is logged and then returned, so callers must
    /// construct the object first.
    /// </summary>
    public static cs_player_self_data getInstance {  
        get{
            if(_instance == null) {
                Debug.LogError("cs_player_self_data instance == null");
            }

            return _instance;
        }
    }

    public cs_player_self_data() { 
        // The newest object replaces any earlier one as the shared instance.
        _instance   = this;
    }

    public int ReadySeatID { 
        get { return _ready_seat_id;         }
        set { _ready_seat_id       = value;  }
    }

    public int SeatID {
        get { return _seat_id;         }
        set { _seat_id       = value;  }
    }

    public int ClockType {
        get { return _clock_type;         }
        set { _clock_type       = value;  }
    }

    /// <summary>
    /// 購買道具後剩餘秒數
    /// </summary>
    public int PRemainSec {
        get { return _pay_remain_sec;         }
        set { _pay_remain_sec       = value;  }
    }

    public int slot_light_num {
        get { return _slot_light_num;         }
        set { _slot_light_num = value; }
    }

    /// <summary>
    /// 連回大廳的 WEB URL
    /// </summary>
    public string AppUrl { 
        get { return _app_url;        }
        set { _app_url    = value;     }
    }

    /// <summary>
    /// 登入使用的 web 類型
    /// </summary>
    public int WebType { 
        get { return _web_type;        }
        set { _web_type    = value;     }
    }

    /// <summary>
    /// 玩家 login 使用的 UID
    /// </summary>
    public string UID { 
        get { return _uid;        }
        set { _uid    = value;     }
    }

    /// <summary>
    /// 玩家在 server 資料庫的唯一 id
    /// </summary>
    public int Account { 
        get { return _account;        }
        set { _account    = value;     }
    }

    /// <summary>
    /// 玩家登入用的 game center id
    /// </summary>
    public string GID { 
        get { return _GID;        }
        set { _GID    = value;     }
    }

    /// <summary>
    /// 玩家在遊戲中使用的名稱
    /// </summary>
    public string UserName { 
        get { return _user_name;        }
        set { _user_name    = value;     }
    }

    /// <summary>
    /// 可以改名?(是否為第一次登入) 為true可以改名 為false不能改名
    /// </summary>
    public bool CanRename { 
        get { return _can_rename;        }
        set { _can_rename    = value;     }
    }

    /// <summary>
    /// 依據設定選用的語系
    /// </summary>
    public string LanguageLocale { 
        get { return _language_locale;        }
        set { _language_locale    = value;     }
    }

    /// <summary>
    /// 透過動態支線下載最新檔案的路徑。
    /// </summary>
    public string PatchURL { 
        get { return _patch_url;        }
        set { _patch_url    = value;     }
    }

    /// <summary>
    /// 追加地區資訊 code
    /// </summary>
    public string Iso3166Code { 
        get { return _iso_3166_code;        }
        set { _iso_3166_code    = value;     }
    }

    /// <summary>
    /// 玩家登入ip
    /// </summary>
    public string IPAddress { 
        get { return _ip_address;        }
        set { _ip_address    = value;     }
    }

    public bool canPublishActions { 
        get { return _canPublishActions;        }
        set { _canPublishActions    = value;     }
    }

    /// <summary>
    /// 登出用的
    /// </summary>
    public long BindToken { 
        get { return _bindToken;        }
        set { _bindToken    = value;     }
    }

    /// <summary>
    /// 記錄大廳所在遊戲場的第幾頁
    /// </summary>
    public int TablePage { 
        get { return _tablePage;        }
        set { _tablePage    = value;     }
    }

    /// <summary>
    ///  記錄大廳VIP所在遊戲場的第幾頁
    /// </summary>
    public int TableVipPage { 
        get { return _tableVipPage;        }
        set { _tableVipPage    = value;     }
    }

    /// <summary>
    /// 記錄所在遊戲場角度
    /// </summary>
    public float TableAngle { 
        get { return _tableAngle;        }
        set { _tableAngle    = value;     }
    }

    /// <summary>
    /// 記錄所在遊戲場的兩種遊戲(classic & IGT)中的哪一種, slotID中最後一碼為0 or 1
    /// </summary>
    public int TableSlotID { 
        get { return _tableSlotID;        }
        set { _tableSlotID    = value;     }
    }

    /// <summary>
    /// 是否 Play 播放完進到 CharaBase
    /// </summary>
    public bool isFinishEnterLobby { 
        get { return _is_finish_enter_lobby;        }
        set { _is_finish_enter_lobby    = value;     }
    }

    /// <summary>
    /// 是否可以領取每日獎勵
    /// </summary>
    public bool canGetDayReward { 
        get { return _can_get_day_reward;        }
        set { _can_get_day_reward    = value;     }
    }

    /// <summary>
    /// Write-only. The flag is read only by isOpenFirstpay, which also resets it.
    /// </summary>
    public bool isReadyOpenFirstpay { 
        set { _is_ready_open_firstpay    = value;     }
    }

    /// <summary>
    /// 判斷是否打開首購禮彈跳視窗
    /// </summary>
    public bool isOpenFirstpay() {
        // One-shot: the flag is cleared as soon as it is checked, even when the level test then
        // fails. A level 14 player therefore gets false and will not be asked again until the flag
        // is set anew.
        if(_is_ready_open_firstpay == true) {
            //改為直接到table区直接打開在首購禮
            _is_ready_open_firstpay = false;

            // Level 15 or higher qualifies; the test is inclusive.
            if(full_show_info.main_level >= 15) {
                return true;
            }
        }

        return false;
    }

    public bool isTournamentStarGo { 
        get { return _isTournamentStarGo;        }
        set { _isTournamentStarGo    = value;     }
    }

    /// <summary>
    /// Returns 3 for zh_TW, zh_HK or zh_CN and 2 for any other locale. The default en_US gives 2.
    /// The match is exact and case-sensitive, so zh-TW gives 2. LanguageLocale must not be null,
    /// because Equals is called on it.
    /// </summary>
    public int GET_LOCALE_TEMPO() {
        int id              = 2;
        var arrLang         = _language_locale;

        //三個中文的節奏都為「快」3
        if (arrLang.Equals("zh_TW") || arrLang.Equals("zh_HK") || arrLang.Equals("zh_CN")) {
            id                = 3;
        }

        return id;
    }

    public int lastGameTypeID{
        get{return this._lastGameTypeID;}
        set{this._lastGameTypeID = value;}
    }


    public int lastGameSlotID{
        get{return this._lastGameSlotID;}
        set{this._lastGameSlotID = value;}
    }

    //玩家離開遊戲時把slotid跟typdid歸零
    public void clear(){
        // The slot id goes back to its -1 default and the type id to 0, its default value.
        this._lastGameSlotID = -1;
        this._lastGameTypeID = 0;
    }
}
