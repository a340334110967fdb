/*
 * Turns per-entry slot movie settings into lookup tables of animation names, and in the second
 * class into a duplicate-free list of every animation name a theme uses. cs_pachislot_movie_form's
 * constructor passes each setting to setPachiSlotMovieSettingData. That method parses the six step
 * strings (SPIN, ONEHOLD, TWOHOLD, THREEHOLD, CONTINUEMOVIE, STANDBY) into per-key step
 * dictionaries and clip lists, and fills side tables for end icons, big-spin keys and special
 * rewards. At play time getPachiSlotParams may swap in a special entry by rebuilding the shared
 * special dictionary, which getPachiSlotMovieSettingData then serves for keys flagged 4 or 5.
 * Lookups of missing keys in BroadcastDictionary are logged, reported and filled with a default
 * value instead of throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//ぱちんこ演出データ
public class cs_pachislot_movie_form
{
	//演出カテゴリ
	const int STANDBY	=99;
	/// <summary>
	/// Step keys under which each entry's parsed data is stored. changeMovieCheck and
	/// changeMovieCheckClip add under the literals 0–4 that match these values, and under STANDBY
	/// (99).
	/// </summary>
	const int SPIN	    = 0;
	const int ONEHOLD	= 1;
	const int TWOHOLD	= 2;
	const int THREEHOLD	= 3;
	const int CONTINUE  = 4;
	//でリちんハック用
	const int IDLE	= 0; 
	const int DEF	= 1; 
	/// <summary>
	/// The entry currently being registered. setPachiSlotMovieSettingData assigns it first because
	/// changeMovieCheck and changeMovieCheckClip read their step strings from this field, not from
	/// a parameter.
	/// </summary>
	cs_pachislotmovie_data_xml data;
	//演出辞書
	BroadcastDictionary<int, cs_pachislot_movie_data> dict_movie_setting;
	//特殊なデータをもつ演出辞書
	BroadcastDictionary<int, cs_pachislot_movie_data> dict_movie_special_setting;
	//演出プール
	BroadcastDictionary<int, BroadcastDictionary<int, cs_pachislot_movie_data>> dict_movie_setting_pool = new BroadcastDictionary<int, BroadcastDictionary<int, cs_pachislot_movie_data>>();
	//演出辞書
	BroadcastDictionary<int, List<cs_pachislot_movie_dataClip>> dict_movie_settingClip;
	//演出プール
	BroadcastDictionary<int, BroadcastDictionary<int, List<cs_pachislot_movie_dataClip>>> dict_movie_setting_poolClip = new BroadcastDictionary<int, BroadcastDictionary<int, List<cs_pachislot_movie_dataClip>>>();
	//はずれ1個
	BroadcastDictionary<int, int> dict_oneHoldNotBingo = new BroadcastDictionary<int, int>();
	//当たった役のkeyを差し替え
	BroadcastDictionary<int, int> dict_rewardToSpecialKey = new BroadcastDictionary<int, int>();
	//特殊かどうかフラグ
	BroadcastDictionary<int, int> dict_keyToSpecial = new BroadcastDictionary<int, int>();
	//特殊からBigSPinにくるとき
	BroadcastDictionary<int, int> dict_keyToSpecialBigSpin = new BroadcastDictionary<int, int>();
	//終了時の請求役
	BroadcastDictionary<int, int> dict_keyToEndIcon = new BroadcastDictionary<int, int>();
	//特殊役と演出Key
	List<int> specialReward = new List<int>();
	//パチでリちんこで使うやつ
	string[] _bull_movie;
	//JPXが当選した演出かどうか
	private int _jp_index = -1;
	//テストフラグ
	private bool isTest = false;
	//演出キー
	private Dictionary<int, cs_pachislotmovie_data_xml> _xmlAllPachiSlotMovieSettingDic;
	//演出IDごとの演出キー配列
	private Dictionary<int, cs_pachislotmovie_data_xml> _xmlPachiSlotMovieSettingDic;

	//正式
	public cs_pachislot_movie_form()
	{
		if (isTest)
		{
			//パチスロ演出設定データの準備
			_xmlAllPachiSlotMovieSettingDic = new Dictionary<int, cs_pachislotmovie_data_xml>();
			_xmlPachiSlotMovieSettingDic = new Dictionary<int, cs_pachislotmovie_data_xml>();

			//<演出ID, 演出タイプ, 演出パラメータ1, 演出パラメータ2, 演出パラメータ3, 演出の縛り>
			cs_pachislotmovie_data_xml data1 = new cs_pachislotmovie_data_xml(1, 64, 0, 0, "0", 0, "xiyufight_opening,p,0", "xiyufight_main,np,0", "x", "x", "x", "x");
			_xmlAllPachiSlotMovieSettingDic.Add(data1.ID, data1);

			cs_pachislotmovie_data_xml data2 = new cs_pachislotmovie_data_xml(2, 64, 0, 0, "0", 6, "xiyufight_main,p,0", "xiyufight_main,np,0", "xiyufight_pig,np,0", "x", "xiyufight_replay,n,1", "xiyufight_main,p,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data2.ID, data2);

			cs_pachislotmovie_data_xml data3 = new cs_pachislotmovie_data_xml(3, 64, 0, 0, "0", 6, "xiyufight_main,p,0", "xiyufight_main,np,0", "xiyufight_goku,np,0", "x", "xiyufight_cherry,np,1", "xiyufight_main,p,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data3.ID, data3);

			cs_pachislotmovie_data_xml data4 = new cs_pachislotmovie_data_xml(4, 64, 0, 0, "0", 6, "xiyufight_main,p,0", "xiyufight_main,np,0", "xiyufight_gogin,np,0", "x", "xiyufight_melon,np,1", "xiyufight_main,p,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data4.ID, data4);

			cs_pachislotmovie_data_xml data5 = new cs_pachislotmovie_data_xml(5, 64, 0, 0, "0", 6, "xiyufight_main,p,0", "xiyufight_main,np,0", "xiyufight_bell,p,0", "x", "xiyufight_bell,n,1", "xiyufight_main,p,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data5.ID, data5);

			cs_pachislotmovie_data_xml data6 = new cs_pachislotmovie_data_xml(6, 64, 0, 0, "0", 0, "xiyufight_opening,p,0", "xiyufight_main,np,0", "x", "x", "x", "x");
			_xmlAllPachiSlotMovieSettingDic.Add(data6.ID, data6);

			cs_pachislotmovie_data_xml data7 = new cs_pachislotmovie_data_xml(23, 64, 2, 0, "xiyufight_at", 0, "xiyufight_atk2,p,0", "xiyufight_at_bg,p,0", "xiyufight_at_bg,p,0", "xiyufight_at_bg,p,0", "xiyufight_at_bg,p,0", "xiyufight_main,p,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data7.ID, data7);

			cs_pachislotmovie_data_xml data8 = new cs_pachislotmovie_data_xml(63, 64, 4, 10, "0", 0, string.Empty, string.Empty, string.Empty, string.Empty, "xiyufight_jp1,np,10", "xiyufight_jp2,n,1");
			_xmlAllPachiSlotMovieSettingDic.Add(data8.ID, data8);

			cs_pachislotmovie_data_xml data9 = new cs_pachislotmovie_data_xml(10, 64, 0, 0, "0", 0, "xiyufight_pre,p,0", "xiyufight_spell,np,1", string.Empty, "xiyufight_pattern,np,1", "x", "xiyufight_main,np,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data9.ID, data9);

			cs_pachislotmovie_data_xml data10 = new cs_pachislotmovie_data_xml(16, 64, 3, 7, "0", 6, "xiyufight_pre,p,0", "xiyufight_spell,np,0", string.Empty, "xiyufight_pattern,np,0", "x", "xiyufight_main,np,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data10.ID, data10);

			cs_pachislotmovie_data_xml data11 = new cs_pachislotmovie_data_xml(84, 64, 4, 5, "50", 0, string.Empty, string.Empty, string.Empty, string.Empty, "xiyufight_xybb,n,1", "xiyufight_50g,n,1");
			_xmlAllPachiSlotMovieSettingDic.Add(data11.ID, data11);

			cs_pachislotmovie_data_xml data12 = new cs_pachislotmovie_data_xml(85, 64, 4, 5, "100", 0, string.Empty, string.Empty, string.Empty, string.Empty, "xiyufight_xybb,n,1", "xiyufight_100g,n,1");
			_xmlAllPachiSlotMovieSettingDic.Add(data12.ID, data12);

			cs_pachislotmovie_data_xml data13 = new cs_pachislotmovie_data_xml(69, 64, 1, 0, "0", 0, "xiyufight_win3,n,0", "xiyufight_strength,p,0,8", "x", "xiyufight_stresult,n,0", "xiyufight_stresult0,n,0", "xiyufight_main,np,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data13.ID, data13);

			cs_pachislotmovie_data_xml data14 = new cs_pachislotmovie_data_xml(79, 64, 0, 0, "0", 0, "xiyufight_showoff,np,0", "xiyufight_showoff,p,0", "xiyufight_tired,np,0", "x", "xiyufight_gogufightback,np,1", "xiyufight_ragebull,np,0");
			_xmlAllPachiSlotMovieSettingDic.Add(data14.ID, data14);

			//スロット演出の準備
			setPachiSlotSetting(64);
			//パチスロ演出データ作成
			foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> kvp in _xmlPachiSlotMovieSettingDic)
			{
				setPachiSlotMovieSettingData(kvp.Key, kvp.Value);
			}
		}
		else
		{

			// The bet ID selects a slot ID, which is handed to the shared cs_xml_data instance
			// before its settings are enumerated and each one is registered here.
			int _betID = ( int )cs_player_self_data.getInstance.table_Info.getBetID();
			int _slotID = cs_xml_data.getInstance.getSlotID( _betID );
			cs_xml_data.getInstance.setPachiSlotSetting( _slotID );

			foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> kvp in cs_xml_data.getInstance.getAllPachiSlotMovieSetting())
			{
				setPachiSlotMovieSettingData(kvp.Key, kvp.Value);
			}
		}

		// Created empty after registration; only changeMovie fills it, and
		// getPachiSlotMovieSettingData reads it for keys flagged 4 or 5.
		dict_movie_special_setting = new BroadcastDictionary<int, cs_pachislot_movie_data>();
    }
    //ジャックポットの当選場所情報取得
    public int JP_INDEX
	{
		// Starts at -1 and is set by changeMovie or cheangeMovieClip to the first step that the
		// replacement entry supplies itself.
		get {return _jp_index;}
		set {_jp_index = value;}
	}
	//でリちんこ用の取得
	public string[] BULL_MOVIE
	{
		// Holds the pair built by analyzeBullData for the last SP_EVENT 2 entry registered, or
		// null if there was none.
		get {return _bull_movie;}
		set {_bull_movie = value;}
	}
	//スロット演出の取得
	public void setPachiSlotSetting(int _themeID)
	{
		// Copies entries from the full table into the working table, but only those whose THEME_ID
		// matches.
		if (null == _xmlAllPachiSlotMovieSettingDic)
		{
			Debug.LogError("_xmlAllPachiSlotMovieSettingDic is null");
			return;
		}
		foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> kvp in _xmlAllPachiSlotMovieSettingDic)
		{
			// Skipping keys already present lets this run more than once without Add throwing on a
			// duplicate key.
			if (kvp.Value.THEME_ID == _themeID && false == _xmlPachiSlotMovieSettingDic.ContainsKey(kvp.Key))
			{
				_xmlPachiSlotMovieSettingDic.Add(kvp.Key, kvp.Value);
			}
		}
	}
	//もらったデータを辞書に登録する。
	private void setPachiSlotMovieSettingData(int _key, cs_pachislotmovie_data_xml xml_data)
	{
		data = xml_data;
		// Defaults to SP_EVENT and is changed only in the reward-5 branch below. It is stored in
		// dict_keyToSpecial, where 4 and 5 send step lookups to the special dictionary.
		int addSpEvent = data.SP_EVENT;
		switch (data.SP_EVENT)
		{
		case 0:
			//標準演出
			changeMovieCheck();
			break;
		case 1:
			//標準演出(演出と終わりの図案が指定できる)
			changeMovieCheck();
			// Only SP_EVENT 1 entries get an end icon, so getPachiSlotBillingIcon falls back to 0
			// for every other key.
			dict_keyToEndIcon.Add(_key, data.SP_EVENT_PARAM1);
			break;
		case 2:
			//ジャックポット演出
			changeMovieCheck();
			analyzeBullData(data);
			break;
		case 3:
			//BIGSPIN用演出
			changeMovieCheck();
			dict_keyToSpecialBigSpin.Add(_key, data.SP_EVENT_PARAM1);
			break;
		case 4:
			//特殊小役演出（BIG用）
			changeMovieCheck();
			// Parameter 10 registers reward 10 itself. Parameter 5 parses the reward from PARAM2,
			// so PARAM2 "50" maps reward 50 to this key and flags the key as 5.
			if (data.SP_EVENT_PARAM1 == 10) {
				dict_rewardToSpecialKey.Add(data.SP_EVENT_PARAM1, _key);
				specialReward.Add(data.SP_EVENT_PARAM1);
				addSpEvent = 4;
			}else if(data.SP_EVENT_PARAM1 == 5){
				// int.Parse throws FormatException on non-numeric PARAM2, and a second entry with
				// the same reward makes Add throw ArgumentException.
				dict_rewardToSpecialKey.Add(int.Parse(data.SP_EVENT_PARAM2), _key);
				specialReward.Add(int.Parse(data.SP_EVENT_PARAM2));
				addSpEvent = 5;
			}
			break;
		}

		//演出プールに振り分けて、辞書を初期化
		dict_movie_setting_pool.Add(_key, dict_movie_setting);
		dict_movie_setting = null;



		//演出プールに振り分けて、辞書を初期化
		changeMovieCheckClip();
		// Same hand-off for the clip lists; a key must be registered only once, since every table
		// here uses Add.
		dict_movie_setting_poolClip.Add(_key, dict_movie_settingClip);
		dict_movie_settingClip = null;
		//スロット用やつ
		//はずれ１個だった場合に演出鳴った後で移動するKEYの登録
		dict_oneHoldNotBingo.Add(_key, data.ONEHOLD_JUMP);


		//スロット演出のフローが特殊かどうかの判定登録
		dict_keyToSpecial.Add(_key, addSpEvent);
	}
	//演出の終了時の請求役取得
	public int getPachiSlotBillingIcon(int _key)
	{
		if (null == dict_keyToEndIcon)
		{
			Debug.LogError("dict_keyToEndIcon is null: "+_key);
			return 0;
		}
		// A key without an end icon goes through BroadcastDictionary's fallback: an error is
		// logged and reported, 0 is stored for the key, and 0 is returned.
		return dict_keyToEndIcon[_key];
	}
	//演出設定値を返します。
	public cs_pachislot_movie_data getPachiSlotMovieSettingData(int _key, int _step)
	{
		if (null == dict_movie_setting_pool)
		{
			Debug.LogError("dict_movie_setting_pool is null: "+_key + ", "+_step);
			return null;
		}

		//00常設の演出に関しては差し替えて扱わない
		int _specialState = dict_keyToSpecial[_key];
		// Keys flagged 4 or 5 do not read their own pool entry; they read the merged dictionary
		// that the latest changeMovie built.
		if (_specialState == 4 || _specialState == 5) {
			// This dictionary reflects whichever swap getPachiSlotParams performed last, so that
			// call has to come before step lookups on a special key.
			return dict_movie_special_setting[_step];
		} else {

			return dict_movie_setting_pool[_key][_step];
		}
	}
	//クリップ分けの演出
	public List<cs_pachislot_movie_dataClip> getPachiSlotMovieSettingDataClip(int _key, int _step)
	{   
		if (null == dict_movie_setting_pool)
		{
			Debug.LogError("dict_movie_setting_poolClip is null: "+_key + ", "+_step);
			return null;
		}

		int _specialState = dict_keyToSpecial[_key];
		// Returns the list object held in the pool, so changes made by cheangeMovieClip show up
		// here.
		return dict_movie_setting_poolClip[_key][_step];
	}
	//ハズれ1個の時に使うやつ
	public int getPahciSlotOneHoldNotBingoKey(int _key)
	{
		// A missing key yields 0 through the BroadcastDictionary fallback, so the current key
		// comes back unchanged, just as it does for a stored jump of 0.
		int returnKyy = dict_oneHoldNotBingo[_key];

		if (0 == returnKyy) {
			returnKyy = _key;
		}
		return returnKyy;
	}
	//演出ごとのBigSpinに移動するためのKEY
	public int getPahciSlotBigSpinIcon(int _key)
	{
		// Only SP_EVENT 3 entries have a value; other keys log an error and return 0.
		int returnKyy = dict_keyToSpecialBigSpin[_key];
		return returnKyy;
	}

	/// <summary>
	/// 演出でつかうやーつ。
	/// </summary>
	public int[] getPachiSlotParams(int _key, int _icon,int _cbb_reward = 0)
	{
		int [] _returnValue = null;
		int _useIcon = _icon;
		bool _existSpecial = false;
		//cbbの時
		if (_cbb_reward > 0) {
			// A positive cbb reward replaces the hit icon as the value matched against the special
			// rewards.
			_useIcon = _cbb_reward;
		}
		//演出タイプが特殊かどうか
		for (int i = 0; i < specialReward.Count; i++) {
			if (_useIcon ==specialReward [i]) {
				_existSpecial = true;
				break;
			}
		}
		//特殊の時
		if (_existSpecial) {
			_returnValue = new int[2];
			// Example: if reward 50 was registered by key 84, calling with icon 50 returns [84,
			// flag of _key], and the step data of _key is merged with key 84.
			_returnValue [0] = dict_rewardToSpecialKey [_useIcon];
			_returnValue [1] = dict_keyToSpecial [_key];
			// Side effect: rebuilds dict_movie_special_setting and updates JP_INDEX before the
			// caller fetches steps for the returned key.
			changeMovie (_key, _returnValue [0]);
			//特殊演出ではない時
		} else {
			_returnValue = new int[2];
			_returnValue [0] = _key;
			// No swap happens, so the caller keeps using _key with its own pool entry.
			_returnValue [1] = dict_keyToSpecial [_key];
		}
		return _returnValue;
	}
	//当たった役の演出移行の差し替え
	private void changeMovie(int _nowKey, int _afterKey)
	{
		//差し替える
		Dictionary<int, cs_pachislot_movie_data> _changeDic = dict_movie_setting_pool [_afterKey];
		// Both locals are typed as Dictionary, so indexing them uses the base indexer: a missing
		// step key throws KeyNotFoundException rather than going through BroadcastDictionary's
		// fallback.
		Dictionary<int, cs_pachislot_movie_data> _nowDic = dict_movie_setting_pool[_nowKey];

		// Every pool entry has a STANDBY step, so after any earlier swap this holds and the
		// dictionary is cleared. Without the clear, the Add calls below would throw on duplicate
		// step keys.
		if (dict_movie_special_setting.ContainsKey (STANDBY)) {
			dict_movie_special_setting.Clear ();
		}


		bool _isAfirst = true;
		//演出ごとに中身を詰め直す演出がおおきいときは来ない。
		foreach (KeyValuePair<int, cs_pachislot_movie_data> kvp in _changeDic) {
			// A new object per step leaves both pool entries unchanged.
			cs_pachislot_movie_data data = new cs_pachislot_movie_data ();
			//小役側で演出の設定がない場合
			if (kvp.Value.NAME.Equals (string.Empty) || kvp.Value.NAME.Equals (" ")) {
				//現在の役の演出データ
				data.MODE = _nowDic [kvp.Key].MODE;
				data.NAME = _nowDic [kvp.Key].NAME;
				data.CALLBACKNAME = _nowDic [kvp.Key].CALLBACKNAME;
				data.ISWAIT = _nowDic [kvp.Key].ISWAIT;
			} else {
				//共通項目
				data.MODE = _changeDic [kvp.Key].MODE;
				data.NAME = _changeDic [kvp.Key].NAME;
				data.CALLBACKNAME = _changeDic [kvp.Key].CALLBACKNAME;
				data.ISWAIT = _changeDic [kvp.Key].ISWAIT;
				// Example: if the replacement's steps 0–3 are blank and step 4 is named, steps 0–3
				// are copied from the current key and JP_INDEX becomes 4, the first named step in
				// enumeration order.
				if (_isAfirst) {
					_jp_index = kvp.Key;
					_isAfirst = false;
				}
			}
			//辞書に登録
			dict_movie_special_setting.Add (kvp.Key, data);
		}
	}
	//当たった役の演出移行の差し替え
	public void cheangeMovieClip(int _nowKey, int _afterKey)
	{
		//差し替える
		Dictionary<int, List<cs_pachislot_movie_dataClip>> _changeDic = dict_movie_setting_poolClip [_afterKey];
		// Unlike changeMovie, this writes blank-named clips directly into the replacement's pooled
		// lists, so the merged values remain in the pool for _afterKey afterwards.
		Dictionary<int, List<cs_pachislot_movie_dataClip>> _nowDic = dict_movie_setting_poolClip[_nowKey];
	
		bool _isAfirst = true;
		//演出ごとに中身を詰め直す
		foreach (KeyValuePair<int, List<cs_pachislot_movie_dataClip>> kvp in _changeDic) {
			for (int i = 0; i < kvp.Value.Count; i++) {
				//<演出ID, 演出タイプX><演出ID, 演出タイプs>
				if (kvp.Value [i].NAME.Equals (string.Empty) || kvp.Value [i].NAME.Equals (" ")) {
					kvp.Value [i].NAME = _nowDic [kvp.Key] [i].NAME;
					kvp.Value [i].ISWAIT = _nowDic [kvp.Key] [i].ISWAIT;
					kvp.Value [i].ISNEXT = _nowDic [kvp.Key] [i].ISNEXT;
					kvp.Value [i].MODE = _nowDic [kvp.Key] [i].MODE;
				} else {
					// Records the first step, in enumeration order, that has a named clip from the
					// replacement entry.
					if (_isAfirst) {
						_jp_index = kvp.Key;
						_isAfirst = false;
					}
				}
			}
		}
	}
   
	public void clearPachiSlotMovieSettingData()
	{
		// dict_movie_setting is non-null only while an entry is being registered; between
		// registrations it is null.
		if (null != dict_movie_setting)
		{
			dict_movie_setting.Clear();
		}
	}
	//演出の分解
	private cs_pachislot_movie_data analyzeMovieData(string _pachislot_str)
	{
		// An object is returned even for "x", empty or a single space, so every step key exists in
		// the dictionary, just with unset fields.
		cs_pachislot_movie_data _movie_data = new cs_pachislot_movie_data();
		string[] _split_results = null;
		//演出無しのケースがあるので
		if (!_pachislot_str.Equals("x") && !_pachislot_str.Equals(string.Empty) && !_pachislot_str.Equals(" "))
		{
			//ND分解
			_split_results = _pachislot_str.Split(new char[] { ',' });

			// Only a warning: parsing continues, and three-field strings are common because the
			// light field is optional.
			if (_split_results.Length != 4) //パラメータが４個以外はエラー
			{
				Debug.LogWarning("analyzeMovieData args count mismatch: " + _pachislot_str);
			}

			//演出の取得タイプ（UI構築時のやつ）
			//1,00常設演出ID,10(演出用の特殊データがなかった時の待機フレーム)
			if (_split_results[1].Equals("np"))
			{
				// Example: "xiyufight_main,np,0" gives NAME "xiyufight_main_n", CALLBACKNAME
				// "xiyufight_main_p", ISWAIT 0, MODE 2.
				_movie_data.NAME = _split_results[0] + "_n";
				_movie_data.CALLBACKNAME = _split_results[0] + "_p";
				_movie_data.ISWAIT = int.Parse(_split_results[2]);
				_movie_data.MODE = 2;
				//0,演出ID,待機(演出UIを配置&特殊データを流し込む)
			}
			else if (_split_results[1].Equals("n"))
			{
				_movie_data.NAME = _split_results[0] + "_n";
				_movie_data.ISWAIT = int.Parse(_split_results[2]);
				_movie_data.MODE = 0;
				//1,00常設演出ID,10(演出UIを配置&00常設の演出を流し込む)
			}
			else if (_split_results[1].Equals("p"))
			{
				_movie_data.NAME = _split_results[0] + "_p";
				_movie_data.ISWAIT = int.Parse(_split_results[2]);
				_movie_data.MODE = 1;
			}
			//ライトの色
			if (_split_results.Length >= 4)
			{
				// Example: "xiyufight_strength,p,0,8" gives NAME "xiyufight_strength_p", ISWAIT 0,
				// MODE 1, LIGHT 8.
				_movie_data.LIGHT = int.Parse(_split_results[3]);
			}     

		}
		return _movie_data;
	}
	//演出の分解（クリップ）
	private List<cs_pachislot_movie_dataClip> analyzeMovieDataClip(string _pachislot_str)
	{
		// Returns an empty list for "x", empty or a single space, so that step key maps to no
		// clips.
		cs_pachislot_movie_dataClip _movie_data = new cs_pachislot_movie_dataClip();
		List<cs_pachislot_movie_dataClip> _dataList = new List<cs_pachislot_movie_dataClip>();
		string[] _split_results = null;
		//演出無しのケースがあるので
		if (!_pachislot_str.Equals("x") && !_pachislot_str.Equals(string.Empty) && !_pachislot_str.Equals(" "))
		{
			//ND分解
			_split_results = _pachislot_str.Split(new char[] { ',' });


			//<演出ID, 演出タイプS><演出ID, 演出用の特殊データがなかった時の待機フレーム><演出タイプX>
			//1,00常設演出ID,10(演出UIを配置&00常設の演出を流し込む&パラメータの間隔でもう一つの演出も鳴らす)
			//演出の取得タイプ（UI構築時のやつ）
			if (_split_results [1].Equals ("np")) {
				// "np" gives two clips with the same wait. For "xiyufight_cherry,np,1" that is
				// "xiyufight_cherry_n" (ISNEXT true, MODE 0) followed by "xiyufight_cherry_p"
				// (ISNEXT false, MODE 1).
				_movie_data.NAME = _split_results [0] + "_n";
				_movie_data.ISWAIT = int.Parse (_split_results [2]);
				_movie_data.ISNEXT = true;
				_movie_data.MODE = 0;
				_dataList.Add (_movie_data);
				_movie_data = new cs_pachislot_movie_dataClip();
				_movie_data.NAME = _split_results [0] + "_p";
				_movie_data.ISWAIT = int.Parse (_split_results [2]);
				_movie_data.ISNEXT = false;
				_movie_data.MODE = 1;
				_dataList.Add (_movie_data);
				
				//0,演出ID,待機(演出UIを配置&特殊データを流し込む)
			} else if (_split_results [1].Equals ("n")) {
				_movie_data.NAME = _split_results [0] + "_n";
				_movie_data.ISWAIT = int.Parse (_split_results [2]);
				_movie_data.ISNEXT = false;
				_movie_data.MODE = 0;
				_dataList.Add (_movie_data);
				//1,00常設演出ID,10(演出UIを配置&00常設の演出を流し込む)
			} else if (_split_results [1].Equals ("p")) {
				_movie_data.NAME = _split_results [0] + "_p";
				_movie_data.ISWAIT = int.Parse (_split_results [2]);
				_movie_data.ISNEXT = false;
				_movie_data.MODE = 1;
				_dataList.Add (_movie_data);
			}

		}
		return _dataList;
	}
	//クリップ分け演出
	private void changeMovieCheckClip()
	{
		// A new dictionary per entry, filled with the six step keys 0–4 and 99 from the shared
		// data field.
		dict_movie_settingClip = new BroadcastDictionary<int, List<cs_pachislot_movie_dataClip>>();
		List<cs_pachislot_movie_dataClip> tmpList;
		//スピンの時の演出
		string tmpSpine = data.SPIN;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(0, tmpList);

		tmpList = null;
		//一つ目の演出
		tmpSpine = data.ONEHOLD;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(1, tmpList);
		
		tmpList = null;
		//二つ目の演出
		tmpSpine = data.TWOHOLD;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(2, tmpList);
		
		tmpList = null;
		//三つ目の演出
		tmpSpine = data.THREEHOLD;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(3, tmpList);
		
		tmpList = null;
		//連続でたときの演出
		tmpSpine = data.CONTINUEMOVIE;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(4, tmpList);
		
		tmpList = null;
		//STANDBYでたときの演出
		tmpSpine = data.STANDBY;
		tmpList = analyzeMovieDataClip(tmpSpine);
		dict_movie_settingClip.Add(STANDBY, tmpList);
		tmpList = null;


	}
	//辞書追加
	private void changeMovieCheck()
	{
		// Same six step keys as the clip version, each holding a single parsed
		// cs_pachislot_movie_data.
		dict_movie_setting = new BroadcastDictionary<int, cs_pachislot_movie_data>();
		cs_pachislot_movie_data tmpData;
		//スピンの時の演出
		string tmpSpine = data.SPIN;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(0, tmpData);

		tmpData = null;
		//一つ目の演出
		tmpSpine = data.ONEHOLD;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(1, tmpData);
		
		tmpData = null;
		//二つ目の演出
		tmpSpine = data.TWOHOLD;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(2, tmpData);
		
		tmpData = null;
		//三つ目の演出
		tmpSpine = data.THREEHOLD;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(3, tmpData);
		
		tmpData = null;
		//連続でたときの演出
		tmpSpine = data.CONTINUEMOVIE;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(4, tmpData);
		
		tmpData = null;
		//STANDBYでたときの演出
		tmpSpine = data.STANDBY;
		tmpData = analyzeMovieData(tmpSpine);
		dict_movie_setting.Add(STANDBY, tmpData);
		tmpData = null;

	}
	//でりちんこ用辞書追加
	private void analyzeBullData(cs_pachislotmovie_data_xml xml_data)
	{
		string bull_str = xml_data.SP_EVENT_PARAM2;
		// Replaced on every SP_EVENT 2 entry, so the last one registered wins. Example: PARAM2
		// "abc" gives {"abc_idle", "abc_def"}.
		_bull_movie = new string[2];
		_bull_movie[0] = bull_str + "_idle";
		_bull_movie[1] = bull_str + "_def";
	}
	//辞書専用のやつ
	public class BroadcastDictionary<TKey, TItem> : Dictionary<TKey, TItem>
		where TItem : new()
	{
		public new TItem this[TKey key]
		{
			// The indexer hides the base one with the new keyword, so this fallback applies only
			// when the variable's static type is BroadcastDictionary.
			get
			{
				// Broadcast service avoid to exception.
				if (!ContainsKey(key))
				{
					try
					{
						string log1 = string.Concat(this.GetType(), " -->key is not find: ", key);
						UnityEngine.Debug.LogError(log1);

						ArrayList arr = new ArrayList();
						arr.Add(0);
						arr.Add(3034);
						arr.Add(true);
						arr.Add(new object[] { log1 });
						cs_main.getInstance.getCsMM.addMessage(1, arr, MsgUniqueType.NORMAL);
						// new TItem() gives 0 for int values and an empty list or dictionary for
						// collection values; it is stored so later reads of the key find it.
						TItem data0 = new TItem();
						base.Add(key, data0);

					}
					catch { }
				}

				// Reached without the key only if the reporting block threw before the default was
				// inserted; that exception is swallowed above and this one is thrown instead.
				if (ContainsKey(key))
					return base[key];
				else
					throw new KeyNotFoundException("BroadcastDictionary value object lazy load failure.");
			}
		}
	}
}

//PachiSlotMovieNameClass
public class cs_pachislot_moviename
{
	//ダブりを判定するフラグ
	private bool flag;
	//演出配列
	private List<string> _movieName = new List<string>();
	//ダブり排除用リストパラメーター
	private List<string> _param = new List<string>();

	/// <summary>
	/// タイトルから各ゲームごとに演出ファイル名を判断して内部変数に格納しておく。
	/// </summary>
	public cs_pachislot_moviename(int _theme_ID)
	{
		// Collects raw asset names into _param for every setting of the theme, then merges them
		// into _movieName without duplicates, and finally clears _param.
		_movieName.Clear();
		//スロット演出の準備　Pachislot movie production preparation
		cs_xml_data.getInstance.setPachiSlotSetting(_theme_ID);
		//パチスロ演出データ作成 Pachinko production data creation
		foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> kvp in cs_xml_data.getInstance.getAllPachiSlotMovieSetting())
		{
			setPachiSlotMovieSettingData(kvp.Key, kvp.Value);
		}
		//ダブり排除 Loss of the double
		removeCycleData();

		_param.Clear();
	}
	/// <summary>
	/// 各ゲームアニメーションデータ配列
	/// </summary>
	/// <value>The movie name.</value>
	public List<string> MOVIENAME
	{
		get { return _movieName;}
		set { _movieName = value; }
	}
	/// <summary>
	/// ダブり排除Remove the double
	/// </summary>
	private void removeCycleData()
	{
		//パラメータ分回す
		for (int i = 0; i < _param.Count; i++) {
			//ダブりを見るフラグ
			flag = false;
			//現在の配列数ぶんプールを監視
			for (int j = 0; j < _movieName.Count; j++) {
				//一部でもダブりがあったら、
				if (_movieName [j].ToString() == _param[i]) {
					flag = true;
				}

			}

			//ダブり無かった
			if (!flag) {
				
				// The result keeps first-seen order; for example, _param ["a_n", "a_p", "a_n"]
				// leaves ["a_n", "a_p"], because the check also runs against names added earlier
				// in the same loop.
				_movieName.Add(_param[i]);
			}
		}
	}


	/// <summary>
	/// Unlike the form class, this handles SP_EVENT 5 too, and it gathers names only; no key tables
	/// are kept.
	/// </summary>
	private void setPachiSlotMovieSettingData(int _key, cs_pachislotmovie_data_xml xml_data)
	{
		cs_pachislotmovie_data_xml data = xml_data;
		switch (data.SP_EVENT)
		{
		case 0:
			//標準演出
			changeMovieCheck(data);
			break;
		case 1:
			changeMovieCheck(data);
			break;
		case 2:
			//ジャックポット演出
			changeMovieCheck(data);
			analyzeBullData(data);
			break;
		case 3:
			//BIGSPIN用演出
			changeMovieCheck(data);
			break;
		case 4:
			//特殊小役演出（BIG用）
			changeMovieCheck(data);
			break;
		case 5:
			//特殊小役演出（ＳＢＢ用）
			changeMovieCheck(data);
			break;
		}
	}
	//演出設定
	private void changeMovieCheck(cs_pachislotmovie_data_xml xml_data)
	{
		//スピンの時の演出
		string tmpSpine = xml_data.SPIN;
		// Only the name and type fields are used here; the wait and light fields are ignored.
		analyzeMovieData(tmpSpine);

		//一つ目の演出
		tmpSpine = xml_data.ONEHOLD;
		analyzeMovieData(tmpSpine);

		//二つ目の演出
		tmpSpine = xml_data.TWOHOLD;
		analyzeMovieData(tmpSpine);

		//三つ目の演出
		tmpSpine = xml_data.THREEHOLD;
		analyzeMovieData(tmpSpine);

		//連続でたときの演出
		tmpSpine = xml_data.CONTINUEMOVIE;
		analyzeMovieData(tmpSpine);

		//STANDBYでたときの演出
		tmpSpine = xml_data.STANDBY;
		analyzeMovieData(tmpSpine);
	}

	//演出設定 もしも演出ファイルが配列内になかったら追加 Director setting, additional if the operation file did not exist in the array
	private void analyzeMovieData(string _pachislot_str)
	{
		//ND分解
		string[] _split_results = null;
		//演出無しのケースがあるので There is a case of direction none
		if (!_pachislot_str.Equals("x") && !_pachislot_str.Equals(string.Empty) && !_pachislot_str.Equals(" "))
		{
			//Decompose
			_split_results = _pachislot_str.Split(new char[] { ',' });

			//演出の取得タイプ（UI構築時のやつ）The type of production acquisition (at the time of building the UI)
			//1,00常設演出ID,10(演出用の特殊データがなかった時の待機フレーム)
			if (_split_results[1].Equals("np"))
			{
				// "np" needs both the _n and _p assets, matching the NAME/CALLBACKNAME pair built
				// by the form class.
				_param.Add(_split_results [0] + "_n");
				_param.Add(_split_results [0] + "_p");
				//0,演出ID,待機(演出UIを配置&特殊データを流し込む)
			}
			else if (_split_results[1].Equals("n"))
			{
				_param.Add(_split_results [0] + "_n");
				//1,00常設演出ID,10(演出UIを配置&00常設の演出を流し込む)
			}
			else if (_split_results[1].Equals("p"))
			{
				_param.Add(_split_results [0] + "_p");
			}
		}
	}

	//でりちんこ辞書追加
	private void analyzeBullData(cs_pachislotmovie_data_xml xml_data)
	{
		string bull_str = xml_data.SP_EVENT_PARAM2;
		// Matches the pair that cs_pachislot_movie_form.analyzeBullData builds, so those assets
		// are listed as well.
		_param.Add(bull_str + "_idle");
		_param.Add(bull_str + "_def");
	}
}
