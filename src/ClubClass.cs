/*
 * Defines club reward rank levels and the club class and privilege codes, with lookup tables that
 * turn a class into permissions, kick rights, promotion options and string keys. The class
 * argument is checked before any table is indexed, and an out-of-range value yields false, 0,
 * "N/A" or MEMBER instead. The promote lookups pair a string-key array with a class array by
 * position, so getPromoteStrByClass and getPromoteIntByClass called with the same arguments
 * describe the same option.
 */
using UnityEngine;

public class ClubReward
{
    /// <summary>
    /// Levels run from NONE at 0 up to the top single rank at 13; a larger value means a better
    /// rank bracket, and RANK_REWARD_LEVEL_NUM is the count of levels, not a level itself.
    /// </summary>
    public const int RANK_REWARD_LEVEL_NONE = 0;
    public const int RANK_REWARD_LEVEL_5001_TO_10000 = 1;
    public const int RANK_REWARD_LEVEL_2501_TO_5000 = 2;
    public const int RANK_REWARD_LEVEL_1001_TO_2500 = 3;
    public const int RANK_REWARD_LEVEL_501_TO_1000 = 4;
    public const int RANK_REWARD_LEVEL_251_TO_500 = 5;
    public const int RANK_REWARD_LEVEL_101_TO_250 = 6;
    public const int RANK_REWARD_LEVEL_51_TO_100 = 7;
    public const int RANK_REWARD_LEVEL_26_TO_50 = 8;
    public const int RANK_REWARD_LEVEL_11_TO_25 = 9;
    public const int RANK_REWARD_LEVEL_4_TO_10 = 10;
    public const int RANK_REWARD_LEVEL_3_TO_3 = 11;
    public const int RANK_REWARD_LEVEL_2_TO_2 = 12;
    public const int RANK_REWARD_LEVEL_1_TO_1 = 13;
    public const int RANK_REWARD_LEVEL_NUM = 14;

    /// <summary>
    /// Eight angles spaced 45 degrees apart, starting at 0.
    /// </summary>
    public static readonly float[] RANK_REWARD_ANGLE = { 0, 45, 90, 135, 180, 225, 270, 315 };
}

public static class ClubClass
{
    /// <summary>
    /// Class codes are used directly as column indexes of the privilege and kick tables, so they
    /// must stay 0 to ClassCnt-1 in this order.
    /// </summary>
    public static readonly int MEMBER = 0;
    public static readonly int LEADER = 1;
    public static readonly int VLEADER = 2;
    public static readonly int DIRECTOR = 3;
    public static readonly int VISITOR = 4;
    public static readonly int ClassCnt = 5;

    /// <summary>
    /// Privilege codes are row indexes of _privilegeTable and column indexes of _strkeyClassInfo.
    /// </summary>
    public static readonly int DONATE = 0;
    public static readonly int UPGRADE = 1;
    public static readonly int ANNOUNCE = 2;
    public static readonly int LEAVE = 3;
    public static readonly int DISMISS = 4;
    public static readonly int PROMOTE = 5;
    public static readonly int KICK = 6;
    public static readonly int CONFIG = 7;
    public static readonly int REVIEW = 8;
    public static readonly int PrivilegeCnt = 9;

    private static bool hasInitPrivilege = false;

    /// <summary>
    /// Indexed [privilege, class]: one row per privilege code, one column per class code; the
    /// visitor column is false throughout.
    /// </summary>
    private static bool[,] _privilegeTable =
    {   //member  leader  v-leader    dir     visitor
                { true,   true,   true,     true,   false },  // donate
                { false,  true,   true,     false,  false },  // upgrade
                { false,  true,   true,     false,  false },  // announce
                { true,   false,  true,     true,   false },  // leave
                { false,  true,   false,    false,  false },  // dismiss
                { false,  true,   false,    false,  false },  // promote
                { false,  true,   true,     true,   false },  // kick
                { false,  true,   false,    false,  false },  // config
                { false,  true,   true,     false,  false }   // review-request
    };

    /// <summary>
    /// Indexed [kicker class, target class]; for example a v-leader (row 2) may kick a member or
    /// director but not a leader or another v-leader, and no class may kick a leader.
    /// </summary>
    private static readonly bool[,] _canKickClass =
    {   //member  leader  v-leader    dir     visitor
                { false,  false,  false,    false,  false },
                { true,   false,  true,     true,   false },                
                { true,   false,  false,    true,   false },
                { true,   false,  false,    false,  false },
                { false,  false,  false,    false,  false }
    };

    //class title str key
    private static readonly int[] _strkeyHelpTitle = 
    {
        7380, //member
        7377,//leader
        7378,//v-leader
        7379,//dir
        0//visitor
    };

    /// <summary>
    /// Jagged and indexed [class][privilege], the transpose of _privilegeTable's layout; the
    /// visitor row is nine zeros from default array initialisation.
    /// </summary>
    private static readonly int[][] _strkeyClassInfo = 
    {   //don , upg , ann , lev , dis , pro , kic , con ,rev
        new int[]{ 7367, 0   , 0   , 7371, 0   , 0       ,0   , 0   ,0 },
        new int[]{ 7367, 7368, 7369, 0   , 7370, 7372,    7373,7375, 7376 },
        new int[]{ 7367, 7368, 7369, 7371, 0   , 0,       7374, 0,   7376 },
        new int[]{ 7367, 0   , 0   , 7371, 0   , 0,       7374, 0,   0 },
        new int[9]
    };
    

