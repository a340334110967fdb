/*
 * Holds one VIP pay table background entry: a theme id and an image path, both fixed when it is
 * constructed.
 */
using UnityEngine;

public class cs_xml_vippaytable_data_xml
{
    private int _themeID;
    private string _name;

    public cs_xml_vippaytable_data_xml(int themeID, string imgName)
    {
        _themeID = themeID;
        int _ver = cs_xml_data.getInstance.getVer(cs_xml_defines.VIPPAYTABLE);
        // Builds a path like "vip_paytable_background/{imgName}_{language}.jpg?v{ver}", where ver
        // is the version recorded for vippaytable.xml.
        _name = string.Format("vip_paytable_background/{0}_{1}.jpg?v{2}", imgName, GMethod.getLanguageFileNameWithSpecialCase(), _ver);
    }

    #region 回傳變數
    /// <summary>
    /// 主題ID
    /// </summary>
    public int getThemeID
    {
        get { return _themeID; }
    }

    /// <summary>
    /// 只有檔名
    /// </summary>
    public string getName
    {
        get { return _name; }
    }
    #endregion
}
