/*
 * Static shared commentary state. BroadcastManager and EventCtrl write the int and bool fields,
 * and the Chinese line properties read them on each access, so the text always shows the latest
 * values. Nothing here resets the fields, so they keep their values between races until
 * overwritten.
 */
namespace Game.StringData
{
    public static class BroadCastData
    {
        /// <summary>
        /// Horse numbers run 1 to 6; 0 means nothing has been ranked yet.
        /// </summary>
        public static int firstHorse = 0;
        public static int secondHorse= 0;
        /// <summary>
        /// Used as a flag: 1 in god-horse mode, 0 otherwise.
        /// </summary>
        public static int addGodHorse = 0;
        public static bool isDoubleLine = false;
        /// <summary>
        /// 0 when no followed horse has been found. ShowRank checks for this to choose the leader
        /// line instead.
        /// </summary>
        public static int myfollowHorseNumber = 0;
        /// <summary>
        /// The followed horse's rank, where 1 means it leads.
        /// </summary>
        public static int myfollowHorseFristRank = 0;
        /// <summary>
        /// Despite its name, this holds the horse number with the highest odds, not an odds value.
        /// </summary>
        public static int theFirstOdds = 0;
        /// <summary>
        /// The horse number with the lowest odds.
        /// </summary>
        public static int theHotHorseNumber = 0;

        /// <summary>
        /// Two opening lines with no horse number.
        /// </summary>
        public static string[] broadcast_0 ={ "槍聲響起 ,比賽正式開始" , "比賽開始 ,馬匹出閘啦~!!" };

        #region 比賽第1句
        public static string broadcast_1_1
        {
            // string.Format puts the horse number first; firstHorse = 3 gives text starting "3號馬".
            get { return string.Format("{0}號馬以驚人的爆發力暫居第一!!" , firstHorse ); }
        }

        public static string broadcast_1_2
        {
            get { return string.Format("{0}號馬一馬當先的衝了出去!!" , firstHorse ); }
        }

        public static string broadcast_1_3 = "這，這是神馬!!!!!"; 
        #endregion

        #region 比賽第2句
        public static string broadcast_2_1
        {
            get { return string.Format("本場的大熱門是{0}號馬" , theHotHorseNumber);  }
        }
        public static string broadcast_2_2
        {
            get { return string.Format("本場賠率最高是{0}號馬", theFirstOdds); }
        }
        public static string broadcast_2_3 = "進入彎道了，比賽將邁入後半段"; 
        #endregion

        #region 比賽第3句
        public static string broadcast_3_1
        {
            // The format starts with a leading space and uses myfollowHorseNumber.
            get { return string.Format(" 競爭白熱化，{0}號馬(關注)，努力迎頭趕上" ,myfollowHorseNumber);  }
        }
        public static string broadcast_3_2
        {
            // Takes both leaders: firstHorse fills {0} and secondHorse fills {1}.
            get { return string.Format("{0}號馬保持領先，但{1}號馬緊追在後" , firstHorse , secondHorse); }
        }
        #endregion

        #region 比賽第4句
        public static string broadcast_4_1 = "要進入決勝的關鍵期了";
        public static string broadcast_4_2 = "最後500公尺，馬匹們開始加速"; 
        #endregion

        #region 比賽第5句
        public static string broadcast_5_1
        {
            get { return string.Format("{0}號馬是否可以保住第一呢??" ,firstHorse );}
        }
        public static string broadcast_5_2 
        {
            get { return string.Format("{0}號馬(關注)，是否可以在最後逆轉戰局呢?" , myfollowHorseNumber); }
        } 
        #endregion

        #region 比賽第6句
        public static string broadcast_6_1
        {
            get { return string.Format("恭喜{0}號馬得到冠軍" ,firstHorse ); }
        }
        public static string broadcast_6_2
        {
            get { return string.Format("恭喜{0}號馬贏得比賽" , firstHorse); }
        }
        public static string broadcast_6_3 = "神馬輕鬆的拿下第一";
        public static string broadcast_6_4 = "兩批馬同時抵達終點!"; 
        #endregion

        /// <summary>
        /// A fixed closing line, with no field read.
        /// </summary>
        public static string broadcast_End = "現在來看一下重播畫面!"; 



    }

}
