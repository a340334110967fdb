/*
 * Lobby tile for one game. It holds the tile's GameObjects (button, download button, progress
 * label and fill, lock icon, unlock info, top badges) and the lock, downloaded, can-download and
 * coming-soon flags that decide what is shown and clickable. init resolves the game's name, level
 * requirements and state from the XML tables by bet id, sets the icon, and puts the tile into a
 * hidden, locked, disabled start state. The check methods then compare the player's level with the
 * tile's requirement and look up an asset version to set lock and downloadability. setBtnFront,
 * setDownloadState and setProgress then drive visibility, collider sizes and the enabled state as
 * the tile moves to the front and downloads.
 */
using System;
using UnityEngine;

/// <summary>
/// 遊戲主題
/// </summary>
public class cs_table_info
{
	#region Member Variable

    /// <summary>
    /// 解鎖等級資訊
    /// </summary>
    public delegate void DelegateUnlockLv(string num_name, int num, float offset_x, UnityEngine.GameObject parent, int depth = 0);
    /// <summary>
    /// createUnLockLv invokes this delegate directly, so it must be assigned before that method is
    /// called.
    /// </summary>
    public DelegateUnlockLv delegateUnlockLv;

    /// <summary>
    /// 週/月圖示
    /// </summary>
    protected UnityEngine.GameObject _top_label;
    /// <summary>
    /// VIP-level badge; setTopVipLabel destroys and rebuilds it on every call.
    /// </summary>
    protected UnityEngine.GameObject _top_vipLv;

    /// <summary>
	/// 遊戲名稱
	/// </summary>
	protected string _game_name;

    /// <summary>
    /// 機台編號
    /// </summary>
    protected int _bet_id;

    /// <summary>
    /// 機台Group ID
    /// </summary>
    protected int _slot_id;

    /// <summary>
    /// 機台狀態 
    /// </summary>
    protected int _sp_state = -1;

	/// <summary>
	/// 遊戲的物件
	/// </summary>
	protected UnityEngine.GameObject _root;

	/// <summary>
	/// 按鍵
	/// </summary>
	protected UnityEngine.GameObject _button;

	/// <summary>
	/// 下載圖示
	/// </summary>
	protected UnityEngine.GameObject _button_download;

	/// <summary>
	/// 下載進度
	/// </summary>
	protected UILabel _progress;

	/// <summary>
	/// 下載填滿
	/// </summary>
	protected UISprite _fill;

	/// <summary>
	/// 上鎖圖示
	/// </summary>
	protected UnityEngine.GameObject _obj_lock;

    /// <summary>
    /// 解鎖資訊
    /// </summary>
    protected UnityEngine.GameObject _unlock_info;

	/// <summary>
	/// 是否上鎖
	/// </summary>
	protected bool _is_lock;

	/// <summary>
	/// 是否已下載
	/// </summary>
	protected bool _is_download;

	/// <summary>
	/// 是否可以下載
	/// </summary>
	protected bool _can_download;

    /// <summary>
    /// 是否是 "Coming soon" 遊戲
    /// </summary>
    protected bool _is_comingsoon;

	/// <summary>
	/// 大廳顯示週月圖示
	/// </summary>
    private int _lobby_top_label;

    /// <summary>
    /// 機台等級，預設很高
    /// </summary>
    protected int _slot_level = 9999;

    /// <summary>
    /// 機台VIP等級，預設很高
    /// </summary>
    protected int _slot_vipLevel = 9999;

    /// <summary>
    /// 記錄按鈕是否是在最上層
    /// </summary>
    protected bool _is_front = true;


    //刮刮樂標記
    protected bool _is_scratch = false;

    //遊戲所依靠的多解析度picAtlas
    protected string _atlasName = "_icon_2dui";

	#endregion

	#region Property

    /// <summary>
    /// 機台狀態
    /// </summary>
    public int sp_state 
    {
        // Stays -1 until init finds the game in the slot or scratch data.
        get { return _sp_state; }
    }

	/// <summary>
	/// 遊戲名稱
	/// </summary>
	public string game_name
	{
		// Set by init. It stays the placeholder XXXX when the bet id is not found in the tables.
		get { return _game_name; }
	}

