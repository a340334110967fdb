/*
 * Unity panel showing the player's GG ranking: own rank, own score and a scrolling ladder, plus a
 * rule panel toggled by two buttons. Each time the panel is enabled it starts Init. Init registers
 * UpdatePanel as PlayerRank's update callback, hides the rule panel and fills everything once.
 * OnDisable stops that coroutine and clears the callback, so the rank data stops driving this
 * panel while it is hidden. UpdatePanel prefers the current GG data and falls back to the previous
 * period's data.
 */
using System.Collections;
using UnityEngine;
using Game.Play.Rank;
using Game.Play.Gamble;

namespace Game.Option.Rank
{
	public class WHRRanking : MonoBehaviour {

		public const System.UInt64 SYS_BEGIN_TIME					= 19700101080000;	// 系統開始的時間

		[SerializeField] private UjScrollView					_scrollView;
		[SerializeField] private GameObject						_btnRule;
		[SerializeField] private GameObject						_rulePanel;
		[SerializeField] private GameObject						_btnClosePanel;
		[SerializeField] private UILabel						_myRankTitleLabel;
		[SerializeField] private UILabel						_myRankLabel;
		[SerializeField] private UILabel						_myScoreTitleLabel;
		[SerializeField] private UILabel						_myScoreLabel;
		[SerializeField] private UILabel						_rankTimeTitleLabel;
		[SerializeField] private UILabel						_rankTimeLabel;
		[SerializeField] private UILabel						_noticeLabel;

		/// <summary>
		/// Awake runs once per object, so the handlers are wired once, not on every enable.
		/// Assigning onClick replaces any handler already set on the listener.
		/// </summary>
		void Awake() {
			UIEventListener.Get(_btnRule).onClick		= OnBtnRuleClick;
			UIEventListener.Get(_btnClosePanel).onClick	= OnBtnCloseRuleClick;
        }


        // 每次開啟的動作
        void OnEnable()
        {
            WHRState whrState = cs_player_self_data.getInstance.whrState;

            switch (whrState)
            {
                case WHRState.Wait_to_Open:
                    {

                    }
                    break;

                case WHRState.Open:
                    {

                    }
                    break;

                case WHRState.Close:
                    {

                    }
                    break;
            }
            


            // It is started by name so that OnDisable can stop it with the same string.
            StartCoroutine("Init");
        }

		void OnDisable() {
			StopCoroutine("Init");
			// Clearing the callback keeps PlayerRank from refreshing a disabled panel. Init
			// registers it again on the next enable.
			cs_player_self_data.getInstance.PlayerRank.onUpdateGGRankPanel		= null;
		}

		private IEnumerator Init() {
            // Init has no yield before its end, so all of this finishes during the StartCoroutine
            // call itself.
            cs_player_self_data.getInstance.PlayerRank.onUpdateGGRankPanel = UpdatePanel; 
            SetPanelRuleActive(false);
			UpdatePanel();
			yield break;
		}

		private void UpdatePanel() {
			RankStData rankStData																= cs_player_self_data.getInstance.PlayerRank.GetRankStData(PlayerRank.RANK_TYPE_GG);
			// If neither GG nor GG_LAST data exists, rankStData stays null. The labels then show
			// "???" and the scroll view gets zero items.
			if(rankStData == null)
				rankStData																		= cs_player_self_data.getInstance.PlayerRank.GetRankStData(PlayerRank.RANK_TYPE_GG_LAST);
			UpdateMyRank(rankStData);
			UpdateMyScore(rankStData);
			UpdateRankTime(rankStData);
			UpdateScrollView(rankStData);
		}

		/// <summary>
		/// 自己的名次
		/// </summary>
		/// <param name="data">Data.</param>
		private void UpdateMyRank(RankStData data) {
			if(data == null) {
				_myRankLabel.text																= "???";
				return;
			}
			// A rank of 0 is shown the same way as missing data.
			if(data.myRank == 0) {
				_myRankLabel.text																= "???";
			} else {
				_myRankLabel.text																= data.myRank.ToString ();
			}

		}

		/// <summary>
		/// 自己的積分
		/// </summary>
		/// <param name="data">Data.</param>
		private void UpdateMyScore(RankStData data) {
			if(data == null) {
				_myScoreLabel.text																= "???";
				return;
			}
			// A score of 0 also displays "???", the same as having no data.
			if(data.myScore == 0) {
				_myScoreLabel.text																= "???";
			} else {
				_myScoreLabel.text																= data.myScore.ToString();
			}

		}

		private void UpdateRankTime(RankStData data) {
		}

		private void UpdateScrollView(RankStData data) {
			int count																			= 0;
			// The item count comes from the ladder length, and it stays 0 without data.
			if(data != null)
				count																			= data.ladderData.Count;

			if(_scrollView != null) {
				_scrollView.Reposition(null);
				_scrollView.SetContent<RankingSample> (count, onRankingItemUpdate, false);
			}

		}
		/// <summary>
		/// A static delegate shared by every panel instance. Each item receives only its index,
		/// never the RankStData.
		/// </summary>
		private static UjScrollView.OnItemUpdate<RankingSample> onRankingItemUpdate	= (RankingSample obj, int idx) => {
			obj.SetRankingMsg	(idx);
		};

		private void OnBtnRuleClick(GameObject btn) {
			SetPanelRuleActive(true);
		}

		private void OnBtnCloseRuleClick(GameObject btn) {
			SetPanelRuleActive(false);
		}

		private void SetPanelRuleActive(bool active) {
			// This compares against activeInHierarchy, so while a parent is inactive a request to
			// hide is skipped even if the panel's own flag is on.
			if(_rulePanel.activeInHierarchy != active)
				_rulePanel.SetActive(active);
		}
	}
}
