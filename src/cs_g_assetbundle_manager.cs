/*
 * Downloads slot asset bundles into Unity's versioned bundle cache from two independent queues,
 * fed by addDownloadFromWeb and addDownloadFromCache, each drained one id at a time by its own run
 * of the download coroutine. A run turns the id into a bundle file name, takes its version from
 * cs_xml_data, builds the URL from the format set by setPatchUrl and tries up to four times. Ids
 * that cs_xml_data marks with isPSMachine also need movie files from downLoadMovie. Progress goes
 * to cs_main, failures go to its message manager and LobbyTableSubject, and each run then starts
 * the next queued id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Text.RegularExpressions;

/// <summary>
/// cs_g_assetbundle_manager
/// </summary>
public class cs_g_assetbundle_manager : MonoBehaviour {
    /// <summary>
    /// Coroutine type arguments that tell download which queue and busy flag to use.
    /// MAX_DOWNLOAD_AGAIN caps the attempts per bundle, the first one included.
    /// </summary>
    const int FROM_WEB = 0, FROM_CACHE = 1;
    const int MAX_DOWNLOAD_AGAIN = 4;

    /// <summary>
    /// Format string with slots for the platform folder, nation, file name and version, filled by
    /// getCommonPath, getCommonMoviePath and getLangPath. It stays empty until setPatchUrl gets a
    /// non-empty path.
    /// </summary>
    string _assetbundle_patch_url = string.Empty;
    /// <summary>
    /// Each busy flag is true while its queue's coroutine runs and keeps a second run from
    /// starting. isMovieReady is written by download and by downLoadMovie for whichever queue ran
    /// last.
    /// </summary>
    bool _isDownloadFromWeb, _isDownloadFromCache, isMovieReady;

    /// <summary>
    /// Ids waiting for a web run; the id being downloaded has already been dequeued.
    /// </summary>
    Queue<int> _download_buffer = new Queue<int>();
    Queue<int> _cache_buffer = new Queue<int>();
    /// <summary>
    /// Holds one AssetInfo at a time: each initDataBuffer call replaces it and clearBuffer drops
    /// it.
    /// </summary>
    AssetInfo _data_buffer;
    
    /// <summary>
    /// 儲存UI AsstBundle
    /// </summary>
    Dictionary<string, GameObject> _dic_UI_assetbundle = new Dictionary<string, GameObject>();
    /// <summary>
    /// Returns a copy of the waiting web ids, oldest first, without the one in progress or any
    /// cache ids.
    /// </summary>
    public int[] getDownloadSlotId() {
        return _download_buffer.ToArray();
    }

    public AssetInfo data_buffer {
        get{ return _data_buffer; }
    }

    /// <summary>
    /// 初始一個捆包
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void initDataBuffer(int id, GameObject marioSlot, GameObject ui, GameObject fever, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame,
                                GameObject music_patch, GameObject slotAnim, GameObject freeSpinGame, GameObject paytableAtlas = null, GameObject slotPanalSideBar = null,
                                GameObject particleCoin = null, GameObject particleOtherCoin = null, GameObject panelMessageBigWin = null,
                                GameObject panelMessageMegaWin = null, GameObject panelMessageJackPot = null, GameObject panelFreeSpinEnd = null) {
        
        // A new AssetInfo on each call, so objects from an earlier init are not carried over.
        _data_buffer = new AssetInfo();
        _data_buffer.init(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame,
                            music_patch, slotAnim, freeSpinGame, paytableAtlas, slotPanalSideBar, particleCoin,
                            particleOtherCoin, panelMessageBigWin, panelMessageMegaWin, panelMessageJackPot, panelFreeSpinEnd);
    }

    /// <summary>
    /// Overload for horse racing content, holding only the mod, style and music objects.
    /// </summary>
    public void initDataBuffer(int id, GameObject horseRacingMod, GameObject horseRacingStyle, GameObject music_patch) {
        _data_buffer = new AssetInfo();
        _data_buffer.init(id, horseRacingMod, horseRacingStyle, music_patch);
    }

    public void clearBuffer() {
        _data_buffer = null;
    }


    /// <summary>
    /// Clears both busy flags without stopping a running coroutine. downloadContinue then starts
    /// each non-empty queue, so a run still active at that point goes on alongside the new one.
    /// </summary>
    public void resetDownloadFlag() {
        if (GameConfig.DEBUG)Debug.LogError("resetDownloadFlag!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        _isDownloadFromWeb = false;
        _isDownloadFromCache = false;
    }

    /// <summary>
    /// Restarts processing after resetDownloadFlag: each queue that is neither busy nor empty gets
    /// a new run, the cache queue first.
    /// </summary>
    public void downloadContinue() {
        if (GameConfig.DEBUG)Debug.LogError("downloadContinue!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        checkLoadFromeCache();
        checkLoadFromeWeb();
    }

    public void clearUIAssetbundle() {
        if (_dic_UI_assetbundle == null) {
            Debug.LogError("_dic_UI_assetbundle is null");
            return;
        }

        _dic_UI_assetbundle.Clear();
    }

    /// <summary>
    /// Dictionary.Add throws on a key that is already present, so clearUIAssetbundle must run
    /// before the same keys are loaded again.
    /// </summary>
    public void addUIAssetbundle(string key, GameObject obj) {
        if (_dic_UI_assetbundle == null) {
            Debug.LogError("_dic_UI_assetbundle is null");
            return;
        }

        _dic_UI_assetbundle.Add(key, obj);
    }

    /// <summary>
    /// Lookups convert the key before searching, so stored keys must already be in the converted
    /// form. An unknown key returns null.
    /// </summary>
    public GameObject getUIAssetbundle(string key) {
        if (_dic_UI_assetbundle == null) {
            Debug.LogError("_dic_UI_assetbundle is null");
            return null;
        }

        //伺服器大小寫為全部小寫
        //背景動態圖+20181001NE 會導致出錯
        key = Regex.Replace(key, "[A-Z]", match => "_" + match.Value.ToLower() );

        if (_dic_UI_assetbundle.ContainsKey(key) == false) {
            
            return null;
        }

        GameObject obj = _dic_UI_assetbundle[key];
        return obj;
    }
    #region 生命週期

    /// <summary>
    /// Keeps this object, its queues and its running coroutines alive across scene loads.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void Start() {

    }

    void Update() {

    }
    #endregion

    #region 設定Patch網域
    /// <summary>
    /// With path P the format becomes P + GameConfig.SUB_PATH + "/{0}/{1}/{2}?v={3}". A null or
    /// empty path leaves the previous format in place.
    /// </summary>
    public void setPatchUrl(string path) {
        if (!string.IsNullOrEmpty(path))
        {
            _assetbundle_patch_url = path + GameConfig.SUB_PATH +"/{0}/{1}/{2}?v={3}";
        }

        if (GameConfig.DEBUG)Debug.LogWarning("PatchUrl : " + _assetbundle_patch_url);
    }
    #endregion

    #region 加入Web載入佇列
    /// <summary>
    /// Queues the id and starts a web run only if none is busy. Otherwise the running coroutine
    /// picks the id up once it finishes its current one.
    /// </summary>
    public void addDownloadFromWeb(int slot_id) {
        if (GameConfig.DEBUG)Debug.LogWarning("_cache_buffer.Enqueue(slot_id) : " + slot_id);
        _download_buffer.Enqueue(slot_id);      //遊戲下載
        checkLoadFromeWeb();
    }

    /// <summary>
    /// StartCoroutine runs download up to its first yield before returning, so the busy flag is
    /// already set when this returns and back-to-back adds start only one run.
    /// </summary>
    private void checkLoadFromeWeb() {
        if (GameConfig.DEBUG)Debug.Log("_isDownloadFromWeb = " + _isDownloadFromWeb + ",  _download_buffer.Count = " + _download_buffer.Count);
        if (!_isDownloadFromWeb && (_download_buffer.Count != 0)) {
            loadFromeWeb();
        }
    }

    void loadFromeWeb() {
        StartCoroutine("download", FROM_WEB);
    }
    #endregion

    #region 加入本地佇列
    /// <summary>
    /// Follows the same queuing rule as addDownloadFromWeb, on the cache queue and its own flag, so
    /// a cache run and a web run can be active at the same time.
    /// </summary>
    public void addDownloadFromCache(int slot_id) {
        _cache_buffer.Enqueue(slot_id);      //快取
        checkLoadFromeCache();
    }

    private void checkLoadFromeCache() {
        if (!_isDownloadFromCache && (_cache_buffer.Count != 0)) {
            loadFromeCache();
        }
    }

    void loadFromeCache() {
        StartCoroutine("download", FROM_CACHE);
    }
    #endregion


    #region 載入佇列
    /// <summary>
    /// Handles one dequeued id per run: it builds the file name, fetches the bundle and the movies
    /// if needed, reports the result, then clears the busy flag and starts the next queued id. A
    /// run that fails before its first yield ends inside the caller's StartCoroutine call, so the
    /// next id starts recursively from there.
    /// </summary>
    IEnumerator download(int type) {
        
        int id = -1;
        // The check methods start a run only for a non-empty queue, so this Dequeue always has an
        // item to take.
        switch (type) {
            case FROM_WEB:
                id = _download_buffer.Dequeue();
                _isDownloadFromWeb = true;
                break;
            case FROM_CACHE:
                id = _cache_buffer.Dequeue();
                _isDownloadFromCache = true;
                break;
        }

        string download_name ;

        // Fixed ids take names from DefOtherGame.OTHER_GAME_NAME, so 20000 gives "plate" +
        // OTHER_GAME_NAME[20000] + ".asset". Any other id gives plate{id}.asset, such as
        // plate12.asset for 12.
        if (id == 10000) {//布蘭歐
            download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[10000]);
        }
        else if (id == 20000) {//嗶嗶猴
            download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[20000]);
        }
        else if (id == 40000)
        {//Cherry bonus
            download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[40000]);
        }
        else if (id == 60000)
        {//麻吉象
            // This case adds the language file name, giving plate{name}_{language}.asset.
            string s= string.Format("{0}_{1}", DefOtherGame.OTHER_GAME_NAME[60000], GMethod.getLanguageFileNameWithSpecialCase());
            download_name = string.Format("plate{0}.asset", s);
        }
        else if (id == 30000)
        {
            download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[30000]);
        }
        else if (id > 70000 && id < 80000) {//特殊黑白號碼牌
            string tempNum = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], id - 70000);
            download_name = string.Format("plate{0}.asset", tempNum);
        }
        else if (id == 80000)
        {//Super Firecracker
            download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[80000]);
        }
        else {
            download_name = string.Format("plate{0}.asset", id);
        }

        // Machines for which this is true also need movie files, which moves bundle progress into
        // a 0 to 80 range.
        bool isNeedDownLoadMovie = cs_xml_data.getInstance.isPSMachine(id);

        // A movie version file with at least one line counts as the movies already being present.
        ArrayList infoall = GMethod.loadFile(Application.persistentDataPath, id + "MovieFileVersion.txt");//讀txt
        if (infoall == null || infoall.Count == 0) {
            isMovieReady = false;
        }
        else {
            isMovieReady = true;
        }
        // Kept per run, because the other queue's run may overwrite the shared field while this one waits.
        bool movieReady = isMovieReady;

        if (!string.IsNullOrEmpty(download_name)) {

            

            #region 實作
            // count tracks failed attempts. With MAX_DOWNLOAD_AGAIN at 4 the fourth failure ends
            // the loop, so a bundle is tried at most four times.
            int count = 0;
            UnityWebRequest www = null;
            string error_msg = string.Empty;
            while (true) {

                // The version is read again on each attempt and also serves as the cache version
                // for GetAssetBundle.
                int ver = cs_xml_data.getInstance.getVer(download_name);
                if (ver == -1) {
                    Debug.LogError("版本號讀取錯誤 : " + download_name + " " + id);
                    error_msg = "Download version error";
                    break;
                }

                string path = getCommonPath(download_name, ver);
                if (string.IsNullOrEmpty(path)) {
                    Debug.LogError("下載路徑錯誤");
                    error_msg = "Download path invalid";
                    break;
                }

                // GetAssetBundle with a version stores the bundle in Unity's cache under that
                // version, and a crc of 0 skips the CRC check. The using block disposes the
                // request at continue and at break too, so each retry builds a new request.
                using (www = UnityWebRequest.GetAssetBundle(path ,(uint)ver, 0)) {
                    www.Send();
                    while (!www.isDone)
                    {
                        if (isNeedDownLoadMovie)
                        {
                            // A progress of 0.5 reports 40 here and 50 in the branch below.
                            cs_main.getInstance.downloadWebResult(id, (int)(www.downloadProgress * 80));//實際下載動畫最高80%
                        }
                        else
                        {
                            cs_main.getInstance.downloadWebResult(id, (int)(www.downloadProgress * 100));//實際下載動畫最高100%
                        }
                        yield return null;
                    }

                    // Both network errors and HTTP status 400 or higher count as a failed attempt.
                    if (www.isError || www.responseCode >= 400) {
                        count++;
                        if (count >= MAX_DOWNLOAD_AGAIN) {
                            Debug.LogError(string.Format("load asset bundle failed, error: {0}, response code: {1}, path: {2}",
                                                        www.error, www.responseCode, GameConfig.DEBUG ? path : "please open GC.debug"));
                            error_msg = "Download fail";
                            break;
                        }
                        else {
                            // Leaves the using block, which disposes this request, and loops to a
                            // fresh attempt.
                            continue;
                        }
                    }
                    else {
                        if (isNeedDownLoadMovie && !movieReady)//影片資料沒有下完
                        {
                            // Waits for every movie of this id, then checks the version file
                            // again, which downLoadMovie writes only after the last movie is
                            // saved.
                            yield return StartCoroutine("downLoadMovie", id);
                            ArrayList movieInfo = GMethod.loadFile(Application.persistentDataPath, id + "MovieFileVersion.txt");
                            movieReady = movieInfo != null && movieInfo.Count > 0;
                            if (!movieReady)
                            {
                                // Frees the loaded bundle, keeping any objects already loaded from
                                // it, before reporting the failure.
                                DownloadHandlerAssetBundle.GetContent(www).Unload(false);
                                error_msg = "Download fail";
                                break;
                            }
                        }
                        //兩者都要存在
                        while (!movieReady && isNeedDownLoadMovie)//水果都只有下載assetbundle
                        {
                            yield return null;
                        }

                        cs_main.getInstance.downloadWebResult(id, 100, true);//下載資源100%，進入判斷確認歷程是否結束
                        // Records the installed version in PlayerPrefs under the bundle file name,
                        // such as plate12.asset, and Save writes it out at once.
                        PlayerPrefs.SetInt(download_name, ver);
                        PlayerPrefs.Save();

                        // The bundle stays in Unity's cache, and unloading only frees the loaded
                        // copy in memory.
                        var bundle = DownloadHandlerAssetBundle.GetContent(www);
                        bundle.Unload(false);

                        break;
                    }
                }
            }

            // A failure posts a message with fixed codes and the text "{id}\n{error}" to cs_main's
            // message manager, then notifies LobbyTableSubject with event 1001 and the id.
            if (!string.IsNullOrEmpty(error_msg)) { //代表下載失敗有事
                
                string errer_str = id + "\n" + error_msg;
                ArrayList tempInfo = new ArrayList();
                tempInfo.Add(0);
                tempInfo.Add(4002);
                tempInfo.Add(true);
                tempInfo.Add(new object[] { errer_str });
                cs_main.getInstance.getCsMM.addMessage(1, tempInfo, MsgUniqueType.NORMAL);


                ArrayList infoAll = new ArrayList();
                infoAll.Add(id);
                LobbyTableSubject.Instance.SubjectNotify(1001, infoAll);
                
                
            }


            #endregion
        }
        else {
            Debug.LogError(string.Format("Patch: 佇列資料錯誤[{0}]", download_name));
        }
        // Clearing the flag before the check lets the next queued id start a new run right away.
        switch (type) {
            case FROM_WEB:
                _isDownloadFromWeb = false;
                checkLoadFromeWeb();
                break;
            case FROM_CACHE:
                _isDownloadFromCache = false;
                checkLoadFromeCache();
                break;
        }
    }

    /// <summary>
    /// Fetches each movie that cs_pachislot_moviename lists for the id into
    /// persistentDataPath/{id}/, and writes {id}MovieFileVersion.txt holding version_{server
    /// version} only after the last one is saved. Any error stops the loop and is only logged, so
    /// download learns of it only from the missing version file.
    /// </summary>
    IEnumerator downLoadMovie(int _id)
    {//下載影片
        int id = _id;
        bool isWrite = true;
        string error_msg = string.Empty;
        cs_pachislot_moviename movieTmp = new cs_pachislot_moviename(id);
        List<string> movieList = movieTmp.MOVIENAME;
        string movie_download_name = id + "pachiSlotVideoVer";
        int movie_download_ver = -1;

        // The server movie version comes from cs_xml_data under the key {id}pachiSlotVideoVer, and
        // -1 means it was not found.
        movie_download_ver = cs_xml_data.getInstance.getVer(movie_download_name);
        if (movie_download_ver == -1)
        {
            error_msg = string.Format("影片版號錯誤[{0}]/[{1}]\n", id, movie_download_ver);
        }

        int ver = -1;
        GMethod.deleteTxtFile(Application.persistentDataPath + "/" + id + "MoiveFileVersion.txt");
        // The version file holds a line such as version_N, and the part after the underscore is
        // parsed as the local version. With no file, the local version is 0.
        ArrayList infoall = GMethod.loadFile(Application.persistentDataPath, id + "MovieFileVersion.txt");//讀txt
        if (infoall == null || infoall.Count == 0)
        {
            ver = 0;
        }
        else
        {
            for (int i = 0; i < infoall.Count; i++)
            {
                string str = string.Empty + infoall[0];
                string[] splitStrArr = str.Split('_');
                ver = int.Parse(splitStrArr[1]);
            }
        }

        // Movies are fetched when none are present or the local version is behind, such as local 2
        // against server 3.
        if (ver == 0 || ver < movie_download_ver)
        {
            Debug.Log("movieList.Count = " + movieList.Count);
            for (int i = 0; i < movieList.Count; i++)
            {
                string path_movie = id + "/" + movieList[i];
                string download_movie = "pachislotMovieData/" + path_movie + ".ogv";

                using (UnityWebRequest www = UnityWebRequest.Get(cs_main.getInstance.getCsAM.getCommonMoviePath(download_movie, ver)))
                {
                    yield return www.Send();

                    int count = 0;
                    while (!www.isDone)
                    {
                        // Gives up after more than 10000 frames spent waiting for the request.
                        if (count > 10000)
                        {
                            error_msg = string.Format("下載失敗-Time Out[{0}]/[{1}]\n", download_movie, www.error);
                            break;
                        }
                        count++;
                        yield return count;
                    }

                    // An empty body counts as a failure and stops the remaining movies.
                    byte[] movieByte = www.downloadHandler.data;
                    if (movieByte.Length > 0)
                    {
                        GMethod.writerBinaryToFile(Application.persistentDataPath + "/" + id, Application.persistentDataPath + "/" + path_movie, movieByte);
                        // Adds 0.12 per movie index on top of 80, truncated: index 10 gives 1.2,
                        // which is reported as 81.
                        int progress= (int)(20 * i * 0.006f);
                        cs_main.getInstance.downloadWebResult(id, 80 + progress);//下載影片 80%起
                        if (i == movieList.Count - 1)
                        {
                            GMethod.createFile(Application.persistentDataPath, id + "MovieFileVersion.txt", "version_" + movie_download_ver);
                            isMovieReady = true;
                        }
                    }
                    else
                    {
                        error_msg = string.Format("下載失敗-Data Fail[{0}]/[{1}]\n", download_movie, www.error);
                        break;
                    }

                    // When the written file is not ready yet, waits half a second before the next
                    // movie.
                    isWrite = GMethod.isWriteReady(Application.persistentDataPath + "/" + path_movie);
                    if (!isWrite)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(error_msg))
        {
            Debug.LogError(error_msg);
        }
    }
    #endregion
    #region public Method

    /// <summary>
    /// Fills in the platform folder from GameConfig, an empty nation segment, the file name and the
    /// version, so plate12.asset at version 3 gives .../{platform}//plate12.asset?v=3.
    /// </summary>
    public string getCommonPath(string download_name, int ver) {//bundle
        string tempNation = string.Empty;
		return string.Format(_assetbundle_patch_url,
                             GameConfig.BUNDLE_PLATFOR
                             + GameConfig.BUNDLE_PLATFOR_POSTFIX,
                             tempNation,  download_name,  ver);
    }

    /// <summary>
    /// Both folder segments are empty, so the path is SUB_PATH followed by
    /// ///pachislotMovieData/{id}/{name}.ogv?v={ver}.
    /// </summary>
    public string getCommonMoviePath(string download_name, int ver) {//影片
        return string.Format(_assetbundle_patch_url,
                             string.Empty,
                             string.Empty,  download_name,  ver);
    }

    /// <summary>
    /// Picks the platform folder by runtime platform and falls back to GameConfig.BUNDLE_PLATFOR on
    /// other platforms, such as the editor. Unlike getCommonPath, it fills in the nation segment.
    /// </summary>
    public string getLangPath(string download_name, string nation, int ver) {//語言
        if (Application.platform == RuntimePlatform.Android) {
            return string.Format(_assetbundle_patch_url,
                "android" + GameConfig.BUNDLE_PLATFOR_POSTFIX,nation,  download_name,  ver);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return string.Format(_assetbundle_patch_url,
               "iphone" + GameConfig.BUNDLE_PLATFOR_POSTFIX, nation, download_name, ver);
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)

        {
            return string.Format(_assetbundle_patch_url,
               "webgl" + GameConfig.BUNDLE_PLATFOR_POSTFIX, nation, download_name, ver);
        }
        
        return string.Format(_assetbundle_patch_url,
            GameConfig.BUNDLE_PLATFOR+ GameConfig.BUNDLE_PLATFOR_POSTFIX,
            nation,  download_name, ver);
    }
    #endregion
}