    /// <summary>
    /// 機台編號
    /// </summary>
    public int bet_id
    {
        get { return _bet_id; }
    }

    /// <summary>
    /// 機台Slot ID
    /// </summary>
    public int slot_id{
        // Resolved from the bet id in init. checkDownloadAndUnlocked(int, bool) builds the asset
        // name plate{slot_id}.asset from it.
        get { return _slot_id; }
        set { _slot_id = value; }
    }

    /// <summary>
    /// 機台等級
    /// </summary>
    public int slot_level
    {
        // Defaults to 9999, so an unknown game stays locked for ordinary levels: a player at level
        // 50 fails the 50 >= 9999 test.
        get { return _slot_level; }
        set { _slot_level = value; }
    }

    /// <summary>
    /// 機台VIP等級
    /// </summary>
    public int slot_vipLevel
    {
        get { return _slot_vipLevel; }
        set { _slot_vipLevel = value; }
    }

    /// <summary>
    /// 遊戲的物件
    /// </summary>
    public UnityEngine.GameObject root
    {
        get { return _root; }
        set { _root = value; }
    }

    /// <summary>
    /// get背景按鈕
    /// </summary>
    public UnityEngine.GameObject getBtn
    {
        get { return _button; }
    }

    /// <summary>
    /// get下載按鈕
    /// </summary>
    public UnityEngine.GameObject getBtnDownload
    {
        get { return _button_download; }
    }

    /// <summary>
    /// get播放遊戲失敗鎖定等級文字
    /// </summary>
    public UnityEngine.GameObject sprite_unlock_info
    {
        // Looks up the child Sprite_unlock_info on every call. If that child is missing, Find
        // returns null and reading .gameObject throws.
        get { return _unlock_info.transform.Find("Sprite_unlock_info").gameObject; }
    }

    /// <summary>
    /// 是否上鎖
    /// </summary>
    public bool isLock
    {
        // The setter changes only the flag. setUnlockLevel also updates the lock icon, download
        // button, unlock info and button state.
        get { return _is_lock; }
        set { _is_lock = value; }
    }

    /// <summary>
    /// 是否已下載
    /// </summary>
    public bool isDownload
    {
        get { return _is_download; }
        set { _is_download = value; }
    }

    /// <summary>
    /// 是否可以下載
    /// </summary>
    public bool canDownload
    {
        get { return _can_download; }
        set { _can_download = value; }
    }

    /// <summary>
    /// 是否為 "Coming soon" 遊戲
    /// </summary>
    public bool isComingsoon
    {
        get { return _is_comingsoon; }
        set { _is_comingsoon = value; }
    }

	/// <summary>
	/// 大廳顯示週月圖示
	/// </summary>
    public int lobby_top_label
	{
		get { return _lobby_top_label; }
		set { _lobby_top_label = value; }
	}

	/// <summary>
	/// 背景Atlas名稱
	/// </summary>
    public string AtlasName
    {
        // setBackgroundSprite may switch this between _icon_2dui and _icon2_2dui while it searches
        // for a sprite, and the choice persists.
        get { return _atlasName; }
        set { _atlasName = value; }
    }

	#endregion

