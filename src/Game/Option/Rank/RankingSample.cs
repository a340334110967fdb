using UnityEngine;
using Game.Play.Rank;

namespace Game.Option.Rank
{
	/// <summary>
	/// One row of the horse race ranking list: the row is told only its index, and reads the ranking the
	/// panel shows (the current GG ranking, else the last one).
	/// </summary>
	public class RankingSample : MonoBehaviour
	{
		[SerializeField] private UILabel _rankLabel;
		[SerializeField] private UILabel _nameLabel;
		[SerializeField] private UILabel _scoreLabel;

		public void SetRankingMsg(int index)
		{
			PlayerRank playerRank = cs_player_self_data.getInstance.PlayerRank;
			RankStData data = playerRank.GetRankStData(PlayerRank.RANK_TYPE_GG);
			if (data == null)
				data = playerRank.GetRankStData(PlayerRank.RANK_TYPE_GG_LAST);

			if (data == null || index < 0 || index >= data.ladderData.Count)
			{
				_rankLabel.text = string.Empty;
				_nameLabel.text = string.Empty;
				_scoreLabel.text = string.Empty;
				return;
			}

			RankData rank = data.ladderData[index];
			RankExData ex = playerRank.GetRankExData(rank.GID);

			_rankLabel.text = rank.Rank.ToString();
			_nameLabel.text = (ex != null) ? ex.NickName : rank.GID;
			_scoreLabel.text = rank.Score.ToString();
		}
	}
}
