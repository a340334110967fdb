using UnityEngine;

/// <summary>
/// XML 檔名宣告
/// </summary>
public class cs_xml_defines
{
    /// <summary>
    /// update.xml
    /// </summary>
    public const string UPDATE = "update.xml";

    /// <summary>
    /// item.xml
    /// </summary>
    public const string ITEM = "item.xml";

    /// <summary>
    /// achievement.xml
    /// </summary>
    public const string ACHIEVEMENT = "achievement.xml";

    /// <summary>
    /// slots.xml
    /// </summary>
    public const string SLOTS = "slots.xml";

    /// <summary>
    /// level.xml
    /// </summary>
    public const string LEVEL = "level.xml";

    /// <summary>
    /// vipfactor.xml
    /// </summary>
    public const string VIP = "vipfactor.xml";

    /// <summary>
    /// string.xml
    /// </summary>
    public const string STRING = "string.xml";

    /// <summary>
    /// activity.xml
    /// </summary>
    public const string ACTIVITY = "activity.xml";

    /// <summary>
    /// announce.xml
    /// </summary>
    public const string ANNOUNCE = "announce.xml";

    /// <summary>
    /// themes.xml
    /// </summary>
    public const string THEMES = "themes.xml";

    /// <summary>
    /// tournamentprize.xml
    /// </summary>
    public const string TOURNAMENT_PRIZE = "tournamentprize.xml";

    /// <summary>
    /// tournamentdata.xml
    /// </summary>
    public const string TOURNAMENT_DATA = "tournamentdata.xml";

    /// <summary>
    /// vippaytable.xml
    /// </summary>
    public const string VIPPAYTABLE = "vippaytable.xml";

    /// <summary>
    /// changeshow.xml
    /// </summary>
    public const string VIPCHANGESHOW = "changeshow.xml";

    /// <summary>
    /// emojiutf8bytes.xml
    /// </summary>
    public const string EMOJIUTF8BYTES = "emojiutf8bytes.xml";

    /// <summary>
    /// Loaded by file name, so this string must match the file name on disk exactly, including case
    /// on case-sensitive file systems.
    /// </summary>
    public const string CHATFILTER = "chatfilter.xml";

    /// <summary>
    /// lotterycombo.xml
    /// </summary>
    public const string LOTTERY_COMBO = "lotterycombo.xml";

    /// <summary>
    /// lotteryinfo.xml
    /// </summary>
    public const string LOTTERY_INFO = "lotteryinfo.xml";


    /// <summary>
    /// promotion.xml
    /// </summary>
    public const string ADVERTISING = "promotion.xml";


    /// <summary>
    /// coinbank.xml
    /// </summary>
    public const string COINBANK = "coinbank.xml";

    /// <summary>
    /// The constant name is spelled differently from the file name; the string value is what gets
    /// loaded, so renaming the constant does not change which file is read.
    /// </summary>
    public const string TOURNAMENT_OVER_RALL_PRIZE = "tournamentoverallprize.xml";


    //CLUB
    /// <summary>
    /// clubsetting.xml
    /// </summary>
    public const string CLUB_SETTING = "clubsetting.xml";

    /// <summary>
    /// clubrankreward.xml
    /// </summary>
    public const string CLUB_RANK_REWARD = "clubrankreward.xml";

    //Pachilot
    public const string PACHISLOTMOVIE = "pachislot_gameflow.xml";
    /// <summary>
    /// Some pachislot files use an underscore and some use camel case; each string must keep its
    /// exact spelling or the lookup misses the file.
    /// </summary>
    public const string PACHISLOTLIGHT = "pachislotLight.xml";
    public const string PACHISLOTREWARD = "pachislot_reward.xml";
    public const string PACHISLOTSYMBOL = "pachislot_symbol.xml";
    public const string PACHISLOTSOUND = "pachislotSound.xml";

    //Bingo
    public const string BINGO_GROUP_INFO = "bingo_info.xml";
    /// <summary>
    /// Unlike its neighbours, this file name has no underscore between bingo and line; keep it as
    /// written.
    /// </summary>
    public const string BINGO_LINE = "bingoline.xml";
    public const string BINGO_ITEM_PACK = "bingo_item_pack.xml";
    public const string BINGO_PRIZE = "bingo_prize.xml";
    public const string BINGO_ITEM_TYPE = "bingo_item_type.xml";

    /// <summary>
    ///activity_list.xml
    /// </summary>
    public const string ACTIVITY_LIST = "activity_list.xml";

    /// <summary>
    ///investmentreward.xml
    /// </summary>
    public const string INVESTMENTREWARD = "investmentreward.xml";

    //刮刮樂
    public const string SCRATCH = "scratch.xml";

    //slot animation
    public const string SLOT_ANIMATION_SETTING = "slot_animation_setting.xml";
    public const string SLOT_ANIMATION_PLAY = "slot_animation_play.xml";

    //lobby
    public const string LOBBY = "lobby.xml"; // 大廳設定xml

    /// <summary>
    /// The constant is named for daily quests but points at dayquizsetting.xml; the value decides
    /// which file is read.
    /// </summary>
    public const string DAILYQUEST = "dayquizsetting.xml"; // 每日任務

    public const string HORSE_DATA = "horse_data.xml"; // 老馬小遊戲

    //每日排行
    public const string DAILY_RANK = "dailyboard.xml";
    /// <summary>
    /// Icon data for the daily board is a separate file from the board settings above, so the two
    /// must be kept in step.
    /// </summary>
    public const string DAILY_RANK_ICON = "dailyboardicon.xml";

    //betsetting.xml
    public const string BET_SETTING = "betsetting.xml";

    /// <summary>
    /// Each of these values is used both as a lookup key and as a file name, so two constants must
    /// never share the same string.
    /// </summary>
    public const string ITEMCARD = "itemcard.xml";
    
    public const string WHEEL_REWARD = "wheelreward.xml";

    public const string LUCKYBOX = "luckybox.xml";

    //BOSS
    public const string BOSS_SETTING = "boss_setting.xml";
    public const string BOSS_ANIM_SETTING = "boss_animation_setting.xml";
    public const string BOSS_OVERALL_PRIZE = "bossoverallprize.xml";
} //end class