	#region Member Method
    /// <summary>
    /// 初始化
    /// </summary>
    public void init(int bet_id, UnityEngine.GameObject game, UnityEngine.GameObject btn, UnityEngine.GameObject btn_download, UILabel progress, UnityEngine.GameObject obj_lock, UnityEngine.GameObject unlock_info)
    {
        // Bet ids strictly between 70000 and 80000 are scratch games; for example, 70003 becomes
        // scratch serial 3 below.
        _bet_id = bet_id;
        if (bet_id>70000 && bet_id<80000)
            _is_scratch = true;

        cs_slots_data_xml tmp = null;
        string name = "XXXX";

        // Regular games are looked up only for a real bet id. A bet id of -1, or one at or above
        // DefSlotID.UNKNOWN_NUMBER_PREFIX, skips the tables and keeps the defaults.
        if (_is_scratch == false)
        {
            if (_bet_id != -1 && _bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
            {
                // Two-step lookup: the bet id maps to a slot id, and the slot id maps to its XML
                // row.
                _slot_id = cs_xml_data.getInstance.getSlotID(_bet_id);

                tmp = cs_xml_data.getInstance.getSlotData(_slot_id);
                // When no row is found, level and VIP level stay 9999 and the name stays XXXX.
                // setBackgroundSprite then falls back to icon_unknow if no sprite named icon_XXXX
                // exists.
                if (tmp != null)
                {
                    _slot_level = tmp.getLevel;
                    _slot_vipLevel = tmp.getVipLevel;
                    _sp_state = tmp.getSpState;
                    name = tmp.getThemeName;
                }
            }
        }
        else
        {   //刮刮樂
            // The scratch serial is the offset from 70000; for example, 70012 gives 12.
            int sn = bet_id - 70000;
            cs_scratch_data_xml storeData = cs_xml_data.getInstance.getScratchData(sn);

            if (storeData != null)
            {
                _slot_level = storeData.getLevel;
                _slot_vipLevel = storeData.getVipLevel;
                _sp_state = storeData.getSpState;
                name = storeData.getThemeName;
            }
        }

        // Hands off to the name-based overload, which builds the tile's UI state.
        init(name, game, btn, btn_download, progress, obj_lock, unlock_info);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init(string name, UnityEngine.GameObject game, UnityEngine.GameObject btn, UnityEngine.GameObject btn_download, UILabel progress, UnityEngine.GameObject obj_lock, UnityEngine.GameObject unlock_info)
	{
		_game_name = name;
		_root = game;
		_button = btn;
		_button_download = btn_download;
        _progress = progress;
        // A single space blanks the label until a download starts.
        _progress.text = " ";
		// The fill is the Background child of the download button; setDownloadState and
		// setProgress drive its fillAmount.
		_fill = btn_download.transform.Find("Background").GetComponent<UISprite>();
		_obj_lock = obj_lock;
        _unlock_info = unlock_info;
		// Start state is locked, not downloaded, not coming soon, and not downloadable. The check
		// methods open it up later.
		_is_lock = true;
		_is_download = false;
        _is_comingsoon = false;

	    string icon_name = "icon_" + name;
        // For the game named by entry 80000 of OTHER_GAME_NAME, a running horse-racing tournament
        // selects the icon variant ending in _tournament.
        if (name.Equals(DefOtherGame.OTHER_GAME_NAME[80000]) && cs_main.getInstance.getCsHorseRacing.IsTournament)
            icon_name += "_tournament";
        setBackgroundSprite(icon_name);
		// Lock, download button, unlock info and the main button all start hidden or disabled, so
		// nothing is clickable before a check method runs.
		_obj_lock.SetActive(false);
		_button_download.SetActive(false);
        _unlock_info.SetActive(false);
		_button.GetComponent<UIButton>().isEnabled = false;
		setDownloadOpen(false);
		_can_download = false;
	}
	
	/// <summary>
	/// 初始化(其他遊戲透過別的入口進來)
	/// </summary>
	public void init(UnityEngine.GameObject game, UnityEngine.GameObject btn, string name, UnityEngine.GameObject btn_download)
	{
		// Lighter setup for games entered by another route. It stores only the root, button, name
		// and download button and sets the icon; progress, fill, lock and unlock info stay unset
		// by this overload.
		_game_name = name;
		_root = game;
		_button = btn;
        _button_download = btn_download;

		// Unlike the other overloads, this uses the name as the sprite name as it stands, with no
		// icon_ prefix.
		setBackgroundSprite(name);
	}

    /// <summary>
    /// Rebuilds the badge above the tile. 0 shows activities, 1 shows new, and 2 shows coming soon
    /// and also marks the tile as coming soon. -1 leaves no badge.
    /// </summary>
    public void setTopLabel(int topLableNum)
    {
        if (_top_label != null)
        {
            // The previous badge is destroyed first, so repeated calls leave at most one.
            GameObject.Destroy(_top_label);
        }

        String iconFilename = string.Empty;

        switch (topLableNum)
        {
            case 0:
                iconFilename = "_prefab/ngui/lobby/Sprite_activities";
                _is_comingsoon = false;
                break;
            case 1:
                iconFilename = "_prefab/ngui/lobby/Sprite_new";
                _is_comingsoon = false;
                break;
            case 2:
                iconFilename = "_prefab/ngui/lobby/Sprite_comingsoon";
                _is_comingsoon = true;
                break;
            // Returns after the old badge has been destroyed, so the tile ends with no badge and
            // is no longer coming soon.
            case -1: //不設置顯示
                _is_comingsoon = false;
                return;
            default:
                break;
        }

        // A plain holder is parented to the tile root at unit scale and zero position. The loaded
        // prefab is cloned under it, keeping the prefab's own local position and scale.
        _top_label = new UnityEngine.GameObject("top_label");
        _top_label.transform.parent = _root.transform;
        _top_label.transform.localScale = UnityEngine.Vector3.one;
        _top_label.transform.localPosition = UnityEngine.Vector3.zero;
        
        UnityEngine.GameObject src_top_label = null;
        src_top_label = ResourcesBundleLoader.Load(iconFilename, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
        UnityEngine.GameObject label_top_label = UnityEngine.Object.Instantiate(src_top_label) as UnityEngine.GameObject;
        label_top_label.transform.parent = _top_label.transform;
        label_top_label.transform.localPosition = src_top_label.transform.localPosition;
        label_top_label.transform.localScale = src_top_label.transform.localScale;

        // Coming-soon tiles get a grey disabled color, so their disabled button shows greyed out.
        if (_is_comingsoon == true)
            _button.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f, 1f);
    }

    /// <summary>
    /// Rebuilds the VIP badge the same way setTopLabel does. The sprite is vip_icon_ plus 15 +
    /// vipLv, with -1 treated as 1: vipLv 3 gives vip_icon_18, and -1 gives vip_icon_16.
    /// </summary>
    public void setTopVipLabel(int vipLv)
    {
        if (_top_vipLv != null)
        {
            GameObject.Destroy(_top_vipLv);
        }

        if (vipLv == -1)
            vipLv = 1;

        String iconFilename = "_prefab/ngui/lobby/Sprite_vipLevel";

        _top_vipLv = new UnityEngine.GameObject("top_viplabel");
        _top_vipLv.transform.parent = _root.transform;
        _top_vipLv.transform.localScale = UnityEngine.Vector3.one;
        _top_vipLv.transform.localPosition = UnityEngine.Vector3.zero;

        UnityEngine.GameObject src_top_label = null;
        src_top_label = ResourcesBundleLoader.Load(iconFilename, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
        UnityEngine.GameObject label_top_vipLv = UnityEngine.Object.Instantiate(src_top_label) as UnityEngine.GameObject;
        label_top_vipLv.GetComponent<UISprite>().spriteName = "vip_icon_" + (15 + vipLv).ToString();
        label_top_vipLv.transform.parent = _top_vipLv.transform;
        label_top_vipLv.transform.localPosition = src_top_label.transform.localPosition;
        label_top_vipLv.transform.localScale = src_top_label.transform.localScale;

        if (_is_comingsoon == true)
            _button.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f, 1f);
    }

	/// <summary>
	/// 檢查是否為已下載，與是否已上鎖
	/// </summary>
    public void checkDownloadAndUnlocked(int playerLevel, bool checkVipLv = false)
	{
        // Coming-soon tiles are left untouched and keep the locked, disabled state from init.
        if (_is_comingsoon == false)
        {
            // Uses the VIP requirement when checkVipLv is set, otherwise the level requirement.
            // Against a requirement of 25, playerLevel 20 locks and 25 unlocks.
            int slotOpenLevel = checkVipLv ? _slot_vipLevel : _slot_level;
            setUnlockLevel(playerLevel >= slotOpenLevel ? false : true);

            // Any version other than -1 for plate{slot_id}.asset allows downloading; for example,
            // slot 12 looks up plate12.asset.
            int ver = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", _slot_id));
            setDownloadOpen(ver != -1 ? true : false);

            _can_download = ver != -1 ? true : false;
        }
    }

	/// <summary>
	/// 檢查是否為已下載，與是否已上鎖
	/// </summary>
	public virtual void checkDownloadAndUnlocked()
	{
		// Never locks. Only the version of the name-based plate asset decides downloadability, and
		// unlike the level overload this runs for coming-soon tiles too.
		setUnlockLevel(false);

		int ver = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", _game_name));
		if(GameConfig.DEBUG) UnityEngine.Debug.Log(string.Format("plate{0}.asset", _game_name) + " ver : " + ver);
		setDownloadOpen(ver != -1 ? true : false);
        _can_download = ver != -1 ? true : false;
    }

    public void checkDownloadAndUnlockedScratch()
    {
        if (_is_comingsoon == false)
        {
            // Scratch tiles are shown with their download button and arrow and enabled outright,
            // with no level check. Only _can_download follows the version.
            _button_download.SetActive(true);
            _button.GetComponent<UIButton>().isEnabled = true;
            _button_download.GetComponent<UIButton>().isEnabled = true;
            _button_download.transform.Find("Background_arrow").gameObject.SetActive(true);

			int ver;
			int n_scratch_sn = _bet_id - 70000;
			// The asset name is entry 70000 of OTHER_GAME_NAME followed by the serial; for serial
			// 3 it ends in 3, as in plate<name>3.asset.
			string tmp_game_name = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], n_scratch_sn);
			
			ver = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", tmp_game_name));

			if (GameConfig.DEBUG) UnityEngine.Debug.Log(tmp_game_name + " ver : " + ver);

			_can_download = ver != -1 ? true : false;
        }
    }