    //data for promote class

    private static readonly int[] _spromoteForMember = { 7359, 7360, 7361 };
    /// <summary>
    /// Each class array matches the string-key array above it position by position; every option
    /// list holds the three classes other than the target's own class and visitor.
    /// </summary>
    private static readonly int[] _ipromoteForMember = { ClubClass.LEADER, ClubClass.VLEADER, ClubClass.DIRECTOR};

    private static readonly int[] _spromoteForVicePresident = { 7359, 7361, 7362 };
    private static readonly int[] _ipromoteForVicePresident = { ClubClass.LEADER, ClubClass.DIRECTOR, ClubClass.MEMBER};

    private static readonly int[] _spromoteForDirector = { 7359, 7360, 7362 };
    private static readonly int[] _ipromoteForDirector = { ClubClass.LEADER, ClubClass.VLEADER, ClubClass.MEMBER};

    public static bool IsClassValid(int _class) { if (_class < 0 || _class >= ClubClass.ClassCnt) return false; return true; }
    public static bool IsPrivilegeValid(int privilege) { if (privilege < 0 || privilege >= ClubClass.PrivilegeCnt) return false; return true; }

    public static bool canDonate(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.DONATE, _class]; }
    public static bool canUpgrade(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.UPGRADE, _class]; }
    public static bool canAnnounce(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.ANNOUNCE, _class]; }
    public static bool canLeave(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.LEAVE, _class]; }
    public static bool canDismiss(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.DISMISS, _class]; }
    public static bool canPromote(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.PROMOTE, _class]; }
    public static bool canKick(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.KICK, _class]; }
    public static bool canConfig(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.CONFIG, _class]; }
    public static bool canReview(int _class) { if (!ClubClass.IsClassValid(_class)) return false; return ClubClass._privilegeTable[ClubClass.REVIEW, _class]; }

    /// <summary>
    /// General form of the can* helpers: both indexes are range-checked, so any out-of-range value
    /// yields false.
    /// </summary>
    public static bool hasPrivilege(int _class, int privilege) 
    {
        if (!ClubClass.IsClassValid(_class)) return false;
        if (!ClubClass.IsPrivilegeValid(privilege)) return false;
        return ClubClass._privilegeTable[privilege, _class];
    }

    /// <summary>
    /// Example: canKickClass(LEADER, DIRECTOR) reads _canKickClass[1, 3], which is true.
    /// </summary>
    public static bool canKickClass(int myClass, int _class)
    {
        if (!ClubClass.IsClassValid(myClass)) return false;
        if (!ClubClass.IsClassValid(_class)) return false;
        return ClubClass._canKickClass[myClass, _class];
    }

    /// <summary>
    /// Only MEMBER, VLEADER and DIRECTOR targets have options; a LEADER or VISITOR target, or an
    /// optionIndex outside 0 to 2, returns the literal "N/A" without a lookup.
    /// </summary>
    public static string getPromoteStrByClass(int _targetClass, int optionIndex)
    {
        if (optionIndex < 0 || optionIndex > 2) return "N/A";
        if (_targetClass == ClubClass.MEMBER) return cs_xml_data.getInstance.getStr(ClubClass._spromoteForMember[optionIndex]);
        if (_targetClass == ClubClass.VLEADER) return cs_xml_data.getInstance.getStr(ClubClass._spromoteForVicePresident[optionIndex]);
        if (_targetClass == ClubClass.DIRECTOR) return cs_xml_data.getInstance.getStr(ClubClass._spromoteForDirector[optionIndex]);
        return "N/A";
    }

    /// <summary>
    /// Falls back to MEMBER in the same cases where the string version returns "N/A"; for example
    /// (DIRECTOR, 1) returns VLEADER.
    /// </summary>
    public static int getPromoteIntByClass(int _targetClass, int optionIndex)
    {
        if (optionIndex < 0 || optionIndex > 2) return ClubClass.MEMBER;
        if (_targetClass == ClubClass.MEMBER) return ClubClass._ipromoteForMember[optionIndex];
        if (_targetClass == ClubClass.VLEADER) return ClubClass._ipromoteForVicePresident[optionIndex];
        if (_targetClass == ClubClass.DIRECTOR) return ClubClass._ipromoteForDirector[optionIndex];
        return ClubClass.MEMBER;
    }

    //help dialog related
    public static int getHelpTitleKey(int targetClass)
    {
        if (!ClubClass.IsClassValid(targetClass)) return 0;
        return ClubClass._strkeyHelpTitle[targetClass];
    }

    /// <summary>
    /// Only targetClass is checked; privilege must be 0 to PrivilegeCnt-1 because it indexes a
    /// nine-entry row directly.
    /// </summary>
    public static int getPrivilegeStrKey(int targetClass, int privilege)
    {
        if (!ClubClass.IsClassValid(targetClass)) return 0;
        return ClubClass._strkeyClassInfo[targetClass][privilege];
    }
}
