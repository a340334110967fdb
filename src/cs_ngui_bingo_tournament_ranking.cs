/*
 * Runs the bingo tournament leaderboard panel: six fixed rows are built once from a prefab, and
 * each row is then refilled from the shared tournament rank data. The constructor reads the bonus
 * rates and the prize table for the current bet selection's tournament. V_Create builds the rows
 * and labels. Tournament notifications update the prize pool, the countdown and the bonus-rate
 * display. timeUpdate must be called repeatedly. About every three seconds it redraws the rows
 * from the cached rank array, clears that cache and asks the server for a fresh one, so each
 * redraw shows the reply to the previous request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_bingo_tournament_ranking : cs_ngui_base
{
    /// <summary>
    /// Both flags gate timeUpdate. isCreate becomes true at the end of V_Create. isBingoTournament
    /// becomes true only when tournaments are open and this group is a tournament game.
    /// </summary>
    private bool isCreate;
    private bool isBingoTournament;
    /// <summary>
    /// Scales the integer values in the prize table into fractions of the pool, for example 2500
    /// becomes 0.25.
    /// </summary>
    private const float PRIZE_RATE = 0.0001f;
    /// <summary>
    /// Number of leaderboard rows built in V_Create, keyed 0 to 5 in _tournament_rank_info. Row 5
    /// also holds an unranked self entry.
    /// </summary>
    private const int SIZE_OF_RANK = 6;
    /// <summary>
    /// Rank of the last prize-table entry, set by initPrizePercent in the constructor before
    /// V_Create copies it into every row. A one-entry table leaves it at 0.
    /// </summary>
    private int _lastRank;
    private float _bonusRate;
    /// <summary>
    /// Seconds left, as given by the last status notification. timeUpdate counts it down using
    /// tournamentClock, which accumulates frame time.
    /// </summary>
    private int _curTournamentTimer;
    private float tournamentClock;
    private UILabel _labelTimer;
    private UILabel _labelPrize;
    private UILabel _label_bonusRate;
    private GameObject _label_Ranking;
    private GameObject _label_Name;
    private GameObject _label_Score;
    private GameObject _label_Money;
    /// <summary>
    /// Prize pool from the latest status notification. It is applied to the rows only on the next
    /// refresh in UpdateAllRank.
    /// </summary>
    private double _totalPrize;
    private cs_tournament_rank_data[] _rank_ary_info;
    /// <summary>
    /// Time accumulated since the last rank refresh and server request. It resets after more than 3
    /// seconds and also in pending.
    /// </summary>
    private float _reflashTimer;
    private GameObject _btnClose;
    private bool _updateRank;
    private int tournament_id;
    private const int BONUS_RATE_TYPE_NORMAL = 0;
    private const int BONUS_RATE_TYPE_LUCKYSTAR = 1;
    private UILabel _label_bonusRate_luckyStar;
    private GameObject _luckyStar_effect_frame;
    private GameObject _luckyStar_effect_rateBg;
    private GameObject _btn_luckyStar;
    private bool _isLuckyStarEffect;
    private float _luckyStarRate;
    /// <summary>
    /// Filled by initPrizePercent with the start rank of each distinct prize tier and that tier's
    /// scaled prize.
    /// </summary>
    private List<int> _rankList = new List<int>();
    private List<float> _prizeList = new List<float>();
    private int _tournamentType = -1;
    /// <summary>
    /// Row index where the player's own entry was last placed by updateRank.
    /// </summary>
    private int _selfPos = 5;
    /// <summary>
    /// Row objects keyed by display index 0 to 5. updateRank and updatePrize index it by position.
    /// </summary>
    private Dictionary<int, Tournament_rank_info> _tournament_rank_info = new Dictionary<int, Tournament_rank_info>();

    /// <summary>
    /// All lookups use the bet selection's group tournament id. initPrizePercent must run here,
    /// before V_Create, so that _lastRank is ready when the rows are built.
    /// </summary>
    public cs_ngui_bingo_tournament_ranking() : base(false, false, null)
    {
        this._prefabName = "inGameBingo/panel_bingo_tournamentRanking";
        this._pixelPerfect = false;
        cs_bingo_group_info_data_xml groupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
        this._bonusRate = cs_xml_data.getInstance.getTournamentBonusRate(groupInfoDataByGroupIndex.tournament_id);
        this._luckyStarRate = cs_xml_data.getInstance.getTournamentLuckystarRate();
        this.initPrizePercent();
        base.attachObesrvCb(GameStateObs.Instance);
        base.attachObesrvCb(TournamentObs.Instance);
    }

    protected override void V_Create()
    {
        // Each row prefab is instantiated under the scroll grid, and the grid's layout is left to
        // position it. The row wrapper starts out as placeholder position i.
        for (int i = 0; i < SIZE_OF_RANK; i++)
        {
            string path = "_prefab/ngui/tournament/new/button_tournament_rank";
            GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
            if ((prefab == null) && GameConfig.DEBUG)
            {
                Debug.LogError(string.Format("missing prefab: {0}", path));
            }
            GameObject obj = UnityEngine.Object.Instantiate<GameObject>(prefab);
            obj.transform.parent = this._panelGameObj.transform.Find("Scroll_btn/UIGrid");
            obj.transform.localPosition = new Vector3(0f, 0f, -15f);
            obj.transform.localScale = Vector3.one;
            Tournament_rank_info info = new Tournament_rank_info(i, obj, obj.transform.Find("Label_Ranking").GetComponent<UILabel>(), obj.transform.Find("Label_Name").GetComponent<UILabel>(), obj.transform.Find("Label_Score").GetComponent<UILabel>(), obj.transform.Find("Label_Money").GetComponent<UILabel>(), obj.transform.Find("Icon").gameObject);
            info.lastRank = this._lastRank;
            this._tournament_rank_info.Add(i, info);
        }
        this._labelTimer = base.bindGameObject("label_tournament_timer").GetComponent<UILabel>();
        this._labelPrize = base.bindGameObject("label_tournament_prize").GetComponent<UILabel>();
        this._btnClose = base.bindGameObject("button_close");
        this._tournamentType = cs_xml_data.getInstance.getTournamentType(cs_main.getInstance.getCsBingo.BetSelection);
        this._label_bonusRate = base.bindLabel("Sprite_bonus/Label_bonusRate");
        // For example, a rate of 1.5 displays as "x 1.5".
        this._label_bonusRate.text = "x " + this._bonusRate.ToString();
        if (this._bonusRate < 1f)
        {
            this._label_bonusRate.gameObject.transform.parent.gameObject.SetActive(false);
        }
        this._label_Ranking = base.bindGameObject("Banner/Label_Ranking");
        this._label_Name = base.bindGameObject("Banner/Label_Name");
        this._label_Score = base.bindGameObject("Banner/Label_Score");
        this._label_Money = base.bindGameObject("Banner/Label_Money");
        this._label_Ranking.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(472);
        this._label_Name.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(473);
        this._label_Score.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(451);
        this._label_Money.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(450);
        this._btn_luckyStar = base.bindGameObject("Sprite_bonus_luckyStar");
        this._luckyStar_effect_frame = base.bindGameObject("Sprite_bonus_luckyStar/Sprite_timeBar_effect");
        this._luckyStar_effect_rateBg = base.bindGameObject("Sprite_bonus_luckyStar/Sprite_bonusBg_effect");
        this._label_bonusRate_luckyStar = base.bindLabel("Sprite_bonus_luckyStar/Label_bonusRate");
        // The lucky-star label shows the product of the two rates rounded to one decimal. For
        // example, 1.2 × 1.5 gives 1.8, which displays as "x1.8". A whole result such as 3.0
        // displays as "x3".
        this._label_bonusRate_luckyStar.text = "x" + Math.Round((double) (this._bonusRate * this._luckyStarRate), 1).ToString();
        // The panel always starts in normal mode. Notifications 1002 and 1009 switch it later.
        this.switchBonusRate(BONUS_RATE_TYPE_NORMAL);
        base.setOrder(DefNguiOrder.BINGO_SHOP);
        this.isCreate = true;
        cs_bingo_group_info_data_xml groupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
        // The second argument 1 and the comparison with 1 come straight from the XML lookup.
        // Together with isTournamentOpen, they decide whether timeUpdate does anything.
        bool isTournamentGame = cs_xml_data.getInstance.getTournamentGame(groupInfoDataByGroupIndex.tournament_id, 1) == 1;
        if (cs_xml_data.getInstance.isTournamentOpen() && isTournamentGame)
        {
            this.isBingoTournament = true;
        }
        this.tournament_id = groupInfoDataByGroupIndex.tournament_id;
    }

    /// <summary>
    /// Every click is reported as handled, but only the close button does anything: it returns to
    /// the selection page. Press events pass back their own boolean value, and all other event
    /// types report false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(this._btnClose))
            {
                cs_bingo_main.getInstance.GotoSelectionPage();
            }
            return true;
        }
        if (e.evnetType == NguiEventType.onPress)
        {
            return (bool) e.value;
        }
        return false;
    }

    /// <summary>
    /// Only TOURNAMENT notifications are read. Game-state notifications, which the constructor also
    /// subscribes to, are ignored here.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                // Tournament status: args are id, prize pool, seconds left. Only this panel's
                // tournament counts, and zero seconds means the round is between runs.
                case 1000:
                {
                    int id = (int) args[0];
                    double prize = (double) args[1];
                    int sec = (int) args[2];
                    if (id == this.tournament_id)
                    {
                        this._totalPrize = prize;
                        if (sec != 0)
                        {
                            this.updateTimer(sec);
                        }
                        else
                        {
                            this.pending();
                        }
                    }
                    break;
                }
                case 1002:
                {
                    // The eighth argument carries the lucky-star state. The display switches only
                    // when that state differs from the current mode, so repeated identical
                    // notifications leave it untouched.
                    bool isLuckyStar = (bool) args[7];
                    if (this._isLuckyStarEffect != isLuckyStar)
                    {
                        this.switchBonusRate(isLuckyStar ? BONUS_RATE_TYPE_LUCKYSTAR : BONUS_RATE_TYPE_NORMAL);
                    }
                    break;
                }
                // Forces lucky-star mode unconditionally, whatever the current state.
                case 1009:
                    this.switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
                    break;
                default:
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        this._panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Meant to be called once per frame. It first rebuilds the two lucky-star effect animations if
    /// their sprite lists are empty, then advances the two timers.
    /// </summary>
    public void timeUpdate()
    {
        if (!this.isBingoTournament)
        {
            return;
        }
        if (!this.isCreate)
        {
            return;
        }
        if (this._luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
        {
            this._luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
        }
        if (this._luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
        {
            this._luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
        }
        this._reflashTimer += Time.deltaTime;
        this.tournamentClock += Time.deltaTime;
        // After more than one second has accumulated, one second is taken off the countdown and
        // the clock resets to zero, dropping the extra fraction. At zero the countdown stops, and
        // the label keeps its last text.
        if ((this._curTournamentTimer != 0) && (this.tournamentClock > 1f))
        {
            this._curTournamentTimer--;
            this._labelTimer.text = GMethod.getTimeFromSec(this._curTournamentTimer);
            this.tournamentClock = 0f;
        }
        // The rows are redrawn before the cache is cleared and the new request is sent. The drawn
        // data therefore came in since the previous request, and if no reply has come in,
        // UpdateAllRank finds null and leaves the rows alone.
        if (this._reflashTimer > 3f)
        {
            this.UpdateAllRank();
            cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
            this._reflashTimer = 0f;
            cs_net_sender.getInstance.sendClientAction(41u, 4, this.tournament_id);
        }
    }

    /// <summary>
    /// Works on a copy of the array. The last element is taken as the player's own entry, and its
    /// Rank decides how the entries are sorted and placed.
    /// </summary>
    private void updateRank(cs_tournament_rank_data[] info_data_array)
    {
        if (info_data_array == null)
        {
            return;
        }
        cs_tournament_rank_data[] sorted = new cs_tournament_rank_data[info_data_array.Length];
        Array.Copy(info_data_array, sorted, info_data_array.Length);
        if (GameConfig.DEBUG)
        {
            Debug.Log("更新玩家排行資訊_count = " + sorted.Length);
        }
        // A non-zero self rank means the player is ranked, so the whole array is bubble-sorted by
        // ascending Rank.
        int selfRank = sorted[sorted.Length - 1].Rank;
        if (selfRank != 0)
        {
            for (int i = 0; i < sorted.Length; i++)
            {
                for (int j = 0; j < ((sorted.Length - 1) - i); j++)
                {
                    if (sorted[j].Rank > sorted[j + 1].Rank)
                    {
                        cs_tournament_rank_data temp = sorted[j];
                        sorted[j] = sorted[j + 1];
                        sorted[j + 1] = temp;
                    }
                }
            }
        }
        else
        {
            // Rank 0 means the player is unranked. This sort stops one element early, so the self
            // entry stays last while the others are ordered. For example, ranks [2,1,3,0] become
            // [1,2,3,0].
            for (int i = 0; i < (sorted.Length - 1); i++)
            {
                for (int j = 0; j < ((sorted.Length - 2) - i); j++)
                {
                    if (sorted[j].Rank > sorted[j + 1].Rank)
                    {
                        cs_tournament_rank_data temp = sorted[j];
                        sorted[j] = sorted[j + 1];
                        sorted[j + 1] = temp;
                    }
                }
            }
        }
        // Every row is reset to placeholders first, so rows with no matching entry show "------".
        for (int i = 0; i < this._tournament_rank_info.Count; i++)
        {
            this._tournament_rank_info[i].clean(i);
        }
        for (int i = 0; i < sorted.Length; i++)
        {
            // With ranks [1,2,3,5] and self rank 5, the self entry goes to row 3. With [1,2,3,0],
            // the self entry goes to row 5, and rows 3 and 4 keep their placeholders. Any entry
            // whose Rank equals a self rank of 0 also lands in row 5.
            if (sorted[i].Rank == selfRank)
            {
                if (selfRank != 0)
                {
                    this._selfPos = i;
                    this._tournament_rank_info[i].updateData(sorted[i]);
                }
                else
                {
                    this._selfPos = 5;
                    this._tournament_rank_info[5].updateData(sorted[i]);
                }
            }
            else
            {
                this._tournament_rank_info[i].updateData(sorted[i]);
            }
        }
    }

    private void updateTimer(int sec)
    {
        this._curTournamentTimer = sec;
    }

    /// <summary>
    /// Runs when a status notification reports zero seconds. It shows the localized waiting text
    /// and restarts the refresh interval. The countdown value is left unchanged.
    /// </summary>
    private void pending()
    {
        this._labelTimer.text = string.Format(GMethod.getLocalizeString("285"), new object[0]);
        this._reflashTimer = 0f;
        this.switchBonusRate(BONUS_RATE_TYPE_NORMAL);
    }

    /// <summary>
    /// Row amounts come from each row's own rank share of this pool. See setPrizePool and setPrize.
    /// </summary>
    private void updatePrize(double prize)
    {
        string str = GMethod.conversionCash(prize, 1);
        this._labelPrize.text = string.Format(GMethod.getLocalizeString("404"), str);
        for (int i = 0; i < this._tournament_rank_info.Count; i++)
        {
            this._tournament_rank_info[i].setPrizePool(prize);
        }
    }

    /// <summary>
    /// Compresses the prize table into tiers. The first entry is always kept. A middle entry is
    /// kept only when its prize differs from the entry before it. The last entry only sets
    /// _lastRank.
    /// </summary>
    private void initPrizePercent()
    {
        cs_bingo_group_info_data_xml groupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
        cs_tournament_prize_xml[] prizeData = cs_xml_data.getInstance.getTournamentPrizeData(groupInfoDataByGroupIndex.tournament_id);
        if (prizeData == null)
        {
            return;
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("_tournamentType = " + this._tournamentType + ",   xmlData_count = " + prizeData.Length);
        }
        // For example, prizes [5000,3000,3000,1000,500] for ranks 1 to 5 give ranks [1,2,4],
        // prizes [0.5,0.3,0.1] and _lastRank 5.
        for (int i = 0; i < prizeData.Length; i++)
        {
            if (i == 0)
            {
                this._rankList.Add(prizeData[i].getRank);
                this._prizeList.Add(prizeData[i].getPrize * PRIZE_RATE);
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("第一筆:" + prizeData[i].getRank + ",  prize = " + (prizeData[i].getPrize * PRIZE_RATE));
                }
            }
            else if (i == (prizeData.Length - 1))
            {
                this._lastRank = prizeData[i].getRank;
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("最後一筆名次:" + prizeData[i].getRank);
                }
            }
            else
            {
                int prize = prizeData[i].getPrize;
                int prevPrize = prizeData[i - 1].getPrize;
                if (prize != prevPrize)
                {
                    this._rankList.Add(prizeData[i].getRank);
                    this._prizeList.Add(prizeData[i].getPrize * PRIZE_RATE);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the tournament data or its cached rank array is missing.
    /// </summary>
    private void UpdateAllRank()
    {
        if (cs_main.getInstance.getTournamentData != null)
        {
            this._rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
            if (this._rank_ary_info == null)
            {
                return;
            }
            // The ranks are filled before the pool is applied, because setPrizePool skips rows
            // that still show the "------" placeholder name.
            this.updateRank(this._rank_ary_info);
            this.updatePrize(this._totalPrize);
        }
    }

    /// <summary>
    /// Both bonus labels are hidden first, then only the one matching the type is shown. Any other
    /// type value leaves both hidden and _isLuckyStarEffect unchanged.
    /// </summary>
    private void switchBonusRate(int type)
    {
        this._label_bonusRate.transform.parent.gameObject.SetActive(false);
        this._label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(false);
        if (type == BONUS_RATE_TYPE_NORMAL)
        {
            this._isLuckyStarEffect = false;
            this._label_bonusRate.transform.parent.gameObject.SetActive(true);
        }
        else if (type == BONUS_RATE_TYPE_LUCKYSTAR)
        {
            this._isLuckyStarEffect = true;
            this._label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Wraps one instantiated leaderboard row. _rankNum starts as the 0-based row index and becomes
    /// the server rank once updateData runs.
    /// </summary>
    private class Tournament_rank_info
    {
        private double _prizePool;
        private int _lastRank;
        private int _tournamentType;
        private UILabel _label_money;
        private UILabel _label_name;
        private UILabel _label_rank;
        private UILabel _label_score;
        private GameObject _gameobject;
        private GameObject _bg;
        private GameObject _star;
        private GameObject _icon;
        private GameObject _clubFlag;
        private GameObject _bg_Frame;
        private int _rankNum;

        public Tournament_rank_info(int irankNum, GameObject obj, UILabel rankNum, UILabel name, UILabel score, UILabel money, GameObject icon)
        {
            this._rankNum = irankNum;
            this._gameobject = obj;
            this._label_rank = rankNum;
            this._label_name = name;
            this._label_score = score;
            this._label_money = money;
            this._icon = icon;
            this._star = obj.transform.Find("Sprite_star").gameObject;
            this._bg = obj.transform.Find("bg_2").gameObject;
            this._clubFlag = obj.transform.Find("obj_club_flag").gameObject;
            this._bg_Frame = obj.transform.Find("Bg_Frame").gameObject;
            this.init();
        }

        /// <summary>
        /// Rows 0 to 2 get the leaderboard_1 to _3 star sprite in place of the number label. All
        /// rows start with the default profile image 98.
        /// </summary>
        private void init()
        {
            this._label_rank.text = (this._rankNum + 1).ToString();
            GMethod.showLocalProfileImage(this._icon, 0x62, 0);
            if (this._rankNum < 3)
            {
                this._star.gameObject.SetActive(true);
                this._star.GetComponent<UISprite>().spriteName = string.Format("tournament_leaderboard_{0}", this._rankNum + 1);
                this._label_rank.gameObject.SetActive(false);
            }
            this.acc_id = 0;
            this._bg_Frame.SetActive(false);
        }

        /// <summary>
        /// Placeholder names of exactly "------" are what setPrizePool checks to skip rows with no
        /// data.
        /// </summary>
        public void clean(int index)
        {
            this._label_money.text = "------";
            this._label_name.text = "------";
            this._label_score.text = "------";
            this._clubFlag.SetActive(false);
            this._icon.name = string.Empty;
            this._rankNum = index;
            this._label_rank.text = (this._rankNum + 1).ToString();
            this.acc_id = 0;
            GMethod.showLocalProfileImage(this._icon, 0x62, 0);
        }

        public void SetActive(bool value)
        {
            this._gameobject.SetActive(value);
        }

        /// <summary>
        /// Only ranks from 1 to lastRank earn a share. For example, a table value of 2500 gives
        /// 0.25, and a pool of 20000 gives 5000. Results under 1000 are rounded to a whole number,
        /// so 0.15 × 1234 = 185.1 shows as 185.
        /// </summary>
        public void setPrize()
        {
            if ((this._rankNum >= 1) && (this._rankNum <= this.lastRank))
            {
                cs_bingo_group_info_data_xml groupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
                float num = cs_xml_data.getInstance.getTournamentPrizeByRank(this._rankNum, groupInfoDataByGroupIndex.tournament_id) * 0.0001f;
                double num2 = this._prizePool * num;
                if (num2 < 1000.0)
                {
                    num2 = Mathf.Round((float) num2);
                }
                string str = GMethod.conversionCash(num2, 1);
                this._label_money.text = str;
            }
            else if (this.acc_id > 0)
            {
                // Outside the prize range, a person row shows 0. A club row (acc_id -1) or an
                // unfilled row (0) shows eight dashes.
                this._label_money.text = "0";
            }
            else
            {
                this._label_money.text = "--------";
            }
        }

        /// <summary>
        /// Ignores the pool for rows that have not been filled since their last clean.
        /// </summary>
        public void setPrizePool(double pool)
        {
            if (this._label_name.text != "------")
            {
                this._prizePool = pool;
                this.setPrize();
            }
        }

        /// <summary>
        /// Fills the row from one rank entry. DataTpye 0 means a club and 1 means a person. Other
        /// values only update the score, rank and prize.
        /// </summary>
        public void updateData(cs_tournament_rank_data data)
        {
            this._clubFlag.SetActive(true);
            string str = GMethod.conversionCash(data.Score, 0);
            // A score whose mode-0 conversion is empty displays as "0". Otherwise the mode-1
            // conversion is shown.
            if (str != string.Empty)
            {
                this._label_score.text = GMethod.conversionCash(data.Score, 1);
            }
            else
            {
                this._label_score.text = "0";
            }
            switch (data.DataTpye)
            {
                case 0:
                {
                    this._icon.gameObject.SetActive(false);
                    this.club_id = data.ClubData.ShowClubID;
                    SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
                    // When the player belongs to a club, the row is marked with acc_id -1. A row
                    // for the player's own club gets the highlighted background, plus the locally
                    // stored flag and title in place of the server's copy.
                    if (myClub.club_id != 0)
                    {
                        if (data.ClubData.ShowClubID == myClub.club_id)
                        {
                            this._bg.SetActive(true);
                        }
                        this._clubFlag.SetActive(true);
                        this.acc_id = -1;
                        this.club_id = data.ClubData.ShowClubID;
                        if (this.club_id != myClub.club_id)
                        {
                            GMethod.showClubFlag(this._clubFlag, (int) data.ClubData.ShowClubBanner, (int) data.ClubData.ShowClubPattern, (uint) data.ClubData.ShowClubColor);
                            this._label_name.text = data.ClubData.ShowClubName;
                        }
                        else if (this.club_id == myClub.club_id)
                        {
                            GMethod.showClubFlag(this._clubFlag, myClub.flag_style, myClub.flag_pattern, myClub.flag_color);
                            this._label_name.text = myClub.title;
                        }
                    }
                    else
                    {
                        // When the player has no club, the server's club name and flag are shown,
                        // and acc_id keeps the value set by clean.
                        this._label_name.text = data.ClubData.ShowClubName;
                        this._clubFlag.SetActive(true);
                        GMethod.showClubFlag(this._clubFlag, (int) data.ClubData.ShowClubBanner, (int) data.ClubData.ShowClubPattern, (uint) data.ClubData.ShowClubColor);
                    }
                    break;
                }
                case 1:
                {
                    this._icon.gameObject.SetActive(true);
                    this._clubFlag.SetActive(false);
                    this._label_name.text = data.PersonData.ShowName;
                    this.acc_id = (int) data.PersonData.ShowID;
                    this.club_id = 0;
                    // A non-empty UID that doesn't start with a null character loads the remote
                    // profile picture, keyed by the icon's name. Otherwise the built-in image
                    // index from the entry is used, unless the name with null characters trimmed
                    // is "Guest", which gets the default image 98.
                    if ((data.PersonData.ShowUID.Length > 0) && (data.PersonData.ShowUID[0] != 0))
                    {
                        this._icon.name = data.PersonData.ShowUID;
                        this._icon.SetActive(true);
                        cs_main.getInstance.getCsWS.showProfileImage(this._icon, 0);
                    }
                    else if (data.PersonData.ShowName.Trim(new char[1]).CompareTo("Guest") != 0)
                    {
                        GMethod.showLocalProfileImage(this._icon, data.PersonData.ShowProfileImage, 0);
                    }
                    else
                    {
                        GMethod.showLocalProfileImage(this._icon, 0x62, 0);
                    }
                    break;
                }
                default:
                    break;
            }
            this._rankNum = data.Rank;
            // Ranks from 1 to 999 are shown as numbers, and rank 0 or anything above 999 shows
            // "999+". setPrize then works from this server rank, using whatever pool was last
            // passed to setPrizePool.
            if ((this._rankNum != 0) && (this._rankNum <= 0x3e7))
            {
                this._label_rank.text = this._rankNum.ToString();
            }
            else
            {
                this._label_rank.text = "999+";
            }
            this.setPrize();
        }

        /// <summary>
        /// 0 when the row is cleared, -1 for a club row while the player is in a club, and the
        /// person's id for a person row. setPrize shows "0" only when it is above 0.
        /// </summary>
        public int acc_id { get; private set; }

        public uint club_id { get; private set; }

        /// <summary>
        /// Copied once from the panel's _lastRank in V_Create. This is the highest rank setPrize
        /// pays out.
        /// </summary>
        public int lastRank
        {
            get
            {
                return this._lastRank;
            }
            set
            {
                this._lastRank = value;
            }
        }

        public int tournamentType
        {
            get
            {
                return this._tournamentType;
            }
            set
            {
                this._tournamentType = value;
            }
        }
    }
}