    public void checkDownloadAndUnlockedOther(int playerLevel)
    {
        if (_is_comingsoon == false)
        {
            setUnlockLevel(playerLevel >= _slot_level ? false : true);

            int ver;
            // The bingo asset name adds an underscore and the language suffix from GMethod. The
            // debug log below still prints the plain name.
            if (_game_name == "bingo")
            {
                string bingo = string.Format("{0}_{1}", DefOtherGame.OTHER_GAME_NAME[60000], GMethod.getLanguageFileNameWithSpecialCase());
                ver = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", bingo));
            }
            else {
                ver = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", _game_name));
            }

            if (GameConfig.DEBUG) UnityEngine.Debug.Log(string.Format("plate{0}.asset", _game_name) + " ver : " + ver);
            setDownloadOpen(ver != -1 ? true : false);

            _can_download = ver != -1 ? true : false;
        }
    }

    /// <summary>
    /// 設定遊戲背景
    /// </summary>
    public void setTableDepth(int n_depth)
    {
        // The lock icon sits 5 depth units above the background so it draws over it; depth 10 puts
        // the lock at 15.
        _button.transform.Find("Background").GetComponent<UISprite>().depth = n_depth;
        _obj_lock.GetComponent<UISprite>().depth = 5 + n_depth;
    }

