/*
 * Two nested helpers back the betting panel's widgets. HorseBet wraps one bet button with its odds
 * and stake labels, and reads the bet number back out of the button's name. Tournament_rankInfo
 * drives one row of the top-three prize ranking. updateContent fills the row from a rank entry, as
 * either a club row or a player row. setPrizePool, setPrize and setPrizeInClub turn the shared
 * prize pool into the amount shown. init, clean and reSet return a row to its dashed empty look
 * before new data arrives.
 */
using UnityEngine;

public partial class cs_ngui_horseracing_bet : cs_ngui_base {
    
    /// <summary>
    /// Call init before any other member, because every getter and setter goes through the object
    /// and the labels that init looks up by child name.
    /// </summary>
    private class HorseBet {
        private GameObject _go_bet;
        private UILabel _lbl_bet;
        private UILabel _lbl_money;

        public HorseBet() { }
        public void init(GameObject _go){
          	_go_bet = _go;
            _lbl_bet = _go.transform.Find("Label_Odd").GetComponent<UILabel>();
            _lbl_money = _go.transform.Find("Label_BetMoney").GetComponent<UILabel>();
        }
       
        public void setBet(string _bet){
            _lbl_bet.text = _bet;
        }
        public string getBet(){
            return _lbl_bet.text;
        }
        public void setMoney(string _money){
            _lbl_money.text = _money;
        }
        public string getMoney(){
            return _lbl_money.text;
        }
        public string getGameObjectName()
        {
        	return _go_bet.name;
        }
        
        public int getGameObjectNum(){
			// Takes the third underscore-separated piece of the name. For a button named
			// Btn_Bet_12 the pieces are Btn, Bet and 12, so the result is 12. A name with fewer
			// than three pieces, or a non-numeric third piece, makes this throw.
			string[] _bettingNumber = _go_bet.name.Split('_');
			int _bettingest = int.Parse(_bettingNumber[2]);
			return _bettingest;
        }
        /// <summary>
        /// Both labels show 0 rather than dashes. ClearTheBet calls this to blank every button
        /// between rounds.
        /// </summary>
        public void reset() { 
            _lbl_bet.text = "0"; 
            _lbl_money.text = "0";        
        }
        
       
    }
    
    /// <summary>
    /// One instance is built per ranking row. The constructor finds every child widget by a fixed
    /// path, so the row prefab must contain all of them.
    /// </summary>
    private class Tournament_rankInfo {

        private GameObject _instance;
        private GameObject _btn_face;
        private cs_tournament_rank_data   _dataInfo;

        private int _tournamentType;  //獎池類型

        private int _acc_id;  //使用者帳號
        private uint _club_id;//公會ＩＤ

        private GameObject _clubFlag;     //公會旗子
        private GameObject _btn_face_bg;  //圓圈背景
        private GameObject _face;         //人的頭像
        private GameObject _bg_face;      //區塊背景

        private GameObject _bg;           //是否為選到的高亮背景
        private UILabel _lbl_name;        //名字
        private UILabel _lbl_money;       //金額

        /// <summary>
        /// Rank from the last updateContent. A value below 1 makes setPrize skip the prize
        /// calculation.
        /// </summary>
        private int _rank;
        /// <summary>
        /// Pool amount last passed to setPrizePool. Both prize methods multiply it by a rank rate.
        /// </summary>
        private double _prizePool;
        
        /// <summary>
        /// Decides which prize method fills the money label. updateContent and setPrizePool both
        /// read it.
        /// </summary>
        private bool _themesprite;
        /// <summary>
        /// _totalScore and _clubrank are stored by updateContent only when _themesprite is set, and
        /// only setPrizeInClub uses them.
        /// </summary>
        private double _totalScore;

        private int _clubrank;

        public Tournament_rankInfo(GameObject obj)
        { 
            _instance = obj;
            _btn_face = obj.transform.Find("button_face").gameObject;
            _btn_face_bg = _btn_face.transform.Find("Background").gameObject;
            _face = _btn_face.transform.Find("face").gameObject;
            _clubFlag = _btn_face.transform.Find("obj_club_flag").gameObject;
            _bg = obj.transform.Find("background/bg_gray").gameObject;
            _bg_face = obj.transform.Find("background/face").gameObject;
            _lbl_name = obj.transform.Find("name").GetComponent<UILabel>() ;
            _lbl_money = obj.transform.Find("money").GetComponent<UILabel>();
            init();
        }
        public GameObject getInstance { get { return _instance;  } }
        public GameObject btn_face { get { return _btn_face; } }
        public cs_tournament_rank_data dataInfo { get { return _dataInfo; } }

