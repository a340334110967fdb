/*
 * Holds one shared instance that parses many XML configuration tables from strings into in-memory
 * dictionaries and lists, and answers lookups over them. The constructor allocates most table
 * containers. initXMLData creates the shared XmlDocument and the per-file alias and define maps
 * and empties the loaded tables, so it must run before any load method. Most load methods call
 * initXmlDoc, build alias and define maps from the file's ALIAS and DEFINE elements when present,
 * read each row through SafeGetXmlAttribute, and add records to their container. XMLReadFinish
 * releases the document and temporary maps but keeps the loaded data; after it, load methods fail
 * until initXMLData runs again.
 */
using System.Collections.Generic;

public class cs_xml_data
{
    #region 基本功能
    /// <summary>
    /// Set by the constructor itself, so constructing the class directly replaces the object that
    /// getInstance returns from then on.
    /// </summary>
    private static cs_xml_data _instance = null;

    /// <summary>
    /// One document is reused for every file. It is null until initXMLData runs and null again
    /// after XMLReadFinish; while it is null, initXmlDoc does nothing and the next SelectNodes call
    /// in a load method throws NullReferenceException.
    /// </summary>
    private System.Xml.XmlDocument _xmlDoc = null;
    /// <summary>
    /// Per-file switch set by initXmlDoc. When true, an empty or missing attribute silently yields
    /// a zero-like value; when false, it is logged and yields default(T), which is null for strings
    /// and arrays.
    /// </summary>
    private bool _ignoreAttributeEmptyValue = false;
    private bool _is_xml_read_finish = false;
    /// <summary>
    /// Used only to label error messages. Callers set it through setCurFileName before a load, and
    /// initXMLData and XMLReadFinish reset it to empty.
    /// </summary>
    private string _curFileName = string.Empty;
    /// <summary>
    /// Maps a logical attribute or element name to the name the current file actually uses, rebuilt
    /// from that file's ALIAS elements. Load methods also index it directly, as in
    /// _tempXmlAliasDic["item"], and that throws KeyNotFoundException when the file's ALIAS lacks
    /// the key.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> _tempXmlAliasDic = null;
    /// <summary>
    /// Named integer constants from the current file's DEFINE elements. SafeGetAttribute&lt;int&gt;
    /// falls back to this map when an attribute value is not a number, so a row can give a
    /// constant's name instead of its value.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> _tempXmlDefineDic = null;
    /// <summary>
    /// The long counterpart of the define map. Among the loaders here only loadDailyQuest fills it,
    /// so in other files long attributes must be written as plain numbers.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, long> _tempXmlDefineLongDic = null;

    /// <summary>
    /// Allocates the table containers so that the add, get and clear methods find non-null
    /// collections; every table stays empty until its load method runs. The document and the
    /// temporary alias and define maps are not created here; initXMLData creates them.
    /// </summary>
    public cs_xml_data()
    {
        // Assigned before the init calls, so getInstance already returns this object while they
        // run.
        _instance = this;

        initLobbyDic();
        initVicDic();
        initItmeDic();
        initAchDic();
        initDailyQuestDic();
        initSlotDic();
        initLevelDic();
        initVipDic();
        initStringDic();
        initAllActivityBtnDic();
        initBetSettingDic();
#region 道具卡
        initItemCardDic();
#endregion
        initWheelReward();
        initTournamentPrizeList();
        initTournamentDataList();
        initTournamentOverRallPrizeList();
        initAnnounceList();
        initVipChangeShowList();
        initThemesList();
        initEmojiUtf8Data();
        initChatFilterData();
        initLotteryCombo();
        initLotteryInfo();
        initCoinBankDic();
        initLuckyBox();
        initPachislotSettingDic();
        initPachiSlotRewardDataDic();
        initPachiSlotSymbolDataDic();
        initPachiSlotSoundDataDic();
        initBingoGroupInfoList();
        initBingoLinesList();
        initBingoItemPackList();
        initBingoPrizeList();
        initBingoItemTypeDataList();
        initInvestmentRewardDataDic();
        initScratchDic();
        initDailyRankDataDic();
        initDailyRankIconDataDic();
        initSlotAnimationSettingDataDic();
        initSlotAnimationPlayDataDic();
        initHorseDataList();
    }

