/*
 * Describes one promotion background image and the filters that decide whether it applies: a level
 * range, an app type, a login type and a list of location codes. Each isInThis method tests one
 * filter on its own. A value of -1 for app or login type, and a null or empty location list, mean
 * no restriction.
 */
using System;
            
public class cs_announce_data_xml
{           
    private string _name;
    private uint _minlevel = 1;
    private uint _maxlevel = 999;
    private int _appType = -1; //-1不限制 2 Android 3 IOS 
    private int _loginType = -1; //-1不限制 0 FB 1 GG
    private int _kind;
    private string[] _loc;
    private int[] _rule_param;

    public cs_announce_data_xml(string name, int appType, int loginType, int minLevel, int maxLevel, int kind)
    {
        int ver = cs_xml_data.getInstance.getVer("announce.xml");
        // Builds the image path from the name, a language suffix and the version recorded for
        // announce.xml. For example, name spring, suffix L and version 3 give
        // promotion_background/spring_L.jpg?v3.
        _name = "promotion_background/" + name + "_" + GMethod.getLanguageFileNameWithSpecialCase() + ".jpg?v" + ver;
        // A negative int wraps to a huge uint, so -1 becomes 4294967295, which no level check can
        // reach.
        _minlevel = (uint)minLevel;
        _maxlevel = (uint)maxLevel;
        _appType = appType;
        _loginType = loginType;
        _kind = kind;
    }

    /// <summary>
    /// Sets only the minimum level; the maximum stays 999 and the app and login types stay -1, so
    /// those filters accept everything.
    /// </summary>
    public cs_announce_data_xml(string name, int level, int kind)
    {
        int ver = cs_xml_data.getInstance.getVer("announce.xml");
        _name = "promotion_background/" + name + "_" + GMethod.getLanguageFileNameWithSpecialCase() + ".jpg?v" + ver;
        _minlevel = (uint)level;
        _kind = kind;
    }

    public string getName
    {
        get { return _name; }
    }

    public int getKind
    {
        get { return _kind; }
    }

    public int getRuleParam(int index)
    {
        if (index < _rule_param.Length)
        {
            return _rule_param[index];
        }
        return 0;
    }

    public void initLoc(string[] p)
    {
        _loc = new string[p.Length];
        for (int i = 0; i < p.Length; i++)
        {
            _loc[i] = p[i];
        }
    }

    public void initRuleParam(int p1, int p2)
    {        
        _rule_param = new int[2];
        _rule_param[0] = p1;
        _rule_param[1] = p2;
    }
       
    public bool isInThisLevel(uint level)
    {
        if (level >= _minlevel && level <= _maxlevel)
            return true;
        else
            return false;
    }

    public bool isInThisAppType(int appType)
    {
        if (_appType == -1)
            return true; //沒有設定就是永遠顯示
        if (_appType == appType)
            return true;
        return false;
    }

    public bool isInThisLoginType(int loginType)
    {
        if (_loginType == -1)
            return true;
        if (_loginType == loginType)
            return true;
        // A stored 0 also accepts login type 1, but a stored 1 does not accept 0.
        if (_loginType == 0 && loginType == 1)
            return true;
        return false;
    }

    public bool isInThisLoc(string loc)
    {
        if (_loc == null || _loc.Length == 0)
            return true; //沒有設定就是永遠顯示

        for (int i = 0; i < _loc.Length; i++)
        {
            if (_loc[i].Equals(loc))
                return true;
        }

        return false;
    }
        

}