        public int tournamentType
        {
            get { return _tournamentType; }
            set { _tournamentType = value; } 
        }

        public int acc_id { get { return _acc_id; } }
        public uint club_id { get { return _club_id; } }
        
        /// <summary>
        /// Empties the row: clears the data, sets the account to -1, and hides the portrait, flag
        /// and highlight while keeping the plain backgrounds visible.
        /// </summary>
        private void init() {

            _dataInfo = null;
            _acc_id = -1;
            _rank = 0;
            string _start = "-------";

            _lbl_name.text = _start;
            _lbl_money.text = _start;
                        
            _btn_face.SetActive(false);
            _face.SetActive(false);
            _clubFlag.SetActive(false);
            _bg.SetActive(false);   
            _bg_face.SetActive(true);
            _btn_face_bg.SetActive(true);
        }

        /// <summary>
        /// Unlike init, this leaves the money label as it is; updateContent overwrites it right
        /// after. The name label is reset to dashes.
        /// </summary>
        public void clean() {

            _dataInfo = null;
            _acc_id = -1;
            _rank = 0;
            string _start = "--------";

            _lbl_name.text = _start;

            _btn_face.SetActive(false);
            _face.SetActive(false);
            _clubFlag.SetActive(false);
            _bg.SetActive(false);   
            _bg_face.SetActive(true);
            _btn_face_bg.SetActive(true);
        }


        public void reSet() { init();}

        /// <summary>
        /// Switches on DataTpye. 0 fills a club row with a flag, 1 fills a player row with a
        /// portrait, and other values only show the button. In every case the rank is stored and
        /// the money label is recomputed afterwards, so a new row shows its amount without waiting
        /// for the next pool update.
        /// </summary>
        public void updateContent(cs_tournament_rank_data info, int rank , double totalScore) {  //item格更新
            _dataInfo = info;

            _btn_face.SetActive(true);

            switch (_dataInfo.DataTpye) {
                
                //公會資訊顯示
                case 0:
                  
                    _club_id =  info.ClubData.ShowClubID;

                    _face.SetActive(false);

                    _bg_face.SetActive(false);

                    _btn_face_bg.SetActive(false);

                    // The player's own club is read for two reasons: to highlight the row of that
                    // club, and to draw its flag from local settings rather than from the row
                    // data.
                    SelfClubInfo _selfClubInfo = cs_main.getInstance.getCC.myClub;

                    if (_selfClubInfo.club_id != 0) {  //自己有加入公會
                 
                        if (info.ClubData.ShowClubID == _selfClubInfo.club_id) {
                            _bg.SetActive(true);
                        }

                        _clubFlag.SetActive(true);

                        // -1 marks the row as having no player account, which setPrize reads when
                        // the rank is missing.
                        _acc_id = -1;
                        _club_id = info.ClubData.ShowClubID;

                        if (_club_id != _selfClubInfo.club_id) {
                            GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
                        }
                        else if (_club_id == _selfClubInfo.club_id) {
                            GMethod.showClubFlag(_clubFlag, _selfClubInfo.flag_style, _selfClubInfo.flag_pattern, _selfClubInfo.flag_color);
                        }
                    }
                    else {  //自己未加入公會 //未加入公會，全部跑這段
                        
                        _clubFlag.SetActive(true);

                        GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);

                    }

                    break;

             
                      //玩家資訊顯示
                case 1:

                    _clubFlag.SetActive(false);


                    // Highlights the row that belongs to the local player.
                    if (info.PersonData.ShowID == cs_player_self_data.getInstance.full_show_info.accID) {
                        _bg.SetActive(true);
                    }


                    _face.SetActive(true);

                    _acc_id = (int)info.PersonData.ShowID;
                    _club_id = 0;

                    // A UID whose first character is not a null character selects the web profile
                    // image, found by the face object's name. Otherwise a name other than Guest
                    // uses its local image index, and a Guest gets a fixed local image.
                    if (info.PersonData.ShowUID.Length >  0 && info.PersonData.ShowUID[0] != 0) {
                        _face.name = info.PersonData.ShowUID;  //人員列表套用UID
                        cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
                    }
                    else if ((info.PersonData.ShowName.Trim('\0')).CompareTo("Guest") != 0) 
                    { 
                        GMethod.showLocalProfileImage(_face, info.PersonData.ShowProfileImage); 
                    }
                    else 
                    {
                        GMethod.showLocalProfileImage(_face, 98);
                    }
                  
                    _lbl_name.text = info.PersonData.ShowName; //顯示名稱
                    
                    break;
                
                default:
                    break;
            }//switch

        
            setRank(info.Rank);