    /// <summary>
    /// Builds the instance on first access and returns that same object afterwards, unless a later
    /// constructor call replaces it.
    /// </summary>
    public static cs_xml_data getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_xml_data();
            }

            return _instance;
        }
    }

    /// <summary>
    /// False from initXMLData until XMLReadFinish. The setter lets callers change the flag directly
    /// without releasing anything.
    /// </summary>
    public bool isXMLReadFinish
    {
        get
        {
            return _is_xml_read_finish;
        }
        set
        {
            _is_xml_read_finish = value;
        }
    }

    /// <summary>
    /// Write-only. The value only appears in error messages written during the following loads.
    /// </summary>
    public string setCurFileName
    {
        set
        {
            _curFileName = value;
        }
    }

    /// <summary>
    /// Must run before any load method. It creates the document and fresh temporary maps, then
    /// empties the tables loaded earlier so that a full reload starts from nothing.
    /// </summary>
    public void initXMLData()
    {
        _xmlDoc = new System.Xml.XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities that the data text
        // refers to.
        _xmlDoc.XmlResolver = null;
        _ignoreAttributeEmptyValue = false;
        // Fresh maps are needed because XMLReadFinish sets them to null, and initAliasDic and
        // initDefineDic add entries without checking for null.
        _tempXmlAliasDic = new System.Collections.Generic.Dictionary<string, string>();
        _tempXmlDefineDic = new System.Collections.Generic.Dictionary<string, int>();
        _tempXmlDefineLongDic = new System.Collections.Generic.Dictionary<string, long>();
        // Several of these clear methods, such as clearQuestData, clearAllActivityBtnDic and
        // clearBetSettingData, have no null guard and rely on the constructor having allocated
        // their containers.
        clearQuestData();
        clearVer();
        clearLobbyData();
        clearItemData();
        clearAchData();
        clearSlotData();
        clearLevelData();
        clearVipBuffer();
        clearStringBuffer();
        clearAllActivityBtnDic();
        clearBetSettingData();
#region 道具卡
        clearItemCardData();
#endregion
        clearWheelReward();
        clearAnnounceData();
        clearThemesData();
        clearTournamentPrizeBuffer();
        clearTournamentDataBuffer();
        clearLotteryCombo();
        clearLotteryInfo();
        clearVipChangeShow();
        clearEmojiUtf8Data();
        clearChatFilterData();
        clearCoinBankData();
        clearLuckyBox();
        clearTournamentOverRallPrizeBuffer();
        // The club containers are created only by their load methods, so these two clear methods
        // skip a null container instead of logging.
        ClearClubSetting();
        ClearClubRankRewardData();
        clearPachiSlotSetting();
        clearPachiSlotRewardData();
        clearPachiSlotSymbolData();
        clearPachiSlotSoundData();
        clearBingoLinesList();
        clearBingoGroupInfoList();
        clearBingoItemPackList();
        clearBingoPrizeList();
        clearBingoItemTypeDataList();
        clearInvestmentRewardData();
        clearScratchData();
        clearDailyRankData();
        clearDailyRankIconData();
        clearSlotAnimationSettingData();
        clearSlotAnimationPlayData();
        clearHorseDataList();
        // Resetting here makes isXMLReadFinish report false while the reload is in progress.
        _curFileName = string.Empty;
        _is_xml_read_finish = false;
    }

    /// <summary>
    /// Marks loading as finished and drops the document and temporary maps to free them. Loaded
    /// tables stay available, but any load method called afterwards throws at _xmlDoc until
    /// initXMLData runs again.
    /// </summary>
    public void XMLReadFinish()
    {
        _curFileName = string.Empty;
        _is_xml_read_finish = true;

        if (_xmlDoc != null)
        {
            // RemoveAll empties the node tree before the reference is dropped.
            _xmlDoc.RemoveAll();
            _xmlDoc = null;
        }

        if (_tempXmlAliasDic != null)
        {
            _tempXmlAliasDic.Clear();
            _tempXmlAliasDic = null;
        }

        if (_tempXmlDefineDic != null)
        {
            _tempXmlDefineDic.Clear();
            _tempXmlDefineDic = null;
        }

        if (_tempXmlDefineLongDic != null)
        {
            _tempXmlDefineLongDic.Clear();
            _tempXmlDefineLongDic = null;
        }
    }

    /// <summary>
    /// Swaps new text into the shared document and resets the per-file state. LoadXml throws
    /// XmlException on malformed text. Clearing the alias and define maps stops one file's names
    /// from resolving in the next file; a DEFINE from the slot file, for example, has no effect on
    /// the VIP file.
    /// </summary>
    void initXmlDoc(string xml, bool ignoreAttributeEmptyValue = false)
    {
        // When the document is null, nothing is loaded and the empty-value flag keeps the previous
        // file's setting.
        if (_xmlDoc != null)
        {
            _xmlDoc.RemoveAll();
            _xmlDoc.LoadXml(xml);

            if (_tempXmlAliasDic != null && _tempXmlAliasDic.Count > 0)
            {
                _tempXmlAliasDic.Clear();
            }

            if (_tempXmlDefineDic != null && _tempXmlDefineDic.Count > 0)
            {
                _tempXmlDefineDic.Clear();
            }

            if (_tempXmlDefineLongDic != null && _tempXmlDefineLongDic.Count > 0)
            {
                _tempXmlDefineLongDic.Clear();
            }

            // Every later SafeGetXmlAttribute call uses this setting until the next initXmlDoc.
            _ignoreAttributeEmptyValue = ignoreAttributeEmptyValue;
        }
    }

    /// <summary>
    /// Every attribute of every ALIAS element becomes one alias entry. For example, &lt;ALIAS
    /// item="goods" id="gid"/&gt; maps "item" to "goods" and "id" to "gid", so rows are selected by
    /// the element name goods and their id is read from attribute gid. The same attribute name in
    /// two ALIAS elements makes Add throw ArgumentException.
    /// </summary>
    void initAliasDic(System.Xml.XmlNodeList list)
    {
        // Clears again so that a second call within one file replaces the alias set instead of
        // merging into it.
        if (_tempXmlAliasDic != null && _tempXmlAliasDic.Count > 0)
        {
            _tempXmlAliasDic.Clear();
        }

        // Each node is cast to XmlElement; SelectNodes by element name returns only elements, so
        // the cast holds for the lists passed in here.
        foreach (System.Xml.XmlElement eElmt in list)
        {
            System.Xml.XmlAttributeCollection xmlAttributeCollection = eElmt.Attributes;

            foreach (System.Xml.XmlAttribute attribute in xmlAttributeCollection)
            {
                _tempXmlAliasDic.Add(attribute.Name, attribute.Value);
            }
        }
    }

    /// <summary>
    /// Each attribute of each DEFINE element that parses as an int becomes a named constant. For
    /// example, &lt;DEFINE LV_MAX="99" TAG="x"/&gt; stores LV_MAX as 99 and logs TAG unless
    /// ignoreCanNotConverted is set. A name repeated across DEFINE elements makes Add throw.
    /// </summary>
    void initDefineDic(System.Xml.XmlNodeList list, bool ignoreCanNotConverted = false)
    {
        if (_tempXmlDefineDic != null && _tempXmlDefineDic.Count > 0)
        {
            _tempXmlDefineDic.Clear();
        }

        foreach (System.Xml.XmlElement eElmt in list)
        {
            int tryInt;
            System.Xml.XmlAttributeCollection xmlAttributeCollection = eElmt.Attributes;

            foreach (System.Xml.XmlAttribute attribute in xmlAttributeCollection)
            {
                // int.TryParse accepts an optional sign and digits only, so values such as 1.5 or
                // 1,000 are rejected and logged.
                if (int.TryParse(attribute.Value, out tryInt))
                {
                    _tempXmlDefineDic.Add(attribute.Name, tryInt);
                }
                else if (!ignoreCanNotConverted)
                {
                    UnityEngine.Debug.LogError("File :" + _curFileName + ", " + attribute.Name + " 的數值無法轉換：" + attribute.Value);
                }
            }
        }
    }

    /// <summary>
    /// Same as initDefineDic but for long, so a value such as 3000000000, which overflows int, is
    /// kept here. loadDailyQuest calls both with the ignore switch, so such a value silently drops
    /// out of the int map while staying in the long map.
    /// </summary>
    void initDefineLongDic(System.Xml.XmlNodeList list, bool ignoreCanNotConverted = false)
    {
        if (_tempXmlDefineLongDic != null && _tempXmlDefineLongDic.Count > 0)
        {
            _tempXmlDefineLongDic.Clear();
        }

        foreach (System.Xml.XmlElement eElmt in list)
        {
            long tryInt;
            System.Xml.XmlAttributeCollection xmlAttributeCollection = eElmt.Attributes;

            foreach (System.Xml.XmlAttribute attribute in xmlAttributeCollection)
            {
                if (long.TryParse(attribute.Value, out tryInt))
                {
                    _tempXmlDefineLongDic.Add(attribute.Name, tryInt);
                }
                else if (!ignoreCanNotConverted)
                {
                    UnityEngine.Debug.LogError("File :" + _curFileName + ", " + attribute.Name + " 的數值無法轉換：" + attribute.Value);
                }
            }
        }
    }

    /// <summary>
    /// Reads one attribute by its logical name. If the current file aliases that name, the aliased
    /// attribute is read; otherwise the name is used as written. For example, with ALIAS id="gid",
    /// SafeGetXmlAttribute&lt;int&gt;(row, "id") reads row's gid attribute. A null element or an
    /// empty alias value logs an error and returns default(T).
    /// </summary>
    T SafeGetXmlAttribute<T>(System.Xml.XmlElement xml, string attributeName, char character = ',')
    {
        if (xml != null)
        {
            //using alias name
            if (_tempXmlAliasDic != null && _tempXmlAliasDic.Count > 0 && _tempXmlAliasDic.ContainsKey(attributeName))
            {
                string aliasName = _tempXmlAliasDic[attributeName];
                if (!string.IsNullOrEmpty(aliasName))
                {
                    return SafeGetAttribute<T>(xml, aliasName, character);
                }
                else
                {
                    // After this log, control falls through to the element error log below and
                    // returns default(T), not the unaliased attribute.
                    UnityEngine.Debug.LogError("attributeName to aliasName error");
                }
            }
            //using real name
            else
            {
                return SafeGetAttribute<T>(xml, attributeName, character);
            }
        }

        // Both the null-element case and the empty-alias case end here, with 0, false or null
        // depending on T.
        UnityEngine.Debug.LogError("File :" + _curFileName + ", XmlElement xml error");

        return default(T);
    }

    /// <summary>
    /// Converts one attribute's text to T. XmlElement.GetAttribute returns an empty string for a
    /// missing attribute, so missing and empty values are handled as one case. The supported types
    /// are string, int, long, uint, int[], double, bool, byte and Vector3; any other T is logged
    /// and returns default(T). In each branch the converted value already has type T, so ChangeType
    /// only hands it back as T.
    /// </summary>
    T SafeGetAttribute<T>(System.Xml.XmlElement xml, string attributeName, char character = ',')
    {
        string result = xml.GetAttribute(attributeName);

        if (!string.IsNullOrEmpty(result))
        {
            if (typeof(T) == typeof(string))
            {
                // Strings are returned exactly as read, with no trimming.
                return (T)System.Convert.ChangeType(result, typeof(T));
            }
            else if (typeof(T) == typeof(int))
            {
                int v = 0;

                // A number is tried first and a DEFINE name second. For example, "LV_MAX" with
                // DEFINE LV_MAX="50" gives 50, while "abc" with no such define falls to the format
                // log below and gives 0.
                if (int.TryParse(result, out v))
                {
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (_tempXmlDefineDic.ContainsKey(result))
                {
                    v = _tempXmlDefineDic[result];
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
            }
            else if (typeof(T) == typeof(long))
            {
                long v = 0;

                // Same order as for int, using the long define map, which is empty for every file
                // except the daily quest file.
                if (long.TryParse(result, out v))
                {
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (_tempXmlDefineLongDic.ContainsKey(result))
                {
                    v = _tempXmlDefineLongDic[result];
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
            }
            else if (typeof(T) == typeof(uint))
            {
                uint v = 0;
                // There is no define fallback for uint, and a negative value such as "-1" fails to
                // parse, so it is logged and returns 0.
                if (uint.TryParse(result, out v))
                {
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
            }
            else if (typeof(T) == typeof(int[]))
            {
                int[] intlist = null;

                // Splits on the given character and parses every part with int.Parse. "3,5,8"
                // becomes {3,5,8}, but any non-numeric part, including the empty middle of "1,,2",
                // throws FormatException out of the load instead of being logged.
                string[] tmp = result.Split(character);
                intlist = new int[tmp.Length];
                for (int i = 0; i < intlist.Length; i++)
                {
                    intlist[i] = int.Parse(tmp[i]);
                }
                return (T)System.Convert.ChangeType(intlist, typeof(T));
            }
            else if (typeof(T) == typeof(double))
            {
                // double.TryParse uses the current culture, so the decimal separator in the file
                // must match it.
                double v = 0.0f;

                if (double.TryParse(result, out v))
                {
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
            }
            else if (typeof(T) == typeof(bool))
            {
                bool v = false;

                // bool.TryParse accepts only "true" or "false", in any case; "1" fails, is logged,
                // and returns false.
                if (bool.TryParse(result, out v))
                {
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
            }
            else if (typeof(T) == typeof(byte))
            {
                byte v;
                // Any value containing "0x" has that text removed and the rest is read as
                // hexadecimal, so "0x1F" gives 31. Other values are read as decimal, so "200"
                // gives 200. A value over 255 makes Convert.ToByte throw OverflowException, which
                // is not caught here.
                if (result.Contains("0x"))
                {
                    v = System.Convert.ToByte(result.Replace("0x", string.Empty), 16);
                }
                else
                {
                    v = System.Convert.ToByte(result);
                }

                return (T)System.Convert.ChangeType(v, typeof(T));
            }
            else if (typeof(T) == typeof(UnityEngine.Vector3))
            {
                // Parsed by StringToVector3, which throws when the text has fewer than three
                // comma-separated parts.
                return (T)System.Convert.ChangeType(StringToVector3(result), typeof(T));
            }
            else
            {
                UnityEngine.Debug.LogError("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Unknown Type");
                return default(T);
            }

            // Reached when a numeric or bool branch failed to parse. The raw value is logged, and
            // the result is 0, false, or the other type default.
            UnityEngine.Debug.LogError("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Format Incorrect, value = " + result);
            return default(T);
        }
        else
        {
            // With the ignore switch on, every supported type gets a zero-like value without any
            // log.
            if (_ignoreAttributeEmptyValue)
            {
                if (typeof(T) == typeof(string))
                {
                    // result is the empty string here, so string fields come out as "" rather than
                    // null.
                    return (T)System.Convert.ChangeType(result, typeof(T));
                }
                else if (typeof(T) == typeof(int))
                {
                    int v = 0;
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(long))
                {
                    long v = 0;
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(uint))
                {
                    uint v = 0;
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(int[]))
                {
                    // A missing list becomes a two-element array {0,0}, not an empty array, so
                    // callers reading index 0 or 1 get 0.
                    int[] intlist = new int[2];
                    return (T)System.Convert.ChangeType(intlist, typeof(T));
                }
                else if (typeof(T) == typeof(double))
                {
                    double v = 0.0f;
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(bool))
                {
                    bool v = false;
                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(byte))
                {
                    byte v = 0x00;

                    return (T)System.Convert.ChangeType(v, typeof(T));
                }
                else if (typeof(T) == typeof(UnityEngine.Vector3))
                {
                    // A default-constructed Vector3 is (0, 0, 0).
                    UnityEngine.Vector3 vector3 = new UnityEngine.Vector3();
                    return (T)System.Convert.ChangeType(vector3, typeof(T));
                }
                else
                {
                    // An unsupported T is still logged even when empty values are being ignored.
                    UnityEngine.Debug.LogError("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Unknown Type");
                    return default(T);
                }
            }
            else
            {
                // With the switch off, a missing value is logged and default(T) is returned. For
                // files loaded this way, missing strings and int lists come back as null.
                UnityEngine.Debug.LogError("File :" + _curFileName + ", Get XML attrubute \"" + attributeName + "\" Empty Value, Return default value");
                return default(T);
            }
        }
    }
    #endregion

    #region 乾淨版本ver集合-music.xml(cs_xml_music)
    /// <summary>
    /// File path to version number. getVer returns -1 for a path that is not listed.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> _xmlVerDic = null; //Ver

    void initVicDic()
    {
        _xmlVerDic = new System.Collections.Generic.Dictionary<string, int>();
    }

    /// <summary>
    /// Expects a root &lt;data&gt; element whose child groups each carry a ver attribute and
    /// contain elements with a path attribute; every path takes its group's version. For example,
    /// &lt;data&gt;&lt;g ver="7"&gt;&lt;f path="a.xml"/&gt;&lt;f
    /// path="b.xml"/&gt;&lt;/g&gt;&lt;/data&gt; gives a.xml 7 and b.xml 7. Attributes are read
    /// directly with int.Parse, so a missing or non-numeric ver throws FormatException.
    /// </summary>
    public void loadVer(string xml)
    {
        initXmlDoc(xml);

        // SelectSingleNode("data") on the document selects the root element only if it is named
        // data; for any other root it returns null and ChildNodes throws NullReferenceException.
        System.Xml.XmlNodeList list = _xmlDoc.SelectSingleNode("data").ChildNodes;
        // Every child node is cast to XmlElement, so comments or text nodes between groups or
        // entries throw InvalidCastException.
        foreach (System.Xml.XmlElement items in list)
        {
            foreach (System.Xml.XmlElement item in items.ChildNodes)
            {
                // The group's ver is parsed again for each entry, so a group without entries never
                // has its ver checked.
                addVer(item.GetAttribute("path"), int.Parse(items.GetAttribute("ver")));
            }
        }
    }

    private void addVer(string path, int ver)
    {
        if (_xmlVerDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVerDic is null");
            return;
        }

        // A path listed twice makes Add throw ArgumentException and stops the rest of the load.
        _xmlVerDic.Add(path, ver);
    }

    /// <summary>
    /// Returns -1 both when the map is missing and when the path is unknown; only the unknown-path
    /// case is logged as a warning.
    /// </summary>
    public int getVer(string path)
    {
        if (_xmlVerDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVerDic is null");
            return -1;
        }

        if (!_xmlVerDic.ContainsKey(path))
        {
            UnityEngine.Debug.LogWarning(string.Format("_xmlVerDic unknow key {0}", path));
            return -1;
        }
        return _xmlVerDic[path];
    }

    public void clearVer()
    {
        if (_xmlVerDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVerDic is null");
            return;
        }

        _xmlVerDic.Clear();
    }
    #endregion

    #region 乾淨版本大廳機台ID資料-Lobby.xml(cs_xml_lobby_machine)
    //大廳機台ID資料-老虎機
    private System.Collections.Generic.Dictionary<int, cs_lobby_data_xml> _xmlLobbyDataDic = null;

    /// <summary>
    /// Sort_ID to Id. Because it is filled with Add, two lobby rows with the same Sort_ID make the
    /// load throw.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _sortid_to_id = null;

    /// <summary>
    /// Lobby Ids in file order; XmlLobbyMachineList hands out this same list, not a copy.
    /// </summary>
    private System.Collections.Generic.List<int> _xmlLobbyMachineList;

    public System.Collections.Generic.List<int> XmlLobbyMachineList
    {
        get { return _xmlLobbyMachineList; }
    }

    void initLobbyDic()
    {
        _xmlLobbyDataDic = new System.Collections.Generic.Dictionary<int, cs_lobby_data_xml>();
        _sortid_to_id = new System.Collections.Generic.Dictionary<int, int>();
        _xmlLobbyMachineList = new System.Collections.Generic.List<int>();
    }

    /// <summary>
    /// Reads /data/row with empty values ignored, so missing ints become 0 and strings become "".
    /// No ALIAS or DEFINE is read and initXmlDoc has just emptied both maps, so attribute names are
    /// used literally and int columns must hold plain numbers.
    /// </summary>
    public void loadLobby(string xml)
    {
        initXmlDoc(xml, true);
        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data/" + "row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_lobby_data_xml lobby_data = new cs_lobby_data_xml(
                SafeGetXmlAttribute<int>(item, "Id"),
                SafeGetXmlAttribute<string>(item, "Type"),
                SafeGetXmlAttribute<string>(item, "Theme"),
                SafeGetXmlAttribute<int>(item, "Sort_ID"),
                SafeGetXmlAttribute<int>(item, "Slot_ID"),
                SafeGetXmlAttribute<string>(item, "Top_Label"),
                SafeGetXmlAttribute<int>(item, "Exc_Param")
            );

            // The data dictionary is updated before the sort map. With empty values read as 0, two
            // rows without Sort_ID both give sort id 0, and the second one throws in addSortList
            // after its data was already stored.
            addLobbyData(lobby_data.getID, lobby_data);

            addSortList(lobby_data.getSort_id, lobby_data.getID);
        }
    }

    private void addLobbyData(int id, cs_lobby_data_xml lobby_data)
    {
        if (_xmlLobbyDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlLobbyDataDic is null");
            return;
        }

        // The dictionary Add runs first, so a duplicate Id throws before the list gains a second
        // copy.
        _xmlLobbyDataDic.Add(id, lobby_data);
        _xmlLobbyMachineList.Add(id);
    }

    public void clearLobbyData()
    {
        if (_xmlLobbyDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotDataDic is null");
            return;
        }

        _sortid_to_id.Clear();
        _xmlLobbyDataDic.Clear();
        _xmlLobbyMachineList.Clear();
    }

    /// <summary>
    /// Returns null for an unknown id and logs only when GameConfig.DEBUG is set.
    /// </summary>
    public cs_lobby_data_xml getLobbyData(int id)
    {
        if (_xmlLobbyDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlLobbyDataDic is null");
            return null;
        }

        if (!_xmlLobbyDataDic.ContainsKey(id))
        {
			if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlLobbyDataDic unknow key {0}", id));
            return null;
        }

        return _xmlLobbyDataDic[id];
    }

    private void addSortList(int sort_id, int id)
    {
        if (_sortid_to_id == null)
        {
            UnityEngine.Debug.LogError("_sortid_to_id is null");
            return;
        }

        _sortid_to_id.Add(sort_id, id);
    }

    /// <summary>
    /// Uses the indexer directly, so an unknown sort id throws KeyNotFoundException instead of
    /// returning a marker value like the other getters.
    /// </summary>
    public int SortIDgetID(int sort_id)
    {
        return _sortid_to_id[sort_id];
    }
    #endregion

    #region 乾淨版本道具資料-item.xml(cs_xml_item)
    //禮物資料-背包道具
    private System.Collections.Generic.Dictionary<int, cs_item_data_xml> _xmlItemDataDic = null;

    void initItmeDic()
    {
        _xmlItemDataDic = new System.Collections.Generic.Dictionary<int, cs_item_data_xml>();
    }

    /// <summary>
    /// Reads ALIAS and DEFINE, then selects the elements named by the alias "item". Only rows whose
    /// type is 300 or 301 are built and stored; every other row is skipped after its type is read.
    /// </summary>
    public void loadItem(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        // Throws KeyNotFoundException when the file's ALIAS has no item entry.
        System.Xml.XmlNodeList tempItemList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["item"]);
        foreach (System.Xml.XmlElement item in tempItemList)
        {
            int itemType = SafeGetXmlAttribute<int>(item, "type");
            //只開放現金禮物(300顆粒,301團圓)
            if (itemType == 300 || itemType == 301)
            {
                // The literal zero arguments are fixed values, not read from the file.
                cs_item_data_xml item_data = new cs_item_data_xml(
                    SafeGetXmlAttribute<int>(item, "id"),
                    SafeGetXmlAttribute<int>(item, "icon"),
                    0,
                    0,
                    SafeGetXmlAttribute<string>(item, "name"),
                    itemType,
                    0,
                    SafeGetXmlAttribute<int>(item, "param1"),
                    SafeGetXmlAttribute<int>(item, "param2"),
                    0,
                    SafeGetXmlAttribute<int>(item, "unlock_level"),
                    SafeGetXmlAttribute<int>(item, "log_level"),
                    SafeGetXmlAttribute<string>(item, "comment")
                );
                addItemData(item_data.getID, item_data);
            }
        }
    }

    /// <summary>
    /// Checks the type again, so only types 300 and 301 reach the map. A repeated item id makes Add
    /// throw.
    /// </summary>
    private void addItemData(int item_id, cs_item_data_xml item_data)
    {
        if (_xmlItemDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlItemDataDic is null");
            return;
        }

        if (item_data.getType == 300 || item_data.getType == 301)
            _xmlItemDataDic.Add(item_id, item_data);
    }

    /// <summary>
    /// Returns null for an unknown id without logging.
    /// </summary>
    public cs_item_data_xml getItemData(int proto_id)
    {
        if (_xmlItemDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlItemDataDic is null");
            return null;
        }

        if (!_xmlItemDataDic.ContainsKey(proto_id))
        {
            return null;
        }

        return _xmlItemDataDic[proto_id];
    }

    /// <summary>
    /// 雙福分開的 dict
    /// </summary>
    /// <param name="item_proto"></param>
    /// <param name="item_count"></param>
    /// <returns></returns>
    public string getGiftNameString(int item_proto, double item_count)
    {
        // Builds text of the form "name X count". A positive proto takes the item's name from the
        // item map, -1 takes string 1264, and any other value gives an empty result. For example,
        // an item named Rose with count 3 gives "Rose X 3", and a count of 2.5 prints as "2.5". An
        // unknown positive id also gives an empty result. For -1 the result is never empty,
        // because getStr falls back to the text "1264".
        string item_name = string.Empty;
        //只開放現金禮物(300顆粒,301團圓)
        if (item_proto > 0)
        {
            cs_item_data_xml item_data = getItemData(item_proto);
            if (item_data != null)
                item_name = item_data.getName;
        }
        else if (item_proto == -1)
        {
            item_name = getStr(1264);
        }

        if (item_name != string.Empty)
        {
            return item_name + " X " + item_count;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Counts only the stored gift items of types 300 and 301, not every row in the file.
    /// </summary>
    public int getItemNumber()
    {
        return _xmlItemDataDic.Count;
    }

    public void clearItemData()
    {
        if (_xmlItemDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlItemDataDic is null");
            return;
        }

        _xmlItemDataDic.Clear();
    }
    #endregion

    #region 乾淨版本成就資料-(achievement.xml)
    //成就 資料
    private System.Collections.Generic.Dictionary<int, cs_achievement_data_xml> _xmlAchDataDic = null;
    /// <summary>
    /// Per main type, the number of achievements that passed every filter but were closed for the
    /// current environment.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _closedAchCount = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Per main type, the number of achievements that passed the filters, closed or not.
    /// UpdateClosedMainType compares these counts with the closed counts.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _totalAchCount = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Highest stored achievement id. Closed achievements do not raise it, and clearAchData does
    /// not reset it, so it can keep a value from an earlier load.
    /// </summary>
    private int _maxID = 0;
    /// <summary>
    /// Created once by the field initializer; loadAch calls its init after every achievement load.
    /// </summary>
    private cs_achievement_container _achContainer = new cs_achievement_container();

    public int getAchMaxID
    {
        get { return _maxID; }
    }

    void initAchDic()
    {
        _xmlAchDataDic = new System.Collections.Generic.Dictionary<int, cs_achievement_data_xml>();
    }

    /// <summary>
    /// Reads ALIAS and DEFINE, selects the rows named by the alias "achievement", builds each
    /// record with its ten rule parameters and passes it through the filters in addAchData. The
    /// display order is pruned and the container initialised only after the loop, because the
    /// per-type counts are complete only then.
    /// </summary>
    public void loadAch(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempAchievementList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["achievement"]);
        foreach (System.Xml.XmlElement item in tempAchievementList)
        {
            //成就 資料
            cs_achievement_data_xml ach_data = new cs_achievement_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "icon"),
                SafeGetXmlAttribute<int>(item, "main_type"),
                SafeGetXmlAttribute<string>(item, "sub_type"),
                SafeGetXmlAttribute<int>(item, "ach_level"),
                SafeGetXmlAttribute<int>(item, "sort_id"),
                SafeGetXmlAttribute<int>(item, "sort_id_tutorial"),
                SafeGetXmlAttribute<string>(item, "full_name"),
                SafeGetXmlAttribute<string>(item, "name"),
                SafeGetXmlAttribute<int>(item, "rule_type"),
                SafeGetXmlAttribute<string>(item, "reward_crown"),
                SafeGetXmlAttribute<int>(item, "reward_money"),
                SafeGetXmlAttribute<int>(item, "reward_exp"),
                SafeGetXmlAttribute<int>(item, "reward_itemid"),
                SafeGetXmlAttribute<int>(item, "reward_itemcount"),
                SafeGetXmlAttribute<int>(item, "ach_points"),
                SafeGetXmlAttribute<int>(item, "is_special"),
                SafeGetXmlAttribute<int>(item, "is_hide"),
                SafeGetXmlAttribute<int>(item, "is_close"),
                SafeGetXmlAttribute<string>(item, "description"),
                SafeGetXmlAttribute<int>(item, "ach_ctrl_type")
            );

            // rule_param1 to rule_param10 fill indices 0 to 9; with empty values ignored, a
            // missing parameter is 0.
            int[] param = new int[10];
            for (int i = 0; i < param.Length; i++)
            {
                string paramName = "rule_param" + (i + 1);
                param[i] = SafeGetXmlAttribute<int>(item, paramName);
            }

            ach_data.initRuleParam(param[0], param[1], param[2], param[3], param[4], param[5], param[6], param[7], param[8], param[9]);

            addAchData(ach_data.getID, ach_data);
        }

        // Must follow the row loop, since it reads the finished total and closed counts.
        UpdateClosedMainType();
        initAchContainer();
    }

    /// <summary>
    /// Removes a main type from cs_achievement_def.ACHI_UI_DISPLAY_ORDER when no achievement of
    /// that type survived the filters, or when every survivor was closed. For example, total 4 and
    /// closed 4 removes the type, total 4 and closed 1 keeps it, and a type with no total removes
    /// it. This edits the shared list in place, and nothing in this class adds a type back, so a
    /// later reload cannot restore it.
    /// </summary>
    private void UpdateClosedMainType()
    {
        List<int> needToClosed = new List<int>();

        foreach (int mainType in cs_achievement_def.ACHI_UI_DISPLAY_ORDER)
        {
            if (!_totalAchCount.ContainsKey(mainType))
            {
                needToClosed.Add(mainType);
                continue;
            }

            // A type with no closed achievements always stays.
            if (!_closedAchCount.ContainsKey(mainType))
            {
                continue;
            }

            if (_totalAchCount[mainType] == _closedAchCount[mainType])
            {
                needToClosed.Add(mainType);
                continue;
            }
        }

        // Removal happens in a second loop because removing from a List while a foreach enumerates
        // it throws InvalidOperationException.
        foreach (int closedType in needToClosed)
        {
            cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Remove(closedType);
        }
    }

    private void initAchContainer()
    {
        _achContainer.init();
    }
    public cs_achi_main_type_container getAchiMainTypeContainer(int mainType)
    {
        if (_achContainer != null)
        {
            return _achContainer.getMainTypeContainer(mainType);
        }
        return null;
    }
    public List<int> getAchMainTypeIDList()
    {
        return _achContainer.getMainTypeIDList();
    }

    /// <summary>
    /// Three gates decide whether an achievement is kept: an allowed main type, exclusion of set id
    /// ranges for main types 1, 2 and 4, and closing by environment. A record is stored only if it
    /// passes all three and is not closed. Rows dropped by the first two gates are not counted at
    /// all.
    /// </summary>
    private void addAchData(int ach_id, cs_achievement_data_xml ach_data)
    {
        if (_xmlAchDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlAchDataDic is null");
            return;
        }

        //的在cs_achievement,過濾<例行>和<經驗達人>相關成就[mainType和subType都要判斷]
        if (ach_data.getMainType != 1 && ach_data.getMainType != 2 && ach_data.getMainType != 4 &&
            ach_data.getMainType != 6 && ach_data.getMainType / 1000 != 6 && ach_data.getMainType / 1000 != 9 &&
            ach_data.getMainType != 7 && ach_data.getMainType != 8 && ach_data.getMainType != 10 &&
            ach_data.getMainType != 11 && ach_data.getMainType != 12 && ach_data.getMainType != 13)
        {
            // Reached for main types outside 1, 2, 4, 6, 7, 8, 10, 11, 12 and 13 whose integer
            // division by 1000 is neither 6 nor 9. So 6003 passes (6003/1000 = 6), 9120 passes,
            // and 600 is dropped (600/1000 = 0).
            return;
        }

        //幸運天使
        if (ach_data.getMainType == 1)
        {
            // For main type 1 this drops ids 33 to 36, 45, 47 to 433, 435 and 437.
            if ((ach_data.getID > 32 && ach_data.getID < 37) ||
                ach_data.getID == 45 || (ach_data.getID > 46 && ach_data.getID < 434) ||
                ach_data.getID == 435 || (ach_data.getID > 436 && ach_data.getID < 438))
                return;
        }

        //幸運女神
        if (ach_data.getMainType == 2)
        {
            // For main type 2 this drops ids 69, 70, 71 and 125 to 137.
            if ((ach_data.getID >= 125 && ach_data.getID < 138) || ach_data.getID == 69 ||
                ach_data.getID == 70 || ach_data.getID == 71)
                return;
        }

        //幸運霸主
        if (ach_data.getMainType == 4)
        {
            // For main type 4 this drops ids 242 to 244 and 311 to 323.
            if ((ach_data.getID >= 242 && ach_data.getID < 245) || (ach_data.getID >= 311 && ach_data.getID < 324))
                return;
        }

        bool bClose = false; //是否 關閉
        // is_close values 1 and 3 close an achievement in environments 0 to 3. Value 2 closes it
        // in environment 2, and in environment 1 unless GameConfig.BETA_TESTACH_OPEN is set. Any
        // other environment value leaves every achievement open, and is_close 0 never closes.
        switch (GameConfig.ENVIRONMENT)
        {
        case 0:
            if (ach_data.getIsClose == 1 || ach_data.getIsClose == 3)
            {
                bClose = true;
            }
            break;
        case 1:
            if(ach_data.getIsClose == 1 || ach_data.getIsClose == 3)
            {
                bClose = true;
            }
            if(!GameConfig.BETA_TESTACH_OPEN && ach_data.getIsClose == 2)
            {
                bClose = true;
            }
            break;
        case 2:
            if (ach_data.getIsClose == 1 || ach_data.getIsClose == 2 || ach_data.getIsClose == 3)
            {
                bClose = true;
            }
            break;
        case 3:
            if (ach_data.getIsClose == 1 || ach_data.getIsClose == 3)
            {
                bClose = true;
            }
            break;
        }

        // Counted before the closed check so the total includes closed achievements, which the
        // equality test in UpdateClosedMainType needs.
        CountAchMainType(ach_data.getMainType);

        // Closed achievements are counted and then discarded, so getAchData returns null for them.
        if (bClose)
        {
            AddCloseAch(ach_data.getMainType, ach_id);
            return;
        }

        // Only stored ids can raise the maximum.
        if (ach_id > _maxID)
        {
            _maxID = ach_id;
        }
        // A repeated achievement id makes Add throw and stops the load.
        _xmlAchDataDic.Add(ach_id, ach_data);
    }

    /// <summary>
    /// Returns null for unknown, filtered or closed ids without logging.
    /// </summary>
    public cs_achievement_data_xml getAchData(int ach_id)
    {
        if (_xmlAchDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlAchDataDic is null");
            return null;
        }

        if (!_xmlAchDataDic.ContainsKey(ach_id))
        {
            return null;
        }
        return _xmlAchDataDic[ach_id];
    }

    public int getAchNumber()
    {
        return _xmlAchDataDic.Count;
    }

    private void CountAchMainType(int mainType)
    {
        if (!_totalAchCount.ContainsKey(mainType))
        {
            _totalAchCount.Add(mainType, 0);
        }

        _totalAchCount[mainType]++;
    }

    /// <summary>
    /// Counts one closed achievement under its main type; this map holds counts only.
    /// </summary>
    private void AddCloseAch(int mainType, int achID)
    {
        if (!_closedAchCount.ContainsKey(mainType))
        {
            _closedAchCount.Add(mainType, 0);
        }
        _closedAchCount[mainType]++;
    }


    /// <summary>
    /// Empties the stored achievements and both count maps; the display order list and _maxID are
    /// left as they are.
    /// </summary>
    public void clearAchData()
    {
        if (_xmlAchDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlAchDataDic is null");
            return;
        }
        _xmlAchDataDic.Clear();
        _totalAchCount.Clear();
        _closedAchCount.Clear();
    }
    #endregion

    #region 乾淨版本今日推薦-daily_quest.xml(cs_xml_dailyQuest)
    private System.Collections.Generic.Dictionary<int, cs_dailyquest_xml> _xmlDailyQuestDic;

    void initDailyQuestDic()
    {
        _xmlDailyQuestDic = new System.Collections.Generic.Dictionary<int, cs_dailyquest_xml>();
    }

    /// <summary>
    /// Reads DEFINE into both the int and the long map, skipping unparsable values silently, so int
    /// and long columns can both name constants.
    /// </summary>
    public void loadDailyQuest(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList, true);
        initDefineLongDic(defineList, true);

        // Rows are the elements named by the alias "dayquiz_setting"; a missing alias throws
        // KeyNotFoundException.
        System.Xml.XmlNodeList tempDailyQuestList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["dayquiz_setting"]);
        foreach (System.Xml.XmlElement item in tempDailyQuestList)
        {
            cs_dailyquest_xml dailyquest_data = new cs_dailyquest_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "block"),
                SafeGetXmlAttribute<string>(item, "game_id"),
                SafeGetXmlAttribute<int>(item, "list_title_id"),
                SafeGetXmlAttribute<int>(item, "list_content_id"),
                SafeGetXmlAttribute<int>(item, "icon_id"),
                SafeGetXmlAttribute<int>(item, "reward_type"),
                SafeGetXmlAttribute<int>(item, "value"),
                SafeGetXmlAttribute<int>(item, "fix_theme_id")
            );

            // arg1 to arg6 are read as long into indices 0 to 5, but only arg1, arg2, arg3 and
            // arg6 are passed on to initParam.
            long[] param = new long[6];
			for (int i = 0; i < param.Length; i++)
            {
                string paramName = "arg" + (i + 1);
                param[i] = SafeGetXmlAttribute<long>(item, paramName);
            }
            
			dailyquest_data.initParam(param[0], param[1], param[2],param[5]);

            addDailyQuestData(dailyquest_data.getID, dailyquest_data);
        }
    }

    /// <summary>
    /// No null guard; a repeated id throws ArgumentException.
    /// </summary>
    private void addDailyQuestData(int id, cs_dailyquest_xml data)
    {
        _xmlDailyQuestDic.Add(id, data);
    }

    /// <summary>
    /// Uses the indexer, so an unknown id throws KeyNotFoundException.
    /// </summary>
    public cs_dailyquest_xml GetDailyQuestData(int id)
    {
        return _xmlDailyQuestDic[id];
    }

    public void clearQuestData()
    {
        _xmlDailyQuestDic.Clear();
    }
    #endregion

    #region 乾淨版本機台資料(cs_xml_slot)
    //機台資料-老虎機
    private System.Collections.Generic.Dictionary<int, cs_slots_data_xml> _xmlSlotDataDic = null;

    /// <summary>
    /// Bet id to slot id. Bet ids must be unique across slot rows, or the load throws.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _betID_to_slotID = null;

    /// <summary>
    /// Order to bet id. Orders must also be unique across rows.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _order_to_betID = null;

    /// <summary>
    /// Every slot id in file order, including slots that the machine lists leave out.
    /// </summary>
    private System.Collections.Generic.List<int> _xmlSlotList;
    /// <summary>
    /// Non-VIP slots chosen by the sp_state rule in addSlotData.
    /// </summary>
    private System.Collections.Generic.List<int> _xmlMachineList;
    private System.Collections.Generic.List<int> _xmlVipMachineList;

    /// <summary>
    /// Slots with a positive club hot value, sorted ascending by that value after each load.
    /// </summary>
    private System.Collections.Generic.List<int> _xmlHotMachineList;

    /// <summary>
    /// These properties hand out the live lists, so changes made by callers affect later lookups.
    /// </summary>
    public System.Collections.Generic.List<int> XmlSlotList
    {
        get
        {
            return _xmlSlotList;
        }
    }

    public System.Collections.Generic.List<int> XmlMachineList
    {
        get
        {
            return _xmlMachineList;
        }
    }

    public System.Collections.Generic.List<int> XmlVipMachineList
    {
        get
        {
            return _xmlVipMachineList;
        }
    }

    public System.Collections.Generic.List<int> XmlHotMachineList
    {
        get
        {
            return _xmlHotMachineList;
        }
    }

    void initSlotDic()
    {
        _xmlSlotDataDic = new System.Collections.Generic.Dictionary<int, cs_slots_data_xml>();
        _betID_to_slotID = new System.Collections.Generic.Dictionary<int, int>();
        _order_to_betID = new System.Collections.Generic.Dictionary<int, int>();
        _xmlSlotList = new System.Collections.Generic.List<int>();
        _xmlMachineList = new System.Collections.Generic.List<int>();
        _xmlVipMachineList = new System.Collections.Generic.List<int>();
        _xmlHotMachineList = new System.Collections.Generic.List<int>();
    }

    /// <summary>
    /// Reads ALIAS and DEFINE, then one record per element named by the alias "slots", fills its
    /// paytable and string extras, and registers it in the dictionary, the id lists and both maps.
    /// Empty values are ignored, so a missing bet or order becomes 0, and a second row missing the
    /// same field throws from the map's Add.
    /// </summary>
    public void loadSlot(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempSlotsList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["slots"]);
        foreach (System.Xml.XmlElement item in tempSlotsList)
        {
            cs_slots_data_xml slot_data = new cs_slots_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<string>(item, "theme"),
                SafeGetXmlAttribute<int>(item, "mac_type"),
                SafeGetXmlAttribute<int>(item, "sp_state"),
                SafeGetXmlAttribute<int>(item, "bet"),
                SafeGetXmlAttribute<int>(item, "order"),
                SafeGetXmlAttribute<int>(item, "level"),
                SafeGetXmlAttribute<int>(item, "symbol"),
                SafeGetXmlAttribute<int>(item, "reel"),
                SafeGetXmlAttribute<int>(item, "row"),
                SafeGetXmlAttribute<int>(item, "line"),
                SafeGetXmlAttribute<int>(item, "bigwin_mul_copper"),
                SafeGetXmlAttribute<int>(item, "bigwin_mul_silver"),
                SafeGetXmlAttribute<int>(item, "tournament_id"),
                SafeGetXmlAttribute<int>(item, "tournament_machine"),
                SafeGetXmlAttribute<int>(item, "vip_machine"),
                SafeGetXmlAttribute<int>(item, "vip_lv"),
                SafeGetXmlAttribute<int>(item, "club_hot"),
                SafeGetXmlAttribute<int>(item, "bonus_game_type"),
                SafeGetXmlAttribute<int>(item, "scatter"),
                SafeGetXmlAttribute<int>(item, "bonus"),
                SafeGetXmlAttribute<int>(item, "amountpay1shownum"),
                SafeGetXmlAttribute<int>(item, "delayplaypayouttime")
            );

            // paytable1 to paytable10 fill indices 0 to 9; missing entries become "".
            string[] paytable = new string[10];
            for (int i = 0; i < paytable.Length; i++)
            {
                string paramName = "paytable" + (i + 1);
                paytable[i] = SafeGetXmlAttribute<string>(item, paramName);
            }

            slot_data.initPaytableInfo(paytable);

            string amountpay1 = string.Empty;
            amountpay1 = SafeGetXmlAttribute<string>(item, "amountpay1");
            slot_data.initAmountPayData(amountpay1);

            string earlyplaysymbol = string.Empty;
            earlyplaysymbol = SafeGetXmlAttribute<string>(item, "earlyplaysymbol");
            slot_data.initEarlyPlaySymbolData(earlyplaysymbol);

            string symbollist = string.Empty;
            symbollist = SafeGetXmlAttribute<string>(item, "symbol_list");
            slot_data.initSymbolListData(symbollist);

            // Called in this order, so a duplicate bet or order throws after the slot has already
            // entered the dictionary and id lists.
            addSlotData(slot_data.getID, slot_data);
            addMapList(slot_data.getBet, slot_data.getID);
            addMapList2(slot_data.getOrder, slot_data.getBet);
        }

        // Runs after all rows are added, so the indexer finds every id in the list. ClubHot values
        // 3, 1 and 2 end up ordered 1, 2, 3. List.Sort is not stable, so slots with equal values
        // may swap places.
        _xmlHotMachineList.Sort(delegate(int x, int y) {
            int dataX = _xmlSlotDataDic[x].ClubHot;
            int dataY = _xmlSlotDataDic[y].ClubHot;
            if (dataX < dataY)
                return -1;
            else if (dataX > dataY)
                return 1;
            else
                return 0;
        });
    }

    /// <summary>
    /// Null or "" gives 0; any other text goes to int.Parse, which throws FormatException for
    /// non-numeric input.
    /// </summary>
    public int initStringDataToInt(string info)
    {
        if (string.IsNullOrEmpty(info))
            return 0;

        return int.Parse(info);
    }

    /// <summary>
    /// Number of slot records, which is not necessarily the largest slot id.
    /// </summary>
    public int getSlotMaxNum()
    {
        return _xmlSlotDataDic.Count;
    }

    /// <summary>
    /// Every slot goes into _xmlSlotList and the dictionary, and a positive ClubHot also adds it to
    /// the hot list. VIP slots enter the VIP list unless sp_state is 3. Non-VIP slots enter the
    /// machine list unless sp_state is 3, though machine type 3 is let in anyway: a non-VIP slot
    /// with sp_state 3 is listed for type 3 and left out for type 1.
    /// </summary>
    private void addSlotData(int slot_id, cs_slots_data_xml slot_data)
    {
        if (_xmlSlotDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotDataDic is null");
            return;
        }

        // The list gains the id before the dictionary Add can throw on a duplicate id.
        _xmlSlotList.Add(slot_id);
        _xmlSlotDataDic.Add(slot_id, slot_data);

        if (slot_data.ClubHot > 0)
        {
            _xmlHotMachineList.Add(slot_id);
        }

        if (slot_data.getIsVip > 0)
        {
            if (slot_data.getSpState != 3) //特殊機台不出現在Add裡
            {
                _xmlVipMachineList.Add(slot_id);
            }
        }
        else
        {
            if (slot_data.getSpState != 3 || slot_data.getMachineType == 3) //特殊機台不出現在Add裡(扣掉秋月詩)
            {
                _xmlMachineList.Add(slot_id);
            }
        }
    }

    private void addMapList(int bet_id, int slot_id)
    {
        if (_betID_to_slotID == null)
        {
            UnityEngine.Debug.LogError("_betID_to_slotID is null");
            return;
        }

        _betID_to_slotID.Add(bet_id, slot_id);
    }

    private void addMapList2(int order, int bet_id)
    {
        if (_order_to_betID == null)
        {
            UnityEngine.Debug.LogError("_order_to_betID is null");
            return;
        }
        _order_to_betID.Add(order, bet_id);
    }

    /// <summary>
    /// Returns null for an unknown id and logs only when GameConfig.DEBUG is set.
    /// </summary>
    public cs_slots_data_xml getSlotData(int slot_id)
    {
        if (_xmlSlotDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotDataDic is null");
            return null;
        }

        if (!_xmlSlotDataDic.ContainsKey(slot_id))
        {
			if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlSlotDataDic unknow key {0}", slot_id));
            return null;
        }

        return _xmlSlotDataDic[slot_id];
    }

	//拉霸1與2的0~2
	public int getSlotMachineType(int slot_id)
	{
        // -1 for an unknown slot, otherwise the stored machine type.
        cs_slots_data_xml data = getSlotData(slot_id);
        if (data != null)
            return data.getMachineType;

        return -1;
    }

    /// <summary>
    /// Returns -1 for an unknown bet id without logging.
    /// </summary>
    public int getSlotID(int bet_id)
    {
        if (_betID_to_slotID == null)
        {
            UnityEngine.Debug.LogError("_betID_to_slotID is null");
            return -1;
        }

        if (!_betID_to_slotID.ContainsKey(bet_id))
        {
            return -1;
        }

        return _betID_to_slotID[bet_id];
    }
    //取出最大值
    public int GetMaxSlotID()
    {
        // Only bet ids from 1 up to the number of entries are examined. With bet ids 1, 2 and 5,
        // only keys 1 to 3 are checked, so bet 5's slot is not considered. The result is 0 when
        // the map is empty.
        int max = 0;
        for (int i = 1; i <= _betID_to_slotID.Count; i++)
        {
            if (_betID_to_slotID.ContainsKey(i) == true)
            {
                if(max < _betID_to_slotID[i])
                    max = _betID_to_slotID[i];
            }
        }
        return max;
    }

    /// <summary>
    /// Reverse lookup from slot id to bet id by scanning values, so its cost grows with the number
    /// of slots.
    /// </summary>
    public int getBetID(int slot_id)
    {
        if (_betID_to_slotID == null)
        {
            UnityEngine.Debug.LogError("_betID_to_slotID is null");
            return -1;
        }

        if (!_betID_to_slotID.ContainsValue(slot_id))
        {
            // Slot ids missing from the map are treated specially: 10000, 20000, 30000, 40000,
            // 60000 and 80000 come back unchanged, and any id from 70000 to 79999 gives 70000. So
            // 70012, as built by getTournamentScratchIdByType for scratch id 12, maps to 70000.
            // Anything else is logged and gives -1.
            if (slot_id == 10000)
                return 10000;
            else if (slot_id == 20000)
                return 20000;
            else if (slot_id == 30000)
                return 30000;
            else if (slot_id == 40000)
                return 40000;
            else if (slot_id == 60000)
                return 60000;
            else if (slot_id >= 70000 && slot_id < 80000)
                return 70000;
            else if (slot_id == 80000)
                return 80000;
            else
            {
                UnityEngine.Debug.LogError("_betID_to_slotID unknow Value " + slot_id);
                return -1;
            }
        }

        // If several bet ids point to the same slot, the first one in enumeration order is
        // returned.
        foreach (System.Collections.Generic.KeyValuePair<int, int> indexedValue in _betID_to_slotID)
        {
            if (indexedValue.Value == slot_id)
            {
                return indexedValue.Key;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns -1 for an order that was never loaded.
    /// </summary>
    public int getBetIDByOrder(int order)
    {
        if (_order_to_betID == null)
        {
            UnityEngine.Debug.LogError("_order_to_betID is null");
            return -1;
        }

        if (_order_to_betID.ContainsKey(order))
        {
            return _order_to_betID[order];
        }

        return -1;
    }

    /// <summary>
    /// Returns -1 for an unknown slot; getSlotData logs only in DEBUG.
    /// </summary>
    public int getOrder(int slot_id)
    {
        cs_slots_data_xml data = getSlotData(slot_id);
        if (data != null)
            return data.getOrder;

        return -1;
    }

    /// <summary>
    /// The full name is string id 3000 plus the slot id, so slot 25 reads string 3025. When that
    /// string is missing, getStr logs and returns the text "3025".
    /// </summary>
    public string getSlotsFullGameNameBySlotsDataID(int slot_id)
    {
        string str = getStr(3000 + slot_id);
        if (str == null)
        {
            UnityEngine.Debug.LogError("GameData::getSlotsFullGameNameBySlotsDataID - Theme name does not be defined in string.");
            return "undefined";
        }

        return str;
    }

    /// <summary>
    /// The short name is string id 4000 plus the slot id, so slot 25 reads string 4025.
    /// </summary>
    public string getSlotsShortGameNameBySlotsDataID(int slot_id)
    {
        string str = getStr(4000 + slot_id);
        if (str == null)
        {
            UnityEngine.Debug.LogError("GameData::getSlotsShortGameNameBySlotsDataID - Theme name does not be defined in string.");
            return "undefined";
        }

        return str;
    }

    public string getSlotsFullGameNameByBet(int bet_id)
    {
        // An unknown bet gives slot id -1, getSlotData(-1) returns null, and the method answers
        // "NoData".
        cs_slots_data_xml data = getSlotData(getSlotID(bet_id));

        if (data == null)
        {
            return "NoData";
        }
        return getSlotsFullGameNameBySlotsDataID(data.getID);
    }

    public string getSlotsShortGameNameByBet(int bet_id)
    {
        // Same chain as the full-name version, ending in the short-name string.
        cs_slots_data_xml data = getSlotData(getSlotID(bet_id));

        if (data == null)
        {
            return "NoData";
        }
        return getSlotsShortGameNameBySlotsDataID(data.getID);
    }

    //製作一個指賽事的buildInfo
    public System.Collections.Generic.List<int> getTournamentSlotsBetIdByType(int tournament_type)
    {
        // Collects the bet ids of slots in the machine list and the VIP list whose tournament type
        // matches and whose tournament flag is 1, sorted ascending. Slots on neither list, such as
        // VIP slots with sp_state 3, never appear even when flagged.
        System.Collections.Generic.List<int> buildInfo = new System.Collections.Generic.List<int>();

        for (int i = 0; i < _xmlMachineList.Count; i++)
        {
            cs_slots_data_xml data = getSlotData(_xmlMachineList[i]);
            if (data != null && data.getTournamentType == tournament_type && data.getIsTournament == 1)
            {
                buildInfo.Add(data.getBet);

				if (GameConfig.DEBUG)
					UnityEngine.Debug.Log("競賽聽_" + tournament_type + " 機台bet_id 列表:" + data.getBet);
            }
        }

        for (int i = 0; i < _xmlVipMachineList.Count; i++)
        {
            cs_slots_data_xml data = getSlotData(_xmlVipMachineList[i]);
            if (data != null && data.getTournamentType == tournament_type && data.getIsTournament == 1)
            {
                buildInfo.Add(data.getBet);

				if (GameConfig.DEBUG)
					UnityEngine.Debug.Log("競賽聽(VIP)_" + tournament_type + " 機台bet_id 列表:" + data.getBet);
            }
        }

        buildInfo.Sort();

        return buildInfo;
    }

    public int isVipSlot(int slot_id)
    {
        // Returns 0 for an unknown slot, the same as a non-VIP slot.
        int isVip = 0;
        cs_slots_data_xml _slotData = getSlotData(slot_id);
        if (_slotData != null)
        {
            isVip = _slotData.getIsVip;
        }

        return isVip;
    }

    public int getBetIDByIsVipSlot(int isVipSlot)
    {
        // Scans the VIP list, so when several slots share the value the last one wins; -1 when
        // none matches.
        int VipBetID = -1;
        for (int i = 0; i < _xmlVipMachineList.Count; i++)
        {
            cs_slots_data_xml data = getSlotData(_xmlVipMachineList[i]);
            if (data != null && data.getIsVip == isVipSlot)
            {
                VipBetID = data.getBet;
            }
        }
        return VipBetID;
    }

    public int getSlotsVipLevel(int bet_id)
    {
        int Level = -1;

        // Bet ids at or above DefSlotID.UNKNOWN_NUMBER_PREFIX return -1 without any lookup.
        if (bet_id >= DefSlotID.UNKNOWN_NUMBER_PREFIX)
            return Level;

        // An unknown bet leads to getSlotData(-1), which returns null, so the result stays -1.
        cs_slots_data_xml data = getSlotData(getSlotID(bet_id));

        if (data != null)
        {
            Level = data.getVipLevel;
        }
        return Level;
    }

    public bool isNSMachine(int slot_id)
    {
        // The membership tests below are linear scans of the fixed DefSlotID arrays.
        for (int i = 0; i < DefSlotID.NS_MACHINE.Length; i++)
        {
            if (DefSlotID.NS_MACHINE[i] == slot_id)
                return true;
        }
        return false;
    }

    public bool isPSMachine(int slot_id)
    {
        for (int i = 0; i < DefSlotID.PS_MACHINE.Length; i++)
        {
            if (DefSlotID.PS_MACHINE[i] == slot_id)
                return true;
        }
        return false;
    }

    public bool isCSPRITEMachine(int slot_id)
    {
        for (int i = 0; i < DefSlotID.CSPRITE_MACHINE.Length; i++)
        {
            if (DefSlotID.CSPRITE_MACHINE[i] == slot_id)
                return true;
        }
        return false;
    }

    public bool isMario2(int slot_id)
    {
        for (int i = 0; i < DefSlotID.MARIO2.Length; i++)
        {
            if (DefSlotID.MARIO2[i] == slot_id)
                return true;
        }
        return false;
    }

    public bool isMatch4(int slot_id)
    {
        for (int i = 0; i < DefSlotID.MATCH4.Length; i++)
        {
            if (DefSlotID.MATCH4[i] == slot_id)
                return true;
        }
        return false;
    }

    public void clearSlotData()
    {
        // Each guard returns before anything is cleared, so a single null map leaves every
        // collection as it was; the constructor allocates them all.
        if (_xmlSlotDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotDataDic is null");
            return;
        }

        if (_betID_to_slotID == null)
        {
            UnityEngine.Debug.LogError("_betID_to_slotID is null");
            return;
        }

        if (_order_to_betID == null)
        {
            UnityEngine.Debug.LogError("_order_to_betID is null");
            return;
        }

        _xmlSlotDataDic.Clear();
        _xmlSlotList.Clear();
        _xmlMachineList.Clear();
        _xmlVipMachineList.Clear();
        _xmlHotMachineList.Clear();
        _betID_to_slotID.Clear();
        _order_to_betID.Clear();
    }
    #endregion

    #region 乾淨版本VIP轉盤彩蛋圖示-changeshow.xml(cs_xml_vipshow)
    /// <summary>
    /// Change-show rows in file order; one theme can own several rows, and lookups scan the whole
    /// list.
    /// </summary>
    private System.Collections.Generic.List<cs_changeshow_data_xml> _xmlVipChangeShowList = null;

    void initVipChangeShowList()
    {
        _xmlVipChangeShowList = new System.Collections.Generic.List<cs_changeshow_data_xml>();
    }

    /// <summary>
    /// Reads ALIAS and DEFINE and keeps every row named by the alias "changeshow", with no key, so
    /// repeated ids are allowed.
    /// </summary>
    public void loadVipChangeShow(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempSlotsList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["changeshow"]);
        foreach (System.Xml.XmlElement item in tempSlotsList)
        {
            cs_changeshow_data_xml changeshow_data = new cs_changeshow_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "theme_id"),
                SafeGetXmlAttribute<int>(item, "change_show_type"),
                SafeGetXmlAttribute<string>(item, "symbol_fake_1"),
                SafeGetXmlAttribute<int>(item, "symbol_true_1"),
                SafeGetXmlAttribute<string>(item, "symbol_fake_2"),
                SafeGetXmlAttribute<int>(item, "symbol_true_2"),
                SafeGetXmlAttribute<string>(item, "symbol_fake_3"),
                SafeGetXmlAttribute<int>(item, "symbol_true_3"),
                SafeGetXmlAttribute<int>(item, "sp_symbol_row"),
                SafeGetXmlAttribute<int>(item, "gb_show_trigger_1"),
                SafeGetXmlAttribute<string>(item, "m_param_1"),
                SafeGetXmlAttribute<string>(item, "m_param_2"),
                SafeGetXmlAttribute<string>(item, "m_param_3"),
                SafeGetXmlAttribute<string>(item, "m_param_4"),
                SafeGetXmlAttribute<string>(item, "m_param_5")
            );

            addVipChangeShowData(changeshow_data);
        }
    }

    private void addVipChangeShowData(cs_changeshow_data_xml data)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return;
        }
        _xmlVipChangeShowList.Add(data);
    }

    /// <summary>
    /// Returns the first row that matches. "slot_id" matches against the theme id and "xml_id"
    /// against the row id.
    /// </summary>
    public cs_changeshow_data_xml getVipChangeShowData(string id_type, int data_id)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return null;
        }

        cs_changeshow_data_xml data = null;
        for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
        {
            int match = 0;
            // For any other id_type, match stays 0, so a data_id of 0 returns the first row and
            // any other value returns null.
            if (id_type == "slot_id")
            {
                match = _xmlVipChangeShowList[i].getThemeID;
            }
            else if (id_type == "xml_id")
            {
                match = _xmlVipChangeShowList[i].getId;
            }

            if (match == data_id)
            {
                data = _xmlVipChangeShowList[i];
                break;
            }
        }

        return data;
    }

    /// <summary>
    /// The show type comes from the first row for the slot. Type 1 splits symbol_fake_1 of the last
    /// matching row on commas. Type 2 gathers the distinct non-"0" values of fake 1 to 3 across all
    /// matching rows in first-seen order, so rows (4,0,7) and (7,9,0) give [4,7,9]. Any other type
    /// gives an empty array. Values are read with int.Parse, so an empty fake, which differs from
    /// "0", throws FormatException.
    /// </summary>
    public int[] getVipShowAllFake(int slot_id)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return null;
        }

        // Goes through getInstance, which normally returns this same object.
        cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", slot_id);
        int type = 0;
        if (data != null)
        {
            type = data.getShowType;
        }

        List<int> fake_all = new List<int>();
        if (type == 1)
        {
            string[] fake = null;
            for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
            {
                int match = _xmlVipChangeShowList[i].getThemeID;
                if (match == slot_id)
                {
                    string StringFake = _xmlVipChangeShowList[i].getSymbolFake1;
                    fake = StringFake.Split(',');
                }
            }

            for (int i = 0; i < fake.Length; i++)
            {
                fake_all.Add(int.Parse(fake[i]));
            }
        }
        else if (type == 2)
        {
            for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
            {
                int match = _xmlVipChangeShowList[i].getThemeID;
                if (match == slot_id)
                {
                    if (_xmlVipChangeShowList[i].getSymbolFake1 != "0" && !chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake1), fake_all))
                    {
                        fake_all.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake1));
                    }
                    if (_xmlVipChangeShowList[i].getSymbolFake2 != "0" && !chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake2), fake_all))
                    {
                        fake_all.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake2));
                    }
                    if (_xmlVipChangeShowList[i].getSymbolFake3 != "0" && !chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake3), fake_all))
                    {
                        fake_all.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake3));
                    }
                }
            }
        }

        return fake_all.ToArray();
    }

    /// <summary>
    /// Linear membership test used to keep the type 2 symbol list free of repeats.
    /// </summary>
    private bool chkIsIncluded(int symbol, List<int> symbolList)
    {
        bool ret = false;

        for (int i = 0; i < symbolList.Count; i++)
        {
            int SymbolList = symbolList[i];
            if (symbol == SymbolList)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Uses the first row whose row id matches. isSpecial picks symbol_fake_1, otherwise
    /// symbol_fake_2, parsed with int.Parse; -1 when no row matches.
    /// </summary>
    public int getVipShowType2Fake(int vipXml_id, bool isSpecial = false)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return -1;
        }

        int fake = -1;
        for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
        {
            int match = _xmlVipChangeShowList[i].getId;
            if (match == vipXml_id)
            {
                if (isSpecial)
                {
                    fake = int.Parse(_xmlVipChangeShowList[i].getSymbolFake1);
                }
                else
                {
                    fake = int.Parse(_xmlVipChangeShowList[i].getSymbolFake2);
                }

                break;
            }
        }

        return fake;
    }

    /// <summary>
    /// Same lookup as getVipShowType2Fake but returns the true symbols, which are already ints, so
    /// nothing is parsed.
    /// </summary>
    public int getVipShowType2True(int vipXml_id, bool isSpecial = false)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return -1;
        }

        int True = -1;
        for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
        {
            int match = _xmlVipChangeShowList[i].getId;
            if (match == vipXml_id)
            {
                if (isSpecial)
                {
                    True = _xmlVipChangeShowList[i].getSymbolTrue1;
                }
                else
                {
                    True = _xmlVipChangeShowList[i].getSymbolTrue2;
                }

                break;
            }
        }

        return True;
    }

    /// <summary>
    /// Every matching row overwrites param, so the last row for the slot wins. A param_id outside 1
    /// to 5 is logged once per matching row and leaves the result "". The result is also "" when
    /// the slot has no row.
    /// </summary>
    public string getVipShowParam(int slot_id, int param_id)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return null;
        }

        string param = string.Empty;
        for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
        {
            int match = _xmlVipChangeShowList[i].getThemeID;
            if (match == slot_id)
            {
                if (param_id == 1)
                {
                    param = _xmlVipChangeShowList[i].getShowParam1;
                }

                else if (param_id == 2)
                {
                    param = _xmlVipChangeShowList[i].getShowParam2;
                }

                else if (param_id == 3)
                {
                    param = _xmlVipChangeShowList[i].getShowParam3;
                }

                else if (param_id == 4)
                {
                    param = _xmlVipChangeShowList[i].getShowParam4;
                }

                else if (param_id == 5)
                {
                    param = _xmlVipChangeShowList[i].getShowParam5;
                }

                else
                {
                    UnityEngine.Debug.LogError("getVipShowParam_error param_id =  " + param_id);
                }
            }
        }

        return param;
    }

    /// <summary>
    /// Builds a new list on each call with every row for the slot, in file order.
    /// </summary>
    public List<cs_changeshow_data_xml> getVipShowDataBySlot(int slotId)
    {
        if(_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return null;
        }
        List<cs_changeshow_data_xml> data = new List<cs_changeshow_data_xml>();
        _xmlVipChangeShowList.ForEach(d => { if (d.getThemeID == slotId) data.Add(d); });
        return data;
    }

    public void clearVipChangeShow()
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return;
        }

        _xmlVipChangeShowList.Clear();
    }

    /// <summary>
    /// The first row for the slot decides: show type 0 gives false and any other value gives true.
    /// A slot with no row gives false.
    /// </summary>
    public bool isChangeShowSlot(int slot_id)
    {
        if (_xmlVipChangeShowList == null)
        {
            UnityEngine.Debug.LogError("_xmlVipChangeShowList is null");
            return false;
        }

        for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
        {
            int match = 0;
            match = _xmlVipChangeShowList[i].getThemeID;
            if (match == slot_id)
            {
                if (_xmlVipChangeShowList[i].getShowType == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    #region 乾淨版本等級資料-level.xml(cs_xml_level)
    //等級資料-老虎機
    private System.Collections.Generic.Dictionary<int, cs_level_data_xml> _xmlLevelDataDic = null;
    private System.Collections.Generic.Dictionary<int, int> _enterGameLimitDic = null;
    /// <summary>
    /// Level to the highest roulette limit reached by that level, filled by
    /// generateEnterRouletteLimitForLevel.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _enterRouletteLimitDic = null;
    private System.Collections.Generic.Dictionary<int, int> _enterBlackJackLimitDic = null;
    /// <summary>
    /// Running index to level: index 0 holds 0, and each later entry is a level that lists game 5,
    /// in ascending order.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _enterRouletteLockLVDic = null;
    /// <summary>
    /// Running index to level for game 4, built the same way as the roulette lock map.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _enterBlackJackLockLVDic = null;
    private System.Collections.Generic.Dictionary<int, int> _enterPachiSlotLockLVDic = null;
    // 購買壓押功能的壓押(一拉霸才有)
    private uint _buyPlayBet = 0;

    void initLevelDic()
    {
        _xmlLevelDataDic = new System.Collections.Generic.Dictionary<int, cs_level_data_xml>();
        _enterGameLimitDic = new System.Collections.Generic.Dictionary<int, int>();
        _enterRouletteLimitDic = new System.Collections.Generic.Dictionary<int, int>();
        _enterBlackJackLimitDic = new System.Collections.Generic.Dictionary<int, int>();
        _enterRouletteLockLVDic = new System.Collections.Generic.Dictionary<int, int>();
        _enterBlackJackLockLVDic = new System.Collections.Generic.Dictionary<int, int>();
        _enterPachiSlotLockLVDic = new System.Collections.Generic.Dictionary<int, int>();
        _buyPlayBet = 0;
    }

    /// <summary>
    /// Reads ALIAS and DEFINE and one record per element named by the alias "level", with exp read
    /// as a double. After the rows, the roulette and blackjack tables are generated; both need
    /// levels numbered 1 to Count without gaps.
    /// </summary>
    public void loadLevel(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempLevelList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["level"]);
        foreach (System.Xml.XmlElement item in tempLevelList)
        {
            cs_level_data_xml level_data = new cs_level_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),//level
                SafeGetXmlAttribute<double>(item, "exp"),//levelup
                SafeGetXmlAttribute<int>(item, "time_reward"),//sendreward
                SafeGetXmlAttribute<int>(item, "point"),//point
                SafeGetXmlAttribute<int>(item, "game1"),//enablegame1
                SafeGetXmlAttribute<int>(item, "limit1"),//limit1
                SafeGetXmlAttribute<int>(item, "game2"),//enablegame2
                SafeGetXmlAttribute<int>(item, "limit2"),//limit2
                SafeGetXmlAttribute<int>(item, "game3"),//enablegame3
                SafeGetXmlAttribute<int>(item, "limit3"),//limit3
                SafeGetXmlAttribute<int>(item, "game4"),//enablegame4
                SafeGetXmlAttribute<int>(item, "limit4")//limit4
            );
            addLevelData(level_data.getLevel, level_data);
        }

        // Must follow the row loop. Both generators Add into maps without clearing them, so
        // loading levels twice without clearLevelData throws on key 1.
        generateEnterRouletteLimitForLevel();
        generateEnterBlackJackLimitForLevel();
    }

    private void addLevelData(int level_id, cs_level_data_xml level_data)
    {
        if (_xmlLevelDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlLevelDataDic is null");
            return;
        }

        // A repeated level id makes Add throw.
        _xmlLevelDataDic.Add(level_id, level_data);
    }

    /// <summary>
    /// Unlike the slot and lobby getters, this logs every unknown level, not only in DEBUG.
    /// </summary>
    public cs_level_data_xml getLevelData(int level_id)
    {
        if (_xmlLevelDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlLevelDataDic is null");
            return null;
        }

        if (!_xmlLevelDataDic.ContainsKey(level_id))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlLevelDataDic unknow key {0}", level_id));
            return null;
        }
        return _xmlLevelDataDic[level_id];
    }

    public int getLevelByExp(double exp)
    {
        // Finds the level whose range holds exp. Thresholds come from getLevelUpExp (exp × 100).
        // With L1 = 0, L2 = 1000 and L3 = 2500, exp 1200 fails 0 ≤ 1200 < 1000 at i = 1 and passes
        // 1000 ≤ 1200 < 2500 at i = 2, returning 2. Reaching the top level costs one error log
        // from getLevelData for the missing next level.
        double levelUpExp = 0;
        double levelUpExp2 = 0;
        int level = 1;
        // Negative experience is treated as 0, which lands in level 1 when its threshold is 0.
        if (exp < 0)
        {
            exp = 0;
        }

        for (int i = 1; i <= _xmlLevelDataDic.Count; i++)
        {
            levelUpExp = getLevelUpExp(i);
            levelUpExp2 = getLevelUpExp(i + 1);

            // When the next level has no data, i is the last real level and exp has passed every
            // lower range. With 50 levels, exp above level 50's threshold stops at i=50, because
            // level 51 is missing, and returns 50.
            if (levelUpExp2 == 0)
            {
                level = i;
                break;
            }
            else
            {
                level = i;
            }

            if (levelUpExp <= exp && levelUpExp2 > exp)
            {
                break;
            }
        }

        // With no level data the loop never runs and level stays 1.
        if (level < 1)
        {
            level = 1;
        }

        return level;
    }

    /// <summary>
    /// For example, exp 12.5 in the file gives 1250. An unknown level gives 0, which getLevelByExp
    /// reads as the end of the table.
    /// </summary>
    public double getLevelUpExp(int level)
    {
        cs_level_data_xml data = getLevelData(level);
        if (data != null)
            return data.getExp * 100; //因為exp在XML是原來的1/100

        return 0;
    }

    /// <summary>
    /// Hands out the live map, not a copy.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> getRouletteLockLV()
    {
        return _enterRouletteLockLVDic;
    }

    /// <summary>
    /// Keys run from 0 to Count − 1 without gaps, so the upper check is enough for non-negative
    /// indexes; a negative index throws KeyNotFoundException.
    /// </summary>
    public int getRouletteLockLV(int index)
    {
        if (_enterRouletteLockLVDic == null)
        {
            UnityEngine.Debug.LogError("_enterRouletteLockLVDic is null");
            return -1;
        }

        if (index >= _enterRouletteLockLVDic.Count)
        {
            UnityEngine.Debug.LogError("_enterRouletteLockLVDic out of range");
            return -1;
        }

        return _enterRouletteLockLVDic[index];
    }

    public System.Collections.Generic.Dictionary<int, int> getBlackJackLockLV()
    {
        return _enterBlackJackLockLVDic;
    }

    /// <summary>
    /// Same contract as getRouletteLockLV, for the blackjack lock map.
    /// </summary>
    public int getBlackJackLockLV(int index)
    {
        if (_enterBlackJackLockLVDic == null)
        {
            UnityEngine.Debug.LogError("_enterBlackJackLockLVDic is null");
            return -1;
        }

        if (index >= _enterBlackJackLockLVDic.Count)
        {
            UnityEngine.Debug.LogError("_enterBlackJackLockLVDic out of range");
            return -1;
        }

        return _enterBlackJackLockLVDic[index];
    }

    public void clearLevelData()
    {
        // Any null map returns before clearing; all of them are allocated by the constructor.
        if (_xmlLevelDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlLevelDataDic is null");
            return;
        }

        if (_enterGameLimitDic == null)
        {
            UnityEngine.Debug.LogError("_enterGameLimitDic is null");
            return;
        }

        if (_enterRouletteLimitDic == null)
        {
            UnityEngine.Debug.LogError("_enterRouletteLimitDic is null");
            return;
        }

        if (_enterBlackJackLimitDic == null)
        {
            UnityEngine.Debug.LogError("_enterBlackJackLimitDic is null");
            return;
        }

        if (_enterPachiSlotLockLVDic == null)
        {
            UnityEngine.Debug.LogError("_enterPachiSlotLockLVDic is null");
            return;
        }

        _xmlLevelDataDic.Clear();
        _enterGameLimitDic.Clear();
        _enterRouletteLimitDic.Clear();
        _enterBlackJackLimitDic.Clear();
        _enterRouletteLockLVDic.Clear();
        _enterBlackJackLockLVDic.Clear();
        _enterPachiSlotLockLVDic.Clear();
    }
    #endregion

    #region 乾淨版本VIP用常數-vipfactor.xml(cs_xml_vip)
    //VIP乘數
    private System.Collections.Generic.Dictionary<int, cs_vip_factor_data_xml> _xmlVipDic = null;

    void initVipDic()
    {
        _xmlVipDic = new System.Collections.Generic.Dictionary<int, cs_vip_factor_data_xml>();
    }

    /// <summary>
    /// Reads only ALIAS. DEFINE is ignored, and initXmlDoc has emptied the define map, so int
    /// columns must be plain numbers. vip_machine and slot_bet_max are comma lists read as int[],
    /// and a missing one becomes {0,0}.
    /// </summary>
    public void loadVip(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList tempVIPList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["vipfactor"]);
        foreach (System.Xml.XmlElement item in tempVIPList)
        {
            cs_vip_factor_data_xml vip_data = new cs_vip_factor_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<string>(item, "title"),
                SafeGetXmlAttribute<int>(item, "threshhold"),
                SafeGetXmlAttribute<int>(item, "pay_scale"),
                SafeGetXmlAttribute<int>(item, "gift_scale"),
                SafeGetXmlAttribute<int>(item, "auto_spin_count"),
                SafeGetXmlAttribute<int>(item, "daily_reward_scale"),
                SafeGetXmlAttribute<int>(item, "coins_to_win_scale"),
                SafeGetXmlAttribute<int>(item, "free_chips_scale"),
                SafeGetXmlAttribute<int>(item, "time_reward_time"),
                SafeGetXmlAttribute<int>(item, "free_spin_bet"),
                SafeGetXmlAttribute<int>(item, "exp_scale"),
                SafeGetXmlAttribute<int>(item, "jackpot_scale"),
                SafeGetXmlAttribute<int>(item, "dialy_send"),
                SafeGetXmlAttribute<int[]>(item, "vip_machine"),
                SafeGetXmlAttribute<double>(item, "saving"),
                SafeGetXmlAttribute<double>(item, "saving_max"),
                SafeGetXmlAttribute<double>(item, "donate_max"),
                SafeGetXmlAttribute<int[]>(item, "slot_bet_max"),
                SafeGetXmlAttribute<int>(item, "bingo_auto_times")
            );
            // Keyed by the record's ID; a repeated id makes Add throw.
            addVipData(vip_data.ID, vip_data);
        }
    }

    private void addVipData(int vip_id, cs_vip_factor_data_xml data)
    {
        if (_xmlVipDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVipDic is null");
            return;
        }

        _xmlVipDic.Add(vip_id, data);
    }

    /// <summary>
    /// Logs and returns null for an unknown VIP level.
    /// </summary>
    public cs_vip_factor_data_xml getVipData(int vip_id)
    {
        if (_xmlVipDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVipDic is null");
            return null;
        }

        if (!_xmlVipDic.ContainsKey(vip_id))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlVipDic unknow key {0}", vip_id));
            return null;
        }

        return _xmlVipDic[vip_id];
    }

    public void clearVipBuffer()
    {
        if (_xmlVipDic == null)
        {
            UnityEngine.Debug.LogError("_xmlVipDic is null");
            return;
        }

        _xmlVipDic.Clear();
    }

    /// <summary>
    /// Number of loaded VIP levels.
    /// </summary>
    public int getVipLevelCount()
    {
        return _xmlVipDic.Count;
    }
    #endregion

    #region 乾淨版本字串緩衝-string.xml(cs_xml_string)
    //文字資料-老虎機
    private System.Collections.Generic.Dictionary<int, string> _xmlSlotString = null;

    void initStringDic()
    {
        _xmlSlotString = new System.Collections.Generic.Dictionary<int, string>();
    }

    /// <summary>
    /// Reads /root/str without ALIAS or DEFINE, mapping each id to its title. Empty values are
    /// ignored, so a row without an id is stored under 0.
    /// </summary>
    public void loadString(string xml)
    {
        initXmlDoc(xml,true);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/root/" + "str");
        foreach (System.Xml.XmlElement item in list)
        {
            addStr(SafeGetXmlAttribute<int>(item, "id"), SafeGetXmlAttribute<string>(item, "title"));
        }
    }

    /// <summary>
    /// A repeated id is logged and the first title is kept, not overwritten.
    /// </summary>
    private void addStr(int str_id, string str)
    {
        if (_xmlSlotString == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotString is null");
            return;
        }

        if (!_xmlSlotString.ContainsKey(str_id))
        {
            _xmlSlotString.Add(str_id, str);
        }
        else
        {
            UnityEngine.Debug.LogError("_xmlSlotString.ContainsKey(str_id)" + str_id);
        }
    }

    /// <summary>
    /// A missing id is logged and its number is returned as text, for example "1264", so this
    /// method does not return null for a missing entry.
    /// </summary>
    public string getStr(int str_id)
    {
        if (_xmlSlotString == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotString is null");
            return str_id.ToString();
        }

        if (!_xmlSlotString.ContainsKey(str_id))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlSlotString unknow key {0}", str_id));
            return str_id.ToString();
        }
        return _xmlSlotString[str_id];
    }



    public void clearStringBuffer()
    {
        if (_xmlSlotString == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotString is null");
            return;
        }

        _xmlSlotString.Clear();
    }
    #endregion

    #region 乾淨版本競賽獎勵資訊表-tournament_prize.xml(cs_xml_race_prize)
    //競賽排名獎勵 - 老虎機
    private System.Collections.Generic.List<cs_tournament_prize_xml> _xmlTournamentPrizeList = null;

    public void initTournamentPrizeList()
    {
        _xmlTournamentPrizeList = new List<cs_tournament_prize_xml>();
    }

	public void loadTournamentPrize(string xml)
	{
		// Empty values are not ignored here, so a missing int column is logged and becomes 0.
		initXmlDoc(xml, false);

		System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
		foreach (System.Xml.XmlElement item in list)
		{
			cs_tournament_prize_xml prize_data = new cs_tournament_prize_xml(
				SafeGetXmlAttribute<int>(item, "id"),
				SafeGetXmlAttribute<int>(item, "tournament_id"),
				SafeGetXmlAttribute<int>(item, "rank"),
				SafeGetXmlAttribute<int>(item, "prize")
			);
			addTournamentPrizeData(prize_data);
		}
	}

    private void addTournamentPrizeData(cs_tournament_prize_xml prize_data)
    {
        if (_xmlTournamentPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentPrizeList is null");
            return;
        }
        _xmlTournamentPrizeList.Add(prize_data);
    }

    /// <summary>
    /// Builds a new array on each call holding the prizes of one tournament in file order; unknown
    /// ids give an empty array.
    /// </summary>
    public cs_tournament_prize_xml[] getTournamentPrizeData(int tournament_id)
    {
        if (_xmlTournamentPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentPrizeList is null");
            return null;
        }

        List<cs_tournament_prize_xml> data = new List<cs_tournament_prize_xml>();
        for (int i = 0; i < _xmlTournamentPrizeList.Count; i++)
        {
            if (_xmlTournamentPrizeList[i].getTournamentId == tournament_id)
            {
                data.Add(_xmlTournamentPrizeList[i]);
            }
        }
        cs_tournament_prize_xml[] tournament_data = data.ToArray();
        return tournament_data;
    }

    /// <summary>
    /// Every match overwrites prize, so the last matching row wins; the result is 0 when nothing
    /// matches.
    /// </summary>
    public int getTournamentPrizeByRank(int rank, int tournament_id)
    {
        if (_xmlTournamentPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentPrizeList is null");
            return 0;
        }

        int prize = 0;
        for (int i = 0; i < _xmlTournamentPrizeList.Count; i++)
        {
            if (_xmlTournamentPrizeList[i].getTournamentId == tournament_id && _xmlTournamentPrizeList[i].getRank == rank)
            {
                prize = _xmlTournamentPrizeList[i].getPrize;
            }
        }

        return prize;
    }

    public void clearTournamentPrizeBuffer()
    {
        if (_xmlTournamentPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentPrizeList is null");
            return;
        }

        _xmlTournamentPrizeList.Clear();
    }
    #endregion

    #region 乾淨版本競賽場次資訊表-tournament.xml(cs_xml_race_data)
    //競賽場次資訊 - 老虎機
    private System.Collections.Generic.List<cs_tournament_data_xml> _xmlTournamentDataList = null;

    public void initTournamentDataList()
    {
        _xmlTournamentDataList = new List<cs_tournament_data_xml>();
    }

	public void loadTournamentData(string xml)
	{
		// Fourteen int columns per row; a missing one is logged and becomes 0.
		initXmlDoc(xml, false);

		System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
		foreach (System.Xml.XmlElement item in list)
		{
			cs_tournament_data_xml data = new cs_tournament_data_xml(
				SafeGetXmlAttribute<int>(item, "id"),
				SafeGetXmlAttribute<int>(item, "tournament_id"),
				SafeGetXmlAttribute<int>(item, "running_sec"),
				SafeGetXmlAttribute<int>(item, "cool_down_sec"),
				SafeGetXmlAttribute<int>(item, "is_open"),
				SafeGetXmlAttribute<int>(item, "activity_multiple"),
                SafeGetXmlAttribute<int>(item, "lucky_multiple"),
                SafeGetXmlAttribute<int>(item, "activity_id"),
				SafeGetXmlAttribute<int>(item, "land_id"),
				SafeGetXmlAttribute<int>(item, "type_id"),
				SafeGetXmlAttribute<int>(item, "game_slot"),
				SafeGetXmlAttribute<int>(item, "game_bingo"),
				SafeGetXmlAttribute<int>(item, "game_horse"),
				SafeGetXmlAttribute<int>(item, "game_scratch")
			);
			addTournamentData(data);
		}
	}

    private void addTournamentData(cs_tournament_data_xml data)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return;
        }
        _xmlTournamentDataList.Add(data);
    }

    //是否開啟
    public bool isTournamentOpen()
    {
        // True unless some row has an open flag of 0, so an empty list counts as open while a null
        // list gives false.
        bool isOpen = true;
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return false;
        }

        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getIsOpen == 0)
                isOpen = false;
        }
        return isOpen;

    }

    /// <summary>
    /// The last row with the tournament id wins; 0 when none matches.
    /// </summary>
    public int getTournamentRunTime(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int d = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                d = _xmlTournamentDataList[i].getRunSec;
            }
        }
        return d;
    }

    /// <summary>
    /// The last row with the tournament id wins; 0 when none matches.
    /// </summary>
    public int getTournamentCoolDownTime(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int d = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                d = _xmlTournamentDataList[i].getCDSec;
            }
        }
        return d;
    }

    /// <summary>
    /// The stored rate is scaled by 0.01, so 150 becomes 1.5. An unknown id gives 0.0, while a null
    /// list gives 1.0.
    /// </summary>
    public float getTournamentBonusRate(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 1.0f;
        }

        float d = 0.0f;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                d = _xmlTournamentDataList[i].getBonusRate;
                d *= 0.01f;
            }
        }
        return d;
    }

    /// <summary>
    /// The value always comes from the first row, scaled by 0.01, so 120 gives 1.2; with no rows
    /// the result is 0.
    /// </summary>
    public float getTournamentLuckystarRate()
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 1.0f;
        }

        float d = 0.0f;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            d = _xmlTournamentDataList[0].getLuckystarRate;
            d *= 0.01f;
        }
        return d;
    }

    /// <summary>
    /// The last matching row wins; 0 when none matches.
    /// </summary>
    public int getTournamentTopicType(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int topic_type = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                topic_type = _xmlTournamentDataList[i].getTopicType;
            }
        }

        return topic_type;
    }

    /// <summary>
    /// The last matching row wins; 0 when none matches.
    /// </summary>
    public int getTournamentType(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int type_id = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                type_id = _xmlTournamentDataList[i].getTypeId;
            }
        }

        return type_id;
    }

    /// <summary>
    /// The last matching row wins; 0 when none matches.
    /// </summary>
    public int getTournamentMap(int tournament_id)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int land_id = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                land_id = _xmlTournamentDataList[i].getLandId;
            }
        }
        return land_id;

    }

    /// <summary>
    /// Only tournament ids 1, 2 and 3 are checked; a game flagged only under another id gives
    /// false.
    /// </summary>
    public bool getGameIsTournament(int game_type)
    {
        for (int i = 1; i <= 3; i++)
        {
            int isgame = getTournamentGame(i, game_type);
            if (isgame == 1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the tournament id of the first row, in file order, whose flag for the given game
    /// type is 1; 0 when none is. Game types 0 to 3 are handled, and any other value is logged once
    /// per row and gives 0.
    /// </summary>
    public int getTournamentIDByGameType(int game_type)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int tournament_id = 0;
        bool bNeedTournament = false;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            cs_tournament_data_xml tournament_data = _xmlTournamentDataList[i];
            switch (game_type)
            {
                case 0:  // 老虎機、拉霸
                    if (tournament_data.getGameSlot == 1)
                        bNeedTournament = true;
                    break;
                case 1: // 賓果賓果
                    if (tournament_data.getGameBingo == 1)
                        bNeedTournament = true;
                    break;
                case 2: // 賽馬
                    if (tournament_data.getGameHorseRacing == 1)
                        bNeedTournament = true;
                    break;
                case 3: // 刮刮樂
                    if (tournament_data.getGameScratch == 1)
                        bNeedTournament = true;
                    break;
                default:
                    {
                        UnityEngine.Debug.LogError("此遊戲類型沒有開啟競賽, game type( != gameID) = " + game_type);
                        break;
                    }
            }

            // The flag is set only right before this break, so it never carries over to a later
            // row.
            if (bNeedTournament)
            {
                tournament_id = tournament_data.getTournamentId;

                if (GameConfig.DEBUG)
                    UnityEngine.Debug.LogWarning("遊戲類型 " + game_type + ", 群組 " + tournament_id + " 開起競賽");

                break;
            }
        }

        return tournament_id;
    }

    /// <summary>
    /// The last row with the tournament id decides. A game type outside 0 to 3 leaves the result 0
    /// without logging.
    /// </summary>
    public int getTournamentGame(int tournament_id, int game_type)
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return 0;
        }

        int isgame_tournament = 0;
        for (int i = 0; i < _xmlTournamentDataList.Count; i++)
        {
            if (_xmlTournamentDataList[i].getTournamentId == tournament_id)
            {
                switch (game_type)
                {
                    case 0:  // 老虎機、拉霸
                        {
                            isgame_tournament = _xmlTournamentDataList[i].getGameSlot;
                            break;
                        }
                    case 1:  // 賓果賓果
                        {
                            isgame_tournament = _xmlTournamentDataList[i].getGameBingo;
                            break;
                        }
                    case 2:  // 賽馬
                        {
                            isgame_tournament = _xmlTournamentDataList[i].getGameHorseRacing;
                            break;
                        }
                    case 3:  // 刮刮樂
                        {
                            isgame_tournament = _xmlTournamentDataList[i].getGameScratch;
                            break;
                        }
                }
            }
        }

        return isgame_tournament;
    }

    public void clearTournamentDataBuffer()
    {
        if (_xmlTournamentDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentDataList is null");
            return;
        }

        _xmlTournamentDataList.Clear();
    }
    #endregion

    #region 乾淨版本活動大廳按鈕-activitypage.xml(xml_activity_control)
    //匯入ALL ACT DIC
    private System.Collections.Generic.Dictionary<int, cs_activity_list_data_xml> _xmlActivityListDic = null;
    //匯入ALL ACT 使用的另一個dic --->為了生成活動snall_page按鈕sort用的
    private System.Collections.Generic.Dictionary<int, int> _Sort_ID_to_ID = null;

    void initAllActivityBtnDic()
    {
        _xmlActivityListDic = new System.Collections.Generic.Dictionary<int, cs_activity_list_data_xml>();
        _Sort_ID_to_ID = new System.Collections.Generic.Dictionary<int, int>();
    }

    /// <summary>
    /// Empty values are not ignored. Rows named by the alias "activity" go into an id map and a
    /// sort-id map, and a missing int is logged and becomes 0, so two rows missing sort_id collide
    /// on key 0.
    /// </summary>
    public void loadAllActivityBtn(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempActList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["activity"]);
        foreach (System.Xml.XmlElement item in tempActList)
        {
            cs_activity_list_data_xml list_data = new cs_activity_list_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "state"),
                SafeGetXmlAttribute<string>(item, "activity_icon"),
                SafeGetXmlAttribute<int>(item, "sort_id")
            );

            // The id map is filled first, so a duplicate sort id throws after the row's id has
            // already been stored.
            _xmlActivityListDic.Add(list_data.getID, list_data);
            _Sort_ID_to_ID.Add(list_data.getSort_ID, list_data.getID);
        }
    }

    /// <summary>
    /// Returns null for an unknown id and logs only in DEBUG.
    /// </summary>
    public cs_activity_list_data_xml getActBtnData(int id)
    {
        if (_xmlActivityListDic == null)
        {
            UnityEngine.Debug.LogError("_xmlActivityListDic is null");
            return null;
        }

        if (!_xmlActivityListDic.ContainsKey(id))
        {
			if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlActivityListDic unknow key {0}", id));
            return null;
        }

        return _xmlActivityListDic[id];
    }

    /// <summary>
    /// Returns -1 for an unknown sort id and logs only in DEBUG.
    /// </summary>
    public int getActID(int Sort_ID)
    {
        if (_Sort_ID_to_ID == null)
        {
            UnityEngine.Debug.LogError("_Sort_ID_to_ID is null");
            return -1;
        }

        if (!_Sort_ID_to_ID.ContainsKey(Sort_ID))
        {
			if (GameConfig.DEBUG)
            	UnityEngine.Debug.LogError(string.Format("_Sort_ID_to_ID unknow key {0}", Sort_ID));
            return -1;
        }

        return _Sort_ID_to_ID[Sort_ID];
    }
		
    public int getActBtnCount()
    {
        return _xmlActivityListDic.Count;
    }

    /// <summary>
    /// No null guard; relies on the constructor's allocation.
    /// </summary>
    public void clearAllActivityBtnDic()
    {
        _xmlActivityListDic.Clear();
        _Sort_ID_to_ID.Clear();
    }

    /// <summary>
    /// Uses the same alias key "activity" as the button loader but reads other columns, and stores
    /// nothing in this class; each record goes to the activity manager reached through
    /// cs_main.getInstance.
    /// </summary>
    public void loadActivity(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempActivityList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["activity"]);

        // The manager's init runs once per load, before the first record is handed over.
        cs_main.getInstance.getCsActivityManager.init();

        foreach (System.Xml.XmlElement item in tempActivityList)
        {
            cs_activity_data_xml data = new cs_activity_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "state"),
                SafeGetXmlAttribute<string>(item, "lobby_icon"),
                SafeGetXmlAttribute<string>(item, "page_name1"),
                SafeGetXmlAttribute<string>(item, "page_name2"),
                SafeGetXmlAttribute<string>(item, "page_name3")
            );

            // rule_param1 to rule_param10 fill indices 0 to 9 and are passed in that order.
            int[] param = new int[10];
            for (int i = 0; i < param.Length; i++)
            {
                string paramName = "rule_param" + (i + 1);
                param[i] = SafeGetXmlAttribute<int>(item, paramName);
            }

            data.initRuleParam(param[0], param[1], param[2], param[3], param[4], param[5], param[6], param[7], param[8], param[9]);
            addActivityData(data.getID, data);
        }

    }

    /// <summary>
    /// Passes the record straight to the activity manager; no local copy is kept.
    /// </summary>
    private void addActivityData(int id, cs_activity_data_xml data)
    {
        cs_main.getInstance.getCsActivityManager.addActivity(id, data);
    }
    #endregion

    #region 乾淨版本公告更新    
    /// <summary>
    /// Announcement records in file order, reached by index.
    /// </summary>
    private System.Collections.Generic.List<cs_announce_data_xml> _xmlAnnounceDataList = null;

    void initAnnounceList()
    {
        _xmlAnnounceDataList = new System.Collections.Generic.List<cs_announce_data_xml>();
    }

    public void loadAnnounce(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempAnnouncementList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["announcement"]);
        // getVer logs a warning and returns -1 when the version table lacks announce.xml.
        int ver = getInstance.getVer("announce.xml");
        foreach (System.Xml.XmlElement item in tempAnnouncementList)
        {
            cs_announce_data_xml data = null;

			data = new cs_announce_data_xml(
				SafeGetXmlAttribute<string>(item, "name"),
				SafeGetXmlAttribute<int>(item, "appType"),
				SafeGetXmlAttribute<int>(item, "loginType"),
				SafeGetXmlAttribute<int>(item, "minLevel"),
				SafeGetXmlAttribute<int>(item, "maxLevel"),
				SafeGetXmlAttribute<int>(item, "kind")
			);
            
            // loc is an underscore list, so "1_3_5" gives ["1","3","5"]. An empty loc skips
            // initLoc entirely.
            string loc = SafeGetXmlAttribute<string>(item, "loc");
            if (!string.IsNullOrEmpty(loc))
            {
                data.initLoc(loc.Split('_'));                
            }

            // rule_param1 and rule_param2 fill indices 0 and 1.
            int[] param = new int[2];
            for (int i = 0; i < param.Length; i++)
            {
                string paramName = "rule_param" + (i + 1);
                param[i] = SafeGetXmlAttribute<int>(item, paramName);
            }

            data.initRuleParam(param[0], param[1]);
            addAnnounceData(data);
        }
    }

    private void addAnnounceData(cs_announce_data_xml data)
    {
        if (_xmlAnnounceDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAnnounceDataList is null");
            return;
        }

        _xmlAnnounceDataList.Add(data);
    }

    /// <summary>
    /// An index past the end is logged and gives null; a negative index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public cs_announce_data_xml getAnnounceData(int index)
    {
        if (_xmlAnnounceDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAnnounceDataList is null");
            return null;
        }
        if (index >= _xmlAnnounceDataList.Count)
        {
            UnityEngine.Debug.LogError(string.Format("_xmlActivityDataDic overflow {0}", index));
            return null;
        }

        return _xmlAnnounceDataList[index];
    }

    public int getAnnounceNumber()
    {
        return _xmlAnnounceDataList.Count;
    }

    public void clearAnnounceData()
    {
        if (_xmlAnnounceDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAnnounceDataList is null");
            return;
        }
        _xmlAnnounceDataList.Clear();
    }
    #endregion

    #region 乾淨版本Lanuage stringt更新    
    private System.Collections.Generic.Dictionary<string, cs_themes_data_xml> _xmlThemesDataList = null;

    void initThemesList()
    {
        _xmlThemesDataList = new System.Collections.Generic.Dictionary<string, cs_themes_data_xml>();
    }

    /// <summary>
    /// Reads only ALIAS, with empty values not ignored. Records are keyed by name, so a repeated
    /// name throws ArgumentException, and a missing name gives a null key that throws
    /// ArgumentNullException.
    /// </summary>
    public void loadThemes(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList tempThemesList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["themes"]);
        foreach (System.Xml.XmlElement item in tempThemesList)
        {
            cs_themes_data_xml data = new cs_themes_data_xml(
                SafeGetXmlAttribute<string>(item, "name"),
                SafeGetXmlAttribute<string>(item, "filename"),
                SafeGetXmlAttribute<int>(item, "ver")
            );
            addThemes(data);
        }
    }

    private void addThemes(cs_themes_data_xml data)
    {
        if (_xmlThemesDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlThemesDataList is null");
            return;
        }

        _xmlThemesDataList.Add(data.getName, data);
    }

    /// <summary>
    /// Logs and returns null for an unknown theme name.
    /// </summary>
    public cs_themes_data_xml getThemesData(string name)
    {
        if (_xmlThemesDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlThemesDataList is null");
            return null;
        }
        if (!_xmlThemesDataList.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlThemesDataList overflow {0}", name));
            return null;
        }

        return _xmlThemesDataList[name];
    }

    public void clearThemesData()
    {
        if (_xmlThemesDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlThemesDataList is null");
            return;
        }
        _xmlThemesDataList.Clear();
    }
    #endregion

    #region 乾淨版本Emoji Utf8
    private System.Collections.Generic.List<cs_emojiutf8_data_xml> _xmlEmojiUtf8DataList = null;

    void initEmojiUtf8Data()
    {
        _xmlEmojiUtf8DataList = new System.Collections.Generic.List<cs_emojiutf8_data_xml>();
    }

	public void loadEmojiUtf8(string xml)
	{
		// Five byte columns per row, each accepting decimal or 0x-prefixed hexadecimal text as
		// SafeGetAttribute handles it.
		initXmlDoc(xml, false);

		System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
		foreach (System.Xml.XmlElement item in list)
		{
			cs_emojiutf8_data_xml data = new cs_emojiutf8_data_xml(
				SafeGetXmlAttribute<byte>(item, "id"),
				SafeGetXmlAttribute<byte>(item, "len"),
                SafeGetXmlAttribute<byte>(item, "bytes_1"),
                SafeGetXmlAttribute<byte>(item, "bytes_2"),
                SafeGetXmlAttribute<byte>(item, "bytes_3")
			);
			addEmojiUtf8Data(data);
		}
	}

    private void addEmojiUtf8Data(cs_emojiutf8_data_xml data)
    {
        if (_xmlEmojiUtf8DataList == null)
        {
            UnityEngine.Debug.LogError("_xmlEmojiUtf8DataList is null");
            return;
        }

        _xmlEmojiUtf8DataList.Add(data);
    }

    /// <summary>
    /// Only the upper bound is checked; a negative index throws ArgumentOutOfRangeException.
    /// </summary>
    public cs_emojiutf8_data_xml getEmojiUtf8Data(int index)
    {
        if (_xmlEmojiUtf8DataList == null)
        {
            UnityEngine.Debug.LogError("_xmlEmojiUtf8DataList is null");
            return null;
        }
        if (index >= _xmlEmojiUtf8DataList.Count)
        {
            UnityEngine.Debug.LogError(string.Format("_xmlEmojiUtf8DataList out of range {0}", index));
            return null;
        }

        return _xmlEmojiUtf8DataList[index];
    }

    public int getEmojiCount()
    {
        return _xmlEmojiUtf8DataList.Count;
    }

    public void clearEmojiUtf8Data()
    {
        if (_xmlEmojiUtf8DataList == null)
        {
            UnityEngine.Debug.LogError("_xmlEmojiUtf8DataList is null");
            return;
        }
        _xmlEmojiUtf8DataList.Clear();
    }
    #endregion

    #region 聊天室世界檔訊息過濾
    private System.Collections.Generic.List<cs_chat_filter_data_xml> _xmlChatFilterDataList = null;

    void initChatFilterData()
    {
        _xmlChatFilterDataList = new System.Collections.Generic.List<cs_chat_filter_data_xml>();
    }

	public void loadChatFilterData(string xml)
	{
		// Empty values are not ignored, so a row without content stores a null string.
		initXmlDoc(xml, false);

		System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
		foreach (System.Xml.XmlElement item in list)
		{
			cs_chat_filter_data_xml data = new cs_chat_filter_data_xml(
				SafeGetXmlAttribute<int>(item, "id"),
				SafeGetXmlAttribute<string>(item, "content")
			);
			addChatFilterData(data);
		}
	}

    /// <summary>
    /// Builds a new array on each call in file order; a row without content contributes null.
    /// </summary>
    public string[] getChatFilterWords()
    {
        if (_xmlChatFilterDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlChatFilterDataList is null");
            return null;
        }

        List<string> result = new List<string>();
        int len = _xmlChatFilterDataList.Count;
        for (int i = 0; i < len; ++i)
        {
            result.Add(_xmlChatFilterDataList[i].getContent);
        }
        return result.ToArray();
    }

    private void addChatFilterData(cs_chat_filter_data_xml data)
    {
        if (_xmlChatFilterDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlChatFilterDataList is null");
            return;
        }

        _xmlChatFilterDataList.Add(data);
    }

    public void clearChatFilterData()
    {
        if (_xmlChatFilterDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlChatFilterDataList is null");
            return;
        }
        _xmlChatFilterDataList.Clear();
    }
    #endregion

    #region 樂透組合表
    /// <summary>
    /// Combo records keyed by their id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_lottery_combo_xml> _xmlLotteryComboList = null;

    private void initLotteryCombo()
    {
        _xmlLotteryComboList = new System.Collections.Generic.Dictionary<int, cs_lottery_combo_xml>();
    }

    /// <summary>
    /// The six total_match_N_ticket columns fill the array in order, so index 0 holds the count for
    /// one match and index 5 for six.
    /// </summary>
    public void loadLotteryCombo(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_lottery_combo_xml data = new cs_lottery_combo_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "total_sel_number"),
                SafeGetXmlAttribute<int>(item, "total_winning_number"),
                SafeGetXmlAttribute<int>(item, "total_ticket"),
                new int[]
                {
                    SafeGetXmlAttribute<int>(item, "total_match_1_ticket"),
                    SafeGetXmlAttribute<int>(item, "total_match_2_ticket"),
                    SafeGetXmlAttribute<int>(item, "total_match_3_ticket"),
                    SafeGetXmlAttribute<int>(item, "total_match_4_ticket"),
                    SafeGetXmlAttribute<int>(item, "total_match_5_ticket"),
                    SafeGetXmlAttribute<int>(item, "total_match_6_ticket"),
                }
            );
            addLotteryCombo(data);
        }
    }

    private void addLotteryCombo(cs_lottery_combo_xml data)
    {
        if (_xmlLotteryComboList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryComboList is null");
            return;
        }

        // A repeated combo id makes Add throw.
        _xmlLotteryComboList.Add(data.getId, data);
    }

    /// <summary>
    /// Logs and returns null for an unknown id.
    /// </summary>
    public cs_lottery_combo_xml getLotteryCombo(int id)
    {
        if (_xmlLotteryComboList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryComboList is null");
            return null;
        }
        if (!_xmlLotteryComboList.ContainsKey(id))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlLotteryComboList overflow {0}", id));
            return null;
        }

        return _xmlLotteryComboList[id];
    }

    public void clearLotteryCombo()
    {
        if (_xmlLotteryComboList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryComboList is null");
            return;
        }
        _xmlLotteryComboList.Clear();
    }
    #endregion

    #region 樂透
    private System.Collections.Generic.Dictionary<int, cs_lottery_info_xml> _xmlLotteryInfoList = null;

    private void initLotteryInfo()
    {
        _xmlLotteryInfoList = new System.Collections.Generic.Dictionary<int, cs_lottery_info_xml>();
    }

    /// <summary>
    /// Six int columns per row; missing ones are logged and become 0.
    /// </summary>
    public void loadLotteryInfo(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_lottery_info_xml data = new cs_lottery_info_xml(
                SafeGetXmlAttribute<int>(item, "id"),		
                SafeGetXmlAttribute<int>(item, "draw_time_week_day"),
                SafeGetXmlAttribute<int>(item, "draw_time_hour"),
                SafeGetXmlAttribute<int>(item, "draw_time_min"),
                SafeGetXmlAttribute<int>(item, "cool_down_sec"),
                SafeGetXmlAttribute<int>(item, "ticket_pay")
            );
            addLotteryInfo(data);
        }
    }

    private void addLotteryInfo(cs_lottery_info_xml data)
    {
        if (_xmlLotteryInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryInfoList is null");
            return;
        }

        // A repeated id makes Add throw.
        _xmlLotteryInfoList.Add(data.getId, data);
    }

    /// <summary>
    /// Logs and returns null for an unknown id.
    /// </summary>
    public cs_lottery_info_xml getLotteryInfo(int id)
    {
        if (_xmlLotteryInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryInfoList is null");
            return null;
        }
        if (!_xmlLotteryInfoList.ContainsKey(id))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlLotteryInfoList overflow {0}", id));
            return null;
        }

        return _xmlLotteryInfoList[id];
    }

    public void clearLotteryInfo()
    {
        if (_xmlLotteryInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlLotteryInfoList is null");
            return;
        }
        _xmlLotteryInfoList.Clear();
    }
    #endregion

    #region 乾淨版本-跑馬燈

    /// <summary>
    /// Advertising records keyed by platform.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_advertising_data_xml> _xmlAdvertisingDataList = null;

    private void initAdvertising()
    {
        _xmlAdvertisingDataList = new System.Collections.Generic.Dictionary<int, cs_advertising_data_xml>();
    }

    /// <summary>
    /// Reads rows named by the alias "advertising". vip_level and display_position are underscore
    /// lists paired by position, so "1_3" with "2_4" calls InitVIPAndPosition(1,2) and then (3,4).
    /// When positions run short, posStr[i] throws IndexOutOfRangeException; extra positions are
    /// ignored.
    /// </summary>
    public void loadAdvertising(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList advertisingList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["advertising"]);
        foreach (System.Xml.XmlElement item in advertisingList)
        {
            cs_advertising_data_xml data = new cs_advertising_data_xml(
                SafeGetXmlAttribute<int>(item, "platform"),
                SafeGetXmlAttribute<int>(item, "version")
            );

            string vipData = SafeGetXmlAttribute<string>(item, "vip_level");
            string posData = SafeGetXmlAttribute<string>(item, "display_position");

            // Both lists must be non-empty; otherwise the record is stored without any pairs.
            if (!string.IsNullOrEmpty(vipData) && !string.IsNullOrEmpty(posData))
            {
                string[] vipStr = vipData.Split('_');
                string[] posStr = posData.Split('_');

                for (int i = 0; i < vipStr.Length; i++)
                {
                    data.InitVIPAndPosition(int.Parse(vipStr[i]), int.Parse(posStr[i]));
                }
            }

            addAdvertisingData(data);
        }
    }

    private void addAdvertisingData(cs_advertising_data_xml data)
    {
        if (_xmlAdvertisingDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAdvertisingDataList is null");
            return;
        }

        // A repeated platform makes Add throw.
        _xmlAdvertisingDataList.Add(data.Platform, data);
    }

    public cs_advertising_data_xml getAdvertisingData(int platform)
    {
        if (_xmlAdvertisingDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAdvertisingDataList is null");
            return null;
        }

        //[USA-908] 發行版本切換語系
        if(platform >= 2000 && platform < 3000)
        {
			if( GameConfig.OPEN_TARGET == 2 )
				platform = 5000;
            else
                platform = 2000;
        }

        if (!_xmlAdvertisingDataList.ContainsKey(platform))
        {
            UnityEngine.Debug.LogError(string.Format("_xmlAdvertisingDataList overflow {0}", platform));
            return null;
        }

        return _xmlAdvertisingDataList[platform];
    }

    public void clearAdvertisingData()
    {
        if (_xmlAdvertisingDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlAdvertisingDataList is null");
            return;
        }
        _xmlAdvertisingDataList.Clear();
    }

    #endregion

    #region 乾淨版本小猪Coinbank
    //coinbank資料
    private System.Collections.Generic.Dictionary<int, cs_coinbank_data_xml> _xmlCoinBankDataDic = null;

    void initCoinBankDic()
    {
        _xmlCoinBankDataDic = new System.Collections.Generic.Dictionary<int, cs_coinbank_data_xml>();
    }

    /// <summary>
    /// Reads ALIAS and DEFINE and one record per element named by the alias "coinbank"; empty
    /// values are not ignored.
    /// </summary>
    public void loadCoinBank(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempCoinBankList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["coinbank"]);
        foreach (System.Xml.XmlElement item in tempCoinBankList)
        {
            cs_coinbank_data_xml coinbank_data = new cs_coinbank_data_xml(
                SafeGetXmlAttribute<int>(item, "theme"),
                SafeGetXmlAttribute<string>(item, "bottle1"),
                SafeGetXmlAttribute<string>(item, "littleTexture")
            );
            // Keyed by the record's getID; a repeated key makes Add throw.
            addCoinBankData(coinbank_data.getID, coinbank_data);
        }
    }

    private void addCoinBankData(int coinbank_id, cs_coinbank_data_xml coinbank_data)
    {
        if (_xmlCoinBankDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlCoinBankDataDic is null");
            return;
        }

        _xmlCoinBankDataDic.Add(coinbank_id, coinbank_data);
    }

    /// <summary>
    /// Returns null for an unknown id and logs only in DEBUG.
    /// </summary>
    public cs_coinbank_data_xml getCoinBankData(int coinbank_id)
    {
        if (_xmlCoinBankDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlCoinBankDataDic is null");
            return null;
        }

        if (!_xmlCoinBankDataDic.ContainsKey(coinbank_id))
        {
			if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlCoinBankDataDic unknow key {0}", coinbank_id));
            return null;
        }
        return _xmlCoinBankDataDic[coinbank_id];
    }

    public void clearCoinBankData()
    {
        if (_xmlCoinBankDataDic == null)
        {
            UnityEngine.Debug.LogError("_xmlCoinBankDataDic is null");
            return;
        }

        _xmlCoinBankDataDic.Clear();
    }
    #endregion

    #region 乾淨版本競賽累積獎勵資訊表-tournament_prize.xml(cs_xml_over_rall_race_prize)
    //競賽累積排名獎勵 - 老虎機
    private System.Collections.Generic.List<cs_tournament_over_rall_xml> _xmlTournamentOverRallPrizeList = null;

    public void initTournamentOverRallPrizeList()
    {
        _xmlTournamentOverRallPrizeList = new List<cs_tournament_over_rall_xml>();
    }

	public void loadTournamentOverRallPrize(string xml)
	{
		// Prize is read as a long; the other columns are int.
		initXmlDoc(xml, false);

		System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
		foreach (System.Xml.XmlElement item in list)
		{
			cs_tournament_over_rall_xml over_rall_prize_data = new cs_tournament_over_rall_xml(
				SafeGetXmlAttribute<int>(item, "id"),
				SafeGetXmlAttribute<int>(item, "rank"),
				SafeGetXmlAttribute<long>(item, "prize")
			);
			addTournamentOverRallPrizeData(over_rall_prize_data);
		}
	}

    private void addTournamentOverRallPrizeData(cs_tournament_over_rall_xml over_rall_prize_data)
    {
        if (_xmlTournamentOverRallPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentOverRallPrizeList is null");
            return;
        }
        _xmlTournamentOverRallPrizeList.Add(over_rall_prize_data);
    }

    /// <summary>
    /// Returns the live list, so changes made by callers alter the cached table.
    /// </summary>
    public List<cs_tournament_over_rall_xml> getTournamentOverRallPrizeData()
    {
        if (_xmlTournamentOverRallPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentOverRallPrizeList is null");
            return null;
        }

        return _xmlTournamentOverRallPrizeList;
    }

    /// <summary>
    /// The last row with the rank wins; 0 when the rank is absent.
    /// </summary>
    public long getTournamentOverRallPrizeRank(int rank)
    {
        if (_xmlTournamentOverRallPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentOverRallPrizeList is null");
            return 0L;
        }

        long prize = 0L;
        for (int i = 0; i < _xmlTournamentOverRallPrizeList.Count; i++)
        {
            if (_xmlTournamentOverRallPrizeList[i].getRank == rank)
            {
                prize = _xmlTournamentOverRallPrizeList[i].getPrize;
            }
        }

        return prize;
    }

    /// <summary>
    /// This is the row count, not the highest rank.
    /// </summary>
    public int getTournamentOverRallMember()
    {
        if (_xmlTournamentOverRallPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentOverRallPrizeList is null");
            return 0;
        }

        return _xmlTournamentOverRallPrizeList.Count;
    }

    public void clearTournamentOverRallPrizeBuffer()
    {
        if (_xmlTournamentOverRallPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlTournamentOverRallPrizeList is null");
            return;
        }

        _xmlTournamentOverRallPrizeList.Clear();
    }
    #endregion

    #region 群組常數設定
    /// <summary>
    /// Created only by loadClubSetting. ClearClubSetting accepts null, but getClubSetting and
    /// loadClubRankReward dereference it, so the setting file must be loaded first.
    /// </summary>
    private Dictionary<int, cs_club_setting_data_xml> _xmlClubSettingDic = null;
    private void ClearClubSetting()
    {
        if (_xmlClubSettingDic != null)
        {
            _xmlClubSettingDic.Clear();
        }
    }
    /// <summary>
    /// A new dictionary is created on each load. setting_name must be a DEFINE name, whose value
    /// becomes the key, and setting_value must parse as a long. For example, DEFINE MAX_MEMBER="3"
    /// with a row setting_name="MAX_MEMBER" setting_value="50" stores key 3 → 50.
    /// </summary>
    public void loadClubSetting(string xml)
    {
        _xmlClubSettingDic = new Dictionary<int, cs_club_setting_data_xml>();
        initXmlDoc(xml, false);
        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);
        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        System.Xml.XmlNodeList tempClubSettingList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["clubsetting"]);
        foreach (System.Xml.XmlElement item in tempClubSettingList)
        {
            // Rows with fewer than two attributes are skipped before any reading, so their missing
            // columns are never logged.
            if (item.Attributes.Count < 2) continue;

            string settingName = SafeGetXmlAttribute<string>(item, "setting_name");
            string valueStr = SafeGetXmlAttribute<string>(item, "setting_value");
            // A name not declared in DEFINE is logged as a warning and skipped.
            if (_tempXmlDefineDic.ContainsKey(settingName))
            {
                int key = _tempXmlDefineDic[settingName];
                long test = 0L;
                // An already used key and a non-numeric value both take the else branch and are
                // logged with the duplicate-key warning.
                if (!_xmlClubSettingDic.ContainsKey(key) && long.TryParse(valueStr, out test))
                {
                    _xmlClubSettingDic.Add(key, new cs_club_setting_data_xml()
                    {
                        name = settingName,
                        value = long.Parse(valueStr)
                    });
                }
                else
                {
                    UnityEngine.Debug.LogWarning("[loadClubSetting] duplicate key: " + settingName);
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("[loadClubSetting] key not found in xml DEFINE: " + settingName);
            }
        }
    }

    /// <summary>
    /// Returns 0 for a key that was never set.
    /// </summary>
    public long getClubSetting(int key)
    {
        if (_xmlClubSettingDic.ContainsKey(key))
        {
            return _xmlClubSettingDic[key].value;
        }
        return 0L;
    }
    #endregion

    #region 群組週常規獎勵
    /// <summary>
    /// Created only by loadClubRankReward; null before that.
    /// </summary>
    private List<cs_club_rank_reward_data_xml> _xmlClubRankRewardList = null;

    private void ClearClubRankRewardData()
    {
        if (_xmlClubRankRewardList != null)
        {
            _xmlClubRankRewardList.Clear();
        }
    }
    /// <summary>
    /// Keeps rows named by the alias "clubrankreward" that have at least ten attributes, reading
    /// the rank range and reward1 to reward8 in order. The ranges are then checked for continuity
    /// and against the club setting, so loadClubSetting must already have run.
    /// </summary>
    public void loadClubRankReward(string xml)
    {
        _xmlClubRankRewardList = new List<cs_club_rank_reward_data_xml>();
        initXmlDoc(xml, false);
        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList tempClubRankRewardList = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["clubrankreward"]);
        foreach (System.Xml.XmlElement item in tempClubRankRewardList)
        {
            if (item.Attributes.Count < 10) continue;

            cs_club_rank_reward_data_xml data = new cs_club_rank_reward_data_xml();
            data.RankMin = SafeGetXmlAttribute<int>(item, "rank_start");
            data.RankMax = SafeGetXmlAttribute<int>(item, "rank_end");
            data.RewardVarieties = new List<long>();
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward1"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward2"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward3"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward4"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward5"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward6"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward7"));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(item, "reward8"));
            _xmlClubRankRewardList.Add(data);
        }

        // The ranges must run from rank 1 without gaps. With rows (1,3) and (4,10), the expected
        // start goes 1 → 4 → 11, giving a total of 10. With (1,3) and (5,10), row 1 is logged and
        // the check stops at an expected start of 4. Row numbers count only the kept rows.
        int rank_expt_min = 1;
        for (int i = 0; i < _xmlClubRankRewardList.Count; i++)
        {
            cs_club_rank_reward_data_xml rankData = _xmlClubRankRewardList[i];
            if (rank_expt_min != rankData.RankMin)
            {
                UnityEngine.Debug.LogError("[ClubRankReward] xml error on valid(10+ attributes) row #" + i);
                break;
            }
            rank_expt_min = rankData.RankMax + 1;
        }
        // A total that differs from ClubSetting.RANK_REWARDED_MAX is only logged; the rows stay
        // loaded.
        if (getClubSetting(ClubSetting.RANK_REWARDED_MAX) != rank_expt_min - 1)
        {
            UnityEngine.Debug.LogError(string.Format("[ClubRankReward] total rank ({0}) does not match club setting ({1}). ", rank_expt_min - 1, getClubSetting(ClubSetting.RANK_REWARDED_MAX)));
        }
    }

    /// <summary>
    /// Returns a new empty list when the file was never loaded, otherwise the live list.
    /// </summary>
    public List<cs_club_rank_reward_data_xml> getClubRankRewardList()
    {
        if (_xmlClubRankRewardList != null)
        {
            return _xmlClubRankRewardList;
        }
        return new List<cs_club_rank_reward_data_xml>();
    }
    #endregion


    #region 拉霸機台BgmController
    /// <summary>
    /// Every movie row, keyed by id; filled by the load method.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_pachislotmovie_data_xml> _xmlAllPachiSlotMovieSettingDic = null;// 拉霸数据[ALL]
    /// <summary>
    /// The subset for one theme, rebuilt by setPachiSlotSetting; the getters read only this map.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_pachislotmovie_data_xml> _xmlPachiSlotMovieSettingDic = null;// 拉霸数据
    /// <summary>
    /// Light rows keyed by id, with no theme filter.
    /// </summary>
    private Dictionary<int, cs_pachislot_light_data_xml> _xmlPachislotLightSettingDic = null;//拉霸燈號xml資料
    void initPachislotSettingDic()
    {
        _xmlAllPachiSlotMovieSettingDic = new System.Collections.Generic.Dictionary<int, cs_pachislotmovie_data_xml>();// 拉霸数据[ALL]
        _xmlPachiSlotMovieSettingDic = new System.Collections.Generic.Dictionary<int, cs_pachislotmovie_data_xml>();// 拉霸数据
        _xmlPachislotLightSettingDic = new Dictionary<int, cs_pachislot_light_data_xml>();
    }

    /// <summary>
    /// Empty values are ignored, so missing ints become 0 and strings "".
    /// </summary>
    public void loadPachiSlotMovieSetting(string xml)
    {
        initXmlDoc(xml, true);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_pachislotmovie_data_xml data = new cs_pachislotmovie_data_xml(
                SafeGetXmlAttribute<int>(item,"id"),
                SafeGetXmlAttribute<int>(item,"theme_id"),
                SafeGetXmlAttribute<int>(item,"sp_event"),
                SafeGetXmlAttribute<int>(item,"sp_event_param"),
                SafeGetXmlAttribute<string>(item,"sp_event_param2"),
                SafeGetXmlAttribute<int>(item,"hold1_jump"),
                SafeGetXmlAttribute<string>(item, "standby_movie"),
                SafeGetXmlAttribute<string>(item,"spin_movie"),
                SafeGetXmlAttribute<string>(item, "hold1_movie"),
                SafeGetXmlAttribute<string>(item, "hold2_movie"),
                SafeGetXmlAttribute<string>(item, "hold3_movie"),
                SafeGetXmlAttribute<string>(item,"wait_movie")
            );

            addPachiSlotSetting(data);
        }
    }

    /// <summary>
    /// Attributes are read with GetAttribute and parsed with int.Parse and float.Parse, so any
    /// missing or non-numeric column throws FormatException. float.Parse follows the current
    /// culture's decimal separator.
    /// </summary>
    public void loadPachislotLightSetting(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList xmlList = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in xmlList)
        {
            cs_pachislot_light_data_xml data = new cs_pachislot_light_data_xml(
            int.Parse(item.GetAttribute("id")),
            int.Parse(item.GetAttribute("light_num")),
            int.Parse(item.GetAttribute("beat_num")),
            float.Parse(item.GetAttribute("beat")),
            int.Parse(item.GetAttribute("loop")),
            item.GetAttribute("notation"),
            item.GetAttribute("pattern")
            );
            addPachislotLightSetting(data);
        }
    }


    /// <summary>
    /// Stores into the full map; a repeated id makes Add throw.
    /// </summary>
    private void addPachiSlotSetting(cs_pachislotmovie_data_xml pachislotmovieData)
    {
        if (_xmlPachiSlotMovieSettingDic == null) 
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotMovieSettingDic is null");
            return;
        }

        _xmlAllPachiSlotMovieSettingDic.Add(pachislotmovieData.ID, pachislotmovieData);
    }

    private void addPachislotLightSetting(cs_pachislot_light_data_xml pachislotLightData)
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachislotLightSettingDic is null");
            return;
        }
        // A repeated light id makes Add throw.
        _xmlPachislotLightSettingDic.Add(pachislotLightData.ID,pachislotLightData);
    }

    /// <summary>
    /// Empties the per-theme map and copies every row of the theme into it. Call it before
    /// getPachiSlotMovieSetting, which otherwise answers from the previous theme.
    /// </summary>
    public void setPachiSlotSetting(int _themeID)
	{
        if (_xmlAllPachiSlotMovieSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotMovieSettingDic is null");
            return;
        }

        _xmlPachiSlotMovieSettingDic.Clear();
		foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> item in _xmlAllPachiSlotMovieSettingDic)
		{
			if (item.Value.THEME_ID == _themeID && !_xmlPachiSlotMovieSettingDic.ContainsKey(item.Key))
			{
                _xmlPachiSlotMovieSettingDic.Add(item.Key, item.Value);
			}
		}
	}

    /// <summary>
    /// Looks up an id within the current theme's subset only.
    /// </summary>
    public cs_pachislotmovie_data_xml getPachiSlotMovieSetting(int _id)
	{
        if (_xmlPachiSlotMovieSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }

        if (!_xmlPachiSlotMovieSettingDic.ContainsKey(_id))
        {
            if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlPachiSlotMovieSettingDic unknow key {0}", _id));
            return null;
        }

        return _xmlPachiSlotMovieSettingDic[_id];
    }

    public cs_pachislot_light_data_xml getPachislotLightSetting(int _id)
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachislotLightSettingDic is null");
            return null;
        }

        if (!_xmlPachislotLightSettingDic.ContainsKey(_id))
        {
            if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlPachislotLightSettingDic unknow key {0}", _id));
            return null;
        }

        return _xmlPachislotLightSettingDic[_id];
    }

    /// <summary>
    /// Uses the first row whose SP_EVENT matches. When none does, _id stays -1 and the lookup below
    /// returns null.
    /// </summary>
    public cs_pachislotmovie_data_xml getPachiSlotMovieSpiecalSetting(int _spiecal_rewardID)
    {
        int _id = -1;

        if (_xmlPachiSlotMovieSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }

        foreach (var data in _xmlPachiSlotMovieSettingDic)
        {
            if (data.Value.SP_EVENT == _spiecal_rewardID)
            {
                _id = data.Key;
                break;
            }
        }

        if (!_xmlPachiSlotMovieSettingDic.ContainsKey(_id))
        {
            if (GameConfig.DEBUG)
                UnityEngine.Debug.LogError(string.Format("_xmlPachiSlotMovieSettingDic unknow key {0}", _id));
            return null;
        }

        return _xmlPachiSlotMovieSettingDic[_id];
    }

    /// <summary>
    /// Returns the live per-theme map, not a copy.
    /// </summary>
    public Dictionary<int, cs_pachislotmovie_data_xml> getAllPachiSlotMovieSetting()
    {
        if (_xmlPachiSlotMovieSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }

        return _xmlPachiSlotMovieSettingDic;
    }

    public Dictionary<int, cs_pachislot_light_data_xml> getAllPachislotLightSetting()
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachislotLightSettingDic is null");
            return null;
        }
        return _xmlPachislotLightSettingDic;
    }

    /// <summary>
    /// The light map is cleared first and independently, so it is emptied even when the movie map
    /// check fails.
    /// </summary>
    public void clearPachiSlotSetting()
    {
        if (_xmlPachislotLightSettingDic != null)
        {
            _xmlPachislotLightSettingDic.Clear();
        }

        if (_xmlPachiSlotMovieSettingDic == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotMovieSettingDic is null");
            return;
        }

        _xmlPachiSlotMovieSettingDic.Clear();
        _xmlAllPachiSlotMovieSettingDic.Clear();
    }
    #endregion

    #region 拉霸機台RewardController
    /// <summary>
    /// Every reward row, keyed by id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_pachislot_reward_data_xml> _xmlAllPachiSlotRewardData = null;// 拉霸数据[ALL]
    /// <summary>
    /// The current theme's rows, keyed by reward number rather than id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_pachislot_reward_data_xml> _xmlPachiSlotRewardData = null;// 拉霸数据

    void initPachiSlotRewardDataDic()
    {
        _xmlAllPachiSlotRewardData = new System.Collections.Generic.Dictionary<int, cs_pachislot_reward_data_xml>();// 拉霸数据[ALL]
        _xmlPachiSlotRewardData = new System.Collections.Generic.Dictionary<int, cs_pachislot_reward_data_xml>();// 拉霸数据
    }

    /// <summary>
    /// Nine int columns per row; missing ones are logged and become 0.
    /// </summary>
    public void loadPachiSlotRewardData(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_pachislot_reward_data_xml data = new cs_pachislot_reward_data_xml(
                SafeGetXmlAttribute<int>(item,"id"),
                SafeGetXmlAttribute<int>(item, "theme_id"),
                SafeGetXmlAttribute<int>(item, "reward_no"),
                SafeGetXmlAttribute<int>(item, "symbol_1"),
                SafeGetXmlAttribute<int>(item, "symbol_2"),
                SafeGetXmlAttribute<int>(item, "symbol_3"),
                SafeGetXmlAttribute<int>(item, "normal_mul"),
                SafeGetXmlAttribute<int>(item, "regular_mul"),
                SafeGetXmlAttribute<int>(item, "super_mul")
            );

			addAllPachiSlotRewardData(data);
        }
    }

    private void addAllPachiSlotRewardData(cs_pachislot_reward_data_xml pachislotData)
    {
        if (_xmlAllPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotRewardData is null");
            return;
        }
        _xmlAllPachiSlotRewardData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// Empties the per-theme map and copies the theme's rows keyed by reward number; two rows of
    /// one theme with the same reward_no make Add throw.
    /// </summary>
    public void setPachiSlotRewardSetting(int _themeID)
    {
        if (_xmlAllPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotRewardData is null");
            return;
        }

        _xmlPachiSlotRewardData.Clear();
        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> item in _xmlAllPachiSlotRewardData)
        {
            if (item.Value.THEME_ID == _themeID && !_xmlPachiSlotRewardData.ContainsKey(item.Key))
			{
                addPachiSlotRewardData(_xmlAllPachiSlotRewardData[item.Key]);
			}
        }
    }


    private void addPachiSlotRewardData(cs_pachislot_reward_data_xml pachislotData)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return;
        }
        _xmlPachiSlotRewardData.Add(pachislotData.REWARDNO, pachislotData);
    }

    /// <summary>
    /// Builds a new dictionary from reward number to the int array from getRewardData, one entry
    /// per row of the current theme.
    /// </summary>
    public Dictionary<int, int[]> getAllPachiSlotRewardData()
	{
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        Dictionary<int, int[]> _symbolDic = new Dictionary<int, int[]>();
        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> item in _xmlPachiSlotRewardData)
        {
            int[] rewardData = getPachiSlotRewardData(item.Key);
            _symbolDic.Add(item.Key,rewardData);
        }
        return _symbolDic;
	}

    /// <summary>
    /// Same as getAllPachiSlotRewardData, using getPayData.
    /// </summary>
    public Dictionary<int, int[]> getAllPachiSlotPayData()
    {
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        Dictionary<int, int[]> _symbolDic = new Dictionary<int, int[]>();
        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> item in _xmlPachiSlotRewardData)
        {
            int[] rewardData = getPachiSlotPayData(item.Key);
            _symbolDic.Add(item.Key, rewardData);
        }

        return _symbolDic;
    }

    /// <summary>
    /// Uses the indexer, so a reward number not in the current theme throws KeyNotFoundException.
    /// </summary>
    public int[] getPachiSlotRewardData(int _key)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }
        return _xmlPachiSlotRewardData[_key].getRewardData(_key);
    }

    public int[] getPachiSlotPayData(int _key)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }
        return _xmlPachiSlotRewardData[_key].getPayData(_key);
    }

    /// <summary>
    /// Empties both the full and the per-theme map; the guard checks only the per-theme one.
    /// </summary>
    public void clearPachiSlotRewardData()
    {
        if (_xmlPachiSlotRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotRewardData is null");
            return;
        }

        _xmlAllPachiSlotRewardData.Clear();
        _xmlPachiSlotRewardData.Clear();
    }
    #endregion

    #region 拉霸機台SymbolSpawner
    /// <summary>
    /// Every symbol row, keyed by id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_pachislot_symbol_data_xml> _xmlAllPachiSlotSymbolData = null; // 拉霸Symbol資料[ALL]
    /// <summary>
    /// The rows of the theme chosen by the first setPachiSlotSymbolSetting after a clear.
    /// </summary>
    private System.Collections.Generic.List<cs_pachislot_symbol_data_xml> _xmlPachiSlotSymbolData = null; // 拉霸Symbol資料

    void initPachiSlotSymbolDataDic()
    {
        _xmlAllPachiSlotSymbolData = new System.Collections.Generic.Dictionary<int, cs_pachislot_symbol_data_xml>();// 拉霸Symbol資料[ALL]
        _xmlPachiSlotSymbolData = new System.Collections.Generic.List<cs_pachislot_symbol_data_xml>();// 拉霸Symbol資料
    }

    public void loadPachiSlotSymbolData(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_pachislot_symbol_data_xml data = new cs_pachislot_symbol_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "theme_id"),
                SafeGetXmlAttribute<int>(item, "roller_no"),
                SafeGetXmlAttribute<int>(item, "symbol_pos"),
                SafeGetXmlAttribute<int>(item, "symbol_no")
            );

            addAllPachiSlotSymbolData(data);
        }
    }

    private void addAllPachiSlotSymbolData(cs_pachislot_symbol_data_xml pachislotData)
    {
        if (_xmlAllPachiSlotSymbolData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotSymbolData is null");
            return;
        }

        _xmlAllPachiSlotSymbolData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// Rows are appended only while loadSymbolData is true, and the flag is then set false, so only
    /// the first call after clearPachiSlotSymbolData fills the list. After set(5) fills theme 5, a
    /// later set(7) adds nothing and the list still holds theme 5.
    /// </summary>
    public void setPachiSlotSymbolSetting(int _themeID)
    {
        if (_xmlAllPachiSlotSymbolData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotSymbolData is null");
            return;
        }

        foreach (KeyValuePair<int, cs_pachislot_symbol_data_xml> item in _xmlAllPachiSlotSymbolData)
        {
            if (item.Value.THEME_ID == _themeID && loadSymbolData == true)
            {
                _xmlPachiSlotSymbolData.Add(_xmlAllPachiSlotSymbolData[item.Key]);
            }
        }

        loadSymbolData = false;
    }

    /// <summary>
    /// Re-armed only by clearPachiSlotSymbolData.
    /// </summary>
    bool loadSymbolData = true;

    /// <summary>
    /// Returns the live list.
    /// </summary>
    public List<cs_pachislot_symbol_data_xml> getPachiSlotSymbolData()
    {
        if (_xmlPachiSlotSymbolData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotSymbolData is null");
            return null;
        }

        return _xmlPachiSlotSymbolData;
    }

    public void clearPachiSlotSymbolData()
    {
        if (_xmlPachiSlotSymbolData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotSymbolData is null");
            return;
        }

        // Re-arming here lets the next setPachiSlotSymbolSetting fill the list again.
        loadSymbolData = true;

        _xmlAllPachiSlotSymbolData.Clear();
        _xmlPachiSlotSymbolData.Clear();
    }

    #endregion

    #region 拉霸機台SoundController
    private System.Collections.Generic.Dictionary<string, cs_pachislot_sound_data> _xmlAllPachiSlotSoundData = null; // 拉霸SoundData資料[ALL]
    private System.Collections.Generic.Dictionary<string, cs_pachislot_sound_data> _xmlPachiSlotSoundData = null; // 拉霸SoundData資料

    void initPachiSlotSoundDataDic()
    {
        _xmlAllPachiSlotSoundData = new System.Collections.Generic.Dictionary<string, cs_pachislot_sound_data>();// 拉霸SoundData資料[ALL]
        _xmlPachiSlotSoundData = new System.Collections.Generic.Dictionary<string, cs_pachislot_sound_data>();// 拉霸SoundData資料
    }

    /// <summary>
    /// Four string columns per row; missing ones are logged and become null.
    /// </summary>
    public void loadPachiSlotSoundData(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_pachislot_sound_data data = new cs_pachislot_sound_data(
                SafeGetXmlAttribute<string>(item, "id"),
                SafeGetXmlAttribute<string>(item, "music"),
                SafeGetXmlAttribute<string>(item, "sound0"),
                SafeGetXmlAttribute<string>(item, "sound1")
            );

            addAllPachiSlotSoundData(data);
        }
    }

    private void addAllPachiSlotSoundData(cs_pachislot_sound_data pachislotData)
    {
        if (_xmlAllPachiSlotSoundData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotSoundData is null");
            return;
        }

        _xmlAllPachiSlotSoundData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// A row belongs to a theme when the text of its id before the first '_' equals the theme name,
    /// so "abc_spin" matches theme "abc". The per-theme map is not cleared here, so rows from
    /// themes set earlier stay, and the ContainsKey check prevents duplicate adds.
    /// </summary>
    public void setPachiSlotSoundSetting(string _themeName)
    {
        if (_xmlAllPachiSlotSoundData == null)
        {
            UnityEngine.Debug.LogError("_xmlAllPachiSlotSoundData is null");
            return;
        }

        foreach (KeyValuePair<string, cs_pachislot_sound_data> item in _xmlAllPachiSlotSoundData)
        {
            string[] _nameArray = item.Value.ID.Split('_');

            if (_nameArray[0].Equals(_themeName) && !_xmlPachiSlotSoundData.ContainsKey(item.Key))
            {
                addPachiSlotSoundData(_xmlAllPachiSlotSoundData[item.Key]);
            }
        }
    }

    private void addPachiSlotSoundData(cs_pachislot_sound_data pachislotData)
    {
        if (_xmlPachiSlotSoundData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotSoundData is null");
            return;
        }
        _xmlPachiSlotSoundData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// True when the key was copied into the per-theme map.
    /// </summary>
    public bool checkPachiSlotSoundData(string _key)
    {
        bool _isSoundData = false;
        if (_xmlPachiSlotSoundData.ContainsKey(_key))
        {
            _isSoundData = true;
        }
        return _isSoundData;
    }

    /// <summary>
    /// Uses the indexer, so an unknown key throws KeyNotFoundException.
    /// </summary>
    public string[] getPachiSlotSoundData(string _key)
    {
        if (_xmlPachiSlotSoundData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotSoundData is null");
            return null;
        }

        return _xmlPachiSlotSoundData[_key].getSoundData(_key);
    }

    /// <summary>
    /// Defaults to {"r","r"}. A name of "r", "s" or "p" replaces only the first entry, so "s" gives
    /// {"s","r"}. Any other non-empty name is split on commas into the first two parts, so "p,2"
    /// gives {"p","2"}, and a name without a comma throws IndexOutOfRangeException. An empty name
    /// keeps the defaults.
    /// </summary>
    public string[] getPachiSlotSoundAttributes(string _soundName)
    {
        string[] _soundArray = new string[2] { "r", "r" };

        if (_soundName.Equals("r") || _soundName.Equals("s") || _soundName.Equals("p"))
        {
            _soundArray[0] = _soundName;
        }
        else if (!_soundName.Equals(string.Empty))
        {
            string[] _soundDetailArray;
            _soundDetailArray = _soundName.Split(',');
            _soundArray[0] = _soundDetailArray[0];
            _soundArray[1] = _soundDetailArray[1];
        }

        return _soundArray;
    }

    public void clearPachiSlotSoundData()
    {
        if (_xmlPachiSlotSoundData == null)
        {
            UnityEngine.Debug.LogError("_xmlPachiSlotSoundData is null");
            return;
        }

        // Both the full and the per-theme map are emptied.
        _xmlAllPachiSlotSoundData.Clear();
        _xmlPachiSlotSoundData.Clear();
    }

    #endregion

    #region BINGO
    #region bingo_group_info
    private System.Collections.Generic.List<cs_bingo_group_info_data_xml> _xmlBingoGroupInfoList = null;

    public void initBingoGroupInfoList()
    {
        _xmlBingoGroupInfoList = new List<cs_bingo_group_info_data_xml>();
    }

    /// <summary>
    /// Eleven columns per row, with bet and slot_money read as double; missing values are logged.
    /// </summary>
    public void loadBingoGroupInfo(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_bingo_group_info_data_xml data = new cs_bingo_group_info_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "bingo_id"),
                SafeGetXmlAttribute<int>(item, "open_state"),
                SafeGetXmlAttribute<double>(item, "bet"),
                SafeGetXmlAttribute<int>(item, "cool_down_sec"),
                SafeGetXmlAttribute<int>(item, "least_sec"),
                SafeGetXmlAttribute<int>(item, "least_player"),
                SafeGetXmlAttribute<int>(item, "is_item"),
                SafeGetXmlAttribute<int>(item, "auto_mode"),
                SafeGetXmlAttribute<double>(item, "slot_money"),
                SafeGetXmlAttribute<int>(item, "tournament_id")
            );

            addBingoGroupInfoData(data);
        }
    }

    /// <summary>
    /// True when any group's openState is non-zero; an empty list gives false.
    /// </summary>
    public bool isBingoOpen()
    {
        bool ret = false;

        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return false;
        }

        for (int i = 0; i < _xmlBingoGroupInfoList.Count; i++)
        {
            if (_xmlBingoGroupInfoList[i].openState != 0)
                ret = true;
        }
        return ret;
    }

    public void addBingoGroupInfoData(cs_bingo_group_info_data_xml bingo_group_info_data)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return;
        }
        _xmlBingoGroupInfoList.Add(bingo_group_info_data);
    }

    /// <summary>
    /// Indexes by list position, so an out-of-range index throws ArgumentOutOfRangeException.
    /// </summary>
    public cs_bingo_group_info_data_xml getBingoGroupInfoData(int index)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return null;
        }

        return _xmlBingoGroupInfoList[index];
    }

    /// <summary>
    /// Returns the first group whose bingo_id matches, or null.
    /// </summary>
    public cs_bingo_group_info_data_xml getBingoGroupInfoDataByGroupIndex(int index)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return null;
        }

        foreach (cs_bingo_group_info_data_xml data in _xmlBingoGroupInfoList)
        {
            if (data.bingo_id == index)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the id of the first group in that tournament; 0 when none is.
    /// </summary>
    public int getBingoGroupByTournamentID(int tournament_index)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return 0;
        }

        foreach (cs_bingo_group_info_data_xml data in _xmlBingoGroupInfoList)
        {
            if (data.tournament_id == tournament_index)
            {
                return data.id;
            }
        }
        return 0;
    }

    public void clearBingoGroupInfoList()
    {
        if (_xmlBingoGroupInfoList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoGroupInfoList is null");
            return;
        }
        _xmlBingoGroupInfoList.Clear();
    }
    #endregion

    #region bingo_lines
    private System.Collections.Generic.List<cs_bingo_lines_data_xml> _xmlBingoLinesList = null;

    public void initBingoLinesList()
    {
        _xmlBingoLinesList = new List<cs_bingo_lines_data_xml>();
    }

    public void loadBingoLines(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            // bingo_para1 to bingo_para5 fill indices 0 to 4.
            int[] tmp = new int[5];
            for (int i = 0; i < tmp.Length ; ++i)
            {
                tmp[i] = SafeGetXmlAttribute<int>(item, "bingo_para" + (i + 1).ToString());
            }

            cs_bingo_lines_data_xml data = new cs_bingo_lines_data_xml(
                    SafeGetXmlAttribute<int>(item, "id"),
                    tmp);
            addBingoLinesData(data);
        }
    }

    public void addBingoLinesData(cs_bingo_lines_data_xml bingo_lines_data)
    {
        if (_xmlBingoLinesList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoLinesList is null");
            return;
        }
        _xmlBingoLinesList.Add(bingo_lines_data);
    }

    /// <summary>
    /// Indexes by list position, so a bad index throws.
    /// </summary>
    public int[] getBingoLines(int index)
    {
        if (_xmlBingoLinesList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoLinesList is null");
            return null;
        }

        return _xmlBingoLinesList[index].getContent;
    }

    public int getBingoLineID(int index)
    {
        if (_xmlBingoLinesList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoLinesList is null");
            return 0;
        }
        return _xmlBingoLinesList[index].getId;
    }

    public void clearBingoLinesList()
    {
        if (_xmlBingoLinesList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoLinesList is null");
            return;
        }
        _xmlBingoLinesList.Clear();
    }

    #endregion

    #region bingo_item_pack
    private System.Collections.Generic.List<cs_bingo_item_pack_data_xml> _xmlBingoItemPackList = null;

    public void initBingoItemPackList()
    {
        _xmlBingoItemPackList = new List<cs_bingo_item_pack_data_xml>();
    }

    public void loadBingoItemPack(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_bingo_item_pack_data_xml data = new cs_bingo_item_pack_data_xml(
                    SafeGetXmlAttribute<int>(item, "id"),
                    SafeGetXmlAttribute<int>(item, "item_number"),
                    SafeGetXmlAttribute<int>(item, "price"),
                    SafeGetXmlAttribute<int>(item, "discount"),
                    SafeGetXmlAttribute<int>(item, "cd_sec"),
                    SafeGetXmlAttribute<int>(item, "recommend")
                    );
            addBingoItemPackData(data);
        }
    }

    public void addBingoItemPackData(cs_bingo_item_pack_data_xml bingo_item_pack_data)
    {
        if (_xmlBingoItemPackList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemPackList is null");
            return;
        }
        _xmlBingoItemPackList.Add(bingo_item_pack_data);
    }

    /// <summary>
    /// Returns the first pack with the id, or null.
    /// </summary>
    public cs_bingo_item_pack_data_xml getBingoItemPackDataByPackID(int index)
    {
        if (_xmlBingoItemPackList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemPackList is null");
            return null;
        }

        foreach (cs_bingo_item_pack_data_xml data in _xmlBingoItemPackList)
        {
            if (data.getId == index)
            {
                return data;
            }
        }

        return null;
    }

    public void clearBingoItemPackList()
    {
        if (_xmlBingoItemPackList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemPackList is null");
            return;
        }
        _xmlBingoItemPackList.Clear();
    }
    #endregion

    #region bingo_prize
    private System.Collections.Generic.List<cs_bingo_prize_xml> _xmlBingoPrizeList = null;

    public void initBingoPrizeList()
    {
        _xmlBingoPrizeList = new List<cs_bingo_prize_xml>();
    }

    public void loadBingoPrize(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            // The prize array is sized by bingo_total, and prize_1 to prize_N fill it, so a total
            // of 3 reads prize_1, prize_2 and prize_3. A missing total is logged and gives an
            // empty array; a negative one makes the array allocation throw OverflowException.
            int id = SafeGetXmlAttribute<int>(item, "id");
            int bingo_total = SafeGetXmlAttribute<int>(item, "bingo_total");
            int[] prize = new int[bingo_total];


            for (int i = 0; i < bingo_total; i++)
            {
                int itemCount = i + 1;
                if(itemCount <= bingo_total)
                {
                    prize[i] = SafeGetXmlAttribute<int>(item, "prize_" + itemCount);
                }
                else
                {
                    prize[i] = 0;
                }
                
            }

            cs_bingo_prize_xml data = new cs_bingo_prize_xml(id, bingo_total, prize);
            addBingoPrizeData(data);
        }
    }

    public void addBingoPrizeData(cs_bingo_prize_xml bingo_prize_data)
    {
        if (_xmlBingoPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoPrizeList is null");
            return;
        }
        _xmlBingoPrizeList.Add(bingo_prize_data);
    }

    /// <summary>
    /// Returns the array of the first row with that total, shared rather than copied; null when
    /// none matches.
    /// </summary>
    public int[] getBingoPrize(int total_bingo)
    {
        if (_xmlBingoPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoPrizeList is null");
            return null;
        }

        for (int i = 0; i < _xmlBingoPrizeList.Count; i++)
        {
            if (_xmlBingoPrizeList[i].getBingoTotal == total_bingo)
            {
                return _xmlBingoPrizeList[i].getPrize;
            }
        }

        return null;
    }

    public void clearBingoPrizeList()
    {
        if (_xmlBingoPrizeList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoPrizeList is null");
            return;
        }
        _xmlBingoPrizeList.Clear();
    }
    #endregion

    #region bingo_item_type_data
    private System.Collections.Generic.List<cs_bingo_item_type_data_xml> _xmlBingoItemTypeDataList = null;
    public void initBingoItemTypeDataList()
    {
        _xmlBingoItemTypeDataList = new List<cs_bingo_item_type_data_xml>();
    }

    public void loadBingoItemTypeData(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_bingo_item_type_data_xml data = new cs_bingo_item_type_data_xml(
                    SafeGetXmlAttribute<int>(item, "id"),
                    SafeGetXmlAttribute<double>(item, "item_type_value")
            );
            addBingoItemTypeData(data);
        }
    }

    public void addBingoItemTypeData(cs_bingo_item_type_data_xml bingo_item_type_data)
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemTypeDataList is null");
            return;
        }
        _xmlBingoItemTypeDataList.Add(bingo_item_type_data);
    }

    /// <summary>
    /// Indexes by list position, so a bad index throws.
    /// </summary>
    public double GetBingoItemTypeValue(int index)
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemTypeDataList is null");
            return 0;
        }

        return _xmlBingoItemTypeDataList[index].item_type_value;
    }

    public void clearBingoItemTypeDataList()
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            UnityEngine.Debug.LogError("_xmlBingoItemTypeDataList is null");
            return;
        }
        _xmlBingoItemTypeDataList.Clear();
    }
	#endregion
	#endregion
	
	#region 基金XML
    private System.Collections.Generic.Dictionary<int, cs_investment_reward_xml> _xmlInvestmentRewardData = null;

    private void initInvestmentRewardDataDic()
    {
        _xmlInvestmentRewardData = new System.Collections.Generic.Dictionary<int, cs_investment_reward_xml>();
    }

    public void loadInvestmentReward(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList aliasList = _xmlDoc.SelectNodes("/root/" + "ALIAS");
        initAliasDic(aliasList);

        System.Xml.XmlNodeList defineList = _xmlDoc.SelectNodes("/root/" + "DEFINE");
        initDefineDic(defineList);

        // Rows are the elements named by the alias "data".
        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/root/" + _tempXmlAliasDic["data"]);
        foreach (System.Xml.XmlElement item in list)
        {
            cs_investment_reward_xml data = new cs_investment_reward_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "group"),
                SafeGetXmlAttribute<int>(item, "type"),
                SafeGetXmlAttribute<int>(item, "goal"),
                SafeGetXmlAttribute<string>(item, "rewardnumber")
            );
            addInvestmentRewardData(data.ID, data);
        }
    }

    private void addInvestmentRewardData(int _id, cs_investment_reward_xml _data)
    {
        if (_xmlInvestmentRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }
        // A repeated id makes Add throw.
        _xmlInvestmentRewardData.Add(_id,_data);
    }

    /// <summary>
    /// Builds a new list of every record in the group, in dictionary enumeration order.
    /// </summary>
    public List<cs_investment_reward_xml> getInvestmentGroupRewardData(int _group)
    {
        List<cs_investment_reward_xml> reward_data = new List<cs_investment_reward_xml>();

        foreach (var data in _xmlInvestmentRewardData)
        {
            if (data.Value.GROUP == _group)
            {
                reward_data.Add(data.Value);
            }
        }

        return reward_data;
    }

    public void clearInvestmentRewardData()
    {
        if (_xmlInvestmentRewardData == null)
        {
            UnityEngine.Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }
        _xmlInvestmentRewardData.Clear();
    }

    #endregion

    #region 刮刮樂    
    /// <summary>
    /// Scratch records keyed by id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_scratch_data_xml> _xmlScratchDic = null;
    /// <summary>
    /// Scratch ids in file order; XmlScratchIDList hands out this list itself.
    /// </summary>
    private System.Collections.Generic.List<int> _xmlScratchIDList = null;
    public System.Collections.Generic.List<int> XmlScratchIDList
    {
        get
        {
            return _xmlScratchIDList;
        }
    }

    /// <summary>
    /// Order to scratch id; orders must be unique.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _order_to_scratchID = null;

    private void initScratchDic()
    {
        _xmlScratchDic = new System.Collections.Generic.Dictionary<int, cs_scratch_data_xml>();
        _xmlScratchIDList = new List<int>();
        _order_to_scratchID = new System.Collections.Generic.Dictionary<int, int>();
    }

    /// <summary>
    /// Empty values are ignored, so a missing order becomes 0 and a second row missing it throws in
    /// addScratchMapList.
    /// </summary>
    public void loadScratch(string xml)
    {
        initXmlDoc(xml,true);

        System.Xml.XmlNodeList xmlList = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in xmlList)
        {
            cs_scratch_data_xml data = new cs_scratch_data_xml(
              SafeGetXmlAttribute<int>(item, "id"),
              SafeGetXmlAttribute<int>(item, "action"),
              SafeGetXmlAttribute<int>(item, "sp_state"),
              SafeGetXmlAttribute<int>(item, "order"),
              SafeGetXmlAttribute<string>(item, "theme"),
              SafeGetXmlAttribute<int>(item, "name_id"),
              SafeGetXmlAttribute<int>(item, "play_type"),
              SafeGetXmlAttribute<string>(item, "play_para"),
              SafeGetXmlAttribute<int>(item, "area_num"),
              SafeGetXmlAttribute<int>(item, "area_obj_type"),
              SafeGetXmlAttribute<int>(item, "lv"),
              SafeGetXmlAttribute<int>(item, "viplv"),
              SafeGetXmlAttribute<int>(item, "cumulation_num"),
              SafeGetXmlAttribute<int>(item, "present_num"),
              SafeGetXmlAttribute<int>(item, "layout_type"),
              SafeGetXmlAttribute<int>(item, "tournament_scratch"),
              SafeGetXmlAttribute<int>(item, "tournament_id")
              );
            addScratchData(data);     
            addScratchMapList(data.getOrder, data.getId);
        }
    }

    private void addScratchData(cs_scratch_data_xml data)
    {
        if (_xmlScratchDic == null)
        {
            UnityEngine.Debug.LogError("_xmlScratchList is null");
            return;
        }
        // The dictionary Add runs first, so a duplicate id throws before the id list changes.
        _xmlScratchDic.Add(data.getId, data);
        _xmlScratchIDList.Add(data.getId);
    }

    private void addScratchMapList(int order, int scratch_id)
    {
        if (_order_to_scratchID == null)
        {
            UnityEngine.Debug.LogError("_order_to_scratchID is null");
            return;
        }
        _order_to_scratchID.Add(order, scratch_id);
    }

    /// <summary>
    /// Counts records whose action is 1.
    /// </summary>
    public int scratchOpenCount()
    {
        if (_xmlScratchDic == null)
        {
            UnityEngine.Debug.LogError("_xmlScratchList is null");
            return 0;
        }

        int OpenCount =  0;
        foreach (var scratch in _xmlScratchDic)
        {
            cs_scratch_data_xml data = scratch.Value;
            if (data.getAction == 1)
            {
                OpenCount++;
            }
        }

        return OpenCount;
    }

    /// <summary>
    /// Highest sp_state among records whose action is 1; 0 when there are none.
    /// </summary>
    public int getScratchTiteState()
    {
        if (_xmlScratchDic == null)
        {
            UnityEngine.Debug.LogError("_xmlScratchList is null");
            return 0;
        }

        int TiteState = 0;
        foreach (var scratch in _xmlScratchDic)
        {
            cs_scratch_data_xml data = scratch.Value;
            if (data.getSpState > TiteState && data.getAction == 1)
            {
                TiteState = data.getSpState;
            }
        }

        return TiteState;
    }

    /// <summary>
    /// Logs a warning and returns null for an unknown id.
    /// </summary>
    public cs_scratch_data_xml getScratchData(int scratch_id)
    {
        if (_xmlScratchDic == null)
        {
            UnityEngine.Debug.LogError("_xmlScratchList is null");
            return null;
        }

        if (_xmlScratchDic.ContainsKey(scratch_id))
        {
            return _xmlScratchDic[scratch_id];
        }
        UnityEngine.Debug.LogWarning("_xmlScratchList not include the data, id = " + scratch_id);
        return null;
    }

    /// <summary>
    /// Returns -1 for an order that was never loaded.
    /// </summary>
    public int getScratchIDByOrder(int order)
    {
        if (_order_to_scratchID == null)
        {
            UnityEngine.Debug.LogError("_order_to_scratchID is null");
            return -1;
        }

        if (_order_to_scratchID.ContainsKey(order))
        {
            return _order_to_scratchID[order];
        }

        return -1;
    }

    public int getLuckySymbolNum(int scratch_id)
    {

        // An unknown id logs its warning here and gives -1. For play type 2 the number before the
        // first ';' of play_para is returned, so "3;10" gives 3; other types give -1. int.Parse
        // throws when that leading part is not numeric.
        if (getScratchData(scratch_id) == null)
        {
            return -1;
        }
        cs_scratch_data_xml data = getScratchData(scratch_id);
        if (data.getPlayType == 2)
        {
            string[] result = data.getPlayPara.Split(';');
            return int.Parse(result[0]);            
        }
        return -1;
    }

    //製作一個指賽事的buildInfo
    public System.Collections.Generic.List<int> getTournamentScratchIdByType(int tournament_type)
    {
        // Each matching scratch id is offset by 70000, so scratch 12 becomes 70012, and the list
        // is sorted ascending. getBetID maps any id from 70000 to 79999 back to 70000.
        System.Collections.Generic.List<int> buildInfo = new System.Collections.Generic.List<int>();

        for (int i = 0; i < _xmlScratchIDList.Count; i++)
        {
            cs_scratch_data_xml data = getScratchData(_xmlScratchIDList[i]);

            if (data != null && data.getTournamentType == tournament_type && data.getIsTournament == 1)
            {
                buildInfo.Add(data.getId + 70000);

				if (GameConfig.DEBUG)
					UnityEngine.Debug.Log("刮刮樂競賽聽_" + tournament_type + " 刮刮ID 列表:" + data.getId);
            }
        }

        buildInfo.Sort();

        return buildInfo;
    }

    public void clearScratchData()
    {
        if (_xmlScratchDic == null)
        {
            UnityEngine.Debug.LogError("_xmlScratchList is null");
            return;
        }

        // Either null guard returns before anything is cleared; all three are allocated by the
        // constructor.
        if (_order_to_scratchID == null)
        {
            UnityEngine.Debug.LogError("_order_to_scratchID is null");
            return;
        }

        _xmlScratchDic.Clear();
        _xmlScratchIDList.Clear();
        _order_to_scratchID.Clear();
    }
    #endregion

    #region 每日積分賽
    private System.Collections.Generic.Dictionary<int, cs_dailyrank_xml> _xmldailyRankData=null;

    void initDailyRankDataDic()
    {
        _xmldailyRankData = new System.Collections.Generic.Dictionary<int, cs_dailyrank_xml>();
    }

    public void loadDailyRank(string xml)
    {
        // Empty values are ignored, so missing ints become 0 and strings "".
        initXmlDoc(xml,true);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_dailyrank_xml data = new cs_dailyrank_xml(
                SafeGetXmlAttribute<int>(item,"id"),
                SafeGetXmlAttribute<int>(item,"play_now_type"),
                SafeGetXmlAttribute<int>(item,"title_id"),
                SafeGetXmlAttribute<string>(item,"icon_id"),
                SafeGetXmlAttribute<int>(item, "group_id"),
                SafeGetXmlAttribute<string>(item,"arg_1"),
                SafeGetXmlAttribute<string>(item,"arg_2"),
                SafeGetXmlAttribute<string>(item, "arg_3")
            );

            addDailyRankData(data.ID, data);
        }

    }

    private void addDailyRankData(int _id, cs_dailyrank_xml _data)
    {
        if (_xmldailyRankData == null)
        {
            UnityEngine.Debug.LogError("_xmldailyRankData is null");
            return;
        }
        // A repeated id makes Add throw.
        _xmldailyRankData.Add(_id, _data);
    }

    /// <summary>
    /// Uses the indexer, so an unknown id throws KeyNotFoundException; checkDailyRankID can test an
    /// id first.
    /// </summary>
    public cs_dailyrank_xml getDailyRankData(int _id)
    {
        if (_xmldailyRankData == null)
        {
            UnityEngine.Debug.LogError("_xmldailyRankData is null");
            return null;
        }

        return _xmldailyRankData[_id];
    }

	/// <summary>
	/// True when the id is loaded, and also for 0 even when 0 is not loaded; anything else is
	/// logged and gives false.
	/// </summary>
	public bool checkDailyRankID( int _id )
	{
		if(_xmldailyRankData.ContainsKey(_id))
		{
			return true;
		}

		if( _id == 0 )
		{
			return true;
		}

		UnityEngine.Debug.LogError( "_xmldailyRankData key is not exist: " + _id );

		return false;
	}

    public void clearDailyRankData()
    {
        if (_xmldailyRankData == null)
        {
            UnityEngine.Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }
        _xmldailyRankData.Clear();
    }
    #endregion

    #region 每日積分賽  ICON對照表
    private System.Collections.Generic.Dictionary<int, cs_dailyrankicon_xml> _xmldailyRankIconData = null;

    void initDailyRankIconDataDic()
    {
        _xmldailyRankIconData = new System.Collections.Generic.Dictionary<int, cs_dailyrankicon_xml>();
    }

    /// <summary>
    /// Attributes are parsed directly with int.Parse, so a missing or non-numeric id, game_id or
    /// theme_id throws FormatException.
    /// </summary>
    public void loadDailyRankIcon(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_dailyrankicon_xml data = new cs_dailyrankicon_xml(
            int.Parse(item.GetAttribute("id")),
            item.GetAttribute("icon_id_mob"),
            int.Parse(item.GetAttribute("game_id")),
            int.Parse(item.GetAttribute("theme_id"))
            );
            addDailyRankIconData(data.ID, data);
        }
    }

    private void addDailyRankIconData(int _id, cs_dailyrankicon_xml _data)
    {
        if (_xmldailyRankIconData == null)
        {
            UnityEngine.Debug.LogError("_xmldailyRankIconData is null");
            return;
        }
        _xmldailyRankIconData.Add(_id, _data);
    }

    /// <summary>
    /// Uses the indexer, so an unknown id throws KeyNotFoundException.
    /// </summary>
    public cs_dailyrankicon_xml getDailyRankIconData(int _id)
    {
        if (_xmldailyRankIconData == null)
        {
            UnityEngine.Debug.LogError("_xmldailyRankData is null");
            return null;
        }

        return _xmldailyRankIconData[_id];
    }

    public void clearDailyRankIconData()
    {
        if (_xmldailyRankIconData == null)
        {
            UnityEngine.Debug.LogError("_xmldailyRankIconData is null");
            return;
        }
        _xmldailyRankIconData.Clear();
    }
    #endregion

    #region 機台互動動畫設定表
    /// <summary>
    /// One animation setting per slot, keyed by slot id.
    /// </summary>
    private Dictionary<int, cs_slot_animation_setting_data_xml> _xmlSlotAnimationSettingData = null;

    void initSlotAnimationSettingDataDic()
    {
        _xmlSlotAnimationSettingData = new Dictionary<int, cs_slot_animation_setting_data_xml>();
    }

    public void loadSlotAnimationSetting(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            // A mob_type of exactly "3D" becomes 3; every other value, including empty, becomes 2.
            // The three vector columns go through StringToVector3, and a missing one is logged and
            // becomes (0,0,0).
            string type = SafeGetXmlAttribute<string>(item,"mob_type");
            cs_slot_animation_setting_data_xml data = new cs_slot_animation_setting_data_xml(
                SafeGetXmlAttribute<int>(item,"id"),
                SafeGetXmlAttribute<int>(item,"slot_id"),
                SafeGetXmlAttribute<string>(item,"mob_name"),
                type == "3D" ? 3 : 2,
                SafeGetXmlAttribute<UnityEngine.Vector3>(item,"mob_position"),
                SafeGetXmlAttribute<UnityEngine.Vector3>(item, "mob_scale"),
                SafeGetXmlAttribute<UnityEngine.Vector3>(item, "mob_rotation"),
                SafeGetXmlAttribute<string>(item,"mob_idle")
            );

            // Keyed by slot id rather than row id, so two rows for one slot make Add throw.
            addSlotAnimationSettingData(data.getSlotID, data);
        }
    }

    private void addSlotAnimationSettingData(int slot_id, cs_slot_animation_setting_data_xml data)
    {
        if (_xmlSlotAnimationSettingData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationSettingData is null");
            return;
        }

        _xmlSlotAnimationSettingData.Add(slot_id, data);
    }

    public cs_slot_animation_setting_data_xml getSlotAnimationSettingData(int slot_id)
    {
        cs_slot_animation_setting_data_xml data = null;

        if (_xmlSlotAnimationSettingData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationSettingData is null");
            return null;
        }

        // TryGetValue leaves data null for an unknown slot, with no log.
        _xmlSlotAnimationSettingData.TryGetValue(slot_id, out data);

        return data;
    }

    public void clearSlotAnimationSettingData()
    {
        if (_xmlSlotAnimationSettingData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationSettingData is null");
            return;
        }
        _xmlSlotAnimationSettingData.Clear();
    }

    #endregion

    #region 機台互動大獎動畫表
    /// <summary>
    /// Slot id to a map from reward type to play data.
    /// </summary>
    private Dictionary<int, Dictionary<int, cs_slot_animation_play_data>> _xmlSlotAnimationPlayData = null;

    void initSlotAnimationPlayDataDic()
    {
        _xmlSlotAnimationPlayData = new Dictionary<int, Dictionary<int, cs_slot_animation_play_data>>();
    }

    /// <summary>
    /// Every column is parsed directly with int.Parse or float.Parse, so missing or non-numeric
    /// values throw; mob_anim_sound_name is parsed as an int.
    /// </summary>
    public void loadSlotAnimationPlay(string xml)
    {
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_slot_animation_play_data_xml data = new cs_slot_animation_play_data_xml(
                int.Parse(item.GetAttribute("id")),
                int.Parse(item.GetAttribute("slot_id")),
                int.Parse(item.GetAttribute("reward_no")),
                int.Parse(item.GetAttribute("priority")),
                item.GetAttribute("mob_anim_name"),
                int.Parse(item.GetAttribute("mob_anim_sound_name")),
                float.Parse(item.GetAttribute("mob_anim_sound_delay")),
                int.Parse(item.GetAttribute("mob_anim_loop_count")),
                float.Parse(item.GetAttribute("mob_anim_loop_gap"))
            );
            addSlotAnimationPlayData(data.getSlotID, data);
        }
    }

    private void addSlotAnimationPlayData(int slot_id, cs_slot_animation_play_data_xml data)
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationPlayData is null");
            return;
        }

        // The inner map for a slot is created by its first row.
        if (!_xmlSlotAnimationPlayData.ContainsKey(slot_id))
        {
            _xmlSlotAnimationPlayData.Add(slot_id, new Dictionary<int, cs_slot_animation_play_data>());
        }

        cs_slot_animation_play_data set_data = new cs_slot_animation_play_data();
        set_data.reward_type = data.getRewardType;
        set_data.animation_name = data.getAnimaionName;
        set_data.animation_priority = data.getPriority;
        set_data.animation_sound_name = data.getAnimaionSoundName;
        set_data.animation_sound_delay = data.getAnimaionSoundDelay;
        set_data.animation_loop_count = data.getAnimaionLoopCount;
        set_data.animation_loop_gap = data.getAnimaionLoopGap;

        // The indexer assignment lets a later row with the same slot and reward type replace an
        // earlier one instead of throwing.
        _xmlSlotAnimationPlayData[slot_id][data.getRewardType] = set_data;
    }

    /// <summary>
    /// Returns the live inner map; logs and returns null for an unknown slot.
    /// </summary>
    public Dictionary<int, cs_slot_animation_play_data> getSlotAnimationPlayData(int slot_id)
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationPlayData is null");
            return null;
        }

        if (!_xmlSlotAnimationPlayData.ContainsKey(slot_id))
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationPlayData not such theme_id !!!");
            return null;
        }

        return _xmlSlotAnimationPlayData[slot_id];
    }

    public void clearSlotAnimationPlayData()
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationPlayData is null");
            return;
        }
        _xmlSlotAnimationPlayData.Clear();
    }
    #endregion

    #region 賽馬
    private System.Collections.Generic.List<cs_horserace_horse_data_xml> _xmlHorseDataList = null;

    public void initHorseDataList()
    {
        _xmlHorseDataList = new List<cs_horserace_horse_data_xml>();
    }

    /// <summary>
    /// Returns silently when the list is null. Empty values are not ignored, so a missing column is
    /// logged and becomes 0 or null.
    /// </summary>
    public void loadHorseData(string xml)
    {
        if (_xmlHorseDataList == null)
            return;

        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_horserace_horse_data_xml data = new cs_horserace_horse_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "group"),
                SafeGetXmlAttribute<int>(item, "speed"),
                SafeGetXmlAttribute<int>(item, "start_run"),
                SafeGetXmlAttribute<int>(item, "sprint"),
                SafeGetXmlAttribute<int>(item, "curve"),
                SafeGetXmlAttribute<int>(item, "breakout"),
                SafeGetXmlAttribute<string>(item, "name_ch"),
                SafeGetXmlAttribute<string>(item, "name_en")
            );

            _xmlHorseDataList.Add(data);
        }
    }

    public void ShowHorseDataMsg(int horseID)
    {
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml horseData = _xmlHorseDataList[horseID - 1];
    }

    public int GetHorseDataValue(int horseID ,int dataName)
    {
        // Horse ids are 1-based, so id 1 reads index 0, and any id outside 1 to Count is treated
        // as 1. dataName 0 to 4 picks speed, start_run, sprint, curve or breakout; any other value
        // gives 0. With an empty list the index 0 read throws.
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml horseData = _xmlHorseDataList[horseID - 1];
        switch(dataName)
        {
            case 0:
                return horseData.speed;
            case 1:
                return horseData.start_run;
            case 2:
                return horseData.sprint;
            case 3:
                return horseData.curve;
            case 4:
                return horseData.breakout;
        }
        return 0;
    }

    public string GetHorseDataName(int horseID)
    {
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;
        cs_horserace_horse_data_xml horseData = _xmlHorseDataList[horseID - 1];
        // Localization.language values "Chinese" and "Simplified" select name_ch; every other
        // language gets name_en.
        string str_name = Localization.language;
        if(str_name == "Chinese" || str_name == "Simplified")
        {
            return horseData.name_ch;
        }
        return horseData.name_en;
    }

    public int GetHorseStarLevel(int horseID)
    {
        // The star level is the sum of the five stats, so 3 + 2 + 4 + 1 + 5 gives 15. Out-of-range
        // ids fall back to horse 1.
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;
        cs_horserace_horse_data_xml horseData = _xmlHorseDataList[horseID - 1];
        int starLevel =
            horseData.speed +
            horseData.start_run +
            horseData.sprint +
            horseData.curve +
            horseData.breakout;
        return starLevel;
    }

    private void clearHorseDataList()
    {
        if (_xmlHorseDataList != null)
        {
            _xmlHorseDataList.Clear();
        }
    }
    #endregion

    #region 壓押
    /// <summary>
    /// Every bet setting row in file order.
    /// </summary>
    private System.Collections.Generic.List<cs_bet_setting_data_xml> _xmlBetSettingDatas = null;
    /// <summary>
    /// Rows for the last game and theme passed to updateTargetBetSettingDatas; the two keyed maps
    /// and getMaxLimitBet all read this shared cache.
    /// </summary>
    private System.Collections.Generic.List<cs_bet_setting_data_xml> _xmlTargetBetSettingDatas = null;
    /// <summary>
    /// The target rows keyed by bet value.
    /// </summary>
    private System.Collections.Generic.Dictionary<uint, cs_bet_setting_data_xml> _xmlTargetBetSettingDatasKeyIsBet = null;
    /// <summary>
    /// The target rows keyed by bet id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, cs_bet_setting_data_xml> _xmlTargetBetSettingDatasKeyIsBetID = null;
    // The game and theme each keyed map was last built for; the shared target cache may since hold another theme.
    private int _keyIsBetGameID, _keyIsBetThemeID, _keyIsBetIDGameID, _keyIsBetIDThemeID;

    private void initBetSettingDic()
    {
        _xmlBetSettingDatas = new System.Collections.Generic.List<cs_bet_setting_data_xml>();
        _xmlTargetBetSettingDatas = new System.Collections.Generic.List<cs_bet_setting_data_xml>();
        _xmlTargetBetSettingDatasKeyIsBet = new System.Collections.Generic.Dictionary<uint, cs_bet_setting_data_xml>(); 
        _xmlTargetBetSettingDatasKeyIsBetID = new System.Collections.Generic.Dictionary<int, cs_bet_setting_data_xml>();
    }

    /// <summary>
    /// Empty values are not ignored, so a row without theme_list stores null there, and
    /// updateTargetBetSettingDatas then throws when it reads that row's Length.
    /// </summary>
    public void loadBetSetting(string xml)
    {
        initXmlDoc(xml,false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_bet_setting_data_xml data = new cs_bet_setting_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "gameid"),
                SafeGetXmlAttribute<int[]>(item, "theme_list"),
                SafeGetXmlAttribute<int>(item, "bet_id"),
                SafeGetXmlAttribute<uint>(item, "bet"),
                SafeGetXmlAttribute<int>(item, "lv"),
                SafeGetXmlAttribute<int>(item, "viplv"),
                SafeGetXmlAttribute<int>(item, "condition")
            );
            addBetSettingData(data);
        }
    }

    public void addBetSettingData(cs_bet_setting_data_xml data)
    {
        if (_xmlBetSettingDatas == null)
        {
            UnityEngine.Debug.LogError("_xmlBetSettingDatas is null");
            return;
        }

        _xmlBetSettingDatas.Add(data);
    }

    public void clearBetSettingData()
    {
        // No null guards; relies on the constructor's allocation.
        _xmlBetSettingDatas.Clear();
        _xmlTargetBetSettingDatas.Clear();
        _xmlTargetBetSettingDatasKeyIsBet.Clear();
    }

    public void setBuyPlayBet(uint bet)
    {
        _buyPlayBet = bet;
    }

    public uint getBuyPlayBet()
    {
        return _buyPlayBet;
    }

    /// <summary>
    /// Returns the same dictionary instance each time, rebuilt in place, so a reference kept by a
    /// caller changes when another game or theme is requested. Two target rows with the same bet
    /// value make the rebuild throw ArgumentException.
    /// </summary>
    public System.Collections.Generic.Dictionary<uint, cs_bet_setting_data_xml> getTargetBetSettingDatasKeyIsBet(int targetGameID, int themeID)
    {
        // The keyed map is rebuilt when the cache is stale, when the map is empty or when it was
        // built for another game or theme. An empty result is logged below but still returned, so
        // callers must handle an empty dictionary.
        if (checkTargetBetsDataIsUpdate(targetGameID, themeID) || _xmlTargetBetSettingDatasKeyIsBet.Count == 0 || _keyIsBetGameID != targetGameID || _keyIsBetThemeID != themeID)
        {
            updateTargetBetSettingDatas(targetGameID, themeID);
            _keyIsBetGameID = targetGameID;
            _keyIsBetThemeID = themeID;
            _xmlTargetBetSettingDatasKeyIsBet.Clear();
            for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
            {
                // Keyed by bet value, one entry per target row.
                _xmlTargetBetSettingDatasKeyIsBet.Add(_xmlTargetBetSettingDatas[i].bet, _xmlTargetBetSettingDatas[i]);
            }
        }
        if (_xmlTargetBetSettingDatasKeyIsBet.Count == 0)
        {
            UnityEngine.Debug.LogError(string.Format("Get Target Bet Setting Data Error, GameID : {0}, ThemeID(SlotID) : {1}", targetGameID, themeID));
        }

        return _xmlTargetBetSettingDatasKeyIsBet;
    }

    /// <summary>
    /// Same contract as the bet-keyed version, with its own game and theme fields; two target rows
    /// with the same bet_id make the rebuild throw.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cs_bet_setting_data_xml> getTargetBetSettingDatasKeyIsBetID(int targetGameID, int themeID)
    {
        if (checkTargetBetsDataIsUpdate(targetGameID, themeID) || _xmlTargetBetSettingDatasKeyIsBetID.Count == 0 || _keyIsBetIDGameID != targetGameID || _keyIsBetIDThemeID != themeID)
        {
            updateTargetBetSettingDatas(targetGameID, themeID);
            _keyIsBetIDGameID = targetGameID;
            _keyIsBetIDThemeID = themeID;
            _xmlTargetBetSettingDatasKeyIsBetID.Clear();
            for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
            {
                _xmlTargetBetSettingDatasKeyIsBetID.Add(_xmlTargetBetSettingDatas[i].bet_id, _xmlTargetBetSettingDatas[i]);
            }
        }
        if (_xmlTargetBetSettingDatasKeyIsBetID.Count == 0)
        {
            UnityEngine.Debug.LogError(string.Format("Get Target Bet Setting Data Error (Key Is BetID), GameID : {0}, ThemeID(SlotID) : {1}", targetGameID, themeID));
        }

        return _xmlTargetBetSettingDatasKeyIsBetID;
    }
    
    /// <summary>
    /// Collects the rows whose game_id matches and whose theme_list contains the theme, in file
    /// order. For game 1 and theme 25, a row listing "25,30" is taken. A row is appended once for
    /// each time the theme appears in its list.
    /// </summary>
    private void updateTargetBetSettingDatas(int targetGameID, int themeID)
    {
        if (_xmlTargetBetSettingDatas.Count > 0)
        {
            _xmlTargetBetSettingDatas.Clear();
        }
        for (int i = 0; i < _xmlBetSettingDatas.Count; i++)
        {
            if (_xmlBetSettingDatas[i].game_id == targetGameID)
            {
                for (int j = 0; j < _xmlBetSettingDatas[i].theme_list.Length; j++)
                {
                    if (_xmlBetSettingDatas[i].theme_list[j] == themeID)
                    {
                        _xmlTargetBetSettingDatas.Add(_xmlBetSettingDatas[i]);
                    }
                }
            }
        }

        // When no row names the theme, the game's rows whose theme_list starts with 0 are used as
        // the fallback set.
        if(_xmlTargetBetSettingDatas.Count == 0)
        {
            for (int i = 0; i < _xmlBetSettingDatas.Count; i++)
            {
                if (_xmlBetSettingDatas[i].game_id == targetGameID && _xmlBetSettingDatas[i].theme_list[0] == 0)
                {
                    _xmlTargetBetSettingDatas.Add(_xmlBetSettingDatas[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns false, meaning no rebuild, only when the cache is non-empty, its first row has this
    /// game id and that row's theme_list contains the theme. After a fallback, the first row's list
    /// starts with 0, so for an unlisted theme this keeps returning true and each call rebuilds.
    /// </summary>
    private bool checkTargetBetsDataIsUpdate(int gameID, int themeID)
    {
        if (_xmlTargetBetSettingDatas != null && _xmlTargetBetSettingDatas.Count > 0 && _xmlTargetBetSettingDatas[0].game_id == gameID)
        {
            for (int i = 0; i < _xmlTargetBetSettingDatas[0].theme_list.Length; i++)
            {
                if (_xmlTargetBetSettingDatas[0].theme_list[i] == themeID)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private bool checkSafeBettingStandard(uint betValue, int maxBetLine)
    {
        // Computed in int, so a product of bet and lines above int.MaxValue wraps around.
        int maxBettingTargetCapital = maxBetLine * (int)betValue;

        // For bet 1000 and 50 lines the capital is 50000; money of 800000 allows 16 maximum bets,
        // which is under 20, so the message is queued and false is returned.
        int maxBettingCounter = (int)(cs_player_self_data.getInstance.full_show_info.money / maxBettingTargetCapital);
        if (maxBettingCounter < 20)
        {
            System.Collections.ArrayList parm_array = new System.Collections.ArrayList();
            parm_array.Add(0);    //對話框模式
            parm_array.Add(2031);
            parm_array.Add(true);                           //是否強制刷新顯示
            parm_array.Add(new object[] { 20, betValue });
            // Queues the dialog with string 2031 and the arguments 20 and betValue before
            // reporting failure.
            cs_main.getInstance.getCsMM.addMessage(1, parm_array, MsgUniqueType.TOURNAMENT);
            return false;
        }

        return true;
    }

    public int getMaxLimitBet(int playerLevel, int gameID, int themeID)
    {
        // Rebuilds the target cache only when checkTargetBetsDataIsUpdate says it is stale.
        if(checkTargetBetsDataIsUpdate(gameID,themeID))
        {
            updateTargetBetSettingDatas(gameID, themeID);
        }
        int maxLimitBet = 0;
        for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
        {
            // The last qualifying row in file order wins, so rows are expected in ascending level
            // order. With (lv 1, bet 100), (lv 5, bet 500) and (lv 10, bet 1000), level 7 gives
            // 500. No qualifying row gives 0.
            if (_xmlTargetBetSettingDatas[i].lv <= playerLevel)
            {
                maxLimitBet = (int)_xmlTargetBetSettingDatas[i].bet;
            }
        }
        
        return maxLimitBet;
    }

    /// <summary>
    /// Level 1 gets a fixed limit of 1000 and lock index 0 holds level 0. Each higher level carries
    /// the running maximum of every game-5 limit seen so far. If level 5 lists game 5 with limit
    /// 5000, levels 5 and up get 5000 until a larger limit appears, and lock index 1 holds 5.
    /// </summary>
    private void generateEnterRouletteLimitForLevel()
    {
        int level_count = _xmlLevelDataDic.Count;

        _enterRouletteLimitDic.Add(1, 1000);
        _enterRouletteLockLVDic.Add(0, 0);
        int previous_roulette_limit = _enterRouletteLimitDic[1];

        for (int i = 2; i <= level_count; i++)
        {
            // Every level from 2 to Count must exist; a gap makes getLevelData return null, and
            // data.game throws NullReferenceException.
            cs_level_data_xml data = getLevelData(i);

            // game[j] and limit[j] are read for j from 0 to 3, so a level can list the game in
            // several places and add several lock entries.
            for (int j = 0; j < 4; j++)
            {
                if (data.game[j] == 5)
                {
                    if (data.limit[j] > previous_roulette_limit)
                    { 
                        previous_roulette_limit = data.limit[j];
                    }

                    // Using Count as the key keeps the lock keys running from 0 without gaps,
                    // which getRouletteLockLV's bounds check relies on.
                    _enterRouletteLockLVDic.Add(_enterRouletteLockLVDic.Count, i);
                }
            }
            _enterRouletteLimitDic.Add(i, previous_roulette_limit);
        }
    }

    /// <summary>
    /// Same construction as the roulette table, for game 4 with a base limit of 10000 at level 1.
    /// </summary>
    private void generateEnterBlackJackLimitForLevel()
    {
        int level_count = _xmlLevelDataDic.Count;

        _enterBlackJackLimitDic.Add(1, 10000);
        _enterBlackJackLockLVDic.Add(0, 0);
        int previous_blackjack_limit = _enterBlackJackLimitDic[1];

        for (int i = 2; i <= level_count; i++)
        {
            cs_level_data_xml data = getLevelData(i);

            for (int j = 0; j < 4; j++)
            {
                if (data.game[j] == 4)
                {
                    if (data.limit[j] > previous_blackjack_limit)
                    {
                        previous_blackjack_limit = data.limit[j];
                    }

                    _enterBlackJackLockLVDic.Add(_enterBlackJackLockLVDic.Count, i);
                }
            }
            _enterBlackJackLimitDic.Add(i, previous_blackjack_limit);
        }
    }
    #endregion

    #region  詩人輪盤
    private Dictionary<int, cs_wheelreward_xml> _xmlWheelRewardDic = null;

    void initWheelReward()
    {
        _xmlWheelRewardDic = new Dictionary<int, cs_wheelreward_xml>();
    }

    /// <summary>
    /// Empty values are not ignored; Name is read as an int, and Image_name as a string.
    /// </summary>
    public void loadWheelReward(string xml)
    {

        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_wheelreward_xml data = new cs_wheelreward_xml(
                SafeGetXmlAttribute<int>(item, "Id"),
                SafeGetXmlAttribute<int>(item, "Type"),
                SafeGetXmlAttribute<int>(item, "Name"),
                SafeGetXmlAttribute<string>(item, "Image_name")
            );
            // Keyed by the Type column, so two rows with one type make Add throw.
            _xmlWheelRewardDic.Add(data.type, data);
        }
    }

    /// <summary>
    /// No null guard; relies on the constructor's allocation.
    /// </summary>
    public void clearWheelReward()
    {
        _xmlWheelRewardDic.Clear();
    }

    /// <summary>
    /// Returns null for a type that was never loaded.
    /// </summary>
    public cs_wheelreward_xml getWheelReward(int type)
    {
        if (_xmlWheelRewardDic.ContainsKey(type))
        {
            return _xmlWheelRewardDic[type];
        }
        return null; 
    }
    #endregion

    #region 幸運箱子
    private Dictionary<int, cs_luckybox_data_xml> _xmlLuckyBoxDic = null;

    void initLuckyBox()
    {
        _xmlLuckyBoxDic = new Dictionary<int, cs_luckybox_data_xml>();
    }

    /// <summary>
    /// Each row is keyed by box level, then six item, count and icon triples are read and passed to
    /// initParm.
    /// </summary>
    public void loadLuckyBox(string xml)
    {

        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_luckybox_data_xml data = new cs_luckybox_data_xml(
                SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "name_id"),
                SafeGetXmlAttribute<int>(item, "level"),
                SafeGetXmlAttribute<long>(item, "need_point"),
                SafeGetXmlAttribute<int>(item, "big_win_count"),
                SafeGetXmlAttribute<long>(item, "total_bet_limit")
            );
            // The box is stored before its items are read, and a repeated level throws here before
            // any of that row's items are read.
            _xmlLuckyBoxDic.Add(data.getBoxLv, data);
            
            // item1/count1/icon1 through item6/count6/icon6 fill indices 0 to 5, with counts read
            // as long; missing entries are logged and become 0 or null.
            int count = 6;
            int[] item2 = new int[count];
            long[] item2Count = new long[count];
            string[] spriteName = new string[count];

            for (int i = 0; i < count; i++)
            {
                string itemStr = "item" + (i + 1);
                string itemCount = "count" + (i + 1);
                string icon = "icon" + (i + 1);
                item2[i] = SafeGetXmlAttribute<int>(item, itemStr);
                item2Count[i] = SafeGetXmlAttribute<long>(item, itemCount);
                spriteName[i] = SafeGetXmlAttribute<string>(item, icon);
            }

            data.initParm(item2[0], item2Count[0], spriteName[0],
                item2[1], item2Count[1], spriteName[1],
                item2[2], item2Count[2], spriteName[2],
                item2[3], item2Count[3], spriteName[3],
                item2[4], item2Count[4], spriteName[4],
                item2[5], item2Count[5], spriteName[5]);
        }

    }

    public void clearLuckyBox()
    {
        _xmlLuckyBoxDic.Clear();
    }

    /// <summary>
    /// Returns null for an unknown box level.
    /// </summary>
    public cs_luckybox_data_xml getLuckyBox(int boxLv)
    {
        if (_xmlLuckyBoxDic.ContainsKey(boxLv))
        {
            return _xmlLuckyBoxDic[boxLv];
        }
        return null;

    }
    #endregion

    #region 檢查ID合法性

    public bool IsOtherGame(int _otherGameID)
    {
        // True only for ids listed in DefOtherGame.OPEN_MACHINE that are also 10000 or more, so
        // listed ids below 10000 give false.
        for (int i = 0; i < DefOtherGame.OPEN_MACHINE.Count; i++)
        {
            if (_otherGameID == DefOtherGame.OPEN_MACHINE[i] && _otherGameID >= 10000)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when a slot animation setting exists for the slot.
    /// </summary>
    public bool IsAnimationSlot(int _slot_id)
    {
        if (_xmlSlotAnimationSettingData == null)
        {
            UnityEngine.Debug.LogError("_xmlSlotAnimationSettingData is null");
            return false;
        }

        return _xmlSlotAnimationSettingData.ContainsKey(_slot_id);
    }

    public bool CheckSimplifyBonusSlot(int _slot_id)
    {
        // getSlotData returns null for an unknown slot, and the property read then throws
        // NullReferenceException, so only pass loaded slot ids. Bonus game type 2 gives true.
        if (getInstance.getSlotData(_slot_id).getBonusGameType == 2 )
        {
            return true;
        }

        return false;
    }

    public bool CheckFreeSpinGameSlot(int _slot_id)
    {
        // Same null precondition as CheckSimplifyBonusSlot; scatter rule 2 gives true.
        if (getInstance.getSlotData(_slot_id).getScatterRule == 2)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region string to Vector3
    /// <summary>
    /// string to Vector3
    /// </summary>
    /// <param name="Vector3String">x,y,z</param>
    /// <returns></returns>
    public UnityEngine.Vector3 StringToVector3(string Vector3String)
    {
        // Splits on commas, parses each part with Decimal.Parse in Float style (sign, decimals and
        // exponent, so "1e2" is 100, using the current culture) and converts to float.
        // "1.5,-2,0.25" gives (1.5, -2, 0.25). Fewer than three parts throw
        // IndexOutOfRangeException, extra parts are ignored, and non-numeric parts throw
        // FormatException.
        string[] sArray = Vector3String.Split(',');

        float x = System.Convert.ToSingle(System.Decimal.Parse(sArray[0], System.Globalization.NumberStyles.Float));
        float y = System.Convert.ToSingle(System.Decimal.Parse(sArray[1], System.Globalization.NumberStyles.Float));
        float z = System.Convert.ToSingle(System.Decimal.Parse(sArray[2], System.Globalization.NumberStyles.Float));

        UnityEngine.Vector3 result = new UnityEngine.Vector3(x, y, z);
        return result;
    }
    #endregion

    #region 道具卡
    private List<cs_item_card_data_xml> _xmlItemCardDatas = null;

    private void initItemCardDic()
    {
        _xmlItemCardDatas = new List<cs_item_card_data_xml>();
        
    }

    public void loadItemCard(string xml)
    {
        // Ten columns per row; empty values are not ignored, so missing ones are logged and become
        // 0 or null.
        initXmlDoc(xml, false);

        System.Xml.XmlNodeList list = _xmlDoc.SelectNodes("/data" + "/row");
        foreach (System.Xml.XmlElement item in list)
        {
            cs_item_card_data_xml data = new cs_item_card_data_xml(
                 SafeGetXmlAttribute<int>(item, "id"),
                SafeGetXmlAttribute<int>(item, "name_id"),
                SafeGetXmlAttribute<int>(item, "title_id"),
                SafeGetXmlAttribute<int>(item, "vip_min"),
                SafeGetXmlAttribute<int>(item, "bet_max"),
                SafeGetXmlAttribute<int>(item, "count_max"),
                SafeGetXmlAttribute<int>(item, "life_limited"),
                SafeGetXmlAttribute<string>(item, "icon_id"),
                SafeGetXmlAttribute<int>(item, "game_id"),
                SafeGetXmlAttribute<int>(item, "theme_id"));
            
            addItemCardData(data);
        }
    }

    public void addItemCardData(cs_item_card_data_xml data)
    {
        if (_xmlItemCardDatas == null)
        {
            UnityEngine.Debug.LogError("_xmlItemCardDatas is null");
            return;
        }
        _xmlItemCardDatas.Add(data);
    }

    public void clearItemCardData()
    {
        // No null guard; relies on the constructor's allocation.
        _xmlItemCardDatas.Clear();
    }

    /// <summary>
    /// Indexes by list position in file order, so a bad index throws ArgumentOutOfRangeException.
    /// </summary>
    public cs_item_card_data_xml getItemCardData(int index)
    {
        if (_xmlItemCardDatas == null)
        {
            UnityEngine.Debug.LogError("_xmlItemCardDatas is null");
            return null;
        }

        return _xmlItemCardDatas[index];
    }
    #endregion
}
