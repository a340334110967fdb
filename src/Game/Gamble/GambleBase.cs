/*
 * Base behaviour for the horse-bet panel that checks whether a bet may be placed, sends bets to
 * the server and sends the player back to the lobby after too long a wait or pause. Init stores
 * the panel, resets the per-round flags and then calls two virtual hooks that subclasses can
 * override. CheckCanBet runs its checks in a fixed order. The first failing check queues a message
 * through cs_main's message manager and returns false. Both kick paths zero the table info and
 * load "loadScene" with "_Lobby" as the next scene.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;

namespace Game.Gamble
{
    public class GambleBase : MonoBehaviour
    {
		/// <summary>
		/// Set back to true by the default InitGambleEnable on every Init. While false, CheckCanBet
		/// rejects every bet before any other check.
		/// </summary>
		protected bool isGambleEnable = true;
		protected cs_horsebet_main _panelBet;
		
		// 是否已經提示過下注次數已滿
		private bool _hasBeenShowBetFullMsg = false;

		// 停留時間
		private long _stopTime;

		// WHR檢查進入賭馬狀態過久
		protected bool isStartCheckGambelState;
		/// <summary>
		/// Holds DateTime ticks taken on the first CheckGambleStateTooLong call after Init. Each
		/// later call measures from this same point.
		/// </summary>
		protected long _checkGambleStateStartTime;

		/// <summary>
		/// 初始化
		/// </summary>
		public void Init (cs_horsebet_main panelBet)
		{
			// Init must run before ChooseHorseInfoTab, which reads _panelBet.
			_panelBet = panelBet;
			// Lets the bet-limit message be shown once more after each Init.
			_hasBeenShowBetFullMsg = false;
			isStartCheckGambelState = false;
			_stopTime = 0;
			
			// The hooks run after the fields are reset, so overrides see the fresh state.
			InitGambleEnable();

			ShowRankingWhenWHRClose();
		}

		/// <summary>
		/// Only the first failing check reports. For example, with betting disabled and the bet
		/// limit reached, only the disabled message is queued.
		/// </summary>
		public virtual bool CheckCanBet()
		{
			if(isGambleEnable == false)
			{
				// Each message is an ArrayList of 0, a text id, a flag and, for the limit message,
				// an object[] of arguments. It is passed to addMessage with type 1.
				ArrayList messageArray = new ArrayList();
				messageArray.Add(0);
				messageArray.Add(42015);
				messageArray.Add(false);
				cs_main.getInstance.getCsMM.addMessage(1, messageArray, MsgUniqueType.NORMAL);
				
				return false;
			}
			
			// With MAX_BET_QUNATITY at 10, a tenth stored bet blocks further bets. The message
			// appears once, and later attempts return false silently until Init.
			if(GambleData.Instance.betQuantity >= GambleDefine.MAX_BET_QUNATITY)
			{
				if(!_hasBeenShowBetFullMsg)
				{
					ArrayList messageArray = new ArrayList();
					messageArray.Add(0);
					messageArray.Add(42016);
					messageArray.Add(true);
					messageArray.Add(new object[]{GambleData.Instance.betQuantity});
					
					cs_main.getInstance.getCsMM.addMessage(1, messageArray, MsgUniqueType.NORMAL);
					
					_hasBeenShowBetFullMsg = true;
				}

				return false;
			}
			
			// Betting is allowed only while the player is in CONTINUE_BET_STATE.
			if(cs_player_self_data.getInstance.playerState != (int)player_state.CONTINUE_BET_STATE)
			{
				ArrayList messageArray = new ArrayList();
				messageArray.Add(0);
				messageArray.Add(42017);
				messageArray.Add(false);
		
				cs_main.getInstance.getCsMM.addMessage(1, messageArray, MsgUniqueType.NORMAL);

				return false;
			}
			
			// Compares the selected chip value, for example 5000, with the player's money. An
			// exactly equal amount still passes.
			if(GambleData.Instance.GetBetValue() > cs_player_self_data.getInstance.total_got_money)
			{
                ArrayList messageArray = new ArrayList();
                messageArray.Add(0);
				messageArray.Add(42018);
                messageArray.Add(false);

                cs_main.getInstance.getCsMM.addMessage(1, messageArray, MsgUniqueType.NORMAL);

				return false;
			}

			return true;
		}

		/// <summary>
		/// 這要個下去是為了讓_lobby等等回來可以及時的做條件
		/// </summary>
		protected virtual void InitGambleEnable()
		{
			isGambleEnable = true;
		}

		protected System.Action GetShowPaymentDelegate()
		{
            return () =>
            {

            };
		}

		public virtual void SendBetData(int betNum)
		{
		}
		
		/// <summary>
		/// Request 74 is written as table type, total count, quick flag (1 or 0), every betNum byte
		/// and then every betCount byte. The array lengths are not written, so the two arrays
		/// follow each other directly.
		/// </summary>
		public virtual void SendBetData(int betTotalCount, bool isQuickBet, int[] betNum, int[] betCount)
		{
			TcpNet.FlashRequestWithStr _frws = new TcpNet.FlashRequestWithStr(74) ;
			_frws.writeByte(cs_main.getInstance.getCsHorseRacing.tableType);
			_frws.writeByte(betTotalCount);
			int _isQuickBet = (isQuickBet) ? 1 : 0;
			_frws.writeByte( _isQuickBet );
			for(int j=0;j<betNum.Length;j++)
			{
				_frws.writeByte( betNum[j] ) ;
			}
			for(int j=0;j<betCount.Length;j++)
			{
				_frws.writeByte( betCount[j] ) ;
			}
			TcpNet.cs_net_agent.getInstance.send( _frws ) ;
		}
		
		public virtual void SendAutoBetData()
		{
		}

		public virtual void ShowLastGambleTime()
		{
		}

		public virtual void CheckShowRankMilestone()
		{
		}

		// 檢查是否等待狀態過久
		public void CheckGambleStateTooLong()
		{
			if(isStartCheckGambelState == false)
			{
				isStartCheckGambelState = true;
				_checkGambleStateStartTime = System.DateTime.Now.Ticks;
			}

			long _endTime = System.DateTime.Now.Ticks;
			long _waitTime = (_endTime - _checkGambleStateStartTime) / 10000000 ;

			// 啥餅過久的話
			if(_waitTime >= GambleDefine.WHR_GAMBLE_STATE_KICK_TIME_MIN)
			{
                // The local state becomes lobby even when the network is down. The scene only
                // changes when connected.
                cs_player_self_data.getInstance.playerState = (int)player_state.LOBBY_STATE;
                
				// change the state to lobby on server
				cs_net_sender.getInstance.sendClientAction(58, cs_main.getInstance.getCsHorseRacing.tableType, 0);
				
				if(cs_net_sender.getInstance.isNetConnected())
				{
					cs_net_sender.getInstance.sendClientAction(58, cs_main.getInstance.getCsHorseRacing.tableType, 0);
					
					// next_scene must be set before runScene("loadScene") so the loader knows
					// where to go.
					cs_main.getInstance.getPM.next_scene = "_Lobby";
					cs_player_self_data.getInstance.table_Info.game_table_id = 0;
					cs_player_self_data.getInstance.table_Info.game_id = 0;
					
					cs_main.getInstance.getPM.runScene("loadScene");
					cs_player_self_data.getInstance.lastGameTypeID = 16;
				}
			}
		}
		

		public virtual bool IsRankingActive()
		{
			// 如果是比賽中的排行榜活動時檢查
			return cs_xml_data.getInstance.getGameIsTournament(2);
		}

		public virtual void CheckOpenRankingShow()
		{
		}

		public virtual void ShowRankingWhenWHRClose()
		{
		}

		public virtual void ChooseHorseInfoTab()
		{
			_panelBet.ChooseHorseInfoTab(GambleDefine.HORSE_INFO_INDEX);
		}

		/// <summary>
		/// Pass true when stopping and false when resuming. For example, stopped at 1000 s and
		/// resumed at 1031 s gives 31 &gt; 30, so the player is kicked, while 1030 s does not.
		/// Resuming without a stop since Init compares against 0 and kicks whenever the player is
		/// connected.
		/// </summary>
		public virtual void CheckStopTooLongKick(bool pause)
		{
			if(pause)
			{
				_stopTime = GetNowSecondTime();
			}
			else 
			{	
				long _nowTime = GetNowSecondTime();

				// 玩家若是停留時間超過限制的秒數將會被踢出
				if( (_nowTime - _stopTime) > GambleDefine.WHR_STOP_TOO_LONG_KICK_TIME )
				{				
					if(cs_net_sender.getInstance.isNetConnected())
					{
						cs_net_sender.getInstance.sendClientAction(58, cs_main.getInstance.getCsHorseRacing.tableType, 0);

						cs_main.getInstance.getPM.next_scene = "_Lobby";
						cs_player_self_data.getInstance.table_Info.game_table_id = 0;
						cs_player_self_data.getInstance.table_Info.game_id = 0;
					cs_main.getInstance.getPM.runScene("loadScene");
					cs_player_self_data.getInstance.lastGameTypeID = 16;
					}
				}
			}
		}

		// 以秒計
		private long GetNowSecondTime()
		{
			// Whole seconds since DateTime's epoch. The value is only used for differences.
			return System.DateTime.Now.Ticks / 10000000;
		}
    }

}