            if (!_themesprite) //排名＋金額 一起更新
            {
                setPrize();
            }
            else 
            {
                _totalScore = totalScore;
                _clubrank = rank;
                setPrizeInClub();
            }

        
        }


        //獎池
        public void setPrizePool(double pool) {

            // Stores the pool and recomputes the amount with whichever method _themesprite
            // selects. The rows refresh each time a new pool figure arrives.
            _prizePool = pool;

            if (!_themesprite) {
                setPrize(); //金額更新
            }
            
            if (_themesprite) {
                setPrizeInClub();
            }
        }

        //一般

        public void setPrize() {

            // A row without a rank shows 0 when it holds a real player account (acc_id above 0),
            // and dashes otherwise.
            if (_rank < 1) {

                if (_acc_id >0 ) {
                    _lbl_money.text = "0";
                }
                else {
                    string _start = "--------";
                    _lbl_money.text = _start;
                }
                return;
            }


            // The table value for this rank and tournament type is scaled by PRIZE_RATE (0.0001).
            // A table value of 5000 gives 0.5, so a pool of 200000 shows 100000.
            float _prizeRate = cs_xml_data.getInstance.getTournamentPrizeByRank(_rank, _tournamentType) * PRIZE_RATE;

            double _prize = _prizePool * _prizeRate;

            // Amounts under 1000 are rounded to whole units before formatting; larger ones go to
            // conversionCash unchanged.
            if (_prize < 1000) {
                _prize = Mathf.Round((float)_prize);
            }

            string _str_prize = GMethod.conversionCash(_prize);
         
            _lbl_money.text = _str_prize;

        }

        /// <summary>
        /// Splits the rank's prize by the row's share of the total score. Example: a pool of 100000
        /// with a rank rate of 0.3 gives 30000. A score of 250 out of a total of 1000 gives 0.25,
        /// so the label shows 7500.
        /// </summary>
        public void setPrizeInClub() {


            string _start = "--------";

            if (_dataInfo == null) {
                _lbl_money.text =  _start;
                return;
            }

            float _prizeRate = cs_xml_data.getInstance.getTournamentPrizeByRank(_clubrank, _tournamentType) * PRIZE_RATE;

            double _prize = _prizePool * _prizeRate;

            if (_prize < 1000) {
                _prize = Mathf.Round((float)_prize);
            }


            // A zero score shows dashes before any share is worked out.
            if (_dataInfo.Score == 0) {

                _lbl_money.text = _start;
                return;
            }
            
            double _scoreRate;
            // A total of zero or less gives a zero share, which falls through to the dashes branch
            // below instead of being divided by.
            if (_totalScore > 0) {
                _scoreRate = _dataInfo.Score / _totalScore;
            }
            else {
                _scoreRate = 0;
            }

            // The share is capped at 1, so a row never shows more than the whole rank prize.
            if (_scoreRate > 1) {
                _scoreRate = 1f;
            }

            if (_scoreRate > 0 && _prize > 0) {

                _prize *= _scoreRate;

                string _str_prize = GMethod.conversionCash(_prize);
          
                _lbl_money.text = _str_prize;
            }
            else if (_scoreRate == 0) {

                _lbl_money.text = _start;
            }
            else if (_prize <= 0) {
                _lbl_money.text = _start;
            }

        }

        private void setRank(int rank) {

            _rank = rank;

        }
    }

}