    /// <summary>
    /// 設定背景的圖片
    /// </summary>
	public void setBackgroundSprite(string str_name)
	{
        if (GameConfig.DEBUG)
            UnityEngine.Debug.Log("設定顯示主題圖案 : " + str_name);

        // Tries _atlasName first. If that atlas lacks the sprite, it switches to _icon2_2dui and
        // keeps that choice in _atlasName.
        UIAtlas atlas = ResourcesBundleLoader.Load("_atlas/" + _atlasName, typeof(UIAtlas)) as UIAtlas;

        UISprite uisp2;

        //if the slot haven't UIsprite, use another UIsprite with other atlasNbame
		if (atlas.GetSprite(str_name) == null) {
			_atlasName = "_icon2_2dui";
			atlas = ResourcesBundleLoader.Load("_atlas/" + _atlasName, typeof(UIAtlas)) as UIAtlas;
		}

        //set UISprite atlansName and SpriteName
        uisp2 = _button.transform.Find("Background").GetComponent<UISprite>();
        uisp2.atlas = atlas;
        uisp2.spriteName = str_name;

        //if it haven't UIsprite but the atlas has name then Load atlas with default name then set unknown pic
        if (uisp2.GetAtlasSprite() == null)
        {
            // If the chosen atlas still lacks the sprite, it returns to _icon_2dui and shows
            // icon_unknow instead.
            _atlasName = "_icon_2dui";
            atlas = ResourcesBundleLoader.Load("_atlas/" + _atlasName, typeof(UIAtlas)) as UIAtlas;
            uisp2.atlas = atlas;
            uisp2.spriteName = "icon_unknow";
        }
    }

