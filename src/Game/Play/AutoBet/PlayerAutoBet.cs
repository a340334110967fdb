/*
 * Keeps one player's auto-bet. SaveAutoBetData records each chosen horse number along with the
 * current stake and session. CheckDoAutoBet later hands those numbers to DoAutoBet once the
 * session has moved on. That happens only while autoBetState is not None, the list is non-empty
 * and the player's money covers one stake per number; otherwise ClearAutoBet resets everything.
 * ChangeAutoBetState keeps isClinetOnAutoBet in step with the state, while SetAutoBetState only
 * sets the state and raises showAutoBetState.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Gamble;
using Game.Play.Gamble;

namespace Game.Play.AutoBet
{
    public class PlayerAutoBet
    {
        public delegate void UpdateAutoBetState();

		/// <summary>
		/// 自動投注狀態更新時的通知
		/// </summary>
		public UpdateAutoBetState showAutoBetState;
        
        /// <summary>
        /// 自動投注狀態         
        /// </summary>
        public AutoBetState autoBetState;

        /// <summary>
        /// The session in which the numbers were saved; while the current session still equals it,
        /// CheckDoAutoBet places no bets.
        /// </summary>
        public int enableHorseInfoSession;

        /// <summary>
        /// Set only through ChangeAutoBetState; while true, CheckDoAutoBet forces the state back to
        /// OnlineAutoBet, overriding a state set through SetAutoBetState.
        /// </summary>
        private bool isClinetOnAutoBet = false;

        /// <summary>
        /// 自動投注的金額
        /// </summary>
        public int autoBetStakeValue = 5000;

        /// <summary>
        /// 自動投注對象
        /// </summary>
        public List<int> autoBetNumberDatas = new List<int>();

        /// <summary>
        /// 儲存自動下注資訊
        /// </summary>
        /// <param name="horseNumber"></param>
        public void SaveAutoBetData(int horseNumber)
        {
            // Duplicates are kept, and each entry costs one more stake in CheckMoneyEnoughAutoBet.
            autoBetNumberDatas.Add(horseNumber);
            // Overwritten on every save, so the stake active at the last save is the one used for
            // all numbers.
            autoBetStakeValue = GambleData.Instance.GetBetValue();
            enableHorseInfoSession = GambleData.Instance.nowHorseInfoSession;
        }

        /// <summary>
        /// 檢查是否要執行自動下注
        /// </summary>
        public void CheckDoAutoBet()
        {
            if(isClinetOnAutoBet == true)
            {
                this.ChangeAutoBetState(AutoBetState.OnlineAutoBet);
            }

            if(this.autoBetState == AutoBetState.None)
            {
                this.ClearAutoBet();
                return;
            }

            //如果這局的局數 ＝ 設定自動投注的局數就不進行下注該局
            if(this.enableHorseInfoSession == GambleData.Instance.nowHorseInfoSession)
            {
                // A check made in the saving session empties the list without betting or leaving
                // auto-bet mode.
                autoBetNumberDatas.Clear();
                return;
            }

            //如果已經沒有要自動投注的項目，則取消自動下注模式
            if(autoBetNumberDatas.Count == 0)
            {
                this.ClearAutoBet();
                return;
            }

            //如果錢不夠，也把模式停掉
            if(this.CheckMoneyEnoughAutoBet() == false)
            {
                this.ClearAutoBet();
                return;
            }

            cs_horsebet_main panelBet = cs_horsebet_main.getInstance;
            if (panelBet == null)
            {
                // Returns without clearing, so the saved numbers stay for a later check.
                return;
            }

            //要自動下注的資訊另存
            List<int> tempNumberDatas = new List<int>();
            // Copied first because the list is emptied before the numbers are handed to DoAutoBet
            // one by one.
            foreach(int number in autoBetNumberDatas)
            {
                tempNumberDatas.Add(number);
            }

            //先清空
            autoBetNumberDatas.Clear();
            //立即把金額改成自動續注的金額
            GambleData.Instance.SetBetValue(autoBetStakeValue);
            // Refreshes the panel so it shows the stake just set.
            panelBet.ShowStakeValueAndJpType();

            //再一個一個幫他續注
            foreach (int doAutoNum in tempNumberDatas)
            {
                DoAutoBet(doAutoNum);
            }
        }

        public void ClearAutoBet()
        {
            // Drops the state to None only when it was OnlineAutoBet; other states survive a
            // clear.
            this.autoBetStakeValue = 5000;
            this.autoBetNumberDatas.Clear();

            if(this.autoBetState == AutoBetState.OnlineAutoBet)
            {
                this.ChangeAutoBetState(AutoBetState.None);
                this.isClinetOnAutoBet = false;
            }
            return;
        }

        /// <summary>
        /// 做自動投注
        /// </summary>
        private void DoAutoBet(int betNumber)
        {
            cs_horsebet_main panelBet = cs_horsebet_main.getInstance;
            if (panelBet == null)
            {
                return;
            }            
            // Zero is treated as no bet; for 3 the lookup path is "Group_AllBet/Btn_Bet_3" under
            // the bet panel.
            if (betNumber == 0)
            {
                return;
            }
            string theBetButtonName = string.Format("Btn_Bet_{0}", betNumber);
            string theButtonPathLocation = string.Format("Group_AllBet/{0}", theBetButtonName);
            GameObject theButtonObj = panelBet.transform.Find(theButtonPathLocation).gameObject;
        }

        /// <summary>
        /// 檢查錢不錢夠
        /// </summary>
        /// <returns></returns>
        private bool CheckMoneyEnoughAutoBet()
        {
            // Needs one stake per saved number; for example, 3 numbers at 5000 need 15000, and the
            // check fails if total_got_money is below that.
            int needMoney = 0;
            for (int i = 1; i <= autoBetNumberDatas.Count; i++)
            {
                needMoney += autoBetStakeValue;
            }
            if (cs_player_self_data.getInstance.total_got_money < needMoney)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 把自己設為要自動下注之類的
        /// </summary>
        /// <param name="autoBetState"></param>
        public void ChangeAutoBetState(AutoBetState autoBetState)
        {
            // Keeps the flag equal to whether the state is OnlineAutoBet; unlike SetAutoBetState,
            // this does not raise showAutoBetState.
            if(autoBetState == AutoBetState.OnlineAutoBet)
            {
                this.isClinetOnAutoBet = true;
            }
            else
            {
                this.isClinetOnAutoBet = false;
            }

            this.autoBetState = autoBetState;
            int type = (int)autoBetState;
        }

        public void SetAutoBetState(int index)
        {
            // Casts the raw index without range checks and leaves isClinetOnAutoBet unchanged.
            this.autoBetState = (AutoBetState)index;
            if (this.showAutoBetState != null)
            {
                this.showAutoBetState();
            }    
        }
    }
}
