/*
 * Builds and drives an in-game tournament panel with a six-row leaderboard, a countdown bar,
 * prize-pool labels, a lucky-star bonus badge and a closing curtain. Server data arrives two ways:
 * observer notifications in V_OnNguiBridge (pool, remaining time, scores), and shared tournament
 * data that timeUpdate polls and hands to updateRank. _proc runs as a small state machine. It
 * moves from start to tournament through curtainUp and updateTimeBar, to pending when reported
 * time hits zero, and to closing when the pending countdown ends, where curtainDown resets every
 * row. The club-rank button flips every row between the personal and club views, changing the data
 * shown and how each row computes its prize. timeUpdate is public and is meant to run once per
 * frame; the clock only advances there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

public class cs_ngui_tournament_inGame : cs_ngui_base {

	/// <summary>
	/// Number of leaderboard rows built in V_Create. Rows are keyed 0..5 in _tournament_buf, and
	/// row 5 doubles as the player's own row when the player is not among the listed ranks.
	/// </summary>
	private const int	MAX_TOURNAMENT_RANK = 6;
    /// <summary>
    /// _proc starts at PROC_START and stays there until the first time update. After that it goes
    /// tournament, then pending, then closing. updateTimeBar puts it back to PROC_TOURNAMENT
    /// whenever a positive time arrives.
    /// </summary>
    private const int   PROC_START = -1;
    private const int   PROC_TOURNAMENT = 0;  //比賽中
    private const int   PROC_PENDING = 1;   //結算開始前
    private const int   PROC_CLOSING = 2;   //結算中
	/// <summary>
	/// timeUpdate adds frame time to _tempTime and acts once it reaches this value, so the shown
	/// clock drops by one each second.
	/// </summary>
	private const float	INTERVAL_TIME = 1.0f;
    /// <summary>
    /// Scales integer prize values from the XML table into multipliers of the pool, e.g. 2500 ×
    /// 0.0001 = 0.25, a quarter of the pool.
    /// </summary>
    private const float PRIZE_RATE = 0.0001f;
    /// <summary>
    /// Values of _btnrankofClub_type: NO shows the personal/lobby ranking in green, YES shows the
    /// club ranking in purple.
    /// </summary>
    private const int RANK_OF_CLUB_TYPE_NO = 0;
    private const int RANK_OF_CLUB_TYPE_YES = 1;
    /// <summary>
    /// Selects which bonus badge switchBonusRate shows: the plain tournament rate or the lucky-star
    /// rate.
    /// </summary>
    private const int BONUS_RATE_TYPE_NORMAL = 0;
    private const int BONUS_RATE_TYPE_LUCKYSTAR = 1;

	private GameObject			_btn_allPrizes;
	private GameObject			_btn_rankofClub;

	private GameObject			_obj_allPrizes;
	private GameObject			_obj_rank;
	private GameObject			_obj_selfFrame;
    private GameObject          _obj_selfEffectFrame;
    private GameObject          _obj_closing;

    /// <summary>
    /// One prize label per entry of _rankList. The array is sized in the constructor, filled in
    /// V_Create, and written by updatePrize at the same index.
    /// </summary>
    private UILabel[]           _all_label_prize;
    private UILabel				_clock_sec;
    private UILabel				_clock_sec_effect;
    private UILabel				_clock_secPending;
    private UILabel             _label_prizePool;
    private UISprite            _timeBar;
    private UISprite            _background;
    private UISprite            _background_top;

    /// <summary>
    /// Rank of the last row in the XML prize table. initPrizePercent sets it in the constructor,
    /// before V_Create copies it into every row; setPrize treats ranks above it as unpaid.
    /// </summary>
    private int                 _lastRank;
    /// <summary>
    /// Full round length in seconds; the time bar fill is remaining seconds divided by this value.
    /// </summary>
    private int                 _maxRunTime;
    /// <summary>
    /// Set by changeMode. When true, the limited game's curtain jumps to position instead of
    /// tweening.
    /// </summary>
    private bool                _isFull;         

    private UILabel             _label_bonusRate;
    private float               _bonusRate;
    
    private int                 _topicType;
    private int                 _gameId;
    private int                 _matchType;

    private int                 _btnrankofClub_type;

    /// <summary>
    /// Current state, one of the PROC_ constants.
    /// </summary>
    private int                 _proc = -1;
    private int                 _tournamentType = -1;
    /// <summary>
    /// Row index that holds the player's own entry. It starts at 5 and is set to -1 by
    /// resetTournament; score updates fall back to row 5 while it is -1.
    /// </summary>
    private int                 _selfPos = 5;
    /// <summary>
    /// Local position of the highlight frame for each row, filled in V_Create two units above each
    /// row and in front of it.
    /// </summary>
    private Vector3[]           _framePos = new Vector3[MAX_TOURNAMENT_RANK];

    /// <summary>
    /// Row wrappers keyed by row index in creation order. The loops over 0..Count-1 assume the keys
    /// run contiguously from 0.
    /// </summary>
    private Dictionary<int, Tournament_rankInfo> _tournament_buf = new Dictionary<int, Tournament_rankInfo>();
    /// <summary>
    /// Game buttons keyed by bet or table id; every lookup in this class checks ContainsKey before
    /// use.
    /// </summary>
    private Dictionary<int, cs_table_info>  _btn_game = new Dictionary<int, cs_table_info>();

    private int[]               _all_bet_id;

    /// <summary>
    /// Background tints: purple for the club view, green for the personal view. SwitchSpriteLine
    /// repeats the same RGB values for the row lines.
    /// </summary>
    private Color32 THEME_PURPLE = new Color32(145, 98, 192, 255);
    private Color32 THEME_GREEN = new Color32(79, 167, 1, 255);

    #region 自己的彩池資訊
    /// <summary>分數</summary>
    private double _score;
    /// <summary>自己的分數</summary>
    private double _selfScore;
    /// <summary>自己的公會排名</summary>
    private int _clubOfRank;
    /// <summary>公會的旋轉次數</summary>
    private int _spin;
    /// <summary>自己的旋轉次數</summary>
    private int _selfSpin;
    #endregion

	private GameObject			            _obj_tutorial;
    private GameObject			            _btn_closeTournamentTutorial;
    private UILabel			                _label_bonusRate_luckyStar;

    private GameObject			            _luckyStar_effect_frame;
    private GameObject			            _luckyStar_effect_rateBg;

    private GameObject                      _btn_luckyStar;

    private bool                            _isInBonus;
    private bool                            _isLuckyStarEffect;
    private float                           _luckyStarRate;

    /// <summary>
    /// Rank snapshots copied from the shared tournament data. updateRank sets both back to null at
    /// the end of each pass, so each snapshot is drawn at most once.
    /// </summary>
    private cs_tournament_rank_data[] _rank_ary_info;
    private cs_tournament_rank_data[] _rank_ary_info_in_club;



	/// <summary>
	/// Reads this tournament's settings from XML before the panel exists, and subscribes to
	/// tournament and lobby-table notifications. It then builds the prize tiers; _all_label_prize
	/// is sized from _rankList, so initPrizePercent has to run first.
	/// </summary>
	public cs_ngui_tournament_inGame(int tournamentType, int gameID)
        : base(false, false, null)
	{


        _prefabName = "tournament/new/panel_tournament_inGame";
        _pixelPerfect = false;

        _gameId = gameID;
		_tournamentType = tournamentType;
        _maxRunTime = cs_xml_data.getInstance.getTournamentRunTime(_tournamentType);
        _bonusRate = cs_xml_data.getInstance.getTournamentBonusRate(_tournamentType);
        _topicType = cs_xml_data.getInstance.getTournamentTopicType(_tournamentType);
        _matchType = cs_xml_data.getInstance.getTournamentType(_tournamentType);
        // Lucky-star multiplier; V_Create multiplies it by _bonusRate to label the lucky badge.
        _luckyStarRate = cs_xml_data.getInstance.getTournamentLuckystarRate();
        
		this.attachObesrvCb(TournamentObs.Instance);
		this.attachObesrvCb(LobbyTableObs.Instance);

        initPrizePercent();

        _all_label_prize = new UILabel[_rankList.Count];
	}

	public GameObject panelGo
	{
		get{ return this._panelGameObj; }
	}
    public int Proc
    {
        get { return _proc; }
    }

    public int BtnrankofClubType
    {
        get { return _btnrankofClub_type; }
    }

    public bool IsInBonus
    {
        get { return _isInBonus; }
    }

	/// <summary>
	/// Runs once the panel object exists. It binds every widget under the active topic child,
	/// builds the six leaderboard rows and the full prize list, then sets beCreate so timeUpdate
	/// starts working.
	/// </summary>
	protected override void V_Create()
	{
        // Only the child named TopicType_<_topicType> stays active; every other top-level child is
        // hidden. Every bind path below is prefixed with that same title.
        int num = _panelGameObj.transform.childCount;
        string title = "TopicType_" + _topicType.ToString();
        for (int i = 0; i < num; i++)
        {
            GameObject panel = _panelGameObj.transform.GetChild(i).gameObject;
            if (panel.name != title)
                panel.SetActive(false);
        }

        _btn_allPrizes = bindGameObject(title + "/button_allPrizes");
        _btn_rankofClub = bindGameObject(title + "/button_rankofClub");

        _background = _panelGameObj.transform.Find(title + "/panel_rank/background").gameObject.GetComponent<UISprite>();
        _background_top = _panelGameObj.transform.Find(title + "/panel_rank/background_top").gameObject.GetComponent<UISprite>();
        
        _background.color = THEME_GREEN;
        _background_top.color = THEME_GREEN;


        // With the button disabled, _btnrankofClub_type never leaves RANK_OF_CLUB_TYPE_NO, and the
        // score handler and GetRealScore take their personal or lobby branches.
        if (_matchType == 1 || cs_main.getInstance.getCC.myClub.club_id == 0)
        {
            //閉鎖淘汰賽: 不可切換，固定看個人排行          大廰: 不可切換，固定看個人排行
            _btn_rankofClub.GetComponent<UIButton>().isEnabled = false;
        }

        _obj_allPrizes = bindGameObject(title + "/panel_allPrizes");
        _obj_closing = bindGameObject(title + "/panel_closing/content");
        _label_prizePool = bindLabel(title + "/panel_rank/Label_prizePool");

        _obj_rank = bindGameObject(title + "/panel_rank/list_anchor");
        _obj_selfFrame = bindGameObject(title + "/panel_rank/list_anchor/Sprite_frame");
        _obj_selfEffectFrame = bindGameObject(title + "/panel_rank/list_anchor/Sprite_frame_effect");
        _obj_selfFrame.SetActive(false);
        _obj_selfEffectFrame.SetActive(false);

        _label_bonusRate = bindLabel(title + "/panel_rank/Sprite_bonus/Label_bonusRate");
        _label_bonusRate.text = "x " + _bonusRate.ToString();
        
        // A rate of 1 or less hides the normal bonus badge's parent at this point; a rate above 1
        // leaves it as the prefab has it.
        if (_bonusRate > 1)
        {
            GameObject temp = bindGameObject(title + "/panel_rank/TimeBar");
            if (temp != null)
            {
            }
        } else {
            _label_bonusRate.gameObject.transform.parent.gameObject.SetActive(false);
        }


        _btn_luckyStar = bindGameObject(title + "/panel_rank/Sprite_bonus_luckyStar");
        _luckyStar_effect_frame = bindGameObject(title + "/panel_rank/Sprite_bonus_luckyStar/Sprite_timeBar_effect");
        _luckyStar_effect_rateBg = bindGameObject(title + "/panel_rank/Sprite_bonus_luckyStar/Sprite_bonusBg_effect");
        _label_bonusRate_luckyStar = bindLabel(title + "/panel_rank/Sprite_bonus_luckyStar/Label_bonusRate");
        // Rounded to one decimal place, e.g. a 1.25 bonus with a 1.5 lucky rate gives 1.875, shown
        // as "x1.9".
        _label_bonusRate_luckyStar.text = "x" + Math.Round(_bonusRate * _luckyStarRate, 1);
        // Puts the normal badge up and the lucky badge down, and clears _isLuckyStarEffect.
        switchBonusRate(BONUS_RATE_TYPE_NORMAL);



        _clock_sec = bindLabel(title + "/panel_rank/TimeBar/Label_time");
        _clock_sec_effect = bindLabel(title + "/panel_rank/TimeBar/Label_time_effect");
        _clock_secPending = bindLabel(title + "/panel_rank/TimeBar/Label_timePending");
        _clock_secPending.transform.gameObject.SetActive(false);


        _timeBar = bindSprite(title + "/panel_rank/TimeBar/Sprite_timeBar");
        // With _tempTime at 1.0, the first tick after _curTime becomes non-negative fires on the
        // next frame instead of one second later.
        _timeBar.fillAmount = 1;
        _tempTime = 1.0f;
        _clock_sec.text = "0:00:00";
        _clock_sec_effect.text = "9";
        // The large countdown label stays hidden until fewer than ten seconds remain; timeUpdate
        // swaps it in for the clock text.
        _clock_sec_effect.transform.gameObject.SetActive(false);



        string path = "_prefab/ngui/tournament/new/info_tournament_rank";

		// Loads and places one row prefab per rank slot. A slot whose prefab fails to load gets no
		// row and no _tournament_buf entry.
		for (int i=0; i<MAX_TOURNAMENT_RANK; i++)
		{
            GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
			if(prefab == null && GameConfig.DEBUG) Debug.LogError((string.Format("missing prefab: {0}", path)));

			if(prefab != null)
            {
				GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
				obj.transform.parent = _obj_rank.transform;
             
                // Rows are spaced 85 units apart from y = 160 downward: row 0 at 160, row 5 at
                // -265.
                int numY = 160 - i * 85;
				obj.transform.localPosition = new Vector3(-60, numY, -20);
				obj.transform.localScale = Vector3.one;

                Tournament_rankInfo item_unit = new Tournament_rankInfo(obj);
				// _lastRank was already set by initPrizePercent in the constructor, so each row
				// knows the lowest paid rank.
				item_unit.lastRank = _lastRank;
				item_unit.tournamentType = _tournamentType;

                _tournament_buf.Add(i, item_unit);

                // The frame sits two units above the row and at z -30, in front of the row at z
                // -20.
                _framePos[i] = new Vector3(0, numY+2, -30);

                if (GameConfig.DEBUG)
                    Debug.Log("_tournament_buf_key = " + i);
            }
		}

        path = "_prefab/ngui/tournament/new/info_tournament_prize";
        GameObject bg_pos = bindGameObject(title + "/panel_allPrizes/background");
        // Background height grows 60 per prize tier plus 90 of padding; three tiers give 270.
        bg_pos.GetComponent<UISprite>().height = ((60 * _rankList.Count)) + 90;

        GameObject anchor_pos = bindGameObject(title + "/panel_allPrizes/list_anchor");
        for (int i = 0; i < _rankList.Count;    i++ )
		{
            GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
            if (prefab == null && GameConfig.DEBUG) Debug.LogError((string.Format("missing prefab: {0}", path)));

            if (prefab != null)
            {
                GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                obj.transform.parent = anchor_pos.transform;
                obj.transform.localPosition = new Vector3(0, -75 - 60 * i, 0);
                obj.transform.localScale = Vector3.one;

                UILabel label_rank = obj.transform.Find("Label_rank").GetComponent<UILabel>();

                // Each tier label runs from its own rank up to one before the next tier's rank,
                // and the last tier runs to _lastRank. With _rankList [1,2,4] and _lastRank 10 the
                // labels read "1", "2~3" and "4~10".
                if (i != _rankList.Count - 1)
                {
                    int rank = _rankList[i];
                    int next_rank = _rankList[i + 1];
                    if ((next_rank - rank) == 1)
                    {
                        label_rank.text = rank.ToString();
                    }else{
                        label_rank.text = string.Format("{0}~{1}", rank, (next_rank-1));
                    }
                }else{
                    label_rank.text = string.Format("{0}~{1}", _rankList[i], _lastRank);
                }

                _all_label_prize[i] = obj.transform.Find("Label_prize").GetComponent<UILabel>();
            }
        }
        

        _obj_tutorial = bindGameObject(title + "/panel_tutorial");
        _btn_closeTournamentTutorial = bindGameObject(title + "/panel_tutorial/button_close");
        // The tutorial panel's visibility is decided by the "FirstTournamentSpin" flag; the close
        // button later completes that flag.
        GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstTournamentSpin", _obj_tutorial);

        // Lets timeUpdate begin rebuilding sprite animations and polling the shared tournament
        // data.
        beCreate = true;
        _obj_allPrizes.SetActive(false);

        setOrder(DefNguiOrder.TOURNAMENT_INGAME);
	}


    /// <summary>
    /// Index of the next row to flip. updateRank resets it to 0 before starting a new cascade.
    /// </summary>
    int animation_index = 0;

    /// <summary>
    /// Flips row animation_index to 80° on X over 0.3 s and then snaps it back. The snap tween's
    /// OnComplete calls this method again, so the six rows flip one after another and the chain
    /// stops past the last row.
    /// </summary>
    void updateAnimation()
    {
        if (animation_index < MAX_TOURNAMENT_RANK)
        {
            Sequence seq = new Sequence();
            seq.Append(HOTween.To(_tournament_buf[animation_index].getInstance.transform, 0.3f, new TweenParms().Prop("localRotation", new Vector3(80, 0, 0)).Ease(EaseType.Linear)));
            seq.Append(HOTween.To(_tournament_buf[animation_index].getInstance.transform, 0.0f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(updateAnimation)));
            seq.Play();

            animation_index++;
        }
    }


	/// <summary>
	/// Handles clicks only. It returns true for every click, whether or not a listed button
	/// matched, and false for any other event type.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
        {
			// Toggles the full prize list open or closed.
			if(e.fromGameObj.Equals(_btn_allPrizes))
            {
                if (_obj_allPrizes.activeSelf)
                {
                    _obj_allPrizes.SetActive(false);
                }else{
				    _obj_allPrizes.SetActive(true);
                }
			}
			else if(e.fromGameObj.Equals(_btn_rankofClub))
            {
                _obj_allPrizes.SetActive(false);

                // Flips every row's theme flag and recolours its line. The rows then pick
                // setPrizeInClub or setPrize on their next content or pool update.
                for (int i = 0; i < _tournament_buf.Count; i++)
                {
                    _tournament_buf[i].SetSpriteLine();
                    _tournament_buf[i].SwitchSpriteLine();
                }

                if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO)
                {
                    _btnrankofClub_type = RANK_OF_CLUB_TYPE_YES;

                    _background.color = THEME_PURPLE;
                    _background_top.color = THEME_PURPLE;

                    // Entering the club view redraws from the shared club ranking. It also sends
                    // an inTournament action with get_tournament_info_2 for this tournament type.
                    _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                    updateRank(_rank_ary_info_in_club);

                    //join tournament
                    cs_net_sender.getInstance.sendClientAction(
                            (uint)E_TournamentClientAction.inTournament,
                                 (int)E_Tournament_State.get_tournament_info_2,
                                     _tournamentType);
                }else{
                    _btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;

                    _background.color = THEME_GREEN;
                    _background_top.color = THEME_GREEN;

                    // Leaving the club view redraws from the shared personal ranking.
                    _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                    updateRank(_rank_ary_info);
                }

                // The button's children named type_0 and type_1 act as its two faces; only the one
                // matching the new mode stays active.
                string title = "type_" + _btnrankofClub_type.ToString();
                int num = e.fromGameObj.transform.childCount;
                for (int i = 0; i < num; i++)
                {
                    GameObject panel = e.fromGameObj.transform.GetChild(i).gameObject;
                    if (panel.name != title)
                        panel.SetActive(false);
                    else
                        panel.SetActive(true);
                }
            }
            else if(e.fromGameObj.Equals(_btn_closeTournamentTutorial))
            {
                // Marks the first-use flag complete, so the tutorial check in V_Create hides the
                // panel from then on.
                GMethod.CompleteFirstUse("FirstTournamentSpin", null);
                _obj_tutorial.SetActive(false);
            }
            else if (e.fromGameObj.Equals(_btn_luckyStar))
            {
                // Sends a testgame check action and raises IsCallMessage on the shared tournament
                // data.
                cs_net_sender.getInstance.sendClientAction(
                           (uint)E_TournamentClientAction.testgame,
                                      (int)E_Tournament_testgame.check,
                                          0);
                cs_main.getInstance.getTournamentData.IsCallMessage = true;
            }
            else
            {
                //點排名圖示    大頭貼彈性視窗   個人資料
                foreach (KeyValuePair<int, Tournament_rankInfo> kvp in _tournament_buf)
                {
                    // Matches the click against each row's face button.
                    if (e.fromGameObj.Equals(kvp.Value.btn_face))
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("touch accID = " + kvp.Value.acc_id);

                        // Person rows carry an account id with club id 0 and open a user profile.
                        // Club rows carry acc_id -1 with a club id and open a club profile.
                        if (kvp.Value.acc_id != -1 && kvp.Value.club_id == 0)
                        {
                            ArrayList al = new ArrayList();
                            al.Add(kvp.Value.acc_id);
                            CommonSubject.Instance.SubjectNotify((int)E_NotifyID.on_u_profile, al);
                        }

                        if (kvp.Value.acc_id == -1 && kvp.Value.club_id != 0)
                        {
                            ArrayList al = new ArrayList();
                            al.Add(kvp.Value.club_id);
                            ClubSubject.Instance.SubjectNotify((int)E_NotifyID.on_club_profile, al);
                        }
                    }
                }
            }
            return true;
		}
		return false;
	}




	/// <summary>
	/// Routes observer notifications. Tournament messages update the pool, clock, scores and rank
	/// messages; lobby-table messages update download and lock state on the game buttons.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
			switch(notify_kind)
			{
                case (int)E_NotifyID.tournament_time_update:       //比賽剩餘時間

                    // The args list is positional; each value is read at the index given by its
                    // enum and cast to its expected type.
                    int tournamentType = (int)args[(int)E.tournamentUpdateProrocl.Arg_TournamentType];
                    double prize = (double)args[(int)E.tournamentUpdateProrocl.Arg_POOL];
                    int time = (int)args[(int)E.tournamentUpdateProrocl.Arg_Time];

                    if (tournamentType == _tournamentType)
                    {
                        if (time < 10 && GameConfig.DEBUG)
                            Debug.LogError("更新彩池!! 時間 = " + time + ",  彩金 = " + prize);

                        // The pool labels refresh on every matching message, including the one
                        // that reports zero time.
                        updatePrize(prize);

				        // curtainUp runs before updateTimeBar because it checks _proc for the
				        // transition into PROC_TOURNAMENT, and updateTimeBar then sets that state.
				        // A time of 0 enters pending instead.
				        if(time != 0){
                            curtainUp();
                            updateTimeBar(time);
				        }else{
                            pending();
                        }
                    }
					break;
                case (int)E_NotifyID.tournament_score_update:      //更新比分
                    // Server scores for the player and the player's club, including lucky-star
                    // status and the flash flag.
                    double self_score = (double)args[(int)E_MSG_TYPE.score];
                    int self_spin = (int)args[(int)E_MSG_TYPE.spin];
                    int self_totalspin = (int)args[(int)E_MSG_TYPE.total_spin];
                    double club_score = (double)args[(int)E_MSG_TYPE.club_score];
                    int club_user_spin = (int)args[(int)E_MSG_TYPE.club_user_spin];
                    int club_user_total_spin = (int)args[(int)E_MSG_TYPE.club_user_total_spin];

                    bool luckyStatus = (bool)args[(int)E_MSG_TYPE.luckyTsatus];
                    bool luckyStatus_flash = (bool)args[(int)E_MSG_TYPE.luckyTsatus_flash];

                    double real_score = 0;
                    int real_spin = 0;
                    int real_total_spin = 0;

                    // Stored for GetRealScore and GetRealSpin, which updateRank reads when it
                    // rebuilds the player's own row.
                    _score = club_score;
                    _selfScore = self_score;

                    _spin = club_user_spin;
                    _selfSpin = self_spin;

                    // Lucky status selects special background music 10, otherwise -1.
                    if (luckyStatus)
                    {
                        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(10);
                    }else{
                        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
                    }


                    if (_gameId == 15)
                        cs_main.getInstance.getCsAudioM.playBGMusic(3);

                    _isInBonus = luckyStatus;
                    // The badge is switched only when the flash state differs from the current
                    // one, so repeated messages do not re-toggle it.
                    if (_isLuckyStarEffect != luckyStatus_flash)
                        switchBonusRate(luckyStatus_flash ? BONUS_RATE_TYPE_LUCKYSTAR : BONUS_RATE_TYPE_NORMAL);

                    // Picks the figures for the player's row. The club view uses the player's own
                    // numbers, match type 1 uses them as well, a clubless lobby player gets the
                    // club score with own spins, and a club member gets the club figures. When no
                    // branch matches, all three stay 0, and the row shows dashes for score and
                    // spins.
                    if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
                    {
                        real_score = self_score;
                        real_spin = self_spin;
                        real_total_spin = self_totalspin;
                    }else{
                        if (_matchType == 1)
                        {
                            //閉鎖淘汰賽
                            real_score = self_score;
                            real_spin = self_spin;
                            real_total_spin = self_totalspin;
                        }
                        else if (_matchType == 0 && cs_main.getInstance.getCC.myClub.club_id == 0)  
                        {
                            //大廰  且個人沒有公會
                            real_score = club_score;
                            real_spin = self_spin;
                            real_total_spin = club_user_total_spin;
                        }else if (cs_main.getInstance.getCC.myClub.club_id != 0)
                        {
                            //公會排名
                            real_score = club_score;
                            real_spin = club_user_spin;
                            real_total_spin = club_user_total_spin;
                        }        
                    }
                    // The highlight frame stays hidden until the first score or rank update.
                    if (!_obj_selfFrame.activeSelf)
                    {
                        _obj_selfFrame.SetActive(true);
                    }

                    // Writes into the player's row, or into row 5 after a reset has set _selfPos
                    // to -1, and moves the frame onto that row.
                    if (_selfPos != -1)
                    {
                        _tournament_buf[_selfPos].setScore(real_score);
                        _tournament_buf[_selfPos].setSpin(real_spin, real_total_spin);
                        _obj_selfFrame.transform.localPosition = _framePos[_selfPos];
                    }else{
                        _tournament_buf[5].setScore(real_score);
                        _tournament_buf[5].setSpin(real_spin, real_total_spin);
                        _obj_selfFrame.transform.localPosition = _framePos[5];
                    }

                    // While lucky status is on, the glow frame follows the highlight frame.
                    if (luckyStatus)
                    {
                        _obj_selfEffectFrame.SetActive(true);
                        _obj_selfEffectFrame.transform.localPosition = _obj_selfFrame.transform.localPosition;
                        // The sprite animation is restarted from its first frame only when it is
                        // not already running, so ongoing playback is not interrupted.
                        if (!_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().isActiveAndEnabled)
                        {
                            _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().ResetToBeginning();
                            _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().Play();
                        }
                    }else{
                        _obj_selfEffectFrame.SetActive(false);
                    }
                    break;
                case (int)E_NotifyID.on_slot_lobby_rank_msg:

                    // Passes the payload unchanged to the message queue, subject to the scene
                    // checks in showRankMsg.
                    showRankMsg(args);
                    break;
                
                case (int)E_NotifyID.nitify_luckyStar_flash_change:
                    // This notification forces the lucky-star badge on, whatever the current flash
                    // state.
                    switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
                    break;
			}
		}

		if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
			switch(notify_kind)
			{
			case (int)E_NotifyID.on_table_cacheDataDownload:        //下載 遊戲
                // Download messages carry an index that is first turned into a bet id; messages
                // for ids without a button are ignored.
                int slot_id = cs_xml_data.getInstance.getBetID((int)args[(int)E_MSG_TYPE.index]);
				if(!_btn_game.ContainsKey(slot_id)) 
					return;

                _btn_game[slot_id].setProgress((int)args[(int)E_MSG_TYPE.progress], (bool)args[(int)E_MSG_TYPE.check_downloaded]);
				break;
			case (int)E_NotifyID.on_table_cancelDownload:  //取消下載遊戲
                int slot_id1 = cs_xml_data.getInstance.getBetID((int)args[(int)E_MSG_TYPE.index]);
                if (!_btn_game.ContainsKey(slot_id1)) 
					return;
                
                _btn_game[slot_id1].setDownloadState(false);
				break;
			case (int)E_NotifyID.on_table_reCheckLockStatus:        //更新等級限鎖狀態
                // The lock-status message uses its index directly as the key, without the bet id
                // conversion used above.
                int table_id = (int)args[(int)E_MSG_TYPE.index];
                if (!_btn_game.ContainsKey(table_id))
					return;

                _btn_game[table_id].setUnlockLevel(false);

                // Once unlocked, a game whose cached asset version is current is shown as fully
                // downloaded.
                if (checkCacheData(table_id))
				{
                    _btn_game[table_id].setProgress(100, true);
				}

				break;
			case (int)E_NotifyID.on_tournament_btn_game_visible:
                // Add and visible messages both just activate an existing button's root; neither
                // one creates a button.
                setGameBtnVisible((int)args[(int)E_MSG_TYPE.index]);
				break;
			case (int)E_NotifyID.on_tournament_btn_game_add:	    //新增下載中的遊戲按鈕
                setGameBtnVisible((int)args[(int)E_MSG_TYPE.index]);
				break;
			}
		}
	}



    /// <summary>
    /// Hides both badges, then shows the one for type and records whether the lucky effect is on.
    /// An unknown type leaves both hidden and the flag unchanged.
    /// </summary>
    private void switchBonusRate(int type)
    {
        _label_bonusRate.transform.parent.gameObject.SetActive(false);
        _label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(false);

        if (type == BONUS_RATE_TYPE_NORMAL)
        {
            _isLuckyStarEffect = false;
            _label_bonusRate.transform.parent.gameObject.SetActive(true);
        }else if (type == BONUS_RATE_TYPE_LUCKYSTAR)
        {
            _isLuckyStarEffect = true;
            _label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the pool, hands it to every row, and fills the tier list with pool × tier multiplier.
    /// Values under 1000 are rounded to whole units through float: a 2000 pool at 0.1 gives 200,
    /// and a 500000 pool at 0.3 gives 150000, left as is.
    /// </summary>
    void updatePrize(double prize)
    {
        string cash = GMethod.conversionCash(prize, 1);
        _label_prizePool.text = string.Format(GMethod.getLocalizeString("404"), cash);


        for (int i = 0; i < _tournament_buf.Count; i++)
        {
            _tournament_buf[i].setPrizePool(prize);
        }


        //全彩池(各名次的獎金)
        for (int i = 0; i < _rankList.Count;    i++)
        {
            //彩池x名次獎金時間關卡係數
            double value = (double)(prize * _prizeList[i]);

            //彩池1000以下則干捨五入
            if (value < 1000)
                value = Mathf.Round((float)value);

            // Each tier label uses the same cash formatting as the pool.
            _all_label_prize[i].text = GMethod.conversionCash(value, 1);
        }
    }

    /// <summary>
    /// Seconds left on the shown clock. -1 means no time has arrived yet, and timeUpdate skips its
    /// clock logic.
    /// </summary>
    int _curTime = -1;
    float _tempTime = 0;

	/// <summary>
	/// Resyncs the local clock from the server only at 10 s or more, or on the first update from
	/// PROC_START. Below ten seconds the local per-second countdown runs uninterrupted, so the
	/// large countdown digits do not jump.
	/// </summary>
	void updateTimeBar(int sec)
	{
       if (sec >= 10)
        {
            resetTimeWord();
            _tempTime = 1.0f;
            _curTime = sec;
        }else if (_proc == PROC_START) {
            _tempTime = 1.0f;
            _curTime = sec;
        }
        if (_proc != PROC_TOURNAMENT)
            _proc = PROC_TOURNAMENT;
	}


    /// <summary>
    /// Redraws the six rows from a ranking array. A null array returns at once. The array is
    /// expected to hold at least one entry, with the player's entry last, and no more entries than
    /// there are rows, because entry i is drawn into row i.
    /// </summary>
    void updateRank(cs_tournament_rank_data[] info_data_array)
	{      
        if (info_data_array == null)
            return;
        
        //---copy array---
        cs_tournament_rank_data[] data_array = new cs_tournament_rank_data[info_data_array.Length];
        // Sorting works on a copy, so the shared array keeps its server order; GetClubRank and
        // GetClubScore still read the last element of that original.
        Array.Copy(info_data_array, data_array, info_data_array.Length);
        
        if (data_array == null)
            return;
        
        if(GameConfig.DEBUG)
            Debug.Log("更新玩家排行資訊_count = " + data_array.Length);
        //-------------------------------------------------------------------------------------------------------------
        //首先,server送過來的s_score_ary的最後一個肯定為自己的排名(如果有的話        可能在500名之內 但可能不在第一筆~第5筆)
        //-------------------------------------------------------------------------------------------------------------


        int self_Rank = data_array[data_array.Length - 1].Rank;

        // A non-zero self rank means the player is listed, and the whole copy is bubble-sorted by
        // ascending Rank, e.g. [3,7,1,2] becomes [1,2,3,7].
        if (self_Rank != 0)
        {
            for (int a = 0; a < data_array.Length; a++)
            {
                for (int b = 0; b < data_array.Length - 1 - a; b++)
                {
                    if (data_array[b].Rank > data_array[b + 1].Rank)
                    {
                        cs_tournament_rank_data temp = data_array[b];
                        data_array[b] = data_array[b + 1];
                        data_array[b + 1] = temp;
                    }
                }
            }
        }
        else
        {
            // A self rank of 0 means the player is unranked. Every entry except the last is
            // sorted, so the player's entry stays at the end: [3,1,2,0] becomes [1,2,3,0].
            for (int a = 0; a < data_array.Length - 1; a++)
            {
                for (int b = 0; b < data_array.Length - 2 - a; b++)
                {
                    if (data_array[b].Rank > data_array[b + 1].Rank)
                    {
                        cs_tournament_rank_data temp = data_array[b];
                        data_array[b] = data_array[b + 1];
                        data_array[b + 1] = temp;
                    }
                }
            }
        }

        // Clears every row first, so rows without a matching entry show dashes.
        for (int i = 0; i < _tournament_buf.Count; i++)
        {
            _tournament_buf[i].clean();
        }

        // Restarts the flip cascade from row 0 while the new content is written.
        animation_index = 0;
        updateAnimation();
        for (int i = 0; i < data_array.Length; i++)
        {
            // Every entry whose Rank equals the player's rank is treated as the player's own
            // entry.
            if (data_array[i].Rank == self_Rank)        //對應到自己排名
            {
                if (self_Rank != 0)
                {
                    //有在前500名之內
                    _selfPos = i;
                    // The player's row shows the live score and spins from the latest score
                    // message in place of the server snapshot. The values are written into the
                    // copy, not into the shared array.
                    data_array[i].Score = GetRealScore();
                    data_array[i].UsedSpins = GetRealSpin();
                    _tournament_buf[i].updateContent(data_array[i],  GetClubRank(), GetClubScore());
                    _tournament_buf[i].setSpin(data_array[i].UsedSpins, data_array[i].TotalSpins);
                }
                else
                {
                    //自己是不在前500名內
                    _selfPos = 5;
                    data_array[i].Score = GetRealScore();
                    data_array[i].UsedSpins = GetRealSpin();
                    // An unranked player is drawn into row 5 whatever index the entry has in the
                    // array.
                    _tournament_buf[5].updateContent(data_array[i], GetClubRank(), GetClubScore());        //最後那個空格存放自己的比分
                    _tournament_buf[5].setSpin(data_array[i].UsedSpins, data_array[i].TotalSpins);        
                }
            }
            else
            {
                //自己以外的人      直接取靜態的值
                _tournament_buf[i].updateContent(data_array[i],  GetClubRank(), GetClubScore());
                _tournament_buf[i].setSpin(data_array[i].UsedSpins, data_array[i].TotalSpins);
            }
        }


        if (!_obj_selfFrame.activeSelf)
        {
            _obj_selfFrame.SetActive(true);
        }

        // Moves both the highlight frame and the glow frame onto the player's row.
        _obj_selfFrame.transform.localPosition = _framePos[_selfPos];
        _obj_selfEffectFrame.transform.localPosition = _obj_selfFrame.transform.localPosition;
        
        //----------------------------------------------------------------
        _rank_ary_info = null;
        // Clears both snapshots, so GetClubRank and GetClubScore return 0 until timeUpdate copies
        // new data.
        _rank_ary_info_in_club = null;

        data_array = null;

        // Each redraw in the club view sends another request for club data.
        if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
        {
            //更新公會排行
            cs_net_sender.getInstance.sendClientAction(
                    (uint)E_TournamentClientAction.inTournament,
                         (int)E_Tournament_State.get_tournament_info_2,
                             _tournamentType);
        }
	}



    /// <summary>
    /// Compares the asset version listed in XML with the version stored in PlayerPrefs under
    /// "plate&lt;id&gt;.asset". A missing stored version (0) or an unknown listed version (-1)
    /// counts as not cached. Otherwise it is cached when new ≤ stored: new 3 / stored 3 gives true,
    /// new 4 / stored 3 gives false.
    /// </summary>
    public bool checkCacheData(int bet_id)
    {
        int plate_id = cs_xml_data.getInstance.getSlotID(bet_id);
        string filename = string.Format("plate{0}.asset", plate_id);

        //檢查新下載
        int newMinorVer = cs_xml_data.getInstance.getVer(filename);
        int curMinorVer = PlayerPrefs.GetInt(filename);
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}", newMinorVer, curMinorVer));
        }

        if (curMinorVer == 0 || newMinorVer == -1)
            return false;

        if (newMinorVer <= curMinorVer) 
            return true;

        return false;
    }



	/// <summary>
	/// Activates the root of an existing game button and does nothing for an unknown index.
	/// </summary>
	public void setGameBtnVisible(int index)
	{
		if(_btn_game.ContainsKey(index))
		{
			_btn_game[index].root.SetActive(true);
		}
	}



    /// <summary>
    /// Marks queued auto-download slots as downloading. The loop stops at the first slot whose bet
    /// id has no button, and later slots are not visited.
    /// </summary>
    private void checkReadyWebDownload()
    {
        int[] autoDownArray =  cs_main.getInstance.getCsAM.getDownloadSlotId();
        for(int i=0; i<autoDownArray.Length; i++)
        {
            int table_id = cs_xml_data.getInstance.getBetID(autoDownArray[i]);
            if (!_btn_game.ContainsKey(table_id))
                break;

            _btn_game[table_id].setDownloadState(true);
        }
    }



    /// <summary>
    /// Set at the end of V_Create; the widget work in timeUpdate waits for it.
    /// </summary>
    private bool beCreate = false;
    /// <summary>
    /// Per-frame driver. It first consumes any ranking update left in the shared tournament data
    /// for this tournament type, then advances the one-second clock according to _proc.
    /// </summary>
    public void timeUpdate()
    {
        if (beCreate)
        {
            // Sprite animations with zero frames rebuild their sprite lists here, once the atlas
            // has their frames.
            if (_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
                _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
            if (_luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
                _luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
            if (_luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
                _luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();


            // A pending update is recognised by the shared data's tournamentType matching this
            // panel; both fields are set to -1 afterwards, so each update is processed once.
            if (cs_main.getInstance.getTournamentData != null && cs_main.getInstance.getTournamentData.tournamentType == _tournamentType)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("inGame_________更新排行~~~tournamentTime = " + cs_main.getInstance.getTournamentData.tournamentTime + "_proc = " + _proc);

                // Time at or below zero counts as final results. They are taken and the closing
                // text shown only while pending; in any other state the snapshots stay null and
                // updateRank below returns at once.
                if (cs_main.getInstance.getTournamentData.tournamentTime <= 0)
                {
                    if (_proc == PROC_PENDING)
                    {
                        _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                        _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                        finalRankResultUI();
                    }
                }
                else if (_proc != PROC_CLOSING)
                {
                    // During the round the latest rankings are copied, unless the panel is already
                    // closing.
                    _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                    _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                }

                cs_main.getInstance.getTournamentData.tournamentType = -1;
                cs_main.getInstance.getTournamentData.tournamentTime = -1;


                // Redraws with whichever snapshot matches the current view.
                if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO)
                {
                    this.updateRank(_rank_ary_info);
                }else if(_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES){
                    this.updateRank(_rank_ary_info_in_club);
                }
                
                TournamentSubject.Instance.SubjectNotify((int)E_NotifyID.on_tournament_updateEnd, null);
            }
        }


        // Nothing on the clock moves until a time update has set _curTime.
        if (_curTime < 0)
            return;

        _tempTime += Time.deltaTime;

        // Resetting to 0 instead of subtracting means time beyond one second in a slow frame is
        // dropped.
        if (_tempTime >= INTERVAL_TIME)
        {
            _tempTime = 0;


            switch (_proc)
            {
                //比賽進行中
                case PROC_TOURNAMENT:
                    if (_curTime >= 0)
                    {
                        // The bar is updated before the decrement, so it shows the second being
                        // counted.
                        setTimeBar(_curTime, _maxRunTime);

                        //10秒以上正常顯示時鐘 十秒以下顯示倒數數字
                        if (_curTime >= 10)
                        {
                            _clock_sec.transform.gameObject.SetActive(true);
                            _clock_sec_effect.transform.gameObject.SetActive(false);
                            _clock_sec.text = GMethod.getTimeFromSec(_curTime);
                        }
                        else
                        {
                            _clock_sec.transform.gameObject.SetActive(false);
                            _clock_sec_effect.transform.gameObject.SetActive(true);
                            _clock_sec_effect.text = "" + _curTime;


                            // Each digit grows to triple size over one second and then snaps back
                            // to normal for the next digit.
                            Sequence seq = new Sequence();
                            seq.Append(HOTween.To(_clock_sec_effect.transform, 1, new TweenParms().Prop("localScale", new Vector3(3, 3, 1))));
                            seq.Append(HOTween.To(_clock_sec_effect.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
                            seq.Play();
                        }
                        _curTime--;
                    }
                    else 
                    {
                        _timeBar.fillAmount = 0;
                    }
                    break;
                //時間到 等待最終結算
                case PROC_PENDING:
                    
                    // Counts down the seven pending seconds set by pending(). The tick after
                    // reaching 0 drops the curtain, about eight seconds after pending starts.
                    if (_curTime > 0)
                    {
                        _curTime--;
                    }
                    else
                    {
                        curtainDown();
                    }
                    break;
                //閉幕
                case PROC_CLOSING:
                    break;

            }
        }


    }







    /// <summary>
    /// Fill is cur / max on floats, so integer arguments do not truncate. 30/120 = 0.25 turns red,
    /// 40/120 ≈ 0.333 turns yellow, 90/120 = 0.75 turns green.
    /// </summary>
    private void setTimeBar(float cur, float max)
    {
        _timeBar.fillAmount = cur / max;

        if (_timeBar.fillAmount < 0.33f)
        {
            _timeBar.color = Color.red;
        }
        else if (_timeBar.fillAmount < 0.66f)
        {
            _timeBar.color = Color.yellow;
        }
        else if (_timeBar.fillAmount <= 1)
        {
            _timeBar.color = Color.green;
        }
    }

    /// <summary>
    /// A full red bar marks the final results phase.
    /// </summary>
    private void setTimeBar_finalResults()
    {
        _timeBar.fillAmount = 1;
        _timeBar.color = Color.red;
    }



	/// <summary>
	/// Acts only on the transition into the tournament state. It lifts the closing curtain to y
	/// 710, tweened or instant depending on game kind, bonus state and _isFull, then re-shows the
	/// lucky badge if the shared lucky state is pending.
	/// </summary>
	private void curtainUp()
	{
        if (_proc != PROC_TOURNAMENT)
        {
			if (GameConfig.DEBUG)
			{
				Debug.Log("開幕!!!!!!!!!!!!!!!");
			}

            // In the limited game the curtain jumps instead of tweening while the game is in its
            // bonus or the panel is in full mode.
            if (_gameId == (int)E_GameKind.GAME_KIND_ID_LIMITED)
            {
                if (!cs_main.getInstance.getCsGc.isInBonus && !_isFull)
                {
                    TweenPosition tween = TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 710, _obj_closing.transform.localPosition.z));
                    tween.method = UITweener.Method.EaseOut;
                }
                else
                {
                    _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
                }
            }
            else if (_gameId == (int)E_GameKind.GAME_KIND_ID_HORSERACE)
            {
                // The horse-race game places the curtain without a tween.
                _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
            }
            else
            {
			    TweenPosition tween = TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 710, _obj_closing.transform.localPosition.z));
			    tween.method = UITweener.Method.EaseOut;
            }
            int LuckyStarState = cs_main.getInstance.getTournamentData.LuckyStarState;
            if (LuckyStarState == (int)E_Tournament_LuckyState.Lucky_PENDING)
                switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
        }
	}

    /// <summary>
    /// Runs once on entering pending. It empties the bar, swaps the clock for a blinking pending
    /// label and starts a seven-second local countdown. It also ends any lucky-star music and glow.
    /// </summary>
    private void pending()
    {
        if (_proc != PROC_PENDING)
        {
			if (GameConfig.DEBUG)
			{
				Debug.Log("!!!!!!!!!!!!!!!!pending pending pending!!!!!!!!!!!!!!!");
			}


            setTimeBar(0, _maxRunTime);

            _clock_sec.transform.gameObject.SetActive(false);
            _clock_sec_effect.transform.gameObject.SetActive(false);
            _clock_secPending.transform.gameObject.SetActive(true);

            _clock_secPending.GetComponent<UILabel>().color = Color.red;
            _clock_secPending.GetComponent<UILabel>().effectColor = Color.red;
            _clock_secPending.text = string.Format(GMethod.getLocalizeString("285"));
            // Loops forever between the set colour and transparent white; finalRankResultUI kills
            // this tween before recolouring the label.
            HOTween.To(_clock_secPending, 0.5f,
                new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Loops(-1, LoopType.Yoyo));


            _proc = PROC_PENDING;


            // Picked up by the PROC_PENDING branch of timeUpdate, which drops the curtain once it
            // reaches zero.
            _curTime = 7;


            _isInBonus = false;
            cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
            _obj_selfEffectFrame.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the pending display into the final results display: it stops the blink, closes the
    /// prize list, fills the bar red and sets yellow result text. _proc is left as it is.
    /// </summary>
    private void finalRankResultUI()
    {
        if (GameConfig.DEBUG)
            Debug.Log("顯示最終排行的UI變化!!!!!!!!!!!!!!!!!!!");

        //除了開幕 閉幕動作之外 以下是繼續顯示剩餘結算中畫面
        HOTween.Kill(_clock_secPending);
        closeOtherPanel();

        setTimeBar_finalResults();


        _clock_secPending.GetComponent<UILabel>().color = Color.yellow;
        _clock_secPending.GetComponent<UILabel>().effectColor = Color.yellow;
        _clock_secPending.text = string.Format(GMethod.getLocalizeString("286"));
	}


    /// <summary>
    /// 在遊戲畫面滾出排名訊息
    /// </summary>
    /// <param name="rank">排名</param>
    /// <param name="prize">獎金</param>
    private void showRankMsg(int rank, double prize)
    {
        // bonus rank not enable 
        if (_gameId == (int)E_GameKind.GAME_KIND_ID_LIMITED && cs_main.getInstance.getCsGc.isInBonus)
            return;
        // Rank messages are dropped during the limited game's bonus, and for horse racing while
        // its race or loading scene is active.
        if(_gameId == (int)E_GameKind.GAME_KIND_ID_HORSERACE)
        {
            if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") || cs_main.getInstance.getPM.scene_name.Equals("_Loading"))
                return;
        }
        
        // The payload order is tournament type, rank, prize.
        ArrayList arrAL = new ArrayList();
        arrAL.Add(_tournamentType);
        arrAL.Add(rank);
        arrAL.Add(prize);
        cs_main.getInstance.getCsMM.addMessage((int)(int)E_MSG_ID.TOURNAMENT_RANK, arrAL, MsgUniqueType.TOURNAMENT);
    }

    /// <summary>
    /// Same suppression rules as the other overload, but the payload from the notification is
    /// forwarded unchanged.
    /// </summary>
    private void showRankMsg(ArrayList content)
    {
        // bonus rank not enable 
        if (_gameId == (int)E_GameKind.GAME_KIND_ID_LIMITED && cs_main.getInstance.getCsGc.isInBonus)
            return;
        if (_gameId == (int)E_GameKind.GAME_KIND_ID_HORSERACE)
        {
            if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") || cs_main.getInstance.getPM.scene_name.Equals("_Loading"))
                return;
        }

        cs_main.getInstance.getCsMM.addMessage((int)(int)E_MSG_ID.TOURNAMENT_RANK, content, MsgUniqueType.TOURNAMENT);
    }

    /// <summary>
    /// Runs once on entering closing. It resets every row and the clock, then lowers the curtain to
    /// y 0 and notifies tournament_close.
    /// </summary>
    private void curtainDown()
    {
        if (_proc != PROC_CLOSING)
        {
			if (GameConfig.DEBUG)
			{
				Debug.Log("閉幕!!!!!!!!!!!!!!!");
			}


            _proc = PROC_CLOSING;


            // The reset runs before the curtain moves, so rows and clock are already blank when
            // the curtain starts down.
            resetTournament();

            if (_gameId == (int)E_GameKind.GAME_KIND_ID_LIMITED)
            {
                if (!cs_main.getInstance.getCsGc.isInBonus && !_isFull)
                {
                    TweenPosition tween = TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z));
                    tween.method = UITweener.Method.EaseOut;
                }
                else
                {
                    _obj_closing.transform.localPosition = new Vector3(0, 0, _obj_closing.transform.localPosition.z);
                }
            }
            else if (_gameId == (int)E_GameKind.GAME_KIND_ID_HORSERACE)
            {
                // In horse racing the curtain is placed at y 710, the same position curtainUp
                // uses.
                _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
            }
            else
            {
			    TweenPosition tween = TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z));
			    tween.method = UITweener.Method.EaseOut;
            }

            TournamentSubject.Instance.SubjectNotify((int)E_NotifyID.tournament_close, null);
        }
    }

	/// <summary>
	/// Returns the panel to its initial look for the next round. Rows are reinitialised in the
	/// personal view, the player marker is removed, the clock and bar go back to full, and the club
	/// toggle returns to type_0 with the green theme.
	/// </summary>
	private void resetTournament()
	{
        closeOtherPanel();

        for (int i = 0; i < _tournament_buf.Count; i++)
        {
            _tournament_buf[i].reSet();

            // Forces each row's flag to the personal view instead of toggling it, so every row
            // ends up in the same mode.
            _tournament_buf[i].SetSpriteLine(false);
            _tournament_buf[i].SwitchSpriteLine();
        }
        
        
        // -1 makes later score updates fall back to row 5 until updateRank finds the player again.
        _selfPos = -1;
        _obj_selfFrame.SetActive(false);
        _obj_selfEffectFrame.SetActive(false);
                
        resetTimeWord();
        // The clock shows the full run time until the next server time arrives.
        _curTime = _maxRunTime;
        setTimeBar(_maxRunTime, _maxRunTime);

        switchBonusRate(BONUS_RATE_TYPE_NORMAL);

        _btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;

        _background.color = THEME_GREEN;
        _background_top.color = THEME_GREEN;

        string title = "type_" + _btnrankofClub_type.ToString();
        int num = _btn_rankofClub.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            GameObject panel = _btn_rankofClub.transform.GetChild(i).gameObject;
            if (panel.name != title)
                panel.SetActive(false);
            else
                panel.SetActive(true);
        }

        // Clears the shared club ranking, so the next round cannot draw the previous round's club
        // data.
        cs_main.getInstance.getTournamentData.tournamentRankInfoInClub = null;
	}


    /// <summary>
    /// Restores normal clock text, hiding the countdown digits and the pending label.
    /// </summary>
    void resetTimeWord()
    {
        if (!_clock_sec.transform.gameObject.activeSelf)
            _clock_sec.transform.gameObject.SetActive(true);
        if (_clock_sec_effect.transform.gameObject.activeSelf)
            _clock_sec_effect.transform.gameObject.SetActive(false);
        if (_clock_secPending.transform.gameObject.activeSelf)
            _clock_secPending.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Releases the two toggle buttons and hides the prize list if it is open.
    /// </summary>
    private void closeOtherPanel()
    {
        SetPress(_btn_allPrizes, false);
        SetPress(_btn_rankofClub, false);
        
        if (_obj_allPrizes.activeSelf)
            _obj_allPrizes.SetActive(false);
    }



    /// <summary>
    /// Full mode moves the panel to y -1000 and normal mode puts it back at the origin; both use
    /// the panel's draw order as z. The flag also makes curtain moves instant in the limited game.
    /// </summary>
    public void changeMode(bool isFull)
    {
        _isFull = isFull;

        if (isFull)
            this._panelGameObj.transform.localPosition = new Vector3(0, -1000, DefNguiOrder.TOURNAMENT_INGAME);
        else
            this._panelGameObj.transform.localPosition = new Vector3(0, 0, DefNguiOrder.TOURNAMENT_INGAME);
    }


    /// <summary>
    /// Reads Rank from the last element of the personal snapshot, the player's own entry by the
    /// server ordering noted in updateRank. It returns 0 when there is no snapshot. This holds
    /// whichever array updateRank was given.
    /// </summary>
    public int GetClubRank()
    {
        if (_rank_ary_info == null)
            return 0;
        return (int)_rank_ary_info[_rank_ary_info.Length - 1].Rank;
    }

    /// <summary>
    /// Score of the same last entry, or 0 when there is no snapshot.
    /// </summary>
    public double GetClubScore()
    {
        if (_rank_ary_info == null)
            return 0;
        return (double)_rank_ary_info[_rank_ary_info.Length - 1].Score;
    }




    public void SetPress(GameObject btn, bool isPress)
    {
    }


    /// <summary>
    /// Parallel lists: starting rank and pool multiplier for each prize tier whose payout differs
    /// from the previous rank's.
    /// </summary>
    private List<int>             	_rankList = new List<int>();
    private List<float>             _prizeList = new List<float>();

    /// <summary>
    /// Collapses the XML prize table into tiers. Take rows (1,3000), (2,2000), (3,2000), (4,1000),
    /// (10,…). Row 0 adds rank 1 at 0.3, rank 2 differs and adds 0.2, rank 3 repeats and is
    /// skipped, rank 4 adds 0.1, and the last row only sets _lastRank = 10. A one-row table takes
    /// the first branch and leaves _lastRank at 0.
    /// </summary>
    private void initPrizePercent()
    {
        cs_tournament_prize_xml[] tournamentPrizeData = cs_xml_data.getInstance.getTournamentPrizeData(_tournamentType);

        if (tournamentPrizeData != null)
        {
            if(GameConfig.DEBUG)
                Debug.Log("_tournamentType = " + _tournamentType + ",   xmlData_count = " + tournamentPrizeData.Length);

            for (int i = 0; i < tournamentPrizeData.Length; i++)
            {
                if (i == 0)
                {
                    _rankList.Add(tournamentPrizeData[i].getRank);
                    _prizeList.Add(tournamentPrizeData[i].getPrize * PRIZE_RATE);

                    if (GameConfig.DEBUG)
                        Debug.LogError("第一筆:"+tournamentPrizeData[i].getRank + ",  prize = " + tournamentPrizeData[i].getPrize*PRIZE_RATE);
                }
                else if (i == tournamentPrizeData.Length - 1)
                {
                    _lastRank = tournamentPrizeData[i].getRank;
                    if (GameConfig.DEBUG)
                        Debug.LogError("最後一筆名次:" + tournamentPrizeData[i].getRank);
                }
                else
                {
                    int prize_1 = tournamentPrizeData[i].getPrize;
                    int prize_0 = tournamentPrizeData[i-1].getPrize;
                    if (prize_1 != prize_0)
                    {
                        _rankList.Add(tournamentPrizeData[i].getRank);
                        _prizeList.Add(tournamentPrizeData[i].getPrize * PRIZE_RATE);
                    }
                }
            }
        }
    }



    /// <summary>
    /// The personal view returns the club-level score from the last score message, and the club
    /// view returns the player's own score. Any other mode gives -1.
    /// </summary>
    public double GetRealScore()
    {
        if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO)
        {
            return _score;
        }
        else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
        {
            return _selfScore;
        }
        return -1;
    }

    /// <summary>
    /// Match type 1 always uses the player's own spins. Otherwise the personal view uses the
    /// club-user spin count and the club view the player's own; any other mode gives -1.
    /// </summary>
    public int GetRealSpin()
    {
        if (_matchType == 1)
        {
            return _selfSpin;
        }
        else
        {
            if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO)
            {
                return _spin;
            }
            else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
            {
                return _selfSpin;
            }
        }
        return -1;
    }

    /// <summary>
    /// Only horse racing changes the layout, moving the prize list to x 495 and narrowing it to 85
    /// % width.
    /// </summary>
    public void setAllPrizes(int _gameTable)
    {
        switch (_gameTable)
        {
            default:
                break;
            case (int)E_GameKind.GAME_KIND_ID_HORSERACE:
                _obj_allPrizes.transform.localPosition = new Vector3(495, _obj_allPrizes.transform.localPosition.y, _obj_allPrizes.transform.localPosition.z);
                _obj_allPrizes.transform.localScale = new Vector3(0.85f, _obj_allPrizes.transform.localScale.y, _obj_allPrizes.transform.localScale.z);
                break;
        }
    }


    /// <summary>
    /// Wraps one leaderboard row prefab. It holds the row's widgets and the identity of the player
    /// or club shown, and formats rank, score, spins and prize. Its theme flag decides whether the
    /// prize is the personal rank payout or a club share.
    /// </summary>
    private class Tournament_rankInfo
    {
        private GameObject ui_altas_obj = null;
        private UIAtlas ui_altas = null;

        /// <summary>
        /// Atlas bundle used for the top-three rank sprites; init fetches it from the asset
        /// manager.
        /// </summary>
        private string ui_altas_name = "_tournament_ingame_2dui";


        private GameObject             	_btn_face;
        private GameObject              _instance;

        private int                     _acc_id;
        private uint                    _club_id;
        private int                     _lastRank;
        private int						_tournamentType;

        private cs_rank_payer_info              _playerInfo;
        private cs_tournament_rank_data         _dataInfo;

        private GameObject             _clubFlag;

        //頭像
        private GameObject             _face;
        //灰底
        private GameObject             _bg;
        //右邊的灰底
        private GameObject             _bg_face;
        //左邊的灰底
        private GameObject             _btn_face_bg;

        //獎金
        private UILabel   			    _label_gold;
        private UILabel   			    _label_score;
        private UILabel                 _label_spin;
        private GameObject             	_obj_rank;

        //排名顯示
        private UILabel                 _label_rank;
        //排名條
        private UISprite                _sprite_line;


        //固定的獲獎名次
        private int _rank		    = 0;
        //總彩池
        private double _prizePool  = 0;

        /// <summary>
        /// False for the personal view and true for the club view; it picks the prize formula and
        /// the line colour.
        /// </summary>
        private bool _themesprite   = false;

        /// <summary>
        /// Total club score used as the denominator in setPrizeInClub.
        /// </summary>
        private double _totalScore = 0;

        /// <summary>自己的公會排名</summary>
        private int _clubrank = 999;


        /// <summary>
        /// 是否在luckystrt中
        /// </summary>
        private bool _isInBonus;



		/// <summary>
		/// Finds every child widget by a fixed path inside the row prefab, then runs init to blank
		/// the row.
		/// </summary>
		public Tournament_rankInfo(GameObject obj)
		{
			_instance = obj;
            _btn_face = obj.transform.Find("button_face").gameObject;
            _btn_face_bg = _btn_face.transform.Find("background").gameObject;
            _face = _btn_face.transform.Find("face").gameObject;
            _clubFlag = _btn_face.transform.Find("obj_club_flag").gameObject;
            _bg = obj.transform.Find("background/bg_gray").gameObject;
            _bg_face = obj.transform.Find("background/face").gameObject;
            _label_gold = obj.transform.Find("label_prize").GetComponent<UILabel>();
            _label_score = obj.transform.Find("label_score").GetComponent<UILabel>();
            _label_spin = obj.transform.Find("label_spin").GetComponent<UILabel>();
            _obj_rank = obj.transform.Find("rank/Sprite").gameObject;
            _label_rank = obj.transform.Find("rank/Label").GetComponent<UILabel>();
            _sprite_line = obj.transform.Find("Sprite_line").GetComponent<UISprite>();


            this.init();
        }


        public GameObject btn_face
        {
            get { return _btn_face; }
        }

        public GameObject getInstance
        {
            get { return _instance; }
        }

        public int acc_id
        {
            get { return _acc_id; }
        }

        public uint club_id
        {
            get { return _club_id; }
        }

        public int lastRank
        {
            get { return _lastRank; }
            set { _lastRank = value; }
        }

        public int tournamentType
        {
            get { return _tournamentType; }
            set { _tournamentType = value; }
        }

        public cs_rank_payer_info playerInfo
        {
            get { return _playerInfo; }
        }

        public cs_tournament_rank_data dataInfo
        {
            get { return _dataInfo; }
        }




		/// <summary>
		/// Blanks the row and assigns the rank sprite atlas. If the atlas bundle is missing it logs
		/// and returns before any label is set, leaving the row as the prefab had it.
		/// </summary>
		private void init()
		{
            ui_altas_obj = cs_main.getInstance.getCsAM.getUIAssetbundle(ui_altas_name);
            if (ui_altas_obj == null)
            {
                Debug.LogError("未知的UI : " + ui_altas_name);
                return;
            }
            ui_altas = ui_altas_obj.GetComponent<UIAtlas>();
			
            _playerInfo = null;
            _dataInfo = null;
			_acc_id  = -1;
			_rank = 0;
            _isInBonus = false;

			// Unlike clean, init also resets the prize label and the bonus flag.
			string emptyStr = "-------";
			_label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);

			_label_score.text = string.Format(GMethod.getLocalizeString("406"), emptyStr);
            _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", emptyStr);

			//文字star
            _obj_rank.GetComponent<UISprite>().atlas = ui_altas;
			_obj_rank.SetActive(false);
            _label_rank.transform.gameObject.SetActive(false);

			//圖片star
            _btn_face.SetActive(false);
            _face.SetActive(false);
            _clubFlag.SetActive(false);
            _bg.SetActive(false);

            SwitchSpriteLine();

            /// <summary>
            /// 如果目前右方有連到個人圖示
            /// </summary>
            _bg_face.SetActive(true);
            _btn_face_bg.SetActive(true);
		}

		/// <summary>
		/// Blanks identity, rank, score and spins for a redraw. It leaves the prize label, the
		/// atlas and the theme flag alone; updateContent or setPrizePool fills the prize again.
		/// </summary>
		public void clean()
		{
            _playerInfo = null;
            _dataInfo = null;
            _acc_id  = -1;
			_rank = 0;
			
			string emptyStr = "--------";
			_label_score.text = string.Format(GMethod.getLocalizeString("406"), emptyStr);
            _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", emptyStr);

			//文字star
			_obj_rank.SetActive(false);
            _label_rank.transform.gameObject.SetActive(false);

			//圖片star
			_btn_face.SetActive(false);
            _face.SetActive(false);
            _clubFlag.SetActive(false);
			_bg.SetActive(false);

            /// <summary>
            /// 如果目前右方有連到個人圖示
            /// </summary>
            _bg_face.SetActive(true);
            _btn_face_bg.SetActive(true);
        }


        /// <summary>
        /// A full reinitialisation through init, including fetching the atlas again.
        /// </summary>
        public void reSet()
        {
            init();
        }


        /// <summary>
        /// Fills the row from one ranking entry. Club entries show a flag and hide the face; person
        /// entries show a profile image. Then rank and score are set and the prize is worked out by
        /// the current view, with the club's rank and total score stored first in the club view.
        /// </summary>
        public void updateContent(cs_tournament_rank_data info, int rank, double totalScore)
		{
            _dataInfo = info;
            SwitchSpriteLine();
            _btn_face.SetActive(true);



            // DataTpye tells a club entry from a person entry; any other value skips the identity
            // setup.
            switch (_dataInfo.DataTpye)
            {
                case (int)E_rankData.Club_Data:
                    _club_id = info.ClubData.ShowClubID;

                    _face.SetActive(false);

                    _bg_face.SetActive(false);
                    _btn_face_bg.SetActive(false);

                    //isSelf
                    SelfClubInfo ClubData = cs_main.getInstance.getCC.myClub;
                    // For a club member, the player's own club gets the grey highlight and its
                    // flag is drawn from the local club settings; other clubs use the flag data
                    // sent with the entry.
                    if (ClubData.club_id != 0)
                    {
                        if (info.ClubData.ShowClubID == ClubData.club_id)
                        {
                            //有自己本身的排行 (即大廳顯示  可以看到自己的排名)
                            _bg.SetActive(true);
                        }

                        _clubFlag.SetActive(true);
                        // Club rows clear the account id, so a face click opens the club profile
                        // and not a user profile.
                        _acc_id = -1;
                        _club_id = info.ClubData.ShowClubID;
                        if (_club_id != ClubData.club_id)
                        {
                            GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
                        }
                        else if (_club_id == ClubData.club_id)
                        {
                            GMethod.showClubFlag(_clubFlag, ClubData.flag_style, ClubData.flag_pattern, ClubData.flag_color);
                        }
                    } else
                    {
                        _clubFlag.SetActive(true);
                        GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
                    }


                    break;
                case (int)E_rankData.Person_Data:
                    //查看自己的排行
                    _clubFlag.SetActive(false);
                    // The player's own entry is recognised by matching the shown account id and
                    // gets the grey highlight.
                    if (info.PersonData.ShowID == cs_player_self_data.getInstance.full_show_info.accID)
                    {
                        _bg.SetActive(true);
                    }

                    _face.SetActive(true);


                    _acc_id = (int)info.PersonData.ShowID;
                    _club_id = 0;
                    // A non-empty UID with a non-null first character loads the face by UID.
                    // Otherwise a non-"Guest" name, after trimming nulls, uses its local profile
                    // image index, and a guest gets the fixed image 98.
                    if (info.PersonData.ShowUID.Length > 0 && info.PersonData.ShowUID[0] != 0)
                    {
                        _face.name = info.PersonData.ShowUID;
                        cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
                    }
                    else if (info.PersonData.ShowName.Trim('\0').CompareTo("Guest") != 0)
                    {
                        GMethod.showLocalProfileImage(_face, info.PersonData.ShowProfileImage, 0);
                    }
                    else
                    {
                        GMethod.showLocalProfileImage(_face, 98, 0);
                    }

                    break;
            }


            setRank(info.Rank);

            //-------------------------------------------------------------------------

            setScore(info.Score);


            // The personal view pays by the row's own rank. The club view stores the club rank and
            // total score and then pays a score share.
            if (!_themesprite)
            {
                setPrize();
            }

            if (_themesprite)
            {
                _totalScore = totalScore;
                _clubrank = rank;
                setPrizeInClub();
            }
            
        }


        /// <summary>
        /// Stores the pool and recomputes the prize label with the formula for the current view.
        /// </summary>
        public void setPrizePool(double pool)
        {
            _prizePool = pool;
            if (!_themesprite)
            {
                setPrize();
            }

            if (_themesprite)
            {
                setPrizeInClub();
            }
        }



        /// <summary>
        /// Pays pool × rank multiplier for ranks 1.._lastRank. Outside that range a person row
        /// shows 0 and other rows show dashes.
        /// </summary>
        public void setPrize()
		{
			//獎項
			if(_rank < 1 || _rank > _lastRank)
			{
				if(_acc_id > 0){
					_label_gold.text = string.Format(GMethod.getLocalizeString("405"), 0);
				}else{
					string emptyStr = "--------";
					_label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);
				}
            }
			else
			{
				// Example: rank 2 with an XML prize of 2000 gives 0.2; a 50000 pool gives 10000,
				// while a 3000 pool gives 600, rounded to whole units.
				float percent = cs_xml_data.getInstance.getTournamentPrizeByRank(_rank, _tournamentType) * PRIZE_RATE;

				//彩池x名次獎金時間關卡係數
                double prize = (double)(_prizePool * percent);

                //彩池1000以下則干捨五入
                if (prize < 1000)
                    prize = Mathf.Round((float)prize);

                string cash = GMethod.conversionCash(prize, 1);
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), cash);
			}
        }

        /// <summary>
        /// Works out the club's prize for its rank, then pays this row the fraction of the club's
        /// total score that the entry's score represents. Missing data, a zero score, a zero share
        /// or a non-positive prize show dashes.
        /// </summary>
        public void setPrizeInClub()
        {
            string emptyStr = "--------";

            if (_dataInfo == null)
            {
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);
                return;
            }
            float percent = cs_xml_data.getInstance.getTournamentPrizeByRank(_clubrank, _tournamentType) * PRIZE_RATE;

            //彩池x名次獎金時間關卡係數
            double prize = (double)(_prizePool * percent);

            //彩池1000以下則干捨五入
            if (prize < 1000)
                prize = Mathf.Round((float)prize);

            if (_dataInfo.Score == 0)
            {
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);
                return;
            }

            double value;
            // Example: entry score 250 out of a club total of 1000 gives 0.25, so a 40000 club
            // prize shows 10000. A total of 0 or below gives a share of 0.
            if (_totalScore > 0)
            {
                value = _dataInfo.Score / _totalScore;
            } else
            {
                value = 0;
            }


            // The share is capped at 1, so a row never shows more than the whole club prize.
            if (value > 1)
                value = 1;

            if (value > 0 && prize > 0)
            {
                prize *= value;

                string cash = GMethod.conversionCash(prize, 1);
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), cash);
            }
            else if (value == 0)
            {
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);

            }
            else if (prize <= 0)
            {
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), emptyStr);
            }
        }


        /// <summary>
        /// Positive scores are cash-formatted; zero or negative shows dashes.
        /// </summary>
        public void setScore(double score)
		{
			string  scoreStr;
            if (score > 0)
            {
                scoreStr = GMethod.conversionCash(score, 1);
            } else
            {
                scoreStr = "-------"; 
            }
			
			_label_score.text = string.Format(GMethod.getLocalizeString("406"), scoreStr);
		}

		/// <summary>
		/// Stores the rank for setPrize. Ranks 0 or below, and above 999, show "&gt;999". Ranks 1–3
		/// show a numbered sprite whose name is built from the rank, and 4–999 show the number as
		/// text.
		/// </summary>
		private void setRank(int rank)
		{
			_rank = rank;

			if(rank <= 0 || rank > 999)
			{
                //設置星為特別貼圖(第1~3)
                _obj_rank.SetActive(false);
                //設置星為文字
				_label_rank.transform.gameObject.SetActive(true);
                _label_rank.text = ">999";
				
			}
            else if (rank < 4)
			{
                //設置星為文字
                _label_rank.transform.gameObject.SetActive(false);
                //設置星為特別貼圖(第1~3)
				_obj_rank.SetActive(true);
                _obj_rank.GetComponent<UISprite>().spriteName = string.Format("1280X800_tournament_other_n0{0}", rank);
			}
			else
			{
                //設置星為文字
                _label_rank.transform.gameObject.SetActive(true);
                //設置星為特別貼圖(第1~3)
				_obj_rank.SetActive(false);
                _label_rank.text = "" + rank;
			}
		}

        /// <summary>
        /// Toggles the view flag; the click handler calls this on every row so the rows switch
        /// together.
        /// </summary>
        public void SetSpriteLine()
        {
            _themesprite = !_themesprite;
        }

        /// <summary>
        /// Sets the view flag directly; resetTournament uses it to force the personal view.
        /// </summary>
        public void SetSpriteLine(bool value)
        {
            _themesprite = value;
        }

        /// <summary>
        /// Colours the row line purple in the club view and green otherwise, matching the panel
        /// theme colours.
        /// </summary>
        public void SwitchSpriteLine()
        {
            if (_themesprite)
            {
                _sprite_line.color = new Color32(145, 98, 192, 255);
            }else
            {
                _sprite_line.color = new Color32(79, 167, 1, 255);
            }
        }

        /// <summary>
        /// Shows "used / total" while at least one spin is used, otherwise dashes.
        /// </summary>
        public void setSpin(int useSpins, int totalSpins)
        {
            if(useSpins > 0)
                _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0} / {1}", useSpins, totalSpins);
            else
                _label_spin.text = cs_xml_data.getInstance.getStr(475) + ":-------";
        }
	}
}