    /// <summary>
    /// Chooses the atlas before setBackgroundSprite runs. Slot ids above 64 and bet ids of 70000 or
    /// more use _icon2_2dui; otherwise _atlasName is left as it was. The parameter shadows the
    /// _bet_id field.
    /// </summary>
    public void setBackgroundAtlas(int _bet_id)
    {
        // Stays -1 when the bet id is at or above UNKNOWN_NUMBER_PREFIX, which skips the slot-id
        // test.
        int _slot_data_id = -1;

        //只有吃遊戲編號
        if (_bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
            _slot_data_id = cs_xml_data.getInstance.getSlotID(_bet_id);

        if (_slot_data_id > 64 )
        {
            _atlasName = "_icon2_2dui";
        }

        if (_bet_id >= 70000)
        {
            _atlasName = "_icon2_2dui";
        }

    }
    /// <summary>
    /// 設定透明度
    /// </summary>
    public void setBackgroundAlpha(float f_alpha)
    {
        // Fades the background, the lock icon and whichever top badge clone exists under
        // top_label. The VIP badge, held under top_viplabel, is not touched.
        _button.transform.Find("Background").GetComponent<UISprite>().alpha = f_alpha;
        _obj_lock.GetComponent<UISprite>().alpha = f_alpha;

        if (_root.transform.Find("top_label/Sprite_comingsoon(Clone)") != null)
        {
            GameObject go_coming_soon=_root.transform.Find("top_label/Sprite_comingsoon(Clone)").gameObject;
            go_coming_soon.GetComponent<UISprite>().alpha = f_alpha;
        }
        if (_root.transform.Find("top_label/Sprite_new(Clone)") != null)
        {
            GameObject go_new_game = _root.transform.Find("top_label/Sprite_new(Clone)").gameObject;
            go_new_game.GetComponent<UISprite>().alpha = f_alpha;
        }
        if (_root.transform.Find("top_label/Sprite_activities(Clone)") != null)
        {
            GameObject go_activities = _root.transform.Find("top_label/Sprite_activities(Clone)").gameObject;
            go_activities.GetComponent<UISprite>().alpha = f_alpha;
        }
    }

    /// <summary>
    /// 設定此遊戲是否為現在可點選的否則其他遊戲全部disable btn
    /// </summary>
    public void setBtnFront(bool b_isFront)
    {
        // Only the front tile is clickable, and only while it is unlocked.
        _is_front = b_isFront;
        if (_is_front == true && _is_lock == false)
        {
            _button.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            // Copies the background's alpha into the disabled color, so a disabled tile fades with
            // the same transparency as its background.
            _button.GetComponent<UIButton>().disabledColor.a = _button.transform.Find("Background").GetComponent<UISprite>().color.a;
            _button.GetComponent<UIButton>().isEnabled = false;
        }
        // The download button shows only on the front tile, and only when the game is not yet
        // downloaded and has a listed asset.
        if (_is_front == true && _is_download == false && _can_download == true)
        {
            UnityEngine.Debug.LogWarning("set active: " + _button_download.transform.parent.gameObject.name);
            _button_download.SetActive(true);
        }
        else
        {
            UnityEngine.Debug.LogWarning("set inactive: " + _button_download.transform.parent.gameObject.name);
            _button_download.SetActive(false);
        }
            

        // Unlock info shows only on the front tile when it is locked and not coming soon.
        if (_is_front == true && _is_lock == true && _is_comingsoon == false)
        {
            _unlock_info.SetActive(true);
        }
        else
        {
            _unlock_info.SetActive(false);
        }
    }


    /// <summary>
    /// 設定目前是否有開啟很多樂場
    /// </summary>
    public void setDownloadOpen(bool is_open)
	{
	}

	/// <summary>
	/// 設定目前是否有正在下載
	/// </summary>
	public virtual void setDownloadState(bool start)
	{
		// While downloading, both colliders shrink to zero so neither button takes taps. Stopping
		// restores sizes 150x155 and 246x216, brings back the arrow and fills the bar.
		if(start)
		{
			UnityEngine.BoxCollider tmp = _button_download.GetComponent<UnityEngine.BoxCollider>();
			tmp.size = new UnityEngine.Vector3(0, 0, 0);

			tmp = _button.GetComponent<UnityEngine.BoxCollider>();
			tmp.size = new UnityEngine.Vector3(0, 0, 0);

			_button_download.transform.Find("Background_arrow").gameObject.SetActive(false);
			_progress.text = "0%";
			_fill.fillAmount = 0;
		}
		else
		{
			UnityEngine.BoxCollider tmp = _button_download.GetComponent<UnityEngine.BoxCollider>();
			tmp.size = new UnityEngine.Vector3(150, 155, 0);

			tmp = _button.GetComponent<UnityEngine.BoxCollider>();
			tmp.size = new UnityEngine.Vector3(246, 216, 0);

			_button_download.transform.Find("Background_arrow").gameObject.SetActive(true);
			_progress.text = string.Empty;
			_fill.fillAmount = 1;
		}
	}

	/// <summary>
	/// 設定目前是否有上鎖
	/// </summary>
	public void setUnlockLevel(bool is_lock)
	{
		// Locking shows the lock icon and unlock info, hides the download button and disables the
		// main button. Unlocking reverses this and shows the download button whatever
		// _can_download is; setBtnFront later decides by that flag.
		_obj_lock.SetActive(is_lock);
        _button_download.SetActive(!is_lock);
        _unlock_info.SetActive(is_lock);

		_is_lock = is_lock;

		_button.GetComponent<UIButton>().isEnabled = !is_lock;
	}
	
	/// <summary>
	/// 指定目前下載的進度
	/// </summary>
	public virtual void setProgress(int progress, bool finish)
	{
		// Each call keeps the download collider at zero and updates the label and fill; progress
		// 45 shows 45% and a fillAmount of 0.45.
		UnityEngine.BoxCollider tmp = _button_download.GetComponent<UnityEngine.BoxCollider>();
		tmp.size = new UnityEngine.Vector3(0, 0, 0);
		_button_download.transform.Find("Background_arrow").gameObject.SetActive(false);
		_progress.text = string.Format("{0}%", progress);
		_fill.fillAmount = progress / 100f;

		// On finish, the download button hides, the tile is marked downloaded and its main
		// collider is restored. The button is enabled only if the game is playable, and in roll
		// mode only on the front tile.
		if(finish)
		{
			_button_download.SetActive(false);
			_is_download = true;
			tmp = _button.GetComponent<UnityEngine.BoxCollider>();
            tmp.size = new UnityEngine.Vector3(246, 216, 0);

            if (!GameConfig.ROLL_MODE)
            {
                if (checkGameCanPlay())
                {
                    _button.GetComponent<UIButton>().isEnabled = true;
                }
            }
            else {
                if (_is_front == true && checkGameCanPlay())
                {
                    _button.GetComponent<UIButton>().isEnabled = true;
                }
            }       
		}
	}

    /// <summary>
    /// 能否玩遊戲
    /// </summary>
    public bool checkGameCanPlay()
    {
		// Playable means downloaded and unlocked. Coming-soon and front status are not part of
		// this test.
		return (_is_download == true && _is_lock == false);
    }

    /// <summary>
    /// 縮小
    /// </summary>
    public void hideUnlockInfo()
    {
        // Moves the unlock info 20 units down and to 75% scale, keeping its z position.
        _unlock_info.transform.localPosition = new UnityEngine.Vector3(0, -20, _unlock_info.transform.localPosition.z);
        _unlock_info.transform.localScale = new UnityEngine.Vector3(.75f, .75f, .75f);
    }

	/// <summary>
	/// 建立等級解鎖的數字
	/// </summary>
	public void createUnLockLv(string num_name, int num, float offset_x, UnityEngine.GameObject parent, int depth = 0)
	{
		// Forwards to delegateUnlockLv, which must already be assigned.
		delegateUnlockLv.Invoke(num_name, num, offset_x, parent, depth);
	}

	#endregion
}
