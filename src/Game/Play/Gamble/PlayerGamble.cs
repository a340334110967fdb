/*
 * Tracks WHR sessions per game table, plus flags for pending table-name and WHR-open messages.
 * OnWHRStartEndDelayTime reads a table ID and start and end delays from a packet. It turns them
 * into absolute local tick times in that table's WhrData, keeps whrDataList sorted by start, sets
 * the entry's state, and then asks GambleData to schedule its open and end messages.
 * GetWHRStartTime takes the nearest entry and formats its start. If the start is under 24 hours
 * away, it is a clock time rounded to the hour or half hour; otherwise it is a month/day.
 */
using Game.Core.Common;
using Game.Gamble;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Play.Gamble
{
    /// <summary>
    /// One table's WHR schedule; start and end are local DateTime ticks, and a fresh instance has
    /// zero times, hour 0 and state Close.
    /// </summary>
    public class WhrData
    {
        /// <summary>
        /// WHR ID
        /// </summary>
        public int gameTableID;

        /// <summary>
        /// WHR DATA 資訊
        /// </summary>   
        public long whrStartTime;
        public long whrEndTime;
        private WHRState whrState;
        /// <summary>
        /// The hour count from today's midnight computed by CaculateOpenHour; it is not wrapped, so
        /// values of 24 or more mean a later day.
        /// </summary>
        public int whrOpenHour;

        //=========================================
        public WhrData()
        {
            gameTableID = 0;
            whrStartTime = 0;
            whrEndTime = 0;
            whrState = WHRState.Close;
            whrOpenHour = 0;
        }

        public WHRState GetWhrState
        {
            get 
            {
                return whrState;
            }
            set 
            {
                whrState = value;
            }
        }       
    }

    /// <summary>
    /// Shared WHR and table-message state; the bool fields are set here and only read or cleared by
    /// callers.
    /// </summary>
    public sealed class PlayerGamble
    {


        public delegate void newStakeMsg(int stakeValue);

        public delegate void updateWHRState();

        public delegate void newTableMsg();

        public newStakeMsg showNewStakeMsg;

        public newTableMsg showNewTableMsg;

        public updateWHRState showWHRState;

        public bool isNeedShowNewTableName = false;

        public string newTableName = string.Empty;

        public bool isLastTimeShowRankMilestone = false;

        public bool isNeedShowWHROpenPanel = false;

        public bool isNeedGoWHRNow = false;

        public List<WhrData> whrDataList = new List<WhrData>();

        /// <summary>
        /// The callback runs before isNeedShowNewTableName and newTableName are updated, so inside
        /// it those fields still hold their earlier values.
        /// </summary>
        public void SetNewTableMsg(string tableName)
        {
            if (this.showNewTableMsg != null)
            {
                this.showNewTableMsg();
            }

            this.isNeedShowNewTableName = true;
            this.newTableName = tableName;
        }

        /// <summary>
        /// 接到WHR StartEnd場次時間
        /// 把各個場次時間放到自己的dataList
        /// </summary>
        /// <param name="prt"></param>
        public void OnWHRStartEndDelayTime(TcpNet.FlashResponseBase prt)
        {
            // Reads must follow the packet layout: one byte for the table ID, then start and end
            // delays in seconds as ints.
            int gameTableID = prt.readC_BYTE();
            int startDelayTime = prt.readInt();
            int endDelayTime = prt.readInt();

            long localTicksTime = DateTime.Now.Ticks;

            // Updates the existing entry for this table, or creates and appends one when the
            // lookup returns null.
            WhrData whrData = this.GetWhrDataByGameTableID(gameTableID);
            if (whrData == null)
            {
                whrData = new WhrData();
                whrData.gameTableID = gameTableID;
                this.whrDataList.Add(whrData);
            }
            
            // Converts seconds to ticks (10,000,000 per second); a 90-second delay puts the start
            // 900,000,000 ticks after now, and negative delays give past times.
            whrData.whrStartTime = localTicksTime + startDelayTime * (long)TimeSpan.TicksPerSecond;
            whrData.whrEndTime = localTicksTime + endDelayTime * (long)TimeSpan.TicksPerSecond;

            // Sorted by start time once this entry's times are set, whether it is new or updated.
            whrDataList.Sort((WhrData x, WhrData y) =>
            {
                return x.whrStartTime.CompareTo(y.whrStartTime);
            });

            // A positive delay means the session is still pending; a zero or negative delay marks
            // it Open, and nothing here sets it back to Close.
            if (startDelayTime > 0)
            {
                whrData.whrOpenHour = this.CaculateOpenHour(startDelayTime); 
                whrData.GetWhrState = WHRState.Wait_to_Open;              
                // Raises the open-panel flag only when the rounded opening hour is before
                // tomorrow's midnight.
                if (whrData.whrOpenHour < 24)
                {
                    this.isNeedShowWHROpenPanel = true;
                }
            }
            else
            {
                whrData.GetWhrState = WHRState.Open;
            }


            //Step2
            this.SetWHRStartEndDelayTime(gameTableID, startDelayTime, endDelayTime);
        }

        /// <summary>
        /// 讀入WHR StartEnd時間
        /// </summary>
        public void SetWHRStartEndDelayTime(int gameTableID, int startDelayTime, int endDelaytime)
        {            
            // The open message is scheduled only for a pending start, while the end countdown is
            // requested on every call.
            if (startDelayTime > 0)
            {
                GambleData.Instance.ShowOpenWHRMsgWhenTimeUp();                
            }
            GambleData.Instance.ShowWHREndLastTime();
        }

        /// <summary>
        /// 計算WHR開始的時間，夜間模式會用到
        /// </summary>
        /// <param name="StartHour">伺服器端拿到的小時</param>
        /// <param name="StartMin">分鐘</param>
        /// <returns></returns>
        private int CaculateWHRStartDelayTime(int StartHour, int StartMin)
        {
            // Both times are seconds since midnight; a server time of 23:30 (84600) against a
            // client time of 22:00 (79200) gives 5400. A start at or before the client time gives
            // 0 instead of wrapping past midnight.
            int clientHour = DateTime.Now.Hour;
            int clientMin = DateTime.Now.Minute;
            int clientTime = clientMin * 60 + clientHour * 3600;
            int serverTime = StartMin * 60 + StartHour * 3600;
            int theReturnTime;
            if (serverTime > clientTime)
            {
                theReturnTime = serverTime - clientTime;
            }
            else
            {
                theReturnTime = 0;
            }
            return theReturnTime;
        }

        /// <summary>
        /// 從StartDelayTime計算下次WHRWHR開啟的時間(小時)
        /// </summary>
        /// <param name="startDelayTime"></param>
        /// <returns></returns>
        private int CaculateOpenHour(int startDelayTime)
        {
            int theTotalSecond = startDelayTime;
            int curSecond = DateTime.Now.Second;
            int curMin = DateTime.Now.Minute;
            int curHour = DateTime.Now.Hour;

            // Adds the delay to the current clock and rounds to the hour: at 10:20:30 with 5400 s,
            // total minutes are (30+5400)/60+20 = 110, which gives hour 11, and 110%60 = 50 > 30
            // rounds up to 12.
            int theTotalMin = ((curSecond + theTotalSecond) / 60) + curMin;

            int theTotalHour = (theTotalMin / 60) + curHour;

            if (theTotalMin % 60 > 30)
            {
                theTotalHour++;
            }

            return theTotalHour;
        }

        /// <summary>
        /// 拿到最近的WHR DATA
        /// </summary>
        /// <returns></returns>
        public WhrData GetWhrNearlyData()
        {
            if (this.whrDataList.Count > 0)
            {                       
                for (int i = 0; i < this.whrDataList.Count; i++ )
                {
                    // Skips entries that are Close and have not yet ended; an Open or Wait_to_Open
                    // entry, or one whose end has already passed, is returned. The list is sorted,
                    // so the earliest such start wins.
                    if (this.whrDataList[i].whrEndTime >= DateTime.Now.Ticks &&
                        this.whrDataList[i].GetWhrState == WHRState.Close)
                    {
                        continue;
                    }
                    return this.whrDataList[i];
                }                
            }
            // Falls back to a fresh WhrData rather than null, so callers can read its fields
            // directly.
            return new WhrData();
        }

        /// <summary>
        /// 以GameTableID來拿到WHRData
        /// </summary>
        /// <param name="tableID"></param>
        /// <returns></returns>
        public WhrData GetWhrDataByGameTableID(int tableID)
        {
            if (this.whrDataList.Count > 0)
            {
                for (int i = 0; i < this.whrDataList.Count; i++)
                {
                    // A linear search by table ID; null tells OnWHRStartEndDelayTime to create the
                    // entry.
                    if (this.whrDataList[i].gameTableID == tableID)
                    {
                        return this.whrDataList[i];
                    }
                }
            }
            return null;
        }  

        /// <summary>
        /// 取得最近場次WHR開始的時間
        /// </summary>
        /// <returns></returns>
        public string GetWHRStartTime()
        {
            string theTimeString = string.Empty;
            WhrData nearlyWhrData = this.GetWhrNearlyData();

            // Under 24 hours the text is "HH:MM"; otherwise it is month/day with whole days added,
            // so openHour 50 on January 30 gives day 32, which exceeds 31, giving "2/1".
            if (nearlyWhrData.whrOpenHour < 24)
            {
                theTimeString = string.Format("{0:00}:{1:00}",
                this.GetHour(nearlyWhrData.whrStartTime),
                this.GetMin(nearlyWhrData.whrStartTime));
            }
            else
            {
                int curMonth = DateTime.Now.Month;
                int curDay = DateTime.Now.Day;
                int showDay = (nearlyWhrData.whrOpenHour / 24) + curDay;
                int monthMaxDay = this.GetNowMonthMaxDay();
                int showMonth;
                if (showDay > monthMaxDay)
                {
                    // Month 12 wraps to 1 through the modulo.
                    showMonth = curMonth % 12 + 1;
                    showDay = showDay - monthMaxDay;
                }
                else
                {
                    showMonth = curMonth;
                }
                theTimeString = string.Format("{0}/{1}",showMonth,showDay);
            }
            return theTimeString;
        }

        /// <summary>
        /// 檢查是否要打開WHR開啟的UI
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNeedShowWHRPanel()
        {
            if (!this.isNeedShowWHROpenPanel)
            {
                return false;
            }
            return true;
        }       

        /// <summary>
        /// 獲得WHR開始的時(夜晚模式下12:15~12:45要改成1:00)
        /// </summary>
        /// <param name="ticksTime"></param>
        /// <returns></returns>
        private int GetHour(long ticksTime)
        {
            long curTime = DateTime.Now.Ticks;
            // Seconds left until the start, added to the current clock as in CaculateOpenHour, but
            // here rounding up only past 45 minutes to pair with GetMin.
            long leftTime = (ticksTime - curTime) / (long)TimeSpan.TicksPerSecond;
            int leftTimeSecond = (int)leftTime;

            int curSecond = DateTime.Now.Second;
            int curMin = DateTime.Now.Minute;
            int curHour = DateTime.Now.Hour;

            int theTotalMin = ((curSecond + leftTimeSecond) / 60) + curMin;

            int theTotalHour = (theTotalMin / 60) + curHour;

            if (theTotalMin % 60 > 45)
            {
                theTotalHour++;
            }

            //若跨天時也因& 24 
            if (theTotalHour >= 24)
            {
                theTotalHour -= 24;
            }
            return theTotalHour;
        }

        /// <summary>
        /// 獲得WHR開始的分(夜晚模式下)
        /// </summary>
        /// <param name="ticksTime"></param>
        /// <returns></returns>
        private int GetMin(long ticksTime)
        {
            long curTime = DateTime.Now.Ticks;
            long leftTime = (ticksTime - curTime) / (long)TimeSpan.TicksPerSecond;
            int leftTimeSecond = (int)leftTime;

            int curSecond = DateTime.Now.Second;
            int curMin = DateTime.Now.Minute;            

            int theTotalMin = ((curSecond + leftTimeSecond) / 60) + curMin;

            int theLeftMin = theTotalMin % 60;

            // Minutes 15–45 show as :30; others show as :00. With GetHour, 13:49 becomes "14:00"
            // and 13:20 becomes "13:30".
            if (theLeftMin >= 15 && theLeftMin <= 45)
            {
                theLeftMin = 30;
            }
            else
            {
                theLeftMin = 0;
            }       
            return theLeftMin;
        }

        /// <summary>
        /// 取得現在月有幾天(閏年考量)
        /// </summary>
        /// <returns></returns>
        private int GetNowMonthMaxDay()
        {
            int nowMonth = DateTime.Now.Month;
            int theReturnDay = 0;
            switch (nowMonth)
            {
                case 1:
                    theReturnDay = 31;
                    break;
                case 2:
                    // A year counts as a leap year when it divides by 4; default returns 0, but
                    // DateTime.Month is always 1–12.
                    if (DateTime.Now.Year % 4 == 0)
                    {
                        theReturnDay = 29;
                    }
                    else
                    {
                        theReturnDay = 28;
                    }
                    break;
                case 3:
                    theReturnDay = 31;
                    break;
                case 4:
                    theReturnDay = 30;
                    break;
                case 5:
                    theReturnDay = 31;
                    break;
                case 6:
                    theReturnDay = 30;
                    break;
                case 7:
                    theReturnDay = 31;
                    break;
                case 8:
                    theReturnDay = 31;
                    break;
                case 9:
                    theReturnDay = 30;
                    break;
                case 10:
                    theReturnDay = 31;
                    break;
                case 11:
                    theReturnDay = 30;
                    break;
                case 12:
                    theReturnDay = 31;
                    break;
                default:
                    theReturnDay = 0;
                    break;
            }
            return theReturnDay;
        }
    }
}
