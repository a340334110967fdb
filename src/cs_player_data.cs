/*
 * Holds one player's data as private fields behind get/set properties, plus a public
 * achievement_info reference and a full_show_info record. Almost every property passes the value
 * straight through. vipRank is the exception: it turns 0 into 1. cs_player_full_show_info is a
 * flat record of public fields whose arrays are allocated at fixed sizes when the object is made.
 * The VIP levels start at 1, and updateTime starts at the moment of construction.
 */
using UnityEngine;

/// <summary>
/// 玩家相關資訊
/// </summary>
public class cs_player_data {

    private uint _net_id; //為流水號
    private int _game_id;
    private int _play_area_id;
    /// <summary>
    /// Both VIP level fields start at 1, not 0, before any server value is stored.
    /// </summary>
    private int _vip_level                    = 1; //vip等級
    private int _vip_level_old                = 1;
    private double _total_got_money;
    private int _wnd_id;
    /// <summary>
    /// Field initializer, so the value is the UTC time at which this object was created, until a
    /// caller sets it.
    /// </summary>
    private System.DateTime _updateTime       = System.DateTime.UtcNow;
    /// <summary>
    /// Left null until assigned from outside; nothing in this class creates it.
    /// </summary>
    public  cs_achievement_info achievement_info;
    /// <summary>
    /// Allocated together with the player object, so it can be read right after construction,
    /// unlike achievement_info.
    /// </summary>
    public  cs_player_full_show_info full_show_info = new cs_player_full_show_info();

    /// <summary>
    /// 總儲值現金
    /// </summary>
    private double _total_pay;
    /// <summary>
    /// 只會更新一次 商品等級資訊
    /// </summary>
    private int _vipRank;
    /// <summary>
    /// 目前的月卡id
    /// </summary>
    private int _itemCardID;
    /// <summary>
    /// 登入奖励的金额
    /// </summary>
    private int _bonusMoney;
    /// <summary>
    /// 玩家是否購買月卡。新寫法
    /// </summary>
    private bool _eventActive;
    /// <summary>
    /// 祝你幸福_剩餘使用道具次數
    /// </summary>
    private int _count;
    /// <summary>
    /// 祝你幸福_4個道具各自剩餘時間
    /// </summary>
    private int[] _leftTime;

    public cs_player_data() { }

    public uint net_id {
        get { return _net_id;         }
        set { _net_id       = value;  }
    }

    public int game_id {
        get { return _game_id;         }
        set { _game_id       = value;  }
    }

    public int play_area_id {
        get { return _play_area_id;         }
        set { _play_area_id       = value;  }
    }

    /// <summary>
    ///  籌碼數量  
    /// </summary>
    public double total_got_money {
        get { return _total_got_money;         }
        set { _total_got_money       = value;  }
    }

    public int wnd_id {
        get { return _wnd_id;         }
        set { _wnd_id       = value;  }
    }

    /// <summary>
    /// vip等級
    /// </summary>
    public int vip_level { 
        get { return _vip_level;        }
        set { _vip_level    = value;     }
    }

    public int vip_level_old {
        get { return _vip_level_old;  }
        set { _vip_level_old = value; }
    }

    /// <summary>
    /// 總儲值現金
    /// </summary>
    public double total_pay { 
        get { return _total_pay;        }
        set { _total_pay    = value;     }
    }

    /// <summary>
    /// 只會更新一次 商品等級資訊
    /// </summary>
    public int vipRank { 
        get { return _vipRank;        }
        // A nonzero value is stored as given, negatives included. Zero is stored as 1, so setting
        // vipRank = 0 reads back 1.
        set {
            if(value != 0)
                _vipRank    = value;
            else
                _vipRank = 1;
            }
    }

    /// <summary>
    /// 目前的月卡id
    /// </summary>
    public int itemCardID { 
        get { return _itemCardID;        }
        set { _itemCardID    = value;     }
    }
    /// <summary>
    /// 登入奖励的金额
    /// </summary>
    public int bonusMoney { 
        get { return _bonusMoney;        }
        set { _bonusMoney    = value;     }
    }

    /// <summary>
    /// 玩家是否購買月卡。新寫法
    /// </summary>
    public bool eventActive { 
        get { return _eventActive;        }
        set { _eventActive    = value;     }
    }
    /// <summary>
    /// 祝你幸福_剩餘使用道具次數
    /// </summary>
    public int count { 
        get { return _count;        }
        set { _count    = value;     }
    }
    /// <summary>
    /// 祝你幸福_4個道具各自剩餘時間
    /// </summary>
    public int[] leftTime { 
        // Returns the stored array itself, so changing its elements changes this player's state.
        // It is null until a caller assigns it.
        get { return _leftTime;        }
        set { _leftTime    = value;     }
    }

    public System.DateTime updateTime {
        get { return _updateTime;  }
        set { _updateTime = value; }
    }
}

/// <summary>
/// 查詢成就&&其他玩家資訊
/// </summary>
public class cs_player_full_show_info
{
    public int state;
    public uint accID;
    public int login_web_type;
    public uint len_login_web_UID;
    /// <summary>
    /// The length fields beside login_web_UID and nickname are separate values; nothing here keeps
    /// them in step with the strings.
    /// </summary>
    public string login_web_UID;
    public uint len_nickname;
    public string nickname;

    public int points;
    public int points_bonus;//option 現金點數
    public double main_exp;
    public uint main_level;
    public uint main_title;
    public uint flag;
    public double money;
    public double chips;

    public uint ach_points;

    public double max_have_money;
    public double once_win_money;
    public int openTableForRolBj;

    /// <summary>
    /// The arrays start at sizes 10, 2, 5 and 3. Assigning a new array replaces them with whatever
    /// length it has.
    /// </summary>
    public double[] week_win_game = new double[10];
    public uint[] ach_tournament_best = new uint[2];
    public uint[] ach_special = new uint[5];
    public uint[] ach_recent = new uint[3];

    /// <summary>
    /// 玩家是否追蹤page。布林值
    /// </summary>
    public bool fan_page_fans;
    /// <summary>
    /// vip頭像的圖片編號
    /// </summary>
    public int profileImage;
}
