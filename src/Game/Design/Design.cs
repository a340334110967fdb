/*
 * String constants. DesignFileName names the design data files, and PanelSpriteNameDefine names
 * the sprites used by UI panels. Some of them are patterns with a {0} placeholder meant for
 * string.Format.
 */
using UnityEngine;

namespace Game.Design
{
    /// <summary>
    /// Design data file names, one constant per table.
    /// </summary>
    public static class DesignFileName
    {
        public const string DESIGN_HORSE_TEST = "test";
        public const string DESIGN_HORSE_DATA = "horse_data";
        public const string DESIGN_HR_SIGN_IN = "sign";
        public const string DESIGN_LEVEL_SETTING = "level_setting";
        public const string DESIGN_BULLETIN = "bulletin";
        public const string DESIGN_ACHIEVEMENT = "achieve";
        public const string DESIGN_LOAD_ASSET = "load_asset";
        public const string DESIGN_VIP_SETTING = "vip_setting";
        public const string DESIGN_TABLE_LIST = "hr_table";
        public const string DESIGN_MAIL_DES = "mail_describe";
        public const string DESIGN_SYS_MSG = "sys_msg";
        public const string DESIGN_PAY_ITEM = "pay_item";
        public const string DESIGN_QUEST = "quest";
        public const string DESIGN_NAME_AUTO = "name_auto";
        public const string DESIGN_NAME_FILTER = "name_filter";
        public const string DESIGN_PACKET = "packet";
        

        /// <summary>
        /// A public static array, not readonly, so any code can replace or edit its entries. Its
        /// order follows the declarations above.
        /// </summary>
        public static string[] DESIGN_FILES = new string[]
        {
            DESIGN_HORSE_TEST,
            DESIGN_HORSE_DATA,
            DESIGN_HR_SIGN_IN,
            DESIGN_LEVEL_SETTING,
            DESIGN_BULLETIN,            
            DESIGN_ACHIEVEMENT,            
            DESIGN_LOAD_ASSET,
            DESIGN_VIP_SETTING,
            DESIGN_TABLE_LIST,
            DESIGN_MAIL_DES,
            DESIGN_SYS_MSG,
            DESIGN_QUEST,
            DESIGN_NAME_AUTO,
            DESIGN_NAME_FILTER,
            DESIGN_PACKET
        };
    }

    /// <summary>
    /// Sprite names grouped by the panel that uses them.
    /// </summary>
    public static class PanelSpriteNameDefine
    {
        #region TextBulletin Variables
        /// <summary>
        /// {0} takes a horse number; string.Format with 3 gives "hourse_number_3".
        /// </summary>
        public const string JP_NUM = "hourse_number_{0}";
        #endregion

        #region IRSetting Variables
        /// <summary>
        /// Same text as JP_NUM, kept as a separate constant for the settlement panel.
        /// </summary>
        public const string SETTLE_HORSE_NUM = "hourse_number_{0}";
        public const string SETTLE_MONEY = "money_{0}";
        /// <summary>
        /// Ends in an underscore with no {0}, unlike the patterns above.
        /// </summary>
        public const string CountDownNum = "time_";
        /// <summary>
        /// SETTLE_BITITLE_01 and SETTLE_BITITLE_02 hold identical text.
        /// </summary>
        public const string SETTLE_BITITLE_01 = "hourse_payout_result_";
        public const string SETTLE_BITITLE_02 = "hourse_payout_result_";
        public const string SETTLE_BITITLE_03 = "hourse_payout_double_";
        public const string SETTLE_BITITLE_04 = "hourse_payout_atff_";

        public const string RACING_GO = "go";
        public const string RACING_REPLAY = "replay";
        /// <summary>
        /// Same underscore-terminated form as CountDownNum, with no placeholder.
        /// </summary>
        public const string RACING_COUNTDOWN = "countdown_";
        #endregion        

        #region IRMailLobby Variables
        public const string MAIL_BUTTON_ACCEPT_AND_RETURN = "btnT_accept";
        public const string MAIL_BUTTON_ACCEPT = "btnT_yes";
        public const string MAIL_BUTTON_REFUSE = "btnT_no";
        public const string MAIL_BUTTON_GET = "btnT_receive";
        public const string MAIL_BUTTON_CONFIRM = "btnT_confirmation";
        #endregion
        
