/*
 * Static helpers shared across a Unity game client: number and time formatting, hashing and
 * request signing, check-code generation, child lookups, texture and render-queue setup, first-use
 * flags in PlayerPrefs, small file operations and routing into game areas. Most methods stand
 * alone, but some chain: conversionCash formats through checkPoint, getTimeFromSecForLottery goes
 * through getTimeFromSecWithDay to getTimeFromSec, makeSignedRequest combines toBase64Encode and
 * toHMACSHA256Bytes, and generateGID uses countDigit and generateCkCode. CompleteFirstUse writes 0
 * under a PlayerPrefs key, and CheckFlagPlayerPrefsJudgeSetActive and CheckTournamentTutorial read
 * that same value. Localization.language and the GameConfig flags are read in several places, and
 * IsGamePasueCallback is the only field the class owns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// M一些數學的common method
/// </summary>
public static class GMethod
{
    /// <summary>
    /// Looks up the file name stored for the current Localization.language.
    /// </summary>
    public static string getLanguageFileName()
    {
        return DefMultiLang.FILE_NAME[Localization.language];
    }
    
    /// <summary>
    /// Both "Chinese" and "Simplified" map to the "Chinese" entry, and every other language falls
    /// back to the "English" entry.
    /// </summary>
    public static string getLanguageFileNameWithSpecialCase()
    {
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
            return DefMultiLang.FILE_NAME["Chinese"];

        return DefMultiLang.FILE_NAME["English"];
    }

    /// <summary>
    /// Formats num with at most point decimals by truncating, not rounding: the "0." mask keeps
    /// point+3 places, then the string is cut after point digits. Example: checkPoint(1.2399, 2)
    /// formats to "1.2399" and is cut to "1.23".
    /// </summary>
    public static string checkPoint(double num, int point)
    {
        string format = "0.";
        for (int i = 0; i < point; ++i)
        {
            format += "#";
        }
        format += "###";
        string result = num.ToString(format);
        // A whole number such as 12 formats as "12", with no dot, so it is returned without being
        // cut.
        int index = result.IndexOf(".");
        if (index > 0){
            int max = result.Length;
            // With point 0 the cut lands on the dot itself, so checkPoint(1.5, 0) gives "1".
            // Otherwise one more character is kept for the dot.
            int offset = point == 0 ? 0 : 1;
            int show_index = index + point + offset;
            // A string shorter than the cut is kept whole: checkPoint(1.2, 3) gives "1.2", with no
            // zero padding.
            if (show_index > max)
                show_index = max;
            result = result.Substring(0, show_index);
        }
        
        // Zero is formatted without a mask to give "0".
        if (num == 0.0d)
        {
            result = num.ToString();
        }
        return result;
    }

    //指定小數位數格式轉換
    public static string conversionCash(double num, int point = 0)
    {
        // The value is scaled by the largest unit it reaches and then truncated by checkPoint. For
        // example, conversionCash(1234567, 1) becomes 1.234567, formats as "1.2346", is cut to
        // "1.2" and returns "1.2M". Values below 1000 get no suffix.
        string result = string.Empty + num;

        if (num >= 1000000000)
        {
            num = num / 1000000000;
            result = checkPoint(num, point) + "B";
        }
        else if (num >= 1000000)
        {
            num = num / 1000000;
            result = checkPoint(num, point) + "M";
        }
        else if (num >= 1000)
        {
            num = num / 1000;
            result = checkPoint(num, point) + "K";
        }
        else
        {
            result = checkPoint(num, point);
        }
        return result;
    }

    //千分位分隔符
    //參數說明:1.num型輸入轉換 2.offset間隔位數 3.insert想插入的符號 
    public static string conversionCashPoint(double num, int offset = 3, string insert = ",")
    {
        // The double is turned into its default string form, so the grouping below is applied to
        // that text.
        string data = string.Empty + num;
        return conversionCashPoint(data, offset, insert);
    }
    //千分位分隔符
    //參數說明:1.string型輸入轉換 2.offset間隔位數 3.insert想插入的符號 
    public static string conversionCashPoint(string str, int offset = 3, string insert = ",")
    {
        // Groups are counted from the right across the whole string, and every character,
        // including a sign or a decimal point, counts toward them.
        int max = str.Length;
        // For "1234567", max is 7 and digitNum is (7-1)/3 = 2. The loop inserts at 4 to get
        // "1234,567", then at 1 to get "1,234,567". Each insert goes to the left of the earlier
        // ones, so the positions computed from the original max stay valid.
        int digitNum = (max - 1) / offset;
        for (int i = 1; i <= digitNum; ++i)
        {
            str = str.Insert(max - offset * i, insert);
        }
        return str;
    }

    /// <summary>
    /// 將時間顯示為字串
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static string getTimeFromSec(int sec)
    {
        // Hours are not wrapped at 24. For example, 3725 gives "01:02:05" and 90061 gives
        // "25:01:01". Each part is zero-padded to two digits only when it is below 10.
        int hour = (int)(sec / 3600);
        sec -= hour * 3600;
        int min = (int)sec / 60;
        sec -= min * 60;
        return string.Format("{0}:{1}:{2}", (hour >= 10) ? (hour.ToString()) : ("0" + hour.ToString()), (min >= 10) ? (min.ToString()) : ("0" + min.ToString()), (sec >= 10) ? (sec.ToString()) : ("0" + sec.ToString()));
    }

    /// <summary>
    /// 將時間顯示為字串 long
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static string getTimeFromSec(long sec)
    {
        // Same split as the int overload, but with long arithmetic so that large second counts do
        // not overflow.
        long hour = (long)(sec / 3600);
        sec -= hour * 3600;
        long min = (long)sec / 60;
        sec -= min * 60;
        return string.Format("{0}:{1}:{2}", (hour >= 10) ? (hour.ToString()) : ("0" + hour.ToString()), (min >= 10) ? (min.ToString()) : ("0" + min.ToString()), (sec >= 10) ? (sec.ToString()) : ("0" + sec.ToString()));
    }

    /// <summary>
    /// 將時間顯示為字串，樂透倒數計時使用，最多為 D HH:mm:ss 五碼
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static string getTimeFromSecForLottery(int sec)
    {
        // Lottery countdowns use four leading spaces in front of the day form.
        return getTimeFromSecWithDay(sec, 4);
    }

    /// <summary>
    /// 將時間顯示為字串，天數前面補prefixSpaceNum個空格，預設0個
    /// </summary>
    /// <param name="sec"></param>
    public static string getTimeFromSecWithDay(int sec, int prefixSpaceNum = 0)
    {
        // From one full day (86400 s) upward, only the day count is shown. For example, 90000
        // gives "1D" after the spaces, or the Chinese day suffix when the language is Chinese or
        // Simplified. Shorter spans fall through to HH:mm:ss.
        int day = sec / (3600 * 24);
        if (day >= 1)
        {
            string result = string.Empty;
            for (int i = 0; i < prefixSpaceNum; ++i)
            {
                result += " ";
            }
            string dayString = "D"; // 1天
            if(Localization.language == "Chinese" || Localization.language == "Simplified")
                dayString = "天";
            return result + day.ToString() + dayString;
        }
        return getTimeFromSec(sec);
    }

    /// <summary>
    /// 使用文字描述時間，依照 d:h:m:s 顯示，但只會顯示最高的幾個單位，
    /// length 代表最大要顯示的單位數量，只顯示小時，則 length 就是 1
    /// 若需要會其他單位，需要改程式
    /// </summary>
    /// <param name="sec"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string getWordTimeFromSec(int sec, int length = 4)
    {
        // Once a higher unit has been written, every lower unit is written too, even when it is
        // zero, until length units have been written. For example, 90061 with length 2 gives
        // "1D:1H", and 61 with length 4 skips the day and hour and gives "1M:1S".
        int day = (int)(sec / 86400);
        sec -= day * 86400;
        int hour = (int)sec / 3600;
        sec -= hour * 3600;
        int min = (int)sec / 60;
        sec -= min * 60;
        string result = string.Empty;
        int count = 0;

        if (day > 0)
        {
            result += day + "D";
            ++count;
        }

        if (count >= length)
            return result;
        else if (result != string.Empty)
        {
            result += ":";
        }

        if (hour > 0 || result != string.Empty)
        {
            result += hour + "H";
            ++count;
        }

        if (count >= length)
            return result;
        else if (result != string.Empty)
        {
            result += ":";
        }

        if (min > 0 || result != string.Empty)
        {
            result += min + "M";
            ++count;
        }

        if (count >= length)
            return result;
        else if (result != string.Empty)
        {
            result += ":";
        }

        // Seconds are reached only when fewer than length units were written, so they always end
        // the string, and 0 gives "0S".
        result += sec + "S";
        return result;
    }

    //svr回傳的utc轉換
    public static string svrUtcTimeToLocalTime(string svrUtcTime)
    {
        if (svrUtcTime.Equals(string.Empty))
            return string.Empty;

        // The server string is split on '/' into year, month, day and a fourth field in HHMM form.
        // For example, a last field of 1430 gives hour 14 and minute 30. Fewer than four parts or
        // non-numeric parts throw.
        string[] setHours = svrUtcTime.Split('/');
        int year = Convert.ToInt32(setHours[0]);
        int month = Convert.ToInt32(setHours[1]);
        int day = Convert.ToInt32(setHours[2]);
        int hour = Convert.ToInt32(setHours[3]) / 100;
        int minute = Convert.ToInt32(setHours[3]) % 100;
        if (year < 0 || month < 0 || day < 0)
        {
            return string.Empty;
        }
        DateTime utcTimeFromSvr = default(DateTime);
        // The time is built up from DateTime.MinValue marked as UTC by adding offsets, so
        // ToLocalTime below converts it into the device's time zone.
        utcTimeFromSvr = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
        utcTimeFromSvr = utcTimeFromSvr.AddYears(year - 1);
        utcTimeFromSvr = utcTimeFromSvr.AddMonths(month - 1);
        utcTimeFromSvr = utcTimeFromSvr.AddDays(day - 1);
        utcTimeFromSvr = utcTimeFromSvr.AddHours(hour);
        utcTimeFromSvr = utcTimeFromSvr.AddMinutes(minute);

        // The output is yyyy/MM/dd followed by the hour without padding and the minute.
        string showChinaTime = String.Format("{0:yyyy\\/MM\\/dd H:mm}", utcTimeFromSvr.ToLocalTime());
        return showChinaTime;
    }
    /// <summary>
    /// 取得現在的utc時間(秒)
    /// </summary>
    /// <returns></returns>
    public static double getNowUTCTime()
    {
        // Both values are whole seconds derived from ticks, so the result is the current Unix time
        // with the fraction dropped.
        long unixTime1 = DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond;
        long unixTime2 = new DateTime(1970, 1, 1).Ticks / TimeSpan.TicksPerSecond;
        return unixTime1 - unixTime2;
    }


    public static int getNowTimeStampForTW()
    {
        // The current UTC time is shifted forward by eight hours (28800 s) before the 1970 epoch
        // is subtracted. Convert.ToInt32 rounds the fractional seconds.
        int unixTimestamp = Convert.ToInt32(DateTime.UtcNow.AddHours(8).Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
        return unixTimestamp;
    }

    /// <summary>
    /// MD5編碼
    /// </summary>
    public static string MD5Encoding(string text)
    {
        // Hashes the UTF-8 bytes and writes each of the 16 hash bytes as two lowercase hex digits,
        // giving a 32-character string.
        StringBuilder formated = new StringBuilder();
        MD5 md5 = MD5.Create();
        byte[] bytes = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
        for (int i = 0; i < bytes.Length; ++i)
        {
            formated.Append(bytes[i].ToString("x2"));
        }
        string Formated = formated.ToString();
        return Formated;
    }

    // 簽名用hmac-sha256簽名演算法
    public static string makeSignedRequest(string _input, string _secret)
    {
        string rtnStr = string.Empty;
        string sig = string.Empty;
        // The payload is Base64 of the UTF-8 input with '+' changed to '-' and '/' changed to '_',
        // while '=' padding is kept. The HMAC is computed over this altered text, not over the raw
        // input.
        string encoded_payload = toBase64Encode(_input);
        encoded_payload = encoded_payload.Replace("+", "-");
        encoded_payload = encoded_payload.Replace("/", "_");
        // The signature is the Base64 of the HMAC-SHA256 bytes, with the same character swaps. The
        // result has the form "signature.payload", so a verifier must hash the payload part
        // exactly as sent.
        sig = System.Convert.ToBase64String(toHMACSHA256Bytes(_secret, encoded_payload));
        sig = sig.Replace("+", "-");
        sig = sig.Replace("/", "_");
        rtnStr = sig + "." + encoded_payload;
        return rtnStr;
    }

    /// <summary>
    /// Plain Base64 of the UTF-8 bytes. The URL-style swaps happen in the caller.
    /// </summary>
    private static string toBase64Encode(string _input)
    {
        string rtnStr = string.Empty;
        byte[] input_1 = System.Text.Encoding.UTF8.GetBytes(_input);
        rtnStr = System.Convert.ToBase64String(input_1);
        return rtnStr;
    }

    /// <summary>
    /// Both the key and the message are UTF-8 encoded before hashing.
    /// </summary>
    private static byte[] toHMACSHA256Bytes(string _key, string _input)
    {
        System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        HMACSHA256 hmac = new HMACSHA256(encoding.GetBytes(_key));
        byte[] rtnBytes = hmac.ComputeHash(encoding.GetBytes(_input));
        return rtnBytes;
    }

    // 跳轉Rate Us
    public static void askRateUs()
    {
        // The "RateUs" key defaults to -1 and is set to 0 here, so the prompt is queued only once
        // per install. The list's entries are read by addMessage with message type 0.
        if (PlayerPrefs.GetInt("RateUs", -1) != 0)
        {
            PlayerPrefs.SetInt("RateUs", 0);
            PlayerPrefs.Save();
            ArrayList list = new ArrayList();
            list.Add(0);
            list.Add(2023);
            list.Add(false);
            cs_main.getInstance.getCsMM.addMessage(0, list, MsgUniqueType.NORMAL);
        }
    }

    /// <summary>
    /// 導向評分
    /// </summary>
    public static void gotoRateUs()
    {
        // Opens the store page for Android or iPhone. Any other platform does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GameConfig.OPEN_TARGET == 0)
                OpenUrl("https://play.google.com/store/apps/details?id=com.example.slotgame");
            else
                OpenUrl("https://play.google.com/store/apps/details?id=com.example.slotgame");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            OpenUrl("https://itunes.apple.com/th/app/idYOUR_APP_STORE_ID?ls=1&mt=8");
        }
    }

    /// <summary>
    /// 導向官方粉絲專頁
    /// </summary>
    public static void gotoFanPage()
    {
        string link = "m";
        OpenUrl("https://" + link + ".facebook.com/examplefanpage");
    }

    /// <summary>
    /// 導向官方粉絲專頁 for app
    /// </summary>
    public static void gotoFanPageForApp()
    {
        string Url = "fb://{0}/{1}";
        string ID = "YOUR_FACEBOOK_PAGE_ID";
        string navType = "page";
        // The deep link uses "page" as its path segment, or "profile" on iPhone.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            navType = "profile";
        }
        Url = string.Format(Url, navType, ID);
        // The shared flag is cleared just before the app leaves for the external link.
        IsGamePasueCallback = false;
        OpenUrl(Url);
    }
    /// <summary>
    /// 回傳json格式指定屬性的字串。已target=property為標準檢查
    /// </summary>
    /// <param name="jsonString">json格式字串</param>
    /// <param name="property">指定屬性名稱</param>
    /// <returns></returns>
    public static string GetJsonVal(string jsonString, string property)
    {
        //搜尋Json字串，查找指定的屬性名稱
        JsonReader reader = new JsonReader(jsonString);
        // Scans the tokens in order, so the first property with this name at any nesting depth
        // wins.
        while (reader.Read())
        {
            if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == property)
            {
                // Advances to the property's value. Only Double, Int and String values are
                // returned, as text. For any other kind, such as a boolean, object or array, the
                // scan carries on to later properties.
                reader.Read();
                if (reader.Token.ToString() == "Double")
                {
                    return reader.Value.ToString();
                }
                else if (reader.Token.ToString() == "Int")
                {
                    return reader.Value.ToString();
                }
                else if (reader.Token.ToString() == "String")
                {
                    return reader.Value.ToString();
                }
            }
        }

        // "0" is returned when no matching property with a supported value type is found.
        return "0";
    }

    /// <summary>
    /// 驗證碼產生器
    /// </summary>
    /// <param name="projectID">程式代號</param>
    /// <param name="setID">區號碼</param>
    /// <param name="dbid">db id</param>
    /// <param name="magic">magic number</param>
    /// <returns></returns>
    public static string generateGID(int projectID, int setID, int dbid, int magic = 24942)
    {
        int m = magic;
        int setIDDigit = countDigit(setID);
        // The dbid part fills whatever is left of seven digits after setID. A setID of five or
        // more digits leaves fewer than three places and returns an empty string. For example,
        // setID 12 gives ignoreDigit 5.
        int ignoreDigit = 7 - setIDDigit;
        // 補足7碼
        if (ignoreDigit < 3)
        {
            return string.Empty;
        }

        if (ignoreDigit > 1)
        {
            m = m & (int)Math.Pow(10, ignoreDigit);
        }

        // The dbid is XORed with the masked magic value, and the result is left-padded with zeros
        // to ignoreDigit places.
        int dbidc = m ^ dbid;
        int ckCode = generateCkCode(dbidc, magic);
        // The parts are concatenated as projectID, setID, padded code and one check digit taken
        // from generateCkCode.
        return string.Format("{0}{1}{2}{3}", projectID, setID, dbidc.ToString().PadLeft(ignoreDigit, '0'), ckCode);
    }

    /// <summary>
    /// 透過序號和一個固定數字相乘得到驗證碼
    /// </summary>
    /// <param name="sn">序號</param>
    /// <param name="magic">固定數字</param>
    /// <returns></returns>
    public static int generateCkCode(int sn, int magic)
    {
        // The loop walks the decimal digits of sn and magic together from the units place. It adds
        // digit times digit times a weight starting at 2, plus 238 each step, and keeps the last
        // digit of the sum. For example, sn 12 and magic 34 give (2*2*4+238)+(1*3*3+238) = 501,
        // which returns 1.
        int ckCode = 0;
        int SN = sn;
        int MN = magic;
        int i = 1;
        do
        {
            i++;
            // 目前個位數
            int a = SN % 10;
            // 固定值個位數
            int b = MN % 10;
            // 目前數字往前一個值
            SN = SN / 10;
            // 固定值往前一個值
            MN = MN / 10;
            // 最終結果
            ckCode += a * i * b + 238;
        }
        while (SN != 0);
        // The do-while runs at least once, so sn 0 still adds 238 and returns 8.
        int result = ckCode % 10;
        return result;
    }

    public static int countDigit(int number)
    {
        // Counts the characters of the decimal text, so a minus sign counts as a digit.
        string cvt = string.Empty + number;
        return cvt.Length;
    }

    /// <summary>
    /// 讀取單一Prefab GameObject, 確認存在存在時 才讀取
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameObject loadPrefab(string path)
    {
        // A missing prefab is logged with its path, and null is still returned to the caller.
        GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

        if (prefab == null) Debug.LogError(string.Format("missing prefab: {0}", path));

        return prefab;
    }

    /// <summary>
    /// 取得動態語系文字字串
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string getLocalizeString(string key)
    {
        // A null or empty key returns an empty string without a lookup.
        string result = string.IsNullOrEmpty(key) ? string.Empty : Localization.Get(key, true);
        return result;
    }

    /// <summary>
    /// 複製Component
    /// </summary>
    /// <param name="original"></param>
    /// <param name="dest"></param>
    /// <returns></returns>
    public static Component CopyComponent(Component original, GameObject dest)
    {
        // Adds a new component of the same runtime type to dest, then copies field values across
        // by reflection.
        Type type = original.GetType();
        Component copy = dest.AddComponent(type);

        // GetFields() returns only public fields. Private fields and properties keep whatever
        // AddComponent gave them, and reference fields end up pointing at the same objects as the
        // original.
        System.Reflection.FieldInfo[] fieldInfos = type.GetFields();
        foreach (System.Reflection.FieldInfo fieldInfo in fieldInfos)
        {
            fieldInfo.SetValue(copy, fieldInfo.GetValue(original));
        }

        return copy;
    }

    /// <summary>
    /// 取得子物件
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameObject bindGameObject(GameObject parent, string path)
    {
        // The path is relative to parent and can name nested children with '/'. A missing child
        // returns null.
        if (parent.transform.Find(path) == null)
        {
            return null;
        }
        return parent.transform.Find(path).gameObject;
    }

    /// <summary>
    /// 取得子物件 Component
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T bindComponent<T>(GameObject parent, string path) where T : Component
    {
        // Unlike bindGameObject, there is no null check here, so a path that is not found makes
        // the GetComponent call throw.
        return parent.transform.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Static flag shared by the whole app. gotoFanPageForApp clears it before opening an external
    /// link.
    /// </summary>
    public static bool IsGamePasueCallback = false;

    //彈跳動畫
    //ex:GMethod.showMsg(panel_balance_not_enough); 
    //ex:GMethod.showMsg(msg, onCallback, new object[] { "animator", animators[(int)type-1] });
    public static void showMsg(GameObject panel, HOTweenCallbackFun onCallback = null, object[] args = null)
    {
        // The panel must carry a FenmeRel_HOTweenAnimation component. The callback and args are
        // passed straight through to showTween.
        FenmeRel_HOTweenAnimation anim = panel.GetComponent<FenmeRel_HOTweenAnimation>();
        anim.showTween(onCallback, args);
    }

    //隱藏彈跳時可call的動畫
    public static void hideMsg(GameObject panel, HOTweenCallbackFun onCallback = null, object[] args = null)
    {
        // The hide counterpart of showMsg, using the same component and passing the callback and
        // args through to hideTween.
        FenmeRel_HOTweenAnimation anim = panel.GetComponent<FenmeRel_HOTweenAnimation>();
        anim.hideTween(onCallback, args);
    }

    public static void EnvironmentHint()
    {
        // Each active config flag adds one line to the warning.
        string msg = string.Empty;
        if (GameConfig.DEBUG) msg += "Debug模式\n";
        if (GameConfig.VIRTUAL_IAP_LIST) msg += "虛擬儲值選單\n";
        if (!GameConfig.FACEBOOK_PUBLISH) msg += "沒有FB發布功能\n";
        if (GameConfig.ROLL_MODE) msg += "旋轉大廳模式\n";

        // The warning is queued, under a header line, only when at least one flag added text.
        if (!string.IsNullOrEmpty(msg))
        {
            msg = "<警告>\n" + msg;
            ArrayList list;
            list = new ArrayList();
            list.Add(2); // messageType
            list.Add(msg);    // sTitle
            cs_main.getInstance.getCsMM.addMessage(1, list, MsgUniqueType.NORMAL);
        }
    }

    //指定平台才顯示
    public static void DisplayedOnPlatform(GameObject GObject, RuntimePlatform platform, bool isShow)
    {
        // On any other platform the object's active state is left unchanged.
        if (Application.platform == platform) GObject.SetActive(isShow);
        else return;
    }

    //顯示讀取本機大頭圖片
    public static void showLocalProfileImage(GameObject obj, int profileImage, int faceStyle = 0)
    {
        if (obj == null)
        {
            Debug.LogWarning("showLocalProfileImage: obj is null.");
            return;
        }

        // Index 0 is accepted. Only negative indices are rejected.
        if (profileImage < 0)
        {
            Debug.LogWarning("showLocalProfileImage: non-positive profileImage.");
            return;
        }

        // The index is zero-padded to two digits, so 7 loads "a07".
        string imageFileName = string.Format("_icon/guestProfile/a{0:00}", profileImage);

        UITexture obj_uiTexture = obj.GetComponent<UITexture>();

        if (obj_uiTexture == null)
        {
            Debug.LogWarning("showLocalProfileImage: uiTexture is null.");
            return;
        }

        // Styles 1 and 2 load mask materials. Style 0 and any unknown style create a new material
        // from the premultiplied shader on each call.
        switch (faceStyle)
        {
            case 0:
                obj.GetComponent<UITexture>().material = new Material(ShaderFind("Unlit/Premultiplied Colored"));
                break;

            case 1:
                obj.GetComponent<UITexture>().material = ResourcesBundleLoader.Load("_materials/face/mask_face") as Material;
                break;

            case 2:
                obj.GetComponent<UITexture>().material = ResourcesBundleLoader.Load("_materials/face/mask_face_spheric") as Material;
                break;

            default:
                obj.GetComponent<UITexture>().material = new Material(ShaderFind("Unlit/Premultiplied Colored"));
                break;
        }

        // The texture is assigned after the material, and then the object is activated.
        obj_uiTexture.mainTexture = ResourcesBundleLoader.Load(imageFileName) as Texture;
        obj.SetActive(true);
    }

    // 顯示club假的旗幟
    private static void showClubFlag(GameObject obj_club_flag, int style, int pattern, Color color)
    {
        // style
        Transform tr_style = obj_club_flag.transform.Find("style");

        if (tr_style == null)
        {
            Debug.LogWarning("showClubFlag: can't find game object \"style\".");
            return;
        }

        UITexture uiTexture_style = tr_style.GetComponent<UITexture>();

        if (uiTexture_style == null)
        {
            Debug.LogWarning("showClubFlag: game object \"style\" does not have UITexture.");
            return;
        }

        // The color tints only the style layer, and the pattern layer keeps its own colors.
        // Numbers are zero-padded, so style 3 loads "clubflag03".
        uiTexture_style.mainTexture = ResourcesBundleLoader.Load("_icon/clubFlags/clubflag" + style.ToString("00")) as Texture;
        uiTexture_style.color = color;

        // pattern
        Transform tr_pattern = obj_club_flag.transform.Find("pattern");

        // Each missing child or texture stops the method, so the style layer may already be
        // updated when the pattern layer is missing.
        if (tr_pattern == null)
        {
            Debug.LogWarning("showClubFlag: can't find game object \"pattern\".");
            return;
        }

        UITexture uiTexture_pattern = tr_pattern.GetComponent<UITexture>();

        if (uiTexture_pattern == null)
        {
            Debug.LogWarning("showClubFlag: game object \"pattern\" does not have UITexture.");
            return;
        }

        uiTexture_pattern.mainTexture = ResourcesBundleLoader.Load("_icon/clubFlags/clubflag_icon_" + pattern.ToString("00")) as Texture;
    }

    /// <summary>
    /// 顯示club假的旗幟 (hex)
    /// </summary>
    /// <param name="obj_club_flag">Club旗幟 prefab</param>
    /// <param name="style">款式</param>
    /// <param name="pattern">圖案</param>
    /// <param name="color">顏色</param>
    public static void showClubFlag(GameObject obj_club_flag, int style, int pattern, uint color)
    {
        // Converts the packed color with hexToRGB and then calls the Color overload.
        showClubFlag(obj_club_flag, style, pattern, hexToRGB(color));
    }

    /// <summary>
    /// 顯示我的Club旗幟
    /// </summary>
    /// <param name="obj_club_flag">Club旗幟 prefab</param>
    public static void showMyClubFlag(GameObject obj_club_flag)
    {
        // Does nothing when the player has no club.
        SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
        if (myClub != null)
        {
            showClubFlag(obj_club_flag, myClub.flag_style, myClub.flag_pattern, hexToRGB(myClub.flag_color));
        }
    }

    // 將 FormatHEX(uint) 轉到 Color (0 ~ 1f)
    public static Color hexToRGB(uint hexRGB)
    {
        // Reads 0xRRGGBB, ignores the top byte and sets alpha to 1. For example, 0xFF8000 gives r
        // 1, g 128/255 ≈ 0.502, b 0.
        return new Color(){r = (float)((hexRGB & 0xFF0000) >> 16)/ 255f , g = (float)((hexRGB & 0xFF00) >> 8) / 255f, b = (float)((hexRGB & 0xFF) >> 0) / 255f, a = 1f};
    }

    /// <summary>
    /// 依據logOutTime 當前時間計算顯示字串
    /// </summary>
    /// <param name="logOutTime"></param>
    /// <returns></returns>
    public static string setLogOutInfo(double logOutTime)
    {
        string str = string.Empty;

        int minute = 60;
        int hour = 3600;
        int day = 86400;
        int twoday = 86400 * 2;

        // A negative logout time returns the fixed text with id 1801.
        if (logOutTime < 0)
            return str = cs_xml_data.getInstance.getStr(1801);

        double nowTime = GMethod.getNowUTCTime();

        // A logout time in the future is treated as one second ago.
        double sec = ((logOutTime > nowTime) ? 1 : (nowTime - logOutTime));

        double result = 0;

        // More than two days ago returns an empty string.
        if (sec > twoday)
        {
            // > 2天無顯示
            return str;
        }

        // The largest matching unit is chosen and the count is rounded with Math.Round, which
        // rounds halves to even. For example, 5400 s is 1.5 hours and shows 2, while 9000 s is 2.5
        // hours and also shows 2.
        if (sec >= day)
        {
            str = cs_xml_data.getInstance.getStr(1806);
            result = sec / day;
        }
        else if (sec > hour)
        {
            str = cs_xml_data.getInstance.getStr(1807);
            result = sec / hour;
        }
        else if (sec > minute)
        {
            str = cs_xml_data.getInstance.getStr(1808);
            result = sec / minute;
        }
        else
        {
            str = cs_xml_data.getInstance.getStr(1808);
            result = 1;
        }

        // Sixty seconds or less shows 1 with the minute text (the same id, 1808). Exactly 3600 s
        // goes to the minute branch and shows 60.
        return Math.Round(result) + str;
    }


    /// <summary>
    /// 清除所有bundle and PlayerPrefs
    /// </summary>
    /// <returns></returns>
    public static bool clearBundle()
    {
        // PlayerPrefs keys are removed only when Caching.CleanCache succeeds. Only the listed
        // plate keys are deleted, and all other PlayerPrefs stay.
        if (Caching.CleanCache())
        {
            // Clean Plate Resource
            for (int i = 0; i <= 99; i++)
            {
                PlayerPrefs.DeleteKey(string.Format("plate{0}.asset", i));

                // Besides plate0 to plate99, keys built from the name stored at
                // OTHER_GAME_NAME[70000] plus the index are removed.
                string editSlotName = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], i);
                string plateResourceVersionKey = string.Format("plate{0}.asset", editSlotName);

                PlayerPrefs.DeleteKey(plateResourceVersionKey);
            }

            // 棋盤遊戲
            foreach (KeyValuePair<int, string> otherGame in DefOtherGame.OTHER_GAME_NAME)
            {
                // Entries with keys above 100 each lose their plate key.
                if (otherGame.Key > 100)
                {
                    PlayerPrefs.DeleteKey(string.Format("plate{0}.asset", otherGame.Value));
                }
            }

            return true;
        }
        else
        {
            Debug.LogWarning("Caching.CleanCache() return false");
        }
        return false;
    }

    /// <summary>
    /// 把傳入Version Convert to Int
    /// </summary>
    /// <param name="ver"></param>
    /// <returns></returns>
    public static int VersionToInt(string ver)
    {
        // Anything other than three dot-separated parts returns 10000. Non-numeric parts make
        // Convert.ToInt32 throw.
        char[] spliter = { '.' };
        string[] result = ver.Split(spliter);
        if (result.Length != 3)
        {
            return 10000;
        }
        else
        {
            // Packs major, minor and patch as major*10000 + minor*100 + patch, so "1.2.3" becomes
            // 10203.
            return Convert.ToInt32(result[0]) * 10000 + Convert.ToInt32(result[1]) * 100 + Convert.ToInt32(result[2]);
        }
    }

    public static void SM2AdjustRenderQueue(GameObject obj, float DefOrder = 0, int queueOffset = 0)
    {
        if (obj == null)
        {
            return;
        }

        MeshRenderer mr = obj.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            // The queue is 3000 minus DefOrder plus queueOffset. The cast truncates toward zero,
            // so DefOrder 5.7 with offset 2 gives 2997. Reading renderer.material gives this
            // renderer its own material instance.
            mr.material.renderQueue = (int)(DefOrder * -1) + 3000 + queueOffset;
            if (GameConfig.DEBUG)
                Debug.LogWarning("SM2AdjustRenderQueue " + obj.name + " rq= " + mr.material.renderQueue);
        }
        else
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("SM2AdjustRenderQueue fail, renderer is null");
        }
    }

    /// <summary>
    /// 配合SMU2,固定特效顯示圖層
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="queueOffset"></param>
    public static void ParticleAdjustRenderQueue(GameObject obj, int queueOffset = 0)
    {
        if (obj == null)
        {
            return;
        }

        ParticleSystemRenderer ps = obj.GetComponent<ParticleSystemRenderer>();
        if (ps != null)
        {
            // Particles get 3000 plus the offset, with no order term.
            ps.material.renderQueue = 3000 + queueOffset;
            if (GameConfig.DEBUG)
                Debug.LogWarning("ParticleAdjustRenderQueue " + obj.name + " rq= " + ps.material.renderQueue);
        }
        else
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("ParticleAdjustRenderQueue fail, renderer is null");
        }

    }

    /// <summary>
    /// 過濾emoji 與表情貼圖
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string FilterEmoji(string str)
    {

        // The regex removes every surrogate pair, meaning any character outside the Basic
        // Multilingual Plane.
        str = Regex.Replace(str, @"[\ud800-\udbff][\udc00-\udfff]", "");//過濾長度為1的表情貼圖
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        List<int> emojiBytes = new List<int>();
        int itemCount = bytes.Length;
        int i;
        // Records the position of every UTF-8 byte whose top four bits are set, which marks the
        // start of a four-byte sequence.
        for (i = 0; i < itemCount; i++)
        {
            byte currentByte = bytes[i];

            // Mask for byte 0b11110000
            if ((currentByte & 240) == 240)
            {
                emojiBytes.Add(i);
            }
        }
        if (emojiBytes.Count > 0)
        {
            List<byte> buffer = new List<byte>();
            for (i = 0; i < itemCount; i++)
            {
                buffer.Add(bytes[i]);
            }

            itemCount = emojiBytes.Count;
            // Four bytes are removed per recorded start, from the last start to the first, so the
            // earlier indices are not shifted.
            for (i = itemCount - 1; i >= 0; i--)
            {
                int index = emojiBytes[i];
                buffer.RemoveRange(index, 4);
            }

            // If removal empties the buffer, str keeps the text it had after the regex step.
            if (buffer.Count > 0)
                str = Encoding.UTF8.GetString(buffer.ToArray());

            buffer = null;
            emojiBytes = null;
        }
        return str;
    }
    public static string ReplaceEx(string original, string pattern, string replacement)
    {
        // Matches case-insensitively by comparing upper-cased copies, but copies the characters
        // from the original text. For example, ReplaceEx("aXbx", "x", "yy") finds matches at 1 and
        // 3 and returns "ayybyy".
        int count = 0, position0 = 0, position1 = 0, position = 0;
        string upperString = original.ToUpper();
        string upperPattern = pattern.ToUpper();

        // Sizes the output for the largest possible growth: the most matches the text could hold,
        // times how much each replacement adds. It never sizes below the original length.
        int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
        char[] chars = new char[original.Length + Math.Max(0, inc)];

        // The search resumes after each match, so matches never overlap.
        while ((position1 = upperString.IndexOf(upperPattern, position0, upperString.Length - position0, System.StringComparison.Ordinal)) != -1)
        {
            for (int i = position0; i < position1; ++i)
            {
                chars[count++] = original[i];
            }
            for (int i = 0; i < replacement.Length; ++i)
            {
                chars[count++] = replacement[i];
            }
            position0 = position1 + pattern.Length;
        }

        // position0 stays 0 only when nothing matched, and in that case the original string is
        // returned as is.
        if (position0 == 0)
        {
            return original;
        }
        else
        {
            for (int i = position0; i < original.Length; ++i)
            {
                chars[count++] = original[i];
            }

            return new string(chars, 0, count);
        }
    }

    // 寫入圖檔 cs_gif_maker
    public static void writerBinaryToFile(string _fileName, string _dataName, byte[] _data)
    {
        Stream myStream;
        if (GameConfig.DEBUG) Debug.Log("Write FilePath: " + _dataName);
        // _fileName is the folder that is created when missing. The file itself is written at the
        // full path _dataName, and FileInfo.Create replaces any existing file.
        if (!Directory.Exists(_fileName))
            Directory.CreateDirectory(_fileName);
        FileInfo f1 = new FileInfo(_dataName);
        myStream = f1.Create();

        myStream.Write(_data, 0, _data.Length);
        myStream.Close();
        myStream.Dispose();
    }



    //寫檔處理
    public static void createFile(string path, string name, string info)
    {
        StreamWriter sw;
        // The path and name are joined with "//". In both branches CreateText starts the file
        // empty, so info replaces any earlier content.
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.CreateText();
        }
        sw.Write(info);
        sw.Close();
        sw.Dispose();
    }

    //讀檔處理
    public static ArrayList loadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            // Any failure to open returns null. Otherwise each line becomes one string in the
            // returned list.
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception)
        {
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            arrlist.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return arrlist;
    }

    //是否可寫檔案
    public static bool isWriteReady(string _dataName)
    {
        // Returns whether the path exists as a file.
        FileInfo f1 = new FileInfo(_dataName);
        if (!f1.Exists)
            return false;
        return true;
    }

    //刪除指定的檔案(路徑)
    public static void deleteFile(string _deleteName)
    {

        // Deletes a directory and everything under it. Only IOException is caught and logged, and
        // other exceptions propagate.
        if (Directory.Exists(_deleteName))
        {
            try
            {
                Directory.Delete(_deleteName, true);
            }
            catch (IOException e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    //刪除指定的txt文件(整個路徑)
    public static void deleteTxtFile(string _deleteName)
    {

        // Deletes any file at the given path. Only IOException is caught and logged.
        if (File.Exists(_deleteName))
        {
            try
            {
                File.Delete(_deleteName);
            }
            catch (IOException e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    //是否符合遊戲類別
    public static bool CanJoin(int GameID, int bet)
    {
        // For slot-based games the bet is mapped to a slot id and checked against the normal
        // and/or VIP open lists, depending on the game. Unlisted game ids return false.
        if (GameID == 3) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet)) || DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        // Game 7 looks up bet + 200. tryJoinGameAreaActivity subtracts the same 200 for this game.
        if (GameID == 7) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet + 200))) return true;
        if (GameID == 8) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        if (GameID == 19) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        if (GameID == 10) if (DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet)) || DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        // Games 4, 5 and 9 ignore the bet and check a fixed entry in the other-game open list.
        if (GameID == 4) if (DefOtherGame.OPEN_MACHINE.Contains(20000)) return true;
        if (GameID == 5) if (DefOtherGame.OPEN_MACHINE.Contains(10000)) return true;
        if (GameID == 9) if (DefOtherGame.OPEN_MACHINE.Contains(30000)) return true;
        if (GameID == 12) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet)) || DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        if (GameID == 14) if (DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;
        if (GameID == 17) if (DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet)) || DefSlotID.SERVER_OPEN_MACHINE.Contains(cs_xml_data.getInstance.getSlotID(bet))) return true;

        return false;
    }

    // 檢查玩家財產是否足夠加入某遊戲
    public static bool checkMoneyEnoughJoinGame()
    {
        // Zero or negative money queues message 2030 (type 0) and blocks the join.
        double money = cs_player_self_data.getInstance.full_show_info.money;
        if (money <= 0)
        {
            Debug.LogError("財產不足 = " + money);
            ArrayList list = new ArrayList();
            list.Add(0);
            list.Add(2030);
            list.Add(false);
            cs_main.getInstance.getCsMM.addMessage(0, list, MsgUniqueType.NORMAL);
            return false;
        }
        return true;
    }

    // 檢視FlagPlayerPrefs是否為0, 而決定是否要Set false
    public static bool CheckFlagPlayerPrefsJudgeSetActive(string defPlayerPrefsKey, GameObject gObj = null)
    {
        // Game 16 always hides the object and returns false.
        if (cs_player_self_data.getInstance.table_Info.game_id == 16)
        {
            if (gObj != null)
            {
                gObj.SetActive(false);
            }
            return false;
        }

        // A value of 0, as written by CompleteFirstUse, hides the object. A missing key (-1) or
        // any other value shows it.
        if (PlayerPrefs.GetInt(defPlayerPrefsKey, -1) == 0)
        {
            if (gObj != null)
            {
                gObj.SetActive(false);
            }
            return false;
        }
        if (gObj != null)
        {
            gObj.SetActive(true);
        }

        return true;
    }

    // 檢查是否完成第一次使用該功能, 是第一次使用則彈出新功能說明
    public static void CompleteFirstUse(string defPlayerPrefsKey, GameObject hintObj = null)
    {
        // An empty key is ignored. The key is set to 0 and saved only the first time, and the hint
        // is hidden on that call.
        if (defPlayerPrefsKey != string.Empty && PlayerPrefs.GetInt(defPlayerPrefsKey, -1) != 0)
        {
            PlayerPrefs.SetInt(defPlayerPrefsKey, 0);
            PlayerPrefs.Save();
            if (hintObj != null)
            {
                hintObj.SetActive(false);
            }
        }
    }

    public static void CheckAndSetIconAtlas(UISprite sprite, int slot_id)
    {
        String atlasPath = "_icon_2dui";

        // Slot ids above 64 use the second atlas. The atlas is loaded on every call.
        if (slot_id > 64)
            atlasPath = "_icon2_2dui";

        UIAtlas atlasa = ResourcesBundleLoader.Load("_atlas/" + atlasPath, typeof(UIAtlas)) as UIAtlas;
        sprite.atlas = atlasa;
    }

    /// <summary>
    /// 確認指定物件是否在指定父物件下
    /// 若不在則使用預設值
    /// 主因是因為製作特效物件生成時，可能會因為位置不同導致資訊錯誤
    /// </summary>
    public static bool CheckChildInParent(string sz_childName, Transform t_parent)
    {
        bool isLinked = false;

        // GetComponentsInChildren includes t_parent itself and searches all depths, but skips
        // inactive children. The first name match returns true.
        Transform[] _find = t_parent.GetComponentsInChildren<Transform>();
        foreach (Transform ele in _find)
        {
            if (ele.transform.name == sz_childName)
            {
                isLinked = true;
                break;
            }
        }

        return isLinked;
    }

    /// <summary>
    /// 進入遊戲區並加入指定捷徑
    /// </summary>
    /// <param name="bet_id"></param>
    public static void tryJoinGameArea(int bet_id)
    {
        // Passes -1 as the game id, and the bet id is passed through unchanged.
        int GameID = -1;
        cs_main.getInstance.tryJoinGameArea(GameID, bet_id, 0);
    }

    public static void tryJoinGameAreaActivity(int game_id, int slot_id)
    {
        int bet_id = cs_xml_data.getInstance.getBetID(slot_id);
        switch (game_id)
        {
            case 7:
                // Bet ids above 200 have 200 taken off, the reverse of the +200 in CanJoin.
                if (bet_id > 200)
                {
                    // 2000->1800 3000->2800 4000->3800 5000->4800 6000->5800 7000->6800 8000->7800 9000->8800 10000->9800
                    bet_id = bet_id - 200;
                }
                cs_ngui_top_bar.last_house = 2;
                break;
            case 4:
            case 5:
                // Games 4 and 5 ignore the slot lookup and use the table stored in the player
                // data.
                bet_id = cs_player_self_data.getInstance.full_show_info.openTableForRolBj;
                break;
            case 9:
                // Bet ids from 30000 have 29999 taken off, so 30000 becomes 1 and 30005 becomes 6.
                if (bet_id >= 30000)
                {
                    bet_id = bet_id - 29999;
                }
                break;
            // Games 63 and 11 leave last_house unchanged. Other branches set it to 2, 3 or 1
            // before the join.
            case 63:
            case 11:
                break;
            case 17:
            case 19:
                cs_ngui_top_bar.last_house = 3;
                break;
            default:
                cs_ngui_top_bar.last_house = 1;
                break;

        }
        cs_main.getInstance.tryJoinGameArea(game_id, bet_id, 0);
    }

    public static void CheckTournamentTutorial()
    {
        // Runs only while a tournament is open and the key has never been written. It marks the
        // key with no hint object.
        if (cs_xml_data.getInstance.isTournamentOpen() && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
        {
            GMethod.CompleteFirstUse("FirstTournamentSpin");
        }
    }

    /// <summary>
    /// 檢視當前所在機器是否為Tournament模式
    /// </summary>
    /// <returns></returns>
    public static bool CheckIsInTournamentMachine()
    {
        bool isTour = false;
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
            case 7:
            case 8:
            case 10:
            case 12:
            case 13:
            case 14:
            case 17:
            case 19:
            case 3:
                // Slot games read the tournament flag from the slot data of the current bet.
                int betid = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                int slotID = cs_xml_data.getInstance.getSlotID(betid);
                if (cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1)
                {
                    isTour = true;
                }
                break;

            case 11:
                // Games 11 and 16 use the game-level tournament flags 1 and 2.
                isTour = cs_xml_data.getInstance.getGameIsTournament(1);
                break;

            case 16:
                isTour = cs_xml_data.getInstance.getGameIsTournament(2);
                break;

            case 15:
                // 刮刮樂分多遊戲
                bool is23053Tour = cs_xml_data.getInstance.getGameIsTournament(3);
                // Game 15 needs game flag 3, loaded scratch game data and the scratch controller's
                // own tournament state all at once.
                if (is23053Tour && cs_scratch_main.getInstance.getCurInGameData != null && cs_scratch_main.getInstance.IsTournament)
                {
                    isTour = true;
                }
                break;

            default:
                break;
        }
        return isTour;
    }

    # region 刮刮樂
    /// <summary>
    /// 由 HandleID 取得 ScratchID
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int getScratchIDFromHandleID(int num)
    {
        // The handle packs the scratch id in bits 8 to 15 and the bet id in bits 0 to 7, and bits
        // above 15 are ignored. For example, 0x0305 gives scratch 3 and bet 5.
        return (num & 0xFF00) >> 8;
    }

    /// <summary>
    /// 由 HandleID 取得 ScratchBetID
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int getScratchBetIDFromHandleID(int num)
    {
        return num & 0xFF;
    }
    # endregion

    /// <summary>
    /// To fix platform shader problem(to find shader only for now, should be upgrade for switch shaders base on platform)
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Shader ShaderFind(string name)
    {
        Shader _shader = Shader.Find(name);
        // A missing shader is logged and null is returned to the caller.
        if (_shader == null)
        {
            Debug.LogWarning("*******shader not found*********:" + name);
        }
        return _shader;
    }

    //開啟網頁連結
    public static void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    public static UnityWebRequest LoadFromCacheOrDownload(string url, int version)
    {
        // Returns an unsent request, so the caller must send it. The version is used as the cache
        // version, and a CRC of 0 skips the CRC check.
        return UnityWebRequest.GetAssetBundle(url, (uint)version, 0u);
    }

    public static int[] getShowDataFromResult(long data, int frombase)
    {
        // Each digit of data written in the given base becomes one array entry.
        string strBase2 = Convert.ToString(data, frombase);

        char[] temp = strBase2.ToCharArray();

        int[] result = new int[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            result[i] = Int32.Parse(temp[i].ToString());

        }
        // Results shorter than 15 digits are right-aligned into a 15-entry array with leading
        // zeros, so 5 in base 2 ends with 1, 0, 1. Longer results are returned at their own
        // length.
        int[] rel = new int[15];
        if (result.Length < rel.Length)
        {
            int bit = rel.Length - result.Length;
            for (int j = 0; j < result.Length; ++j)
            {
                rel[j + bit] = result[j];
            }
            return rel;
        }
        else
        {
            return result;
        }
    }

    public static void UnlockFPS(bool isUnlock)
    {
        // Debug builds always run at the high frame-rate target.
        if (isUnlock || GameConfig.DEBUG)
            Application.targetFrameRate = 900;
        else
            Application.targetFrameRate = 30;
    }

    //取得子物件之第一組特定Component
    public static T bindChildComponent<T>(this GameObject go) where T : Component
    {
        Transform t = go.transform;
        // Checks only direct children, from the last to the first, and not go itself, so the last
        // child carrying T wins. Returns null if none has it.
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            T obj = t.GetChild(i).GetComponent<T>();
            if (obj != null)
                return obj;
        }
        return null;
    }
}