        #region IRVIPPanel Variables
        /// <summary>
        /// {0} takes the VIP level; 2 gives "btnT_vip2".
        /// </summary>
        public const string VIP_LV_SPRITE = "btnT_vip{0}";
        public const string VIP_ICON_SPRITE_P = "btn_Vip_p";
        public const string VIP_ICON_SPRITE_G = "btn_Vip_g";
        public const string HEAD_SPRITE_01 = "idhead_m1";
        public const string HEAD_SPRITE_02 = "idhead_m2";
        public const string HEAD_SPRITE_03 = "idhead_m3";
        public const string HEAD_SPRITE_04 = "idhead_w1";
        public const string HEAD_SPRITE_05 = "idhead_w2";
        public const string HEAD_SPRITE_06 = "idhead_w3";
        /// <summary>
        /// Eight entries. Indexes 0 and 1 hold string.Empty, so index 2 yields HEAD_SPRITE_01 and
        /// index 7 yields HEAD_SPRITE_06.
        /// </summary>
        public static string[] HEAD_SPRITES = new string[]
        {
            string.Empty,
            string.Empty,
            HEAD_SPRITE_01,
            HEAD_SPRITE_02,
            HEAD_SPRITE_03,
            HEAD_SPRITE_04,
            HEAD_SPRITE_05,
            HEAD_SPRITE_06,
        };
        #endregion

        #region IRLoobyBTN Variables
        public const string LOBBY_BTN_01 = "btnbg_lobbybk";
        public const string LOBBY_BTN_02 = "btnbg_lobby";
        /// <summary>
        /// Two entries: index 0 is "btnbg_lobbybk" and index 1 is "btnbg_lobby".
        /// </summary>
        public static string[] LOBBY_BTN = new string[]
        {          
            LOBBY_BTN_01,
            LOBBY_BTN_02
        };

        #endregion

        #region IRRankList Variables
        /// <summary>
        /// Row backgrounds: RANK_LIST_BG_ME for the player's own row, RANK_LIST_BG_NOTME for every
        /// other row.
        /// </summary>
        public const string RANK_LIST_BG_ME = "bk";
        public const string RANK_LIST_BG_NOTME = "btn_scrollbar";
        #endregion


        #region Quest Variables
        public const string QUEST_ICON_MONEY = "icon_coin";
        public const string QUEST_ICON_FREE_HHR = "icon_TIRCKETfree";
        public const string QUEST_ICON_BONUS_HHR = "icon_TIRCKETbonus";

        /// <summary>
        /// BTN_GET and BTN_GETTED are the receive and already-received button texts.
        /// </summary>
        public const string BTN_GET = "t_receive";
        public const string BTN_GETTED = "t_getreceived";
        public const string BTN_BG_GREEN = "btnbg_green";
        public const string BTN_BG_RED = "btnbg_red";
        public const string AWARD_BG_YELLOW = "btn_yellow";
        public const string AWARD_BG_WHITE = "bg_w";
        #endregion


        #region Appraise Variables
        public const string APPRAISE_TITAL_FB = "t_fb_like";
        public const string APPRAISE_TITAL_5STAR = "t_app_rate";

        /// <summary>
        /// Three target types, one each for FB, Google Play and the App Store.
        /// </summary>
        public const string APPRAISE_GOTOWEB_TYPE_FB = "adT_FB";
        public const string APPRAISE_GOTOWEB_TYPE_GOOGLEPLAY = "adT_Google-Play";
        public const string APPRAISE_GOTOWEB_TYPE_IOS = "adT_App-Store";
        #endregion

        #region PLH Variables

        public const string PLH_BUTTON_TYPE_START_TURN = "btn_start";
        public const string PLH_BUTTON_TYPE_PAYMENT = "btn_StoredValue";
        public const string PLH_BUTTON_TYPE_GET_REWARD = "btn_get";

        #endregion

        #region Table Variables
        /// <summary>
        /// Two lock sprites: a plain one and a money one.
        /// </summary>
        public const string TABLE_LOCK_NAME_NOMAL_LOCK = "btnT_listLOCK";
        public const string TABLE_LOCK_NAME_GOLD_LOCK = "btnT_listLOCK_money";
        #endregion


        #region LanguageSplit
        /// <summary>
        /// A single atlas name, "textAtlas".
        /// </summary>
        public static string[] LanguageSplitAtlas = new string[]
        {
            "textAtlas",
        };
        #endregion   


    }
}
